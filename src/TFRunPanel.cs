/*
 * Drives the in-run HUD. Awake publishes the instance, and Start plays background music, loads the
 * score and game-over prefabs and may attach a weather effect to the camera. Every 50th frame, the
 * journey bar is refreshed from the play time and stars light up at set thresholds. Other code
 * calls ShowBird, setpropstate, GetScorePanel and GameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//UI界面: 运动界面 
public class TFRunPanel : MonoBehaviour {
	
	public TFJoysitckBase CurrentJoystick;

    public static TFRunPanel instance;
	public AudioSource bgAudio;

	public UISlider energySlider;
	public UISlider journeySlider;
	public UILabel  goldLabel;

	private float distance;
	private float journeyValue;
	public UISprite[] starts;
	public UISprite   PP_start;
	
	GameObject ScorePanel;
	
	private GameObject    pfbScorePanel;
	private GameObject    pfbOverPanel;
	
	public  GameObject[]  Weathers;
	
	public UISprite UI_PropMain;
	public UISprite UI_PropLine;

	int starState = 1;

   public UISprite[] SpriteBirds=new UISprite[5];
	
	
	void Awake()
	{
		instance=this;
	}

	void Start () {
 
	    PlayeBgAudio();

		pfbScorePanel = TFGameTool.LoadUIObject("ScorePanel");

		pfbOverPanel = TFGameTool.LoadUIObject("OverPanel");

		distance = TFGameManager.instance.speed * 180f;
	    // ranw spans twice the array length, so weather appears half the time. With 3 entries,
	    // ranw runs from 0 to 5 and only 0 to 2 spawn an effect.
	    int ranw=UnityEngine.Random.Range(0,Weathers.Length*2);
		if(ranw<Weathers.Length)
		{
		GameObject objWeather=Instantiate(Weathers[ranw])as GameObject;
			objWeather.transform.parent=Camera.main.transform;
			objWeather.transform.localPosition=Vector3.zero;
		}
		
	}
	
	void LateUpdate()
	{
		if(Time.frameCount%50==0)
		{
			UpdatePlayerPoint();
		}
		
	}

	void UpdatePlayerPoint()
	{
		
		// The bar reaches 1 at a play time of 161. At 80.5 it is 0.5, and the second star lights.
		journeyValue = TFGameManager.instance.playtime/161f;
		journeySlider.value = journeyValue;
		
		if(journeySlider.value>=0)
		{
			starts[0].spriteName="runstar2";
			
			// starState steps 1→2→3→-1, so each star's highlight plays only once.
			if(starState==1)
			{
			   starState=2;
			   StartCoroutine(ShowPP(1));
			}
		}
		
		if(journeySlider.value>=0.5f)
		{
			starts[1].spriteName="runstar2";
		if(starState==2)
			   {
			   starState=3;
			   StartCoroutine(ShowPP(2));
			   }
		}
		
		
		
		if(journeySlider.value>=1f)
		{
			starts[2].spriteName="runstar2";
			 if(starState==3)
			   {
			   starState=-1;
			   StartCoroutine(ShowPP(3));
			   }
		}
		
	}
	
	/// <summary>
	/// Sprite names are one-based, so bird 0 shows sprite "1". The lane's bird is reset to y 0,
	/// then after 0.8 s it slides to y -1000 over 0.8 s.
	/// </summary>
	public void ShowBird(int birdindex,int roadindex)
	{
		SpriteBirds[roadindex].spriteName=(birdindex+1).ToString();
		
		Vector3 pos1=new Vector3(SpriteBirds[roadindex].transform.localPosition.x,0f,0f);
		Vector3 pos2=new Vector3(SpriteBirds[roadindex].transform.localPosition.x,-1000f,0f);
		
		SpriteBirds[roadindex].transform.localPosition=pos1;
		
		StartCoroutine(AnimDown(SpriteBirds[roadindex].gameObject,pos2));
	}
	
	IEnumerator AnimDown(GameObject obj,Vector3 pos)
	{
		yield return new WaitForSeconds(0.8f);
		
		TweenPosition.Begin(obj,0.8f,pos).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
		new Keyframe(1f, 1,1,0));
	}

    /// <summary>
    /// Puts the highlight on star 1, 2 or 3 and hides it again 10 s later.
    /// </summary>
    IEnumerator ShowPP(int value)
	{
		PP_start.enabled=true;
			if(value==1)
			{
				PP_start.transform.position=starts[0].transform.position;
			}
			else if(value==2)
			{
				PP_start.transform.position=starts[1].transform.position;
			}
			else if(value==3)
			{
				PP_start.transform.position=starts[2].transform.position;
			}
			
		yield return new WaitForSeconds(10f);
		PP_start.enabled=false;
	}

	/// <summary>
	/// Values 1 to 3 show the prop icon with its matching sprite and 0 hides it. Any other value
	/// leaves the icon as it was.
	/// </summary>
	public void setpropstate(int prop)
	{
		if(prop==0)
			{
				UI_PropMain.enabled=false;
				UI_PropLine.enabled=false;
			}
			
			if(prop==1)
			{
				UI_PropMain.enabled=true;
				UI_PropLine.enabled=true;
				UI_PropMain.spriteName="prop_citie";
			}
			
			if(prop==2)
			{
				UI_PropMain.enabled=true;
				UI_PropLine.enabled=true;
				UI_PropMain.spriteName="coin";
			}
			
			if(prop==3)
			{
				UI_PropMain.enabled=true;
				UI_PropLine.enabled=true;
				UI_PropMain.spriteName="shield";
			}
			
	}

	public void PlayeBgAudio()
	{
		bgAudio.Play();
		// GetFloat without a default returns 0 when the key is missing.
		bgAudio.volume = PlayerPrefs.GetFloat("audio");
	}
	
	
	public IEnumerator GetScorePanel()
	{
	    CurrentJoystick.RemoveJoystickInstance();
		ScorePanel = TFGameTool.InstantiateUIObject(pfbScorePanel,transform.parent);
		UILabel score=ScorePanel.transform.Find("Panel/Label1").GetComponent<UILabel>();
		UILabel gold=ScorePanel.transform.Find("Panel/Label2").GetComponent<UILabel>();
	
		// For Energy 10, Gold 40, ObstNum 2 and PropNum 1, this is 20000 + 3000 + 3000 - 500 + 725
		// = 26225.
		int mscore=20000+TFGameManager.instance.Energy*300+TFGameManager.instance.Gold*75-TFGameManager.instance.ObstNum*250+TFGameManager.instance.PropNum*725;
		int mgold=TFGameManager.instance.Gold;
		
		int times=0;
		// The counters rise in integer steps over 50 ticks of 0.05 s, so 26225 / 50 gives 524 per
		// tick. Gold under 50 would give a step of 0, so the step is raised to 1, and 40 gold
		// counts up over 40 ticks.
		int deltascore=mscore/50;
		int deltagold=mgold/50;
		
		deltagold=deltagold>1?deltagold:1;
		
		int getscore=0;
		int getgold=0;
		
		yield return new WaitForSeconds(0.5f);
		
		while(times<50)
		{
			score.text=getscore+" 分";
			gold.text=getgold.ToString();
			yield return new WaitForSeconds(0.05f);
			times++;
			if(getscore<mscore)
				getscore+=deltascore;
			
			if(getgold<mgold)
				getgold+=deltagold;
		}
		
		// Setting the exact totals corrects any shortfall or overshoot left by the integer steps,
		// such as 524 × 50 = 26200.
		score.text=mscore+" 分";
		gold.text=mgold.ToString();

		yield return new WaitForSeconds(4f);
		
		Destroy(ScorePanel);

	}
	
	public void GameOver()
	{
	    // The over panel is destroyed after 5 s, and the joystick stays detached.
	    CurrentJoystick.RemoveJoystickInstance();
		GameObject obj=TFGameTool.InstantiateUIObject(pfbOverPanel,transform.parent);
	    Destroy(obj,5f);
	}
	
	
}
