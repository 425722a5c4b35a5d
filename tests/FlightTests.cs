/*
 * Plays the GameRun scene with one runner, puts coin, prop, bird and stone prefabs in its path,
 * advances simulated time with Engine.Wait, then checks the manager's counters, the run panel,
 * player prefs and the loaded level. Fly must run first in every test, since gm and hero are
 * filled only there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : GameFixture
{
	TFGameManager gm;
	TFCharacterControl hero;

	void Fly()
	{
		// Replaces the fixture's {-1, -1} before the load, so only the first player has a
		// controller id, and that runner is control[0].
		TFGameManager.CtrlId = new[] { 0, -1 };
		Load("GameRun");
		gm = TFGameManager.instance;
		hero = gm.control[0];
	}

	/// <summary>Puts a copy of the prefab in the runner's lane, a few units ahead.</summary>
	GameObject Ahead(GameObject prefab, float units)
	{
		// Height is fixed at 0 whatever the runner's y, and x copies the runner's so the copy lies
		// in its lane.
		return Place(prefab, new Vector3(hero.transform.position.x, 0, hero.transform.position.z + units));
	}

	[Fact]
	public void SteeringMovesTheLaneWithinTheRoadAndTheCameraFollows()
	{
		Fly();
		// Lane ids stop at -2 and 2: three lefts go 0, -1, -2, -2 and five rights go -2, -1, 0, 1,
		// 2, 2. After a second x equals the lane id to one decimal, while the camera keeps x at 0
		// and trails 3 behind in z.
		Press(KeyCode.LeftArrow);
		Press(KeyCode.LeftArrow);
		Press(KeyCode.LeftArrow);
		Assert.Equal(-2, hero.curRoadId);
		Engine.Wait(1f);
		Assert.Equal(-2f, hero.transform.position.x, 1);
		for (int i = 0; i < 5; i++) Press(KeyCode.RightArrow);
		Assert.Equal(2, hero.curRoadId);
		Engine.Wait(1f);
		Assert.Equal(2f, hero.transform.position.x, 1);
		Assert.InRange(gm.speed, 8.01f, gm.Maxspeed);
		Vector3 cam = Camera.main.transform.position;
		Assert.Equal(hero.transform.position.z - 3f, cam.z, 2);
		Assert.Equal(0f, cam.x);
	}

	[Fact]
	public void CoinsCountDoubleAndComeToTheMagnet()
	{
		Fly();
		Ahead(gm.pfbGold, 3);
		Engine.Wait(0.6f);
		Assert.Equal(1, gm.Gold);
		Assert.Equal("1", TFRunPanel.instance.goldLabel.text);
		// After the Double prop the next coin adds 2, so Gold goes 1, then 3.
		Ahead(gm.lspfbProp[(int)TFElementProp.PropType.Double], 3);
		Engine.Wait(0.6f);
		Ahead(gm.pfbGold, 3);
		Engine.Wait(0.6f);
		Assert.Equal(3, gm.Gold);

		Ahead(gm.lspfbProp[(int)TFElementProp.PropType.Gold], 3);
		Engine.Wait(0.6f);
		Assert.True(TFPropManager.instance.isAbsocrb);
		Assert.Equal("prop_citie", TFRunPanel.instance.UI_PropMain.spriteName);
		// With the magnet on, a coin 10 ahead is pulled in from x 2 within 0.3 s, while one 40
		// ahead keeps x -2.
		GameObject near = Place(gm.pfbGold, hero.transform.position + new Vector3(2, 0, 10));
		GameObject far = Place(gm.pfbGold, hero.transform.position + new Vector3(-2, 0, 40));
		Engine.Wait(0.3f);
		Assert.True(near.transform.position.x < 1.5f);
		Assert.Equal(-2f, far.transform.position.x);
		Engine.Wait(1f);
		Assert.Equal(5, gm.Gold);
	}

	[Fact]
	public void PowerUpsAddEnergyShieldAndEndAfterFifteenSeconds()
	{
		Fly();
		gm.Energy = 40;
		// Each Energy prop adds 50 up to a cap of 100: 40 becomes 90, then 100 rather than 140.
		Ahead(gm.lspfbProp[(int)TFElementProp.PropType.Energy], 3);
		Engine.Wait(0.6f);
		Assert.Equal(90, gm.Energy);
		Ahead(gm.lspfbProp[(int)TFElementProp.PropType.Energy], 3);
		Engine.Wait(0.6f);
		Assert.Equal(100, gm.Energy);

		Ahead(gm.lspfbProp[(int)TFElementProp.PropType.Shield], 3);
		Engine.Wait(0.6f);
		Assert.True(TFPropManager.instance.isShield);
		Assert.True(hero.Defend.activeSelf);
		Assert.Equal("shield", TFRunPanel.instance.UI_PropMain.spriteName);
		// Under the shield a bird costs no energy but still counts in ObstNum.
		Ahead(gm.lspfbBird[0], 3);
		Engine.Wait(0.6f);
		Assert.Equal(100, gm.Energy);
		Assert.Equal(1, gm.ObstNum);
		Engine.Wait(8f);
		// The second shield is placed about 9.2 s after the first, and the check 6.5 s later is
		// past 15 s from the first pickup, so taking it again restarts the time. PropNum 4 counts
		// both Energy props and both shields.
		Ahead(gm.lspfbProp[(int)TFElementProp.PropType.Shield], 3);
		Engine.Wait(6.5f);
		Assert.True(TFPropManager.instance.isShield);
		Assert.True(TFRunPanel.instance.UI_PropMain.enabled);
		Engine.Wait(9f);
		Assert.False(TFPropManager.instance.isShield);
		Assert.False(TFRunPanel.instance.UI_PropMain.enabled);
		Assert.Equal(4, gm.PropNum);
	}

	[Fact]
	public void ObstaclesCostEnergyShowBirdsAndTheStoneIsThrownAtTheRunner()
	{
		Fly();
		GameObject bird = Ahead(gm.lspfbBird[0], 3);
		bird.GetComponent<TFElementObstacle>().BirdIndex = 1;
		Engine.Wait(0.6f);
		// A bird costs 5 energy, 100 to 95, and is destroyed, so Unity's null rule makes bird ==
		// null true.
		Assert.Equal(95, gm.Energy);
		Assert.Equal(1, TFGameManager.HitBirdNum);
		Assert.Equal("2", TFRunPanel.instance.SpriteBirds[2].spriteName);
		Assert.True(bird == null);

		GameObject thrower = Place(gm.pfbStone, hero.transform.position + new Vector3(2, -0.5f, 3));
		Engine.Wait(0.5f);
		GameObject stone = Find("ItemStone");
		Assert.NotNull(stone);
		Assert.True(stone.transform.position.x > 2f);
		Engine.Wait(2.5f);
		// The thrown stone's hit costs 10 energy, 95 to 85.
		Assert.Equal(85, gm.Energy);
		Assert.Equal(2, gm.ObstNum);

		TFGameManager.HitBirdNum = 10;
		gm.playtime = 160;
		Engine.Wait(16.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Archive01"));
	}

	[Fact]
	public void ScheduleFollowsPlayTimeAndCloudsAndGroundMoveOn()
	{
		Fly();
		Transform ball = Find("Ball(Clone)").transform;
		Assert.Same(gm.RootN, ball.parent);
		Assert.NotNull(Find("CloudSprite(Clone)"));
		float x = ball.localPosition.x;
		Engine.Wait(17f);
		// The ball's local x moves 8.5 in 17 s, half a unit a second.
		Assert.Equal(x + 8.5f, ball.localPosition.x, 1);
		Assert.Equal(1350f, Find("Cloud0").transform.position.z);
		Assert.Equal(450f, Find("Cloud1").transform.position.z);
		Assert.Equal(800f, Find("Ground0").transform.position.z);

		gm.playtime = 49;
		Engine.Wait(2.5f);
		Assert.NotNull(gm.ElementParent.Find("ItemStoneCtrl"));
		gm.playtime = 59;
		Engine.Wait(2.5f);
		Assert.NotNull(gm.ElementParent.Find("ItemAirplane"));
		gm.playtime = 29;
		Engine.Wait(2.5f);
		Assert.Contains(gm.ElementParent.Cast<Transform>(), t => t.name.StartsWith("Prop"));

		// Playtime reaches 95 within a second and an environment starts; it then stays at 95 for
		// 18 s and moves on only once EnviState is false.
		gm.playtime = 94;
		Engine.Wait(1f);
		Assert.True(gm.EnviState);
		Assert.NotNull(gm.NowEnvironment);
		Assert.Contains(TFGameManager.NowEnvironName, Scenes.EnvironNames);
		Engine.Wait(18f);
		Assert.Equal(95, gm.playtime);
		Engine.Wait(3f);
		Assert.False(gm.EnviState);
		Assert.True(gm.playtime > 95);
	}

	[Fact]
	public void SuccessShowsTheScoreAndLoadsTheRescue()
	{
		Fly();
		// Playtime 160 brings the end about 16 s later; the counters set just before it give the
		// labels 26225 and 40.
		gm.playtime = 160;
		Engine.Wait(15f);
		gm.Energy = 10;
		gm.Gold = 40;
		gm.ObstNum = 2;
		gm.PropNum = 1;
		Engine.Wait(1.2f);
		Assert.False(hero.isMove);
		Assert.NotNull(Find("ScorePanel(Clone)"));
		Engine.Wait(3.5f);
		Assert.Equal("26225 分", GameObject.Find("ScorePanel(Clone)").transform.Find("Panel/Label1").GetComponent<UILabel>().text);
		Assert.Equal("40", GameObject.Find("ScorePanel(Clone)").transform.Find("Panel/Label2").GetComponent<UILabel>().text);
		Engine.Wait(12f);
		Assert.Equal("GameRun", Engine.LevelName);
		Assert.True(hero.isFly);
		Engine.Wait(1f);
		Assert.Equal("HelpWater", Engine.LevelName);
	}

	[Fact]
	public void NoEnergyShowsGameOverAndGoesBackToTheHeroRoom()
	{
		Fly();
		gm.Energy = 0;
		Engine.Frame();
		Assert.NotNull(Find("OverPanel(Clone)"));
		Assert.False(hero.isMove);
		Engine.Wait(6.1f);
		Assert.Equal("GameHome", Engine.LevelName);
	}

	[Fact]
	public void PauseStopsTimeAndEachWayOutGivesItBack()
	{
		Fly();
		// Pause sets timeScale to 0, and deltaTime is FrameSeconds times timeScale, so z stays
		// put. timeScale and Game_Pause are static, so each way out must restore both or they
		// carry into the next scene.
		Press(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(TFWaterHelpManager.Game_Pause);
		float z = hero.transform.position.z;
		Engine.Wait(1f);
		Assert.Equal(z, hero.transform.position.z);
		Press(KeyCode.Return);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(TFWaterHelpManager.Game_Pause);
		// Destroy is deferred to the engine, so the pause panel is still found until one more
		// frame has run.
		Engine.Frame();
		Assert.Null(Find("PausePanel(Clone)"));

		Press(KeyCode.Escape);
		Program.Click("Continue");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(TFWaterHelpManager.Game_Pause);
		Assert.Same(TFRunPanel.instance.CurrentJoystick, TFJoysitckBase.current);
		Engine.Wait(0.5f);
		Assert.True(hero.transform.position.z > z);

		Press(KeyCode.Escape);
		Program.Click("BackMenu");
		Assert.Equal("GameWelcome", Engine.LevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(TFWaterHelpManager.Game_Pause);
	}
}
