/*
 * Drives every menu and in-game panel from the shared GameManager.mainstate value. Button handlers
 * mostly play a click sound, set a new state and call into the sound, level, weapon and mission
 * singletons, leaving the panels alone. Each frame Update reads the state, shows the matching
 * panel and hides the rest, and owns Time.timeScale: 0 in PAUSE and QUIT, 1 in GAME or while the
 * loading overlay is up. Escape steps back one screen per press. The static Instance is set in
 * Awake, so other scripts can reach it only after this object has awoken.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AdmobMono;

public class GUIManager : MonoBehaviour
{
	private static GUIManager instance;
	
	public static GUIManager Instance{
		get{ return instance; }	
	}

	/// <summary>
	/// Time.timeScale carries over between scene loads, so it is forced back to 1 here. Any earlier
	/// Instance is replaced by this one.
	/// </summary>
	void Awake(){
 
		Time.timeScale = 1;

		instance = this;

		// Keeps the device screen from dimming or locking for as long as the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}



	private int coinss;
	public bool gameOver;
	public GameObject mainMenuObj;
	public GameObject WeaponsObj;
	public GameObject pauseObj;
	public GameObject missionObj;
	public GameObject howToPlayObj;
	public GameObject OptionsObj;
	public GameObject levelCompleteObj;
	public GameObject levelFailedObj;
	public GameObject quitObj;
	public GameObject gameHUDObj;
	public GameObject loadingObj;
	public GameObject TiltButton;
	public GameObject TouchButton;
	public GameObject getAmo;
	public GameObject headshot;
	public GameObject AmmoFail;

	public GameObject zoomImageObj;
	public GameObject zoomImageObjInAction;

	public GameObject totalCurrencyObj;
	public Text totalCurrency;
	public Text currencyGainedText;
	//UImages
	public Text clipInGame;
	public Text magazinesInGame;

	float panelTime;

	public Text[] gamePlayTexts;
	public Text gamePlayBuyAmmo;

	public GameObject JoyStick;
	public Vector3 joyStickMove;

	public Slider zoomSlider;
	// Use this for initialization
	void Start ()
	{
        ActiveLoading(0.2f);

		// The gameplay texts start in the colour that OnZoom gives them while the scope is off.
		for (int i = 0; i < gamePlayTexts.Length; i++)
		{
			gamePlayTexts [i].color = Color.white;
        }
	}

	/// <summary>
	/// Shows the loading overlay for the given number of seconds. Invoke counts scaled time, which
	/// is why Update holds Time.timeScale at 1 while the overlay is active; at 0 the hide call
	/// would not fire.
	/// </summary>
	public void ActiveLoading(float time)
	{
		loadingObj.SetActive (true);
		Invoke ("DeactiveLoadingScreen", time);
	}

	void DeactiveLoadingScreen()
	{
		loadingObj.SetActive (false);
	}
	public void OnHowToPlay()
	{
		SoundManager.Instance.onButtonClick();
		GameManager.Instance.mainstate = GameManager.MainStates.HOWTOPLAY;
	}

	public void OnOptions()
	{
        // "Controls" is 0 for tilt and 1 for touch, and touch is assumed when the key is unset.
        // Only the button for the current choice is shown.
        if (PlayerPrefs.GetInt("Controls", 1) == 0)
        {
            TiltButton.SetActive(true);
            TouchButton.SetActive(false);
        }
        else
        {
            TiltButton.SetActive(false);
            TouchButton.SetActive(true);
        }

        SoundManager.Instance.onButtonClick();
		GameManager.Instance.mainstate = GameManager.MainStates.OPTIONS;
	}
	public void OnRecords()
	{

	}
	public void MoreApps()
	{
		SoundManager.Instance.onButtonClick();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=example-studio");
	}

	public void share()
	{
		SoundManager.Instance.onButtonClick();
		SocialNetworks.ShareURL("Angry Gorilla Wild Hunt", "https://play.google.com/store/apps/details?id=com.example.sniper.hunter.game");
	}
	public void OnShoot()
	{
		Time.timeScale = 1;
		GunHanddle.instance.Shoot ();
	}

	public void OnZoom()
	{
		Time.timeScale = 1;
		GunHanddle.instance.Zoom ();
		// Checked after Zoom, so the colours follow whatever state Zoom left the scope image in:
		// black while the scope image is active, white otherwise.
		if (zoomImageObj.activeSelf) 
		{
			for (int i = 0; i < gamePlayTexts.Length; i++) 
			{
				gamePlayTexts [i].color = Color.black;
			}
		} 
		else 
		{
			for (int i = 0; i < gamePlayTexts.Length; i++) 
			{
				gamePlayTexts [i].color = Color.white;
			}
		}
	}
	public void OnQuit()
	{
		Application.Quit ();
	}
	/// <summary>
	/// Stores the running coin total under "Totalcoins" before the scene load, then resets zoom,
	/// switches to MENU and asks for the menu music a second later through SoundOn. Escape on the
	/// failed or complete screens also ends up here.
	/// </summary>
	public void OnQuitInGame()
	{
		PlayerPrefs.SetInt ("Totalcoins", ScoreManager.Instance.totalCoins);
		ActiveLoading (1f);
		SoundManager.Instance.OnResume_GameStart_Restart ();
		GameManager.Instance.mainstate = GameManager.MainStates.MENU;
        zoomSlider.value = 0;
        SceneManager.LoadScene("main menui");
		Invoke ("SoundOn", 1.0f);
	}
	public void SoundOn()
	{

		SoundManager.Instance.PlayMenu ();
	}
	/// <summary>
	/// Restarts the level in place without loading a scene. LevelManager.Reset clears the counters
	/// and any queued Check, the gun is equipped again and zoom returns to 0. Update swaps in the
	/// HUD on the next frame because of the GAME state.
	/// </summary>
	public void OnRestart()
	{
		Time.timeScale = 1;
		ActiveLoading (1f);
		SoundManager.Instance.s1[3].Play ();
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		LevelManager.Instance.Reset ();
		WeaponManager.Instance.EquipGun ();
		SoundManager.Instance.OnResume_GameStart_Restart ();
        zoomSlider.value = 0;
    }
    /// <summary>
    /// Cached by OnPause. It stays null until the first pause, and in that case OnResume leaves the
    /// camera untouched.
    /// </summary>
    AS_ActionCamera actionCamera;
    /// <summary>
    /// Reverses OnPause: it returns to GAME, resumes the s1[3] sound that OnPause paused,
    /// re-enables the cached camera and restores normal time. Pressing Escape in PAUSE also calls
    /// this.
    /// </summary>
    public void OnResume()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		SoundManager.Instance.s1[3].Play ();
		SoundManager.Instance.OnResume_GameStart_Restart ();
        if (actionCamera)
            actionCamera.enabled = true;
		Time.timeScale = 1;
	}

	/// <summary>
	/// Does not stop time itself. Setting PAUSE makes Update show the pause panel and write
	/// Time.timeScale = 0 on every frame until the state changes. The action camera is disabled
	/// here and re-enabled by OnResume.
	/// </summary>
	public void OnPause()
	{
		SoundManager.Instance.s1[3].Pause ();
		SoundManager.Instance.OnPause_GameOver_LevelComplete ();
		GameManager.Instance.mainstate = GameManager.MainStates.PAUSE;
		SoundManager.Instance.onButtonClick();

		Invoke ("pauseTimeScale", 0.25f);
        actionCamera =FindObjectOfType<AS_ActionCamera>();
        if (actionCamera)
            actionCamera.enabled = false;
        AdsManager.Instance.ShowUnityAdmobHeyzap ();
    }

	/// <summary>
	/// Sends the player to the mission screen after MissionsManager.SetChapter runs, and clears
	/// zoom and any paused time.
	/// </summary>
	public void OnNext()
	{
		MissionsManager.Instance.SetChapter();
		GameManager.Instance.mainstate = GameManager.MainStates.MISSION;
		SoundManager.Instance.OnResume_GameStart_Restart ();
		SoundManager.Instance.onButtonClick();
        zoomSlider.value = 0;
        Time.timeScale = 1;
	}
	public void pauseTimeScale()
	{
	}

	public void gameoverTimeScale()
	{
		Debug.Log ("CALLING Invoke");
	}


	/// <summary>
	/// Only stops the gameplay sounds and sets LEVELFAILED. The failed panel, the zoom reset and
	/// the ad all come from Update's LEVELFAILED branch on the next frame.
	/// </summary>
	public void GameOver()
	{
        Debug.Log("GUIGAMEOVER");
		// Time is set to 1 so the delayed Invoke still runs.
		Time.timeScale = 1;
        Invoke("gameoverTimeScale", 1f);
		SoundManager.Instance.s1[3].Pause ();
		SoundManager.Instance.OnPause_GameOver_LevelComplete ();
		GameManager.Instance.mainstate = GameManager.MainStates.LEVELFAILED;
    }
	/// <summary>
	/// Same pattern as GameOver but with LEVELCOMPLETE, whose Update branch also shows the currency
	/// total. LevelManager.lvlCmpltGor_wait calls this method.
	/// </summary>
	public void LevelComplete()
	{
        Time.timeScale = 1;
        Invoke("gameoverTimeScale", 1f);
        SoundManager.Instance.s1[3].Pause ();
		SoundManager.Instance.OnPause_GameOver_LevelComplete ();
		GameManager.Instance.mainstate = GameManager.MainStates.LEVELCOMPLETE;
    }

	public void onWeaponsScreen()
	{
		
	}
	/// <summary>
	/// The state is set before SetChapter here, the reverse of OnNext. Update reacts on the next
	/// frame either way.
	/// </summary>
	public void OnPlay()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.MISSION;
		MissionsManager.Instance.SetChapter ();
		SoundManager.Instance.onButtonClick();
	}
	/// <summary>
	/// Writes 0 (tilt) to "Controls" and saves at once, then shows only the tilt button, as
	/// OnOptions would.
	/// </summary>
	public void OnTilt()
	{
        PlayerPrefs.SetInt("Controls", 0);
        PlayerPrefs.Save();
        TiltButton.SetActive (true);
		TouchButton.SetActive (false);
	}
	/// <summary>
	/// Writes 1 (touch), the same value OnOptions assumes when nothing is stored.
	/// </summary>
	public void OnTOuch()
	{
        PlayerPrefs.SetInt("Controls", 1);
        TiltButton.SetActive (false);
		TouchButton.SetActive (true);
	}
	/// <summary>
	/// Counters are cleared before the state becomes GAME, so LevelManager.Update never judges the
	/// new attempt on the last one's numbers.
	/// </summary>
	public void StartLevel()
	{
		SoundManager.Instance.onButtonClick ();
		LevelManager.Instance.Reset ();
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		SoundManager.Instance.OnResume_GameStart_Restart ();
	}

	public void BackTOMenu()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		SoundManager.Instance.OnResume_GameStart_Restart ();
		SoundManager.Instance.onButtonClick();
		Time.timeScale = 1;
	}

	public void MsgDeactive(){
		AmmoFail.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{

        if (Input.GetKeyUp(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            print("Deleted");
        }
		// Without this, a loading overlay shown while time is stopped would never hide, because
		// its Invoke waits on scaled time.
		if (loadingObj.activeSelf)
		{
			Time.timeScale = 1;
		}
		if (Input.GetKeyDown(KeyCode.Q))
		{
            Debug.Break();
		}
		// Reapplied every frame in GAME, so a lower timeScale set elsewhere during play lasts only
		// until this Update runs again.
		if (GameManager.Instance.mainstate == GameManager.MainStates.GAME)
		{
			Time.timeScale = 1;
		}
		// The else-if chain allows one transition per press. With separate ifs, MENU to QUIT would
		// be undone in the same frame by the QUIT test that follows.
		if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.MENU)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.QUIT;
		}

		else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.QUIT)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		}


		else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.MISSION)
		{
			// An open start-task popup is closed first; only a second Escape leaves the mission
			// screen.
			if (MissionsManager.Instance.startTaskObj.activeSelf)
			{
				MissionsManager.Instance.startTaskObj.SetActive (false);
			}
			else
			{
				GameManager.Instance.mainstate = GameManager.MainStates.MENU;
			}
		}

		else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.WEAPONS)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.MISSION;
		}

		else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.HOWTOPLAY)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		}

		else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.OPTIONS)
		{
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		}

		else if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.mainstate == GameManager.MainStates.PAUSE)
		{
			OnResume ();
		}

		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(GameManager.Instance.mainstate == GameManager.MainStates.LEVELFAILED || GameManager.Instance.mainstate == GameManager.MainStates.LEVELCOMPLETE)
			{
				OnQuitInGame ();
			} 
		}


		// Each branch shows one state's panels and hides the rest, but only once. The activeSelf
		// test on the target panel skips the branch on later frames. PAUSE has no such test and
		// runs again on every frame.
		if (GameManager.Instance.mainstate == GameManager.MainStates.GAME && gameHUDObj.activeSelf == false)
		{
			WeaponsObj.SetActive (false);
			gameHUDObj.SetActive(true);
			mainMenuObj.SetActive (false);
			pauseObj.SetActive (false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive (false);
			OptionsObj.SetActive (false);
			levelFailedObj.SetActive (false);
			levelCompleteObj.SetActive (false);
			quitObj.SetActive (false);
			totalCurrencyObj.SetActive (false);

		}

		else if (GameManager.Instance.mainstate == GameManager.MainStates.MENU && mainMenuObj.activeSelf == false)
		{
			Debug.Log ("Menu");
			WeaponsObj.SetActive (false);
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive (true);
			pauseObj.SetActive (false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive (false);
			OptionsObj.SetActive (false);
			levelFailedObj.SetActive (false);
			levelCompleteObj.SetActive (false);
			quitObj.SetActive (false);
			totalCurrencyObj.SetActive (false);
		}
		else if (GameManager.Instance.mainstate == GameManager.MainStates.WEAPONS && WeaponsObj.activeSelf == false)
		{
			Debug.Log ("Menu");
			WeaponsObj.SetActive (true);
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive (false);
			pauseObj.SetActive (false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive (false);
			OptionsObj.SetActive (false);
			levelFailedObj.SetActive (false);
			levelCompleteObj.SetActive (false);
			quitObj.SetActive (false);
			totalCurrencyObj.SetActive (true);
			// Runs only on entry to the weapons screen, because the branch is skipped once
			// WeaponsObj is active.
			WeaponManager.Instance.CheckWeapons (0);
			WeaponManager.Instance.SetWeapon();
        }

		else if (GameManager.Instance.mainstate == GameManager.MainStates.PAUSE)
		{
			WeaponsObj.SetActive (false);
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive (false);
			pauseObj.SetActive (true);
			missionObj.SetActive(false);
			howToPlayObj.SetActive (false);
			OptionsObj.SetActive (false);
			levelFailedObj.SetActive (false);
			levelCompleteObj.SetActive (false);
			quitObj.SetActive (false);
			totalCurrencyObj.SetActive (false);
			// Written every frame in PAUSE, after the loading check above, so the game stays at 0
			// even while the loading overlay is shown.
			Time.timeScale = 0;
		}

		else if (GameManager.Instance.mainstate == GameManager.MainStates.MISSION && missionObj.activeSelf == false)
		{
			WeaponsObj.SetActive (false);
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive (false);
			pauseObj.SetActive (false);
			missionObj.SetActive(true);
			howToPlayObj.SetActive (false);
			OptionsObj.SetActive (false);
			levelFailedObj.SetActive (false);
			levelCompleteObj.SetActive (false);
			quitObj.SetActive (false);
			totalCurrencyObj.SetActive (false);
		}
		else if (GameManager.Instance.mainstate == GameManager.MainStates.HOWTOPLAY && howToPlayObj.activeSelf == false)
		{
			WeaponsObj.SetActive (false);
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive (false);
			pauseObj.SetActive (false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive (true);
			OptionsObj.SetActive (false);
			levelFailedObj.SetActive (false);
			levelCompleteObj.SetActive (false);
			quitObj.SetActive (false);
			totalCurrencyObj.SetActive (false);
		}
		else if (GameManager.Instance.mainstate == GameManager.MainStates.OPTIONS && OptionsObj.activeSelf == false)
		{
			WeaponsObj.SetActive (false);
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive (false);
			pauseObj.SetActive (false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive (false);
			OptionsObj.SetActive (true);
			levelFailedObj.SetActive (false);
			levelCompleteObj.SetActive (false);
			quitObj.SetActive (false);
			totalCurrencyObj.SetActive (false);
		}
		else if (GameManager.Instance.mainstate == GameManager.MainStates.QUIT && quitObj.activeSelf == false)
		{
			WeaponsObj.SetActive (false);
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive (false);
			pauseObj.SetActive (false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive (false);
			OptionsObj.SetActive (false);
			levelFailedObj.SetActive (false);
			levelCompleteObj.SetActive (false);
			quitObj.SetActive (true);
			totalCurrencyObj.SetActive (false);
			// Shows an ad and stops time once per entry to QUIT. Time stays at 0 until something
			// sets it back, such as the GAME check above or a handler that writes 1.
			AdsManager.Instance.ShowUnityAdmobHeyzap ();
			Time.timeScale = 0;
		}
		else if (GameManager.Instance.mainstate == GameManager.MainStates.LEVELCOMPLETE && levelCompleteObj.activeSelf == false)
		{
			WeaponsObj.SetActive (false);
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive (false);
			pauseObj.SetActive (false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive (false);
			OptionsObj.SetActive (false);
			levelFailedObj.SetActive (false);
			levelCompleteObj.SetActive (true);
			quitObj.SetActive (false);
			totalCurrencyObj.SetActive (true);
            zoomSlider.value = 0;
        }
		else if (GameManager.Instance.mainstate == GameManager.MainStates.LEVELFAILED && levelFailedObj.activeSelf == false)
		{
			WeaponsObj.SetActive (false);
			gameHUDObj.SetActive(false);
			mainMenuObj.SetActive (false);
			pauseObj.SetActive (false);
			missionObj.SetActive(false);
			howToPlayObj.SetActive (false);
			OptionsObj.SetActive (false);
			levelFailedObj.SetActive (true);
			levelCompleteObj.SetActive (false);
			quitObj.SetActive (false);
            // Zoom is reset and an ad shown once per entry to LEVELFAILED. Unlike LEVELCOMPLETE,
            // the currency display is left as it was.
            zoomSlider.value = 0;
            AdsManager.Instance.ShowUnityAdmobHeyzap ();
        }
    }

}
