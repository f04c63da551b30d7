using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScene : MonoBehaviour 
{
	public List<Transform> objectsToBeDisabled;
	public List<Transform> buttons;
	//----- LOADING MENU------//
	int currentIndex;
	float timePassed;

	void Update()
	{
		timePassed += Time.deltaTime;
		
		// Moves the highlight every 0.5 seconds; the frame that crosses this resets the timer, so
		// the extra time is dropped.
		if (timePassed < 0.5f) return;
		
		timePassed = 0;
		
		//----- SHIFT LOADING MENU------//
		buttons[currentIndex].GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
		
		// Wraps around, e.g. with 4 buttons this gives 0,1,2,3,0.
		currentIndex = currentIndex < buttons.Count-1 ? currentIndex+1 : 0;
		
		buttons[currentIndex].GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.ACTIVE);
	}
	
	void OnEnable()
	{
		// Started by name, so it can be stopped with StopCoroutine("load"); runs every time the
		// object is enabled.
		StartCoroutine("load", "GameScene");
	}
	
	//	loads the desired scene using the loading infos
	public IEnumerator load(string sceneName)
	{
		currentIndex = 0;
		timePassed = 0f;
		
		//----- RESTART LOADING MENU------//
		for (int i = 0; i < buttons.Count; i++)
			buttons[i].GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
		
		//	hide the loading infos cause afterwards the scene is going to change
		for (int i = 0; i < objectsToBeDisabled.Count; i++)
		{
			// Skips null or destroyed entries.
			if (!objectsToBeDisabled[i]) continue;
			objectsToBeDisabled[i].gameObject.SetActiveRecursively(false);
		}
		
		//----- ACTIVATE FIRST LOADING ICON------//
		buttons[currentIndex].GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		
		yield return Application.LoadLevelAsync(sceneName);
	}
}
