using UnityEngine;

/// <summary>
/// Detects the FeelThePower missions: compares the power-ups picked in the run with the goal.
/// </summary>
[RequireComponent(typeof(Mission))]
public class FeelThePower : MissionDetector
{
    /// <summary>
    /// The power-ups to pick in a run.
    /// </summary>
    public int powerUps;

    #region Messages

    private void OnEnable()
    {
        GameManager.OnPowerUpPicked += OnPowerUpPicked;
    }

    private void OnDisable()
    {
        GameManager.OnPowerUpPicked -= OnPowerUpPicked;
    }

    #endregion

    private void OnPowerUpPicked(int count)
    {
        if (count < powerUps)
            return;

        Completed();
    }
}
