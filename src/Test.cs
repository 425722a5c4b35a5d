using UnityEngine;

public class Test : MonoBehaviour
{
	Vector3 to;
    // Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Moves a share of the remaining distance each frame, so it slows as it nears the target.
		transform.position = Vector3.Lerp(transform.position, to, Time.deltaTime);
	}
	
	void OnGUI()
	{
		if(GUILayout.Button("Add"))
		{
			to += new Vector3(5,0,0);
		}
	}
}
