using UnityEngine;

/// <summary>
/// Use este exemplo para criar os scripts que detectará uma missão no cenário.
/// <remarks>
/// Adicione scripts semelhantes a <see cref="ProfessionalRunner"/> em um <see cref="GameObject"/>.
/// Crie este script baseado na missão desejada.
/// </remarks> 
/// </summary>
[RequireComponent(typeof(Mission))]
public class ProfessionalRunner : MissionDetector
{
    /// <summary>
    /// Representa a distância que necessita ser percorrida pelo herói.
    /// </summary>
    public int distance;

    #region Messages

    // Ao iniciar este GameObject, inicia o evento de atualização de distância.
    private void OnEnable()
    {
        // The event's running total is compared, so no own counter is needed; total equal to
        // distance already completes.
        GameManager.OnDistanceUpdated += OnDistanceUpdated;
    }

    // Ao desligar o GameObject em uso.
    private void OnDisable()
    {
        GameManager.OnDistanceUpdated -= OnDistanceUpdated;
    }

    #endregion

    /// <summary>
    /// Lidar com a distância atualmente cumprida.
    /// </summary>
    /// <param name="total">Quanto total percorrido pelo personagem até o momento</param>
    private void OnDistanceUpdated(int total)
    {
        // verificar se a métrica da missão/requisitos da missão foi cumprida.
        if (total < distance)
            return;

        // Alerta ao MissionManager que o desafio foi cumprido
        Completed();
    }
}
