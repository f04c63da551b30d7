using UnityEngine;

/// <summary>
/// Detects the Energized missions: compares the crystals collected in the run with the goal.
/// </summary>
[RequireComponent(typeof(Mission))]
public class Energized : MissionDetector
{
    /// <summary>
    /// The crystals to collect in a run.
    /// </summary>
    public int crystals;

    #region Messages

    private void OnEnable()
    {
        GameManager.OnScoreUpdated += OnScoreUpdated;
    }

    private void OnDisable()
    {
        GameManager.OnScoreUpdated -= OnScoreUpdated;
    }

    #endregion

    private void OnScoreUpdated(int total)
    {
        if (total < crystals)
            return;

        Completed();
    }
}
