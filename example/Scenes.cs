// The host's part, which the Unity player and the scene files do in the game: builds each scene's
// objects and the prefabs and assets the scripts load, wired as the scenes would wire them. Only
// what the scripts read is built; art and sound are blank placeholders.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds no state beyond the two name tables; every scene builder runs only when Engine calls it
/// through the name it was registered under in Setup.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// EnvironNames and EnvironPics are parallel: index 0 pairs Forest with forest and index 1
	/// pairs Desert with desert, and GameRun hands both arrays to the game manager, so they must
	/// keep the same length and order.
	/// </summary>
	public static readonly string[] EnvironNames = { "Forest", "Desert" };
	public static readonly string[] EnvironPics = { "forest", "desert" };

	/// <summary>Registers every scene builder and the assets loaded by path.</summary>
	public static void Setup()
	{
		// Each key is a scene name as Program passes it to Engine.Load or as TFSceneManager passes
		// it to Application.LoadLevel, so renaming one needs the same change at those call sites.
		Engine.Register("GameWelcome", GameWelcome);
		// Loading1 holds only a TFSceneManager, whose Start sees the level name Loading1 and loads
		// the scene named by TFSceneManager.loadName.
		Engine.Register("Loading1", () => Obj("SceneManager").AddComponent<TFSceneManager>());
		Engine.Register("GameHome", GameHome);
		Engine.Register("GameRun", GameRun);
		Engine.Register("HelpWater", HelpWater);
		Engine.Register("Archive", Archive);
		Engine.Register("Example", () => Obj("Example").AddComponent<Example>());
		Engine.Register("Test", () => Obj("Test").AddComponent<Test>());
		Engine.Register("UIViewport", Viewport);

		// Each key is "Effect/" plus the name exactly as listed, spaces included, for example
		// "Effect/8_Double Exeperce"; the lookup matches the whole string.
		foreach (string name in new[] { "14_Help", "Effect_getGold", "Effect_Plane", "11_Fire_hit", "Effect_BirdHit", "4_hunxue_01", "8_Double Exeperce", "RockBreak", "Dizziness" })
			Engine.AddResource("Effect/" + name, Prefab(name));
		foreach (string name in new[] { "Hited", "Recover", "Jump" })
			Engine.AddResource("Audio/" + name, Clip(name));
		// Two pictures times six numbers gives twelve textures, keyed like "Image/desert4" while
		// the texture itself is named "desert4" without the folder.
		foreach (string pic in EnvironPics)
			for (int i = 1; i <= 6; i++)
				Engine.AddResource("Image/" + pic + i, new Texture2D { name = pic + i });
		// The "UI/" keys have the form that TFGameTool.LoadUIObject passes to Resources.Load,
		// which is "UI/" plus the panel name.
		Engine.AddResource("UI/SelectPanel", Prefab("SelectPanel"));
		Engine.AddResource("UI/HomePagePanel", Prefab("HomePagePanel"));
		Engine.AddResource("UI/SetPanel", SetPanel());
		Engine.AddResource("UI/PausePanel", PausePanel());

		// The two score labels sit one level down under a child named Panel, so their paths are
		// ScorePanel/Panel/Label1 and ScorePanel/Panel/Label2 rather than direct children of the
		// root.
		GameObject score = Prefab("ScorePanel");
		GameObject panel = Obj("Panel", score.transform);
		Label("Label1", panel.transform, "");
		Label("Label2", panel.transform, "");
		Engine.AddResource("UI/ScorePanel", score);
		GameObject over = Prefab("OverPanel");
		Label("Label", over.transform, "Game Over");
		Engine.AddResource("UI/OverPanel", over);
		GameObject waterScore = Prefab("WaterScore");
		Label("Label_Score", waterScore.transform, "");
		Label("Label_Time", waterScore.transform, "");
		Engine.AddResource("UI/WaterScore", waterScore);
		GameObject waterSuccess = Prefab("WaterSuccess");
		Label("Label", waterSuccess.transform, "");
		Obj("Texture", waterSuccess.transform).AddComponent<UITexture>();
		Engine.AddResource("UI/WaterSuccess", waterSuccess);
	}

	// ---- helpers ----

	public static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// A root object keeps whatever transform the new GameObject starts with.
		if (parent == null) return go;
		// Setting the parent keeps the world pose, so the local position, rotation and scale are
		// reset afterwards to put the child exactly on its parent's pivot, the same placement
		// TFGameTool.InstantiateUIObject gives.
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>
	/// Obj first zeroes the local pose and then this overrides only the position; with a null
	/// parent the local position is the world position.
	/// </summary>
	static GameObject At(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The blank object is given to Engine.Prefab and whatever that returns is used, so callers add
	/// components to the returned object, not to the one built here.
	/// </summary>
	static GameObject Prefab(string name) { return Engine.Prefab(new GameObject(name)); }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static Material Mat(string name) { return new Material { name = name }; }

	static AudioSource Audio(string name, Transform parent = null)
	{
		AudioSource s = Obj(name, parent).AddComponent<AudioSource>();
		s.clip = Clip(name);
		return s;
	}

	static UISprite Sprite(string name, Transform parent, string sprite)
	{
		UISprite s = Obj(name, parent).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	static UILabel Label(string name, Transform parent, string text)
	{
		UILabel l = Obj(name, parent).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	static UISlider Slider(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<UISlider>();
	}

	/// <summary>
	/// With a null onClick the button gets no delegate, so a click through Program.Click runs an
	/// empty list. Each button also gets a UIPlaySound with a clip named "click".
	/// </summary>
	static UIButton Button(GameObject go, EventDelegate.Callback onClick)
	{
		UIButton b = go.AddComponent<UIButton>();
		if (onClick != null) EventDelegate.Add(b.onClick, onClick);
		go.AddComponent<UIPlaySound>().audioClip = Clip("click");
		return b;
	}

	static Camera MainCamera(Vector3 position, Vector3 euler)
	{
		GameObject go = Obj("Main Camera");
		// Unity's Camera.main looks cameras up by the MainCamera tag, so each scene builds exactly
		// one camera through this helper.
		go.tag = "MainCamera";
		go.transform.position = position;
		go.transform.eulerAngles = euler;
		return go.AddComponent<Camera>();
	}

	static BoxCollider Box(GameObject go, float x, float y, float z)
	{
		// An existing BoxCollider is reused and resized, so calling Box twice on one object leaves
		// one box with the last size.
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	/// <summary>A flight element: its script, a box sized so a runner in its lane meets it, and a renderer.</summary>
	static T Element<T>(string name, string tag, float size) where T : MonoBehaviour
	{
		GameObject go = Prefab(name);
		go.tag = tag;
		T script = go.AddComponent<T>();
		// Only x and z follow size; the height is always 1. Obstacles use 0.8, props 0.6 and gold
		// 0.5, so a 0.8 bird box is 0.8 × 1 × 0.8.
		Box(go, size, 1f, size);
		go.AddComponent<Renderer>().material = Mat(name);
		return script;
	}

	static TFElementObstacle Obstacle(string name, string tag, int hitValue)
	{
		// Birds and the whirl take a hitValue of 5, the airplane and the thrown stone 10.
		TFElementObstacle o = Element<TFElementObstacle>(name, tag, 0.8f);
		o.hitValue = hitValue;
		o.GameClips = Clip(name);
		return o;
	}

	// ---- prefabs ----

	/// <summary>A person or a rock in the pool: a box at the height the hero flies.</summary>
	static TFWaterPeopel InWater(string name, string tag, string clip)
	{
		GameObject go = Prefab(name);
		go.tag = tag;
		TFWaterPeopel person = go.AddComponent<TFWaterPeopel>();
		Box(go, 1f, 2f, 1f);
		person.clip = Clip(clip);
		// StartPosy of 17.5 is just below the y of 18 used for the pool's start positions and
		// walls in HelpWater.
		person.StartPosy = 17.5f;
		return person;
	}

	/// <summary>The hero of the room and the flight: control on the root, a Player-tagged body.</summary>
	static GameObject Hero(int index)
	{
		// Control, rigidbody and animator live on the root, but the Player tag and the collider
		// are on the child Body, so code that finds the Player-tagged object reaches the body and
		// must go to its parent for TFCharacterControl.
		GameObject root = Prefab("Hero" + index);
		TFCharacterControl ctrl = root.AddComponent<TFCharacterControl>();
		root.AddComponent<Rigidbody>();
		ctrl.animator = root.AddComponent<Animator>();
		ctrl.animator.SetFirstState("idle01");
		ctrl.Defend = Obj("Defend", root.transform);
		// The shield and speed effects start inactive and are only shown once something activates
		// them.
		ctrl.Defend.SetActive(false);
		ctrl.Effect_Speed = Obj("Effect_Speed", root.transform);
		ctrl.Effect_Speed.SetActive(false);
		GameObject body = Obj("Body", root.transform);
		body.tag = "Player";
		Box(body, 0.8f, 1f, 1f);
		body.AddComponent<Renderer>().material = Mat("hero" + index);
		return root;
	}

	/// <summary>The rescue hero: control, box and body on the root, the aim line, and a model whose Fly clip calls AnimBack(1).</summary>
	static GameObject WaterHero(int index)
	{
		GameObject root = Prefab("WaterHero" + index);
		// Unlike Hero, the Player tag and the box are on the root itself, together with
		// TFWaterHeroCtrl.
		root.tag = "Player";
		Box(root, 1.2f, 2f, 1.2f);
		root.AddComponent<Rigidbody>();
		TFWaterHeroCtrl ctrl = root.AddComponent<TFWaterHeroCtrl>();
		ctrl.Dizzclip = Clip("dizz");
		GameObject line = Obj("Line", root.transform);
		LineRenderer lr = line.AddComponent<LineRenderer>();
		lr.material = Mat("line");
		line.AddComponent<TFWaterLine>().line = lr;
		ctrl.Line = line.transform;
		At("DizPos", root.transform, 0, 1.5f, 0);
		GameObject model = Obj("Model", root.transform);
		// The animator is on the Model child, so its clip event fires there; the TFAnimCallBack on
		// the same object holds ctrl so the AnimBack(1) raised 0.3 into the Fly clip can reach the
		// control on the root.
		ctrl.animator = model.AddComponent<Animator>();
		ctrl.animator.SetFirstState("idle01");
		ctrl.animator.AddEvent("Fly", 0.3f, "AnimBack", 1);
		model.AddComponent<TFAnimCallBack>().ctrl = ctrl;
		return root;
	}

	static GameObject SetPanel()
	{
		GameObject root = Prefab("SetPanel");
		TFSetPanel set = root.AddComponent<TFSetPanel>();
		set.Audios = Slider("Audios", root.transform);
		set.AudiosThum = Sprite("AudiosThum", set.Audios.transform, "thumb");
		set.Volume = Slider("Volume", root.transform);
		// The Volume slider sits 100 units below Audios; each thumb sprite is a child of its own
		// slider.
		set.Volume.transform.localPosition = new Vector3(0, -100, 0);
		set.VolumeThum = Sprite("VolumeThum", set.Volume.transform, "thumb");
		set.SelectSprite = Sprite("SelectSprite", root.transform, "select");
		return root;
	}

	static GameObject PausePanel()
	{
		GameObject root = Prefab("PausePanel");
		TFPausePannel pause = root.AddComponent<TFPausePannel>();
		// Index 0 is BackMenu and index 1 is Continue; neither has an onClick delegate here.
		pause.SelectButtons = new[] { Button(Obj("BackMenu", root.transform), null), Button(Obj("Continue", root.transform), null) };
		return root;
	}

	// ---- scenes ----

	static void GameWelcome()
	{
		MainCamera(new Vector3(0, 0, -10), Vector3.zero);
		Audio("BgAudio");
		GameObject umeng = Obj("Umeng");
		umeng.AddComponent<UmengManager>();
		umeng.AddComponent<YouMengIns>();
		Transform ui = Obj("UI Root").transform;

		GameObject home = Obj("HomePagePanel", ui);
		TFHomePagePanel menu = home.AddComponent<TFHomePagePanel>();
		string[] names = { "Set", "MultiPlayer", "StartGame", "Honour", "Shop" };
		menu.SelectButtons = new UIButton[names.Length];
		for (int i = 0; i < names.Length; i++)
			menu.SelectButtons[i] = Button(At(names[i], home.transform, -400 + 200 * i, -300, 0), menu.ClickHomePageMenu);
		menu.Sprite_Archive = Sprite("Sprite_Archive", home.transform, "archive");
		menu.Sprite_Appre = Sprite("Sprite_Appre", home.transform, "appre");
		GameObject shop = Obj("Pannel_Shop", home.transform);
		menu.Pannel_Shop = shop.AddComponent<UIPanel>();
		shop.SetActive(false);
		menu.CurrentJoystick = Obj("Joystick", home.transform).AddComponent<TFJoystickButton>();

		GameObject arrows = Obj("ArowPanel", ui);
		GameObject arow01 = Sprite("Arow01", arrows.transform, "arrow1").gameObject;
		GameObject arow02 = Sprite("Arow02", arrows.transform, "arrow2").gameObject;
		// Both arrow sprites are built first so the same objects can be handed to the character
		// panel and the control panel; the panel is then hidden along with them.
		arrows.SetActive(false);

		GameObject selectPlayer = Obj("SelectPlayerPanel", ui);
		TFSelectPlayerPanel chars = selectPlayer.AddComponent<TFSelectPlayerPanel>();
		chars.bg = Obj("bg", selectPlayer.transform).AddComponent<UITexture>();
		chars.Arow01 = arow01;
		chars.Arow02 = arow02;
		chars.toggles = new UIToggle[4];
		chars.SelectButtons = new UIButton[4];
		chars.SelectChar = new Animator[4];
		chars.Char1_audio = new AudioClip[4];
		chars.Char2_audio = new AudioClip[4];
		for (int i = 0; i < 4; i++)
		{
			chars.Arrow[i] = Obj("Arrow" + (i + 1), selectPlayer.transform).transform;
			// The four characters stand at x -300, -100, 100 and 300; each object carries its
			// toggle, button and animator together, so index i means the same character in all
			// four arrays.
			GameObject character = At("Char" + i, selectPlayer.transform, -300 + 200 * i, 0, 0);
			chars.toggles[i] = character.AddComponent<UIToggle>();
			chars.SelectButtons[i] = Button(character, null);
			chars.SelectChar[i] = character.AddComponent<Animator>();
			chars.SelectChar[i].SetFirstState("idle01");
			chars.Char1_audio[i] = Clip("char1_" + i);
			chars.Char2_audio[i] = Clip("char2_" + i);
		}
		chars.StartButton = Button(Obj("StartButton", selectPlayer.transform), chars.StartPlayGame);
		chars.JoystickEvent = Obj("Joystick", selectPlayer.transform).AddComponent<TFJoystickButton>();
		chars.HomePagePanel = home;
		// The character panel and the control panel start hidden and are only reached through the
		// references set here and on the menu.
		selectPlayer.SetActive(false);

		GameObject selectCtrl = Obj("SelectCtrl", ui);
		TFCtrlSeceltPannel ctrl = selectCtrl.AddComponent<TFCtrlSeceltPannel>();
		ctrl.SelectPic[0] = Sprite("SelectPic1", selectCtrl.transform, "player1");
		ctrl.SelectPic[1] = Sprite("SelectPic2", selectCtrl.transform, "player2");
		// Only the player 1 picture is visible at first.
		ctrl.SelectPic[1].enabled = false;
		ctrl.SelectPlayerPanel = selectPlayer;
		ctrl.ArowPanel = arrows;
		ctrl.HomePagePanel = home;
		selectCtrl.SetActive(false);
		// This reference is set last because the control panel object is only built after the
		// menu.
		menu.SelectCtrl = selectCtrl;
	}

	static void GameHome()
	{
		MainCamera(new Vector3(0, 1.5f, -6), Vector3.zero);
		TFSceneManager manager = Obj("SceneManager").AddComponent<TFSceneManager>();
		// Players already has four slots, one per hero prefab, indexed 0 to 3.
		for (int i = 0; i < 4; i++) manager.Players[i] = Hero(i);

		GameObject earth = At("Earth", null, 0, 0, 30);
		TFEarth globe = earth.AddComponent<TFEarth>();
		// The help spots are children of Earth at z 30, so their world positions are offsets from
		// it: Help1 ends up at (6, 1, 28).
		globe.Allpos = new[] { At("Help1", earth.transform, 6, 1, -2).transform, At("Help2", earth.transform, -5, 3, -3).transform, At("Help3", earth.transform, 2, 5, -4).transform };
		// WinPos and OutPos have no parent, so their values are world positions, one in front of
		// the globe and one behind the camera.
		globe.winpos = At("WinPos", null, 0, 4, 12).transform;
		globe.Outpos = At("OutPos", null, 0, 5, -25).transform;

		Transform ui = Obj("UI Root").transform;
		GameObject room = Obj("HeroHomePanel", ui);
		TFHeroHomePanel panel = room.AddComponent<TFHeroHomePanel>();
		panel.Tearth = globe;
		panel.audios = new[] { Audio("Audio_Help1", room.transform), Audio("Audio_Help2", room.transform) };
		panel.audio_fly = Audio("Audio_Fly", room.transform);
		panel.label = Label("Label", room.transform, "");
		panel.JoystickEvent = Obj("Joystick", room.transform).AddComponent<TFJoystickButton>();
		// The start button begins at y -500, the tween's own from value, so enabling the tween
		// starts it without a jump and slides it to y -300 in 0.5 s; while disabled,
		// UITweener.Update does not run.
		panel.StartButton = At("StartButton", room.transform, 0, -500, 0);
		panel.StartButton.AddComponent<UISprite>().spriteName = "start";
		TweenPosition slide = panel.StartButton.AddComponent<TweenPosition>();
		slide.from = new Vector3(0, -500, 0);
		slide.to = new Vector3(0, -300, 0);
		slide.duration = 0.5f;
		slide.enabled = false;
		panel.Roompos1 = At("Roompos1", null, -1, 0, 0).transform;
		panel.Roompos2 = At("Roompos2", null, 1, 0, 0).transform;
	}

	static void GameRun()
	{
		// Wide and tilted down, so an element stays in view until the runner meets it.
		Camera cam = MainCamera(new Vector3(0, 3.5f, -3), new Vector3(20, 0, 0));
		cam.fieldOfView = 90f;
		cam.gameObject.AddComponent<Skybox>();
		AudioSource bg = Audio("BgAudio");
		Transform ui = Obj("UI Root").transform;

		TFRunPanel run = Obj("RunPanel", ui).AddComponent<TFRunPanel>();
		Transform rt = run.transform;
		run.CurrentJoystick = Obj("Joystick", rt).AddComponent<TFJoystickButton>();
		run.bgAudio = bg;
		run.energySlider = Slider("EnergySlider", rt);
		run.journeySlider = Slider("JourneySlider", rt);
		// The journey bar starts empty, while the energy bar keeps the UISlider default of 1,
		// full.
		run.journeySlider.value = 0f;
		run.goldLabel = Label("GoldLabel", rt, "0");
		run.starts = new UISprite[3];
		// The three stars sit at x 0, 200 and 400 on y 300, and all start with the runstar1
		// sprite.
		for (int i = 0; i < 3; i++) run.starts[i] = At("Star" + (i + 1), rt, 200 * i, 300, 0).AddComponent<UISprite>();
		foreach (UISprite star in run.starts) star.spriteName = "runstar1";
		run.PP_start = Sprite("PP_start", rt, "pp");
		run.PP_start.enabled = false;
		run.UI_PropMain = Sprite("UI_PropMain", rt, "");
		run.UI_PropLine = Sprite("UI_PropLine", rt, "line");
		// The prop indicator sprites stay hidden until a prop is used; the main one has no sprite
		// name yet.
		run.UI_PropMain.enabled = run.UI_PropLine.enabled = false;
		// The five bird icons are spread from x -400 to 400 at y -1000.
		for (int i = 0; i < 5; i++) run.SpriteBirds[i] = At("Bird" + i, rt, -400 + 200 * i, -1000, 0).AddComponent<UISprite>();
		run.Weathers = new GameObject[0];

		TFPauseGame pause = Obj("PauseGame", ui).AddComponent<TFPauseGame>();
		// The one background AudioSource is shared by the run panel, the pause screen and the game
		// manager, and the pause screen uses the run panel's joystick.
		pause.Audio_Back = bg;
		pause.CurrentJoystick = run.CurrentJoystick;
		TFPropManager props = Obj("PropManager").AddComponent<TFPropManager>();
		props.Audio_CiTie = Audio("Audio_CiTie", props.transform);

		TFGameManager gm = Obj("GameManager").AddComponent<TFGameManager>();
		gm.Audio_Success = Clip("success");
		gm.Audio_Faild = Clip("fail");
		gm.Audio_Plane = Prefab("Audio_Plane");
		gm.Audio_Plane.AddComponent<AudioSource>();
		gm.Audio_Whirl = Prefab("Audio_Whirl");
		gm.Audio_Whirl.AddComponent<AudioSource>();
		gm.Environment = new[] { Prefab("Environment0"), Prefab("Environment1") };
		gm.EnvironName = EnvironNames;
		gm.EnvironPicName = EnvironPics;
		gm.ElementParent = Obj("Elements").transform;
		gm.SkyBoxs = new[] { Mat("sky1"), Mat("sky2") };
		gm.EnvironmentArround = Prefab("EnvironmentArround");
		gm.bgaudio = bg;
		gm.lspfbBird = new List<GameObject> { Obstacle("Bird1", "Bird", 5).gameObject, Obstacle("Bird2", "Bird", 5).gameObject };
		gm.lspfbProp = new List<GameObject>();
		// Element names come from the enum value, so the four props are PropGold, PropEnergy,
		// PropShield and PropDouble, each with the prop clip.
		foreach (TFElementProp.PropType type in new[] { TFElementProp.PropType.Gold, TFElementProp.PropType.Energy, TFElementProp.PropType.Shield, TFElementProp.PropType.Double })
		{
			TFElementProp prop = Element<TFElementProp>("Prop" + type, "Untagged", 0.6f);
			prop.propType = type;
			prop.GameClips = Clip("prop");
			gm.lspfbProp.Add(prop.gameObject);
		}
		for (int i = 0; i < 4; i++) gm.lspfbPlayer.Add(Hero(i));
		gm.pfbAirplane = Obstacle("ItemAirplane", "Untagged", 10).gameObject;
		gm.pfbWhirl = Obstacle("ItemWhirl", "Untagged", 5).gameObject;

		TFStoneCtrl stone = Prefab("ItemStoneCtrl").AddComponent<TFStoneCtrl>();
		Box(stone.gameObject, 10f, 4f, 1f);
		stone.gameObject.AddComponent<Renderer>().material = Mat("thrower");
		// The two throw points are 8 apart, at x -4 and 4, 15 ahead of the thrower in its local
		// space.
		stone.TLeft = At("TLeft", stone.transform, -4, 2, 15).transform;
		stone.TRight = At("TRight", stone.transform, 4, 2, 15).transform;
		stone.ItemStonePre = Obstacle("ItemStonePre", "Stone", 10).gameObject;
		gm.pfbStone = stone.gameObject;

		TFElementGold gold = Element<TFElementGold>("ItemGold", "Untagged", 0.5f);
		gold.GameClips = Clip("gold");
		gm.pfbGold = gold.gameObject;
		gm.RootN = Obj("RootN", ui).transform;
		gm.clounds = new[] { Prefab("CloudSprite") };
		GameObject ball = Prefab("Ball");
		ball.AddComponent<TFball>();
		gm.Balls = new[] { ball };

		Obj("RoadPanel").AddComponent<TFRoadPanel>();
		// Eight ground pieces are laid 100 apart along z, from 0 to 700, all at y -149.8.
		for (int i = 0; i < 8; i++)
		{
			GameObject ground = At("Ground" + i, null, 0, -149.8f, 100 * i);
			ground.AddComponent<TFGround>();
			ground.AddComponent<Renderer>().material = Mat("ground");
		}
		for (int i = 0; i < 4; i++)
		{
			// Four clouds at z 150, 450, 750 and 1050; each gets a child trigger of 20 × 20 × 2
			// whose TFClound points back at the cloud, so the script on the child can act on the
			// parent.
			GameObject cloud = At("Cloud" + i, null, 0, 5, 150 + 300 * i);
			GameObject trigger = Obj("CloudTrigger", cloud.transform);
			Box(trigger, 20f, 20f, 2f);
			trigger.AddComponent<TFClound>().TheCloud = cloud;
		}
	}

	static void HelpWater()
	{
		// Placed above the pool's near side and pitched 45 degrees down over it.
		MainCamera(new Vector3(260, 32, 222), new Vector3(45, 0, 0));
		AudioSource bg = Audio("BgAudio");
		Transform ui = Obj("UI Root").transform;

		TFWaterHelpManager manager = Obj("WaterHelpManager", ui).AddComponent<TFWaterHelpManager>();
		manager.Audio_Success = Clip("success");
		manager.HelpCountLabel = Label("HelpCountLabel", manager.transform, "");
		manager.cutTimeLabel = Label("CutTimeLabel", manager.transform, "00:00:00");
		manager.pfbMans = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			TFWaterPeopel person = InWater("Man" + i, "Man", "help");
			person.gameObject.AddComponent<Animator>();
			person.Waters = Obj("Water", person.transform);
			// The four follow offsets are the same pair twice, with the last two lower at -1.2.
			person.FollowPos = new[] { new Vector3(0, -1, 0.8f), new Vector3(0, -1, 0.8f), new Vector3(0, -1.2f, 0.8f), new Vector3(0, -1.2f, 0.8f) };
			manager.pfbMans[i] = person.gameObject;
		}
		manager.pfbStones = new[] { InWater("Rock0", "Stone", "rock").gameObject, InWater("Rock1", "Stone", "rock").gameObject };
		manager.PlayersPre = new GameObject[4];
		for (int i = 0; i < 4; i++) manager.PlayersPre[i] = WaterHero(i);
		// Players has two empty slots for the heroes in play, while PlayersPre holds all four
		// prefabs.
		manager.Players = new TFWaterHeroCtrl[2];
		// The three start points lie in a row 3 apart at x 257, 260 and 263, inside the walled
		// pool.
		manager.Startpos = new[] { At("Startpos0", null, 260, 18, 235).transform, At("Startpos1", null, 257, 18, 235).transform, At("Startpos2", null, 263, 18, 235).transform };

		// Each row is x, z, width and depth: side walls at x 247 and 273 reach 60 along z, end
		// walls at z 228 and 270 span 30 along x, which encloses x 247 to 273 and z 228 to 270,
		// all 10 high at y 18.
		float[][] walls = { new[] { 247f, 255f, 1f, 60f }, new[] { 273f, 255f, 1f, 60f }, new[] { 260f, 270f, 30f, 1f }, new[] { 260f, 228f, 30f, 1f } };
		foreach (float[] w in walls)
		{
			GameObject wall = At("WaterWall", null, w[0], 18, w[1]);
			wall.tag = "WaterWall";
			Box(wall, w[2], 10f, w[3]);
		}

		TFPauseGame pause = Obj("PauseGame", ui).AddComponent<TFPauseGame>();
		pause.Audio_Back = bg;
		pause.CurrentJoystick = Obj("Joystick", ui).AddComponent<TFJoystickButton>();
		GameObject hint = At("Hint", null, 260, 20, 240);
		hint.AddComponent<Renderer>().material = Mat("hint");
		TFAnimHelp help = hint.AddComponent<TFAnimHelp>();
		help.Tex1 = new Texture2D { name = "hint1" };
		help.Tex2 = new Texture2D { name = "hint2" };
	}

	static void Archive()
	{
		TFAchive achive = Obj("Archive").AddComponent<TFAchive>();
		Transform root = achive.transform;
		achive.SelectFrame = Obj("SelectFrame", root).transform;
		for (int i = 0; i < 10; i++)
		{
			// Ten entries form two rows of five: column i % 5 gives x, and the first five are at y
			// 100, the rest at y -100. For i = 7, x is -400 + 200 × 2 = 0, y is -100, the name is
			// Sprite07 and the sprite Grayer_07.
			GameObject entry = At("Sprite" + i.ToString("00"), root, -400 + 200 * (i % 5), i < 5 ? 100 : -100, 0);
			achive.Sprite_Archive[i] = entry.AddComponent<UISprite>();
			achive.Sprite_Archive[i].spriteName = "Grayer_" + i.ToString("00");
			// entry is declared inside the loop body, so each lambda captures its own object and
			// each button reports its own entry.
			Button(entry, () => achive.NGUIBack(entry));
		}
		for (int i = 0; i < 3; i++)
		{
			achive.UILabel_Archive[i] = Label("Label_Archive" + i, root, "");
			achive.UISprite_Line[i] = Sprite("Line" + i, root, "line");
		}
		for (int i = 0; i < 7; i++)
		{
			// Only seven of the ten entries get a name and text, numbered 1 to 7.
			achive.ArchName[i] = "成就" + (i + 1);
			achive.ArchInfo[i] = "达成成就" + (i + 1);
		}
		GameObject show = Obj("ShowPannel", root);
		achive.ShowPannel = show.AddComponent<UIPanel>();
		achive.Sprite_Center = Sprite("Sprite_Center", show.transform, "");
		achive.ShowName = Label("ShowName", show.transform, "");
		achive.ShowInfo = Label("ShowInfo", show.transform, "");
		// The detail panel is built with its sprite and labels and then hidden.
		show.SetActive(false);
	}

	static void Viewport()
	{
		MainCamera(Vector3.zero, Vector3.zero);
		GameObject ui = Obj("UICamera");
		UIViewport view = ui.AddComponent<UIViewport>();
		// The camera sits at the origin facing along z, so both corners are 10 in front of it, 4
		// apart in x and 2 apart in y.
		view.topLeft = At("TopLeft", null, -2, 1, 10).transform;
		view.bottomRight = At("BottomRight", null, 2, -1, 10).transform;
	}
}
