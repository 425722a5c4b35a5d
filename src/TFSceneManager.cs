using UnityEngine;

/// <summary>
/// Holds the hero prefabs for the hero room; in the Loading1 scene it opens the scene named by
/// loadName.
/// </summary>
public class TFSceneManager : MonoBehaviour
{
	public static string loadName;
	public static TFSceneManager instance;

	public GameObject[] Players = new GameObject[4];

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if (Application.loadedLevelName == "Loading1")
		{
			Application.LoadLevel(loadName);
		}
	}
}
