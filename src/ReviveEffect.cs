/*
 * On enable, slows time and grants a short Natures Essence, then raises the time scale each frame
 * until it reaches 1 and deactivates itself.
 */
using UnityEngine;

public class ReviveEffect : MonoBehaviour 
{
	public float timeScaleInit;
	public float timeScaleIncrease;

	public float naturesEssenceTime = 2f;

	void OnEnable()
	{
		Time.timeScale = timeScaleInit;
		AvatarChangesManager.EnableNaturesEssence(naturesEssenceTime);
	}

	void Update () 
	{
		// Clamp01 caps the value at 1, which makes the equality check reachable.
		Time.timeScale = Mathf.Clamp01( Time.timeScale + timeScaleIncrease * Time.deltaTime );
		if(Time.timeScale == 1)
		{
			gameObject.active = false;
		}
	}
}
