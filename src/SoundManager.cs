/*
 * Plays menu, effect and ambient sounds from fixed slots of s1 and applies the mute setting stored
 * under "sound" (1 on, 0 off). SoundON and SoundOFF store the setting and call SoundOnOff, which
 * mutes each source and sets the global AudioListener volume. Start applies the saved setting,
 * starts the menu sounds after one second and repeats the ambient chain every 30 seconds.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	private static SoundManager instance;
	public AudioSource[] s1;
	public AudioClip[] c1;
	public int musicState= 1;
	public int soundState = 1;
	public static SoundManager Instance
	{
		get	{ return instance; }
	}
	public GameObject soundOffButton;


	public void SoundON(){
		Debug.Log ("IN soundclick button");
		PlayerPrefs.SetInt ("sound", 1);
		soundOffButton.SetActive (true);
		SoundOnOff ();
	}
	public void SoundOFF(){
		PlayerPrefs.SetInt ("sound", 0);
		soundOffButton.SetActive (false);
		SoundOnOff ();
	}
	public void SoundOnOff()
	{
		// Reads the stored value back instead of taking an argument, so the caller must write
		// "sound" first.
		soundState = PlayerPrefs.GetInt ("sound",1);
		if (soundState == 1) {
			for (int i = 0; i < s1.Length; i++) {
				Instance.s1 [i].mute = false;
			}
			AudioListener.volume = 1.0f;
		}else{
			for (int i = 0; i < s1.Length; i++) {
				Instance.s1 [i].mute = true;
			}
			AudioListener.volume = 0.0f;
			if(soundOffButton){
				soundOffButton.SetActive (false);
			}
			
		}
	}
	public void onButtonClick()
	{
		if(s1[0]){
			s1[0].Play();
		}
	}
	public void onShoot()
	{
		if (s1[1]) {
			s1[1].Play();
		}
		
	}

	public void PlayRoar(){
		s1 [4].Play ();
	}
	public void PlayBite(){
		s1 [5].Play ();
	}


	// Use this for initialization
	void Awake () {
		instance = this;
	}
	void Start () {
		SoundOnOff ();
		Invoke ("PlayMenu", 1.0f);
		InvokeRepeating ("PlaySounds",3,30);
	}

	/// <summary>
	/// Each pass chains slots 9, 10, 11 and 12 with gaps of 4, 3 and 6 seconds, so the last one
	/// starts 13 seconds into the 30-second cycle.
	/// </summary>
	public void PlaySounds(){
		s1 [9].Play ();
		Invoke ("Play2",4f);
	}
	public void  Play2(){
		s1 [10].Play ();
		Invoke ("Play3",3f);
	}
	public void Play3(){
		s1 [11].Play ();
		Invoke ("Play4",6);
		
	}
	public void Play4(){
		s1 [12].Play ();
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPause_GameOver_LevelComplete(){
		for (int i = 0; i<s1.Length; i++) {
			s1[i].Pause();
		}
		
	}
	public void OnResume_GameStart_Restart(){
		for (int i = 0; i<s1.Length; i++) {
			s1[i].UnPause();
		}	
	}

	public void DragonFlightSound(){
		s1 [8].Play ();
	}

	public void PlayMenu()
	{
		// Roar, bite and flight are scheduled relative to this call at 10, 7.5 and 21 seconds;
		// slots 2 and 7 start together only when slot 2 is idle.
		Invoke ("PlayRoar", 10);
		Invoke ("PlayBite", 7.5f);
		Invoke ("DragonFlightSound", 21);
	if (!s1[2].isPlaying) {
			s1[2].Play();
			s1[7].Play();
		}
		
	}
}
