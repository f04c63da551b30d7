/*
 * Calls a named method on a chosen component, passing one string array.
 */
using UnityEngine;

public class InvokeMethod : MonoBehaviour
{
	public MonoBehaviour monoBehaviour;
	public string methodName;
	public string[] parameters;

	public void Call()
	{
		// The whole array arrives as a single argument, not spread across parameters.
		monoBehaviour.SendMessage(methodName, parameters);
	}
}
