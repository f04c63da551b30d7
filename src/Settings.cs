using Ini;
using UnityEngine;
using System.Reflection;

/// <summary>
/// Looks up tuning values by name, either from the settings file or from this component's public
/// fields.
/// </summary>
public class Settings : MonoBehaviour {
	private const string CHARACTER = "Character";
	
	private static Settings _instance;
	
	public bool useFile;
	public string fileName = "Settings.ini";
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
	/// With useFile set, the value is read from the section of the settings file, as the type of
	/// the field of that name.
	/// </summary>
	public static object GetPropertyValue (string section, string key) {
		FieldInfo fieldinfo = Instance.GetType().GetField(key);
		if(Instance.useFile) {
			string value = new IniFile(Application.dataPath + "/" + Instance.fileName).IniReadValue(section, key);
			return System.Convert.ChangeType(value, fieldinfo.FieldType, System.Globalization.CultureInfo.InvariantCulture);
		}
		
		return fieldinfo.GetValue(Instance);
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
