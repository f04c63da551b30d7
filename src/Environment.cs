/*
 * Abstract base for level pieces marked by begin and end transforms. Awake caches the transform
 * and game object, and the methods give world begin and end points plus width and height measured
 * between the markers' local positions. Subclasses spawn child objects through Create, which
 * records them in stuffs.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Environment : MonoBehaviour {

	public Transform begin; 
	public Transform end; 

	protected List< GameObject > stuffs;

	public Transform myTransform { get; set; }
	public GameObject myGameObject { get; set; }
	public List<GameObject> Stuffs { get; set; }

	virtual protected void Awake() {
		myTransform  = transform;
		myGameObject = myTransform.gameObject;
		stuffs = new List< GameObject >();
	}

	public Vector3 WorldEnd() {
		// Returns zero whenever either marker is missing or destroyed, as checked by
		// TransformsLiving.
		if( !TransformsLiving() ) return Vector3.zero;
		return end.position;
	}

	public Vector3 WorldBegin() {
		if( !TransformsLiving() ) return Vector3.zero;
		return begin.position;
	}

	/// <summary>
	/// Shifts a point back by begin's local x and y and keeps z; e.g. (10, 5, 0) with begin at (2,
	/// 1) gives (8, 4, 0).
	/// </summary>
	public Vector3 Center( Vector3 point ) {
		if( !TransformsLiving() ) return Vector3.zero;
		return new Vector3(
			point.x - begin.localPosition.x, 
			point.y - begin.localPosition.y,
			point.z);
	}

	public float Height() {
		if( !TransformsLiving() ) return 0;
		return end.localPosition.y - begin.localPosition.y;
	}

	public float Width() {
		if( !TransformsLiving() ) return 0;
		return end.localPosition.x - begin.localPosition.x;
	}
	
	protected void Create( GameObject prefab, List<Vector3> positions ) {
		Quaternion rotation = prefab.transform.rotation;
		foreach( Vector3 position in positions ) {
			GameObject stuff = Spawner.Spawn( prefab, position, rotation, myTransform );
			stuffs.Add( stuff );
		}
	}

	private bool TransformsLiving() {
		return begin && end;
	}

	public enum Stuff {
		BlessedStone,
		Energy,
		EnergyBonus,
		PowerUp,
		RandomEquip,
		Enemy,
		Trampoline,
		RecordPlaque,
	}
}
