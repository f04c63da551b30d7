using UnityEngine;

/// <summary>
/// Use este exemplo para criar os scripts que detectará uma missão no cenário.
/// <remarks>
/// Adicione scripts semelhantes a <see cref="SuchAGoodSoul"/> em um <see cref="GameObject"/>.
/// Crie este script baseado na missão desejada.
/// </remarks> 
/// </summary>
[RequireComponent(typeof(Mission))]
public class SuchAGoodSoul : MissionDetector
{
    /// <summary>
    /// Representa a quantidade de inimigos necessária para execução da missão.
    /// </summary>
    public int neutralizedEnemies;

    /// <summary>
    /// Quantidade atual de inimigos neutralizados.
    /// </summary>
    private int count;

    #region Messages

    // Ao iniciar o GameObject, inicia o contador de inimigos neutralizados.
    private void OnEnable()
    {
        // Reset on enable; only neutralizations while enabled count.
        count = 0;
        GameManager.OnEnemyNeutralized += OnEnemyNeutralized;
    }

    // Ao desligar o GameObject/GameManager.
    private void OnDisable()
    {
        GameManager.OnEnemyNeutralized -= OnEnemyNeutralized;
    }

    #endregion

    /// <summary>
    /// Detector que conta a quantidade de inimigos combatidos.
    /// </summary>
    /// <param name="usedSkill">Skill em uso</param>
    // ReSharper disable once UnusedParameter.Local
    private void OnEnemyNeutralized(Character.Skill usedSkill)
    {
        // Aqui o evento "OnEnemyNeutralized" também pode ser chamado por uma "bolha".
        
        // Em nossa missão, toda vez que o evento "OnEnemyNeutralized" é chamado, é aumentato o contador e informado que uma parte da missão foi cumprida.
        // Ou seja, se for necessário que a missão seja cumprida apenas se for utilizada a skill "Atacar inimigos", observe o 1º parâmetro.
        count++;
        // Every neutralization counts here whatever the skill, unlike Neutralizator.
        PartialCompleted();

        // Verifica se os requisitos foram cumpridos.
        if (count < neutralizedEnemies)
            return;

        // Comunica ao GameManager que obedeceu aos requisitos da missão.
        Completed();
    }
}
