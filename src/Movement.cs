using UnityEngine;

/// <summary>
/// On an animal's hit zone: once shot at, the animal runs along its forward every frame until
/// DeathCall stops it for good. A zone inside another zone hands the run to that one, so the animal
/// moves as one.
/// </summary>
public class Movement : MonoBehaviour {
	public float speed = 3f;
	bool running;
	bool dead;

	public void ActiveMove () {
		Movement outer = transform.parent ? transform.parent.GetComponent<Movement> () : null;
		if (outer) {
			outer.ActiveMove ();
		} else if (!dead) {
			running = true;
		}
	}

	public void DeathCall () {
		dead = true;
		running = false;
	}

	// Update is called once per frame
	void Update () {
		if (running) {
			transform.position += transform.forward * (speed * Time.deltaTime);
		}
	}
}
