using UnityEngine;

/// <summary>
/// Copies prefabs and loads the UI prefabs kept under Resources/UI.
/// </summary>
public static class TFGameTool
{
	public static GameObject Instantiate(GameObject prefab)
	{
		return Object.Instantiate(prefab) as GameObject;
	}

	public static GameObject LoadUIObject(string name)
	{
		return Resources.Load("UI/" + name) as GameObject;
	}

	/// <summary>
	/// Copies the prefab under parent, at local position zero and local scale one.
	/// </summary>
	public static GameObject InstantiateUIObject(GameObject prefab, Transform parent)
	{
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		obj.transform.parent = parent;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		return obj;
	}
}
