/*
 * Level holds one difficulty step's distance threshold and speed increase. LevelManager numbers
 * its list in order and advances through it as running distance grows, subscribing to
 * GameManager's running-distance event in Awake and unsubscribing in OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class Level : MonoBehaviour {
	
	public static string
		EASY = "Easy",
		MEDIUM = "Medium",
		HARD = "Hard",
		EXTREME = "Extreme";
		
	public string mode;
	public float distance;
	public float speedIncrease;
	
	public float Distance {
		get {
			return distance;
		}
	}
	
	public float SpeedIncrease {
		get {
			return speedIncrease;
		}
	}
	
	private int index;
	public int Index{
		get{
			return index;
		}
		set{
			index = value;
		}
	}
}

public class LevelManager : MonoBehaviour {
	
	public delegate void LevelHandler(Level level);
    
    public static event LevelHandler OnLevelUpdated;
	
	public List<Level> levels;
	
	private Level currentLevel;
	private Dictionary<int, Level> levelDictionary;
	
	public static Level CurrentLevel {
		get {
			if (Instance == null) return null;
			// Falls back to the first level before Awake has set currentLevel; an empty list makes
			// this index fail.
			if ( Instance.currentLevel == null ) return Instance.levels[0];
			return Instance.currentLevel;
		}
	}

	static LevelManager _instance;
	
	static LevelManager Instance {
		get {
			if ( _instance == null ) {
				_instance = (LevelManager) GameObject.FindObjectOfType(typeof(LevelManager));
			}
			
			if ( _instance == null ) {
				Debug.Log ( "LevelManager not loaded." );
			}
			
			return _instance;
		}
	}
	
	void Awake () {
		_instance = this;
        GameManager.OnRunningDistanceUpdated += 
            new GameManager.IntHandler(OnRunningDistanceUpdated);

		int index = 0;
		// Indices follow list order, 0, 1, 2 and so on, so the dictionary keys are unique.
		levels.ForEach(l=>l.Index = index++);
		
		levelDictionary = levels.ToDictionary(l=> l.Index);
		currentLevel = levelDictionary[0];
	}

    void OnDestroy () {
        GameManager.OnRunningDistanceUpdated -=
            new GameManager.IntHandler(OnRunningDistanceUpdated);
    }
    
    /// <summary>
    /// Distance is the threshold for leaving a level. With level 0 at 500, a report of 520 meters
    /// makes level 1 current and raises OnLevelUpdated. The move is at most one level per call, and
    /// the last level never advances.
    /// </summary>
    void OnRunningDistanceUpdated (int meters) {
        
        if ( meters >= currentLevel.Distance &&
			levelDictionary.ContainsKey(currentLevel.Index + 1) ) {
            currentLevel = levelDictionary[currentLevel.Index + 1];
            if ( OnLevelUpdated != null ) {
                OnLevelUpdated(currentLevel);
            }
        }
        
    }
}
