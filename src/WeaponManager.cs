/*
 * Runs the weapon screen: browsing guns, showing price locks and stats, buying ammo and equipping.
 * Ammo per gun is saved under "totalAmmoGun" plus its index, and the chosen gun under "weapon" and
 * "CurrentGun". SetWeapon redraws the screen for indexWeapon and first calls CheckWeapons, which
 * rewrites "weapon" from the saved chapter and level progress. BuyAmmo spends coins through
 * ScoreManager and redraws; EquipGun starts gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour {
	private static WeaponManager instance;
	public int indexWeapon;

	public static WeaponManager Instance {
		get { return instance; }
	}

	public GameObject[] weaponObjs;

	public GameObject weaponLockObj;
	public GameObject nextBtnObj;
	public GameObject prevBtnObj;
	public GameObject EquipBtnObj;
	public Text LockedText;

	public Text clipsWeaponScreenText;
	public Text magazinesWeaponScreenText;
	public Text ammoPackPriceWeaponScreenText;

	public int[] totalAmmoGuns;
	public int[] clipSizeGuns;
	public int[] clipPriceGuns;
	public GameObject notEnoughCurrency;

	public Image[] weaponsAttributes;

	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		indexWeapon = PlayerPrefs.GetInt("weapon",0);
		for (int i = 0; i < totalAmmoGuns.Length; i++) {
			// Saved counts replace the inspector values, which serve as defaults for guns never
			// saved.
			totalAmmoGuns[i] = PlayerPrefs.GetInt("totalAmmoGun"+i,totalAmmoGuns[i]);
		}
		SetWeapon ();
		notEnoughCurrency.SetActive (false);
		CheckWeapons (0);
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void CheckWeapons(int flag)
	{
		// Picks the gun from saved progress: more than 3 open levels gives the later gun of the
		// chapter's pair, so chapter 1 gives 3 instead of 2, and chapter 2 gives 4 either way;
		// other chapters leave "weapon" unchanged.
		int chp = PlayerPrefs.GetInt("chapter",0);

		if (PlayerPrefs.GetInt("locks",1) > 3) {
			

			if(chp == 0){

				PlayerPrefs.SetInt("weapon",1);
			}else if(chp == 1){

				PlayerPrefs.SetInt("weapon",3);
			}else if(chp == 2){

				PlayerPrefs.SetInt("weapon",4);
			}

		}else{

			if(chp == 0){
				
				PlayerPrefs.SetInt("weapon",0);
			}else if(chp == 1){
				
				PlayerPrefs.SetInt("weapon",2);
			}else if(chp == 2){
				
				PlayerPrefs.SetInt("weapon",4);
			}

		}


	// Only flag 0 moves indexWeapon, so SetWeapon, which passes 1, doesn't pull the browsed gun
	// back.
	if (flag == 0) {
			indexWeapon = PlayerPrefs.GetInt("weapon",0);	
		}
	}

	public void BuyAmmo(){

		// Example: a price of 100, clip size 10 and a balance of 250 add 10 rounds and leave 150
		// coins; addcoins saves the balance.
		if (ScoreManager.Instance.totalCoins >= clipPriceGuns [indexWeapon]) {
			totalAmmoGuns [indexWeapon] += clipSizeGuns [indexWeapon];
			SaveAmmoGuns (indexWeapon);
			ScoreManager.Instance.addcoins (-clipPriceGuns [indexWeapon]);
			if(GameManager.Instance.mainstate == GameManager.MainStates.GAME){
				GunHanddle.instance.CurrentGun.AmmoSet();
			}

		} else {
			ShowNotEnoghtCurrency (3);
		}
		SetWeapon();
	}

	public void ShowNotEnoghtCurrency(int timer){
		notEnoughCurrency.SetActive (true);
		Invoke ("NotEnoghtFalse",timer);
	}
	void NotEnoghtFalse()
	{
		notEnoughCurrency.SetActive (false);
	}

	public void SaveAmmoGuns(int num)
	{
		PlayerPrefs.SetInt ("totalAmmoGun"+num, totalAmmoGuns [num]);
	}
	public void SetWeapon()
	{
		CheckWeapons (1);

		// Only one edge button is hidden per call; NextWeapon and PrevWeapon turn the other back
		// on first.
		if (indexWeapon == weaponObjs.Length -1) {
			nextBtnObj.SetActive(false);
		}else if (indexWeapon == 0) {
			prevBtnObj.SetActive(false);
		}

		if(indexWeapon == 0){
			weaponLockObj.SetActive(false);
			EquipBtnObj.SetActive(true);
		}
		
		if(indexWeapon == 1){
			SetTextLocked();
			// The lock reflects only the current balance against the listed price; no coins are
			// taken here.
			if(ScoreManager.Instance.totalCoins < 5000){
				weaponLockObj.SetActive(true);
				EquipBtnObj.SetActive(false);
			}else{
				weaponLockObj.SetActive(false);
				EquipBtnObj.SetActive(true);
			}
		}
		
		if(indexWeapon == 2){
			SetTextLocked();
			if(ScoreManager.Instance.totalCoins < 7000){
				weaponLockObj.SetActive(true);
				EquipBtnObj.SetActive(false);
			}else{
				weaponLockObj.SetActive(false);
				EquipBtnObj.SetActive(true);
			}
		}
		
		if(indexWeapon == 3){

			SetTextLocked();
			if(ScoreManager.Instance.totalCoins < 9000){
				weaponLockObj.SetActive(true);
				EquipBtnObj.SetActive(false);
				}else{
				weaponLockObj.SetActive(false);
				EquipBtnObj.SetActive(true);
			}
		}
		
		if(indexWeapon == 4){
			SetTextLocked();
			if(ScoreManager.Instance.totalCoins < 15000){
				weaponLockObj.SetActive(true);
				EquipBtnObj.SetActive(false);
			}else{
				weaponLockObj.SetActive(false);
				EquipBtnObj.SetActive(true);
			}
		}
		
		for(int i =0; i< weaponObjs.Length; i++)
		{
			weaponObjs[i].SetActive(false);
		}
		weaponObjs [indexWeapon].SetActive (true);
		

		// The first bar is clip size out of 10; the others grow with the index, so index 2 gives
		// 3/6 = 0.5, then 3/7, 3/9 and 3/8.
		weaponsAttributes[0].fillAmount = clipSizeGuns[indexWeapon] / 10.0f;
		weaponsAttributes[1].fillAmount = (indexWeapon+1) / 6.0f;
		weaponsAttributes[2].fillAmount = (indexWeapon+1) /7.0f;
		weaponsAttributes[3].fillAmount = (indexWeapon+1) / 9.0f;
		weaponsAttributes[4].fillAmount = (indexWeapon+1) /8.0f;

		clipsWeaponScreenText.text = (clipSizeGuns [indexWeapon]).ToString ();
		// Integer division drops a partial clip: 45 rounds with a clip of 10 show 4; clip sizes
		// must not be 0.
		magazinesWeaponScreenText.text = (totalAmmoGuns [indexWeapon] / clipSizeGuns [indexWeapon]).ToString();
		ammoPackPriceWeaponScreenText.text = " "+clipPriceGuns[indexWeapon].ToString ();
	}
	
	public void  NextWeapon()
	{
		if (indexWeapon < weaponObjs.Length - 1) {
			indexWeapon ++;
		}else{
			nextBtnObj.SetActive(false);
		}
		prevBtnObj.SetActive(true);
		SetWeapon ();
	}
	
	public void  PrevWeapon()
	{
		if (indexWeapon > 0) {
			indexWeapon --;
		}else{
			prevBtnObj.SetActive(false);
		}
		nextBtnObj.SetActive(true);
		SetWeapon ();
	}

	public void EquipGun()
	{
		SoundManager.Instance.onButtonClick ();

		PlayerPrefs.SetInt ("CurrentGun", indexWeapon);
		GUIManager.Instance.ActiveLoading (0.4f);
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		// Loads "Map1" whichever chapter is chosen.
		Application.LoadLevel("Map1");
	}

	void LevelLoad()
	{

		// The scene name is one-based, so chapter index 1 loads "Map2".
		Application.LoadLevel("Map"+(MissionsManager.Instance.indexChp+1).ToString());
	}

	public void SetTextLocked()
	{
		// These prices match the balance thresholds in SetWeapon.
		if (indexWeapon == 1) {
			LockedText.text = "Price:5000";
		}else if (indexWeapon == 2) {
			LockedText.text = "Price:7000";
		}else if (indexWeapon == 3) {
			LockedText.text = "Price:9000";
		} else if (indexWeapon == 4) {
			LockedText.text = "Price:15000";
		}
	}
}
