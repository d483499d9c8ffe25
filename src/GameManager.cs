/*
 * Holds the shared MainStates value that the other managers read each frame to pick screens. Start
 * chooses GAME when the loaded scene is "myScene" and MENU otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
	private static GameManager instance;
	public static GameManager Instance{ get {return instance; }	} 
	public enum MainStates{MENU, WEAPONS, GAME, LEVELFAILED, LEVELCOMPLETE, PAUSE, HOWTOPLAY, OPTIONS, RECORD, MISSION, QUIT}

	public MainStates mainstate;

    public bool isDeleteAll;
	void Awake ()
	{
		instance = this;

		// Runs in Awake, so every preference is wiped before any Start reads one.
		if (isDeleteAll) {
			

			PlayerPrefs.DeleteAll ();
		}
	}
	// Use this for initialization
	void Start ()
	{
		if (Application.loadedLevelName == "myScene") {
			Debug.Log ("inapp");
			mainstate = MainStates.GAME;
		} else {

			mainstate = MainStates.MENU;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
