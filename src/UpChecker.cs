/*
 * While running and unpaused, reports to GameManager each time the character rises more than 8
 * units above the camera.
 */
using UnityEngine;

public class UpChecker : MonoBehaviour {
	private bool visible = true;
	private float outOfScreenHeight = 8;

	private void Update () {
		if (GameManager.isPaused() || Character.Instance.mode != Character.Mode.Running) {
			return;
		}
		
		float y = (Character.Instance.myTransform.position.y - CameraRunning.Instance.myTransform.position.y);
		if (visible && y > outOfScreenHeight) {
			GameManager.CharacterOutOfScreen ();
			visible = false;
		}

		// Staying above 8 reports nothing more; dropping back to 8 or below rearms the report.
		visible = (y <= outOfScreenHeight);
	}
}
