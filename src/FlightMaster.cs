using UnityEngine;

/// <summary>
/// Detects the FlightMaster missions: compares the metres flown in the run with the goal.
/// </summary>
[RequireComponent(typeof(Mission))]
public class FlightMaster : MissionDetector
{
    /// <summary>
    /// The metres to fly in a run.
    /// </summary>
    public int distance;

    #region Messages

    private void OnEnable()
    {
        GameManager.OnFlightDistanceUpdated += OnFlightDistanceUpdated;
    }

    private void OnDisable()
    {
        GameManager.OnFlightDistanceUpdated -= OnFlightDistanceUpdated;
    }

    #endregion

    private void OnFlightDistanceUpdated(int flying)
    {
        if (flying < distance)
            return;

        Completed();
    }
}
