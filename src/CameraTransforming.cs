/*
 * Runs the camera sequence during Transforming mode. Begin resets the clocks, sets fog by target
 * mode, shows the camera and backdrop, and starts a four-state machine in Update. After
 * timeToFixOnScreen the camera hides and a mask fades in; near its peak Transforming.ChangeMesh is
 * called, the mask fades out and the camera returns. After finalTime, End hides everything and
 * hands back to Transforming, while the camera drifts in a direction set by target mode and the
 * backdrop texture scrolls.
 */
using UnityEngine;

public class CameraTransforming : MonoBehaviour {

	public GameObject backTransforming;
	public GameObject maskTransforming;
	public Camera cameraTransforming;

	public Vector2 backTextOffset;
	public Vector3 toFlyingDirection;
	public Vector3 toRunningDirection;
	public float cameraSpeed;

	public float timeToFixOnScreen;
	public float maskAlphaSpeed;
	public float finalTime;

	private float initTime;
	private float initFinalTime;

	private float lifeTime;

	public ForestParticles particles;

	public static CameraTransforming Instance { get; set; }
	public Character.Mode mode { get; set; }
	public Transform myTransform { get; set; }

	private TransformState currentState;

	// Use this for initialization
	void Start () {
		Instance = this;
		myTransform = transform;
		mode = Character.Mode.Transforming;

		// Speeds are multiplied and durations divided by the same factor, so a SpeedFactor of 2
		// halves every phase and doubles all motion.
		backTextOffset *= Transforming.SpeedFactor;
		cameraSpeed *= Transforming.SpeedFactor;
		maskAlphaSpeed *= Transforming.SpeedFactor;
		timeToFixOnScreen /= Transforming.SpeedFactor;
		finalTime /= Transforming.SpeedFactor;
	}
	
	// Update is called once per frame
	void Update () {
		if (Character.Instance.mode != mode)
			return;

		lifeTime += Time.deltaTime;
		BackTextOffset();
		Translate();
		switch (currentState) {
			case TransformState.Starting:
			if (lifeTime > timeToFixOnScreen) {
				cameraTransforming.gameObject.active = false;
				maskTransforming.gameObject.active = true;
				currentState = TransformState.MaskFadeIn;
			}
			break;

			case TransformState.MaskFadeIn:
				MaskFadeIn();
				// MaskFadeIn lerps alpha toward 0.5, which it nears but never reaches, so the
				// threshold sits just below it at 0.45.
				if (maskTransforming.renderer.material.GetColor("_TintColor").a >= 0.45f) {
					Transforming.Instance.ChangeMesh();
					currentState = TransformState.MaskFadeOut;
				}
			break;

			case TransformState.MaskFadeOut:
				MaskFadeOut();
				// The fade-out lerps toward 0 in the same way, so it ends at 0.1 instead of
				// waiting for zero.
				if (maskTransforming.renderer.material.GetColor("_TintColor").a <= 0.1f) {
					Transforming.Instance.fixOnScreen = false;
					initFinalTime = Time.time;
					cameraTransforming.gameObject.active = true;
					currentState = TransformState.Ending;
				}
			break;

			case TransformState.Ending:
			// Counted from the Time.time recorded when the fade-out ended, not from lifeTime.
			if (finalTime <= Time.time - initFinalTime) {
				End ();
			}
			break;
		}
	}

	enum TransformState {
		Starting,
		MaskFadeIn,
		MaskFadeOut,
		Ending
	}

	void Translate () {
		if (Transforming.Instance.transformToMode == Character.Mode.Flying) {
			myTransform.Translate(toFlyingDirection * Time.deltaTime * cameraSpeed);
		}else {
			myTransform.Translate(toRunningDirection * Time.deltaTime * cameraSpeed);
		}
	}

	void MaskFadeIn () {
		Color maskColorFade = maskTransforming.renderer.material.GetColor("_TintColor");
		maskColorFade.a = Mathf.Lerp(maskColorFade.a, 0.5f, Time.deltaTime * maskAlphaSpeed);
		maskTransforming.renderer.material.SetColor("_TintColor",(maskColorFade));
	}

	void MaskFadeOut () {
		Color maskColorFade = maskTransforming.renderer.material.GetColor("_TintColor");
		maskColorFade.a = Mathf.Lerp (maskColorFade.a, 0, Time.deltaTime * maskAlphaSpeed);
		maskTransforming.renderer.material.SetColor("_TintColor",(maskColorFade));
	}

	void BackTextOffset () {	
		// The offset grows linearly with time since Begin, e.g. backTextOffset (0.1, 0) after 3
		// seconds gives (0.3, 0).
		Vector2 offset = backTextOffset * (Time.time - initTime);

		backTransforming.renderer.material.SetTextureOffset("_MainTex", offset);
	}

	public void Begin(){
		initTime = Time.time;
		lifeTime = 0;

		if (Transforming.Instance.transformToMode == Character.Mode.Running) {
			RenderSettings.fog = false;
		}else {
			RenderSettings.fog = true;
		}

		cameraTransforming.gameObject.active = true;
		backTransforming.active = true;

		
		currentState = TransformState.Starting;

		UpdateBackgroundAngle();
	}

	public void End () {
		DesactiveObjects();
		Transforming.Instance.End();

		if (Transforming.Instance.transformToMode == Character.Mode.Running) {
			// Snaps the running camera to the character so it does not ease in from where it was
			// left.
			CameraRunning.Instance.FixCamera();
		}
	}

	void DesactiveObjects () {
		backTransforming.active = false;
		maskTransforming.active = false;
		cameraTransforming.gameObject.active = false;
	}

	void UpdateBackgroundAngle () {
		Vector3 angle = Vector3.zero;
		if (Transforming.Instance.transformToMode == Character.Mode.Flying) {
			angle = new Vector3(0, -180, -220);
		}else {
			angle = new Vector3(0, -180, -140);
		}

		backTransforming.transform.rotation = Quaternion.Euler (angle);
	}

	void UpdateParticlesEffect () {
		if (Transforming.Instance.transformToMode == Character.Mode.Running) {
			particles.worldVelocity.y = -1;
		}else {
			particles.worldVelocity.y = -7;
		}
	}
}
