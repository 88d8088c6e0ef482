/*
 * Plays gun scenes through Game's gestures: an upward drag opens the cylinder, a tap or sideways
 * swipe loads a chamber, a downward drag closes it, and then Proceed and the trigger follow.
 * Assertions read sounds and panels from the log, and read angles, GunState and FreezeControls
 * from the scene's GameManagerScript. In these tests a bullet in Quad300 fires, one in Quad0 only
 * clicks, and after a click the bullet has to be loaded again.
 */
using UnityEngine;
using Xunit;

public class RevolverTests
{
	[Fact]
	public void LoadedChamberFiresAndTheGameOverScreenShowsTheChallenge()
	{
		Game game = new Game("Gun_Magnum");
		// The challenge typed before the round is the one shown on the game over screen.
		game.Do("wait 2.5\nclick InputBox\ntype InputBox Sing in the street");
		string round = game.Do(Game.RevolverLoaded, "Quad300");
		Assert.Contains("sound: ChamberOpen", round);
		Assert.Contains("sound: BulletLoadInChamber", round);
		Assert.Contains("sound: ChamberClosed", round);
		// A drag after Proceed turns the view, and the test expects the main camera to end left of
		// x -0.3.
		game.Do("click ProceedButton\nwait 1.5\npress 300 240\nmove 350 260\nrelease");
		Assert.True(Game.Find("Main Camera").transform.position.x < -0.3f);
		string shot = game.Do("click PullTriggerButton");
		Assert.Contains("sound: GunShot", shot);
		Assert.Contains("shown Blood", shot);
		Assert.Contains("vibrate", shot);
		Assert.Matches("shown ScreenCrack_[0-2]", shot);
		Assert.True(Game.Find("GunFlash").GetComponent<TweenAlpha>().enabled);
		// The game over screen appears between 2.4 s and 2.6 s after the shot.
		Assert.DoesNotContain("GameOverScreen", game.Do("wait 2.4"));
		Assert.Contains("shown GameOverScreen", game.Do("wait 0.2"));
		Assert.Equal("Sing in the street", Game.Text("ChallengeText"));
	}

	[Fact]
	public void EmptyChamberClicksShowsTheBulletAndLoadsAgain()
	{
		Game game = new Game("Gun_Magnum");
		game.Do(Game.RevolverLoaded, "Quad0");
		string shot = game.Do(Game.Fire);
		Assert.Contains("sound: HammerClearChamber", shot);
		Assert.DoesNotContain("GunShot", shot);
		Assert.Equal(137 / 255f, Game.Find("LuckyText").GetComponent<UILabel>().color.r, 3);
		// Three seconds after the click the bullet comes out, LuckyText is nearly opaque and the
		// bullet sits at z 3, ready for the swipe below.
		Assert.Contains("sound: BulletTakenOut", game.Do("wait 3"));
		Assert.True(Game.Find("LuckyText").GetComponent<UILabel>().alpha > 0.9f);
		Assert.Equal(3f, Game.Find("Bullet").transform.position.z, 1);
		// The second load by swiping: 100 px right turns the bullet to 300, then down seats it.
		game.Do("press 300 100\nmove 400 100\nrelease\nwait 0.5\npress 400 400\nmove 400 300\nrelease\nwait 2");
		// Angle reads eulerAngles.z, so 300 here is the same turn as -60.
		Assert.Equal(300f, Game.Angle("Bullet"), 0);
		game.Do("press 400 100\nmove 400 300\nrelease\nwait 1.2");
		Assert.Contains("sound: GunShot", game.Do(Game.Fire));
	}

	// After the click the bullet comes out at 300, and tapping Quad0 turns it on through 360 to
	// seat it.
	[Fact]
	public void AFlickSpinsTheCylinderOntoAnotherChamber()
	{
		Game game = new Game("Gun_Magnum");
		game.Do(Game.RevolverLoaded, "Quad300");
		// A fast upward flick on the closed cylinder spins it, and it comes to rest at 120 within
		// 3 s.
		string spin = game.Do("press 400 300\nmove 400 150 5\nrelease\nwait 3");
		Assert.Contains("sound: CylinderSpinning", spin);
		Assert.Contains("sound: CylinderStop", spin);
		Assert.Equal(120f, Game.Angle("Cylinder"), 0);
		// With the cylinder at 120, the Quad300 bullet is not under the hammer, so the shot only
		// clicks.
		Assert.Contains("sound: HammerClearChamber", game.Do(Game.Fire));
		game.Do("wait 3");
		Assert.Equal(300f, Game.Angle("Bullet"), 0);
		Assert.Contains("sound: BulletLoadInChamber", game.Do("tap Quad0\nwait 1"));
	}

	// DisableCylinderScript snaps to the nearest multiple of 60 (halves go down); the shot follows.
	[Theory]
	[InlineData(30f, 0f)]
	[InlineData(31f, 60f)]
	[InlineData(150f, 120f)]
	[InlineData(331f, 0f)]
	public void ProceedSnapsTheCylinderAndTheShotFollowsIt(float angle, float snapped)
	{
		Game game = new Game("Gun_Magnum");
		game.Do(Game.RevolverLoaded, "Quad300");
		// The rotation is set after loading and before Fire, so Proceed inside Fire does the snap.
		// For example, 150 lies halfway between 120 and 180 and goes down to 120, and 331 rounds
		// to 360, which reads as 0.
		Game.Find("Cylinder").transform.rotation = Quaternion.Euler(0, 0, angle);
		string shot = game.Do(Game.Fire);
		Assert.Equal(snapped, Game.Angle("Cylinder"), 0);
		// Only a snap to 0 keeps the Quad300 bullet in line to fire.
		Assert.Contains(snapped == 0 ? "sound: GunShot" : "sound: HammerClearChamber", shot);
	}

	// A sideways swipe rounds the bullet's turn to the nearest 60-degree chamber.
	[Theory]
	[InlineData(40, 0f)]
	[InlineData(100, 300f)]
	[InlineData(200, 240f)]
	public void SwipingPicksTheNearestChamber(int pixels, float chamber)
	{
		Game game = new Game("Gun_Magnum");
		// Opens the cylinder without loading, so the swipe below does the loading.
		game.Do("wait 2.5\nclick ProceedButton\nwait 4.5\npress 400 300\nmove 400 100\nrelease\nwait 1.5");
		// The swipe runs from x 300 to 300 plus pixels; for example 100 px gives 300 and 200 px
		// gives 240, and then a downward drag seats the bullet.
		game.Do("press 300 100\nmove {0} 100 10\nrelease\nwait 1\npress 400 400\nmove 400 300\nrelease\nwait 0.5", 300 + pixels);
		Assert.Equal(chamber, Game.Angle("Bullet") % 360, 0);
		// GunState is 2 once a bullet is seated; the pause test shows it at 0 before the cylinder
		// is opened.
		Assert.Equal(2, Game.Find("GameManager").GetComponent<GameManagerScript>().GunState);
	}

	[Fact]
	public void PlaceholderChallengeIsStoredEmpty()
	{
		Game game = new Game("Gun_Magnum");
		game.Do("wait 2.5\nclick ProceedButton");
		// Proceeding with the untouched placeholder stores an empty challenge, both in prefs and
		// on the manager.
		Assert.Equal("", PlayerPrefs.GetString("Challenge"));
		Assert.Equal("", Game.Find("GameManager").GetComponent<GameManagerScript>().ChallengeText);
	}

	[Fact]
	public void FirstTapOnTheChallengeBoxWipesThePlaceholderOnly()
	{
		Game game = new Game("Gun_Magnum");
		game.Do("wait 2.5\nclick InputBox");
		Assert.Equal("", Game.Text("InputText"));
		// Only the first tap clears the box; a later tap keeps typed text.
		game.Do("type InputBox Dance\nclick InputBox");
		Assert.Equal("Dance", Game.Text("InputText"));
	}

	[Fact]
	public void PauseFreezesAndResumeUnfreezesUntilAShot()
	{
		Game game = new Game("Gun_Magnum");
		game.Do("wait 2.5\nclick ProceedButton\nwait 4.5");
		GameManagerScript gun = Game.Find("GameManager").GetComponent<GameManagerScript>();
		Assert.Contains("shown Panel_Pause", game.Do("click PauseButton"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(gun.FreezeControls);
		// While paused, the open drag is ignored and GunState stays 0.
		game.Do("press 400 300\nmove 400 100\nrelease");
		Assert.Equal(0, gun.GunState);
		game.Do("click Button_Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(gun.FreezeControls);
		game.Do("press 400 300\nmove 400 100\nrelease\nwait 1.5\ntap Quad300\nwait 2.5\npress 400 100\nmove 400 300\nrelease\nwait 1.2\n" + Game.Fire);
		// After a shot, pausing and resuming leaves the controls frozen.
		game.Do("click PauseButton\nclick Button_Resume");
		Assert.True(gun.FreezeControls);
	}

	[Fact]
	public void RestartReloadsTheScene()
	{
		Game game = new Game("Gun_RagingBull");
		game.Do("wait 2.5\nclick PauseButton");
		Assert.Contains("scene: Gun_RagingBull", game.Do("click Button_Restart"));
		// Restart also resets timeScale, which was set to 0 by the pause.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, Game.Find("GameManager").GetComponent<GameManagerScript>().GunState);
	}

	[Fact]
	public void ExitReturnsToTheMainMenuWithoutTheStartUpScreens()
	{
		Game game = new Game("MainMenu");
		game.Do(Game.ToMenu + "\nclick Play\nclick Gunselection_btn\nclick Magnum\nwait 2.5");
		// The mail manager comes from the menu. After exit, the old reference compares equal to
		// null under Unity's destroyed-object check, while a new manager exists in the reloaded
		// menu.
		GameObject mail = GameObject.Find("Email_Manager");
		Assert.NotNull(mail);
		game.Do("click PauseButton");
		Assert.Equal(0f, Time.timeScale);
		string exit = game.Do("click Button_ExitToMenu");
		Assert.Contains("ads hidden", exit);
		Assert.Contains("scene: MainMenu", exit);
		Assert.True(mail == null);
		Assert.NotNull(GameObject.Find("Email_Manager"));
		Assert.True(Game.Active("MainMenu_Panel"));
		// The menu consumes InGameExist on arrival, as in ComingBackFromAGameSkipsTheSplashOnce.
		Assert.Equal(0, PlayerPrefs.GetInt("InGameExist"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ExitShowsLoadingOnThePausePanel()
	{
		Game game = new Game("Gun_Magnum");
		game.Do("wait 2.5\nclick PauseButton");
		// OnClick is sent straight to the button rather than through Do, and the pause panel is
		// read right away, showing the loading text with Resume and the tick hidden.
		Game.Find("Button_ExitToMenu").SendMessage("OnClick");
		Assert.Equal("Loading...", Game.Text("Restart_Text"));
		Assert.False(Game.Active("Button_Resume"));
		Assert.False(Game.Active("Checkbox_Tick"));
	}

	[Fact]
	public void TutorialHintsFollowTheStepsAndTheToggle()
	{
		PlayerPrefs.UseFile(null);
		PlayerPrefs.SetInt("ShowTutorial", 1);
		Game game = new Game("Gun_Magnum", true);
		Assert.Contains("shown Tutorial_OpenCylinder", game.Do("wait 2.5\nclick ProceedButton\nwait 4.5"));
		string open = game.Do("press 400 300\nmove 400 100\nrelease");
		Assert.Contains("hidden Tutorial_OpenCylinder", open);
		Assert.Contains("shown Tutorial_LoadBullet", open);
		// Turning the tutorial off hides the current hint and the tick and stores 0; turning it
		// back on restores both.
		string off = game.Do("click PauseButton\nclick Button_Tutorial");
		Assert.Contains("hidden Tutorial_LoadBullet", off);
		Assert.Contains("hidden Checkbox_Tick", off);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowTutorial"));
		string on = game.Do("click Button_Tutorial");
		Assert.Contains("shown Tutorial_LoadBullet", on);
		Assert.Contains("shown Checkbox_Tick", on);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowTutorial"));
		// The tutorial is switched off again before resuming, so no close hint appears after
		// loading.
		game.Do("click Button_Tutorial\nclick Button_Resume\nwait 1.5\ntap Quad300\nwait 2.5");
		Assert.False(Game.Active("Tutorial_CloseCylinder"));
	}

	[Fact]
	public void BannersCycleAndThePullTriggerButtonFollows()
	{
		Game game = new Game("Gun_Magnum");
		string load = game.Do("wait 2.5\nclick ProceedButton\nwait 4.5\npress 400 300\nmove 400 100\nrelease");
		Assert.Contains("ad banner: 100", load);
		Assert.Equal(-330f, Game.Find("PullTriggerButton").transform.localPosition.y);
		string fire = game.Do("wait 1.5\ntap Quad0\nwait 2.5\npress 400 100\nmove 400 300\nrelease\nwait 1.2\nclick ProceedButton\nwait 1.5");
		Assert.Contains("ad banner: 100", fire);
		// The trigger button sits at y -330 while loading and at -260 once Proceed has been
		// pressed. It stays at -260 after the shot switches the banner and ShowAd reads 0.
		Assert.Equal(-260f, Game.Find("PullTriggerButton").transform.localPosition.y);
		Assert.Contains("ad banner: 200", game.Do("click PullTriggerButton\nwait 3"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAd"));
		Assert.Equal(-260f, Game.Find("PullTriggerButton").transform.localPosition.y);
		Assert.Contains("ads hidden", game.Do("click PauseButton\nclick Button_Restart"));
	}
}
