/*
 * Applies a gun hit to a creature part and counts the result in LevelManager. An inner part passes
 * doubled damage to the Target on its parent, or marks that parent as a hostage hit; an outer part
 * takes doubled damage itself when num is 1 and, once dead, counts a main task, kill and headshot
 * as flagged, then destroys parentObj after half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Target : MonoBehaviour {
	
	public bool isMainTarget;
	public bool isHeadHit;
	public bool isBodyHit;
	
	public GameObject parentObj;
	
	public float health = 0f;

	public bool isHostage;
	public bool isInner;
	public bool hostageHit;
	public bool onBronto;
	void Start()
	{
		hostageHit = false;
	}

	public void Hit(int num)
	{
		// Once hostageHit is set, further hits on this Target are ignored.
		if (!hostageHit) {
			Target 	parent = 	transform.parent.gameObject.GetComponent<Target>();

			if(isInner){
				if(isHostage){
					parent.hostageHit = true;
					LevelManager.Instance.ShowPopUp(3);

				}else{
					if(onBronto){
						gameObject.transform.parent.parent.GetComponent<BrontoScript>().ActiveMove();
					}else{
						gameObject.GetComponent<Movement>().ActiveMove();
					}
					if(parent.health >0)
					{
						// Example: parent health 100 and gun damage 20 lose 40 per hit, so the
						// third hit reaches -20 and the parent is hit with num 0, which only runs
						// its counting step.
						parent.health -= (GunHanddle.instance.CurrentGun.damage * 2);
					}
					if(parent.health <= 0f)
					{
						parent.isBodyHit = true;
						parent.Hit(0);
					}
				}
			}else{

				if(onBronto){
					gameObject.transform.parent.GetComponent<BrontoScript>().ActiveMove();
				}else{
					gameObject.GetComponent<Movement>().ActiveMove();
				}

			if (num == 1) {
				if(health >0)
				{
					health -= (GunHanddle.instance.CurrentGun.damage *2);
				}
				if(health <= 0f)
				{
						isHeadHit = true;
						isBodyHit = true;

						LevelManager.Instance.ShowPopUp(2);

						if(onBronto){
							gameObject.transform.parent.GetComponent<BrontoScript>().DeathCall();
						}else{
							gameObject.GetComponent<Movement>().DeathCall();
						}
				}
			}

			// With health left at its default of 0, any hit reaches this counting step.
			if(health <= 0f)
			{	
				if(isMainTarget){
					LevelManager.Instance.currMainTask ++;
				}
				if(isBodyHit){
					LevelManager.Instance.currKills ++;
				}
				if(isHeadHit){
					LevelManager.Instance.currheadShots ++;
				}

				Destroy(parentObj,0.5f);
			}
		}
	}
}
	void Update()
	{
		if (isBodyHit) {
			Debug.Log("is Hitted");
		}
	}
}
