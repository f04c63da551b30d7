/*
 * Shows gameplay help as a popup that takes the place of the pause popup. ShowHelp picks the
 * flying or terrain page from the character's mode, shows the PC instructions only on Windows and
 * disables the special, action and pause colliders. Play, or Space or keypad Enter, hides the
 * help, re-enables those colliders and unpauses. Back hides it and shows the pause popup again.
 */
using UnityEngine;

public class HelpPopupControl : MonoBehaviour
{
    private GameObject terrainHelp;
    private GameObject flyHelp;
	
	public PauseControl 	pausePopup;
	
	public UIButton			specialButton;
    public UIButton			actionButton;
    public UIButton			pauseButton;
	
	public Transform		pcInstructions;
	public CurrentMissions	currentMissions;

    void Awake()
    {
        // Both pages must exist as direct children with these names, or Awake throws on the null
        // result.
        terrainHelp = transform.FindChild("terrainHelp").gameObject;
        flyHelp = transform.FindChild("flyHelp").gameObject;
    }

    void Start()
    {
    }
	
	////////////////////////// PUBLIC METHODS /////////////////////////////////////////
	
	public void ShowHelp()
    {
        ShowHelp(false);
    }

    public void ShowHelp(bool isFromPause)
    {
        // Flying selects the fly page; every other mode shows the terrain page.
        if (GameManager.Instance.character.mode == Character.Mode.Flying)
        {
            ShowFlyHelp();
        }
        else
        {
            ShowTerrainHelp();
        }
		
		// Skipped when no instructions object is assigned.
		if (pcInstructions)
		{
			// We Are on PC
			if (Application.platform == RuntimePlatform.WindowsPlayer ||
        		Application.platform == RuntimePlatform.WindowsEditor)
			{
				pcInstructions.gameObject.SetActiveRecursively(true);
			}
			// We are not on PC
			else
			{
				pcInstructions.gameObject.SetActiveRecursively(false);
			}
		}
    }

    public void ShowHelpFromPause()
    {
        ShowHelp(true);
    }

    private void ShowTerrainHelp()
    {
		pausePopup.HidePopup();
		
        // Activating the popup recursively also turns on both pages, so the unused page has to be
        // switched off after it.
        gameObject.SetActiveRecursively(true);
        Block();
        flyHelp.SetActiveRecursively(false);
    }
	
	void Update()
	{
		// Apertar para iniciar
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
			// Update runs only while the popup is active, so these keys work only while help is
			// shown.
			Play();
        }
	}
	
	public void Play()
    {
    	gameObject.SetActiveRecursively(false);
    	Unblock();
    	Debug.Log("Help - Play");
    	GameManager.Pause(false);
    }
	
	public void Back()
	{
    	gameObject.SetActiveRecursively(false);
    	// Back leaves the colliders disabled by Block as they are and does not change the pause
    	// state.
    	pausePopup.ShowPopup();
	}

    private void ShowFlyHelp()
    {
		pausePopup.HidePopup();
		
        gameObject.SetActiveRecursively(true);
        Block();
        terrainHelp.SetActiveRecursively(false);
    }
	
	////////////////////////// PRIVATE METHODS /////////////////////////////////////
	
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
}
