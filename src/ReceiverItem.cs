using System.Collections;
using UnityEngine;

/// <summary>
/// One receiver of a SignalSender: the action message is sent to the receiver after the delay.
/// </summary>
[System.Serializable]
public class ReceiverItem
{
	public GameObject receiver;
	public string action = "OnSignal";
	public float delay;

	public ReceiverItem(GameObject receiver)
	{
		this.receiver = receiver;
	}

	public IEnumerator SendWithDelay(MonoBehaviour sender)
	{
		yield return new WaitForSeconds(delay);
		if (receiver)
			receiver.SendMessage(action);
		else
			Debug.LogWarning("No receiver of signal \"" + action + "\" from " + sender.name);
	}

	public IEnumerator SendWithDelay(MonoBehaviour sender, object val)
	{
		yield return new WaitForSeconds(delay);
		if (receiver)
			receiver.SendMessage(action, val);
		else
			Debug.LogWarning("No receiver of signal \"" + action + "\" from " + sender.name);
	}
}
