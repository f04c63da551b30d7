/*
 * Runs the in-game HUD. It shows score, distance and lives pushed by GameManager events, and turns
 * presses of the move and attack ControlButtons into static OnButtonAction events that other code
 * subscribes to. The block flags suppress move and attack presses, while Block and Unblock switch
 * the buttons' colliders off and on entirely. Subscriptions made in Awake are undone in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUD : MonoBehaviour
{
	public ControlButton	moveButton;
	public ControlButton	attackButton;
	public Transform		pauseButton;
		
	public List<Life>		lives;
	
	public SpriteText		score;
	public SpriteText		distance;
	
	public UIStateToggleBtn		continueFairy;
	public SimpleSprite			equipIcon;
	
    public Transform[] hideButtonsOnPC;
	
	/// <summary>
	/// When set, move and attack press events are not forwarded; release events still are, so a
	/// press that began before blocking still gets its release.
	/// </summary>
	public bool onAttackBlocked = false;
	public bool onMoveBlocked = false;
	
	private static HUD _instance;
	
	public delegate void OnButtonAction(bool pressed);
	
	/// <summary>
	/// Static events outlive the HUD object, which is why Awake clears them before wiring up a new
	/// HUD.
	/// </summary>
	public static event OnButtonAction OnMoveButtonAction;
	public static event OnButtonAction OnAttackButtonAction;
	public static event OnButtonAction OnPauseButton;
	
	public static HUD Instance
    {
        get
        {
            if (_instance  == null)
            {
                _instance = (HUD) FindObjectOfType(typeof(HUD));
            }
            return _instance;
        }
    }
	
	public static void ResetEvents()
	{
		OnMoveButtonAction 	= null;
		OnAttackButtonAction 	= null;
		OnPauseButton 		= null;
	}
	
	/////////////////////////// CALLBACKS /////////////////////////////////////////
	void Awake(){
		_instance = this;
		
		ResetEvents();
		
        GameManager.OnScoreUpdated     += OnScoreUpdated;
        GameManager.OnDistanceUpdated  += OnDistanceUpdated;
        GameManager.OnLivesUpdated     += OnLivesUpdated;
		
		moveButton.OnPress 		+= OnMovePress;
        moveButton.OnRelease 	+= OnMoveRelease;
		
        attackButton.OnPress 	+= OnAttackPress;
        attackButton.OnRelease 	+= OnAttackRelease;
		
		// Collects every direct child of Wood whose name contains Life; OnLivesUpdated reads a
		// number from each of these names.
		lives = new List<Life>();
		Transform wood = transform.FindChild("Wood");
		foreach(Transform child in wood){
			if(child.name.Contains("Life")) lives.Add(child.GetComponent<Life>());
		}

        //disable buttons 
        if ((Application.platform == RuntimePlatform.WindowsPlayer) ||
        (Application.platform == RuntimePlatform.WindowsEditor))
        {
            // On the Windows player and editor only the renderers are turned off; the objects and
            // their colliders stay active.
            for (int i = 0; i < hideButtonsOnPC.Length; ++i){
                hideButtonsOnPC[i].renderer.enabled = false;
            }
        }
		
	}
	
	void OnDestroy()
    {
        GameManager.OnScoreUpdated     -= OnScoreUpdated;
        GameManager.OnDistanceUpdated  -= OnDistanceUpdated;
        GameManager.OnLivesUpdated     -= OnLivesUpdated;
		
		moveButton.OnPress 		-= OnMovePress;
        moveButton.OnRelease 	-= OnMoveRelease;
		moveButton = null;

        attackButton.OnPress 	-= OnAttackPress;
        attackButton.OnRelease 	-= OnAttackRelease;
		attackButton = null;
		
    }
	
	
	
	////////////////////////// PUBLIC METHODS ////////////////////////////////////
	public void BlockEvents()
	{
		onAttackBlocked = true;
		onMoveBlocked = true;
	}
	
	public void UnblockEvents()
	{
		onAttackBlocked = false;
		onMoveBlocked = false;
	}
	
	// Bloquear botoes necessarios
    public void Block()
    {
        if (moveButton.GetComponent<BoxCollider>() != null)
        {
            moveButton.GetComponent<BoxCollider>().enabled = false;
        }
        if (attackButton.GetComponent<BoxCollider>() != null)
        {
            attackButton.GetComponent<BoxCollider>().enabled = false;
        }
        if (pauseButton.GetComponent<BoxCollider>() != null)
        {
            pauseButton.GetComponent<BoxCollider>().enabled = false;
        }
    }

    // Desbloquear botoes
    public void Unblock()
    {
        if (moveButton.GetComponent<BoxCollider>() != null)
        {
            moveButton.GetComponent<BoxCollider>().enabled = true;
        }
        if (attackButton.GetComponent<BoxCollider>() != null)
        {
            attackButton.GetComponent<BoxCollider>().enabled = true;
        }
        if (pauseButton.GetComponent<BoxCollider>() != null)
        {
            pauseButton.GetComponent<BoxCollider>().enabled = true;
        }
    }
	
	public void OnLivesUpdated(int livesNumber){
		char[] letters = "Life".ToCharArray();
		foreach(Life life in lives){
			// TrimStart strips leading L, i, f and e characters, so Life3 gives 3; a name that
			// leaves anything other than digits makes int.Parse throw. With 2 lives and maxLives
			// 4, Life1 and Life2 show the on state, Life3 and Life4 the off state, and Life5 is
			// deactivated.
			int id = int.Parse(life.name.TrimStart(letters));
			life.Enable(id <= livesNumber);
			life.gameObject.active = id <= LifeManager.Instance.maxLives;
		}
	}

	public void OnDistanceUpdated(int distance){
		this.distance.Text = distance.ToString() + " m";
	}

	public void OnScoreUpdated(int score){
		this.score.Text = score.ToString();
	}
	
	public void OnContinueFairyUpdate(bool turnOffOn){
		// True selects state 0 and false selects state 1, matching Life.Enable.
		continueFairy.SetState(turnOffOn ? 0 : 1 );
	}

	public void OnFadingMaskUpdated(bool turnOffOn){
	}	
	
	public void OnMovePress()
	{
		if (OnMoveButtonAction != null && !onMoveBlocked)
		{
			OnMoveButtonAction(true);
		}
	}
	
	public void OnMoveRelease(bool on)
	{
		if (OnMoveButtonAction != null)
		{
			OnMoveButtonAction(false);
		}
	}

	
	public void OnAttackPress()
	{
		if (OnAttackButtonAction != null && !onAttackBlocked)
		{
			OnAttackButtonAction(true);
		}
	}
	
	public void OnAttackRelease(bool on)
	{
		// The special attack sound plays on every release, including a pointer moving or releasing
		// off the button (on is false), and whatever the block flag says.
		AudioControl.Play(AudioControl.Sound.SpecialAttack);
		
		if (OnAttackButtonAction != null)
		{
			OnAttackButtonAction(false);
		}
	}
	
}
