/*
 * Drives the menu scenes with key presses: the GameWelcome menu and its shop, honour and settings
 * panels, the control and character selection that fill NetData and TFGameManager's statics, and
 * the GameHome hero room. Each press runs one frame; extra Engine.Frame calls give new panels or
 * level loads their frame. Hover marks the entry the cursor is on.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameFixture
{
	static UIButtonColor.State State(string button) { return Get<UIButton>(button).state; }

	/// <summary>Return on the menu's StartGame, then a frame for the panel to start.</summary>
	static void OpenControlSelect()
	{
		Load("GameWelcome");
		Press(KeyCode.Return);
		Engine.Frame();
	}

	[Fact]
	public void HomeMenuMovesAndWrapsOpensTheShopAndQuits()
	{
		Load("GameWelcome");
		Assert.Equal(UIButtonColor.State.Hover, State("StartGame"));
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		Assert.Equal(UIButtonColor.State.Hover, State("Shop"));
		Press(KeyCode.RightArrow);
		Assert.Equal(UIButtonColor.State.Hover, State("Set"));
		Assert.Equal(UIButtonColor.State.Normal, State("Shop"));
		Press(KeyCode.LeftArrow);
		Assert.Equal(UIButtonColor.State.Hover, State("Shop"));

		// While the shop is open the arrows leave the highlight on Shop; the first Escape closes
		// it and only the second quits.
		Press(KeyCode.Return);
		Assert.NotNull(Find("Pannel_Shop"));
		Press(KeyCode.RightArrow);
		Assert.Equal(UIButtonColor.State.Hover, State("Shop"));
		Press(KeyCode.Escape);
		Assert.Null(Find("Pannel_Shop"));
		Assert.False(Engine.HasQuit);
		Press(KeyCode.Escape);
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void HonourOpensTheEntriesAndUpThenReturnLoadsArchive()
	{
		Load("GameWelcome");
		// The entry right of StartGame opens the honour list, whose entries reach scale 0.6 in
		// half a second; Return then goes through Loading1, with Archive loaded a frame later.
		Press(KeyCode.RightArrow);
		Press(KeyCode.Return);
		Engine.Wait(0.5f);
		UISprite archive = Get<UISprite>("Sprite_Archive");
		Assert.Equal(0.6f, archive.transform.localScale.x, 2);
		Assert.Equal(0.6f, Get<UISprite>("Sprite_Appre").transform.localScale.x, 2);
		Press(KeyCode.UpArrow);
		Assert.Equal(Color.grey, archive.color);
		Press(KeyCode.Return);
		Assert.Equal("Loading1", Engine.LevelName);
		Engine.Frame();
		Assert.Equal("Archive", Engine.LevelName);
	}

	[Fact]
	public void SettingsStepSaveAndHandControlBack()
	{
		Load("GameWelcome");
		// Entries wrap: Shop and Set are two and three rights from StartGame, and MultiPlayer
		// follows Set, so two lefts go StartGame, MultiPlayer, Set.
		Press(KeyCode.LeftArrow);
		Press(KeyCode.LeftArrow);
		Press(KeyCode.Return);
		Assert.Equal(1, TFHomePagePanel.SetSate);
		Engine.Frame();
		// Each step moves a slider by 0.1 and stops at the ends: audio 1 to 0.9, then ten more
		// lefts leave 0; after Down, volume stays 1 on Right and drops to 0.9 on Left.
		Press(KeyCode.LeftArrow);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("audio"), 3);
		Assert.Equal(0.9f, AudioListener.volume, 3);
		for (int i = 0; i < 10; i++) Press(KeyCode.LeftArrow);
		Assert.Equal(0f, Get<UISlider>("Audios").value);
		Press(KeyCode.DownArrow);
		Press(KeyCode.RightArrow);
		Assert.Equal(1f, PlayerPrefs.GetFloat("volume"));
		Press(KeyCode.LeftArrow);
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("volume"), 3);
		Assert.Equal(0.9f, Get<AudioSource>("BgAudio").volume, 3);
		Assert.Equal(0f, PlayerPrefs.GetFloat("audio"));

		Press(KeyCode.Return);
		Assert.Equal(0, TFHomePagePanel.SetSate);
		Assert.Null(Find("SetPanel(Clone)"));
		Press(KeyCode.RightArrow);
		Assert.Equal(UIButtonColor.State.Hover, State("MultiPlayer"));
	}

	[Fact]
	public void ControlSelectTogglesPlayersAndMovesOnWithTheirIds()
	{
		OpenControlSelect();
		// Return toggles player one and Space player two: one goes off, Right does not leave while
		// no one is active, Space and Return turn both on, and Right moves on with CtrlId {0, 1}.
		Press(KeyCode.Return);
		Assert.False(Get<UISprite>("SelectPic1").enabled);
		Press(KeyCode.RightArrow);
		Assert.NotNull(Find("SelectCtrl"));
		Press(KeyCode.Space);
		Press(KeyCode.Return);
		Press(KeyCode.RightArrow);
		Assert.Null(Find("SelectCtrl"));
		Assert.NotNull(Find("SelectPlayerPanel"));
		Assert.True(NetData.Player1pActive && NetData.Player2pActive);
		Assert.Equal(new[] { 0, 1 }, TFGameManager.CtrlId);
	}

	[Fact]
	public void ControlSelectWithPlayerTwoAloneLeadsTheCloudsWithIt()
	{
		OpenControlSelect();
		Press(KeyCode.Return);
		Press(KeyCode.Space);
		Press(KeyCode.RightArrow);
		Assert.False(NetData.Player1pActive);
		// With only player two active its id 1 takes the first slot.
		Assert.Equal(new[] { 1, -1 }, TFGameManager.CtrlId);
	}

	[Fact]
	public void ControlSelectEscapeGoesBackToTheMenu()
	{
		OpenControlSelect();
		Press(KeyCode.Escape);
		Assert.Null(Find("SelectCtrl"));
		Assert.NotNull(Find("HomePagePanel"));
		Assert.False(Engine.HasQuit);
	}

	[Fact]
	public void CharacterSelectSkipsAndRefusesTakenCharactersThenStarts()
	{
		OpenControlSelect();
		Press(KeyCode.Space);
		Press(KeyCode.RightArrow);
		Engine.Frame();
		TFSelectPlayerPanel panel = Script<TFSelectPlayerPanel>();

		// Player two takes 1 and player one confirms 0, which does not yet complete the selection;
		// player one's cursor moving right from 0 then lands on 2, passing the taken 1.
		Press(KeyCode.RightArrow);
		Press(KeyCode.Space);
		Assert.Equal(1, TFGameManager.curPlayerId[1]);
		Press(KeyCode.Return);
		Assert.Equal(0, TFGameManager.curPlayerId[0]);
		Assert.False(panel.AllSelected());
		Press(KeyCode.RightArrow);
		Press(KeyCode.LeftArrow);
		Engine.Frame();
		Assert.Equal(panel.toggles[0].transform.position - new Vector3(0, 0.5f, 0), panel.Arrow[0].position);
		Press(KeyCode.RightArrow);
		Press(KeyCode.Return);
		Assert.Equal(2, TFGameManager.curPlayerId[0]);

		Press(KeyCode.RightArrow);
		Assert.Equal("GameHome", TFSceneManager.loadName);
		Engine.Frame();
		Assert.Equal("GameHome", Engine.LevelName);
	}

	[Fact]
	public void HeroRoomPlacesHeroesTypesThePromptAndStartsTheFlight()
	{
		TFGameManager.curPlayerId[0] = 2;
		Load("GameHome");
		// Player one's character 2 picks which hero copy is placed.
		Assert.Equal(new Vector3(-1, 0.98f, 0), Find("Hero2(Clone)").transform.position);
		UILabel label = Get<UILabel>("Label");
		Assert.True(label.text.Length < 10);
		Engine.Wait(2f);
		Assert.Equal("超人，超人，前方有求助，请立刻前往救援......", label.text);
		Assert.Equal(new Vector3(0, -300, 0), Find("StartButton").transform.localPosition);
		Assert.Same(Get<TFJoystickButton>("Joystick"), TFJoysitckBase.current);

		// Return removes the start button at once; GameRun loads between 5.5 and 6.5 s later.
		Press(KeyCode.Return);
		Assert.Null(Find("StartButton"));
		Engine.Wait(5.5f);
		Assert.Equal("GameHome", Engine.LevelName);
		Engine.Wait(1f);
		Assert.Equal("GameRun", Engine.LevelName);
	}

	[Fact]
	public void HeroRoomEscapeGoesToTheMenu()
	{
		Load("GameHome");
		Press(KeyCode.Escape);
		Assert.Equal("GameWelcome", Engine.LevelName);
	}
}
