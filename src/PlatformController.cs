/*
 * Keeps a queue of live platforms and hands out platform prefabs by size and pickup prefabs by
 * kind. On each frame it asks the current level's selector for a new platform when fewer than two
 * are queued. It drops the front platform once the character has passed its end; the dropped
 * platform is held in oldPlatform and destroyed only at the next removal or on disable. Static
 * helpers let other code record where pickups were last placed, set their spacing, and ask whether
 * another may spawn now.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PlatformController : MonoBehaviour {
	public Platform initialPlatform;
	public Platform defaultPlatform;
	public List<PlatformSelector> selectors;
	public Collider spawnArea;
	public List<Platform> largest;
	public List<Platform> large;
	public List<Platform> medium;
	public List<Platform> small;
	public List<Platform> smallest;
	public GameObject blessedStone;
	public GameObject energy;
	public GameObject energyBonus;
	public GameObject powerUp;	
	public GameObject randomEquip;
	public GameObject enemy;
	public GameObject trampoline;
	public GameObject recordPlaque;
	
	Transform parent;
	Character character;
	
	/// <summary>
	/// The front entry is the platform the character is on and the back entry is the newest;
	/// entries are cast from Environment to Platform.
	/// </summary>
	LinkedList<Environment> queue = new LinkedList<Environment>();
	
	bool started;
	Vector3 lastBlessedStone;
	Vector3 lastPowerUp;
	Vector3 lastTrampoline;
	bool trampolineSpawned;
	Vector3 spawnInterval;
	Vector3 trampolineInterval;	
	
	PlatformSelector selector;
	
	Dictionary<string, PlatformSelector> selectorDictionary;
	List<Platform> allPlatforms;
	Dictionary<Platform.Size, List<Platform>> platformsDictionary;
	Dictionary<Environment.Stuff, GameObject> stuffDictionary;
	
	static public List<Platform> AllPlatforms {
		get {
			if (Instance == null) return new List<Platform>();
			return Instance.allPlatforms;
		}
	}
	
	static public Platform CurrentPlatform {
		get {
			if (Instance == null) return null;
			return Instance.currentPlatform;
		}
	}
	
	static public Platform NextPlatform {
		get {
			if (Instance == null) return null;
			return Instance.nextPlatform;
		}
	}
	
	static public Bounds SpawnBounds {
		get {
			if (Instance == null || Instance.spawnArea == null || !Instance.spawnArea.gameObject.active)
				return new Bounds(new Vector3(0, 5, 0), new Vector3(0, 10, 0));
			return Instance.spawnArea.bounds;
		}
	}
	
	Platform oldPlatform;
	
	public Platform currentPlatform {
		// Needs a non-empty queue, because First is null on an empty LinkedList.
		get { return (Platform) queue.First.Value; }
	}
	public Platform nextPlatform {
		get {
			if (queue.First.Next != null)
				return (Platform) queue.First.Next.Value;
			return null;
		}
	}
	
	Platform firstPlatform {
		get { return (Platform) queue.First.Value; }
	}
	Platform lastPlatform {
		get { return (Platform) queue.Last.Value; }
	}
	
	static PlatformController _instance;
	/// <summary>
	/// Looks up the controller lazily in the scene and logs when none exists, so every static
	/// helper returns a default in that case.
	/// </summary>
	static PlatformController Instance {
		get {
			if (_instance == null) {
				_instance = (PlatformController) GameObject.FindObjectOfType(typeof(PlatformController));
			}
			if (_instance == null)
				Debug.Log("PlatformController not loaded.");
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
		character = GameManager.Character;
		
		LevelManager.OnLevelUpdated += OnLevelUpdated;
		
		// An int.MaxValue interval makes the distance tests in ShouldSpawn fail until
		// SetStuffInterval sets a real spacing.
		spawnInterval = new Vector3(int.MaxValue, 0, 0);
		trampolineInterval = new Vector3(int.MaxValue, 0, 0);
		
		parent = transform;
		
		// ToDictionary throws if two selectors share the same level string.
		selectorDictionary =
			selectors.ToDictionary(s => s.level);
		allPlatforms = new List<Platform>();
		allPlatforms.AddRange(smallest);
		allPlatforms.AddRange(small);
		allPlatforms.AddRange(medium);
		allPlatforms.AddRange(large);
		allPlatforms.AddRange(largest);
		
		platformsDictionary = new Dictionary<Platform.Size, List<Platform>>();
		platformsDictionary.Add(Platform.Size.Largest, largest);
		platformsDictionary.Add(Platform.Size.Large, large);
		platformsDictionary.Add(Platform.Size.Medium, medium);
		platformsDictionary.Add(Platform.Size.Small, small);
		platformsDictionary.Add(Platform.Size.Smallest, smallest);
		
		stuffDictionary = new Dictionary<Environment.Stuff, GameObject>();
		stuffDictionary.Add(Environment.Stuff.BlessedStone, blessedStone);
		stuffDictionary.Add(Environment.Stuff.Energy, energy);
		stuffDictionary.Add(Environment.Stuff.EnergyBonus, energyBonus);
		stuffDictionary.Add(Environment.Stuff.PowerUp, powerUp);
		stuffDictionary.Add(Environment.Stuff.RandomEquip, randomEquip);
		stuffDictionary.Add(Environment.Stuff.Enemy, enemy);
		stuffDictionary.Add(Environment.Stuff.Trampoline, trampoline);
		stuffDictionary.Add(Environment.Stuff.RecordPlaque, recordPlaque);
	}
	
	void Start() {
		// Level.EASY must match one selector's level, or this lookup throws.
		selector = selectorDictionary[Level.EASY];
		// The initial platform is already in the scene and is queued rather than spawned.
		queue.AddFirst(initialPlatform);
		started = true;
	}
	
	void OnEnable() {
		// On the first enable Start has not run yet, so this happens only on re-enable, after
		// OnDisable has emptied the queue; the default platform becomes the new front under the
		// character.
		if (started)
			Create(defaultPlatform.gameObject);
		// Spacing for stones, power-ups and trampolines counts again from the controller's
		// position.
		lastBlessedStone = lastPowerUp = lastTrampoline = transform.position;
	}
	
	void Update() {
		if (ShouldCreate()) Create();
		// Create runs first, so the queue is non-empty when ShouldRemove reads its front.
		if (ShouldRemove()) Remove();
	}
	
	void OnDisable() {
		foreach (Environment item in queue)
			if (item != null) Spawner.Destroy(item.gameObject);
		queue.Clear();

		if (oldPlatform != null)
			Spawner.Destroy(oldPlatform.gameObject);
	}
	
	void OnDestroy() {
		LevelManager.OnLevelUpdated -= OnLevelUpdated;
	}
	
	static public void RegisterStuff(Environment.Stuff stuff, Vector3 position) {
		if (Instance == null) return;
		switch (stuff) {
		case Environment.Stuff.Trampoline:
			Instance.lastTrampoline = position;
			break;
			
		case Environment.Stuff.BlessedStone:
			Instance.lastBlessedStone = position;
			break;
			
		case Environment.Stuff.PowerUp:
			Instance.lastPowerUp = position;
			break;
		}
	}
	
	/// <summary>
	/// BlessedStone and PowerUp share one spacing, while Trampoline has its own.
	/// </summary>
	static public void SetStuffInterval(Environment.Stuff stuff, int interval) {
		switch (stuff) {
		case Environment.Stuff.Trampoline:
			Instance.trampolineInterval.x = interval;
			break;
			
		case Environment.Stuff.BlessedStone:
		case Environment.Stuff.PowerUp:
			Instance.spawnInterval.x = interval;
			break;
		}
	}
	
	/// <summary>
	/// For example, with the last power-up at x 10, the character at x 50 and an interval of 30, 10
	/// &lt; 20 passes. The position must also differ from both the last power-up and the last
	/// stone, so the two never share a spot.
	/// </summary>
	static public bool ShouldSpawn(Environment.Stuff stuff, Vector3 position) {
		if (Instance == null) return false;
		switch (stuff) {
		case Environment.Stuff.PowerUp:
			return
				Instance.lastPowerUp.x < Instance.character.myTransform.position.x - Instance.spawnInterval.x &&
				(Instance.lastPowerUp != position) && (Instance.lastBlessedStone != position);
		
		case Environment.Stuff.BlessedStone:
			return
				Instance.lastBlessedStone.x < Instance.character.myTransform.position.x - Instance.spawnInterval.x &&
				(Instance.lastPowerUp != position) && (Instance.lastBlessedStone != position);
			
		case Environment.Stuff.Trampoline:
			return
				(AvatarChangesManager.CurrentEquip == ItemData.ItemGroup.Trampoline) &&
				(TrampolineEffect.visible == false) &&
				(!Instance.trampolineSpawned) &&
				(GameManager.TotalScore > Trampoline.ScoreDiscount) &&
				(Instance.lastTrampoline.x < Instance.character.myTransform.position.x - Instance.trampolineInterval.x);
		}
		return false;
	}
	
	static public List<Platform> GetPlatforms(Platform.Size size) {
		if (Instance == null) return new List<Platform>();
		return Instance.platformsDictionary[size];
	}
	
	static public GameObject GetStuff(Environment.Stuff stuff) {
		if (Instance == null) return null;
		return Instance.stuffDictionary[stuff];
	}
	
	bool ShouldCreate() {
		return queue.Count < 2;
	}
	
	bool ShouldRemove() {
		// Removal starts once the character's x passes the front platform's world end: an end at
		// 20 and a character at 20.5 give -0.5.
		float distance = currentPlatform.WorldEnd().x - character.transform.position.x;
		return (distance < 0f);
	}
	
	void Create(GameObject prefab) {
		Platform platform = prefab.GetComponent<Platform>();
		Vector3 characterPosition = character.myTransform.position;
		// The reference point lies a tenth of the platform's width behind the character and 3
		// units below it, and Center turns that point into the spawn position.
		characterPosition.x -= platform.Width() * 0.1f; 
		characterPosition.y -= 3f;
		Vector3 position = platform.Center(characterPosition);
		GameObject newPlatform = Spawner.Spawn(prefab, position, Quaternion.identity);
		// The default platform is parented here, while selector-made platforms go under
		// GameManager.Storage.
		newPlatform.transform.parent = parent;
		queue.AddLast(newPlatform.GetComponent<Platform>());
	}
	
	void Create() {
		Platform.Position position;
		Vector3 spawnPosition;
		// Creation happens only when one platform remains, so the front is also the newest and the
		// new platform follows it.
		GameObject nextPlatform = selector.NextPlatform(currentPlatform, out spawnPosition, out position);
		GameObject newPlatform = Spawner.Spawn(nextPlatform, spawnPosition, Quaternion.identity);
		newPlatform.transform.parent = GameManager.Storage;
		Platform script = newPlatform.GetComponent<Platform>();
		// Records the drawn place, so the next draw uses the weights kept for that place.
		script.SetPosition(position);
		queue.AddLast(script);
	}
	
	void Remove() {
		// One passed platform stays alive until the next removal or OnDisable.
		if (oldPlatform != null)
			Spawner.Destroy(oldPlatform.gameObject);
			
		oldPlatform = firstPlatform;
		queue.RemoveFirst();
	}
	
	void OnLevelUpdated(Level level) {
		selector = selectorDictionary[level.mode];
	}
}
