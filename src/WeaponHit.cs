/*
 * Raises OnHit once for each enemy while its collider stays in the weapon's trigger; entering is
 * handled as staying, and leaving forgets the enemy so it can be hit again.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponHit : MonoBehaviour {
	public delegate void CollisionEnemy (Enemy enemy);
	private List<Enemy> enemiesCollided;
	public event CollisionEnemy OnHit;

	// Use this for initialization
	void Start () {
		enemiesCollided = new List<Enemy> ();
	}
	
	void OnTriggerEnter (Collider collider) {
		OnTriggerStay (collider);
	}

	void OnTriggerStay (Collider collider) {
		Enemy enemy = collider.GetComponent<Enemy> ();

		// The list keeps OnTriggerStay, which runs every physics step, from reporting the same
		// enemy twice.
		if (enemy == null || enemiesCollided.Contains (enemy)) {
			return;
		}
				
		enemiesCollided.Add (enemy);
		OnHit.Invoke (enemy);
	}

	void OnTriggerExit (Collider collider) {
		Enemy enemy = collider.GetComponent<Enemy> ();

		if (enemy == null || enemiesCollided.Contains (enemy) == false) {
			return;
		}

		enemiesCollided.Remove (enemy);
	}
}
