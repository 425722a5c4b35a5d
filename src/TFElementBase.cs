/*
 * Destroys its object on any trigger contact and when no camera renders it any longer; subclasses
 * can replace the trigger.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TFElementBase : MonoBehaviour {


	public static Transform otherTarget;


	protected virtual void OnTriggerEnter(Collider other) {
		Destroy(this.gameObject);
	}

	void OnBecameInvisible()
	{
		Destroy(this.gameObject);
	}


}
