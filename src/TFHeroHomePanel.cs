/*
 * Runs the hero room scene. Start spawns the selected characters at two room markers, plays the
 * intro audio and loops a typewriter caption. The first confirm from either network player or from
 * joystick button 0 calls StartGo, which hides the start button and runs CamMove. CamMove is a
 * timed cutscene: it marks a random earth spot, turns and flies the characters, swings the camera
 * and earth toward that spot, then loads Loading1 with GameRun queued. Escape from either player
 * returns to GameWelcome.
 */
using UnityEngine;
using System.Collections;

public class TFHeroHomePanel : MonoBehaviour {
	 
	
	public TFEarth 		Tearth;
	
	public AudioSource[] audios;
	public AudioSource 	audio_fly;
	
	public UILabel      label;
	
	public TFJoystickButton JoystickEvent;
	
	public GameObject StartButton;
	
	 				GameObject Player1;	
				 	GameObject Player2;
	public 			Transform  Roompos1;
	public 			Transform  Roompos2;
	
	
	/// <summary>
	/// Set on the first confirm, so later presses during the cutscene do not start it again.
	/// </summary>
	bool StartState;
	
	void Start () {
		
		StartCoroutine(PlayAudio());
		StartCoroutine(AddLabelEffect());
		
		// The joystick stays detached until PlayAudio reattaches it after its 2 s wait.
		JoystickEvent.RemoveJoystickInstance();
		
		
			// Each active slot instantiates the character prefab indexed by its curPlayerId. Ids 2
			// and 3 get a fixed height instead of the marker's, and other ids use the marker
			// position as is.
			if(NetData.Player1pActive)
			{
					 Player1=TFGameTool.Instantiate(TFSceneManager.instance.Players[TFGameManager.curPlayerId[0]]);
					 Player1.transform.position=Roompos1.position;
				if(TFGameManager.curPlayerId[0]==2)
					Player1.transform.position=new Vector3(Roompos1.position.x,0.98f,Roompos1.position.z);
				else if(TFGameManager.curPlayerId[0]==3)
					Player1.transform.position=new Vector3(Roompos1.position.x,1.14f,Roompos1.position.z);
			}
			if(NetData.Player2pActive)
			{
					 Player2=TFGameTool.Instantiate(TFSceneManager.instance.Players[TFGameManager.curPlayerId[1]]);
					 Player2.transform.position=Roompos2.position;
				if(TFGameManager.curPlayerId[1]==2)
					Player2.transform.position=new Vector3(Roompos2.position.x,0.98f,Roompos2.position.z);
				else if(TFGameManager.curPlayerId[1]==3)
					Player2.transform.position=new Vector3(Roompos2.position.x,1.14f,Roompos2.position.z);
			}
		
	}
	
	
	IEnumerator PlayAudio()
	{
		
		audios[0].Play();
		yield return new WaitForSeconds(2f);
		audios[1].Play();
		JoystickEvent.SetJoystickInstance();
	}
	

	
	void Update () {
		
		
		if(NetData.Instance.Player1KeyDown(false)==NetKeyCode.keyok||NetData.Instance.Player2KeyDown(false)==NetKeyCode.keyok||Input.GetKeyDown(KeyCode.JoystickButton0))
		{
			if(!StartState)
			{
				StartState=true;
				StartGo();
			}
			
		}
		else if(NetData.Instance.Player1KeyDown(false)==NetKeyCode.keyesc||NetData.Instance.Player2KeyDown(false)==NetKeyCode.keyesc)
		{
			Application.LoadLevel("GameWelcome");
		}
	}
	
	
	public void StartGo()
	{
		
		
		StartButton.SetActive(false);
		
		
		StartCoroutine(CamMove());
	}
	
	IEnumerator CamMove()
	{
		// The integer Random.Range excludes its upper bound, so any Allpos entry can be chosen.
		// This one index drives the help effect, the earth turn and the final camera target.
		int index=Random.Range(0,Tearth.Allpos.Length);
		
		GameObject objh = Instantiate(Resources.Load("Effect/14_Help"),transform.position,Quaternion.identity)as GameObject;
		objh.transform.position=Tearth.Allpos[index].position;
		objh.transform.parent=Tearth.Allpos[index];
		
		label.enabled=false;
		
		// This is roughly a quarter turn about the vertical axis, and both characters turn to the
		// same world rotation.
		Quaternion rota0=new Quaternion(0f,0.7f,0f, 0.7f);
		
		if(Player1!=null)
		{
		// Keyframes with slope 1 at both ends make each of these tween curves a straight line, so
		// every tween here moves at constant speed.
		TweenRotation.Begin(Player1,0.3f,rota0).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
		new Keyframe(1f, 1,1,0));
		}
		
		if(Player2!=null)
		{
		TweenRotation.Begin(Player2,0.3f,rota0).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
		new Keyframe(1f, 1,1,0));
		}
		
		yield return new WaitForSeconds(0.3f);
		
		if(Player1!=null)
		{
			TFCharacterControl ctrl=Player1.GetComponent<TFCharacterControl>();
			if(ctrl!=null)
			{
			ctrl.SetAnimator("Fly",true);
			}
		}
		
		if(Player2!=null)
		{
			TFCharacterControl ctrl=Player2.GetComponent<TFCharacterControl>();
			if(ctrl!=null)
			{
			ctrl.SetAnimator("Fly",true);
			}
		}
		
		
		
		
		yield return new WaitForSeconds(0.2f);
		
		
		
		Vector3 poswind=Tearth.winpos.position;
		if(Player1!=null)
		{
		TweenPosition.Begin(Player1,0.8f,poswind).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
		new Keyframe(1f, 1,1,0));
		}
		
		if(Player2!=null)
		{
		TweenPosition.Begin(Player2,0.8f,poswind).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
		new Keyframe(1f, 1,1,0));
		}
		
		yield return new WaitForSeconds(0.8f);		
		
		
		
		
		
		
		Vector3 pos=Tearth.Outpos.position;
		
		TweenPosition.Begin(Camera.main.gameObject,0.8f,pos).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
		new Keyframe(1f, 1,1,0));
	
		
		
		// Mirrors the chosen marker's x and sets the earth centre to the marker's height, so the
		// look direction is horizontal. For a marker at (3, y, 5) and the earth at the origin, the
		// direction is (-3, 0, 5).
		Vector3 pos1=new Vector3(-Tearth.Allpos[index].position.x,Tearth.Allpos[index].position.y,Tearth.Allpos[index].position.z);
		Vector3 pos0=new Vector3(Tearth.transform.position.x,pos1.y,Tearth.transform.position.z);
		
		Quaternion rota1=Quaternion.LookRotation(pos1-pos0);
	
		TweenRotation.Begin(Tearth.gameObject,3f,rota1).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
		new Keyframe(1f, 1,1,0));
		
		yield return new WaitForSeconds(4f);	
		
		audio_fly.Play();
		
		Vector3 pos2=Tearth.Allpos[index].position;
		
		TweenPosition.Begin(Camera.main.gameObject,0.8f,pos2).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
		new Keyframe(1f, 1,1,0));
		
		// This 0.7 s wait is shorter than the 0.8 s camera tween, so loading starts just before
		// the camera arrives. From confirm to load takes 6 s in total.
		yield return new WaitForSeconds(0.7f);	
		
		
		TFSceneManager.loadName="GameRun";
		Application.LoadLevel("Loading1");
		
		
	}
	
	public void RotateEnd()
	{
		
	}
	
	void SetBeginMove()
	{
	
	}
	
	/// <summary>
	/// Starts the start button's tween. Then, every 4 s, it replaces the label's TypewriterEffect
	/// with a fresh one so the caption types out again. The loop has no exit condition.
	/// </summary>
	IEnumerator AddLabelEffect()
	{
		
		label.text="超人，超人，前方有求助，请立刻前往救援......";
		
		TweenPosition tpos=StartButton.GetComponent<TweenPosition>();
		tpos.enabled=true;
		
		while(true)
		{
		
		TypewriterEffect effectlabel=label.GetComponent<TypewriterEffect>();
		if(effectlabel)
			{
			Destroy(effectlabel);
			}
		effectlabel=label.gameObject.AddComponent<TypewriterEffect>();
		yield return new WaitForSeconds(4f);	
		}
		
	}
		
}
