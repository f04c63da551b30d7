/*
 * Shows the current missions as a briefing before the run. Start pauses the game, disables the
 * special, action and pause colliders and fills three mission slots. Pressing Space or keypad
 * Enter hides the panel, re-enables the colliders and starts play through GameManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CurrentMissions : MonoBehaviour
{
	public UIButton			specialButton;
    public UIButton			actionButton;
    public UIButton			pauseButton;
    			
	public UIMission		mission1;
	public UIMission		mission2;
	public UIMission		mission3;
	
	/// <summary>
	/// Maps slot indexes 0, 1 and 2 to the three UIMission panels so Start can fill them by loop
	/// index.
	/// </summary>
	private Dictionary<int, UIMission> missionDictionary;

    void Awake()
    {
		missionDictionary = new Dictionary<int, UIMission>();
		missionDictionary.Add(0, mission1);
		missionDictionary.Add(1, mission2);
		missionDictionary.Add(2, mission3);
    }

	
	void Start ()
	{
		GameManager.Pause(true);
		EnableButtons(false);

		List<Mission> missions = MissionManager.CurrentMissions();
		for (int i = 0; i < 3; ++i)
		{
			// Slots past the end of the mission list get null; with two missions, slot 2 is
			// deactivated instead of filled.
			Mission mission = i < missions.Count ? missions[i] : null;
			
			UIMission uiMission = missionDictionary[i];
			if (mission == null)
			{
				uiMission.gameObject.SetActiveRecursively(false);
			}
			else
			{
				uiMission.Title = mission.Title;
				uiMission.Description = mission.Description;
				uiMission.Icon = mission.Icon;
			}
			
		}
	}
	
	void Update ()
	{
        // Apertar para iniciar
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
			Play();
        }
	}
	
	////////////////////////// PRIVATE METHODS /////////////////////////////////////
	
	  // Habilita ou desabilita botoes de input
    private void EnableButtons(bool enabled)
    {
        if (specialButton.GetComponent<BoxCollider>() != null)
        {
            specialButton.GetComponent<BoxCollider>().enabled = enabled;
        }
        if (actionButton.GetComponent<BoxCollider>() != null)
        {
            actionButton.GetComponent<BoxCollider>().enabled = enabled;
        }
        if (pauseButton.GetComponent<BoxCollider>() != null)
        {
            pauseButton.GetComponent<BoxCollider>().enabled = enabled;
        }
    }
	
	// despause game
	private void Play()
	{
		// Deactivating the panel also stops Update, so repeated key presses call Play only once.
		gameObject.SetActiveRecursively(false);
		EnableButtons(true);
		                                   
        GameManager.Play();
	}
}
