using UnityEngine;

/// <summary>
/// Detects the DoubleJumper missions: counts the double jumps.
/// </summary>
[RequireComponent(typeof(Mission))]
public class DoubleJumper : MissionDetector
{
    /// <summary>
    /// The double jumps the mission asks for.
    /// </summary>
    public int doubleJumps;

    private int count;

    #region Messages

    private void OnEnable()
    {
        count = 0;
        GameManager.OnDoubleJumping += OnDoubleJumping;
    }

    private void OnDisable()
    {
        GameManager.OnDoubleJumping -= OnDoubleJumping;
    }

    #endregion

    private void OnDoubleJumping()
    {
        count++;
        PartialCompleted();

        if (count < doubleJumps)
            return;

        Completed();
    }
}
