/*
 * Base for tutorial steps. Entering the trigger shows the hint, with a highlight when
 * highlightPosition is set, then calls AddEvent. Desactive hides the hint, calls RemoveEvent and
 * destroys the object when destroy is set.
 */
using UnityEngine;

public abstract class TutorialTrigger : MonoBehaviour
{
	public string textKey;
	public bool destroy = false;
	public bool pause = true;
	public Transform highlightPosition = null;
	
	public virtual void OnTriggerEnter (Collider other) 
	{
		if(highlightPosition)
		{
			TutorialInfo.Instance.Show(textKey, pause, highlightPosition.position);
		}
		else
		{
			TutorialInfo.Instance.Show(textKey, pause);
		}
		AddEvent();
	}

	protected abstract void AddEvent();
	protected abstract void RemoveEvent();

	protected virtual void Desactive()
	{
		TutorialInfo.Instance.Hide();
		RemoveEvent();
		if(destroy)
		{
			Destroy(gameObject);
		}
	}
}
