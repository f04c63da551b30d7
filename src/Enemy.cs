/*
 * Drives one enemy: it picks an idle animation once, replays it each time the object is enabled,
 * and tells GameManager about the enemy when the character has run past it or when Die neutralizes
 * it. CharacterHit on a child object reports collisions, and Update stops checking once that child
 * has a hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {
	const string CUT = "cut";
	const string IDLE1 = "idle1";
	const string IDLE2 = "idle2";
	const string IDLE3 = "idle3";
	const string DEATH = "death";
	const string TREECLIMBER_IDLE = "dangle";

	public bool alive;
	public bool treeClimber;
	public bool alreadyAppeared;
	public GameObject capsuleFire;

	bool wasCounted;
	bool neutralized;
	Character.Skill neutralizedBy;
	string animName;
	
	public Transform myTransform {get; set;}
	public Animation myAnimation {get; set;}
	public GameObject myGameObject {get; set;}
	
	public CharacterHit characterHit {get; set;}

	public bool Neutralized {
		get {
			return neutralized;
		}
	}

	public Character.Skill NeutralizedBy {
		get {
			return neutralizedBy;
		}
	}

	/// <summary>
	/// The idle animation is chosen here, once per object, so a re-enabled enemy keeps the same
	/// one.
	/// </summary>
	void Awake () {
		characterHit = GetComponentInChildren <CharacterHit>();
		
		myTransform = transform;
		myGameObject = myTransform.gameObject;
		myAnimation = animation;
		myAnimation.wrapMode = WrapMode.Loop;
		// Only the death clip plays once and stops; the idle clips loop.
		myAnimation[DEATH].wrapMode = WrapMode.Once;
		
		GetComponentInChildren<SkinnedMeshRenderer>().updateWhenOffscreen = false;
		
		animName = PickAnimation ();
	}

	void OnEnable () {
		alive = true;
		neutralized = false;
		neutralizedBy = Character.Skill.None;
		myAnimation.Play (animName, PlayMode.StopAll);
	}

	void Update () {
		if (alive == false) {
			return;
		}

		if (GameManager.Character.mode == Character.Mode.Transforming) {
			return;
		}

		if (characterHit.didHit == true) {
			return;
		}

		// The enemy is registered once the character is at least 2 units past it, and enemies left
		// of x 10 are ignored; with the enemy at x 50, a character at 51.9 waits and one at 52
		// registers it, and alive false stops repeats.
		if (myTransform.position.x < 10) {
			return;
		}

		if (GameManager.Character.myTransform.position.x < myTransform.position.x + 2) {
			return;
		}

		GameManager.RegisterEnemy (this);
		alive = false;
	}

	void OnDisable () {
		myAnimation.Stop ();
	}

	public void Die (Character.Skill skill) {
		AudioControl.Play (AudioControl.Sound.NeutralizeEnemy);
		neutralized = true;
		neutralizedBy = skill;
		
		myAnimation.Play (DEATH, PlayMode.StopAll);
		
		// Turning off the hit trigger keeps a dead enemy from reporting a hit on the character.
		characterHit.gameObject.active = false;
		alive = false;
		
		GameManager.RegisterEnemy (this);
	}

	string PickAnimation () {
		if (treeClimber) {
			return TREECLIMBER_IDLE;
		}

		List<string> animationNames = new List<string>();
		animationNames.Add (CUT);
		animationNames.Add (IDLE1);
		animationNames.Add (IDLE2);
		animationNames.Add (IDLE3);
		
		return animationNames[Random.Range (0, animationNames.Count)];
	}
}
