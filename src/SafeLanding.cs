using UnityEngine;

/// <summary>
/// Use este exemplo para criar os scripts que detectará uma missão no cenário.
/// <remarks>
/// Adicione scripts semelhantes a <see cref="SafeLanding"/> em um <see cref="GameObject"/>.
/// Crie este script baseado na missão desejada.
/// </remarks> 
/// </summary>
[RequireComponent(typeof(Mission))]
public class SafeLanding : MissionDetector
{
    /// <summary>
    /// Representa a quantidade necessitada de "pular no ar".
    /// </summary>
    public int extensions;

    /// <summary>
    /// Variavel de contagem de pulos no ar.
    /// </summary>
    private int count;

    #region Messages

    // Ao iniciar o GameObject, inicia o contador de pulos no ar.
    private void OnEnable()
    {
        // Reset on enable, so extensions used while the detector is off are not counted.
        count = 0;
        GameManager.OnExtensionUsed += OnExtensionUsed;
    }

    // Ao desligar o GameObject/GameManager.
    private void OnDisable()
    {
        GameManager.OnExtensionUsed -= OnExtensionUsed;
    }

    #endregion

    /// <summary>
    /// Chamado ao gastar uma extensão.
    /// </summary>
    private void OnExtensionUsed()
    {
        // Aumenta o contador e informa que uma parte da missão foi cumprida.
        count++;
        // Necessário para calcular o progresso parcial
        // caso não queira que aumente o status da missão parcial, não chame este método.
        PartialCompleted();

        // Verifica se os requisitos foram cumpridos.
        if (count < extensions)
            return;


        // Comunica ao GameManager que obedeceu aos requisitos da missão.
        Completed();
    }
}
