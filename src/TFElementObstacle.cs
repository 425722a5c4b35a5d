/*
 * On player contact this plays its clip and, unless the shield is up, takes hitValue from Energy;
 * it also counts the obstacle. Whirl, stone and airplane obstacles stay in place and flag the
 * runner's Hit animation, clearing it 0.1 s later. All other obstacles destroy themselves, and
 * birds also count the hit and show the bird panel.
 */
using UnityEngine;

public class TFElementObstacle : TFElementBase {


	public AudioClip GameClips;
	public int hitValue;


	TFCharacterControl ctrl;

	public float Startposy;
	// Use this for initialization
	void Start ()
	{
		// A random phase keeps birds from bobbing in step.
		Startposy = Random.Range(0f,1f);
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (tag == "Bird")
		{
			float x = Mathf.PingPong(Time.time*0.5f + Startposy , 0.4f) - 0.2f;
			
			transform.position = new Vector3(transform.position.x, x, transform.position.z);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player")
		{

			float fVolumn= PlayerPrefs.GetFloat("volume");
			if (GameClips != null)
			{
				AudioSource.PlayClipAtPoint(GameClips , Camera.main.transform.position , fVolumn);
			}

			if (!TFPropManager.instance.isShield)
				TFGameManager.instance.Energy -= hitValue;

			TFGameManager.instance.ObstNum++;

			// These are matched by the exact GameObject name, so renamed objects fall to the
			// destroy branch.
			if (this.name == "ItemWhirl" || this.name == "ItemStone" || this.name == "ItemAirplane")
			{

				if (this.name == "ItemAirplane")
				{
					Instantiate(Resources.Load("Effect/Effect_Plane") , 
					            this.transform.position , 
					            Quaternion.identity);
				}else if (this.name == "ItemStone")
				{
					GameObject effect = Instantiate(Resources.Load("Effect/11_Fire_hit") , 
					                  this.transform.position , 
					                  Quaternion.identity) as GameObject;

					effect.transform.parent = other.transform;
					Destroy(effect , 2);
				}
				ctrl = other.transform.root.GetComponent<TFCharacterControl>();
				if (ctrl != null)
				{
					ctrl.SetAnimator("Hit" , true);
					// AnimBaclk reads ctrl, so a later hit within 0.1 s redirects the reset to
					// that runner.
					this.Invoke("AnimBaclk" , 0.1f);

					AudioClip hitClip = Resources.Load("Audio/Hited") as AudioClip;

					AudioSource.PlayClipAtPoint(hitClip , Camera.main.transform.position , fVolumn);
				}
			}else
			{
				if (this.gameObject.tag == "Bird")
				{
					TFGameManager.HitBirdNum++;
					Instantiate(Resources.Load("Effect/Effect_BirdHit")
					            , this.transform.position, Quaternion.identity);

					// The stored field itself grows by 2 before being passed, e.g. 0 becomes 2.
					RoadIndex =  RoadIndex + 2;
					
					TFRunPanel.instance.ShowBird(BirdIndex,RoadIndex);
					
				}
				Destroy(this.gameObject);
			}
		}
		
	}
	
	void AnimBaclk ()
	{
		ctrl.SetAnimator("Hit" , false);
	}
	public int BirdIndex;
	public int RoadIndex;

}
