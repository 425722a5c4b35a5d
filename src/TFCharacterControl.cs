/*
 * Drives one runner on a five-lane track. Each LateUpdate it syncs the shield and speed effects.
 * Then, while moving and not paused, it eases the shared game speed toward Maxspeed, reads this
 * player's network keys to change lane, and pushes forward. Finally it eases position and roll
 * toward the lane target. The other runner's lane is checked so two runners in one lane don't
 * overlap.
 */
using UnityEngine;

public class TFCharacterControl : MonoBehaviour 
{
	public int ID;//玩家ID
	public int PlayerId;//0 序号小的
	public TFCharacterControl other;

	public GameObject Defend;
	public GameObject Effect_Speed;
	
	Transform mHero;
	public int  curRoadId;
	
	
	float distance;
	float Addy;
	float Addz;
	public Vector3 targetPoint;
	
	public Animator animator;
	Vector3 heroAngle;
	float curAngle;
	float angle;
	
	public bool AddState=true;
	float angleValue=15f;
	
	[HideInInspector]
	public bool isMove;
	[HideInInspector]
	public bool isFly;
	
	
	bool Key_left;
	bool Key_right;

	void Start () {
		

		isMove = true;
		
		mHero = this.transform;

		targetPoint = mHero.position;
		
		heroAngle = mHero.eulerAngles;
		
		if (TFGameManager.instance != null)
		{
			distance = TFGameManager.instance.raodWidth * curRoadId;
		}

	}

	public void PlayFly()
	{
		if (animator != null)
			animator.SetBool("Fly", true);
	}

	void LateUpdate ()
	{
		if (Application.loadedLevelName == "GameRun")
		{
			Effect_Speed.SetActive(true);
		}else
		{
			Effect_Speed.SetActive(false);
		}
		
		if (TFPropManager.instance != null)
		{
			if (TFPropManager.instance.isShield)
			{
				if (Defend.activeSelf == false)
					Defend.SetActive(true);
			}else
			{
				Defend.SetActive(false);
			}
		}else
		{
			Defend.SetActive(false);
		}
		if(TFWaterHelpManager.Game_Pause)
		{
			return;
		}
		if (TFGameManager.instance == null)
			return;

		if (isMove)
		{
			Addy = 0f;
			Addz = 0f;
			if (other != null)
			{
				// When both runners share a lane, the one with the larger PlayerId is lifted 0.8
				// above the other.
				if (curRoadId == other.curRoadId && PlayerId > other.PlayerId)
				{
					Addy = 0.8f;
					Addz = 0.1f;	
					
				}
			}
			//监控自动加速 到达限速
			TFGameManager.instance.speed = Mathf.Lerp(TFGameManager.instance.speed ,TFGameManager.instance.Maxspeed , Time.deltaTime*0.015f);


			SetHeroControl();
			
			RotateHero();
		}


		if (isFly)
		{

			// The Slerp factor grows with Time.time, so the pitch toward -20 is reached faster the
			// longer the game has run.
			mHero.rotation = Quaternion.Slerp(mHero.rotation , Quaternion.Euler(-20 ,0 ,0) , Time.time *0.01f);
			
			
			if (mHero.eulerAngles.x >= -8)
			{
				mHero.Translate(Vector3.forward * Time.deltaTime * 3 , Space.World);
			}
		}

	}

	void SetHeroControl ()
	{
		//判断按键
		if (ID == 0)
		{
			// A negative ID reads no keys and keeps the previous frame's key state.
			Key_left = NetData.Instance.Player1KeyDown(false) == NetKeyCode.keyleft;
			Key_right = NetData.Instance.Player1KeyDown(false) == NetKeyCode.keyright;
		}else if (ID > 0)
		{
			Key_left = NetData.Instance.Player2KeyDown(false) == NetKeyCode.keyleft;
			Key_right = NetData.Instance.Player2KeyDown(false) == NetKeyCode.keyright;
		}
		
		if (Key_left)
		{
			// Each frame that reports a key moves one lane, stopping at lanes -2 and 2. Lane x is
			// raodWidth times curRoadId, so width 3 and lane -1 give x = -3. The roll target
			// becomes 15 or -15 degrees.
			if (curRoadId > -2)
			{
				curRoadId --;
				curAngle = angleValue;
				distance = TFGameManager.instance.raodWidth * curRoadId;
				if (animator != null)
				animator.SetBool("Left" , true);
			}
			
		}else if (Key_right)
		{
			if (curRoadId < 2)
			{
				curRoadId ++;
				curAngle = -angleValue;
				distance = TFGameManager.instance.raodWidth * curRoadId;
				if (animator != null)
				animator.SetBool("Right" , true);
			}
			
		}else
		{
			if (animator != null)
			{
				animator.SetBool("Left" , false);
				animator.SetBool("Right" , false);
				animator.SetBool("Hit" , false);
			}
		}
		
		
		float delta = Time.deltaTime * TFGameManager.instance.speed;
		mHero.Translate(Vector3.forward*delta);
	}
	
	public void SetAnimator(string name , bool active)
	{
		animator.SetBool(name , active);
		
	}

	void RotateHero ()
	{
	
		if (TFGameManager.instance.NowEnvironment != null)
		{
			Vector3 sEPos = TFGameManager.instance.NowEnvironmentPos;
			float dis = Mathf.Abs(mHero.position.z - sEPos.z);
			// Near an environment switch the target height follows 2/3·dis − 100, so dis 0 gives
			// −100, 75 gives −50 and 149 about −0.7. Once the runner is 150 or more ahead, the
			// height resets to 0 and the environment is cleared, so this stops.
			if (mHero.position.z - sEPos.z >= 150)
			{
				targetPoint.y = 0;
				TFGameManager.instance.NowEnvironment = null;
			}else
			{
				if (dis < 150)
				{
					targetPoint.y = (2f/3f) * dis - 100f;
				}
			}
			
		}

		
		targetPoint.x = distance;
		targetPoint.z = mHero.position.z;
		
		//目标位置
		Vector3 targetPos = new Vector3(targetPoint.x , targetPoint.y + Addy , targetPoint.z);

		// A factor of 10·dt is about 0.17 at 60 fps, so most of the gap closes in a few frames.
		mHero.position = Vector3.Lerp(mHero.position , targetPos , 10 * Time.deltaTime);
	

		
		angle =Mathf.Lerp(angle , curAngle , 10*Time.deltaTime);
		
		heroAngle.z = angle;
		mHero.eulerAngles = heroAngle;
		
		// Once roll passes 14 degrees either way, the target returns to 0, so a lane change gives
		// a brief tilt that springs back.
		if (angle > angleValue-1 || angle < -(angleValue-1))
		{
			curAngle = 0;
		}
		
	}
}
