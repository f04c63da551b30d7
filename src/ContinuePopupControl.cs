/*
 * Shows a modal continue prompt over gameplay and routes the player's answer. Open blocks the HUD
 * buttons, activates the popup and pauses the game. Yes unblocks the HUD, turns the continue on
 * through AvatarChangesManager and hides the popup. No loads the results scene, hides the popup
 * and unpauses. Every path reaches the popup through the shared static instance.
 */
using UnityEngine;

public class ContinuePopupControl : MonoBehaviour
{
	public PauseControl 	pauseControl;
	public UIButton			specialButton;
    public UIButton			actionButton;
    public UIButton			pauseButton;
	public ConsumableItemData fairyItemData;
	
	/// <summary>
	/// Set in Awake so the instance is known even after Start deactivates the object, because
	/// FindObjectOfType only finds active objects.
	/// </summary>
	private static ContinuePopupControl _instance;

    public static ContinuePopupControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (ContinuePopupControl) FindObjectOfType(typeof(ContinuePopupControl));
            }
            return _instance;
        }
    }

    void Awake()
    {
		_instance = this;
    }

	
	public static void Open()
	{
		// Show Hud Block
		HUD.Instance.Block();
		// Show Pause Popup
        Instance.Show();
	    GameManager.Pause(true);
	}

	
	public void Yes()
	{
		HUD.Instance.Unblock();
		AvatarChangesManager.EnableContinue(true);
		
		Instance.gameObject.SetActiveRecursively(false);
	    Unblock();
	}
	
	// Press No
	public void No()
	{
		// The scene load takes effect at the end of the frame, so the hide, unpause and unblock
		// below still run on this popup.
		Application.LoadLevel("ResultsScene");
		
		Instance.gameObject.SetActiveRecursively(false);
	    GameManager.Pause(false);
        Unblock();
	}
	
	  // Bloquear botoes necessarios
    private void Block()
    {
        if (specialButton.GetComponent<BoxCollider>() != null)
        {
            specialButton.GetComponent<BoxCollider>().enabled = false;
        }
        if (actionButton.GetComponent<BoxCollider>() != null)
        {
            actionButton.GetComponent<BoxCollider>().enabled = false;
        }
        if (pauseButton.GetComponent<BoxCollider>() != null)
        {
            pauseButton.GetComponent<BoxCollider>().enabled = false;
        }
    }

    // Desbloquear botoes
    private void Unblock()
    {
        if (specialButton.GetComponent<BoxCollider>() != null)
        {
            specialButton.GetComponent<BoxCollider>().enabled = true;
        }
        if (actionButton.GetComponent<BoxCollider>() != null)
        {
            actionButton.GetComponent<BoxCollider>().enabled = true;
        }
        if (pauseButton.GetComponent<BoxCollider>() != null)
        {
            pauseButton.GetComponent<BoxCollider>().enabled = true;
        }
    }

	
	void Start ()
	{
		// Starts hidden; the object has to be active in the scene at load so that Awake and Start
		// run at all.
		Instance.gameObject.SetActiveRecursively(false);
	}
	
	//use here if something needs to be updated
	public void Show()
	{
		Instance.gameObject.SetActiveRecursively(true);
	}
	
	void Update ()
	{
	}
	
}
