/*
 * Pause menu whose own object stays active while its children are hidden, so its Update keeps
 * reading keys. Pause blocks the HUD, shows the menu, pauses the game and requests ads; Unpause
 * undoes all but the ads. Escape toggles pause unless the help or missions panel is open, while
 * Space or keypad Enter only resume.
 */
using UnityEngine;

public class PauseControl : MonoBehaviour
{
	private bool paused = false;
	public UIButton specialButton = null;
	public UIButton actionButton = null;
	public UIButton pauseButton = null;
	public Options enableSoundButton = null;
	public Transform helpTransform = null;
	public Transform missionsTransform = null;
	
	void Awake()
	{
		paused = false;
		
		// Deactivating the tree and then reactivating only this object hides the menu without
		// stopping this script.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}
	
	void OnEnable()
	{
		paused = false;
	}
	
	public void Pause()
	{
		HUD.Instance.Block();
		ShowPopup();
		GameManager.Pause(true);
		paused = true;
        AdsBinding.ShowAdsWhenPause();
	}
	
	public void Unpause()
	{
		HidePopup();
		HUD.Instance.Unblock();
		GameManager.Pause(false);
		paused = false;
	}
	
	void Update()
	{
		// Space and keypad Enter resume only while paused.
		if (paused && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter)))
		{
			Unpause();
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && !missionsTransform.gameObject.active && !helpTransform.gameObject.active)
		{
			if (!paused)
			{
				Pause();
			}
			else
			{
				Unpause();
			}
		}
	}
	
	public void ShowPopup()
	{
		// The sound option is flagged before the menu is activated, so its OnEnable runs with
		// mustIgnoreOnEnable already set.
		enableSoundButton.mustIgnoreOnEnable = true;
		gameObject.SetActiveRecursively(true);
	}
	
	public void HidePopup()
	{
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}

	void Retry()
	{
		Debug.Log("Pause - Retry");
		Unpause();
		Application.LoadLevel("GameScene");
	}

	void Quit()
	{
		Unpause();
		Time.timeScale = 1f;
		Application.LoadLevel("StartMenuScene");
	}	
}
