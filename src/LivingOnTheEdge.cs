using UnityEngine;

/// <summary>
/// Detects the LivingOnTheEdge missions: counts the jumps from the edge.
/// </summary>
[RequireComponent(typeof(Mission))]
public class LivingOnTheEdge : MissionDetector
{
    /// <summary>
    /// The jumps from the edge the mission asks for.
    /// </summary>
    public int edgeJumps;

    private int count;

    #region Messages

    private void OnEnable()
    {
        count = 0;
        GameManager.OnEdgeJump += OnEdgeJump;
    }

    private void OnDisable()
    {
        GameManager.OnEdgeJump -= OnEdgeJump;
    }

    #endregion

    private void OnEdgeJump()
    {
        count++;
        PartialCompleted();

        if (count < edgeJumps)
            return;

        Completed();
    }
}
