/*
 * Floor tile that jumps 800 units ahead once the camera is more than 100 past it. It hides while
 * within 140 of the placed showcase, or beyond z 2900.
 */
using UnityEngine;

public class TFGround : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Camera.main.transform.position.z - transform.position.z >100)
        {
            float pos = transform.position.z + 800;
            transform.position = new Vector3(0, -149.8f, pos);
        }
		float dis=Mathf.Abs(TFGameManager.instance.NowEnvironmentPos.z-transform.position.z);
		if((dis<140&&TFGameManager.instance.NowEnvironmentPos!=Vector3.zero)|| transform.position.z>2900)
		{
			renderer.enabled=false;
		}
		else
		{
			renderer.enabled=true;
		}
	}
}
