using UnityEngine;

/// <summary>
/// One mission of the game: its texts, its icon and whether it is done. The detectors on the same
/// object watch the run only while the mission is enabled, that is while it is one of the active
/// missions of a run.
/// </summary>
public class Mission : MonoBehaviour
{
	/// <summary>
	/// What is saved of a mission.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType("MissionData")]
	public class Data
	{
		public string ID;
		public bool completed;
	}

	public string ID;
	public string Title;
	public string Description;
	public Material Icon;

	bool completed;

	public bool Completed
	{
		get { return completed; }
	}

	void OnEnable()
	{
		EnableDetectors(true);
	}

	void OnDisable()
	{
		EnableDetectors(false);
	}

	void EnableDetectors(bool enable)
	{
		foreach (MissionDetector detector in GetComponents<MissionDetector>())
			detector.enabled = enable;
	}

	public void Complete()
	{
		completed = true;
	}

	public Data Save()
	{
		Data data = new Data();
		data.ID = ID;
		data.completed = completed;
		return data;
	}

	public void Restore(Data data)
	{
		completed = data.completed;
	}
}
