/*
 * Lets up to two players each lock in one of four characters. Start puts player 1's cursor on slot
 * 0 and player 2's on slot 1. Each Update places the arrows under each cursor, then handles each
 * player's keys in turn: left and right move the cursor past a slot the other player has taken, OK
 * locks the slot, and esc returns to the welcome scene. Once every active player has locked a
 * slot, right fires the start button's click once. Locked choices are written to
 * TFGameManager.curPlayerId for the game scene to spawn from.
 */
using UnityEngine;

public class TFSelectPlayerPanel : MonoBehaviour 
{
	//选人面板会用到的参数
	public Transform[] Arrow = new Transform[4];                     //箭头1,2
	public GameObject Arow01;
	public GameObject Arow02;
	/// <summary>
	/// A cursor stays -1 for an inactive player, and arrays indexed with it are only touched when
	/// that player is active.
	/// </summary>
	private int[] SelectIndex = { -1, -1,};                          //玩家索引
	/// <summary>
	/// Holds -1 until the player presses OK; after that it stores the locked slot, and that
	/// player's movement keys are ignored.
	/// </summary>
	private int[] SelectedIndex = { -1, -1, };                       //玩家索引-当前选择到的角色权重
	/// <summary>
	/// Marks slots locked by either player, so the other cursor skips them and OK on them does
	/// nothing.
	/// </summary>
	private bool[] ButtonSelected = new bool[4];//按钮是否被点击
	public UITexture bg;
	public UIToggle[] toggles;

	public UIButton[] SelectButtons;          //选手选择按钮
	public Animator[] SelectChar;             //4个角色动画控制器

	public UIButton StartButton;              //开始游戏按钮 
	public TFJoystickButton JoystickEvent;	//摇杆

	//声音
	public AudioClip[] Char1_audio = new AudioClip[0];
	public AudioClip[] Char2_audio = new AudioClip[0];

	//Load面板
	private GameObject pfbHomePagePanel;
	public GameObject HomePagePanel;

	/// <summary>
	/// Keeps the start click from firing again on later right presses while the next scene loads.
	/// </summary>
	private bool haveLoad;

	public NetData keydata;
	void Start () 
	{
		keydata = NetData.Instance;
		pfbHomePagePanel = TFGameTool.LoadUIObject("HomePagePanel"); //HomePagePanel
		if(NetData.Player1pActive)
		{
			SelectIndex[0] = 0;
		}
		if(NetData.Player2pActive)
		{
			SelectIndex[1] = 1;
		}
		
	}

	//按键反馈	
    void Update () 
	{		
  		if(NetData.Player1pActive)
		{
			Arrow[0].gameObject.SetActive(true);                                                //显示箭头
			Arow01.SetActive(true);
			// Copies the arrow transform as the previous frame left it, because the arrow itself
			// is moved further down in this Update.
			Arow01.transform.position =  Arrow[0].position;
			Arow01.transform.localScale = Arrow[0].localScale;
		}
		else
		{
			Arrow[0].gameObject.SetActive(false);                                               //隐藏箭头
			Arow01.SetActive(false);
		}
		
		if(NetData.Player2pActive)
		{
			Arrow[1].gameObject.SetActive(true);
			Arow02.SetActive(true);
			Arow02.transform.position =  Arrow[1].position;
			Arow02.transform.localScale = Arrow[1].localScale;
		}
		else
		{
			Arrow[1].gameObject.SetActive(false);
			Arow02.SetActive(false);
		}
		
		//设置箭头位置
		if(NetData.Player1pActive)
		{
			Arrow[0].position =  toggles[SelectIndex[0]].transform.position - new Vector3(0,0.5f,0);
			// Both flags are cleared every frame, so a Select2 set by a cursor move below stays
			// true for only one frame.
			SelectChar[SelectIndex[0]].SetBool("Select1",false);
			SelectChar[SelectIndex[0]].SetBool("Select2",false);
		}
		if(NetData.Player2pActive)
		{
			Arrow[1].position =  toggles[SelectIndex[1]].transform.position - new Vector3(0,0.5f,0);
			SelectChar[SelectIndex[1]].SetBool("Select1",false);
			SelectChar[SelectIndex[1]].SetBool("Select2",false);
		}

		//键盘控制
		if(keydata.Player1KeyDown(false)==NetKeyCode.keyright)
		{
			if(AllSelected()) //已经全部选中
			{
				// Setting UIButton.current to the start button around Execute makes its onClick
				// handlers see it as the clicked button, and clearing it afterwards restores the
				// idle state.
				if(UIButton.current == null)
				{
					if(!haveLoad)
					{
						haveLoad = true;
						StartButton.SetState(UIButtonColor.State.Hover, false);
						UIButton.current = StartButton;
						EventDelegate.Execute(StartButton.onClick);
						UIPlaySound tempAudio = StartButton.GetComponent<UIPlaySound>();
						if(null != tempAudio)
						{
							tempAudio.Play();
						}
						UIButton.current = null;
					}	
				}
			}
			else  //未全部选中
			{
				// This return leaves the whole Update, so player 2's keys are not read in a frame
				// where a locked player 1 presses right.
				if(SelectedIndex[0]>=0) return;  //已经选中
				// The cursor wraps 3 to 0 and skips one taken slot. For example, if the cursor is
				// on 3 and slot 0 is taken, it moves 3 to 4, wraps to 0, then skips to 1. A player
				// can only be blocked by the other player's single locked slot, so one skip is
				// enough.
				SelectIndex[0] += 1;
				if(SelectIndex[0]>=4) SelectIndex[0] = 0;
				if(ButtonSelected[SelectIndex[0]])
				{
					SelectIndex[0] += 1;
				}
				if(SelectIndex[0]>=4) SelectIndex[0] = 0;
				SetButtonCheck();
				SelectChar[SelectIndex[0]].SetBool("Select2",true);
				AudioSource.PlayClipAtPoint(Char1_audio[SelectIndex[0]], Camera.main.transform.position);
			}
		}
		else if(keydata.Player1KeyDown(false)==NetKeyCode.keyleft) 
		{
			if(SelectedIndex[0]>=0) return;
			SelectIndex[0] -= 1;
			// Example: the cursor is on 0 and slot 3 is taken, so it moves 0 to -1, wraps to 3,
			// then skips to 2.
			if(SelectIndex[0]<=-1) SelectIndex[0] = 3;
			if(ButtonSelected[SelectIndex[0]])
			{
				SelectIndex[0] -= 1;
			}
			if(SelectIndex[0]<=-1) SelectIndex[0] = 3;
			SetButtonCheck();
			SelectChar[SelectIndex[0]].SetBool("Select2",true);
			AudioSource.PlayClipAtPoint(Char1_audio[SelectIndex[0]], Camera.main.transform.position);
		}
		else if(keydata.Player1KeyDown(false)==NetKeyCode.keyok) 
		{
			// OK on a slot the other player already locked is ignored.
			if(!ButtonSelected[SelectIndex[0]])
			{
				ClickSelectCurrentPlayer(0,SelectIndex[0]);
				AudioSource.PlayClipAtPoint(Char2_audio[SelectIndex[0]], Camera.main.transform.position);
			}	
		}
		else if(keydata.Player1KeyDown(false)==NetKeyCode.keyesc)
		{
			ClickBackMenu();
		}
		// This is a separate if rather than an else, so both players' input is handled in the same
		// frame. Player 2's moves play no character clip.
		if(keydata.Player2KeyDown(false)==NetKeyCode.keyright)
		{
			if(AllSelected()) //已经全部选中
			{
				if(UIButton.current == null)
				{
					if(!haveLoad)
					{
						haveLoad = true;
						StartButton.SetState(UIButtonColor.State.Hover, false);
						UIButton.current = StartButton;
						EventDelegate.Execute(StartButton.onClick);
						UIPlaySound tempAudio = StartButton.GetComponent<UIPlaySound>();
						if(null != tempAudio)
						{
							tempAudio.Play();
						}
						UIButton.current = null;
					}
				}
			}
			else  //未全部选中
			{
				if(SelectedIndex[1]>=0) return;  //已经选中
				SelectIndex[1] +=1;
				if(SelectIndex[1]>=4) SelectIndex[1] = 0;
				if(ButtonSelected[SelectIndex[1]])
				{
					SelectIndex[1] +=1;
				}
				if(SelectIndex[1]>=4) SelectIndex[1] = 0;
				SetButtonCheck();
				SelectChar[SelectIndex[1]].SetBool("Select2",true);
			}
		}
		else if(keydata.Player2KeyDown(false)==NetKeyCode.keyleft) 
		{
			if(SelectedIndex[1]>=0) return;
			SelectIndex[1] -= 1;
			if(SelectIndex[1]<=-1) SelectIndex[1] = 3;
			if(ButtonSelected[SelectIndex[1]])
			{
				SelectIndex[1] -= 1;
			}
			if(SelectIndex[1]<=-1) SelectIndex[1] = 3;
			SetButtonCheck();
			SelectChar[SelectIndex[1]].SetBool("Select2",true);
		}
		else if(keydata.Player2KeyDown(false)==NetKeyCode.keyok) 
		{
			if(!ButtonSelected[SelectIndex[1]])
			{
				ClickSelectCurrentPlayer(1,SelectIndex[1]);
				AudioSource.PlayClipAtPoint(Char2_audio[SelectIndex[1]], Camera.main.transform.position);
			}
		}
		else if(keydata.Player2KeyDown(false)==NetKeyCode.keyesc)
		{
			ClickBackMenu();
		}
	}
	
	//按钮设置
	public void SetButtonCheck()
	{
		// Slots that are already locked are skipped, so they keep their Pressed state. Every other
		// slot is hovered and scaled to 1.1 when either cursor rests on it, and otherwise returned
		// to Normal at scale 1.
		bool isSelect = false;
		for(int i = 0; i<4; ++i)
		{
			if(ButtonSelected[i]) continue;
			isSelect = false;
			
			for(int j = 0;j<2;++j)
			{
				if(SelectIndex[j] == i)
				{
					SelectButtons[i].SetState(UIButtonColor.State.Hover, false);
					TweenScale.Begin(SelectButtons[i].gameObject,0.2f,Vector3.one*1.1f);
					isSelect = true;
					break;
				}
			}
			
			if(!isSelect)
			{
				SelectButtons[i].SetState(UIButtonColor.State.Normal, false);
				TweenScale.Begin(SelectButtons[i].gameObject,0.2f,Vector3.one);
			}
		}
	}	
	
	//当前角色选择结点
	public void ClickSelectCurrentPlayer(int playerindex,int buttonindex)
	{
		SelectChar[buttonindex].SetBool("Select1",true);
		SelectChar[buttonindex].Play("idle02");
		SelectedIndex[playerindex] = buttonindex;
		ButtonSelected[buttonindex] = true;
		SelectButtons[buttonindex].SetState(UIButtonColor.State.Pressed, false);
		// TFWaterHelpManager reads this id to pick which hero prefab to spawn for the player.
		TFGameManager.curPlayerId[playerindex] = buttonindex;
		
		UIPlaySound tempAudio = SelectButtons[buttonindex].GetComponent<UIPlaySound>();
		if(null != tempAudio)
		{
			tempAudio.Play();
		}
	}
	
	//是否按钮全部点击
	public bool AllSelected()
	{
		// An inactive player counts as done, so with neither player active this returns true.
		if(NetData.Player1pActive&&SelectedIndex[0]<0)return false;
		if(NetData.Player2pActive&&SelectedIndex[1]<0)return false;
		return true;
	}
	
	//返回菜单
	public void ClickBackMenu()
	{
		Application.LoadLevel( "GameWelcome" );
	}
	
	public void StartPlayGame()
	{
		// The destination scene is stored before switching to Loading1, the same way
		// TFWaterHelpManager leaves its scene.
		TFSceneManager.loadName  = "GameHome";
		Application.LoadLevel( "Loading1" ); 
	}
}
