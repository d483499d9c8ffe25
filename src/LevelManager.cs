/*
 * Tracks one level's goals and pays out its reward. Update shows kills and time on the HUD and,
 * once currMainTask and currKills reach their required values in GAME, schedules Check two seconds
 * later. Check marks the mission ticks, finishes the mission and adds the reward to
 * ScoreManager.totalCoins. Reset clears the counters and latches for a retry.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	private static LevelManager instance;

	public static LevelManager Instance
	{
		get{ return instance; }	
	}

	public int requiredMainTask;
	public int requiredKills;
	public int requiredheadShots;

	public int currMainTask;
	public int currKills;
	public int currheadShots;
	public GameObject mainTaskDone;
	public GameObject headShot;
	public GameObject hostageKilled;

	public Text killsTxt;
	public Text timerTxt;

	public float timerGame;
	int score;
	public bool mainDone = true;

	/// <summary>
	/// Latch that lets Check's body run once per attempt. Reset sets it back to true.
	/// </summary>
	bool check = true;
	void Awake()
	{
		instance = this;
	}


	public void Reset ()
	{
		currMainTask = 0;
		currKills = 0;
		currheadShots = 0;
		score = 0;
		check = true;
		// A Check still queued by the last attempt's Update would otherwise run on this one.
		CancelInvoke ("Check");
		mainDone = true;
		mainTaskDone.SetActive (false);
		headShot.SetActive (false);
	}

	/// <summary>
	/// Update queues a new Check on every frame while the goals hold, so many calls can arrive. The
	/// latch lets only the first one set the ticks and add coins.
	/// </summary>
	public void Check ()
	{
		if (check)
		{
			check = false;

			if (currMainTask >= requiredMainTask)
			{
				MissionsManager.Instance.ticks [0].SetActive (true);
				MissionsManager.Instance.cross [0].SetActive (false);

                MissionsManager.Instance.LevelComplete();
                // Reward grows with chapter index: chapter 0 gives 100 and chapter 2 gives 300.
                score = (100 * (MissionsManager.Instance.indexChp+1));
			}
			else
			{
				MissionsManager.Instance.ticks [0].SetActive (false);
				MissionsManager.Instance.cross [0].SetActive (true);
			}

			if (currKills >= requiredKills)
			{
				MissionsManager.Instance.ticks [1].SetActive (true);
				MissionsManager.Instance.cross [1].SetActive (false);
			}
			else
			{
				MissionsManager.Instance.ticks [1].SetActive (false);
				MissionsManager.Instance.cross [1].SetActive (true);
			}

            // Adds this level's reward; Reset clears it for the next attempt.
            ScoreManager.Instance.totalCoins = ScoreManager.Instance.totalCoins + score;

            GUIManager.Instance.currencyGainedText.text = "Currency Gained +" + score;
        }
	}
	void Start ()
	{

		Reset ();
	}

	/// <summary>
	/// num 1 shows the main-task banner once per attempt through mainDone, 2 shows the headshot
	/// banner and 3 the hostage banner. A banner already on screen is not shown again, so only one
	/// hide Invoke runs for each showing.
	/// </summary>
	public void ShowPopUp(int num)
	{

		if (mainDone && num == 1)
		{
			mainDone = false;
			mainTaskDone.SetActive(true);
			Invoke("HidePopUpMainTaskDone", 3f);
		}

		if (num == 2 && !headShot.activeSelf)
		{
			headShot.SetActive (true);
			Invoke ("HidePopUpHeadShot", 2f);
		}
		if (num == 3 && !hostageKilled.activeSelf)
		{
			hostageKilled.SetActive (true);
			Invoke ("HidePopUpHostage", 2f);
		}
	}

	void HidePopUpHeadShot()
	{
		headShot.SetActive (false);
	}

	void HidePopUpMainTaskDone()
	{
		mainTaskDone.SetActive (false);
	}

	void HidePopUpHostage()
	{
		hostageKilled.SetActive (false);
	}
	// Update is called once per frame
	void Update ()
	{
        if (GameManager.Instance.mainstate == GameManager.MainStates.GAME && currMainTask >= requiredMainTask && currKills >= requiredKills)
		{
			Invoke ("Check", 2f);
		}

		if (GameManager.Instance.mainstate == GameManager.MainStates.GAME)
		{
			killsTxt.text = currKills.ToString () + " / " + requiredKills;
			// The int cast drops the fractional seconds of timerGame before formatting.
			timerTxt.text = ScoreManager.Instance.GetTimeString ((int)timerGame);
			if (currMainTask >= requiredMainTask)
			{
				ShowPopUp (1);
			}
		}

    }

	/// <summary>
	/// Once kills reach the target, finishes the level two seconds later through lvlCmpltGor_wait,
	/// which also tells GUIManager to show the complete screen.
	/// </summary>
	public void LvlCmpltGor()
	{
		if(currKills >= requiredKills)
		{
			Invoke("lvlCmpltGor_wait",2f);
		}
	}
	public void lvlCmpltGor_wait()
	{
		MissionsManager.Instance.ticks [0].SetActive (true);
		MissionsManager.Instance.cross [0].SetActive (false);
		MissionsManager.Instance.LevelComplete();
		GUIManager.Instance.LevelComplete ();
		// This adds to score rather than replacing it: with indexChp 1, it adds 200 to whatever
		// score already holds.
		score += (100 * (MissionsManager.Instance.indexChp+1));
        AdsManager.Instance.ShowUnityAdmobHeyzap ();
    }
}
