/*
 * Fills the missions scroll list with one spawned card per mission from MissionManager. Each card
 * gets its title, description and icon, and is checked when the mission is completed.
 */
using UnityEngine;

public class MissionsManager : MonoBehaviour 
{
	public GameObject prefab;
	public UIScrollList scrollList;
	
	// Use this for initialization
	void Start () 
	{
		var allMissions = MissionManager.AllMissions();
		
		// sceneItems is sized to the mission count and filled by index, so card i matches mission
		// i.
		scrollList.sceneItems = new GameObject[allMissions.Count];
		
		for (int i = 0; i < allMissions.Count; i++)
		{
			Mission mission = allMissions[i];
			
			GameObject card = Spawner.Spawn(prefab, Vector3.zero,Quaternion.identity);
			UIMission uiMission = card.GetComponent<UIMission>();
			uiMission.Title = mission.Title;
			uiMission.Description = mission.Description;
			uiMission.Icon = mission.Icon;
			
			if (mission.Completed)
				uiMission.Check (true);
			
			scrollList.sceneItems[i] = uiMission.gameObject;
		}
		
		scrollList.enabled = true;
	}
}
