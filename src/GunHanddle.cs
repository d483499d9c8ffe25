using UnityEngine;

/// <summary>
/// The player's gun in the map: holds one gun per weapon of the weapons screen, fires the one saved
/// under "CurrentGun" along the player's forward, and toggles the scope.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public static GunHanddle instance;
	public Gun[] guns;
	public Gun CurrentGun;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		CurrentGun = guns [PlayerPrefs.GetInt ("CurrentGun", 0)];
		CurrentGun.AmmoSet ();
	}

	/// <summary>
	/// Spends one round of the gun's stock; a Target in the line of fire takes a head hit (inner
	/// zones ignore the number). With no round left only the ammo message shows, for two seconds.
	/// </summary>
	public void Shoot () {
		int weapon = CurrentGun.weaponIndex;
		if (WeaponManager.Instance.totalAmmoGuns [weapon] <= 0) {
			GUIManager.Instance.AmmoFail.SetActive (true);
			GUIManager.Instance.Invoke ("MsgDeactive", 2f);
			return;
		}
		WeaponManager.Instance.totalAmmoGuns [weapon] --;
		WeaponManager.Instance.SaveAmmoGuns (weapon);
		CurrentGun.AmmoSet ();
		SoundManager.Instance.onShoot ();

		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit)) {
			Target target = hit.collider.GetComponent<Target> ();
			if (target) {
				target.Hit (1);
				LevelManager.Instance.LvlCmpltGor ();
			}
		}
	}

	public void Zoom () {
		GUIManager.Instance.zoomImageObj.SetActive (!GUIManager.Instance.zoomImageObj.activeSelf);
	}
}
