using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Data saved as an XML file of its own name under the persistent data path.
/// </summary>
public abstract class PersistentData
{
	string fileName;

	protected PersistentData(string fileName)
	{
		this.fileName = fileName;
	}

	string FilePath
	{
		get { return Application.persistentDataPath + "/" + fileName; }
	}

	/// <summary>
	/// Null when there is no file or it cannot be read.
	/// </summary>
	public object ReadXML()
	{
		if (!File.Exists(FilePath)) return null;
		try
		{
			using (FileStream stream = File.OpenRead(FilePath))
				return new XmlSerializer(GetType()).Deserialize(stream);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("[PersistentData:ReadXML] " + fileName + ": " + ex.Message);
			return null;
		}
	}

	public void WriteXML()
	{
		using (FileStream stream = File.Create(FilePath))
			new XmlSerializer(GetType()).Serialize(stream, this);
	}

	public void DeleteXML()
	{
		if (File.Exists(FilePath))
			File.Delete(FilePath);
	}
}
