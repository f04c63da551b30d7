/*
 * Keeps the player's saved progress in one static ProfileData, loaded lazily on first access and
 * written back as an encrypted XML file under the persistent data path. Every static property goes
 * through getDataSingleton, which under a lock loads the file, falls back to fresh data, copies
 * consumable counts into the inventory, converts an older bought-list format and restores
 * equipment state. Save does the reverse: it gathers inventory state into the profile, serializes,
 * encrypts and swaps it in through a temporary file. UpdateInfo folds a finished run's GameResult
 * values into the totals before saving.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;

public class Profile : MonoBehaviour 
{	
	public static Profile Instance;

	/// <summary>
	/// Shared by every static member; null until the first property access loads it, and Save
	/// writes nothing while it is null.
	/// </summary>
	static ProfileData _data = null;
	static object syncObj = new object();
	public static int numberTries = 0;
	public static string mGameName = "SkylandRunner";
	/// <summary>
	/// Time.time of the last save; Save adds the seconds since then to playTime.
	/// </summary>
	public static float lastSaveTime = 0;
	
	void Start()
	{
		Instance = this;
		// TimesStarted reads and writes through getDataSingleton, so this is also where the
		// profile gets loaded if nothing touched it earlier.
		TimesStarted++;
	}
		
	void OnApplicationQuit()
	{
		Profile.Save();
	
		Dictionary<string, string> flurryparams = new Dictionary<string, string>();
		flurryparams.Add("Number of tries", numberTries.ToString());
	}
		
	#region Private Methods
	static ProfileData getDataSingleton()
	{			
		// The lock keeps two callers from loading and converting the profile at the same time.
		lock (syncObj) 
		{	
		
			if (_data==null)
			{
				_data = Load();
				// When loading fails the game goes on with fresh data, which the next Save writes.
				if (_data == null) 
				{
					Debug.LogError("[Profile] data -- Error -- null reference of _data...");
					ResetData();
				}
				
				int i = 0;
				List<ConsumableItemData> consumableItems = InventoryDispatcher.ConsumableList();
				
				// Counts are copied by position, and only when the saved list is as long as the
				// inventory's consumable list; with three saved counts and four consumables none
				// are copied and the inventory keeps its own.
				if( _data.consumableItemsCount.Count == consumableItems.Count )
				{	
					for( i=0; i < consumableItems.Count; i++ )
					{
						consumableItems[i].count = _data.consumableItemsCount[i];
					}
				}
					
				List<EquipmentItemData> equips = InventoryDispatcher.EquipmentList();
				
				//converting old string:bool dictionary to new list
				if ((_data.equipmentItemsBought != null) && (_data.equipmentItemsBought.Count>0))
				{
					//array for ignore new equipments already registed at profille
					string[] equipmentsNameArr = {"Amulet1", "Amulet2", "Amulet3", "Amulet4", "Amulet5",
												  "Glove1", "Glove2", "Glove3", "Glove4", "Glove5",
												  "Mask1", "Mask2", "Mask3", "Mask4", "Mask5"};
					
					// Equipment whose profile name is in the fixed name list, in inventory order;
					// the old bought flags are matched to it by position.
					List<EquipmentItemData> equipsAllowed = new List<EquipmentItemData>();
					
					foreach( EquipmentItemData eqdata in equips )
					{
						string profileName = eqdata.GetProfileName();
						Debug.Log(profileName);
						
						foreach( string availableName in equipmentsNameArr)
						{
							if( availableName.Equals(profileName))
							{
								equipsAllowed.Add(eqdata);
								break;
							}	
						}
					}
					
					// Entry i of the old list becomes an entry for the i-th allowed equipment,
					// equipped only when i equals the old currentEquippedItem index; flags [true,
					// false] with index 0 give the first item bought and equipped and the second
					// not bought.
					for( i=0; i<_data.equipmentItemsBought.Count; i++)
					{
						EquipmentItemData.Data data = new EquipmentItemData.Data();

						data.profileName = equipsAllowed[i].GetProfileName();
						data.bought = _data.equipmentItemsBought[i];
						data.equipped = (i == _data.currentEquippedItem);
						_data.newEquipmentItemsBought.Add(data);
					}
	            
					// With the old list emptied, a load after the next Save finds it empty and
					// skips the conversion.
					_data.equipmentItemsBought.Clear();
				}
					
				if ((_data.newEquipmentItemsBought.Count>0))
				{
					Dictionary<string,EquipmentItemData.Data> equipsFromProfile = new Dictionary<string, EquipmentItemData.Data>();
					
					foreach( EquipmentItemData.Data data in _data.newEquipmentItemsBought ) 
					{
						// Indexing the saved entries by profile name lets each inventory item find
						// its own entry regardless of list order.
						equipsFromProfile.Add(data.profileName, data);
					}
					
					string currItemEquipped = string.Empty;
					
					foreach( EquipmentItemData eqdata in equips)
					{
						EquipmentItemData.Data data;
						bool anyKey = equipsFromProfile.TryGetValue(eqdata.GetProfileName(), out data);
											
						if( !anyKey )
						{
							//it happens when we introduce a new equipment after the initial registration
							//in this case we are using the default initialization value of equipment data
							//so dont need to return or break the for 'cause it will be used at next restore
							Debug.LogError("Equipamento inexistente no profile: "+eqdata.GetProfileName());
							continue;
						}
	
						eqdata.Restore(data);
										            
						if( data.equipped )
						{
							// If several restored entries are marked equipped, the last in
							// inventory order wins; with none, the equipped name becomes empty.
							currItemEquipped = data.profileName;
						}
					}
					
					_data.newCurrentEquippedItem = currItemEquipped;
				}
			}
		}
		
		return _data;
	}

	#endregion
	
	#region PropertyHelperMethods
	
	/// <summary>
	/// Each property below reads or writes a field of the shared profile, loading it on first use;
	/// only SoundEnabled saves right away, the rest wait for the next Save.
	/// </summary>
	public static bool ItemFromFacebook
	{
		get
		{
			return getDataSingleton().itemFromFacebook;
		}
		
		set 
		{
			getDataSingleton().itemFromFacebook = value;
		}	
	}
	
	public static ulong PlayTime
	{
		get
		{
			return getDataSingleton().playTime;
		}
		
		set 
		{
			getDataSingleton().playTime = value;
		}		
	}
	
	public static bool AlreadyBoughtItem
	{
		get
		{
			return getDataSingleton().alreadyBoughtItem;
		}		
		
		set 
		{
			getDataSingleton().alreadyBoughtItem = value;
		}		
	}
	
	/// <summary>
	/// Read-only here; UpdateInfo is what raises it.
	/// </summary>
	public static int BestRun
	{
		get
		{
			return getDataSingleton().bestRun;
		}
	}
	
	
	public static bool SoundEnabled
	{
		get
		{
			return getDataSingleton().soundOn;
		}
		set	
		{
			getDataSingleton().soundOn = value;
			Save();
		}
	}
	
	public static bool RunTutorial 
	{
		get 
		{
			return getDataSingleton().runTutorial;
		}
		set
		{
			getDataSingleton().runTutorial = value;
		}
	}
	
	/// <summary>
	/// A profile name of the equipped item, not the index the older format used.
	/// </summary>
	public static string CurrentEquippedItem
	{
		get
		{
			return getDataSingleton().newCurrentEquippedItem;
		}
		
		set
		{
			getDataSingleton().newCurrentEquippedItem = value;
		}
	}
	
	/// <summary>
	/// Returns the profile's own list, so changes made to it are written by the next Save.
	/// </summary>
	public static List<int> MissionsState
	{
		get
		{
			return getDataSingleton().missionsData;
		}
	
		set
		{	
			getDataSingleton().missionsData = value;
		}
	}
	
	public static List<int> ConsumableItemsCount
	{
		get
		{
			return getDataSingleton().consumableItemsCount;
		}
		
		set
		{	
			getDataSingleton().consumableItemsCount = value;
		}
	}
	
	public static List<EquipmentItemData.Data> EquipmentItemsBought
	{
		get
		{
			return getDataSingleton().newEquipmentItemsBought;
		}
		
		set
		{
			getDataSingleton().newEquipmentItemsBought = value;
		}
	}
	
	public static int TotalCoins
	{
		get
		{
			return getDataSingleton().totalCoins;
		}
		
		set
		{	
			getDataSingleton().totalCoins = value;
		}
	}
	
	public static int TapCoins
	{
		get
		{
			return getDataSingleton().tapCoins;
		}
		
		set
		{	
			getDataSingleton().tapCoins = value;
		}
	}
	
	public static int BillingCoins
	{
		get
		{
			return getDataSingleton().billingCoins;
		}
		
		set
		{	
			getDataSingleton().billingCoins = value;
		}
	}
	
	public static string userId
	{
		get
		{
			return getDataSingleton().mOwnID;
		}
		set
		{	
			getDataSingleton().mOwnID = value;
		}
	}
	
	public static int LastRandomEquipPicked
	{
		get
		{
			return getDataSingleton().lastRandomEquipPicked;
		}
		
		set
		{
			getDataSingleton().lastRandomEquipPicked = value;
		}
	}
	
	public static ulong LastNotifyItemsToBuy
	{
		get
		{
			return getDataSingleton().lastNotifyItemsToBuy;
		}
		
		set
		{	
			getDataSingleton().lastNotifyItemsToBuy = value;
		}
	}
	
	public static bool AdEnabled
	{
		get
		{
			return getDataSingleton().adEnabled;
		}
		
		set
		{	
			getDataSingleton().adEnabled = value;
		}
	}
	
	public static ulong PlayAmount
	{
		get
		{
			return getDataSingleton().playAmount;
		}
		
		set
		{	
			getDataSingleton().playAmount = value;
		}
	}
	
	public static int TimesStarted
	{
		get
		{
			return getDataSingleton().timesStarted;
		
		}
		set
		{	
			getDataSingleton().timesStarted = value;
		}
	}
	#endregion
	
	#region HelperMethods
	public static void UpdateInfo()
	{		
		// A run of distance 450 and score 30 adds 450 and 30 to the totals, and with a previous
		// bestRun of 300 the best becomes 450.
		getDataSingleton ().totalDistance += GameResult.Distance;
		getDataSingleton ().totalCoins += GameResult.Score;


		if( getDataSingleton ().bestRun < GameResult.Distance )
		{
			getDataSingleton ().bestRun = GameResult.Distance;

		}
		Save();
	}	
	#endregion
	
	static string FileName 
	{
		get
		{
			// A bare name; GetSaveFileFullPath puts it under the persistent data path.
			return @"game_data.xml";
		}
	}

	/// <summary>
	/// Loads the save from the save file.
	/// </summary>
	static ProfileData Load()
	{
		FileStream stream = null;
		ProfileData data = null;
		
		try
		{
			stream = GetFileStreamRead();
			// A missing or unopenable file gives a fresh profile; a file that fails to decrypt or
			// deserialize ends in the catch and returns null, which getDataSingleton replaces with
			// fresh data.
			if( stream != null )
			{	
				StreamReader reader = new StreamReader(stream);
				string fileString = reader.ReadToEnd();
					
				string decryptData = Decrypt(fileString);
						
				MemoryStream  ms = new MemoryStream();
				StreamWriter writer = new StreamWriter(ms);

				writer.Write(decryptData);
				writer.Flush();
			
				// The writer left the memory stream at its end, so it is rewound before the
				// serializer reads it.
				ms.Seek(0, SeekOrigin.Begin);
					
				XmlSerializer serializer = new XmlSerializer(typeof (ProfileData));

				data = (ProfileData)serializer.Deserialize(ms);
			}
			else
			{
				// The lists start empty rather than null so the Count and foreach calls in
				// getDataSingleton and Save have something to work on.
				data = new ProfileData();

				data.playTime = 0;
				data.alreadyBoughtItem = false;
				data.missionsData = new List<int>();
				data.consumableItemsCount = new List<int>();
				data.newEquipmentItemsBought = new List<EquipmentItemData.Data>();
				data.newCurrentEquippedItem = string.Empty;
			}
		}
		catch(Exception ex)
		{
			Debug.LogWarning("[Profile:Load] Error:" + ex.Message);
		}
		finally
		{
			if(stream != null)
				stream.Close();
		}
		
		return data;
	}


	public static void ResetData()
	{
		// Non-list fields keep ProfileData's defaults, such as sound, tutorial and ads on; nothing
		// is written until the next Save.
		_data = new ProfileData();
		
		_data.playTime = 0;
		_data.alreadyBoughtItem = false;
		_data.missionsData = new List<int>();
		_data.consumableItemsCount = new List<int>();
		_data.newEquipmentItemsBought = new List<EquipmentItemData.Data>();
		_data.newCurrentEquippedItem = string.Empty;
	}

	/// <summary>
	/// Saves the current game state in the save file.
	/// </summary>
	public static void Save()
	{
		if(_data == null)
			return;

		FileStream stream = null;
		
		try
		{	
			// The cast drops the fraction: with lastSaveTime 10.0 and Time.time 75.8, 65 seconds
			// are added.
			_data.playTime += (ulong)(Time.time - lastSaveTime);
			
			lastSaveTime = Time.time;

			//parse all implicated data
			ConsumableItemsCount = new List<int>();
			
			// Counts are stored in inventory order, the same positions getDataSingleton copies
			// them back to on load.
			List<ConsumableItemData> consumableItems = InventoryDispatcher.ConsumableList();
			
			foreach( ConsumableItemData data in consumableItems)
			{
				ConsumableItemsCount.Add(data.count);
			}
						

			List<EquipmentItemData> equips = InventoryDispatcher.EquipmentList();
			
			if( EquipmentItemsBought == null )
				EquipmentItemsBought = new List<EquipmentItemData.Data>();
				
			// Saved entries of equipment not in the inventory are kept, and each inventory item's
			// current data replaces or adds the entry under its profile name.
			Dictionary<string,EquipmentItemData.Data> equipsFromProfile = new Dictionary<string, EquipmentItemData.Data>();
								
			foreach( EquipmentItemData.Data data in EquipmentItemsBought)
			{
				// Two saved entries with the same profile name make Add throw; the catch below
				// logs it and no file is written.
				equipsFromProfile.Add(data.profileName, data);
			}
				
			foreach( EquipmentItemData eqdata in equips)
			{					
				EquipmentItemData.Data data;
				bool anyKey = equipsFromProfile.TryGetValue(eqdata.GetProfileName(), out data);
				
				if( anyKey )
				{
					equipsFromProfile.Remove(eqdata.GetProfileName());
				}
				
				equipsFromProfile.Add(eqdata.GetProfileName(), eqdata.GetData());
					
				// CurrentEquippedItem changes only when some item is equipped; with none, the
				// previous name stays.
				if( eqdata.equipped )
				{
					CurrentEquippedItem = eqdata.GetProfileName();
				}
			}
			
			EquipmentItemsBought = new List<EquipmentItemData.Data>();
			
			foreach( KeyValuePair<string,EquipmentItemData.Data> pair in equipsFromProfile)
			{
				EquipmentItemsBought.Add(pair.Value);	
			}
				
				
			//show saving file's path
			string file = GetSaveFileFullPath();
			Debug.Log("[Profile:Save] path to save : " + file);
				
			// The data is written to a temporary file that then replaces the save, so a failure
			// before that leaves the old save whole.
			stream = GetFileStreamWrite();
			if( stream != null)
			{				
				// The profile is serialized into memory, read back as text and encrypted, so the
				// file holds Base64 text rather than XML.
				XmlSerializer serializer = new XmlSerializer(typeof (ProfileData));
			
				MemoryStream ms = new MemoryStream();
				
				serializer.Serialize(ms, _data);
			
				ms.Seek(0, SeekOrigin.Begin);
				
				StreamReader reader = new StreamReader(ms);
				
				string fileString = reader.ReadToEnd();
				
				string encryptData = Encrypt(fileString);	
				
				StreamWriter writer = new StreamWriter(stream);
								
				writer.Write(encryptData);
				writer.Flush();			
				// The temporary file is closed before it is moved over the save.
				stream.Close();
				// Replace is used when a save exists and Move for the first one; the null backup
				// argument keeps no backup copy.
				if (File.Exists(file))
					File.Replace(file + ".tmp", file, null);
				else
					File.Move(file + ".tmp", file);
			}
			else
			{
				// Without a stream nothing is written and the existing save stays as it was.
				Debug.Log("[Profile:Save] Unable to create stream to save file...");
			}				
		}
		catch(Exception ex)
		{
			// Failures are logged and swallowed; the in-memory profile keeps the state gathered
			// above.
			Debug.LogWarning("[Profile:Save] Error to Write:" + ex.Message);
		}
		finally
		{
			if (stream!=null)
				stream.Close();
		}
	}
	
	#region Crypt Methods
	/// <summary>
	/// Encrypts the UTF-8 bytes with Rijndael in ECB mode and PKCS7 padding under a fixed key and
	/// returns Base64; Decrypt must use the same key, mode and padding to read what this writes.
	/// </summary>
	public static string Encrypt(string toEncrypt)
	{
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes("PLACEHOLDER_KEY_0123456789ABCDEF");
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
		
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        // PKCS7 pads to whole 16-byte blocks, so 20 bytes of input come out as 32 bytes, or 44
        // Base64 characters.
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateEncryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }
	
    /// <summary>
    /// Text that is not valid Base64 or not produced by Encrypt throws here; Load catches that and
    /// returns null.
    /// </summary>
    public static string Decrypt(string toDecrypt)
	{
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes("PLACEHOLDER_KEY_0123456789ABCDEF");
        byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
		
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
		
        return UTF8Encoding.UTF8.GetString(resultArray);
    }
	#endregion
	
	#region File Methods
	
	static string GetSaveFileFullPath()
	{
		return Application.persistentDataPath + "/" + FileName;
	}
	
	/// <summary>
	/// Gets the FileStream for reading in the save file.
	/// </summary>
	/// <returns>The FileStream for reading.</returns>
	static FileStream GetFileStreamRead()
	{
		// Null when the save file is missing or cannot be opened, the second case logged.
		FileStream stream = null;
		
		try
		{
			FileInfo file = new FileInfo(GetSaveFileFullPath());
			
			if( file.Exists )
			{
				stream = file.OpenRead();
			}
		}
		catch (Exception ex)
		{
			Debug.Log("GetFileStreamRead ERROR: " + ex.Message);
		}
		
		return stream;
	}
	
	/// <summary>
	/// Gets the FileStream for writing the temporary file that Save puts in place of the save file.
	/// </summary>
	/// <returns>The FileStream for writing.</returns>
	static FileStream GetFileStreamWrite()
	{
		FileStream stream = null;
		
		try
		{
			// Save writes to the save path plus ".tmp"; a leftover temporary file is deleted
			// before a new one is created.
			FileInfo file = new FileInfo(GetSaveFileFullPath() + ".tmp");
			
			if (!file.Exists)
			{
				stream = file.Create();
			}
			else
			{
				file.Delete();
				stream = file.Create();
			}
		}
		catch (Exception ex)
		{
			Debug.Log("GetFileStreamWrite ERROR: " + ex.Message);
		}
		
		return stream;
	}
	#endregion	
}
