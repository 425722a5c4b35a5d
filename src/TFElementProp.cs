/*
 * Any trigger contact destroys the prop through the base class. Destroy is deferred to the end of
 * the frame, so the rest of the handler still runs: it plays the clip, counts the prop and applies
 * the effect for propType. There is no tag check, so any collider collects it.
 */
using UnityEngine;

public class TFElementProp : TFElementBase {

	public enum PropType
	{
		Gold,
		Energy,
		Shield,
		Double,
	}



	public AudioClip GameClips;

	public PropType propType;


	void Update ()
	{
		transform.Rotate(Vector3.up);
	}

	protected override void OnTriggerEnter(Collider other)
	{
		base.OnTriggerEnter(other);

		float fVolumn= PlayerPrefs.GetFloat("volume");
		if (GameClips != null)
		{
			AudioSource.PlayClipAtPoint(GameClips , Camera.main.transform.position , fVolumn);
		}

		TFGameManager.instance.PropNum++;
		switch (propType)
		{
		case PropType.Gold:
			// Recording the toucher here is what lets TFElementGold coins slide toward it while
			// the magnet is on.
			otherTarget = other.transform;
			TFPropManager.instance.SetGold();
			break;
		case PropType.Energy:
			TFPropManager.instance.SetEnergy();	
			GameObject effect1 = Instantiate(Resources.Load("Effect/4_hunxue_01") , 
			                               this.transform.position , 
			                               Quaternion.identity) as GameObject;
			// The heal effect is parented at the toucher's origin and removed after 3 s.
			effect1.transform.parent = other.transform;
			effect1.transform.localPosition = Vector3.zero;
			Destroy(effect1 , 3);

			AudioClip lifeClip = Resources.Load("Audio/Recover") as AudioClip;
			
			AudioSource.PlayClipAtPoint(lifeClip , Camera.main.transform.position , fVolumn);
			break;
		case PropType.Shield:
			TFPropManager.instance.SetShield();
			break;
		case PropType.Double:
			TFPropManager.instance.SetDouble();
			GameObject effect = Instantiate(Resources.Load("Effect/8_Double Exeperce") , 
			                               this.transform.position , 
			                               Quaternion.identity) as GameObject;
			// The double effect stays on the toucher for 15 s.
			effect.transform.parent = other.transform;
			effect.transform.localPosition = Vector3.zero;
			Destroy(effect , 15);
			break;
		}
	}
}
