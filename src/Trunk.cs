/*
 * Environment piece that, when enabled, spawns objects from the child Spot whose title matches its
 * rounded y rotation. In Flying mode it may add a record plaque at the best-run x. Objects spawned
 * this way are tracked in stuffs and released through Spawner when the piece is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Trunk : Environment {

	protected Dictionary< string, Spot > spots;

	override protected void Awake() {
		base.Awake();
		// ToDictionary throws if two child spots share a title.
		spots = GetComponentsInChildren< Spot >().ToList().ToDictionary( s => s.title );
	}
	
	void OnEnable() {
		// The y rotation, rounded to a whole number of degrees, picks which spot layout matches
		// this orientation.
		int rotation = (int) Mathf.Round( myTransform.rotation.eulerAngles.y );
		string title = rotation.ToString();

		if( spots.ContainsKey( title ) )
		{
			StartCoroutine( Spawn( spots[ rotation.ToString() ], 0.2f ) );
		}

		PutPlaque();
	}

	void OnDisable() {
		StopAllCoroutines();

		foreach( GameObject stuff in stuffs ) {
			if( stuff )	Spawner.Destroy( stuff );
		}
	}

	protected IEnumerator Spawn( Spot spot, float time ) {
		// The coroutine runs to its first yield inside StartCoroutine, so this new list exists
		// before PutPlaque adds the plaque to it.
		stuffs = new List< GameObject >();

		// If the trunk is disabled before the delay ends, OnDisable stops the coroutine.
		yield return new WaitForSeconds( time );
		if( !spot.ShouldSpawn() ) yield break;

		var config = spot.PickConfig( LevelManager.CurrentLevel.mode );
		if( config == null ) yield break;
		foreach( var draw in config.Draws ) {
			Create( TrunkController.GetStuff( draw.Type ), draw.Positions );
		}
	}

	protected bool ShouldPutPlaque() {
		return Character.Instance
			&& Character.Instance.mode == Character.Mode.Flying 
			&& GameManager.ShouldShowBestRun( myTransform.position.x );
	}

	protected void PutPlaque () {
		if(!ShouldPutPlaque () ) return;

		float run = GameManager.BestRun;
		Vector3 position = new Vector3( run, TrunkController.SpawnBounds.max.y, 0 );
	
		GameObject prefab = TrunkController.GetStuff( Stuff.RecordPlaque );
		List<Vector3> positions = new List<Vector3>();
		positions.Add( position );

		Create( prefab, positions );
	} 
}
