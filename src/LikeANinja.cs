using UnityEngine;

/// <summary>
/// Detects the LikeANinja missions: counts the enemies passed untouched.
/// </summary>
[RequireComponent(typeof(Mission))]
public class LikeANinja : MissionDetector
{
    /// <summary>
    /// The enemies to pass untouched.
    /// </summary>
    public int evadedEnemies;

    private int count;

    #region Messages

    private void OnEnable()
    {
        count = 0;
        GameManager.OnEnemyEvaded += OnEnemyEvaded;
    }

    private void OnDisable()
    {
        GameManager.OnEnemyEvaded -= OnEnemyEvaded;
    }

    #endregion

    private void OnEnemyEvaded()
    {
        count++;
        PartialCompleted();

        if (count < evadedEnemies)
            return;

        Completed();
    }
}
