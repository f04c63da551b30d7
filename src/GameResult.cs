/*
 * Holds the score and distance of the current run in one scene object and exposes them through
 * static members, which return 0 or do nothing when no such object exists. Instance finds the
 * object lazily when Awake has not set it, while Reset only clears an instance already known.
 */
using UnityEngine;

public class GameResult : MonoBehaviour {
	int distance;
	int score;
	
	private static GameResult _instance;
	
	private static GameResult Instance {
		get {
			if (_instance == null) {
				_instance = (GameResult) FindObjectOfType (typeof (GameResult));
			}
			return _instance;
		}
	}
	
	void Awake () {
		_instance = this;
	}
	
	void OnApplicationQuit () {
		_instance = null;
	}
	
	void Clear () {
		score = 0;
		distance = 0;
	}
	
	public static void Reset () {
		if (_instance == null) {
		    return;
		}
		
		_instance.Clear ();
	}
	
	public static int Score {
		get {
			if (Instance == null) {
				return 0;
			}
			
			return Instance.score;
		}
	}
	
	public static int Distance {
		get {
			if (Instance == null) {
				return 0;
			}

			return Instance.distance;
		}
	}
	
	public static int Crystals {
		get {
			if (Instance == null) {
				return 0;
			}
			
			return Instance.score;
		}
	}
	
	public static void RegisterScore (int score) {
		if (Instance == null) {
			return;
		}
		
		Instance.score = score;
	}

	public static void RegisterDistance (int distance) {
		if (Instance == null) {
			return;
		}
		
		Instance.distance = distance;
	}
	
	float startTime;
	
	public static float GameTime {
		get {
			if (Instance == null) {
				return 0;
			}
			
			// Seconds since the first level load this object saw; startTime stays put on later
			// loads because it is no longer 0.
			return Time.time - Instance.startTime;
		}
	}
	
	void OnLevelWasLoaded (int level) {
		if (startTime == 0) {
			startTime = Time.time;
		}
	}
}
