/*
 * Turns the tutorial on and off through static Run and Disable, which toggle the tutorial
 * platform, the info object and a running flag that other code reads through Running. Run also
 * calls FixCamera and blocks HUD events. Disable deactivates this whole object and matches the
 * toggle button to the saved tutorial setting.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public TutorialPlatform tutorialPlatform;
	public UIStateToggleBtn button;
	
	bool running;
	
	static public bool Running {
		get {
			if (Instance == null) return false;
			return Instance.running;
		}
	}
	
	static Tutorial instance;
	static Tutorial Instance {
		get {
			if (instance == null) {
				instance = (Tutorial) GameObject.FindObjectOfType(typeof(Tutorial));
			}
			if (instance == null)
				Debug.Log("Tutorial not loaded.");
			return instance;
		}
	}
	
	void Awake() {
		instance = this;
	}
	
	void Start() {
		// The button label shows the saved setting at start, and ChangeButtonState flips that
		// setting.
		button.SetToggleState(Profile.RunTutorial ? "On" : "Off");
	}
	
	static public void Run() {
		if (Instance == null) return;
		Instance.ChangeObjectsState(true);
		CameraRunning.Instance.FixCamera();
		HUD.Instance.BlockEvents();
		Instance.running = true;
	}
	
	static public void Disable() {
		if (Instance == null) return;
		Instance.ChangeObjectsState(false);
		Instance.gameObject.SetActiveRecursively(false);
		Instance.running = false;
		// The last step has cleared the flag; the pause popup's toggle shows it.
		Instance.button.SetToggleState(Profile.RunTutorial ? "On" : "Off");
	}
	
	protected void ChangeObjectsState(bool active) {
		if (tutorialPlatform)
			tutorialPlatform.enabled = active;
		TutorialInfo.Instance.gameObject.SetActiveRecursively(active);
	}
	
	protected void ChangeButtonState() {
		Profile.RunTutorial = !Profile.RunTutorial;
	}
}
