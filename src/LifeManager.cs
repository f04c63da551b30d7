/*
 * Keeps the player's remaining lives as a scene singleton and reports each change through
 * GameManager.LivesUpdated. Awake and ResetLife set lives from GameManager.InitialLives and clear
 * hasContinue, which GameOver reads to choose between the continue popup and the results scene.
 */
using UnityEngine;
	
public class LifeManager : MonoBehaviour {
	
	[HideInInspector] public int lives;
	
	[HideInInspector] public int maxLives;
	
	static LifeManager _instance;
	
	public bool hasContinue;
	
	void Awake() {
		_instance = this;
		ResetLife();
	}
	
	public bool HasContinue () {
		Debug.Log("Has Continue: "+hasContinue);
		return hasContinue;
	}
	
	public void SetMaxLife (int lives) {
		maxLives = lives;
		this.lives = lives;
		UpdateLife();
	}
	
	public void SetLife (int lives) {
		this.lives = lives;
		UpdateLife();
	}
	
	/// <summary>
	/// Not clamped; repeated hits can take lives below zero.
	/// </summary>
	public void DecreaseLife () {
		lives--;
		UpdateLife();
	}
	
	public void ZeroLife () {
		lives = 0;
		UpdateLife();
	}
	
	void UpdateLife () {
		GameManager.LivesUpdated(lives);
	}
	
	public void ResetLife () {
		lives = GameManager.InitialLives;
		hasContinue = false;
		UpdateLife();
	}
	
	public static LifeManager Instance {
		get {
			if (_instance == null) {
				_instance = (LifeManager) FindObjectOfType (typeof(LifeManager));
			}
			return _instance;
		}
	}
}
