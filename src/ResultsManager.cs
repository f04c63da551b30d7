using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Responsible for all actions in the Results screen.
/// </summary>
public class ResultsManager : MonoBehaviour 
{
	#region Inspector params
	
	/// <summary>
	/// The meters text.
	/// </summary>
	public SpriteText meters;

	/// <summary>
	/// The collected text.
	/// </summary>
	public SpriteText collected;

	/// <summary>
	/// The best run text.
	/// </summary>
	public SpriteText bestRun;

	/// <summary>
	/// The total coins text.
	/// </summary>
	public SpriteText totalCoins;

	/// <summary>
	/// The loading scene.
	/// </summary>
	public LoadingScene loadingScene;
	
	/// <summary>
	/// The "new best" sprite.
	/// </summary>
	public SimpleSprite newBest;

	/// <summary>
	/// The offer item popup.
	/// </summary>
	public OfferItemPopup offerItemPopup;

	/// <summary>
	/// The mission1.
	/// </summary>
	public UIMission mission1;

	/// <summary>
	/// The mission2.
	/// </summary>
	public UIMission mission2;

	/// <summary>
	/// The mission3.
	/// </summary>
	public UIMission mission3;
	
	#endregion
	
	#region Private fields
	
	/// <summary>
	/// Maps slot indices 0 to 2 onto the three mission widgets used by ShowMissions.
	/// </summary>
	private Dictionary<int,UIMission> missionDictionary;
	/// <summary>
	/// Mission reward coins added during this visit, fed into the coins-earned analytics bucket.
	/// </summary>
	private int coinsBonus;
	/// <summary>
	/// True when the previous scene was not the game scene, meaning rewards for this run were
	/// already granted; returning here must not pay them twice.
	/// </summary>
	private bool gameCalculated;
	
	#endregion
	
	#region MonoBehaviours
	
	private void Awake()
	{
		Debug.Log( "ResultsManager.Awake" );
		
		missionDictionary = new Dictionary<int, UIMission>();
		missionDictionary.Add( 0, mission1 );
		missionDictionary.Add( 1, mission2 );
		missionDictionary.Add( 2, mission3 );
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		Debug.Log( "ResultsManager.Start" );
		
		// The new-best check compares against BestRun before Profile.UpdateInfo runs, so it
		// reflects the run just finished.
		gameCalculated = InterfaceFlow.GetPreviousLastScene().Equals( "GameScene" ) == false;
		bool isNewBest = GameResult.Distance > Profile.BestRun;
		if( !gameCalculated )
		{
			// Add bonus coins to the total coins
			if( isNewBest )
				Profile.TotalCoins += 150;
			// Order matters: coins bonus is applied before UpdateInfo and before ShowMissions adds
			// mission coins and Profile.Save persists them.
			Profile.UpdateInfo();
		}
		
		// Display all the data on screen
		ShowMissions();
		ShowDistance();
		ShowCollectedCrystals();
		ShowBestRun();
		ShowTotalCoins();
		
		newBest.gameObject.active = isNewBest;
		
		// Due to the retry mechanic, need to check if the game was already calculated
		if( !gameCalculated )
		{
			// Update the leaderboard if the player had a best run
			Leaderboard.UpdateScore( GameResult.Distance );

			// Save all the information in the #profile#
			Profile.Save();

			// Notify the MissionManager
			MissionManager.Persist();
			
			// Build the analytics event data
			Dictionary<string,string> events = new Dictionary<string, string>();
			events.Add( "Distance at death", GetDistanceAtDeath() );
			events.Add( "Crystals collected", GetCrystalsCollected() );
			events.Add( "Coins earned", GetCoinsEarned() );
			
			EquipmentItemData equipment = InventoryDispatcher.EquippedEquipment();
			if( equipment )
			{
				events.Add( "Type of amulet used", equipment.name + " " + equipment.level );
			}
			else
			{
				events.Add( "Type of amulet used", "None" );
			}
			events.Add( "Number of eagle forms", GetNumberOfEagleForms() );
		}
		
		// Notify the alert manager if the player can buy an item
		Alert.NotifyItemsToBuy();
	}

	#endregion
	
	#region Public methods
	
	/// <summary>
	/// Offers an item, then loads the game.
	/// </summary>
	public void PlayAgain()
	{
		Debug.Log( "ResultsManager.PlayAgain" );
		
		// Removed first, so repeated presses leave LoadGame on OnClose once.
		offerItemPopup.OnClose -= LoadGame;
		offerItemPopup.OnClose += LoadGame;
		offerItemPopup.TryToOpen();
	}
	
	/// <summary>
	/// Opens the ranking.
	/// </summary>
	public void OpenRanking()
	{
		Debug.Log( "ResultsManager.OpenRanking" );
		Leaderboard.Open();
	}

	/// <summary>
	/// Opens the store.
	/// </summary>
	public void OpenStore()
	{
		Debug.Log( "ResultsManager.OpenStore" );
			
		Application.LoadLevel( "EquipScene" );
	}
	
	#endregion
	
	#region Private methods

	/// <summary>
	/// Loads the game.
	/// </summary>
	private void LoadGame()
	{
		Debug.Log( "ResultsManager.LoadGame" );
		
		loadingScene.gameObject.SetActiveRecursively( true );
	}

	/// <summary>
	/// Shows the missions.
	/// </summary>
	private void ShowMissions()
	{
		Debug.Log( "ResultsManager.ShowMissions" );
		
		List<Mission> currentMissions = MissionManager.CurrentMissions();
		// Always fills three slots; missing missions hide their widget. Each completed mission
		// pays 300 coins, e.g. two completed gives 600.
		for( int i = 0; i < 3; i++ )
		{
			Mission mission = (i < currentMissions.Count) ? currentMissions[i] : null;
			UIMission uiMission = missionDictionary[i];
			if( mission == null )
			{
				uiMission.gameObject.SetActiveRecursively(false);
				continue;
			}
			uiMission.Title = mission.Title;
			uiMission.Icon = mission.Icon;

			if( !mission.Completed ) continue;

			// Display of the check and coins still happens on a revisit; only the payout is
			// skipped.
			if( !gameCalculated ) // Prevents add coins when return to this view (player retry)
			{
				Profile.TotalCoins += 300;
				coinsBonus += 300;
			}
			
			// Flurry event
			Dictionary<string,string> events = new Dictionary<string,string>();
			events.Add( "Mission name", mission.Title );			
			
			uiMission.Icon = mission.Icon;
			uiMission.Check( true );
			uiMission.ShowCoins( true );
		}
	}

	/// <summary>
	/// Shows the distance.
	/// </summary>
	private void ShowDistance()
	{
		Debug.Log( "ResultsManager.ShowDistance" );
		
		meters.Text = GameResult.Distance.ToString();
	}

	/// <summary>
	/// Shows the collected crystals.
	/// </summary>
	private void ShowCollectedCrystals()
	{
		Debug.Log( "ResultsManager.ShowCollectedCrystals" );
		
		collected.Text = GameResult.Crystals.ToString();
	}

	/// <summary>
	/// Shows the best run.
	/// </summary>
	private void ShowBestRun()
	{
		Debug.Log( "ResultsManager.ShowBestRun" );
		
		bestRun.Text = Profile.BestRun.ToString();
	}

	/// <summary>
	/// Shows the total coins.
	/// </summary>
	private void ShowTotalCoins()
	{
		Debug.Log( "ResultsManager.ShowTotalCoins" );
		
		totalCoins.Text = Profile.TotalCoins.ToString();
	}
	
	/// <summary>
	/// Buckets are upper bounds handed to NumberGroups.Get, ending with float.MaxValue as a
	/// catch-all.
	/// </summary>
	private string GetNumberOfEagleForms()
	{
		Debug.Log( "ResultsManager.GetNumberOfEagleForms" );
		
		int numberOfEagleForms = Flying.Instance.numberOfEagleForms;
		Dictionary<string,float> levels = new Dictionary<string, float>();
		levels.Add( "(0) feather" , 0f );
		levels.Add( "(1 to 2) feathers", 2f );
		levels.Add( "(2 to 4) feathers", 4f );
		levels.Add( "(5 to 6) feathers", 6f );
		levels.Add( "(More than 7) feathers", float.MaxValue );
		return NumberGroups.Get( levels, numberOfEagleForms );		
	}
	
	private string GetCrystalsCollected()
	{
		Debug.Log( "ResultsManager.GetCrystalsCollected" );
		
		int crystalsCollected = GameResult.Crystals;
		Dictionary<string,float> levels = new Dictionary<string, float>();
		levels.Add( "(0 to 100) Crystals", 100 );
		levels.Add( "(100 to 200) Crystals", 200 );
		levels.Add( "(200 to 300) Crystals", 300 );
		levels.Add( "(300 to 400) Crystals", 400);
		levels.Add( "(400 to 500) Crystals", 500 );
		levels.Add( "More than 500) Crystals", float.MaxValue );
		return NumberGroups.Get( levels, crystalsCollected );
	}	

	private string GetCoinsEarned()
	{
		Debug.Log( "ResultsManager.GetCoinsEarned" );
		
		// Crystals plus mission bonus; the 150 new-best bonus is not counted here.
		int coinsEarned = GameResult.Crystals + coinsBonus;
		Dictionary<string,float> levels = new Dictionary<string, float>();
		levels.Add( "(0 to 100) Coins", 100 );
		levels.Add( "(100 to 200) Coins", 200 );
		levels.Add( "(200 to 300) Coins", 300 );
		levels.Add( "(300 to 400) Coins", 400);
		levels.Add( "(400 to 500) Coins", 500 );
		levels.Add( "More than 500) Coins", float.MaxValue );
		
		return NumberGroups.Get( levels, coinsEarned );
	}
	
	private string GetDistanceAtDeath()
	{
		Debug.Log( "ResultsManager.GetDistanceAtDeath" );
		
		int distanceAtDeath = GameResult.Distance;
		Dictionary<string, float> levels = new Dictionary<string, float>();
		levels.Add( "(0 to 200) m", 200 );
		levels.Add( "(200 to 500) m", 500 );
		levels.Add( "(500 to 800) m", 800 );
		levels.Add( "(800 to 1100) m", 1100 );
		levels.Add( "(1100 to 1500) m", 1500 );
		levels.Add( "(1500 to 2000) m", 2000 );
		levels.Add( "(More than 2000) m", float.MaxValue );		
		
		return NumberGroups.Get( levels, distanceAtDeath );
	}
	
	#endregion
}
