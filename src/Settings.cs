using Ini;
using UnityEngine;
using System.Reflection;

/// <summary>
/// Looks up tuning values by name, either from a file or from this component's public properties.
/// </summary>
public class Settings : MonoBehaviour {
	private const string CHARACTER = "Character";
	
	private static Settings _instance;
	
	public bool useFile;
	public static string LIMITE_MAXIMO = "characterLimiteMaximo";
	
	public float characterLimiteMaximo;
	
	/// <summary>
	/// Found lazily by searching the scene if Awake has not run yet.
	/// </summary>
	private static Settings Instance {
		get {
			if(_instance == null) {
				_instance = (Settings)FindObjectOfType(typeof(Settings));
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// With useFile set, this calls FloatValue, which calls this again with no exit.
	/// </summary>
	public static object GetPropertyValue (string section, string key) {
		if(Instance.useFile) {
			return FloatValue(section, key);
		}
		
		// GetProperty finds properties only, not fields such as characterLimiteMaximo; an unknown
		// name gives null and a throw here.
		PropertyInfo propinfo = Instance.GetType().GetProperty(key);
		return propinfo.GetValue(Instance, null);
	}
	
	void Awake () {
		_instance = this;
	}
	
	/// <summary>
	/// The cast unboxes, so the stored value must be a float exactly, not an int or double.
	/// </summary>
	public static float FloatValue (string section, string key) {
		return (float) GetPropertyValue(section, key);		
	}
	
	public static int IntValue (string section, string key) {
		return (int) GetPropertyValue(section, key);
	}

	public static string StringValue (string section, string key) {
		return (string) GetPropertyValue(section, key);
	}
	
	public static bool BoolValue (string section, string key) {
		return (bool) GetPropertyValue (section, key);
	}
}
