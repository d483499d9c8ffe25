/*
 * Plays the game as a player would, by sending commands to Scene.Run and then reading the
 * managers, PlayerPrefs, Time and Application directly. Each command runs at least one 1/30 s
 * frame before the next one starts. Engine keeps static lists, so a test sees only its own objects
 * because the constructor resets them first. Prefs that a test sets before its first Play are in
 * place when the first frame runs Awake and Start.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of shared/JOBS.md, played through the example's scene as the player does.</summary>
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so Scene.Build, and with it Engine.Reset, runs
	/// before every test and clears the objects, invokes and prefs left by the one before.
	/// </summary>
	public JobTests () { Scene.Build (); }

	/// <summary>
	/// The report text is dropped. A command that fails is only logged by Run, and its frames still
	/// run.
	/// </summary>
	internal static void Play (params string[] commands) { foreach (string command in commands) Scene.Run (command); }

	/// <summary>From a fresh start to the first level, its animals shown.</summary>
	internal static void EnterLevel ()
	{
		// The empty command runs the first frame, so Awake and Start have run before any button is
		// pressed. "wait 2.5" runs round(2.5 × 30) = 75 frames, which the level needs before its
		// animals can be found.
		Play ("", "GUIManager.OnPlay", "MissionsManager.ChapterButtons 1", "MissionsManager.StartTask", "WeaponManager.EquipGun", "wait 2.5");
	}

	static GUIManager gui { get { return GUIManager.Instance; } }

	[Fact]
	public void StartShowsTheLoadingScreenThenTheMenuWithMusic ()
	{
		Play ("");
		Assert.True (gui.loadingObj.activeSelf);
		Assert.True (gui.mainMenuObj.activeSelf);
		Assert.Equal ("main menui", Application.loadedLevelName);
		// 3 seconds is 90 frames of 1/30 s.
		Play ("wait 3");
		Assert.False (gui.loadingObj.activeSelf);
		Assert.True (SoundManager.Instance.s1 [2].isPlaying);
	}

	[Fact]
	public void MenuScreensOpenAndGoBackByButtonOrEscape ()
	{
		Play ("", "GUIManager.OnHowToPlay");
		Assert.True (gui.howToPlayObj.activeSelf);
		// Engine.Press only queues the key. The next frame moves it into the keys that GetKeyDown
		// reads and clears them at the end, so each press is seen by exactly one frame's Update.
		Play ("key Escape");
		Assert.True (gui.mainMenuObj.activeSelf);
		Play ("GUIManager.OnOptions");
		Assert.True (gui.OptionsObj.activeSelf);
		Play ("GUIManager.BackTOMenu");
		Assert.True (gui.mainMenuObj.activeSelf);
		Assert.False (gui.OptionsObj.activeSelf);
	}

	[Fact]
	public void ControlsChoiceIsKeptAndShownInOptions ()
	{
		// OnTilt then OnTOuch leaves Controls at 1, and the later OnTilt puts it back to 0.
		Play ("", "GUIManager.OnTilt", "GUIManager.OnTOuch");
		Assert.Equal (1, PlayerPrefs.GetInt ("Controls"));
		Play ("GUIManager.OnTilt", "GUIManager.OnOptions");
		Assert.Equal (0, PlayerPrefs.GetInt ("Controls"));
		Assert.True (gui.TiltButton.activeSelf);
		Assert.False (gui.TouchButton.activeSelf);
	}

	[Fact]
	public void SoundOffMutesEverySourceAndTheListenerUntilSoundOn ()
	{
		Play ("", "SoundManager.SoundOFF");
		Assert.All (SoundManager.Instance.s1, s => Assert.True (s.mute));
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Play ("SoundManager.SoundON");
		Assert.All (SoundManager.Instance.s1, s => Assert.False (s.mute));
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void MoreAppsOpensTheStorePageAndShareHandsOnTheLink ()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			Play ("", "GUIManager.MoreApps", "GUIManager.share");
		} finally {
			Console.SetOut (console);
		}
		Assert.Contains ("OpenURL: https://", log.ToString ());
		Assert.Matches ("Share: .+ https://", log.ToString ());
	}

	[Fact]
	public void EscapeOnTheMenuAsksToQuitAndOnQuitEndsTheProgram ()
	{
		Play ("", "key Escape");
		Assert.True (gui.quitObj.activeSelf);
		// With timeScale at 0, Frame sets deltaTime to 0, so the clock stands still and no Invoke
		// comes due until it is restored.
		Assert.Equal (0, Time.timeScale);
		Play ("key Escape");
		Assert.True (gui.mainMenuObj.activeSelf);
		Assert.False (Engine.quitRequested);
		Play ("GUIManager.OnQuit");
		Assert.True (Engine.quitRequested);
	}

	[Fact]
	public void ChaptersShowLockedTextAndLevelButtonsShowLocksAndDoneMarks ()
	{
		// Set after the constructor's reset and before the first frame, so the menu reads it. With
		// locks at 3, the test expects button 2 (locks − 1) to be open and not done, button 1 to
		// be done and button 3 to be locked.
		PlayerPrefs.SetInt ("locks", 3);
		Play ("", "GUIManager.OnPlay", "wait 0.1");
		MissionsManager missions = MissionsManager.Instance;
		Assert.True (gui.missionObj.activeSelf);
		Assert.True (missions.chaptersObjs [0].activeSelf);
		Assert.False (missions.btnLockedObjs [2].activeSelf);
		Assert.True (missions.btnLockedObjs [3].activeSelf);
		Assert.True (missions.btnDoneObjs [1].activeSelf);
		Assert.False (missions.btnDoneObjs [2].activeSelf);
		Play ("MissionsManager.NextChp");
		Assert.True (missions.chpLockedObj.activeSelf);
		Assert.Equal ("Complete Chapter 1 to Unlock Chapter 2", missions.ChapterLockedText.text);
		Play ("MissionsManager.PrevChp");
		Assert.False (missions.chpLockedObj.activeSelf);
		Assert.True (missions.chaptersObjs [0].activeSelf);
	}

	[Fact]
	public void LevelChoiceSetsTheTaskAndEscapeClosesThePopUpFirst ()
	{
		Play ("", "GUIManager.OnPlay", "MissionsManager.ChapterButtons 1");
		MissionsManager missions = MissionsManager.Instance;
		Assert.Equal ("Find 1 Gorilla and kill it!", missions.mainTaskText.text);
		Assert.Equal (1, LevelManager.Instance.requiredKills);
		Assert.Equal (1, LevelManager.Instance.requiredMainTask);
		Assert.Equal (60, missions.gameTime);
		Assert.True (missions.startTaskObj.activeSelf);
		Play ("key Escape");
		Assert.False (missions.startTaskObj.activeSelf);
		Assert.True (gui.missionObj.activeSelf);
		Play ("MissionsManager.ChapterButtons 1", "MissionsManager.StartTask");
		Assert.True (gui.WeaponsObj.activeSelf);
	}

	[Fact]
	public void WeaponsScreenPicksTheWeaponByProgressAndShowsItsLockAndStats ()
	{
		// With locks at 4 the screen is expected to open on weapon 1, still locked.
		PlayerPrefs.SetInt ("locks", 4);
		Play ("", "GUIManager.OnPlay", "MissionsManager.ChapterButtons 1", "MissionsManager.StartTask");
		WeaponManager weapons = WeaponManager.Instance;
		Assert.Equal (1, weapons.indexWeapon);
		Assert.True (weapons.weaponLockObj.activeSelf);
		Assert.False (weapons.EquipBtnObj.activeSelf);
		Assert.Equal ("Price:5000", weapons.LockedText.text);
		Play ("WeaponManager.PrevWeapon");
		Assert.Equal (0, weapons.indexWeapon);
		Assert.True (weapons.weaponObjs [0].activeSelf);
		Assert.False (weapons.weaponLockObj.activeSelf);
		Assert.True (weapons.EquipBtnObj.activeSelf);
		// "5" and "4" come from Scene.Build's clip size 5 and stock 20 for weapon 0 (20 / 5 = 4),
		// and " 100" from its clip price.
		Assert.Equal (0.5f, weapons.weaponsAttributes [0].fillAmount);
		Assert.Equal ("5", weapons.clipsWeaponScreenText.text);
		Assert.Equal ("4", weapons.magazinesWeaponScreenText.text);
		Assert.Equal (" 100", weapons.ammoPackPriceWeaponScreenText.text);
	}

	[Fact]
	public void BuyAmmoSpendsCoinsForAClipRefreshesTheHudAndRefusesWithTooFewCoins ()
	{
		// Each purchase costs clipPriceGuns[0] = 100 and adds clipSizeGuns[0] = 5 rounds. 250 →
		// 150 coins and 20 → 25 rounds, then 150 → 50 and 30 rounds, so the HUD shows 30 / 5 = 6.
		// The third purchase is refused because 50 < 100.
		PlayerPrefs.SetInt ("Totalcoins", 250);
		Play ("", "GUIManager.OnPlay", "MissionsManager.ChapterButtons 1", "MissionsManager.StartTask", "WeaponManager.BuyAmmo");
		WeaponManager weapons = WeaponManager.Instance;
		Assert.Equal (150, PlayerPrefs.GetInt ("Totalcoins"));
		Assert.Equal (25, PlayerPrefs.GetInt ("totalAmmoGun0"));
		Play ("WeaponManager.EquipGun", "wait 2.5", "WeaponManager.BuyAmmo");
		Assert.Equal (30, weapons.totalAmmoGuns [0]);
		Assert.Equal ("6", gui.magazinesInGame.text);
		Play ("WeaponManager.BuyAmmo");
		Assert.Equal (50, ScoreManager.Instance.totalCoins);
		Assert.Equal (30, weapons.totalAmmoGuns [0]);
		Assert.True (weapons.notEnoughCurrency.activeSelf);
		Play ("wait 3");
		Assert.False (weapons.notEnoughCurrency.activeSelf);
	}

	[Fact]
	public void EquipGunLoadsTheMapAndTheChosenLevelStartsItsCountdown ()
	{
		Play ("", "GUIManager.OnPlay", "MissionsManager.ChapterButtons 1", "MissionsManager.StartTask", "WeaponManager.EquipGun");
		Assert.Equal ("Map1", Application.loadedLevelName);
		Assert.True (gui.gameHUDObj.activeSelf);
		// GameObject.Find skips inactive objects, and Scene builds every level hidden, so Level1
		// stays unseen until the level is started.
		Assert.Null (GameObject.Find ("Level1"));
		Play ("wait 2.5");
		Assert.NotNull (GameObject.Find ("Level1"));
		Assert.Equal ("0 / 1", LevelManager.Instance.killsTxt.text);
		Assert.Equal ("00:59", LevelManager.Instance.timerTxt.text);
	}

	[Fact]
	public void AHeadShotSpendsARoundAndKillsTheAnimal ()
	{
		EnterLevel ();
		// Animal8 stands at x = (8 − 8) × 4 = 0, straight ahead of the player at (0, 1, 0). The
		// ray toward its head at height 1.8 passes about 0.8 above the body zone's centre at z 30.
		// That is outside the body's 0.6 radius, so the head is the nearest hit.
		Play ("aim Animal8Head", "GUIManager.OnShoot");
		LevelManager level = LevelManager.Instance;
		Assert.True (level.headShot.activeSelf);
		Assert.Equal (1, level.currMainTask);
		Assert.Equal (1, level.currKills);
		Assert.Equal (1, level.currheadShots);
		// 20 − 1 = 19 rounds, and Gun.AmmoSet shows 19 % 5 = 4 in the clip.
		Assert.Equal (19, WeaponManager.Instance.totalAmmoGuns [0]);
		Assert.Equal ("4", gui.clipInGame.text);
		Assert.True (SoundManager.Instance.s1 [1].isPlaying);
		Play ("wait 0.5");
		// A destroyed object is removed from Engine.objects, so Find returns null once the destroy
		// is due.
		Assert.Null (GameObject.Find ("Animal8"));
	}

	[Fact]
	public void ZoomTogglesTheScopeAndTheHudTextColour ()
	{
		EnterLevel ();
		Play ("GUIManager.OnZoom");
		Assert.True (gui.zoomImageObj.activeSelf);
		Assert.Equal (Color.black, gui.gamePlayTexts [0].color);
		Play ("GUIManager.OnZoom");
		Assert.False (gui.zoomImageObj.activeSelf);
		Assert.Equal (Color.white, gui.gamePlayTexts [1].color);
	}

	[Fact]
	public void MeetingTheKillGoalCompletesTheLevelAndKeepsProgressAndCoins ()
	{
		EnterLevel ();
		// Coins go from 200 to 300, matching the "+100" text, and locks goes to 2 so chapter
		// button 2 opens.
		Play ("aim Animal8Head", "GUIManager.OnShoot", "wait 2.5");
		MissionsManager missions = MissionsManager.Instance;
		Assert.True (gui.levelCompleteObj.activeSelf);
		Assert.Equal ("Map1", Application.loadedLevelName);
		Assert.Equal (2, PlayerPrefs.GetInt ("locks"));
		Assert.Equal (300, ScoreManager.Instance.totalCoins);
		Assert.Equal ("Currency Gained +100", gui.currencyGainedText.text);
		Assert.True (missions.ticks [0].activeSelf && missions.ticks [1].activeSelf);
		Assert.False (missions.cross [1].activeSelf);
		Assert.True (missions.missionCompleteFailedTaskPanel.activeSelf);
		Assert.Equal (missions.mainTaskText.text, missions.mainTaskTextMissionFailed_Complete.text);
		Play ("GUIManager.OnNext");
		Assert.True (gui.missionObj.activeSelf);
		// Chapter button 2 is played with two head shots, and 100 more coins are expected.
		Play ("MissionsManager.ChapterButtons 2", "MissionsManager.StartTask", "WeaponManager.EquipGun", "wait 2.5",
			"aim Animal8Head", "GUIManager.OnShoot", "aim Animal9Head", "GUIManager.OnShoot", "wait 2.5");
		Assert.Equal (400, ScoreManager.Instance.totalCoins);
		// 3600 more frames must leave the complete screen up, so the countdown does not fail a
		// finished level.
		Play ("wait 120");
		Assert.True (gui.levelCompleteObj.activeSelf);
	}

	[Fact]
	public void TheCountdownRunningOutOrGameOverFailsTheLevel ()
	{
		EnterLevel ();
		// 60 seconds is 1800 frames, the whole 60-second countdown that ChapterButtons 1 sets.
		Play ("wait 60");
		Assert.True (gui.levelFailedObj.activeSelf);
		Assert.True (MissionsManager.Instance.missionCompleteFailedTaskPanel.activeSelf);
		Assert.True (MissionsManager.Instance.cross [0].activeSelf);
		// The failure must change neither the locks, read with default 1, nor the 200 coins.
		Assert.Equal ((1, 200), (PlayerPrefs.GetInt ("locks", 1), ScoreManager.Instance.totalCoins));
		Play ("GUIManager.OnRestart", "wait 2.5", "GUIManager.GameOver");
		Assert.Equal (GameManager.MainStates.LEVELFAILED, GameManager.Instance.mainstate);
		Assert.True (gui.levelFailedObj.activeSelf);
		Assert.Equal ("Map1", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTimeSoundsAndTheCameraUntilResumed ()
	{
		EnterLevel ();
		// Found before pausing, because FindObjectOfType skips objects that are inactive in the
		// hierarchy.
		AS_ActionCamera rig = Object.FindObjectOfType<AS_ActionCamera> ();
		Play ("GUIManager.OnPause", "wait 1");
		Assert.True (gui.pauseObj.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.False (rig.enabled);
		Assert.False (SoundManager.Instance.s1 [2].isPlaying);
		Play ("key Escape");
		Assert.True (gui.gameHUDObj.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Assert.True (rig.enabled);
		Assert.True (SoundManager.Instance.s1 [2].isPlaying);
	}

	[Fact]
	public void RestartReloadsTheMapWithCountsResetAndQuitInGameKeepsTheCoins ()
	{
		// Locks at 2 allows chapter button 2 to be picked.
		PlayerPrefs.SetInt ("locks", 2);
		Play ("", "GUIManager.OnPlay", "MissionsManager.ChapterButtons 2", "MissionsManager.StartTask", "WeaponManager.EquipGun", "wait 2.5");
		Play ("aim Animal8Head", "GUIManager.OnShoot", "wait 1", "GUIManager.OnRestart");
		Assert.Equal (0, LevelManager.Instance.currKills);
		Play ("wait 2.5");
		Assert.NotNull (GameObject.Find ("Animal8"));
		// Set directly, so that the test proves quitting saves the current total.
		ScoreManager.Instance.totalCoins = 321;
		Play ("GUIManager.OnQuitInGame");
		Assert.True (gui.mainMenuObj.activeSelf);
		Assert.Equal (321, PlayerPrefs.GetInt ("Totalcoins"));
		// Loading the menu destroys the map, and the destroy takes effect at the end of that
		// command's frame.
		Assert.Null (GameObject.Find ("Player"));
	}

	[Fact]
	public void CoinsStartAtTheKeptTotalButNeverBelowFiftyAndDeleteWipesThePrefs ()
	{
		PlayerPrefs.SetInt ("Totalcoins", 10);
		Play ("");
		// A kept total of 10 is expected to show as 50.
		Assert.Equal ("50", gui.totalCurrency.text);
		Play ("key Delete");
		// Delete is expected to wipe every pref, so GetInt falls back to the -1 given here.
		Assert.Equal (-1, PlayerPrefs.GetInt ("Totalcoins", -1));
	}

	[Fact]
	public void OnlyTheSecondGunModelShowsInTheMap ()
	{
		EnterLevel ();
		Guns guns = Object.FindObjectOfType<Guns> ();
		Assert.False (guns.gun1.activeSelf);
		Assert.True (guns.gun2.activeSelf);
		Assert.False (guns.gun3.activeSelf);
	}
}
