using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public Transform ExitButton;

	// Use this for initialization
	void Start () 
	{
		// iOS apps do not quit themselves, so the exit button is hidden there.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			ExitButton.gameObject.SetActiveRecursively(false);
	
		// save current profile in order to restore stats in a name change
		Profile.Save();
	}
}
