/*
 * Sends a signal to a set of receivers, each through its own coroutine started on the sending
 * behaviour. hasFired is set after any send; with onlyOnce, later sends are ignored until Reset.
 */
using UnityEngine;

[System.Serializable]
public class SignalSender
{
	public bool onlyOnce;
	public ReceiverItem[] receivers;
	bool hasFired;
	
	public SignalSender (GameObject go, bool onlyOnce) {
		receivers = new ReceiverItem[] { new ReceiverItem(go) };
		this.onlyOnce = onlyOnce;
	}
	
	public SignalSender (ReceiverItem receiver, bool onlyOnce) {
		receivers = new ReceiverItem[] { receiver };
		this.onlyOnce = onlyOnce;
	}

	public SignalSender (ReceiverItem[] receivers, bool onlyOnce) {
		this.receivers = receivers;
		this.onlyOnce = onlyOnce;
	}

	public void SendSignals(MonoBehaviour sender)
	{
		if ( hasFired && onlyOnce ) return;
		for (int i = 0; i < receivers.Length; i++)
		{
			// The coroutines belong to sender, so deactivating or destroying its object stops
			// delayed sends that are still pending.
			sender.StartCoroutine(receivers[i].SendWithDelay(sender));
		}
		hasFired = true;
	}
	
	public void SendSignals (MonoBehaviour sender, object val)
	{
		if ( hasFired && onlyOnce ) return;
		for (int i = 0; i < receivers.Length; i++)
		{
			sender.StartCoroutine(receivers[i].SendWithDelay(sender, val));
		}
		hasFired = true;
	}
	
	public void Reset()
	{
		hasFired = false;
	}
}
