using UnityEngine;

/// <summary>
/// Per map scene: enables the chosen level's objects and runs the countdown.
/// </summary>
public class SetMap : MonoBehaviour {
	public GameObject[] levels;

	// Use this for initialization
	void Start () {
		// -1 stops the countdown until SetMapObjs runs, two seconds later.
		LevelManager.Instance.timerGame = -1;
		Invoke ("SetMapObjs", 2);
	}
	void SetMapObjs()
	{
		for (int i = 0; i < levels.Length; i ++) {
			levels[i].SetActive(false);
		}
		// levelNum is one-based, so level 1 enables levels[0].
		levels[MissionsManager.Instance.levelNum -1].SetActive(true);

		LevelManager.Instance.timerGame = MissionsManager.Instance.gameTime;
	}

	void Update(){
		// Counts down only in gameplay while above zero, so the map left behind the result and
		// mission screens can't fail the level, and sets LEVELFAILED once it drops below zero.
		if (GameManager.Instance.mainstate == GameManager.MainStates.GAME && LevelManager.Instance.timerGame != -1 && LevelManager.Instance.timerGame > 0) {
			LevelManager.Instance.timerGame -= Time.deltaTime;
			if (LevelManager.Instance.timerGame < 0) {
				GameManager.Instance.mainstate = GameManager.MainStates.LEVELFAILED;
			}
		}
	}
}
