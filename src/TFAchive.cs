/*
 * Shows an achievements screen. Start loads ten saved achievement values from PlayerPrefs, picks a
 * tier sprite, title and description for each, and fills three progress bars and counters. Every
 * frame, Update reads key presses from both players through NetData and moves a selection frame
 * over the ten icons. Confirm and back open or close a detail panel, and back from the grid loads
 * the GameWelcome scene. Clicks routed to NGUIBack open the same panel. The private state field
 * keeps key and click paths in step.
 */
using UnityEngine;

public class TFAchive : MonoBehaviour {
	private bool key_Left;
	private bool key_Right;
	private bool key_Down;
	private bool key_Up;
	private bool key_Sure;
	private bool key_Back;

	public Transform SelectFrame;
	/// <summary>
	/// Grid position 0..9; CheckSelect clamps it after every move.
	/// </summary>
	private int Selectindex;
	public UISprite[] Sprite_Archive = new UISprite[10];
	public int[] ArchiveActive = new int[10];
	public UILabel[] UILabel_Archive=new UILabel[3];
	public UISprite[] UISprite_Line=new UISprite[3];
	/// <summary>
	/// Slots 0, 1 and 2 belong to achievements 7, 8 and 9: MinNum is the stored count and MaxNum is
	/// the goal of the current tier.
	/// </summary>
	public int[] MaxNum =new int[3];
	public int[] MinNum=new int[3];

	public string[] ArchName=new string[10];
	public string[] ArchInfo=new string[10];

	public UIPanel ShowPannel;
	public UISprite Sprite_Center;
	public UILabel ShowName;
	public UILabel ShowInfo;
	/// <summary>
	/// 0 means browsing the grid and 1 means the detail panel is open; directional keys are ignored
	/// while it is 1.
	/// </summary>
	private int state;

    public NetData keydata;
	public static TFAchive instance = null;

    void Start() {
        keydata = NetData.Instance;
		instance = this;
		LoadData();
	}

	void Update () {
        // Joystick button 0 also counts as confirm.
        key_Sure = keydata.Player1KeyDown(false) == NetKeyCode.keyok || keydata.Player2KeyDown(false) == NetKeyCode.keyok || Input.GetKeyDown(KeyCode.JoystickButton0);
        key_Left = keydata.Player1KeyDown(false) == NetKeyCode.keyleft || keydata.Player2KeyDown(false) == NetKeyCode.keyleft;
        key_Right = keydata.Player1KeyDown(false) == NetKeyCode.keyright || keydata.Player2KeyDown(false) == NetKeyCode.keyright;
        key_Up = keydata.Player1KeyDown(false) == NetKeyCode.keyup || keydata.Player2KeyDown(false) == NetKeyCode.keyup;
        key_Down = keydata.Player1KeyDown(false) == NetKeyCode.keydown || keydata.Player2KeyDown(false) == NetKeyCode.keydown;
        key_Back = keydata.Player1KeyDown(false) == NetKeyCode.keyesc || keydata.Player2KeyDown(false) == NetKeyCode.keyesc;
		CheckSelect();
	}

	void LoadData(){
		for(int i=0;i<10;i++){
			string Item="Archive"+i.ToString("00");
			// Keys run "Archive00" to "Archive09" with default 0; for 0..6 a value of 1 marks it
			// earned, while 7..9 hold running counts.
			ArchiveActive[i]=PlayerPrefs.GetInt(Item,0);
			string name=Sprite_Archive [i].spriteName;
			// The first six characters of the sprite name are swapped for a tier word, so every
			// icon name must have at least six characters or Substring throws.
			string prefix=name.Substring(0,6);
			if(i<7){
				if(ArchiveActive[i]==1){
					Sprite_Archive[i].spriteName=name.Replace(prefix,"Golder");
				}
			}else if(i==7){
				MinNum[0]=ArchiveActive[7];
				if(ArchiveActive[7]==0){
					MaxNum[0]=30;
					ArchName[7]="救援高手";
					ArchInfo[7]="完成30次救援任务";
				}else if(ArchiveActive[7]<30){
					Sprite_Archive[7].spriteName=name.Replace(prefix,"Copper");
					MaxNum[0]=30;
					ArchName[7]="救援高手";
					ArchInfo[7]="完成30次救援任务";
				}else if(ArchiveActive[7]<50){
					Sprite_Archive[7].spriteName=name.Replace(prefix,"Silver");
					MaxNum[0]=50;
					ArchName[7]="救援达人";
					ArchInfo[7]="完成50次救援任务";
				}else{
					Sprite_Archive[7].spriteName=name.Replace(prefix,"Golder");
					MaxNum[0]=100;
					ArchName[7]="救援大师";
					ArchInfo[7]="完成100次救援任务";
				}
				UISprite_Line[0].fillAmount=(float)MinNum[0]/MaxNum[0];
			}else if(i==8){
				MinNum[1]=ArchiveActive[8];
				if(ArchiveActive[8]==0){
					MaxNum[1]=300;
					ArchName[8]="火场救星";
					ArchInfo[8]="在火灾救援游戏中救援300人";
				}else if(ArchiveActive[8]<300){
					Sprite_Archive[8].spriteName=name.Replace(prefix,"Copper");
					MaxNum[1]=300;
					ArchName[8]="火场救星";
					ArchInfo[8]="在火灾救援游戏中救援300人";
				}else if(ArchiveActive[8]<500){
					Sprite_Archive[8].spriteName=name.Replace(prefix,"Silver");
					MaxNum[1]=500;
					ArchName[8]="火场英雄";
					ArchInfo[8]="在火灾救援游戏中救援500人";
				}else{
					Sprite_Archive[8].spriteName=name.Replace(prefix,"Golder");
					MaxNum[1]=1000;
					ArchName[8]="烈火雄心";
					ArchInfo[8]="在火灾救援游戏中救援1000人";
				}
				UISprite_Line[1].fillAmount=(float)MinNum[1]/MaxNum[1];
			}else if(i==9){
				MinNum[2]=ArchiveActive[9];
				if(ArchiveActive[9]==0){
					MaxNum[2]=1000;
					ArchName[9]="一掷千金";
					ArchInfo[9]="累计消耗1000水晶";
				}else if(ArchiveActive[9]<1000){
					Sprite_Archive[9].spriteName=name.Replace(prefix,"Copper");
					MaxNum[2]=1000;
					ArchName[9]="一掷千金";
					ArchInfo[9]="累计消耗1000水晶";
				}else if(ArchiveActive[9]<5000){
					Sprite_Archive[9].spriteName=name.Replace(prefix,"Silver");
					MaxNum[2]=5000;
					ArchName[9]="挥金如土";
					ArchInfo[9]="累计消耗5000水晶";
				}else{
					Sprite_Archive[9].spriteName=name.Replace(prefix,"Golder");
					MaxNum[2]=10000;
					ArchName[9]="富甲天下";
					ArchInfo[9]="累计消耗10000水晶";
				}

			}
			UISprite_Line[2].fillAmount=(float)MinNum[2]/MaxNum[2];
		}
		// Runs after the loop so all three MinNum/MaxNum pairs are already set.
		for(int i=0;i<3;i++){
			UILabel_Archive[i].text=MinNum[i].ToString()+"/"+MaxNum[i].ToString();
		}
	}

	void CheckSelect(){
		// The else-if chain handles at most one key per frame, with directions taking priority
		// over confirm and back.
		if(key_Left && (state==0)){
			Selectindex--;
		}else if(key_Right && (state==0)){
			Selectindex++;
		}else if(key_Up && (state==0)){
			Selectindex-=5;
		}else if(key_Down && (state==0)){
			Selectindex+=5;
		}else if(key_Sure){
			if(state==0){
				ShowArchive(Selectindex);
				state=1;
			}else{
				ShowPannel.gameObject.SetActive(false);
				state=0;
			}
		}else if(key_Back){
			if(state==0){
				Application.LoadLevel("GameWelcome");
			}else{
				ShowPannel.gameObject.SetActive(false);
				state=0;
			}
		}
		// Moves clamp instead of wrapping, so index 7 plus Down gives 12, which is stored as 9.
		if(Selectindex<0){
			Selectindex=0;
		}else if(Selectindex>9){
			Selectindex=9;
		}
		SelectArchive(Selectindex);
	}

	void SelectArchive(int index){
		SelectFrame.position=Sprite_Archive [index].transform.position;
	}
	
	public void NGUIBack(GameObject obj){
		// Characters 6 and 7 of the clicked object's name must be the two-digit index; a
		// six-character prefix followed by "04" gives 4, and non-digits throw FormatException.
		int index=int.Parse(obj.name.Substring(6,2));
		ShowArchive(index);
		state=1;
	}

	void ShowArchive(int index){
		ShowPannel.gameObject.SetActive(true);
		// Copies the icon's tier sprite, and MakePixelPerfect resizes the widget to that sprite's
		// native size.
		Sprite_Center.spriteName=Sprite_Archive [index].spriteName;
		Sprite_Center.MakePixelPerfect();
		ShowName.text=ArchName[index];
		ShowInfo.text=ArchInfo[index];
	}
}
