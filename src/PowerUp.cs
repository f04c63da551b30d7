/*
 * After the base Pickup handling, touching the Player-tagged collider plays the power-up sound and
 * calls AvatarChangesManager.EnableNaturesEssence.
 */
using UnityEngine;

public class PowerUp : Pickup {
	override protected void OnTriggerEnter( Collider other ) {
		base.OnTriggerEnter( other );
		if ( other.gameObject.tag == "Player" ) {

			AudioControl.Play( AudioControl.Sound.PowerUp );

			AvatarChangesManager.EnableNaturesEssence();
		}
	}

}
