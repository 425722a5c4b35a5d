using UnityEngine;

public class TFball : MonoBehaviour {
	public float speed=1;
	/// <summary>
	/// Drifts right or up by speed hundredths per frame and is destroyed when it leaves the local
	/// area.
	/// </summary>
	public int state=1;//1水平飞;2垂直飞
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(state==1)
		{
			transform.Translate(Vector3.right*speed*0.01f);
		}
		else if(state==2)
		{
			transform.Translate(Vector3.up*speed*0.01f);
		}
		if(transform.localPosition.x>800||transform.localPosition.y>500)
		{
			Destroy(gameObject);
		}
	}
}
