using UnityEngine;

/// <summary>
/// The trampoline's bounce effect; visible while it shows, so no other trampoline is placed.
/// </summary>
public class TrampolineEffect : MonoBehaviour
{
	public static bool visible;
}
