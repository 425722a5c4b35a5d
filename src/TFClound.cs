/*
 * When a player whose ID equals CtrlId[0] enters, the cloud jumps 1200 units further along z and
 * is recentred at x = 0. Entries by any other ID are ignored.
 */
using UnityEngine;

public class TFClound : MonoBehaviour {

	public GameObject TheCloud;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter(Collider other)
	{
		print (other.tag);
		if (other.tag == "Player")
		{

			TFCharacterControl tfch = other.transform.root.GetComponent<TFCharacterControl>();
			if (tfch != null)
			{
				if (tfch.ID != TFGameManager.CtrlId[0])
				{
					return;

				}


				float z = TheCloud.transform.position.z + 1200;


				TheCloud.transform.position = new Vector3(0,TheCloud.transform.position.y,z);
			}
		}

	}
}
