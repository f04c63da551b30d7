/*
 * Trigger on a child of an enemy that reacts to the player character entering it: in comet mode
 * the parent enemy dies, otherwise GameManager gets the hit once until the object is re-enabled.
 */
using UnityEngine;

public class CharacterHit : MonoBehaviour {
	public bool didHit;
	public bool allowHit = true;
	Enemy enemy;
	
	// Use this for initialization
	void Start () {
		enemy = transform.parent.GetComponent<Enemy> ();
	}
	
	void OnTriggerEnter (Collider otherCollider) {
		if (allowHit == false) {
			return;
		}
	
		if (didHit == true) {
			return;
		}
		
		if (otherCollider.GetComponent<Character>() == null) {
			return;
		}
		
		if (Character.Instance.CometMode) {
			enemy.Die (Character.Skill.None);
			return;
		}
		
		GameManager.CharacterHit (enemy);
		didHit = true;
		AudioControl.Play (AudioControl.Sound.ColideEnemy);
	}
	
	void OnEnable () {
		allowHit = true;
		didHit = false;
	}
}
