using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's texts by key in the language of the region, the device's language unless one is
/// set, and the fonts that region uses. Texts are read from Languages/&lt;region&gt;.txt, one
/// "Key=Text" a line, with English for missing ones.
/// </summary>
public class LanguageManager : MonoBehaviour
{
	const string DEFAULT_REGION = "English";

	public string region;
	public RegionFont[] fonts;

	static LanguageManager instance;
	static Dictionary<string, string> texts;
	static string textsRegion;

	static LanguageManager Instance
	{
		get
		{
			if (!instance)
				instance = (LanguageManager) FindObjectOfType(typeof(LanguageManager));
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
		if (string.IsNullOrEmpty(region))
			region = Application.systemLanguage.ToString();
	}

	/// <summary>
	/// A key with no text gives the key itself.
	/// </summary>
	public static string GetText(string key)
	{
		string region = GetRegionName();
		if (texts == null || textsRegion != region)
		{
			texts = Load(DEFAULT_REGION);
			foreach (KeyValuePair<string, string> text in Load(region))
				texts[text.Key] = text.Value;
			textsRegion = region;
		}
		string value;
		return key != null && texts.TryGetValue(key, out value) ? value : key;
	}

	public static string GetRegionName()
	{
		return Instance ? Instance.region : DEFAULT_REGION;
	}

	/// <summary>
	/// The region's font that replaces the given font material, or null to keep it.
	/// </summary>
	public static RegionFont GetFont(Material material)
	{
		if (!Instance || Instance.fonts == null) return null;
		foreach (RegionFont font in Instance.fonts)
			if (font && font.region == Instance.region && font.font == material)
				return font;
		return null;
	}

	static Dictionary<string, string> Load(string region)
	{
		Dictionary<string, string> loaded = new Dictionary<string, string>();
		Stream stream = typeof(LanguageManager).Assembly.GetManifestResourceStream("Languages." + region + ".txt");
		if (stream == null) return loaded;
		using (StreamReader reader = new StreamReader(stream))
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				int split = line.IndexOf('=');
				if (split <= 0 || line.StartsWith("#")) continue;
				loaded[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim().Replace("\\n", "\n");
			}
		}
		return loaded;
	}
}
