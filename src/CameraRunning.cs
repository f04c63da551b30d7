/*
 * Follows the character during Running and StartingBoost from LateUpdate, so it moves after the
 * character has moved that frame. The target y comes from the current and next platforms' begin
 * and end points, so the view rises ahead of climbs, while x tracks the character plus
 * horizontalOffset. Reset and FixCamera snap the camera instead of easing it.
 */
using UnityEngine;

public class CameraRunning : MonoBehaviour {
	private static CameraRunning _instance;
	
	/// <summary>
	/// Looks up the scene object lazily when Awake has not yet set _instance.
	/// </summary>
	public static CameraRunning Instance {
		get {
			if( _instance == null ) {
				_instance = (CameraRunning) FindObjectOfType( typeof( CameraRunning ) );
			}
			
			return _instance;
		}
	}
	
	public Character.Mode mode { get; set; }
	public Transform myTransform { get; set; }
	private Character character;
	public float horizontalOffset = 8;
	public float verticalOffset = 5;
	public float distance = 20;
	public float lerpSpeed = 5;

	void Awake()
	{
		_instance = this;
	}

	void Start () {
		mode = Character.Mode.Running;
		character = Character.Instance;
		myTransform = transform;
		FixCamera ();
	}

	void LateUpdate () {
		if ((Character.Instance.mode != mode && Character.Instance.mode != Character.Mode.StartingBoost) || GameManager.isPaused ())
			return;

		UpdatePosition();
	}

	public void Reset () {
		myTransform.rotation = Quaternion.Euler ( new Vector3 ( 0 , 0 , 0 ) );
		UpdatePosition(true);
	}

	private void UpdatePosition() {
		UpdatePosition(false);
	}

	private void UpdatePosition(bool forceUpdate) {
		Platform currentPlatform = PlatformController.CurrentPlatform; 
		Platform nextPlatform = PlatformController.NextPlatform;

		float currentX = character.myTransform.position.x;
		
		float platformX = currentPlatform.myTransform.position.x;
		float platformY = currentPlatform.myTransform.position.y;
		
		
		// passedBegin is true once the character is past half of begin's local x, and passedMiddle
		// once it is past a quarter of end's local x; e.g. a platform at 100 whose end sits at
		// local 40 gives passedMiddle when the character's x is above 110.
		bool passedBegin = 	currentX > platformX + currentPlatform.begin.localPosition.x * 0.5f,
			 passedMiddle = currentX > platformX + currentPlatform.end.localPosition.x * 0.25f;
			 
		
		float currentEndy = currentPlatform.WorldEnd().y;
		float x = currentX, y;
		
		
		// 			  							_______
		// 			  					_______| next
		//			  			_______| 
		//					_______| current


		// when close to next platform, goes higher for preparation
		if(passedMiddle) {
			y = nextPlatform.WorldBegin().y;
		}
		
		// when close to current end and higher then begin
		//		goes higher to leave space for character to avoid the next hole 
		else if(passedBegin && currentEndy > platformY) {
			y = currentEndy;
		}

		// otherwise stays at the higher platform bottom 
		// 		leaving space for character to avoid the current hole
		else {
			y = Mathf.Min(currentEndy, currentPlatform.WorldBegin().y);
		}

		
		x += horizontalOffset;
		y += verticalOffset;
		
		Vector3 position = myTransform.position;

		if( forceUpdate ) {
			position.x = x;
			position.y = y;
		}
		else {
			// During StartingBoost x snaps to the target, otherwise x eases at lerpSpeed; y always
			// eases slowly, at a factor of 0.5.
			position.x = Character.Instance.mode == Character.Mode.StartingBoost ? x : Mathf.Lerp( position.x, x, Time.deltaTime * lerpSpeed );
			position.y = Mathf.Lerp( position.y, y, Time.deltaTime * 0.5f );
		}

		myTransform.position = position;
	}

	/// <summary>
	/// Puts the camera straight behind the character at the offsets and ignores platforms; z is set
	/// only here, since UpdatePosition keeps the current z.
	/// </summary>
	public void FixCamera () {
		float x = character.myTransform.position.x + horizontalOffset;
		float y = character.myTransform.position.y + verticalOffset;
		float z = character.myTransform.position.z - distance;

		myTransform.position = new Vector3 (x, y, z);
	}

}
