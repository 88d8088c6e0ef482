/*
 * Checks the main menu scene by driving a Game with text commands and asserting on printed log
 * lines, label texts and PlayerPrefs. Each Game starts from empty prefs by default. Tests that
 * seed prefs first clear them with UseFile(null) and then pass keepPrefs, so the seeded values
 * survive the constructor. Most tests run Game.ToMenu first because the menu buttons are only
 * reachable after the rules screen's tap. Do returns only what its own commands printed, so each
 * assertion is tied to the step just run.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashGivesWayToRulesThenMenuWithMusic()
	{
		Game game = new Game("MainMenu");
		// Splitting the wait into 1.6 s and then 0.2 s brackets the moment the rules screen
		// appears, between those two times.
		Assert.DoesNotContain("RuleScreen_Panel", game.Do("wait 1.6"));
		string shown = game.Do("wait 0.2");
		Assert.Contains("shown RuleScreen_Panel", shown);
		Assert.Contains("sound: SoundManager", shown);
		Assert.Contains("shown MainMenu_Panel", game.Do("press 10 10\nrelease"));
	}

	[Fact]
	public void ComingBackFromAGameSkipsTheSplashOnce()
	{
		// Seeding InGameExist before a keepPrefs Game makes the scene start as if a gun scene had
		// just been left.
		PlayerPrefs.UseFile(null);
		PlayerPrefs.SetInt("InGameExist", 1);
		new Game("MainMenu", true);
		Assert.True(Game.Active("MainMenu_Panel"));
		Assert.False(Game.Active("Loading_Panel"));
		// The flag is reset to 0 once read, so the next launch shows the splash again.
		Assert.Equal(0, PlayerPrefs.GetInt("InGameExist"));
	}

	[Fact]
	public void FirstLaunchStoresDefaultsOnceAndEveryLaunchResetsTheChoice()
	{
		new Game("MainMenu").Do(Game.ToMenu);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowTutorial"));
		Assert.Equal("none", PlayerPrefs.GetString("SocialMediaChosen"));
		// Changed values are planted before a second launch; ShowTutorial and ShowAd are expected
		// to survive, while the social choice and the video flag are reset on every launch.
		PlayerPrefs.SetInt("ShowTutorial", 0);
		PlayerPrefs.SetInt("ShowAd", 2);
		PlayerPrefs.SetString("SocialMediaChosen", "Mail");
		PlayerPrefs.SetInt("isYoutubeOn", 1);
		new Game("MainMenu", true).Do(Game.ToMenu);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowTutorial"));
		Assert.Equal(2, PlayerPrefs.GetInt("ShowAd"));
		Assert.Equal("none", PlayerPrefs.GetString("SocialMediaChosen"));
		Assert.Equal(0, PlayerPrefs.GetInt("isYoutubeOn"));
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensWithTheButtonSound()
	{
		Game game = new Game("MainMenu");
		game.Do(Game.ToMenu);
		string store = game.Do("click Store");
		Assert.Contains("sound: ButtonSound", store);
		Assert.Contains("shown Store_Panel", store);
		Assert.Contains("shown MainMenu_Panel", game.Do("click Home"));
		Assert.Contains("shown Credit_Panel", game.Do("click Credit"));
		Assert.Contains("shown MainMenu_Panel", game.Do("click Credit_Back"));
		Assert.Contains("shown Challenge_Panel", game.Do("click Play"));
	}

	[Fact]
	public void RatePromptComesBackEveryFifthQuit()
	{
		Game game = new Game("MainMenu");
		game.Do(Game.ToMenu);
		// Six quits give the rate prompt, four plain quit prompts, then the rate prompt again, so
		// it returns on every fifth press.
		string[] expected = { "Rate this Game?", "Quit?", "Quit?", "Quit?", "Quit?", "Rate this Game?" };
		foreach (string text in expected)
		{
			game.Do("click Quit");
			Assert.Equal(text, Game.Text("Dialog_Text"));
			// The rate dialog is hidden directly on its object, because its Cancel quits (see
			// CancelOnTheRatePromptQuits).
			if (text == "Quit?") Assert.Contains("hidden DialogBox", game.Do("click Dialog_Cancel"));
			else Game.Find("DialogBox").SetActive(false);
		}
	}

	[Fact]
	public void RateOkOpensTheStoreAndMarksRatedThenOkQuits()
	{
		Game game = new Game("MainMenu");
		game.Do(Game.ToMenu);
		Assert.Contains("open url: https://play.google.com/store/apps/details", game.Do("click Quit\nclick Dialog_OK"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameRated"));
		// Unlike Cancel, OK on the rate prompt leaves the game running after the short wait.
		Assert.DoesNotContain("quit", game.Do("wait 0.1"));
		// With GameRated kept at 1 and AskToRate forced to 0 before each Quit, the plain prompt
		// shows, and its OK quits without opening the store.
		PlayerPrefs.SetInt("AskToRate", 0);
		game = new Game("MainMenu", true);
		game.Do(Game.ToMenu + "\nclick Quit");
		Assert.Equal("Quit?", Game.Text("Dialog_Text"));
		Assert.Contains("hidden DialogBox", game.Do("click Dialog_Cancel"));
		PlayerPrefs.SetInt("AskToRate", 0);
		string ok = game.Do("click Quit\nclick Dialog_OK\nwait 0.1");
		Assert.Contains("quit", ok);
		Assert.DoesNotContain("open url", ok);
	}

	[Fact]
	public void CancelOnTheRatePromptQuits()
	{
		Game game = new Game("MainMenu");
		game.Do(Game.ToMenu);
		Assert.Contains("quit", game.Do("click Quit\nclick Dialog_Cancel\nwait 0.1"));
	}

	[Fact]
	public void ChallengeScreenStoresTheWayBackForGunSelection()
	{
		Game game = new Game("MainMenu");
		game.Do(Game.ToMenu + "\nclick Play\nclick Gunselection_btn");
		// Backbutton records which screen opened gun selection, and GunSelection_Back returns
		// there: the challenge screen here, the paid media screen after its Play_btn.
		Assert.Equal("Back_btn_ChallengeScreen", PlayerPrefs.GetString("Backbutton"));
		Assert.Contains("shown Challenge_Panel", game.Do("click GunSelection_Back"));
		game.Do("click PaidMedia_btn\nclick Play_btn");
		Assert.Equal("Back_btn_MainMenu", PlayerPrefs.GetString("Backbutton"));
		Assert.Contains("shown PaidMedia_Panel", game.Do("click GunSelection_Back"));
	}

	[Fact]
	public void PaidMediaChoicesAndTheMailDialogAreStored()
	{
		Game game = new Game("MainMenu");
		// Username is seeded after the constructor has wiped prefs, so opening the paid media
		// screen can be seen clearing it along with text left in the input labels.
		PlayerPrefs.SetString("Username", "old");
		game.Do(Game.ToMenu + "\nclick Play");
		Game.Find("UserID_Label").GetComponent<UILabel>().text = "typed before";
		game.Do("click PaidMedia_btn");
		Assert.Equal("", PlayerPrefs.GetString("Username"));
		Assert.Equal("Enter User ID", Game.Text("UserID_Label"));
		Assert.Equal("Enter Recipient ID", Game.Text("Recipient_Label"));

		Assert.Contains("twitter: signed in", game.Do("click Twitter_btn"));
		Assert.Equal("Twitter", PlayerPrefs.GetString("SocialMediaChosen"));
		Assert.Contains("facebook: signed in", game.Do("click Facebook_btn"));
		Assert.Equal("Facebook", PlayerPrefs.GetString("SocialMediaChosen"));

		game.Do("click Youtube_btn\ntype Youtube_Input https://example.com/v");
		Assert.Equal(1, PlayerPrefs.GetInt("isYoutubeOn"));
		Assert.Equal("https://example.com/v", PlayerPrefs.GetString("Youtube_Link"));

		game.Do("click Mail_btn\ntype Mail_UserID me@example.com\ntype Mail_Password pw\ntype Mail_Recipient you@example.com");
		Assert.Equal("Mail", PlayerPrefs.GetString("SocialMediaChosen"));
		Assert.Equal("me@example.com", PlayerPrefs.GetString("Username"));
		Assert.Equal("pw", PlayerPrefs.GetString("Password"));
		Assert.Equal("you@example.com", PlayerPrefs.GetString("SenderID"));
		// The first Back_btn closes only the mail dialog; the second leaves the paid media screen.
		Assert.Contains("hidden Mail_Dialog", game.Do("click Back_btn"));
		Assert.True(Game.Active("PaidMedia_Panel"));
		Assert.Contains("shown Challenge_Panel", game.Do("click Back_btn"));

		game.Do("click PaidMedia_btn");
		// A second press on the video button turns it off: the link is hidden, the off sprite is
		// set and the flag is 0.
		Assert.Contains("hidden Youtube_Link", game.Do("click Youtube_btn"));
		Assert.Equal("PaidMedia Screen_Youtube btn_off", Game.Find("Youtube_btn").GetComponent<UISprite>().spriteName);
		Assert.Equal(0, PlayerPrefs.GetInt("isYoutubeOn"));
		Assert.Contains("shown GunSelection_Panel", game.Do("click Play_btn"));
	}

	[Fact]
	public void PurchaseLabelsMapBothWaysAndNothingUnlocks()
	{
		PlayerPrefs.UseFile(null);
		// The seeded value 5 shows as Equip. After Back, Pinklady reads 3 and Magnum reads 1
		// without ever being seeded, so the stored values are rewritten on leaving the screen.
		PlayerPrefs.SetInt("ColtSSA_Purchase", 1);
		PlayerPrefs.SetInt("Pinklady_Purchase", 5);
		Game game = new Game("MainMenu", true);
		game.Do(Game.ToMenu + "\nclick Play\nclick Gunselection_btn");
		Assert.Equal("Unlocked", Game.Text("Colt"));
		Assert.Equal("Locked", Game.Text("RagingBull"));
		Assert.Equal("Equip", Game.Text("PinkLady"));
		Assert.Equal("Locked", Game.Text("Snubnosed"));
		game.Do("click GunSelection_Back");
		Assert.Equal(1, PlayerPrefs.GetInt("ColtSSA_Purchase"));
		Assert.Equal(0, PlayerPrefs.GetInt("RagingBull_Purchase"));
		Assert.Equal(1, PlayerPrefs.GetInt("Magnum_Purchase"));
		Assert.Equal(3, PlayerPrefs.GetInt("Pinklady_Purchase"));
		Assert.Equal(0, PlayerPrefs.GetInt("Snubnosed_Purchase"));
	}

	[Fact]
	public void LockedGunOpensTheStoreDialogAndMagnumLoads()
	{
		Game game = new Game("MainMenu");
		game.Do(Game.ToMenu + "\nclick Play\nclick Gunselection_btn");
		Assert.Contains("shown GunSelection_Dialog", game.Do("click RagingBull"));
		Assert.Contains("hidden GunSelection_Dialog", game.Do("click Dialog_GunSelection_Cancel"));
		game.Do("click Snubnosed");
		// OK on a locked gun's dialog goes to the store; Magnum needs no purchase and loads
		// straight away.
		Assert.Contains("shown Store_Panel", game.Do("click Dialog_GunSelection_OK"));
		game.Do("click Home\nclick Play\nclick Gunselection_btn");
		Assert.Contains("scene: Gun_Magnum", game.Do("click Magnum"));
		Assert.Equal("Gun_Magnum", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockedGunLoadsItsScene()
	{
		PlayerPrefs.UseFile(null);
		PlayerPrefs.SetInt("Pinklady_Purchase", 1);
		Game game = new Game("MainMenu", true);
		Assert.Contains("scene: Gun_PinkLady", game.Do(Game.ToMenu + "\nclick Play\nclick Gunselection_btn\nclick PinkLady"));
	}

	[Fact]
	public void NetworkLabelShowsWhileOffAndPlayLogs()
	{
		Game game = new Game("MainMenu");
		Assert.DoesNotContain("network off", game.Do(Game.ToMenu));
		// The label is printed only after the network goes off.
		Assert.Contains("label: network off", game.Do("network off\nwait 0.1"));
		Assert.Contains("log: Play btn pressed", game.Do("click Play"));
	}
}
