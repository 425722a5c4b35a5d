// The start: loads a scene (GameWelcome unless one is named) and runs the game from commands read
// one a line from standard input: a KeyCode name presses that key for one frame, "wait SECONDS",
// "click NAME", "pause", "show", "quit". The end of input quits.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		UnityEngine.Random.InitState(Environment.TickCount);
		PlayerPrefs.UseFile("prefs.txt");
		Scenes.Setup();
		Engine.Load(args.Length > 0 ? args[0] : "GameWelcome");
		Engine.Frame();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (!Command(line)) Console.WriteLine("unknown command: " + line);
		}
		if (!Engine.HasQuit)
		{
			Application.Quit();
			Engine.Frame();
		}
	}

	static bool paused;

	static bool Command(string line)
	{
		string[] words = line.Split(' ', 2);
		KeyCode key;
		float seconds;
		switch (words[0])
		{
			case "wait":
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return false;
				Engine.Wait(seconds);
				return true;
			case "click":
				if (words.Length < 2) return false;
				Click(words[1]);
				return true;
			case "pause":
				paused = !paused;
				Engine.Broadcast("OnApplicationPause", paused);
				return true;
			case "show":
				Show();
				return true;
			case "quit":
				Application.Quit();
				Engine.Frame();
				return true;
		}
		if (!Enum.TryParse(line, out key) || int.TryParse(line, out _)) return false;
		Engine.Press(key);
		Engine.Frame();
		return true;
	}

	/// <summary>Clicks the active NGUI button of that name in the next frame, else the GUI button of that label.</summary>
	public static void Click(string name)
	{
		UIButton button = null;
		foreach (GameObject go in Engine.Objects())
			if (go.name == name && go.GetComponent<UIButton>() != null) { button = go.GetComponent<UIButton>(); break; }
		if (button == null) Engine.Click(name);
		else Engine.Next(() =>
		{
			UIButton.current = button;
			EventDelegate.Execute(button.onClick);
			UIButton.current = null;
		});
		Engine.Frame();
	}

	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	/// <summary>The scene's name, every active widget, and where each object tagged Player is.</summary>
	public static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + " at " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s");
		foreach (GameObject go in Engine.Objects())
		{
			string path = Path(go.transform);
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled) Console.WriteLine("  label " + path + ": \"" + label.text + "\"");
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled) Console.WriteLine("  sprite " + path + ": " + sprite.spriteName + " fill " + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
			UISlider slider = go.GetComponent<UISlider>();
			if (slider != null && slider.enabled) Console.WriteLine("  slider " + path + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
			UITexture texture = go.GetComponent<UITexture>();
			if (texture != null && texture.enabled) Console.WriteLine("  texture " + path + ": " + (texture.mainTexture == null ? "none" : texture.mainTexture.name));
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && button.enabled) Console.WriteLine("  button " + path + ": " + button.state);
			if (go.tag == "Player") Console.WriteLine("  player " + path + ": " + go.transform.position);
		}
	}
}
