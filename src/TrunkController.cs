/*
 * Spawns background trunks in an endless row ahead of the character and keeps only the newest few
 * alive. On enable it places a starting trunk a set distance ahead. On each frame it adds a random
 * trunk whenever the newest lies less than 40 units ahead of the character, and it destroys the
 * oldest once more than four are queued. Spacing is the spawn area's width plus random jitter,
 * height is the area's centre plus jitter, and each trunk gets a random quarter-turn about y.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrunkController : MonoBehaviour {
	public Trunk initialTrunk;
	public List<Trunk> allTrunks;
	public Collider spawnArea;
	
	public float distanceToStart;
	public float randomHeight = 2.5f;
	public float randomWidth = 4f;
	
	public GameObject energy;
	public GameObject energyBonus;
	public GameObject enemy;
	public GameObject recordPlaque;
	
	Character character;
	
	Bounds bounds;
	
	LinkedList<Environment> queue = new LinkedList<Environment>();
	Dictionary<Environment.Stuff, GameObject> stuffDictionary;

	static public List<Trunk> AllTrunks {
		get {
			if (Instance == null) return new List<Trunk>();
			return Instance.allTrunks;
		}
	}
	
	static public Bounds SpawnBounds {
		get {
			// Without a controller, these fixed bounds span x 20 to 35 and y 8 to 16.
			if (Instance == null) return new Bounds(new Vector3(27.5f, 12f, 0f), new Vector3(15f, 8f, 0f));
			return Instance.bounds;
		}
	}
	
	public Trunk currentTrunk {
		get { return (Trunk) queue.First.Value; }
	}
	
	Trunk firstTrunk {
		get { return (Trunk) queue.First.Value; }
	}
	Trunk lastTrunk {
		get { return (Trunk) queue.Last.Value; }
	}
	
	static TrunkController _instance;
	static TrunkController Instance {
		get {
			if (_instance == null) {
				_instance = (TrunkController) GameObject.FindObjectOfType(typeof(TrunkController));
			}
			return _instance;
		}
	}
	
	void Awake() {
		_instance = this;
		
		character = GameManager.Character;
		
		stuffDictionary = new Dictionary<Environment.Stuff, GameObject>();
		stuffDictionary.Add(Environment.Stuff.Energy, energy);
		stuffDictionary.Add(Environment.Stuff.EnergyBonus, energyBonus);
		stuffDictionary.Add(Environment.Stuff.Enemy, enemy);
		stuffDictionary.Add(Environment.Stuff.RecordPlaque, recordPlaque);
		
		if (spawnArea != null && spawnArea.gameObject.active) {
			// Extends the bounds downward by 3 divided by the aspect ratio, for example 3 / 1.78 ≈
			// 1.69 units at 1280×720, and widens the height jitter by the same amount. With no
			// active area, bounds keeps its zero default.
			float extraHeight = 3f / ((float) Screen.width / Screen.height);
			Bounds b = spawnArea.bounds;
			b.min = new Vector3(b.min.x, b.min.y - extraHeight, b.min.z);
			bounds = b;
			randomHeight += extraHeight;
		}
	}
	
	void OnEnable() {
		// Each enable starts a fresh row, because OnDisable emptied the queue.
		InitialTrunk();
	}
	
	void Update() {
		if (ShouldCreate()) Create();
		if (ShouldRemove()) Remove();
	}
	
	void OnDisable() {
		foreach (Environment item in queue)
			if (item != null) Spawner.Destroy(item.gameObject);
		queue.Clear();
	}
	
	static public Quaternion Rotation() {
		// The integer Range gives 0 to 3, so the rotation is 0, 90, 180 or 270 degrees.
		return Quaternion.Euler(new Vector3(0, Random.Range(0,4) * 90, 0));
	}
	
	static public GameObject GetStuff(Environment.Stuff stuff) {
		if (Instance == null) return null;
		return Instance.stuffDictionary[stuff];
	}
	
	bool ShouldCreate() {
		// Reads the last trunk, which relies on OnEnable having queued one.
		return (lastTrunk.myTransform.position.x - character.myTransform.position.x < 40f);
	}
	
	bool ShouldRemove() {
		// Removes at most one trunk per frame.
		return (queue.Count > 4);
	}
	
	void Remove() {
		Spawner.Destroy(firstTrunk.gameObject);
		queue.RemoveFirst();
	}
	
	void Create() {
		Trunk trunk = Pick();
		// For example, a bounds width of 15, jitter of +2 and a last trunk at x 40 give x 57.
		float width = FormulaX() + lastTrunk.myTransform.position.x;
		// For example, a centre of 12, jitter of -1 and a trunk height of 6 give y 8.
		float height = FormulaY() - trunk.Height() / 2;

		Vector3 newPosition = new Vector3(width, height, 5f);
		Spawn(trunk.gameObject, newPosition);
	}
	
	void InitialTrunk() {
		float width = character.transform.position.x + distanceToStart;
		float height = FormulaY() - initialTrunk.Height() / 2;
		
		Vector3 newPosition = new Vector3(width, height, 5f);
		Spawn(initialTrunk.gameObject, newPosition);
	}
	
	void Spawn(GameObject prefab, Vector3 position) {
		Quaternion rotation = Rotation();
		GameObject newTrunk = Spawner.Spawn(prefab, position, rotation);
		newTrunk.transform.parent = GameManager.Storage;
		queue.AddLast(newTrunk.GetComponent<Trunk>());
	}
	
	Trunk Pick() {
		return allTrunks[ Random.Range(0, allTrunks.Count) ];
	}
	
	float FormulaX() {
		return bounds.size.x + Random.Range(-randomWidth, randomWidth);
	}
	
	float FormulaY() {
		return bounds.center.y + Random.Range(-randomHeight, randomHeight);
	}
}
