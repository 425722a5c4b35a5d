/*
 * Plays the HelpWater rescue level through simulated key presses and frames, checking the hero's
 * swing, launch, hook, stun and wall return, and what happens when the last person comes back.
 * Rescue must run first, because Launch, PutAhead and WaitFor use the manager and hero it stores.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RescueTests : GameFixture
{
	TFWaterHelpManager manager;
	TFWaterHeroCtrl hero;

	void Rescue()
	{
		Load("HelpWater");
		manager = TFWaterHelpManager.instance;
		hero = manager.Players[0];
	}

	void Launch()
	{
		Press(KeyCode.Return);
		Engine.Wait(0.4f);
		Assert.Equal(TFWaterHeroCtrl.PLayerStatus.Out, hero.curStatus);
	}

	/// <summary>Moves the person or rock into the hero's path, just ahead of it.</summary>
	void PutAhead(GameObject target)
	{
		target.transform.position = hero.transform.position + hero.transform.forward * 2f - new Vector3(0, 0.5f, 0);
	}

	void WaitFor(Func<bool> condition)
	{
		// Steps at most 1000 frames before asserting, so a state that never arrives fails the test
		// instead of hanging it.
		for (int i = 0; i < 1000 && !condition(); i++) Engine.Frame();
		Assert.True(condition());
	}

	[Fact]
	public void HeroSwingsLaunchesHooksIsStunnedAndTurnsAtTheWall()
	{
		Rescue();
		Assert.Equal(new Vector3(260, 18, 235), hero.transform.position);
		float yaw = hero.transform.eulerAngles.y;
		Engine.Wait(0.5f);
		Assert.NotEqual(yaw, hero.transform.eulerAngles.y);
		Assert.Equal("00:00:00", manager.cutTimeLabel.text);
		Engine.Wait(0.6f);
		Assert.Equal("00:00:01", manager.cutTimeLabel.text);

		Launch();
		Assert.Equal(1, hero.FlyCount);
		PutAhead(Tagged("Man")[0]);
		Engine.Wait(0.2f);
		// After one person is hooked, both the count and its label read 7, and seven Man-tagged
		// objects still remain.
		Assert.Equal(7, manager.HelpCount);
		Assert.Equal("7", manager.HelpCountLabel.text);
		WaitFor(() => hero.curStatus == TFWaterHeroCtrl.PLayerStatus.Wait);
		Assert.Equal(7, Tagged("Man").Length);

		Launch();
		PutAhead(Tagged("Stone")[0]);
		Engine.Wait(0.2f);
		Assert.Equal(TFWaterHeroCtrl.PLayerStatus.None, hero.curStatus);
		Assert.Equal(2, hero.StoneCount);
		// The stun lasts past 4.5 seconds and ends before 5.1 seconds, when the hero switches to
		// Back.
		Engine.Wait(4.5f);
		Assert.Equal(TFWaterHeroCtrl.PLayerStatus.None, hero.curStatus);
		Engine.Wait(0.6f);
		Assert.Equal(TFWaterHeroCtrl.PLayerStatus.Back, hero.curStatus);
		WaitFor(() => hero.curStatus == TFWaterHeroCtrl.PLayerStatus.Wait);

		Launch();
		// Placing the hero at z 269 counts as reaching the wall: one frame turns it Back, and
		// HelpCount stays at 7.
		hero.transform.position = new Vector3(260, 18, 269);
		Engine.Frame();
		Assert.Equal(TFWaterHeroCtrl.PLayerStatus.Back, hero.curStatus);
		Assert.Equal(7, manager.HelpCount);
	}

	[Fact]
	public void LastPersonBackShowsTheScoreSavesAchievementsAndGoesHome()
	{
		TFGameManager.NowEnvironIndex = 1;
		TFGameManager.NowEnvironName = "Desert";
		TFGameManager.NowEnvironPicName = "desert";
		Rescue();
		// With HelpCount at 1, the next person rescued is the last one, and that brings up the
		// score panel.
		manager.HelpCount = 1;
		Engine.Wait(2f);
		Launch();
		PutAhead(Tagged("Man")[0]);
		WaitFor(() => GameObject.Find("WaterScore(Clone)") != null);
		Transform score = GameObject.Find("WaterScore(Clone)").transform;
		int seconds = int.Parse(score.Find("Label_Time").GetComponent<UILabel>().text.Substring(6));
		// Score is (2000 − seconds) × 125 + 750 + 14 × 50. For example, 30 seconds gives 246250 +
		// 1450 = 247700.
		Assert.Equal(((2000 - seconds) * 125 + 750 + 14 * 50) + "分", score.Find("Label_Score").GetComponent<UILabel>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("Archive07"));
		Assert.Equal(1, PlayerPrefs.GetInt("Archive00"));

		Engine.Wait(8f);
		Transform success = GameObject.Find("WaterSuccess(Clone)").transform;
		Assert.Equal("Desert", success.Find("Label").GetComponent<UILabel>().text);
		// Exactly one of the six picture keys for environment 01 must be saved, and its index plus
		// one names the texture shown.
		int picture = Enumerable.Range(0, 6).Single(i => PlayerPrefs.HasKey("Appre01" + i.ToString("00")));
		Assert.Equal("desert" + (picture + 1), success.Find("Texture").GetComponent<UITexture>().mainTexture.name);
		Engine.Wait(8.1f);
		Assert.Equal("GameWelcome", Engine.LevelName);
	}
}
