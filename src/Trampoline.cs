using UnityEngine;

/// <summary>
/// Trampoline pickup; one is placed only once the run's score passes ScoreDiscount.
/// </summary>
public class Trampoline : MonoBehaviour
{
	public static int ScoreDiscount;
}
