/*
 * Fills one platform with its items. On enable it waits, then visits each child Spot that passes
 * its random roll and picks a Config for the current level mode. It creates each Draw's stuff at
 * that draw's positions, pausing between spots. Afterwards the spots titled Hard and Trampoline
 * get one special item each. OnDisable stops the spawning and destroys every live object left in
 * stuffs. A record plaque is also placed when GameManager reports the best run on this platform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Platform : Environment
{
	public Position position;

	protected List <Spot> spots;
	protected Spot hardSpot;
	protected Spot trampolineSpot;
	protected bool viewRecordPlaque;
	public bool spawnImmediate;

	public enum Position
	{
		Up,
		Down,
		Far

	}

	public enum Size
	{
		Largest,
		Large,
		Medium,
		Small,
		Smallest

	}

	public Position GetPosition ()
	{
		return position;
	}

	public void SetPosition (Position position)
	{
		this.position = position;
	}

	protected override void Awake ()
	{
		base.Awake ();

		spots = GetComponentsInChildren <Spot> ().ToList ();
		// Find gives null when no spot carries the title, and TreatSpot then returns immediately.
		hardSpot = spots.Find (s => s.title == "Hard");
		trampolineSpot = spots.Find (s => s.title == "Trampoline");
	}

	private void OnEnable ()
	{
		// Spawning waits 0.2 seconds unless spawnImmediate is set; the same delay is also used
		// between spots.
		StartCoroutine (Spawn (spawnImmediate ? 0.0f : .2f));
		PutPlaque ();
	}

	private void OnDisable ()
	{
		StopAllCoroutines ();
		foreach ( var obj in stuffs ) {
			// Entries already destroyed elsewhere compare false in Unity and are skipped.
			if ( obj )
				Spawner.Destroy (obj);
		}
	}

	public List<Spot> GetSpots ()
	{
		return spots;
	}

	public Vector3 ReSpawnPosition ()
	{
		Vector3 pos = WorldBegin ();
		// Places the respawn point 10% of the width in and 3 units up; a width of 20 puts it 2
		// units from the start.
		pos.x += Width () * .10f;
		pos.y += 3;
		return pos;
	}

	protected bool ShouldPutPlaque ()
	{
		return GameManager.ShouldShowBestRun (WorldEnd ().x - Width () * .10f);
	}

	protected void PutPlaque ()
	{
		if ( !ShouldPutPlaque () )
			return;

		// The plaque stands at BestRun, unless BestRun lies before the platform's start, in which
		// case it stands 10% of the width in.
		float x = GameManager.BestRun < WorldBegin().x ? WorldBegin().x + Width () * .10f : GameManager.BestRun;
		float y = Mathf.Max(WorldBegin().y, WorldEnd().y) + Height() * .5f;

		Vector3 pos = new Vector3(x, y, 0.8f);

		var plaque = PlatformController.GetStuff(Environment.Stuff.RecordPlaque);

		List<Vector3> positions = new List<Vector3>();
		positions.Add(pos);

		Create(plaque, positions);
	}

    protected IEnumerator Spawn ()
	{
		yield return Spawn (0.0f);
	}

	protected IEnumerator Spawn (float time)
	{
		// stuffs is replaced before the wait, so a disable during the delay finds an empty list.
		stuffs = new List<GameObject> ();
		yield return new WaitForSeconds (time);
		if ( spots == null || spots.Count == 0 )
			yield break;

		foreach ( var spot in spots ) {
			if ( !spot.ShouldSpawn () )
				continue;

			// PickConfig can return null; such a spot is skipped.
			var config = spot.PickConfig (LevelManager.CurrentLevel.mode);
			if ( config == null )
				continue;

			foreach ( var element in config.Draws ) {
				Create (element.type, element.Positions);
			}
            
			yield return new WaitForSeconds (time);
		}

		TreatSpot(hardSpot, new List<Stuff>() {Stuff.BlessedStone, Stuff.PowerUp});
		TreatSpot(trampolineSpot, new List<Stuff>() {Stuff.Trampoline});
	}

	protected void TreatSpot(Spot specialSpot, List<Environment.Stuff> list)
	{
		if (specialSpot == null)
			return;

		// Check to see which item to spawn
		bool foundStuffToSpawn = false;
		Stuff stuff = Stuff.Energy;
		foreach (var element in list)
		{
			// The first item in list order that PlatformController allows is used, so BlessedStone
			// is tried before PowerUp.
			if (!PlatformController.ShouldSpawn(element, myTransform.position))
				continue;

			stuff = element;
			foundStuffToSpawn = true;
			break;
		}

		if (!foundStuffToSpawn)
			return;

		var config = specialSpot.PickConfig(LevelManager.CurrentLevel.mode);
		if (config == null)
			return;

		foreach (var element in config.Draws)
		{
			Create(stuff, element.Positions);
		}
	}

    protected void Create (Stuff type, List<Vector3> positions)
	{
		// The item is registered at the platform's position before its objects are created.
		PlatformController.RegisterStuff (type, myTransform.position);

		Create (PlatformController.GetStuff (type), positions);
	}
	
}
