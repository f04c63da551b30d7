/*
 * Acts as the scene-wide hub for a run: a lazily found singleton holding run counters (score,
 * flying score, power-ups, blessed stones, best run) that relays gameplay notifications through
 * static events. Many static entry points return quietly when no instance exists, then update
 * counters, raise the matching events and forward score and distance to GameResult. Awake
 * registers the instance, resets GameResult, raises OnGameLoaded and copies initialLives into
 * LifeManager.maxLives. Pause and ForcePause drive Time.timeScale. CharacterHit costs a life when
 * running or drops a flying character back to running. CharacterDead starts the GameOver
 * coroutine, which opens the continue popup or loads the results scene.
 */
using System.Collections;
using UnityEngine;
	
public class GameManager : MonoBehaviour
{
	
	public delegate void VoidHandler();
	public delegate void IntHandler(int val);
	public delegate void EnemyHandler(Character.Skill skill);
	
	public bool pause;
	
	public Character character;
	
	/// <summary>
	/// Pairs a behaviour with an optional background so that one terrain set switches as a unit;
	/// CharacterChanged turns one set on and the other off.
	/// </summary>
	[System.Serializable]
	public class Scenery
	{
		public MonoBehaviour controller;
		public GameObject background;
		
		/// <summary>
		/// controller must be assigned; background is skipped when null.
		/// </summary>
		public void SetEnable (bool enabled)
		{
			controller.enabled = enabled;
			if (background) {
				background.SetActiveRecursively(enabled);
			}
		}
	}
	
	public Scenery platformScenery;
	
	public Scenery trunkScenery;
	
	public LifeManager lifeManager{ get; set;}
	
	public int initialLives = 3;
	/// <summary>
	/// Reads 0 with no manager; LifeManager.ResetLife takes its starting lives from here.
	/// </summary>
	public static int InitialLives{
		get{
			if ( Instance == null ) return 0;
			return Instance.initialLives;
		}
	}
	
	public static int Lives{
		get{
			if ( Instance == null ) return 0;
			// The null check covers only the GameManager; lives are read from LifeManager's own
			// singleton, not from the lifeManager property.
			return LifeManager.Instance.lives;
		}
	}

	public static int TotalScore {
		get {
			if ( Instance == null ) return 0;
			return Instance.totalScore;
		}
	}

	public static Character Character {
		get {
			if ( Instance == null ) return null;
			return Instance.character;
		}
	}
	
	public Transform storage;
	protected static Transform globalStorage;
	/// <summary>
	/// Resolved once and cached in a static field: the inspector storage is used if present,
	/// otherwise a new "Storage" object is created; later calls return the cache without looking at
	/// Instance again.
	/// </summary>
	public static Transform Storage{
		get{
			if ( globalStorage == null ) {
				if ( Instance == null || Instance.storage == null ) { 
					globalStorage = new GameObject("Storage").transform;
				} else {
					globalStorage = Instance.storage;
				}
			}
			return globalStorage;
		}
	}

	static GameManager _instance;
	
	protected SpecialSkillsManager specialSkillsManager;
	
	bool plaqueInserted;
	
	int bestRun;
	public static int BlessedStones{
		get{
			if ( Instance == null ) return 0;
			return Instance.blessedStones;
		}
	}
	
	public static int PowerUps{
		get{
			if ( Instance == null ) return 0;
			return Instance.powerUps;
		}
	}
	
	public static int BestRun{
		get{
			// int.MinValue with no manager, so ShouldShowBestRun's BestRun <= 0 test rejects it.
			if ( Instance == null ) return int.MinValue;
			return Instance.bestRun;
		}
	}
	
	int blessedStones;
	int powerUps;
	int totalScore;
	int flyingScore;
	
	/// <summary>
	/// Scaled seconds waited in GameOver: gameOverTime always, zeroLifeTime added on zero-life
	/// deaths, missionTime when a mission dialog is pending; all three give 0.5 + 1.7 + 1.7 = 3.9.
	/// </summary>
	float gameOverTime = 0.5f;
	float zeroLifeTime = 1.7f;
	float missionTime = 1.7f;
	
	public static float UpdateTime = 0.2f;
	
	/// <summary>
	/// Static events hold their subscribers, so listeners must unsubscribe when destroyed, as
	/// LevelManager does in OnDestroy.
	/// </summary>
	public static event VoidHandler OnGameLoaded;
	public static event VoidHandler OnGameUnloaded;
	public static event IntHandler OnLivesUpdated;
	public static event VoidHandler OnEnemyEvaded;
	public static event EnemyHandler OnEnemyNeutralized;
	public static event VoidHandler OnTwoEnemiesNeutralized;
	public static event IntHandler OnPowerUpPicked;
	public static event IntHandler OnFlyingScoreUpdated;
	public static event IntHandler OnScoreUpdated;
	public static event VoidHandler OnOutOfScreen;
	public static event VoidHandler OnEdgeJump;
	public static event VoidHandler OnDoubleJumping;
	public static event IntHandler OnCharacterDead;
	public static event IntHandler OnDistanceUpdated;
	public static event IntHandler OnFlightDistanceUpdated;
	public static event IntHandler OnRunningDistanceUpdated;
	
	public static event VoidHandler OnTrampolineUsed;
	public static event VoidHandler OnExtensionUsed;
	
	/// <summary>
	/// Lazy scene search used before Awake has run; Awake overwrites it with this.
	/// </summary>
	public static GameManager Instance {
		get {
			if (_instance == null) {
				_instance = (GameManager) FindObjectOfType (typeof(GameManager));
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// OnGameLoaded is raised before lifeManager and the counters are set, so handlers must not
	/// rely on them.
	/// </summary>
	void Awake() {
		_instance = this;
		
		GameResult.Reset();
		
		if (OnGameLoaded != null) {
			OnGameLoaded();
		}
	
		lifeManager = LifeManager.Instance;
		specialSkillsManager = SpecialSkillsManager.Instance;
		
		bestRun = Profile.BestRun;
		
		blessedStones = 0;
		powerUps = 0;
		
		LifeManager.Instance.maxLives = initialLives;
	}
	
	void Start()
	{
		// Incremented every time this scene starts, restarts included.
		Profile.numberTries++;
	}
	
	void OnDestroy() {
		if(OnGameUnloaded != null){
			OnGameUnloaded();
		}
	}
	
	bool waitMissionDialog;
	
	public static void WaitMissionDialog(bool wait)
	{
		if ( Instance == null ) return;
		Instance.waitMissionDialog = wait;
	}
	
	/// <summary>
	/// Returns true once per plaque: the first call whose point exceeds BestRun sets
	/// plaqueInserted, and later calls return false until RecordPlaqueNotViewed clears it. With
	/// BestRun 500, point 400 gives false and leaves the flag clear; point 501 gives true.
	/// </summary>
	public static bool ShouldShowBestRun(float point)
	{
		if ( Instance == null ) return false;
		if ( Character.myTransform == null ) return false;
		if ( point <= 0 ) return false;
		if ( BestRun <= 0 ) return false;
		if ( RecordPlaque.Viewed ) return false;
		if ( Instance.plaqueInserted ) return false;
		Instance.plaqueInserted = point > BestRun;
		return Instance.plaqueInserted;
	}
	
	public static bool isPaused()
	{
		return Instance.pause;
	}
	
	/// <summary>
	/// Unpausing is refused while the tutorial holds a pause; pausing always goes through.
	/// </summary>
	public static void Pause (bool on)
	{
		if (TutorialInfo.Instance.isPaused () && !on) {
			return;
		}
		ForcePause (on);
	}
	
	public static void ForcePause (bool on)
	{
		Instance.pause = on;
		// A timeScale of 0 freezes scaled time and everything that waits on it.
		Time.timeScale = on ? 0 : 1;
	}
	
	/// <summary>
	/// Counts and saves the play, unpauses, puts the character in its initial mode, then starts
	/// either the tutorial or the consumables HUD.
	/// </summary>
	public static void Play ()
	{
		Profile.PlayAmount++;
		Profile.Save();
		Pause (false);
		
		Character.Instance.GoToInitialMode ();
		
		if (Profile.RunTutorial) {
			Tutorial.Run ();
		} else {
			HUDConsumableItensControl.Instance.Show();
		}
		
		Debug.Log("Play");
	}
	
	/// <summary>
	/// Sets the pause flag directly rather than through ForcePause, so Time.timeScale is not
	/// touched here.
	/// </summary>
	public static void Revive () {
		Instance.character.Reset ();
		LifeManager.Instance.ResetLife ();
		AvatarChangesManager.Instance.DisableChanges();
		Instance.pause = false;
		AvatarChangesManager.Instance.reviveEffect.gameObject.active = true;
	}
	
	/// <summary>
	/// Plaque não vista, permite novo processamento sobre plaque.
	/// </summary>
	public static void RecordPlaqueNotViewed () {
		if ( !Instance ) return;
		Instance.plaqueInserted = false;
	}
	
	public static void RegisterEnemy (Enemy enemy) {
		if ( Instance == null ) return;
		// Raises exactly one of the two events, depending on enemy.Neutralized; the neutralized
		// event carries the skill that did it.
		if (!enemy.Neutralized) {
			if ( OnEnemyEvaded != null ) {
				OnEnemyEvaded();
			}
		}
		if (enemy.Neutralized) {
			if ( OnEnemyNeutralized != null ) {
				OnEnemyNeutralized(enemy.NeutralizedBy);
			}
		}
	}
	
	public static void TwoEnemiesNeutralized () {
		if ( Instance == null ) return;
		if ( OnTwoEnemiesNeutralized != null ) {
			OnTwoEnemiesNeutralized();
		}
	}
	
	public static void PickUpGrabbed (Pickup pickup) {
		if ( Instance == null ) return;
		// Power-ups raise OnPowerUpPicked with the new count; blessed stones are only counted; any
		// other pickup type is ignored.
		switch (pickup.type) {
			
		case Environment.Stuff.PowerUp:
			Instance.powerUps++;
			if ( OnPowerUpPicked != null )
				OnPowerUpPicked(Instance.powerUps);
			break;
			
		case Environment.Stuff.BlessedStone:
			Instance.blessedStones++;
			break;
			
		default:
			break;
		}
	}
	
	public static void CharacterOutOfScreen () {
		if ( Instance == null ) return;
		if ( OnOutOfScreen != null ) {
			OnOutOfScreen();
		}
	}
	
	/// <summary>
	/// Raises total, running and flying distance events in that order; LevelManager advances levels
	/// on the running value. Only the total is recorded in GameResult.
	/// </summary>
	public static void CharacterDistanceUpdated (int total, int running, int flying) {
		if ( Instance == null ) return;
		if ( OnDistanceUpdated != null ) OnDistanceUpdated(total);
		if ( OnRunningDistanceUpdated != null ) OnRunningDistanceUpdated(running);
		if ( OnFlightDistanceUpdated != null ) OnFlightDistanceUpdated(flying);
		
		GameResult.RegisterDistance(total);
	}
	
	public static void CharacterDoubleJumping () {
		if ( Instance == null ) return;
		if ( OnDoubleJumping != null ) {
			OnDoubleJumping();
		}
	}
	
	public static void CharacterJumpedOnTheEdge () {
		if ( Instance == null ) return;
		if ( OnEdgeJump != null ) {
			OnEdgeJump();
		}
	}
	
	public static void Score (int score) {
		if ( Instance == null ) return;
		// A score of 0 leaves the total unchanged and returns before any event. Example: total 100
		// and score 20 while flying gives total 120 and flying score +20; both events fire and
		// GameResult records 120.
		float initialScore = Instance.totalScore;
		Instance.totalScore += score;
		if ( Character.mode == global::Character.Mode.Flying) {
			Instance.flyingScore += score;
		}
		if ( initialScore == Instance.totalScore ) return;
		
		if ( OnFlyingScoreUpdated != null )
			OnFlyingScoreUpdated (Instance.flyingScore);
		if ( OnScoreUpdated != null )
			OnScoreUpdated (Instance.totalScore);
		
		GameResult.RegisterScore (Instance.totalScore);
	}
	
	public static void TrampolineUsed () {
		if ( Instance == null ) return;
		if ( OnTrampolineUsed != null ) OnTrampolineUsed();
	}
	
	public static void ExtensionUsed () {
		if ( Instance == null ) return;
		if ( OnExtensionUsed != null ) OnExtensionUsed();
	}
	
	public static void BlessedStonePicked () {
		Instance.character.TransformToMode(Character.Mode.Flying);
	}
	
	/// <summary>
	/// With nature's essence active the enemy dies and nothing else happens. Otherwise the hit is
	/// shown; running loses one life, flying falls back to running with no life lost, and any other
	/// mode gets only the visual hit.
	/// </summary>
	public static void CharacterHit (Enemy enemy) {
		
		if ( AvatarChangesManager.NaturesEssenceEnabled() ) {
			enemy.Die(Character.Skill.NatureEssence);
			return;
		}
		
		AvatarChangesManager.EnableVisualHit();
		
		switch (Instance.character.mode) {
		case Character.Mode.Running:
			Instance.lifeManager.DecreaseLife ();
			Running.Instance.AnimationHit();
			break;
		case Character.Mode.Flying:
			Instance.character.TransformToMode(Character.Mode.Running);
			Flying.Instance.ShowDeathAnimation();
			break;
		}
	}
	
	/// <summary>
	/// Example: a zero-life death waits 0.5 + 1.7 = 2.2 scaled seconds. Time is slowed to 0.6 while
	/// the coroutine waits.
	/// </summary>
	public static void CharacterDead (bool zeroLife) {
		
		Instance.character.mode = Character.Mode.Dead;
		
		if ( OnCharacterDead != null ) {
			OnCharacterDead(Character.TotalDistance);
		}
		
		float totalTime = Instance.gameOverTime;
		if (zeroLife) {
			totalTime += Instance.zeroLifeTime;
		}
		
		Instance.StartCoroutine (GameOver(totalTime));
		Time.timeScale = 0.6f;
	}
	
	/// <summary>
	/// Called by LifeManager on every change to lives.
	/// </summary>
	public static void LivesUpdated (int lives) {
		if ( OnLivesUpdated != null ) {
			OnLivesUpdated(lives);
		}
	}
	
	public static void CharacterChanged (Character.Mode mode) {
		if ( Instance == null ) return;
		// Other modes such as Dead leave the current scenery as it is.
		if (mode != Character.Mode.Running && mode != Character.Mode.Flying) {
			return;
		}
		Instance.platformScenery.SetEnable(mode == Character.Mode.Running);
		Instance.trunkScenery.SetEnable(mode == Character.Mode.Flying);
	}
	
	public static IEnumerator GameOver (float gameOverTime) {
		yield return new WaitForSeconds(gameOverTime);
		// The continue check happens only after all waits, so hasContinue can still be set during
		// them.
		if (Instance.waitMissionDialog) {
			yield return new WaitForSeconds(Instance.missionTime);
		}
		if (Instance.lifeManager.HasContinue()) {
			AskForContinue ();
		} else {
			AdsBinding.ShowAdsWhenLifeEnd();
			Application.LoadLevel("ResultsScene");
		}
	}
	
	public static void AskForContinue () {
		ContinuePopupControl.Open();
	}
}
