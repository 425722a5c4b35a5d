/*
 * Runs one round of the flying level. Start spawns the chosen heroes and a follow camera. Two
 * coroutines then run side by side: a one-second clock advances playtime and picks what to spawn
 * next, and a spawner places that element at the next row ahead. They share NowState, disZ and
 * pointPos. A scenery showcase pauses both. Energy falling to zero ends the round as a loss, and
 * the clock passing 160 counted seconds ends it as a win.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TFGameManager : MonoBehaviour
{
	/// <summary>
	/// Names what the next spawn row places. StartCreateElement consumes it and resets it to
	/// State_Gold, so every other state yields exactly one row.
	/// </summary>
	public enum CreatState:int
	{
		State_Gold,
		State_Bird,
        State_Prop,
		State_Stone,
		State_Whirl,
		State_Plane,
		State_OtherProp,
	}
	public AudioClip Audio_Success;
	public AudioClip Audio_Faild;
	public GameObject Audio_Plane;
	public GameObject Audio_Whirl;
	public GameObject[] Environment=new GameObject[]{};
	public string[] EnvironName = new string[] { };
	public string[] EnvironPicName = new string[] { };
	public int PropNum;
	public int ObstNum;
	public float GZ;
	public Transform ElementParent; 
	public static TFGameManager instance;
	/// <summary>
	/// Counts birds hit this round. It is static, so Start clears it. A count of 10 or more at a
	/// win sets the Archive01 pref.
	/// </summary>
	public static int HitBirdNum=0;
	public Material[] SkyBoxs ;
    public GameObject NowEnvironment;
	public GameObject EnvironmentArround;
	public AudioSource bgaudio;
	private GameObject objArround;
	//----环境展示
	public bool EnviState=false;
	public CreatState NowState;
	public Vector3 NowEnvironmentPos = Vector3.zero;
	public static int NowEnvironIndex=0;
	public static string NowEnvironName=string.Empty;
	public static string NowEnvironPicName= string.Empty;
	//----道路宽度
	public float raodWidth=1;
	/// <summary>
	/// Gap along z between consecutive spawn rows. The spawner waits speedWidth/speed seconds, so
	/// at the default speed of 8 a row appears every 1.5 seconds and disZ advances 12 each time.
	/// </summary>
	private float speedWidth=12f;
	public float speed=8f;
	public float Maxspeed=15;
	//----能量和金币
	private int energy=100;
	private int gold=0;
	/// <summary>
	/// Z of the next spawn row. Initialize starts it at speed*10, which is 80 at the default speed,
	/// and each spawn and each showcase pushes it further.
	/// </summary>
	private float disZ=0;
	//----玩家
	public GameObject[] Players=new GameObject[2];
	public TFCharacterControl[] control=new TFCharacterControl[4];
	public List<GameObject> lspfbBird=new List<GameObject>();
	public List<GameObject> lspfbProp=new List<GameObject>();
	public List<GameObject> lspfbPlayer=new List<GameObject>();
	//----游戏时间
	public int playtime=0;
	private Vector3 pointPos;
	public GameObject pfbAirplane;
	public GameObject pfbWhirl;
	public GameObject pfbStone;
	//----金币
	public GameObject pfbGold;
	/// <summary>
	/// Filled by the select panel with the chosen player indices, packed to the front.
	/// </summary>
	public static int[] CtrlId=new int[]{-1,-1};
	/// <summary>
	/// Per player slot, the index into lspfbPlayer used by InitializeHero.
	/// </summary>
	public static int[] curPlayerId=new int[2];
	public GameObject[] clounds=new GameObject[]{};
	public GameObject[] Balls=new GameObject[]{};
	public Transform RootN;
    /// <summary>
    /// Every set clamps the value to 0..100. Every set that leaves it at 0 starts a GameFail
    /// coroutine.
    /// </summary>
    public int Energy
    {
        get
        {
            return energy;
        }
        set
        {
            energy = value;
            energy = Mathf.Clamp(energy, 0, 100);
            if (energy <= 0)
            {
                StartCoroutine(GameFail());
            }
        }
    }
    /// <summary>
    /// The setter also writes the value to the run panel's label, so TFRunPanel.instance must exist
    /// before Initialize first sets it.
    /// </summary>
    public int Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
			TFRunPanel.instance.goldLabel.text=gold.ToString();
        }
    }
    
    
    /// <summary>
    /// Sets instance in Awake so that it exists before any Start reads it.
    /// </summary>
    void Awake()
	{
		instance=this;
  
	}
    // Use this for initialization
    void Start()
    {
		HitBirdNum=0;
		Initialize();
		if ( NetData.Player1pActive)
		{
			InitializeHero(0);
		}
		if (NetData.Player2pActive)
		{
			InitializeHero(1);
		}
		
		// Links the two controllers to each other only when both heroes exist.
		if(Players[0]!=null&&Players[1]!=null)
		{
			Players[0].GetComponent<TFCharacterControl>().other=Players[1].GetComponent<TFCharacterControl>();
			Players[1].GetComponent<TFCharacterControl>().other=Players[0].GetComponent<TFCharacterControl>();
		}
		InstCloud();
		StartCoroutine(CheckTime());
        StartCoroutine(CountPlayTime());
    }
	private void InstCloud()
	{
		// Places one random cloud far to the left and one random ball below, under RootN in local
		// coordinates. Each prefab's local scale is reapplied after parenting, because setting
		// parent keeps world scale instead.
		int indx=Random.Range (0,clounds.Length );
		Vector3 pos=new Vector3(Random.Range(-800,-600),Random.Range(-100,150),0);
		Vector3 scale=clounds[indx].transform.localScale;
		GameObject tobj=Instantiate(clounds[indx],Vector3.zero,Quaternion.identity)as GameObject;
		tobj.transform.parent=RootN;
		tobj.transform.localPosition=pos;
		tobj.transform.localScale=scale;		
		int indx2=Random.Range (0,Balls.Length );
		int px=Random.Range(-300,-150);
		// The ball's x is -300..-151 or, half the time, 150..299, so it stays out of the central
		// band.
		if(Random.value<0.5f)
		{
			px=Random.Range(150,300);
		}
		Vector3 pos2=new Vector3(px,Random.Range(-550,-400),0);
		Vector3 scale2=Balls[indx2].transform.localScale;
		GameObject tobj2=Instantiate(Balls[indx2],Vector3.zero,Quaternion.identity)as GameObject;
		tobj2.transform.parent=RootN;
		tobj2.transform.localPosition=pos2;
		tobj2.transform.localScale=scale2;	
	}
    // Update is called once per frame
    void Update()
    {
		// Eases the energy bar toward energy/100 by a fraction Time.deltaTime of the gap each
		// frame. For example, going from 1.0 toward 0.5 at 60 fps, it moves about 0.008 per frame.
		TFRunPanel.instance.energySlider.value=Mathf.Lerp(TFRunPanel.instance.energySlider.value,energy/100.0f,Time.deltaTime);
		
    }
	
	/// <summary>
	/// Shows or hides a hero by toggling every renderer and collider in its hierarchy, so a hidden
	/// hero also cannot be touched.
	/// </summary>
	private void VisibleHero(int index,bool active)
	{
		Renderer[] renders=Players[index].GetComponentsInChildren<Renderer>();
		foreach(Renderer render in renders)
		{
			render.enabled=active;	
		}
		Collider[] colliders=Players[index].GetComponentsInChildren<Collider>();
		foreach(Collider collider in colliders)
		{
			collider.enabled=active;
		}
	}
    #region---------CheckTime
    /// <summary>
    /// Ticks once a second and counts the second only while no showcase runs. On set seconds it
    /// chooses the next row: showcase at 95, plane at 60 and 120, stone at 50 and 100, prop at 30,
    /// 70, 110 and 150, and trap prop at 90 and 130. On other multiples of five it chooses birds,
    /// or a whirl with about 35% chance. When seconds overlap, the earlier branch wins.
    /// </summary>
    private IEnumerator CheckTime()
    {
        // Showcase seconds are not counted, so the round runs longer than 161 real seconds. The
        // loop ends once playtime reaches 161.
        while (playtime <= 160)
        {
            yield return new WaitForSeconds(1);
			if(!EnviState)
			{
				playtime++;
				if (playtime == 95)
				{
					// Setting EnviState pauses both this count and the spawner until setEnviState
					// clears it 20 seconds later.
					EnviState=true;
					StartCoroutine(setEnviState());

				}
				else if (playtime == 60 || playtime == 120)
				{
					NowState=CreatState.State_Plane;
				}
				else if (playtime == 50 || playtime == 100)
				{
					NowState=CreatState.State_Stone;
				}
				else if (playtime == 30 || playtime == 70|| playtime == 110|| playtime == 150)
				{
					NowState=CreatState.State_Prop;
				}
				else if (playtime == 50 || playtime == 90|| playtime == 130)
				{
					NowState=CreatState.State_OtherProp;
				}
				else if (playtime % 5 == 0)
				{
					if(Random.value>0.65f)
					{
						NowState=CreatState.State_Whirl;
					}
					else
					{
						NowState=CreatState.State_Bird;
					}
				}
			}
        }
        // Leaves 15 seconds for the rows already placed ahead before the win.
        yield return new WaitForSeconds(15);
        StartCoroutine(GameSuccess());
    }
	//环境展示
	private IEnumerator setEnviState()
	{
		// Places the showcase ahead of the next spawn row. With disZ 200 and speed 8, posz = 200 +
		// 9*20*0.5 + 40 = 330, and the environment itself goes 50 further, at 380.
		float posz= disZ + (speed + 1) * 20.0f * 0.5f + 40.0f;
		Vector3 pos=new Vector3(-4,-150,posz);
		NowEnvironmentPos=pos;
		int ran=Random.Range (0,Environment.Length);
		NowEnvironIndex=ran;
		NowEnvironName=EnvironName[ran];
		NowEnvironPicName=EnvironPicName[ran];
		NowEnvironment=InstantiateEnvironment(Environment[ran],pos+new Vector3(0,0,50));
		yield return new WaitForSeconds(20);
		EnviState=false;
		// After the pause, moves spawning past the showcase. At speed 8, disZ grows by 10*20 + 40
		// = 240.
		disZ=disZ + (speed + 2) * 20.0f +40.0f;
	}

    private IEnumerator CountPlayTime()
    {
        while (playtime <= 160)
        {
            // The wait is recomputed each loop, so changing speed changes the spawn rate at once.
            // During a showcase the wait still passes, but nothing spawns.
            yield return new WaitForSeconds(speedWidth / speed);
			if(!EnviState)
			{
				StartCreateElement();
			}

        }
    }
    #endregion---------- 

    #region--开始创建道具
    //-------------------初始化
    private void Initialize()
    {
		SetSkyBoxMaterial();
		disZ = this.speed * 10.0f;
        // Energy and Gold are set through their setters, so the clamp runs and the gold label
        // updates here.
        Energy=100;
        Gold = 0;
		bgaudio.Play();
		// Master volume comes from the saved "audio" pref, and GetFloat returns 0 when it was
		// never saved.
		AudioListener.volume=PlayerPrefs.GetFloat("audio");
		objArround=Instantiate(EnvironmentArround) as GameObject;
		// The surrounding scenery is parked far off, 5000 back on each axis, until
		// InstantiateEnvironment moves it next to a showcase.
		objArround.transform.position=objArround.transform.position+new Vector3(-5000,-5000,-5000);
		objArround.transform.parent=ElementParent;
    }
	
	private void SetSkyBoxMaterial()
	{
		// Picks a random skybox. The main camera needs a Skybox component.
		int ran=Random.Range (0,SkyBoxs.Length);
		Skybox ins=Camera.main.GetComponent<Skybox>();
		ins.material=SkyBoxs[ran];
	}

	/// <summary>
	/// Spawns the hero prefab chosen by curPlayerId[index], then sets its slot, prefab id and
	/// starting road. A follow camera goes on the main camera for player 1, or for player 2 when
	/// player 1 is not playing, so Start adds at most one.
	/// </summary>
	public void InitializeHero(int index)  {

		Players[index] = TFGameTool.Instantiate(lspfbPlayer[curPlayerId[index]]);
		control[index] = Players[index].GetComponent<TFCharacterControl>();
        control[index].PlayFly();
		control[index].ID = index;
		control[index].PlayerId = curPlayerId[index];
		
		if (index == 1)
		{
			control[index].curRoadId = 1;
			if (!NetData.Player1pActive&&NetData.Player2pActive )
			{
				TFCharacterCamera followCamera= Camera.main .gameObject.AddComponent<TFCharacterCamera>();
				followCamera.Target = Players[1].transform;
				followCamera.offset = new Vector3(0, 3.5f, -3.0f);
			}
		}
		else  if (index == 2)
		{
			control[index].curRoadId = -1;
		}
		else  if (index == 3)
		{
			control[index].curRoadId = 2;
		}
		else if (index == 0)
		{
			TFCharacterCamera followCamera = Camera.main.gameObject.AddComponent<TFCharacterCamera>();
			followCamera.Target = Players[index].transform;
			followCamera.offset = new Vector3(0, 3.5f, -3.0f);
		}

	}
	
    //-------------------开始创建
    private void StartCreateElement()
    {
        switch (NowState)
        {
            case CreatState.State_Gold:
                CreateGold();
                break;
            case CreatState.State_Bird:
                CreateBird();
                break;
            case CreatState.State_Whirl:
                CreateWhirl();
                break;
            case CreatState.State_Stone:
                CreateStone();
                break;
            case CreatState.State_Plane:
                CreateAirPlane();
                break;
            case CreatState.State_Prop:
                CreateProp();
                break;
            case CreatState.State_OtherProp:
                CreateOtherProp();
                break;
        }
        // Resetting to gold makes each special state spawn once. Every row in between is a gold
        // line.
        if (NowState != CreatState.State_Gold)
            NowState = CreatState.State_Gold;
    }
    #region--道具创建
    //---------------------小鸟
    private void CreateBird()
    {
        // Random.Range excludes its maximum, so this gives 1 to 3 birds, and 30% of the multi-bird
        // cases drop to one. Each number from GetRandomNumbers minus 2 gives the lane, so 0 lands
        // at x = -2 road widths.
        int number = Random.Range(1, 4);
		if(number>1 && Random.value <0.3f)
		{
			number=1;
		}
        List<int> ls = TFCommon.Instance().GetRandomNumbers(5, number);

        for (int i = 0; i < ls.Count; ++i)
        {
            int value = ls[i] - 2;
            pointPos.x =  value*raodWidth;
            pointPos.z = disZ;
			int indx=Random.Range(0,lspfbBird.Count );
			GameObject obj=InstantiateElement(lspfbBird[indx], pointPos);
            // The bird's prefab index and lane are stored on its obstacle component.
            obj.GetComponent<TFElementObstacle>().BirdIndex = indx;
			obj.GetComponent<TFElementObstacle>().RoadIndex=value;
        }
        disZ = disZ + speedWidth;
    }
    // --------------------飞机
    private void CreateAirPlane()
    {
        // Random.Range(0,5) gives 0..4, so the plane sits in one of five lanes from -2 to 2 road
        // widths.
        int ran = Random.Range(0, 5) - 2;
		pointPos.x =  ran*raodWidth;
		pointPos.z = disZ;
		InstantiateElement(pfbAirplane, pointPos);
        disZ = disZ + speedWidth;
		Instantiate(Audio_Plane,pointPos,Quaternion.identity);
    }
    // -------------------旋风
    private void CreateWhirl()
    {
        // One whirl 70% of the time, two otherwise. Positions use the number minus 1.5, so 0 lands
        // at x = -1.5 road widths, off the whole-number lanes used by the other elements.
        int ran = Random.Range(0, 10);
        int s = ran < 7 ? 1 : 2;
        List<int> ls = TFCommon.Instance().GetRandomNumbers(4, s);
        for (int i = 0; i < ls.Count; ++i)
        {
            float value = ls[i] - 1.5f;
			pointPos.x =  value*raodWidth;
			pointPos.z = disZ;
            InstantiateElement(pfbWhirl, pointPos);
			Instantiate(Audio_Whirl,pointPos,Quaternion.identity);
        }
        disZ = disZ + speedWidth;
        
    }
    //-----------------石块
    private void CreateStone()
    {
        // Stones only go to the outer lanes, at x = -2 or +2 road widths.
        int ran = Random.Range(0, 2);
        ran = (ran == 0 ? -1 : 1) * 2;
		pointPos.x =  ran * raodWidth;
		pointPos.z = disZ;
        InstantiateElement(pfbStone, pointPos);
        disZ = disZ + speedWidth;
    }

    //-----------------金币
    void CreateGold()
    {
        // Lays a line of 2 to 4 coins in one lane. Each coin is 2.2 further along z than the one
        // before, with a start offset of i*0.2 and turned 30 degrees more. pointPos is left at the
        // end of the line, but the next spawn resets its x and z.
        int ran = Random.Range(0, 5) - 2;
		pointPos.x =  ran * raodWidth;
		pointPos.z = disZ;
        int num = Random.Range(2, 5);
        for (int i = 0; i < num; ++i)
        {
            GameObject obj=InstantiateElement(pfbGold, pointPos);
            obj.GetComponent<TFElementGold>().Startposy = i * 0.2f;
            // This replaces the 180-degree turn set by InstantiateElement.
            obj.transform.eulerAngles = new Vector3(0, -30 * i, 0);
            pointPos = pointPos + new Vector3(0, 0, 2.2f);
        }
        disZ = disZ + speedWidth;
    }
    //-------------增益
    private void CreateProp()
    {
        int ran = Random.Range(0, 5) - 2;
		pointPos.x =  ran * raodWidth;
		pointPos.z = disZ;
        // Any entry in the prop list may be picked.
        int index = Random.Range(0, lspfbProp.Count);
        InstantiateElement(lspfbProp[index], pointPos);
        disZ = disZ + speedWidth;
        
    }
    //--------------陷阱
    private void CreateOtherProp()
    {
        int ran = Random.Range(0, 5) - 2;
		pointPos.x =  ran * raodWidth;
		pointPos.z = disZ;
		// Trap rows only use prop entries 1 and 2, with even odds.
		if (Random.value < 0.5f)
			InstantiateElement(lspfbProp[2], pointPos);
		else
			InstantiateElement(lspfbProp[1], pointPos);
        disZ = disZ + speedWidth;
    }
    #endregion
    //道具实例化
    private GameObject InstantiateElement(GameObject target, Vector3 pos)
    {
        // Places an element half a unit below the row point, turned 180 degrees to face -z. It
        // gives the copy the prefab's own name and parents it under ElementParent.
        GameObject obj = Instantiate(target) as GameObject;
        obj.transform.position = pos-new Vector3(0,0.5f,0);
        obj.transform.eulerAngles = new Vector3(0,180,0);
        obj.name = target.name;
        obj.transform.parent = ElementParent;
        return obj;
    }
	//环境实例化
	private GameObject InstantiateEnvironment(GameObject target, Vector3 pos)
    {
        // Also moves the parked surrounding scenery to a fixed offset from the showcase and
        // renames it after the showcase.
        GameObject obj = Instantiate(target) as GameObject;
        obj.transform.position = pos;
        obj.name = target.name;
        obj.transform.parent = ElementParent;
		objArround.transform.position=pos+new Vector3(-22,47,41);
		objArround.name=target.name+"arround";
        return obj;
    }
    /// <summary>
    /// Stops the heroes, sets the Archive01 pref when 10 or more birds were hit, and zeroes the
    /// heroes' yaw and roll. It then removes the follow camera and starts the score panel. Eight
    /// seconds later the heroes fly off, and eight more seconds later it loads Loading1 with
    /// HelpWater as loadName.
    /// </summary>
    private IEnumerator GameSuccess()
    {
		AudioSource.PlayClipAtPoint(Audio_Success,Camera.main.transform.position);
		
		for(int i=0;i<2;i++)
		{
			if(control[i]!=null)
			{
				control[i].isMove=false;
			}
		}
		if(HitBirdNum>=10)
		{
			PlayerPrefs.SetInt("Archive01",1);
		}
		if(Players[0]!=null)
		{
			Players[0].transform.eulerAngles=new Vector3(Players[0].transform.eulerAngles.x,0,0);
		}
		if(Players[1]!=null)
		{
			Players[1].transform.eulerAngles=new Vector3(Players[1].transform.eulerAngles.x,0,0);
		}
		Destroy(Camera.main.GetComponent<TFCharacterCamera>());
		StartCoroutine(TFRunPanel.instance.GetScorePanel());

		yield return new WaitForSeconds(8f);
		for(int i=0;i<2;i++)
		{
			if(control[i]!=null)
			{
				control[i].isFly=true;
				
			}
		}
		yield return new WaitForSeconds(8f);
		TFSceneManager.loadName="HelpWater";
		Application.LoadLevel("Loading1");
	}

    /// <summary>
    /// Stops the heroes and shows game over, then after 6 seconds loads Loading1 with GameHome as
    /// loadName.
    /// </summary>
    private IEnumerator GameFail()
    {
		AudioSource.PlayClipAtPoint(Audio_Faild,Camera.main.transform.position);	
		for(int i=0;i<2;i++)
		{
			if(control[i]!=null)
			{
				control[i].isMove=false;
			}
		}
		TFRunPanel.instance.GameOver();
		yield return new WaitForSeconds(6);
		TFSceneManager.loadName="GameHome";
		Application.LoadLevel("Loading1");
		
    }
    #endregion
}
