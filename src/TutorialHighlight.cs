/*
 * Pulsing highlight placed by TutorialInfo. While active, its x and y scale grow past 1.2, then
 * shrink to 1.0, and repeat, at 2 per FakeDeltaTime second.
 */
using UnityEngine;

public class TutorialHighlight : MonoBehaviour {
	Transform myTransform;
	private int animationState = 1;

	void Start ()
	{
		collider.enabled = false;
	}	
	
	public void Show(Vector3 position)
	{
		transform.position = position;
		gameObject.active = true;
	}
	
	public void Hide()
	{
		gameObject.active = false;
	}
	
	void Update()
	{
		float t = 2 * FakeDeltaTime.DeltaTime;
		if(animationState == 1)
		{
			if(transform.localScale.x > 1.2f)
			{
				animationState = -1;
			}
		}
		else if(animationState == -1)
		{
			if(transform.localScale.x <= 1.0f)
			{
				animationState = 1;
			}
		}
		
		// animationState is 1 or -1 and gives the sign of this frame's scale change.
		t *= animationState;
		
		transform.localScale += new Vector3(t, t, 0);
	}
}
