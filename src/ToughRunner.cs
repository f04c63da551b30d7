using UnityEngine;

/// <summary>
/// Use este exemplo para criar os scripts que detectará uma missão no cenário.
/// <remarks>
/// Adicione scripts semelhantes a <see cref="ToughRunner"/> em um <see cref="GameObject"/>.
/// Crie este script baseado na missão desejada.
/// </remarks> 
/// </summary>
[RequireComponent(typeof(Mission))]
public class ToughRunner : MissionDetector
{
    /// <summary>
    /// Distance in the same unit as the total passed to OnDistanceUpdated. count is never used
    /// here.
    /// </summary>
    public int distance;
    private int count;

    #region Messages

    // Ao iniciar este GameObject, inicia o evento de atualização de distância.
    private void OnEnable()
    {
        GameManager.OnDistanceUpdated += OnDistanceUpdated;
    }

    // Ao desligar o GameObject em uso.
    private void OnDisable()
    {
        GameManager.OnDistanceUpdated -= OnDistanceUpdated;
    }

    #endregion

    /// <summary>
    /// Handler para checar quanto percorrido pelo personagem e verificar se cumpriu a missão.
    /// </summary>
    /// <param name="total">Passed meters</param>
    private void OnDistanceUpdated(int total)
    {
        // verifica se o requisito da missão foi cumprida
        if (total < distance || GameManager.BlessedStones + GameManager.PowerUps != 0)
            return;

        // Comunica ao MissionManager que cumpriu o requisito da missão.
        Completed();
    }
}
