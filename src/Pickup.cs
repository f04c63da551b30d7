using UnityEngine;

/// <summary>
/// Represents a powerup that can be grabbed
/// </summary>
// ReSharper disable once CheckNamespace
public class Pickup : MonoBehaviour
{
    /// <summary>
    /// Transform cache
    /// </summary>
    public Transform myTransform { get; set; }

    /// <summary>
    /// GameObject cache
    /// </summary>
    public GameObject myGameObject { get; set; }

    /// <summary>
    /// Inicialização das propriedades myTransform e myGameObject.
    /// </summary>
    protected virtual void Awake()
    {
        // inicializa a transform
        myTransform = transform;
        // inicializa o gameobject do objeto associado
        myGameObject = myTransform.gameObject;
    }

    /// <summary>
    /// Tipo ao qual se refere este item. (Mao√ßa, Cereja...)
    /// </summary>
    public Environment.Stuff type;

    /// <summary>
    /// Colisão do pickup com qualquer objeto.
    /// </summary>
    /// <param name="other">Colisor ao alvo</param>
    protected virtual void OnTriggerEnter(Collider other)
    {
        //checar se é o player
        if (other.gameObject.tag == "Player")
        {
            // informa quem foi pego e destroi o objeto
            GameManager.PickUpGrabbed(this);
            // Destruction goes through the Spawner and not Object.Destroy; subclasses run their
            // own logic after this call.
            Spawner.Destroy(gameObject);
        }
    }
}
