/*
 * Keeps the coin balance, saved under "Totalcoins", and mirrors it into GUIManager's currency text
 * on load, on each change and on every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreManager : MonoBehaviour {

	private static ScoreManager instance;
	
	public int score=0;
	private string timeString;
	public int totalCoins = 200;

	public static ScoreManager Instance
	{
		get {return instance;}
	}
	
	void Awake(){
		instance = this;
	}
	
	void Start() {	
		totalCoins = PlayerPrefs.GetInt ("Totalcoins", totalCoins);
		// Balances of 50 or less are raised to 50 on load; the raised value is only saved once
		// addcoins runs.
		if (totalCoins <= 50) {
			totalCoins = 50;
		}
		GUIManager.Instance.totalCurrency.text =totalCoins.ToString();
	}
	public void UpdateKills() {
	}
	
	/// <summary>
	/// Formats seconds as mm:ss with zero padding; 125 gives 2 minutes and 5 seconds, hence
	/// "02:05".
	/// </summary>
	public string GetTimeString(int timeTkn) {
		int min = timeTkn/60;
		int sec = timeTkn%60;
		
		if ((sec < 10)&& (min <10)) {
			timeString = "0"+min.ToString()+":0"+sec.ToString();
		} else if ((sec > 9)&& (min <10)) {
			timeString = "0"+min.ToString()+":"+sec.ToString();
		} else if ((sec < 10)&& (min > 9)) {
			timeString = min.ToString()+":0"+sec.ToString();
		} else {
			timeString = min.ToString()+":"+sec.ToString();
		}
		return timeString;
	}
	

	public void UpdateScore() {
	}
	
	
	
	public void SaveScore() {
		// Uses the "coins" key, separate from the balance's "Totalcoins".
		PlayerPrefs.SetInt("coins", score);
	}


	public void addcoins(int coins)
	{
		// Negative amounts spend coins, as BuyAmmo does; the new total is saved right away.
		totalCoins += coins;
		PlayerPrefs.SetInt ("Totalcoins", totalCoins);
		GUIManager.Instance.totalCurrency.text =totalCoins.ToString();
		PlayerPrefs.Save();
	}

	void Update(){
		GUIManager.Instance.totalCurrency.text =totalCoins.ToString();
	}

}
