/*
 * A per-frame state machine moves a hero through Wait, Out, Back, BackOut and None. In Wait the
 * hero sits at startPos, swings its yaw and shows the aim line. A confirm press sets the
 * animator's Fly flag, and FlyAnim, called after the fly animation, switches to Out. The person
 * and stone triggers call GoBackOut or YiedColStone. Those, along with wall hits and ColliderOut,
 * park the hero in None or BackOut and then hand over to Back, which steers home and returns to
 * Wait. Update does nothing while the game is paused.
 */
using UnityEngine;

public class TFWaterHeroCtrl : MonoBehaviour {
	//单例 用于获取脚本
	public static TFWaterHeroCtrl instance;
	//副本脚本 有2个副本 一个是普通的一个是联机，所以用于标识
	public int ID;
	public int PlayerId;
	public AudioClip Dizzclip;
	public Transform Line;
	//2个飞机 分别是左边和右边 真正控制的是左边
	public Transform Child;
	//飞机抖动的 角度
	private float angle;
	private Vector3 curAngle;
	public Vector3 startPos;
	private bool isOut;
	//已经完成 飞行的次数 到达3 则玩家胜利
	public int FlyCount;
	//动画控制器
	public Animator animator;
	//开始飞 的Boll
	public bool FlyBegin;
	//飞机排头时候目标 角度
	private Vector3 Destangle;
	//提交的 数据
	private bool KeySure;
	//提交的 数据结构
	public NetData keydata;
	public int StoneCount = 3;
	public enum PLayerStatus {
		//无状态状态
		None,
		//等待状态
		Wait,
		//出去了
		Out,
		//返回了
		Back,
		//带着帅哥返回
		BackOut,
	}

	void Start () {
		keydata = NetData.Instance;
		// Every hero overwrites the static instance, so with two copies it refers to whichever one
		// started last.
		instance = this;
		curStatus = PLayerStatus.Wait;
	}
	public PLayerStatus curStatus;
	// Update is called once per frame
	void Update () {
		//暂停后 控制不起作用
		if (TFWaterHelpManager.Game_Pause) {
			return;
		}
		//控制的玩家1
		if (ID == 0) {
			// Player 1 confirms with joystick button 0 or a network keyok, and player 2 only
			// through the network.
			KeySure = Input.GetKeyDown (KeyCode.JoystickButton0) || keydata.Player1KeyDown (false) == NetKeyCode.keyok;
			//2玩家
		} else if (ID > 0) {
			KeySure = keydata.Player2KeyDown (false) == NetKeyCode.keyok;
		} else {
			// A negative ID turns off all input and movement for this hero.
			return;
		}
		//玩家状态为null 则不起作用
		if (curStatus == PLayerStatus.None)
			return;
		//这个等待状态比较复杂 用于准备好拿鱼
		if (curStatus == PLayerStatus.Wait) {
			animator.SetBool ("idle", false);
			Collider col = GetComponent<Collider> ();
			if (col != null) {
				col.enabled = true;
			}
			//初始化位置
			transform.position = startPos;
			//当下一次旋转后开始等待 就先播放线条 用于射击准备
			if (!FlyBegin) {
				Line.gameObject.SetActive (true);
				Line.eulerAngles = transform.eulerAngles;
				//用Mathf的 函数实现角度 改变
				angle = (Mathf.PingPong (Time.time * 1.5f, 6) - 3) * 25;
				curAngle.y = angle;
				transform.eulerAngles = curAngle;
			}
		} else if (curStatus == PLayerStatus.Out) {
			//出去了状态 就啥都不做往前走
			Line.gameObject.SetActive (false);
			// Height is pinned at 18 in Out, Back and BackOut so travel stays on one plane; Out
			// moves 13 units per second along the facing.
			transform.position = new Vector3 (transform.position.x, 18, transform.position.z);
			//控制朝哪边走
			transform.Translate (Vector3.forward * Time.deltaTime * 13, Space.Self);
		} else if (curStatus == PLayerStatus.Back) {
			//如果回到了起点 就播放什么都没抓到的动作
			Vector3 targetDir = startPos - transform.position;
			Quaternion rot = Quaternion.LookRotation (targetDir);
			// The rotation turns gradually toward startPos, and the next line strips pitch and
			// roll so only yaw remains.
			transform.rotation = Quaternion.Lerp (transform.rotation, rot, Time.deltaTime * 5);

			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
			transform.position = new Vector3 (transform.position.x, 18, transform.position.z);
			transform.Translate (Vector3.forward * Time.deltaTime * 8, Space.Self);
			Vector3 yStart = new Vector3(startPos.x,18, startPos.z);
			// Arrival is checked on the y = 18 plane within 1 unit; Wait then snaps the position
			// to startPos and re-enables the collider.
			if (Vector3.Distance (yStart, transform.position) <= 1f) {

				animator.SetBool ("idle", true);
				animator.Play ("idle01");
				curStatus = PLayerStatus.Wait;
			}
		
		} else if (curStatus == PLayerStatus.BackOut) {
			//又出去的情况者 就 用个函数转
			transform.eulerAngles = Vector3.Lerp (transform.eulerAngles, Destangle, Time.deltaTime * 5);
			transform.position = new Vector3 (transform.position.x, 18, transform.position.z);
			transform.Translate (Vector3.forward * Time.deltaTime * 8, Space.Self);
			// Once z drops below 240, BackOut hands over to Back, which also disables the
			// collider.
			if (transform.position.z < 240) {
				animator.SetBool ("Attack_Water", false);
				GoBack ();
			}
		
		}

		if (KeySure) {
			AnimatorStateInfo curAnimaState = animator.GetCurrentAnimatorStateInfo (0);

			// Flight starts only when time is unpaused, the hero is waiting and not already
			// flying, and the base layer is in idle01, so presses during other states are ignored.
			if (Time.timeScale == 1 && curStatus == PLayerStatus.Wait && !FlyBegin && curAnimaState.nameHash == Animator.StringToHash ("Base Layer.idle01")) {
				FlyBegin = true;
				animator.SetBool ("Fly", true);
				// GetFloat returns 0 when the volume key is absent, which makes the jump sound
				// silent.
				float vol = PlayerPrefs.GetFloat ("volume");
				AudioClip clip = Resources.Load ("Audio/Jump") as AudioClip;
				AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position, vol);
			}
		} else {
			// Fly is cleared on any frame without a confirm press.
			animator.SetBool ("Fly", false);
		}
	}
	//飞 动画之后的分发
	public void FlyAnim(){
		// Clearing FlyBegin lets the Wait swing and aim line resume after the next return.
		FlyBegin = false;
		curStatus = PLayerStatus.Out;
		FlyCount++;
	}
	public void GoBack() {
		// The collider stays off while returning, so the hero hits nothing on the way home.
		Collider col = GetComponent<Collider> ();
		if (col != null) {
			col.enabled = false;
		}
		curStatus = PLayerStatus.Back;
	}
	public void GoBackOut() {
		animator.SetBool ("Attack_Water", true);
		Destangle = transform.eulerAngles + new Vector3 (0, 180f, 0);
		// For example, a yaw of 300 becomes 480, and % 360 gives 120.
		Destangle = new Vector3 (Destangle.x, Destangle.y % 360, Destangle.z);
		curStatus = PLayerStatus.BackOut;

	}
	public System.Collections.IEnumerator ColliderOut() {
		// Must be run as a coroutine; None freezes movement for 0.1 seconds before Back.
		curStatus = PLayerStatus.None;
		yield return new WaitForSeconds (0.1f);
		GoBack ();
	}
	public void YiedColStone(Vector3 pos){
		AudioSource.PlayClipAtPoint (Dizzclip,Camera.main.transform.position);
		//用来算不同 的 岩石的 数量
		StartCoroutine (ColliderStone (pos));
	}
	public System.Collections.IEnumerator ColliderStone(Vector3 pos){
		// The hero stays frozen in None for 5 seconds while dizzy, and StoneCount drops by one for
		// each stone hit.
		curStatus = PLayerStatus.None;
		//添加一个碎裂的 效果
		GameObject StoneEffect = Instantiate (Resources.Load("Effect/RockBreak"), pos, Quaternion.identity) as GameObject;
		Destroy (StoneEffect,4);
		StoneCount--;
		animator.SetBool ("dizz",true);
		//椭圆的 眩晕效果
		Vector3 Dpos= transform.Find ("DizPos").position;
		GameObject DizEffect = Instantiate (Resources.Load("Effect/Dizziness"), Dpos, Quaternion.identity) as GameObject;
		yield return new WaitForSeconds (5);
		Destroy (DizEffect);
		animator.SetBool ("dizz", false);
		GoBack ();
	}
	private void OnTriggerEnter(Collider other){
		// Hitting a WaterWall sends the hero straight back.
		if (other.tag == "WaterWall") {
			curStatus = PLayerStatus.None;
			GoBack();
		}

	}
}
