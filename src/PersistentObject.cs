using UnityEngine;

/// <summary>
/// The object that the singletons living across scenes sit under: it survives scene loads, and
/// only the first one is kept.
/// </summary>
public class PersistentObject : MonoBehaviour
{
	public static PersistentObject Instance;

	public string appPackageName;

	float creationTime;

	void Awake()
	{
		if (Instance && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		creationTime = Time.realtimeSinceStartup;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Hours since this object was created, with two decimals.
	/// </summary>
	public static string GetTimeSinceCreation()
	{
		if (!Instance) return "0.00";
		return ((Time.realtimeSinceStartup - Instance.creationTime) / 3600f).ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
	}
}
