using UnityEngine;

public class Countdown : MonoBehaviour {
	public float time;

	float currentTime;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down by frame time; the object turns itself off once time runs out.
		currentTime -= Time.deltaTime;

		if (currentTime <= 0) {
			gameObject.active = false;
		}
	}

	/// <summary>
	/// Restarts the full countdown each time the object is enabled, so it can be reused.
	/// </summary>
	void OnEnable () {
		currentTime = time;
	}
}
