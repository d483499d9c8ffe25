/*
 * Drives the chapter and level selection menu and the progress saved in PlayerPrefs under
 * "chapter" (highest unlocked chapter index) and "locks" (how many level buttons are open in that
 * chapter). Start loads both, then SetChapter shows the browsed chapter and runs CheckLocks on a
 * short timer to set each level button's locked and done overlays. Picking a level through
 * ChapterButtons stores levelNum and fills in the task texts, LevelManager goals and gameTime;
 * StartTask then moves the game to the weapons state. LevelComplete advances the saved progress,
 * and Update shows the result panel with the task texts while the level is failed or complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the latest instance; other scripts reach the menu through Instance.
	/// </summary>
	private static MissionsManager instance;
	/// <summary>
	/// Zero-based index of the chapter being browsed; it can run ahead of the saved "chapter"
	/// value, and then that chapter is shown as locked.
	/// </summary>
	public int indexChp;
	/// <summary>
	/// Number of open levels in the highest unlocked chapter, starting at 1; buttons with an index
	/// below it are unlocked.
	/// </summary>
	public int indexLockBtn;
	/// <summary>
	/// Time limit in seconds for the chosen level, set by SetMainSecText; Update treats a value
	/// below zero as failure.
	/// </summary>
	public float gameTime;

	public static MissionsManager Instance {
		get { return instance; }
	}
	public GameObject[] chaptersObjs;
	public GameObject startTaskObj;
	public GameObject nextBtnObj;
	public GameObject prevBtnObj;
	public GameObject chpLockedObj;
	public Text ChapterLockedText;
	public GameObject[] btnLockedObjs;
	public GameObject[] btnDoneObjs;
	public Text mainTaskText;
	public Text secTaskText;
	public Text sec2TaskText;
	public GameObject missionCompleteFailedTaskPanel;
	public Text mainTaskTextMissionFailed_Complete;
	public Text secTaskTextMissionFailed_Complete;
	public Text sec2TaskTextMissionFailed_Complete;
	
	public GameObject[] ticks;
	public GameObject[] cross;

	/// <summary>
	/// One-based number of the chosen level, set by ChapterButtons and compared with indexLockBtn
	/// in LevelComplete.
	/// </summary>
	public int levelNum;
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		indexChp = PlayerPrefs.GetInt ("chapter", 0);
		// Clamps the index so a saved chapter beyond the array can't index past chaptersObjs.
		if (indexChp >= chaptersObjs.Length) {
			indexChp = chaptersObjs.Length -1;
		}
		indexLockBtn = PlayerPrefs.GetInt ("locks",1);
		startTaskObj.SetActive (false);
		SetChapter ();
	}

	void Update(){
		// While the level is failed or complete this runs on every frame, so the panel texts are
		// recopied and LevelManager.Check is called each frame, not once.
		if (GameManager.Instance.mainstate == GameManager.MainStates.LEVELFAILED || GameManager.Instance.mainstate == GameManager.MainStates.LEVELCOMPLETE) {
			missionCompleteFailedTaskPanel.SetActive (true);
			mainTaskTextMissionFailed_Complete.text = mainTaskText.text;
			secTaskTextMissionFailed_Complete.text = secTaskText.text;
			sec2TaskTextMissionFailed_Complete.text = sec2TaskText.text;
			LevelManager.Instance.Check ();
		} else {
			missionCompleteFailedTaskPanel.SetActive (false);
		}

		if (gameTime < 0) {
			GameManager.Instance.mainstate = GameManager.MainStates.LEVELFAILED;
		}
	}
	public void LevelComplete()
	{
		// Progress only moves when the finished level is the newest open one (or later) in a
		// chapter at or beyond the saved one; replaying an older level changes nothing. GetInt
		// without a default yields 0 when the key is missing.
		if (levelNum >= indexLockBtn && indexChp >= PlayerPrefs.GetInt("chapter") ) {
			
			indexLockBtn ++;
			// Example: after level 11 of chapter 0, indexLockBtn becomes 12, so it wraps to 1 and
			// chapter 1 opens; on the last chapter it is set to 6 instead and the chapter stays.
			if (indexLockBtn > 11) {
				indexLockBtn = 1;

				if (indexChp < chaptersObjs.Length -1) {
					indexChp ++;
				
				}else{
					indexLockBtn = 6;
				}

				// Writes the chapter only when it has grown past the stored one.
				if (indexChp > PlayerPrefs.GetInt("chapter") && indexChp < chaptersObjs.Length) {
					PlayerPrefs.SetInt ("chapter", indexChp);
				}
			}
			// Saved on every qualifying completion, whether or not the count wrapped.
			PlayerPrefs.SetInt ("locks",indexLockBtn);
		}
	}
	public void StartTask()
	{
		// Hides the level prompt and hands over to the weapons screen; the LevelManager reset runs
		// after the state change.
		startTaskObj.SetActive (false);
		GameManager.Instance.mainstate = GameManager.MainStates.WEAPONS;
		LevelManager.Instance.Reset ();
	}

	void CheckLocks()
	{
		// Three cases compare the browsed chapter with the saved one: a later chapter hides every
		// overlay, the saved chapter splits its buttons by indexLockBtn, and an earlier chapter
		// shows all levels open and done.
		if (indexChp > PlayerPrefs.GetInt ("chapter", 0)) {
			for (int i = 0; i < btnLockedObjs.Length; i ++) {
				btnLockedObjs[i].SetActive(false);
				btnDoneObjs[i].SetActive(false);
			}
		}else if (indexChp == PlayerPrefs.GetInt ("chapter", 0)) {

			for (int i = 0; i < btnLockedObjs.Length; i ++) {

				// Example: indexLockBtn 3 opens buttons 0 to 2 and locks 3 onward; the done mark
				// then stays on every button but 2, the newest open level.
				if(indexLockBtn >i){
					btnLockedObjs[i].SetActive(false);

				}else{
					btnLockedObjs[i].SetActive(true);
				}
				btnDoneObjs[i].SetActive(true);
			}
			// Needs btnDoneObjs to hold at least indexLockBtn entries, with indexLockBtn at 1 or
			// more.
			btnDoneObjs[indexLockBtn -1].SetActive(false);
		}else{
			for (int i = 0; i < btnLockedObjs.Length; i ++) {
				btnLockedObjs[i].SetActive(false);
				btnDoneObjs[i].SetActive(true);
			}
		}
	}


	public void SetChapter()
	{

		// Clamped again because NextChp, PrevChp and Start all lead here.
		if(indexChp >= chaptersObjs.Length){
			indexChp = chaptersObjs.Length - 1;
		}
		for (int i = 0; i < btnLockedObjs.Length; i ++) {
			btnLockedObjs[i].SetActive(false);
			btnDoneObjs[i].SetActive(false);
		}
		// Only one edge button is hidden per call; NextChp and PrevChp turn the other back on
		// before calling this.
		if (indexChp == chaptersObjs.Length - 1) {
			nextBtnObj.SetActive(false);
		}else if (indexChp == 0) {
			prevBtnObj.SetActive(false);
		}
		for (int i = 0; i < chaptersObjs.Length; i ++) {
			chaptersObjs[i].SetActive(false);
		}

		if (indexChp > PlayerPrefs.GetInt ("chapter", 0)) {
			chpLockedObj.SetActive(true);
			// indexChp is zero-based but the text is one-based, so browsing index 2 reads
			// "Complete Chapter 2 to Unlock Chapter 3".
			ChapterLockedText.text = "Complete Chapter "+indexChp.ToString() +" to Unlock Chapter "+(indexChp+1).ToString();
			chaptersObjs[indexChp].SetActive(false);
		}else{

			chaptersObjs[indexChp].SetActive(true);
			chpLockedObj.SetActive(false);
			ChapterLockedText.text = string.Empty;
		}

		// CheckLocks runs on a 0.01-second timer rather than inline, so it acts after this method
		// has returned and the overlays above were cleared.
		Invoke ("CheckLocks",0.01f);
		startTaskObj.SetActive (false);
	}

	public void  NextChp()
	{
		// At the last chapter the index stays put and only the next button is hidden.
		if (indexChp < chaptersObjs.Length - 1) {
			indexChp ++;
		}else{
			nextBtnObj.SetActive(false);
		}
		prevBtnObj.SetActive(true);
		SetChapter ();
	}

	public void  PrevChp()
	{
		if (indexChp > 0) {
			indexChp --;
		}else{
			prevBtnObj.SetActive(false);
		}
		nextBtnObj.SetActive(true);
		SetChapter ();
	}

	public void ChapterButtons(int num)
	{
		SoundManager.Instance.onButtonClick ();
		// levelNum is read later by LevelComplete and by the map to pick its level object.
		levelNum = num;
		SetMainSecText (num);
		startTaskObj.SetActive (true);
	}
	/// <summary>
	/// Sets the texts, LevelManager goals and gameTime from the browsed chapter and the one-based
	/// level number. A pair with no case keeps whatever the previous choice set, except that
	/// chapter 0 always clears the secondary text and copies requiredKills into requiredMainTask.
	/// </summary>
	void SetMainSecText(int num)
	{
		if (indexChp == 0){
			if (num == 1) {
				mainTaskText.text = "Find 1 Gorilla and kill it!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 1;
				gameTime = 60;
			}else if (num == 2) {
				mainTaskText.text = "Find 2 Gorillas and kill them!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 2;
				gameTime = 120;
			}else if (num == 3) {
				mainTaskText.text = "Find 3 Gorillas and kill them!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 3;
				gameTime = 180;
			}else if (num == 4) {
				mainTaskText.text = "Find 3 Gorillas and kill them!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 3;
				gameTime = 180;
			}else if (num == 5) {
				mainTaskText.text = "Find 5 Gorillas and kill them!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 5;
				gameTime = 180;
			}else if (num == 6) {
				mainTaskText.text = "Find 6 Gorillas and kill them!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 6;
				gameTime = 120;
			}else if (num == 7) {
				mainTaskText.text = "Find 7 Gorillas and kill it!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 7;
				gameTime = 140;
			}else if (num == 8) {
				mainTaskText.text = "Find 8 Gorillas and kill them!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 8;
				gameTime = 160;
			}else if (num == 9) {
				mainTaskText.text = "Find 9 Gorillas and kill it!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 9;
				gameTime = 180;
			}else if (num == 10) {
				mainTaskText.text = "Find 10 Gorillas and kill them!";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredKills = 10;
				gameTime = 250;
			}
			// This chapter has no secondary task, and its main task is the kill goal.
			secTaskText.text = string.Empty;
			LevelManager.Instance.requiredMainTask = LevelManager.Instance.requiredKills;
		}

		// Here the main task is a smaller kill count and requiredKills is the full count for the
		// secondary task; level 4, for example, needs 6 kills for the main task and 8 in all
		// within 45 seconds.
		if (indexChp == 1){
			if (num == 1) {
				mainTaskText.text = "Hunt 2 Dinosaurs";
				secTaskText.text = "Hunt All 3 Dinosaurs";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredMainTask = 2;
				LevelManager.Instance.requiredKills = 3;
				gameTime = 30;
			}else if (num == 2) {
				mainTaskText.text = "Hunt 3 Dinosaurs";
				secTaskText.text = "Hunt All 5 Dinosaurs";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredMainTask = 3;
				LevelManager.Instance.requiredKills = 5;
				gameTime = 30;
			}else if (num == 3) {
				mainTaskText.text = "Hunt 4 Dinosaurs";
				secTaskText.text = "Hunt All 5 Dinosaurs";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredMainTask = 4;
				LevelManager.Instance.requiredKills = 5;
				gameTime = 40;
			}else if (num == 4) {
				mainTaskText.text = "Hunt 6 Dinosaurs";
				secTaskText.text = "Hunt All 8 Dinosaurs";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredMainTask = 6;
				LevelManager.Instance.requiredKills = 8;
				gameTime = 45;
			}else if (num == 5) {
				mainTaskText.text = "Hunt 7 Dinosaurs";
				secTaskText.text = "Hunt All 9 Dinosaurs";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredMainTask = 7;
				LevelManager.Instance.requiredKills = 9;
				gameTime = 80;
			}else if (num == 6) {
				mainTaskText.text = "Hunt 9 Dinosaurs";
				secTaskText.text = "Hunt All 12 Dinosaurs";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredMainTask = 9;
				LevelManager.Instance.requiredKills = 12;
				gameTime = 100;
			}
		}
		// Only this chapter sets requiredheadShots.
		if (indexChp == 2){
			if (num == 1) {
				mainTaskText.text = "Hunt 3 Dinosaurs";
				secTaskText.text = "Hunt All 4 Dinosaurs";
				sec2TaskText.text = string.Empty;
				LevelManager.Instance.requiredMainTask = 3;
				LevelManager.Instance.requiredKills = 4;
				LevelManager.Instance.requiredheadShots = 0;
				gameTime = 35;
			}else if (num == 2) {
				mainTaskText.text = "Hunt 5 Dinosaurs";
				secTaskText.text = "Shoot All 7 Targets";
				sec2TaskText.text = " ";
				LevelManager.Instance.requiredMainTask = 5;
				LevelManager.Instance.requiredKills = 7;
				LevelManager.Instance.requiredheadShots = 0;
				gameTime = 45;
			}else if (num == 3) {
				mainTaskText.text = "Hunt 8 Dinosaurs";
				secTaskText.text = "Hunt All 9 Dinosaurs";
				sec2TaskText.text = " ";
				LevelManager.Instance.requiredMainTask = 8;
				LevelManager.Instance.requiredKills = 9;
				LevelManager.Instance.requiredheadShots = 0;
				gameTime = 55;
			}else if (num == 4) {
				mainTaskText.text = "Hunt 10 Dinosaurs";
				secTaskText.text = "Hunt All 12 Dinosaurs";
				sec2TaskText.text = " ";
				LevelManager.Instance.requiredMainTask = 10;
				LevelManager.Instance.requiredKills = 12;
				LevelManager.Instance.requiredheadShots = 0;
				gameTime = 60;
			}else if (num == 5) {
				mainTaskText.text = "Hunt All 12 Dinosaurs";
				secTaskText.text = "Hunt All 15 Dinosaurs";
				sec2TaskText.text = "Take 4 HeadShots ";
				LevelManager.Instance.requiredMainTask = 12;
				LevelManager.Instance.requiredKills = 15;
				LevelManager.Instance.requiredheadShots = 0;
				gameTime = 80;
			}else if (num == 6) {
				mainTaskText.text = "Hunt All 15 Dinosaurs";
				secTaskText.text = "Hunt All 15 Dinosaurs";
				sec2TaskText.text = "Take 7 HeadShots ";
				LevelManager.Instance.requiredMainTask = 15;
				LevelManager.Instance.requiredKills = 15;
				LevelManager.Instance.requiredheadShots = 0;
				gameTime = 100;
			}
		}
	}
}
