/*
 * xUnit tests that drive a Unity scene and check the rules of the score, mission, weapon, target,
 * level and gun components. Most classes rebuild the scene through Scene.Build in their
 * constructor. Tests then run JobTests.Play with step strings: a Component.Method call, "aim" at a
 * named object, or "wait" for seconds. They assert on the Instance singletons and on the "locks"
 * and "chapter" PlayerPrefs keys. Parallel runs are switched off for the assembly because every
 * test shares those singletons, PlayerPrefs and the one scene.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>The rules that the jobs rest on, grouped by class, each path once.</summary>
public class ScoreManagerRules
{
	[Fact]
	public void GetTimeStringPadsMinutesAndSecondsBelowTen ()
	{
		// The component is added to a bare GameObject, so no scene is needed. Seconds split into
		// minutes and seconds: 125 is 2 and 5, giving "02:05". 605 gives "10:05", where only the
		// seconds need a leading zero.
		ScoreManager score = new GameObject ("score").AddComponent<ScoreManager> ();
		Assert.Equal ("02:05", score.GetTimeString (125));
		Assert.Equal ("01:30", score.GetTimeString (90));
		Assert.Equal ("10:05", score.GetTimeString (605));
		Assert.Equal ("12:34", score.GetTimeString (754));
	}
}

public class MissionsManagerRules
{
	/// <summary>
	/// xUnit creates a new instance of the class for each Fact, so every test starts from a freshly
	/// built scene.
	/// </summary>
	public MissionsManagerRules () { Scene.Build (); }

	[Fact]
	public void LevelCompleteAdvancesOnlyTheNewestLevelAndWrapsPastEleven ()
	{
		JobTests.Play ("");
		MissionsManager missions = MissionsManager.Instance;
		// Finishing level 2 while level 3 is the newest unlocked one leaves indexLockBtn at 3.
		missions.indexLockBtn = 3;
		missions.levelNum = 2;
		missions.LevelComplete ();
		Assert.Equal (3, missions.indexLockBtn);
		// Finishing the newest level, 3, stores 4 under "locks".
		missions.levelNum = 3;
		missions.LevelComplete ();
		Assert.Equal (4, PlayerPrefs.GetInt ("locks"));
		// Finishing level 11 wraps both "locks" and "chapter" to 1.
		missions.indexLockBtn = missions.levelNum = 11;
		missions.LevelComplete ();
		Assert.Equal ((1, 1), (PlayerPrefs.GetInt ("locks"), PlayerPrefs.GetInt ("chapter")));
		// With chapter 2 saved and levelNum still 11, the stored lock becomes 6 and indexChp stays
		// at 2.
		missions.indexChp = 2;
		PlayerPrefs.SetInt ("chapter", 2);
		missions.indexLockBtn = 11;
		missions.LevelComplete ();
		Assert.Equal ((6, 2), (PlayerPrefs.GetInt ("locks"), missions.indexChp));
	}

	[Fact]
	public void CheckLocksMarksEarlierChaptersDoneAndLaterOnesBlank ()
	{
		PlayerPrefs.SetInt ("chapter", 1);
		// Chapter 1 is saved, so going back one chapter shows an earlier chapter, where every
		// level reads done and none reads locked.
		JobTests.Play ("", "GUIManager.OnPlay", "MissionsManager.PrevChp", "wait 0.1");
		MissionsManager missions = MissionsManager.Instance;
		Assert.All (missions.btnDoneObjs, b => Assert.True (b.activeSelf));
		Assert.All (missions.btnLockedObjs, b => Assert.False (b.activeSelf));
		// Two steps forward reach a chapter past the saved one, so the locked text names chapter 2
		// and no button is marked at all.
		JobTests.Play ("MissionsManager.NextChp", "MissionsManager.NextChp", "wait 0.1");
		Assert.Equal ("Complete Chapter 2 to Unlock Chapter 3", missions.ChapterLockedText.text);
		Assert.All (missions.btnDoneObjs, b => Assert.False (b.activeSelf));
		Assert.All (missions.btnLockedObjs, b => Assert.False (b.activeSelf));
	}
}

public class WeaponManagerRules
{
	public WeaponManagerRules () { Scene.Build (); JobTests.Play (""); }

	[Fact]
	public void CheckWeaponsPicksTheWeaponByChapterAndProgress ()
	{
		WeaponManager weapons = WeaponManager.Instance;
		// Rows are chapters 0 to 2 and columns are locks 3 or 4. For example, chapter 1 with 4
		// locks expects weapon 3, and chapter 2 expects weapon 4 either way.
		int[,] expected = { { 0, 1 }, { 2, 3 }, { 4, 4 } };
		for (int chapter = 0; chapter < 3; chapter++)
			for (int progress = 0; progress < 2; progress++) {
				PlayerPrefs.SetInt ("chapter", chapter);
				PlayerPrefs.SetInt ("locks", progress == 0 ? 3 : 4);
				weapons.CheckWeapons (0);
				Assert.Equal (expected [chapter, progress], weapons.indexWeapon);
			}
		weapons.indexWeapon = 0;
		// With argument 1 the index is expected to stay where it was set.
		weapons.CheckWeapons (1);
		Assert.Equal (0, weapons.indexWeapon);
	}

	[Fact]
	public void SetWeaponLocksEachWeaponBelowItsPrice ()
	{
		WeaponManager weapons = WeaponManager.Instance;
		int[] prices = { 0, 5000, 7000, 9000, 15000 };
		// The loop starts at 1 because weapon 0 costs nothing. One coin short shows the lock and
		// the "Price:" text, and the exact price hides the lock and shows the equip button.
		for (int i = 1; i < prices.Length; i++) {
			weapons.indexWeapon = i;
			ScoreManager.Instance.totalCoins = prices [i] - 1;
			weapons.SetWeapon ();
			Assert.True (weapons.weaponLockObj.activeSelf);
			Assert.Equal ("Price:" + prices [i], weapons.LockedText.text);
			ScoreManager.Instance.totalCoins = prices [i];
			weapons.SetWeapon ();
			Assert.False (weapons.weaponLockObj.activeSelf);
			Assert.True (weapons.EquipBtnObj.activeSelf);
		}
	}
}

public class TargetRules
{
	public TargetRules () { Scene.Build (); }

	[Fact]
	public void BodyHitsWearTheHeadZonesHealthDownToAKillThatIsNoHeadShot ()
	{
		JobTests.EnterLevel ();
		Target head = GameObject.Find ("Animal8Head").GetComponent<Target> ();
		// Body hits lower the head zone's health by 100, so 150 drops to 50 without a kill, and
		// the animal keeps moving past z 30. The next body hit kills it, but it does not count as
		// a head shot.
		head.health = 150;
		JobTests.Play ("aim Animal8Body", "GUIManager.OnShoot", "wait 0.2");
		Assert.Equal (50, head.health);
		Assert.Equal (0, LevelManager.Instance.currKills);
		Assert.True (head.transform.position.z > 30);
		JobTests.Play ("aim Animal8Body", "GUIManager.OnShoot");
		Assert.Equal ((1, 0), (LevelManager.Instance.currKills, LevelManager.Instance.currheadShots));
	}

	[Fact]
	public void AHitHostageZoneBlocksEveryLaterHit ()
	{
		JobTests.EnterLevel ();
		// Once the hostage is hit, a later head shot leaves Animal1Head at 100 health and adds no
		// kill.
		JobTests.Play ("aim Hostage", "GUIManager.OnShoot");
		Assert.True (LevelManager.Instance.hostageKilled.activeSelf);
		JobTests.Play ("aim Animal1Head", "GUIManager.OnShoot");
		Assert.Equal (100, GameObject.Find ("Animal1Head").GetComponent<Target> ().health);
		Assert.Equal (0, LevelManager.Instance.currKills);
	}

	[Fact]
	public void DinosaursRunAndStopThroughTheBrontoScriptOnTheirRoot ()
	{
		PlayerPrefs.SetInt ("chapter", 1);
		// The level is reached through the chapter button, two PrevWeapon steps and EquipGun, and
		// then a 2.5 s wait.
		JobTests.Play ("", "GUIManager.OnPlay", "MissionsManager.ChapterButtons 1", "MissionsManager.StartTask",
			"WeaponManager.PrevWeapon", "WeaponManager.PrevWeapon", "WeaponManager.EquipGun", "wait 2.5");
		Transform dinosaur = GameObject.Find ("Animal8").transform;
		GameObject.Find ("Animal8Head").GetComponent<Target> ().health = 150;
		JobTests.Play ("aim Animal8Body", "GUIManager.OnShoot", "wait 0.2");
		Assert.True (dinosaur.position.z > 30);
		JobTests.Play ("aim Animal8Head", "GUIManager.OnShoot");
		// The z position is read after the killing head shot, so equality after 0.2 s shows that
		// the dinosaur stopped moving.
		float z = dinosaur.position.z;
		JobTests.Play ("wait 0.2");
		Assert.Equal (1, LevelManager.Instance.currheadShots);
		Assert.Equal (z, dinosaur.position.z);
	}
}

public class LevelManagerRules
{
	public LevelManagerRules () { Scene.Build (); JobTests.Play (""); }

	[Fact]
	public void CheckAwardsCoinsAndMarksOnceUntilResetClearsTheLevel ()
	{
		LevelManager level = LevelManager.Instance;
		MissionsManager missions = MissionsManager.Instance;
		// With nothing done, Check marks both crosses and the total reaches 200. A second Check
		// with mainDone false ticks nothing, because the level is already marked.
		level.requiredMainTask = level.requiredKills = 1;
		level.Check ();
		Assert.True (missions.cross [0].activeSelf && missions.cross [1].activeSelf);
		Assert.Equal (200, ScoreManager.Instance.totalCoins);
		level.currMainTask = level.currKills = level.currheadShots = 1;
		level.mainDone = false;
		level.Check ();
		Assert.False (missions.ticks [0].activeSelf);
		// Reset zeroes the three counters and sets mainDone to true.
		level.Reset ();
		Assert.Equal ((0, 0, 0, true), (level.currMainTask, level.currKills, level.currheadShots, level.mainDone));
		level.currMainTask = level.currKills = 1;
		// The second Check adds nothing, so the total rises by 100 only once. After a further
		// Reset, Check still leaves it at 300.
		level.Check ();
		level.Check ();
		Assert.True (missions.ticks [0].activeSelf && missions.ticks [1].activeSelf);
		Assert.False (missions.cross [0].activeSelf || missions.cross [1].activeSelf);
		Assert.Equal (300, ScoreManager.Instance.totalCoins);
		level.Reset ();
		level.Check ();
		Assert.Equal (300, ScoreManager.Instance.totalCoins);
	}

	[Fact]
	public void ShowPopUpDoesNotStackTheHeadShotAndHostagePopUps ()
	{
		LevelManager level = LevelManager.Instance;
		level.ShowPopUp (2);
		level.ShowPopUp (3);
		JobTests.Play ("wait 1");
		// The repeated calls 1 s later do not extend the timers. Both pop-ups are hidden 2.1 s
		// after the first calls, and new calls show them again.
		level.ShowPopUp (2);
		level.ShowPopUp (3);
		JobTests.Play ("wait 1.1");
		Assert.False (level.headShot.activeSelf || level.hostageKilled.activeSelf);
		level.ShowPopUp (2);
		level.ShowPopUp (3);
		JobTests.Play ("wait 1");
		Assert.True (level.headShot.activeSelf && level.hostageKilled.activeSelf);
	}
}

public class GunHanddleRules
{
	[Fact]
	public void WithNoRoundLeftTheAmmoMessageShowsAndNothingIsHit ()
	{
		Scene.Build ();
		JobTests.EnterLevel ();
		// With gun 0 empty, shooting shows AmmoFail and hits nothing. The ammo count stays at 0,
		// and the message is gone after 2 s.
		WeaponManager.Instance.totalAmmoGuns [0] = 0;
		JobTests.Play ("aim Animal8Head", "GUIManager.OnShoot");
		Assert.True (GUIManager.Instance.AmmoFail.activeSelf);
		Assert.Equal (0, LevelManager.Instance.currKills);
		Assert.Equal (0, WeaponManager.Instance.totalAmmoGuns [0]);
		JobTests.Play ("wait 2");
		Assert.False (GUIManager.Instance.AmmoFail.activeSelf);
	}
}
