/*
 * Drives the camera during Flying mode. Each frame it applies a fixed rotation, eases x toward the
 * character plus horizontalOffset, pins y to cameraHeight and z to -distance, and speeds up the
 * scrolling of both backgrounds. InitLerp restarts the x easing slowly and then ramps it up, and
 * Start registers the static Instance.
 */
using UnityEngine;
using System.Collections;

public class CameraFlying : MonoBehaviour {
	private float finalLerpSpeed = 20;
	private float lerpSpeed = 3;

	public float distance;
	public float backgroundAcceleration;
	public Background frontBackground;
	public Background backBackground;

	public Vector3 cameraRotation;

	public float horizontalOffset = 5; 

	public static CameraFlying Instance { get; set; }
	public Character.Mode mode { get; set; }
	public float cameraHeight { get; set; }
	public Transform myTransform { get; set; }

	// Use this for initialization
	void Start () {
		Instance = this;
		myTransform = transform;
		mode = Character.Mode.Flying;
	}
	
	// Update is called once per frame
	void Update () {
		// Several camera scripts share the scene, and this one acts only while the character's
		// mode matches its own.
		if(Character.Instance.mode != mode)
			return;

		myTransform.rotation = Quaternion.Euler (cameraRotation);

		UpdatePosition();
		UpdateBackgroundSpeed();
	}

	void UpdateBackgroundSpeed () {
		frontBackground.firstPlaneMovementSpeed += Time.deltaTime * backgroundAcceleration;
		backBackground.firstPlaneMovementSpeed += Time.deltaTime * backgroundAcceleration;	
	}

	private void UpdatePosition() {
		Vector3 position = myTransform.position;

		position.x = Mathf.Lerp( position.x, Character.Instance.myTransform.position.x + horizontalOffset, Time.deltaTime * lerpSpeed );
		position.y = cameraHeight;
		position.z = -distance;

		myTransform.position = position;
	}

	public void InitLerp () {
		lerpSpeed = 3;
		StartCoroutine(AccLerp());
	}

	/// <summary>
	/// Raises lerpSpeed by 5 per second until it reaches finalLerpSpeed, so going from 3 to 20
	/// takes about 3.4 seconds.
	/// </summary>
	IEnumerator AccLerp () {
		while (lerpSpeed < finalLerpSpeed) {
			lerpSpeed += Time.deltaTime * 5;
			yield return null;
		}
	}

}
