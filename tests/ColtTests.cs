/*
 * Drives the Colt scene through text commands passed to Game.Do, then checks the printed lines it
 * returns and the poses of named objects. Each test starts its own Game and covers one of these:
 * loading and firing, spinning and snapping the cylinder, replaying the display move with q, or
 * the tutorial hints set through PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class ColtTests
{
	[Fact]
	public void EmptyChamberReopensTheCoverAndAFlickOntoTheCartridgeFires()
	{
		Game game = new Game("Gun_Colt");
		string load = game.Do(Game.ColtLoaded);
		Assert.Contains("sound: ColtCover", load);
		Assert.Contains("sound: BulletLoadInChamber", load);
		// Loading puts the cartridge at z 2.16 with the cover shut at 0 degrees. The last argument
		// of Assert.Equal is the number of decimal places compared.
		Assert.Equal(2.16f, Game.Find("Bullet").transform.position.z, 2);
		Assert.Equal(0f, Game.Angle("ChamberCover"), 1);
		// Firing on the empty chamber clears it: after 2 seconds the cover stands at 45 degrees
		// and the cartridge is out at z 5.35.
		string shot = game.Do(Game.Fire + "\nwait 2");
		Assert.Contains("sound: HammerClearChamber", shot);
		Assert.Contains("sound: BulletTakenOut", shot);
		Assert.Equal(45f, Game.Angle("ChamberCover"), 1);
		Assert.Equal(5.35f, Game.Find("Bullet").transform.position.z, 2);

		game.Do("press 300 240\nmove 400 240\nrelease\nwait 1.5\npress 400 100\nmove 400 300\nrelease\nwait 1.2");
		Assert.Contains("sound: CylinderSpinning", game.Do("press 400 300\nmove 400 265 3\nrelease\nwait 3"));
		Assert.Equal(120f, Game.Angle("Cylinder"), 0);
		Assert.Contains("sound: GunShot", game.Do(Game.Fire));
		Assert.Contains("shown GameOverScreen", game.Do("wait 2.6"));
	}

	// A spin drag held still for a frame before lifting still coasts on its smoothed speed.
	[Fact]
	public void ASpinHeldStillBeforeLiftingCoastsOn()
	{
		Game game = new Game("Gun_Colt");
		// After the 70-pixel drag, wait 0.0167 is one engine frame of 1/60 s in which the pointer
		// holds still.
		game.Do(Game.ColtLoaded + "\npress 400 300\nmove 400 230 3\nwait 0.0167\nrelease\nwait 3");
		Assert.Equal(180f, Game.Angle("Cylinder"), 0);
	}

	// CorrectCylinderAngle snaps to the nearest multiple of 60; the cartridge fires at 120.
	[Theory]
	[InlineData(90f, 60f)]
	[InlineData(91f, 120f)]
	[InlineData(330f, 300f)]
	public void ProceedSnapsTheCylinderAndTheShotFollowsIt(float angle, float snapped)
	{
		Game game = new Game("Gun_Colt");
		game.Do(Game.ColtLoaded);
		// 90 lies halfway between 60 and 120 and goes down to 60, just as 330 goes down to 300,
		// while 91 goes up to 120.
		Game.Find("Cylinder").transform.rotation = Quaternion.Euler(0, 0, angle);
		string shot = game.Do(Game.Fire);
		Assert.Equal(snapped, Game.Angle("Cylinder"), 0);
		Assert.Contains(snapped == 120 ? "sound: GunShot" : "sound: HammerClearChamber", shot);
	}

	[Fact]
	public void QReplaysTheGunDisplayMove()
	{
		Game game = new Game("Gun_Colt");
		game.Do("wait 2.5\nclick ProceedButton\nwait 4.5");
		Vector3 loading = Game.Find("Main Camera").transform.position;
		game.Do("key q\nwait 0.9");
		Assert.True(Vector3.Distance(Game.Find("Main Camera").transform.position, Game.Find("Camera_DisplayGun").transform.position) < 0.5f);
		game.Do("wait 1.2");
		Assert.True(Vector3.Distance(Game.Find("Main Camera").transform.position, loading) < 0.01f);
	}

	[Fact]
	public void ColtBannersCycleAndHintsFollowTheSteps()
	{
		// UseFile(null) empties the prefs and keeps them in memory only, so the two values set
		// next are the only ones and no file is written.
		PlayerPrefs.UseFile(null);
		PlayerPrefs.SetInt("ShowTutorial", 1);
		PlayerPrefs.SetInt("ShowAd", 2);
		Game game = new Game("Gun_Colt", true);
		Assert.Contains("shown Tutorial_Colt_OpenCover", game.Do("wait 2.5\nclick ProceedButton\nwait 4.5"));
		string open = game.Do("press 400 300\nmove 400 100\nrelease");
		Assert.Contains("ad banner: 200", open);
		Assert.Contains("shown Tutorial_Colt_LoadBullet", open);
		Assert.Equal(-260f, Game.Find("PullTriggerButton").transform.localPosition.y);
		Assert.Contains("shown Tutorial_Colt_CloseCover", game.Do("wait 1.5\npress 300 240\nmove 400 240\nrelease"));
	}
}
