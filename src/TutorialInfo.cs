/*
 * Tutorial hint panel, reached through a static Instance that falls back to a scene search, which
 * slides between a show and a hide position. Show activates it, sets the text key and target and
 * may force a game pause. Hide targets the hide position, lifts the forced pause and hides the
 * highlight. After DisableWhenHide, reaching the hide position deactivates the panel and disables
 * the tutorial.
 */
using UnityEngine;

public class TutorialInfo : MonoBehaviour
{
	private static TutorialInfo instance = null;
	public TutorialHighlight highlight = null;

	public LanguageText infoText = null;
	
	/// <summary>
	/// Static, so each instance's Start recomputes these values for all instances.
	/// </summary>
	protected static float moveSpeed;
	protected static Vector3 showPosition;
	protected static Vector3 hidePosition;
	
	protected bool disableWhenHide = false;
	protected bool showing = false;
	protected Vector3 toPosition;
	protected Transform myTransform;
	
	protected bool paused = false;
	
	public static TutorialInfo Instance
	{
		get
		{
			if(!instance)
			{
				instance = (TutorialInfo)FindObjectOfType(typeof(TutorialInfo));
			}
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	protected void Start () {
		myTransform = transform;
		
		moveSpeed = 10f;
		// Shown at 35% of screen height and hidden 64 above the middle; a 480 px screen gives 168
		// and 304, and integer division rounds odd heights down.
		showPosition = new Vector3(myTransform.parent.position.x,Screen.height * 0.35f, 0);
		hidePosition = new Vector3(myTransform.parent.position.x, Screen.height / 2 + 64, 0);
		toPosition = hidePosition;
	}
	
	// Update is called once per frame
	protected void Update () {
		// Each frame covers a share of the remaining distance set by 20 times FakeDeltaTime,
		// easing toward toPosition.
		myTransform.position = Vector3.Lerp(myTransform.position, toPosition, FakeDeltaTime.DeltaTime * 20);
		
		if(disableWhenHide)
		{
			// A 0.2 tolerance is needed because easing by a share of the distance approaches the
			// hide position without landing on it.
			if(Vector3.Distance(myTransform.position, hidePosition) < 0.2f)
			{
				gameObject.SetActiveRecursively(false);
				Tutorial.Disable();
			}
		}
	}
	
	public void Show(string textKey, bool changePause, Vector3 highlightPosition)
	{
		Show(textKey, changePause);
		highlight.Show(highlightPosition);
	}
	
	public void Show(string textKey, bool changePause)
	{
		gameObject.SetActiveRecursively(true);
		infoText.UpdateTextKey(textKey);
		StateChanged(true, changePause, showPosition);
	}

	public void Hide()
	{
		
		// Hide always passes changePause true, so it lifts a forced pause even when Show did not
		// set one.
		StateChanged(false, true, hidePosition);
		highlight.Hide();
		
	}
	
	protected void StateChanged(bool newState, bool changePause, Vector3 newPosition)
	{
		if(changePause)
		{
			GameManager.ForcePause(newState);
			paused = newState;
		}
		showing = newState;
		toPosition = newPosition;
	}
	
	public void DisableWhenHide()
	{
		disableWhenHide = true;
	}
	
	public void DisableTutorial()
	{
		Profile.RunTutorial = false;
	}
	
	public void Unpause()
	{
		GameManager.ForcePause(false);
		paused = false;
	}
	
	public bool isPaused()
	{
		return paused;
	}

	public bool isShowing()
	{
		return showing;
	}
}
