/*
 * On trigger entry, copies its move and attack block flags to the HUD.
 */
using UnityEngine;

public class TutorialEventChanger : MonoBehaviour {
	public bool onMoveBlocked = true;
	public bool onAttackBlocked = true;
	
	protected void OnTriggerEnter (Collider other) 
	{
		HUD.Instance.onMoveBlocked = onMoveBlocked;
		HUD.Instance.onAttackBlocked = onAttackBlocked;
	}
}
