/*
 * Keeps this object at x and y zero while following the Player-tagged object's z, after movement
 * each frame.
 */
using UnityEngine;


public class TFRoadPanel: MonoBehaviour 
{

	private Transform mPanel;
	private Transform Player;
	
	void Start() 
	{
		mPanel = transform;
		Player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	void LateUpdate()
	{
		mPanel.position= new Vector3(0,0,Player.position.z);
	}

}
