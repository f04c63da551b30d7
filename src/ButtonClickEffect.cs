/*
 * Handles the four main-menu buttons. Each click turns the matching particle animator's colour
 * ramp white, sets its growth to 5 and stores a target scene in the shared scene field. After one
 * second a coroutine loads that scene. Play instead activates the loading object after 0.25 s when
 * Profile.PlayAmount is zero or less. Because scene is a single field read only when the delay
 * ends, a second click within that second changes which scene a pending load opens.
 */
using UnityEngine;
using System.Collections;

public class ButtonClickEffect : MonoBehaviour {
	public ParticleAnimator play;
	public ParticleAnimator equip;
	public ParticleAnimator missions;
	public ParticleAnimator credits;
	public LoadingScene loadingScene;
	private string scene = "";

	public void PlayClick()
	{
		Color[] colors = play.colorAnimation;
		for(int i=0; i < colors.Length; i++)
			colors[i] = Color.white;
		
		play.colorAnimation = colors;
		play.sizeGrow = 5;	

        scene = "ChooseItemScene";
        // A positive PlayAmount sends Play to the item choice scene; otherwise the scene is left
        // to the loading object.
        if(Profile.PlayAmount > 0)
        {
            StartCoroutine("GoToScreen");
        }
    	else
	    {
    		StartCoroutine("GoToGame");
	    }
    }

	public void EquipClick()
	{
		Color[] colors = equip.colorAnimation;
		for(int i=0; i < colors.Length; i++)
			colors[i] = Color.white;
		
		equip.colorAnimation = colors;
		equip.sizeGrow = 5;
		
		scene = "EquipScene";
		StartCoroutine("GoToScreen");
	}

	public void MissionsClick()
	{
		Color[] colors = missions.colorAnimation;
		for(int i=0; i < colors.Length; i++)
			colors[i] = Color.white;
		
		missions.colorAnimation = colors;
		missions.sizeGrow = 5;
		
		scene = "MissionsScene";
		StartCoroutine("GoToScreen");
	}
	
	public void CreditsClick()
	{
        Color[] colors;
        colors = credits.colorAnimation;
		for(int i=0; i < colors.Length; i++)
			colors[i] = Color.white;
		
		credits.colorAnimation = colors;
		credits.sizeGrow = 5;
		
		scene = "CreditsScene";
		StartCoroutine("GoToScreen");

    }

	IEnumerator GoToGame()
	{
        yield return new WaitForSeconds(0.25f);
		loadingScene.gameObject.SetActiveRecursively(true);
	}

	IEnumerator GoToScreen()
	{
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel(scene);
	}

}
