using UnityEngine;

/// <summary>
/// Script de energias espalhadas pelo caminho.
/// </summary>
public class Energy : Pickup
{
    /// <summary>
    /// Quantidade de pontos acrescidos do objeto. Para efeitos de spawn.
    /// </summary>
    public int score;

    /// <summary>
    /// Ao colidir a energia com o player.
    /// </summary>
    /// <param name="other">ColisorPlayer</param>
    protected override void OnTriggerEnter(Collider other)
    {
        // The base call destroys the object first; this call still runs to the end, since Destroy
        // takes effect at the end of the frame.
        base.OnTriggerEnter(other);
        if (other.gameObject.tag == "Player")
        {
            AudioControl.Play(AudioControl.Sound.Crystal);
            // Incrementa seu score
            GameManager.Score(score);
        }
    }
}
