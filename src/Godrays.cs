using UnityEngine;

public class Godrays : MonoBehaviour {
	public float finalPosition;
	private Transform myTransform;
	private Vector3 initPosition;
	private Camera hudCamera;
	private Vector3 direction;
	private float timePassed;
	private float timeToMoving;
	private bool moving = true;

	void Start () {
		myTransform = transform;
		initPosition = myTransform.position;
		// Requires the parent to carry a Camera; the step size scales with its pixel width.
		hudCamera = transform.parent.camera;
		direction = Vector3.right * (hudCamera.pixelWidth/30);
	}
	
	void Update () {
		if (Character.Instance.mode == Character.Mode.Dead)
			return;

		//wait some time to appear
		if (!moving) {
			timePassed += Time.deltaTime;
			if (timePassed > timeToMoving) {
				moving = true;
				timePassed = 0;
			}else {
				return;
			}
		}
		//ends appear
		myTransform.Translate(direction * Running.Instance.Speed.x * Time.deltaTime);
		timePassed += Time.deltaTime;
		//prevent to do every frame
		if (timePassed > 5) {
			//if is out of camera, return to initial position and sleep for a while
			if (hudCamera.WorldToScreenPoint(myTransform.position).x < 0) {
				myTransform.position = initPosition;
				moving = false;
				timePassed = 0;
				// The integer overload returns 1 to 14 whole seconds of rest.
				timeToMoving = Random.Range(1, 15);
			}
		}
	}
}
