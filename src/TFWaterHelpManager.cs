/*
 * Runs a rescue round. Start publishes the static instance, starts a one-second timer, sets 8
 * people to rescue, scatters people and stones on random grid cells, and spawns each active
 * player's chosen hero at a position set by the player count. When CheckOpenAwardPanel sees the
 * count at zero, GameSuccess plays a sound and shows the score panel for 8 seconds, saving
 * PlayerPrefs records. It then shows a success panel with a random image for 8 seconds and returns
 * to the welcome scene through Loading1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TFWaterHelpManager : MonoBehaviour 
{
	//成功音效
	public AudioClip Audio_Success;
	//剩余的救援计数
	public UILabel HelpCountLabel;
	private int helpCount;
    /// <summary>
    /// Setting the property also refreshes the label; the timer and CheckOpenAwardPanel read the
    /// field directly.
    /// </summary>
    public int HelpCount
    {
        get { return helpCount; }
        set
        {
            helpCount = value;
            HelpCountLabel.text = helpCount.ToString();
        }
    }
	
	//暂停
	public static bool Game_Pause = false;

	public UILabel cutTimeLabel;
	
	private int cutCountTime = 0;
	
	private float hour = 0;
	private float min = 0;
	private float sec = 0;
	
	//被救人员与石头预设
	public GameObject[] pfbMans;
	public GameObject[] pfbStones;
	
	//分数面板
	private GameObject pfbWaterScore;
	//成功面板
	private GameObject pfbWaterSuccess;
	
	//玩家预设生成目标
	public GameObject[] PlayersPre = new GameObject[0];
	//当前生成的玩家目标数组
	public TFWaterHeroCtrl[] Players = new TFWaterHeroCtrl[0];
	
	private string shour = string.Empty;
	private string smin = string.Empty;
	private string ssec = string.Empty;

	//角色生成位置
	public Transform[] Startpos = new Transform[0];
	
	public static TFWaterHelpManager instance = null;

	void Start () 
	{
		instance = this;
		StartCoroutine(PlayCutTime());
		// The 8 here matches the 8 people placed by RandomPostion.
		HelpCount = 8;
		RandomPostion();
		pfbWaterSuccess = TFGameTool.LoadUIObject("WaterSuccess");
		pfbWaterScore = TFGameTool.LoadUIObject("WaterScore");
		
		//初始化玩家
		int id1 = TFGameManager.curPlayerId[0];
		int id2 = TFGameManager.curPlayerId[1];
		if(NetData.Player1pActive)
		{
			GameObject player = Instantiate(PlayersPre[id1],Vector3.zero,Quaternion.identity) as GameObject;
			Players[0] = player.GetComponent<TFWaterHeroCtrl>();
			Players[0].ID = 0;
			Players[0].PlayerId = TFGameManager.curPlayerId[0];
			// With one player the hero uses Startpos[0]; with two, player 1 uses Startpos[1] and
			// player 2 uses Startpos[2].
			if(NetData.Instance.JugePlayerNum() == 1)
			{
				Players[0].startPos = Startpos[0].position;
			}
			else if(NetData.Instance.JugePlayerNum() == 2)
			{
				Players[0].startPos = Startpos[1].position;
			}
			player.transform.position = Players[0].startPos;
		}
		if(NetData.Player2pActive)
		{
			GameObject player = Instantiate(PlayersPre[id2],Vector3.zero,Quaternion.identity) as GameObject;
			Players[1] = player.GetComponent<TFWaterHeroCtrl>();
			Players[1].ID = 1;
			Players[1].PlayerId = TFGameManager.curPlayerId[1];
			if(NetData.Instance.JugePlayerNum() == 1)
			{
				Players[1].startPos = Startpos[0].position;
			}
			else if(NetData.Instance.JugePlayerNum() == 2)
			{
				Players[1].startPos = Startpos[2].position;
			}
			player.transform.position = Players[1].startPos;
		}
	}
	
	//更新
	void Update () 
	{
		if(Game_Pause)
		{
			return;
		}
	}
	
	private IEnumerator PlayCutTime()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			// Counting stops once no rescues remain or after the count passes 3600. The loop keeps
			// waiting, and the label stays frozen.
			if(helpCount > 0 && cutCountTime <= 3600)
			{
				cutCountTime ++;
				
				// The integer division happens before storing the value as a float. Example: 3725
				// gives min 62%60 = 2, hour 1 and sec 5, so the label reads "01:02:05".
				min = cutCountTime/60%60;
			    hour = cutCountTime/3600;
				sec = cutCountTime%60;

				shour = hour.ToString("00");
				smin = min.ToString("00");
				ssec = sec.ToString("00");
				cutTimeLabel.text = shour +":" + smin + ":" + ssec;
			}
		}
	}
	
	//随机摆放被救人员与石头
	private void RandomPostion()
	{
		List<int> xList = TFCommon.Instance().GetRandomNumbers(13,13);
		List<int> zList = TFCommon.Instance().GetRandomNumbers(13,13);
		// The first 8 entries place people and the rest place stones, each at grid cell (x*1.3,
		// z*0.8) offset by (252,16,255). For example, x 2 and z 3 give (254.6,16,257.4). zList
		// needs at least as many entries as xList.
		for(int i = 0; i < xList.Count; ++i)
		{
			Vector3 pos = new Vector3(xList[i] * 1.3f,0,zList[i] * 0.8f) + new Vector3(252,16,255);
			if(i < 8)
			{
				// People 0–4 use prefabs 0–4 in order, so pfbMans needs at least five entries;
				// people 5–7 use random prefabs.
				int manIndex = i;
				if(i > 4)
				{
					manIndex = Random.Range(0,pfbMans.Length);
				}
				GameObject man = TFGameTool.Instantiate(pfbMans[manIndex]);
				man.transform.eulerAngles = new Vector3(0,Random.Range(0,360),0);
				man.transform.position = pos;
			}
			else
			{
				int stoneIndex = Random.Range(0,pfbStones.Length);
				GameObject stone = TFGameTool.Instantiate(pfbStones[stoneIndex]);
				stone.transform.eulerAngles = new Vector3(0,Random.Range(0,360),0);
				// Stones are raised 1 unit above the grid height.
				stone.transform.position = pos + new Vector3(0,1,0);
			}
		}
	}

    public void CheckOpenAwardPanel()
    {
        if (helpCount <= 0)
        {
            StartCoroutine(GameSuccess());
        }
    }

	private IEnumerator GameSuccess()
	{
		AudioSource.PlayClipAtPoint(Audio_Success, Camera.main.transform.position);
		// This uses the single static hero's counters. Example: 120 s, StoneCount 1 and FlyCount 5
		// give 1880*125 + 750 - 300 + 500 = 235950.
		int score = (2000 - cutCountTime) * 125 + 750 - (3 - TFWaterHeroCtrl.instance.StoneCount) * 150 + (15 - TFWaterHeroCtrl.instance.FlyCount) * 50;
		//弹出分数面板
		var obj = TFGameTool.InstantiateUIObject(pfbWaterScore,transform);
		obj.transform.Find("Label_Score").GetComponent<UILabel>().text = score.ToString() + "分";
		obj.transform.Find("Label_Time").GetComponent<UILabel>().text = shour +":" + smin + ":" + ssec;
		// Archive07 counts every success, and Archive00 is set when the round took 150 seconds or
		// less.
		string name7 = "Archive07";
		var temp = PlayerPrefs.GetInt(name7);
		temp++;
		PlayerPrefs.SetInt(name7,temp);
		if( cutCountTime <= 150)
		{
			PlayerPrefs.SetInt("Archive00",1);
		}
		
		
		yield return new WaitForSeconds(8);
		//删除分数面板
		Destroy(obj);
		var obj2 = TFGameTool.InstantiateUIObject(pfbWaterSuccess,transform);
		obj2.transform.Find("Label").GetComponent<UILabel>().text = TFGameManager.NowEnvironName;
		
		// Random.Range with ints excludes 2147483647's upper bound here too, so index is 1 to 6.
		// The image uses suffix 1–6, and the Appre key uses 00–05. Example: environment 2 and
		// index 4 give "Appre0203".
		int index = Random.Range(1,7);
		string LoadTex = "Image/" + TFGameManager.NowEnvironPicName + index.ToString();
		string name = "Appre" + TFGameManager.NowEnvironIndex.ToString("00") + (index-1).ToString("00");
		PlayerPrefs.SetInt(name,1);
		Texture NowTex = Resources.Load(LoadTex) as Texture;
		// If the texture does not load, the panel keeps its default image.
		if(NowTex != null)
		{
			obj2.transform.Find("Texture").GetComponent<UITexture>().mainTexture = NowTex;
		}
		yield return new WaitForSeconds(8);
		TFSceneManager.loadName  = "GameWelcome";
		Application.LoadLevel( "Loading1" );
	}
}
