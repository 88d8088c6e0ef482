// Drives the game through the example's scenes and commands, as a player at the example would.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game
{
	public const string ToMenu = "wait 2\npress 10 10\nrelease";
	// A revolver round up to the spin: write nothing, open, tap a chamber, close.
	public const string RevolverLoaded = "wait 2.5\nclick ProceedButton\nwait 4.5\npress 400 300\nmove 400 100\nrelease\nwait 1.5\ntap {0}\nwait 2.5\npress 400 100\nmove 400 300\nrelease\nwait 1.2";
	// A Colt round up to the spin: open the cover, push the cartridge in, close.
	public const string ColtLoaded = "wait 2.5\nclick ProceedButton\nwait 4.5\npress 400 300\nmove 400 100\nrelease\nwait 1.5\npress 300 240\nmove 400 240\nrelease\nwait 1.5\npress 400 100\nmove 400 300\nrelease\nwait 1.2";
	public const string Fire = "click ProceedButton\nwait 1.5\nclick PullTriggerButton";

	readonly StringWriter output = new StringWriter();

	// Starts the example at scene; the prefs start empty unless keepPrefs.
	public Game(string scene, bool keepPrefs = false)
	{
		if (!keepPrefs) PlayerPrefs.UseFile(null);
		iPhoneSettings.internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
		Engine.Output = output;
		Host.Start(scene);
	}

	// Runs the commands, one a line, and returns what they printed.
	public string Do(string commands, params object[] args)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in string.Format(commands, args).Split('\n')) Host.Run(line);
		string printed = output.ToString().Substring(start);
		Assert.DoesNotContain("exception in", printed);
		return printed;
	}

	public static GameObject Find(string name) { return Engine.FindAny(name); }
	public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
	public static float Angle(string name) { return Find(name).transform.eulerAngles.z; }
	public static bool Active(string name) { return Find(name).activeInHierarchy; }
}
