using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine with the start's scene builders, sets what an earlier scene
/// would have set, and fails if a script threw.
/// </summary>
public abstract class GameFixture : IDisposable
{
	protected GameFixture()
	{
		Engine.Reset();
		PlayerPrefs.UseFile(null);
		UnityEngine.Random.InitState(7);
		NetData.Player1pActive = true;
		NetData.Player2pActive = false;
		TFGameManager.CtrlId = new int[] { -1, -1 };
		TFGameManager.curPlayerId = new int[2];
		TFHomePagePanel.SetSate = 0;
		TFWaterHelpManager.Game_Pause = false;
		TFJoysitckBase.current = null;
		UIButton.current = null;
		Umeng.Analytics.Calls.Clear();
		Scenes.Setup();
	}

	public void Dispose()
	{
		Assert.Empty(Engine.Errors);
	}

	protected static void Load(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	protected static void Press(params KeyCode[] keys)
	{
		foreach (KeyCode key in keys) Engine.Press(key);
		Engine.Frame();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected static T Script<T>() where T : Component
	{
		return Engine.Objects().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	protected static GameObject[] Tagged(string tag) { return Engine.Objects().Where(go => go.tag == tag).ToArray(); }

	/// <summary>Copies a prefab into the running scene at a position, as the scripts do.</summary>
	protected static GameObject Place(GameObject prefab, Vector3 position)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
	}
}
