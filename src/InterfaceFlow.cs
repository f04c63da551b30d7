/*
 * Remembers the last two scenes loaded from a fixed set of four, and points the equip scene's back
 * button at the latest one. Static callers reach the instance set in Awake.
 */
using UnityEngine;

public class InterfaceFlow : MonoBehaviour 
{
	static InterfaceFlow instance;
	public string previousLastScene;
	public string lastScene;
	void Awake () 
	{
		instance = this;
	}
	
	void OnLevelWasLoaded (int level)
	{
		string loadedLevel = Application.loadedLevelName;
		
		if( loadedLevel.Equals("StartMenuScene") || loadedLevel.Equals("ChooseItemScene") || loadedLevel.Equals("ResultsScene") || loadedLevel.Equals("GameScene") )
		{
			previousLastScene = lastScene;
			lastScene = loadedLevel;
		}
		// EquipScene is not recorded, so its back button leads to the scene opened before it.
		if( loadedLevel.Equals("EquipScene") )
			GameObject.Find("BackButton").GetComponent<UIBtnLoadScene>().scene = lastScene;
	}
	
	public static string GetPreviousLastScene()
	{
		return instance.previousLastScene;
	}
}
