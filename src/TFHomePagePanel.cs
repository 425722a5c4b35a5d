using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TFHomePagePanel:MonoBehaviour
{
	
	public static TFHomePagePanel instance=null;
	
	public GameObject SelectCtrl;
	public UIButton[] SelectButtons=new UIButton[0];
	
	public static int SetSate=0;
	
	public TFJoysitckBase CurrentJoystick;
	
	private GameObject pfbSetPanel;
	private GameObject pfbSelectPanel;
	
	void Start()
	{
		keydata=NetData.Instance;
		
		SetSate=0;
		
		TFGameManager.CtrlId =new int[]{-1,-1};
		
		TFGameManager.curPlayerId =new int[2];
		
		instance=this;
		
		LoadPrefab();
		SelectIndex=2;
		SetButtonCheck();
		
		
		AudioSource au = GameObject.Find("BgAudio").GetComponent<AudioSource>();
		
		AudioListener.volume = PlayerPrefs.GetFloat("audio", 1);
		au.volume = PlayerPrefs.GetFloat("volume", 1);
	}
	
	
	
	int SelectIndex;
	public UISprite Sprite_Archive;
	public UISprite Sprite_Appre;
	public int state=0;
	
	public void SetButtonCheck()
	{		
		
		for(int i=0;i<5;i++)
		{
			if(i==SelectIndex)
			{
			SelectButtons[i].SetState(UIButtonColor.State.Hover,false);
		    TweenScale.Begin(SelectButtons[i].gameObject,0.2f,Vector3.one*1.1f);
			}
			else
			{
			SelectButtons[i].SetState(UIButtonColor.State.Normal,false);
			TweenScale.Begin(SelectButtons[i].gameObject,0.2f,Vector3.one);
			}
		}
		
		if(SelectIndex!=3)
		{
		Sprite_Archive.transform.localScale=new Vector3(0,0,1);
		Sprite_Appre.transform.localScale=new Vector3(0,0,1);
		Sprite_Archive.transform.localPosition=new Vector3(296,-376,0);
		Sprite_Appre.transform.localPosition=new Vector3(296,-376,0);
		state=0;
		Sprite_Archive.color=Color.white;
		Sprite_Appre.color=Color.white;
		}
		
		
	}
	
	
	public UIPanel Pannel_Shop;
	public NetData keydata;
	
	void Update()
	{
		if(SetSate!=0)
		{
			return;
		}
      
		if(keydata.Player1KeyDown(true)==NetKeyCode.keyesc)
		{
			if(state==5)
			{
				state=0;
				Pannel_Shop.gameObject.SetActive(false);
				return;
			}
			Application.Quit();
		}
		
		
		
		if(state==5)
		{
			return;
		}
		
		
		if(keydata.Player1KeyDown(true)==NetKeyCode.keyright)
		{
			SelectIndex++;
			if(SelectIndex>=SelectButtons.Length)
			{
				SelectIndex=0;
			}
			SetButtonCheck();
		}
		else if(keydata.Player1KeyDown(true)==NetKeyCode.keyleft)
		{
		    SelectIndex--;
			if(SelectIndex<0)
			{
				SelectIndex=SelectButtons.Length-1;
			}
			SetButtonCheck();
		}
		else if(keydata.Player1KeyDown(true)==NetKeyCode.keyup)
		{
			if(state==2)
			{
				state=3;
				Sprite_Archive.color=Color.grey;
				Sprite_Appre.color=Color.white;
				
			}
			else if(state==3)
			{
			    state=4;
				Sprite_Archive.color=Color.white;
				Sprite_Appre.color=Color.grey;
			}
			
		}
		
		else if(keydata.Player1KeyDown(true)==NetKeyCode.keydown)
		{
		    if(state==3)
			{
				state=2;
				Sprite_Archive.color=Color.white;
				Sprite_Appre.color=Color.white;
				
			}
			else if(state==4)
			{
			    state=3;
				Sprite_Archive.color=Color.grey;
				Sprite_Appre.color=Color.white;
			}
		}
		
		
		
		if(keydata.Player1KeyDown(true)==NetKeyCode.keyok)
		{
			
            if(state==5)
			{
				return;
			}
			
			
			if(state==3)
			{
				TFSceneManager.loadName="Archive";
				Application.LoadLevel("Loading1");
			}
			else if(state==4)
			{
			   TFSceneManager.loadName="Appreciation";
				Application.LoadLevel("Loading1");
			}
			SelectButtons[SelectIndex].SetState(UIButtonColor.State.Hover,false);
			if(UIButton.current==null)
			{
			    UIButton.current=SelectButtons[SelectIndex];
		        EventDelegate.Execute(SelectButtons[SelectIndex].onClick);
		        UIPlaySound tempAudio=SelectButtons[SelectIndex].GetComponent<UIPlaySound>();
		        if(null!=tempAudio)
			    {
			    tempAudio.volume = PlayerPrefs.GetFloat("volume", 1);
			    tempAudio.Play();
			    }
			    UIButton.current=null;
			}
		}
		
		
	}
	
	
	
	void LoadPrefab()
	{
		
		pfbSetPanel=TFGameTool.LoadUIObject("SetPanel");
		
		pfbSelectPanel=TFGameTool.LoadUIObject("SelectPanel");
		
		
	}
	
	
	public void ClickHomePageMenu()
	{
		if(state==5)
		{
			return;
		}
		
		UIButton curUIButton=UIButton.current;
		print(curUIButton.name);
		
		switch(curUIButton.name)
		{
			case "StartGame":
				StartGame();
				break;
			case "Set":
				SetSate=1;
				TFGameTool.InstantiateUIObject(pfbSetPanel,transform.parent);
				break;
			case "MultiPlayer":
				StartGame();
				                       
				break;
			case "Honour":
				if(state==0)
				StartCoroutine(HonourClick());
				break;
			case "Shop":
				state=5;
			    Pannel_Shop.gameObject.SetActive(true);
				break;
		}
		
	}
	
	
	
	IEnumerator HonourClick()
	{
		state=1;
		
		
		Sprite_Archive.transform.localPosition=new Vector3(296,-376,0);
		Sprite_Appre.transform.localPosition=new Vector3(296,-376,0);
		Sprite_Archive.transform.localScale=new Vector3(0,0,1);
		Sprite_Appre.transform.localScale=new Vector3(0,0,1);
		
		Vector3 scale=new Vector3(0.6f,0.6f,1f);
		
		TweenScale.Begin(Sprite_Archive.gameObject,0.2f,scale).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
	    new Keyframe(0.7f, 1.05f,0,0),
		new Keyframe(1f, 1,0,0));
		
		TweenScale.Begin(Sprite_Appre.gameObject,0.2f,scale).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
	    new Keyframe(0.7f, 1.05f,0,0),
		new Keyframe(1f, 1,0,0));
		
		
		yield return new WaitForSeconds(0.1f);
		
		Vector3 pos1=new Vector3(220,-279,0);
		Vector3 pos2=new Vector3(373,-239,0);
		
		TweenPosition.Begin(Sprite_Archive.gameObject,0.3f,pos1).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
	    new Keyframe(0.7f, 1.05f,0,0),
		new Keyframe(1f, 1,0,0));
		
		
		yield return new WaitForSeconds(0.2f);
		
		TweenPosition.Begin(Sprite_Appre.gameObject,0.3f,pos2).animationCurve =new AnimationCurve(
		new Keyframe(0f, 0,0,1),
	    new Keyframe(0.7f, 1.05f,0,0),
		new Keyframe(1f, 1,0,0));
		
		state=2;
	}
	
	
	
	public void ClickQuitGame()
	{
#if UNITY_EDITOR
    UnityEditor.EditorApplication.isPlaying = false;
#else
		Application.Quit();
#endif
	}
	
	
	
	private void StartGame()
	{
		SelectCtrl.SetActive(true);
		gameObject.SetActive(false);
	}
	
}
