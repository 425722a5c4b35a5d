/*
 * Tests several scenes and helpers: achievement tiers, progress and browsing; per-player key
 * mapping; analytics calls on load, pause, resume, quit and level events; easing motion; the
 * viewport camera rect; and the aim line's length. The analytics test resets the engine partway
 * through so it can load a second scene.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : GameFixture
{
	[Fact]
	public void AchievementsShowSavedTiersBrowseAndOpenDetails()
	{
		// Saved values choose each tier: 35 gives silver, 100 copper and 6000 gold for slots 7 to
		// 9. Slot 1 has no saved value and stays gray.
		PlayerPrefs.SetInt("Archive00", 1);
		PlayerPrefs.SetInt("Archive07", 35);
		PlayerPrefs.SetInt("Archive08", 100);
		PlayerPrefs.SetInt("Archive09", 6000);
		Load("Archive");
		TFAchive a = TFAchive.instance;
		Assert.Equal("Golder_00", a.Sprite_Archive[0].spriteName);
		Assert.Equal("Grayer_01", a.Sprite_Archive[1].spriteName);
		Assert.Equal("Silver_07", a.Sprite_Archive[7].spriteName);
		Assert.Equal("Copper_08", a.Sprite_Archive[8].spriteName);
		Assert.Equal("Golder_09", a.Sprite_Archive[9].spriteName);
		// Each bar and label shows the value over its next threshold, for example 35/50 = 0.7 and
		// 6000/10000 = 0.6.
		Assert.Equal(0.7f, a.UISprite_Line[0].fillAmount, 3);
		Assert.Equal(0.6f, a.UISprite_Line[2].fillAmount, 3);
		Assert.Equal("35/50", a.UILabel_Archive[0].text);
		Assert.Equal("100/300", a.UILabel_Archive[1].text);
		Assert.Equal("6000/10000", a.UILabel_Archive[2].text);

		Press(KeyCode.LeftArrow);
		Assert.Equal(a.Sprite_Archive[0].transform.position, a.SelectFrame.position);
		Press(KeyCode.DownArrow);
		// From slot 0, Down and then five Rights lands the frame on slot 9.
		for (int i = 0; i < 5; i++) Press(KeyCode.RightArrow);
		Assert.Equal(a.Sprite_Archive[9].transform.position, a.SelectFrame.position);
		Press(KeyCode.Return);
		Assert.True(a.ShowPannel.gameObject.activeSelf);
		Assert.Equal("富甲天下", a.ShowName.text);
		Assert.Equal("Golder_09", a.Sprite_Center.spriteName);
		// While the detail panel is open, Right leaves the frame on slot 9, and Return closes the
		// panel.
		Press(KeyCode.RightArrow);
		Assert.Equal(a.Sprite_Archive[9].transform.position, a.SelectFrame.position);
		Press(KeyCode.Return);
		Assert.False(a.ShowPannel.gameObject.activeSelf);

		Program.Click("Sprite07");
		Assert.True(a.ShowPannel.gameObject.activeSelf);
		Assert.Equal("救援达人", a.ShowName.text);
		Press(KeyCode.Return);
		Assert.False(a.ShowPannel.gameObject.activeSelf);
		Press(KeyCode.Escape);
		Assert.Equal("GameWelcome", Engine.LevelName);
	}

	[Fact]
	public void KeysMapPerPlayerAndInactivePlayersAreIgnoredUnlessAsked()
	{
		NetData keys = NetData.Instance;
		Assert.Equal(1, keys.JugePlayerNum());
		// With Return and Up pressed together, player 1 reports ok.
		Press(KeyCode.Return, KeyCode.UpArrow);
		Assert.Equal(NetKeyCode.keyok, keys.Player1KeyDown(false));
		Press(KeyCode.LeftArrow);
		Assert.Equal(NetKeyCode.keyleft, keys.Player1KeyDown(false));
		Assert.Equal(NetKeyCode.keynone, keys.Player2KeyDown(false));
		// Player 2 uses D and Space. Because player 2 is inactive, its keys are reported only when
		// true is passed.
		Press(KeyCode.D);
		Assert.Equal(NetKeyCode.keynone, keys.Player2KeyDown(false));
		Assert.Equal(NetKeyCode.keyright, keys.Player2KeyDown(true));
		Press(KeyCode.Space);
		Assert.Equal(NetKeyCode.keyok, keys.Player2KeyDown(true));
		Assert.Equal(NetKeyCode.keynone, keys.Player1KeyDown(false));
		NetData.Player1pActive = false;
		Press(KeyCode.Escape);
		Assert.Equal(NetKeyCode.keynone, keys.Player1KeyDown(false));
		Assert.Equal(NetKeyCode.keyesc, keys.Player1KeyDown(true));
		// The count follows the active flags: 0 with both players off and 2 with both on.
		Assert.Equal(0, keys.JugePlayerNum());
		NetData.Player2pActive = true;
		NetData.Player1pActive = true;
		Assert.Equal(2, keys.JugePlayerNum());
	}

	[Fact]
	public void AnalyticsStartPauseResumeAndEndTheSessionAndLevels()
	{
		Load("GameWelcome");
		Assert.Contains("start YOUR_UMENG_APP_KEY xiaomi", Umeng.Analytics.Calls);
		// OnApplicationPause with false appends a resume call, and with true appends a pause call.
		Engine.Broadcast("OnApplicationPause", false);
		Assert.Equal("resume YOUR_UMENG_APP_KEY xiaomi", Umeng.Analytics.Calls[Umeng.Analytics.Calls.Count - 1]);
		Engine.Broadcast("OnApplicationPause", true);
		Assert.Equal("pause", Umeng.Analytics.Calls[Umeng.Analytics.Calls.Count - 1]);
		Engine.Broadcast("OnApplicationPause", false);
		Assert.Equal("resume YOUR_UMENG_APP_KEY xiaomi", Umeng.Analytics.Calls[Umeng.Analytics.Calls.Count - 1]);
		Engine.Load("Archive");
		// Quitting from another scene still appends a kill call after one frame.
		Application.Quit();
		Engine.Frame();
		Assert.Equal("kill", Umeng.Analytics.Calls[Umeng.Analytics.Calls.Count - 1]);

		Engine.Reset();
		Scenes.Setup();
		Load("Example");
		Assert.Equal("app key", Umeng.Analytics.AppKey);
		Program.Click("StartLevel");
		Program.Click("FinishLevel");
		Assert.Equal(new[] { "startLevel your level name", "finishLevel your level name" }, Umeng.Analytics.Calls.GetRange(Umeng.Analytics.Calls.Count - 2, 2));
	}

	[Fact]
	public void TestObjectEasesTowardItsTargetAfterAdd()
	{
		Load("Test");
		Transform t = Find("Test").transform;
		Program.Click("Add");
		Engine.Wait(1f);
		float x = t.position.x;
		// After one second x lies between 2.5 and 4.9; a second later it has only moved closer to
		// 5 and has not passed it.
		Assert.InRange(x, 2.5f, 4.9f);
		Engine.Wait(1f);
		Assert.InRange(t.position.x, x, 5f);
	}

	[Fact]
	public void ViewportCameraTakesTheRectAndSizeOfItsCorners()
	{
		Load("UIViewport");
		UIViewport view = Script<UIViewport>();
		Vector3 tl = Camera.main.WorldToScreenPoint(view.topLeft.position);
		Vector3 br = Camera.main.WorldToScreenPoint(view.bottomRight.position);
		Camera cam = view.GetComponent<Camera>();
		// The rect is built from the corners' screen points divided by the screen size: x comes
		// from the top-left corner, y from the bottom-right, and width and height are their
		// differences.
		Assert.Equal(new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height), cam.rect);
		Assert.Equal(cam.rect.height, cam.orthographicSize);
		Assert.InRange(cam.rect.x, 0.3f, 0.5f);
	}

	[Fact]
	public void AimLineEndsAtTheFirstColliderAhead()
	{
		GameObject aim = new GameObject("Line");
		aim.AddComponent<LineRenderer>().material = new Material();
		TFWaterLine line = aim.AddComponent<TFWaterLine>();
		GameObject near = new GameObject("Near");
		near.transform.position = new Vector3(0, 0, 10);
		near.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		GameObject far = new GameObject("Far");
		far.transform.position = new Vector3(0, 0, 30);
		far.AddComponent<BoxCollider>();
		Engine.Frame();
		LineRenderer lr = aim.GetComponent<LineRenderer>();
		// The near box spans z 9 to 11, so the line runs from z 1.8 to its face at 9. The texture
		// scale x is 0.2 times that 7.2 length.
		Assert.Equal(new Vector3(0, 0, 1.8f), lr.positions[0]);
		Assert.Equal(new Vector3(0, 0, 9), lr.positions[1]);
		Assert.Equal(0.2f * 7.2f, line.mat.GetTextureScale("_MainTex").x, 3);
		// Moving the near box aside lets the ray reach the far box, whose unit size puts its face
		// at z 29.5.
		near.transform.position = new Vector3(5, 0, 10);
		Engine.Frame();
		Assert.Equal(new Vector3(0, 0, 29.5f), lr.positions[1]);
	}
}
