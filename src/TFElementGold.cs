/*
 * Spins and bobs in place. While the magnet (isAbsocrb) is on, a coin that has been seen comes
 * within 15 units of otherTarget and is still ahead of it starts sliding toward that transform,
 * which TFElementProp sets on a Gold pickup.
 */
using UnityEngine;

public class TFElementGold : TFElementBase {

	public AudioClip GameClips;
	Transform mtran;

	float dis;
	bool isLook;
	bool isToHero;

	public float Startposy;

	void Start () {
		mtran = this.transform;
	}

	void LateUpdate () {
		transform.Rotate(Vector3.up*0.5f);


		if (isToHero)
		{
			mtran.position = Vector3.Lerp(mtran.position, otherTarget.position ,Time.deltaTime * 5);
			if (Input.GetKeyDown(KeyCode.Q))
			{
				print (otherTarget.name + " : " + otherTarget.position);
			}

		}else
		{
			// PingPong over 0.4 minus 0.2 keeps y between −0.2 and 0.2 in world space,
			// phase-shifted by Startposy.
			float x = Mathf.PingPong(Time.time*0.5f + Startposy , 0.4f) - 0.2f;
			
			mtran.position = new Vector3(mtran.position.x, x, mtran.position.z);
		}

		// isLook is only set by OnBecameVisible, so coins never on screen are never pulled.
		if (!isLook || !TFPropManager.instance.isAbsocrb)
			return;



		if (null != otherTarget && !isToHero)
		{
			dis = Vector3.Distance(mtran.position , otherTarget.position);
			if (dis < 15)
			{
				if (mtran.position.z > otherTarget.position.z)
				{
					isToHero = true;
				}
			}
		}
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if (other.tag != "Player")
			return;
		base.OnTriggerEnter(other);
		// PlayerPrefs returns 0 when "volume" was never saved, which plays the clip silently.
		float fVolumn= PlayerPrefs.GetFloat("volume");
		if (GameClips != null)
		{
			AudioSource.PlayClipAtPoint(GameClips , Camera.main.transform.position , fVolumn);
		}

		// Gold adds 1 plus goldDouble, e.g. goldDouble 1 gives 2 per coin.
		TFGameManager.instance.Gold += 1 + TFPropManager.instance.goldDouble;

		GameObject effect = Instantiate(Resources.Load("Effect/Effect_getGold") , this.transform.position + new Vector3(0, 0, 0.4f)
		              , Quaternion.identity) as GameObject;
		effect.transform.parent = other.transform.parent;
		effect.transform.localPosition = new Vector3(0, 0, 0.5f);
		Destroy(effect, 3);
	}

	void OnBecameVisible()
	{
		isLook = true;
	}
}
