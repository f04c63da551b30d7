using UnityEngine;

/// <summary>
/// Use este exemplo para criar os scripts que detectará uma missão no cenário.
/// <remarks>
/// Adicione scripts semelhantes a <see cref="Up"/> em um <see cref="GameObject"/>.
/// Crie este script baseado na missão desejada.
/// </remarks> 
/// </summary>
[RequireComponent(typeof(Mission))]
public class Up : MissionDetector
{
    /// <summary>
    /// Quantidade de vezes esperada fora da área visivel.
    /// </summary>
    public int offScreenExpected;

    /// <summary>
    /// Quantidade atual de vezes fora da área visivel.
    /// </summary>
    private int count;

    #region Messages

    // Ao iniciar o GameObject, inicia o contador de saídas da tela.
    private void OnEnable()
    {
        // Reset on enable; exits before enable are not counted.
        count = 0;
        GameManager.OnOutOfScreen += OnOutOfScreen;
    }

    // Ao desligar o GameObject/GameManager.
    private void OnDisable()
    {
        GameManager.OnOutOfScreen -= OnOutOfScreen;
    }

    #endregion

    /// <summary>
    /// Chamado quando o personagem sai da área visivel.
    /// </summary>
    private void OnOutOfScreen()
    {
        count++;
        // Each exit reports partial progress before the check, so the last one raises both events.
        PartialCompleted();

        // Verifica se os requisitos foram cumpridos.
        if (count < offScreenExpected)
            return;

        // Comunica ao GameManager que obedeceu aos requisitos da missão.
        Completed();
    }
}
