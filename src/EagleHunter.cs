using UnityEngine;

/// <summary>
/// Detects the EagleHunter missions: compares the crystals collected in the flying form with
/// the goal.
/// </summary>
[RequireComponent(typeof(Mission))]
public class EagleHunter : MissionDetector
{
    /// <summary>
    /// The crystals to collect while flying.
    /// </summary>
    public int crystals;

    #region Messages

    private void OnEnable()
    {
        GameManager.OnFlyingScoreUpdated += OnFlyingScoreUpdated;
    }

    private void OnDisable()
    {
        GameManager.OnFlyingScoreUpdated -= OnFlyingScoreUpdated;
    }

    #endregion

    private void OnFlyingScoreUpdated(int flyingScore)
    {
        if (flyingScore < crystals)
            return;

        Completed();
    }
}
