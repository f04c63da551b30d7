using UnityEngine;

/// <summary>
/// Use este exemplo para criar os scripts que detectará uma missão no cenário.
/// <remarks>
/// Adicione scripts semelhantes a <see cref="Neutralizator"/> em um <see cref="GameObject"/>.
/// Crie este script baseado na missão desejada.
/// </remarks> 
/// </summary>
[RequireComponent(typeof(Mission))]
public class Neutralizator : MissionDetector
{
    /// <summary>
    /// Representa a quantidade de inimigos necessária exterminar.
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
        // The count restarts on every enable, so progress toward the goal only lasts for one
        // enabled period.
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
    /// Chamado ao neutralizar um inimigo.
    /// </summary>
    /// <param name="usedSkill">Skill last used</param>
    private void OnEnemyNeutralized(Character.Skill usedSkill)
    {
        // verifica se a skill "atacar inimigos" foi usada.
        if (usedSkill == Character.Skill.NatureEssence)
        {
            count++;
            // esta informando que uma parte da missão foi cumprida
            // no nso desta missão que solicita que caso o personagem ataque inimigos e ganhe pontos, informa que a parte da missão foi cumprida.
            // se tivesse um requisito para ser cumprida, não chamaria este método
            PartialCompleted();
        }

        // verifica se os requisitos foram cumprido
        if (count < neutralizedEnemies)
            return;

        // comunica ao GameManager que obedeceu aos requisitos da missão.
        Completed();
    }
}
