/*
 * Destroys itself when the Player-tagged collider touches it and raises a shared static counter.
 */
using UnityEngine;

public class SpecialEnergy : MonoBehaviour {
	public static int specialCounter = 0;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			Destroy(this.gameObject);
			specialCounter++;
		}
	}
}
