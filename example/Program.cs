// The example: does the part that Unity's player does for the game's scripts. It loads a scene,
// then reads one command a line from standard input and runs frames (../shared/ENGINE.md).
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Register fills Engine.Scenes with the scene builders, so it has to run after Reset and
	/// before LoadScene names the first scene.
	/// </summary>
	public static void Start(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene(scene);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Frames(int count)
	{
		// Stops early once the game asks to quit, so the rest of the count is skipped.
		for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
	}

	static GameObject Active(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Engine.Print("no active object " + name);
		return go;
	}

	// Runs one command; false once the game has quit.
	public static bool Run(string line)
	{
		// Splits into at most three words, and the third keeps the rest of the line: "type Name
		// hello world" gives "type", "Name" and "hello world".
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return !Engine.QuitRequested;
		GameObject go;
		// Takes everything after the command word, so names with spaces work for click, tap and
		// show.
		string name = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "wait":
				// Seconds become a whole number of frames: with a frame time of 0.02, "wait 0.5"
				// runs 25 frames.
				Frames((int)Math.Round(Number(words[1]) / Engine.FrameTime));
				break;
			case "click":
				go = Active(name);
				// An object without a collider still gets OnClick, but one whose collider is
				// disabled gets nothing; a frame runs either way.
				if (go != null && (go.collider == null || go.collider.enabled)) go.SendMessage("OnClick");
				Frames(1);
				break;
			case "type":
				go = Active(words[1]);
				string text = words.Length > 2 ? words[2] : "";
				if (go != null && go.GetComponent<UIInput>() != null) go.GetComponent<UIInput>().Type(text);
				else if (go != null && go.GetComponent<UILabel>() != null) go.GetComponent<UILabel>().text = text;
				Frames(1);
				break;
			case "press":
				// Only the first token of the third word is read as y.
				UnityEngine.Input.Press(Number(words[1]), Number(words[2].Split(' ')[0]));
				Frames(1);
				break;
			case "move":
				string[] to = (words[1] + " " + words[2]).Split(' ');
				// An optional third number sets the steps, default 10: from (0, 0), "move 100 50"
				// moves (10, 5) per frame for 10 frames.
				int steps = to.Length > 2 ? int.Parse(to[2]) : 10;
				float dx = (Number(to[0]) - UnityEngine.Input.mousePosition.x) / steps;
				float dy = (Number(to[1]) - UnityEngine.Input.mousePosition.y) / steps;
				for (int i = 0; i < steps; i++)
				{
					UnityEngine.Input.Move(dx, dy);
					Frames(1);
				}
				break;
			case "release":
				UnityEngine.Input.Release();
				Frames(1);
				break;
			case "tap":
				go = Active(name);
				if (go == null) break;
				// The press lands on the object's screen point under the main camera and is
				// released one frame later.
				Vector3 point = Camera.main.WorldToScreenPoint(go.transform.position);
				UnityEngine.Input.Press(point.x, point.y);
				Frames(1);
				UnityEngine.Input.Release();
				Frames(1);
				break;
			case "key":
				UnityEngine.Input.Key(words[1]);
				Frames(1);
				break;
			case "show":
				go = Engine.FindAny(name);
				if (go == null) { Engine.Print("no object " + name); break; }
				UILabel label = go.GetComponent<UILabel>();
				Engine.Print(go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position + " angles " + go.transform.eulerAngles + (label != null ? " text \"" + label.text + "\"" : ""));
				break;
			case "network":
				iPhoneSettings.internetReachability = words[1] == "off" ? iPhoneNetworkReachability.NotReachable : iPhoneNetworkReachability.ReachableViaWiFiNetwork;
				Frames(1);
				break;
			default:
				Engine.Print("unknown command: " + words[0]);
				break;
		}
		return !Engine.QuitRequested;
	}
}

public static class Program
{
	public static void Main()
	{
		PlayerPrefs.UseFile(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
		// Unity's player starts at the first scene; gun scenes are reached through gun selection.
		Host.Start("MainMenu");
		string line;
		// Ends at the end of input or once Run reports that the game has quit.
		while ((line = Console.ReadLine()) != null)
			if (!Host.Run(line)) break;
	}
}
