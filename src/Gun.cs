using UnityEngine;

/// <summary>
/// One weapon of the weapons screen, by its index there; shows that weapon's ammo stock on the HUD.
/// </summary>
public class Gun : MonoBehaviour {
	public float damage;
	public int weaponIndex;

	/// <summary>
	/// Rounds left in the clip, and whole clips in the stock as the weapons screen counts them.
	/// </summary>
	public void AmmoSet () {
		int total = WeaponManager.Instance.totalAmmoGuns [weaponIndex];
		int clipSize = WeaponManager.Instance.clipSizeGuns [weaponIndex];
		GUIManager.Instance.clipInGame.text = (total % clipSize).ToString ();
		GUIManager.Instance.magazinesInGame.text = (total / clipSize).ToString ();
	}
}
