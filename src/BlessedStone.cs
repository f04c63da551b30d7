using UnityEngine;

/// <summary>
/// Coletável de Pedras Místicas.
/// </summary>
public class BlessedStone : Pickup {

    protected override void OnTriggerEnter(Collider other)
    {
        // The base call reports the pickup and destroys it before the stone counter goes up.
        base.OnTriggerEnter(other);
        if (other.gameObject.tag == "Player")
        {
            // incrementar as Pedras místicas
            GameManager.BlessedStonePicked();
        }
    }
}
