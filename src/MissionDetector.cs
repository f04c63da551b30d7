using UnityEngine;

/// <summary>
/// Base of the scripts that watch a run for one mission. They report through the mission they sit
/// on, once it is done no more.
/// </summary>
public abstract class MissionDetector : MonoBehaviour
{
	protected void Completed()
	{
		Mission mission = GetComponent<Mission>();
		if (mission.Completed) return;
		mission.Complete();
		MissionManager.OnCompleted(mission);
	}

	protected void PartialCompleted()
	{
		Mission mission = GetComponent<Mission>();
		if (mission.Completed) return;
		MissionManager.OnPartialCompleted(mission);
	}
}
