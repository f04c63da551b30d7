/*
 * One static flag is shared by all plaques: Awake resets it and visibility sets it. Disabling
 * while it is unset notifies GameManager.
 */
using System.Xml.Serialization;
using UnityEngine;

public class RecordPlaque : MonoBehaviour
{
  
	private static bool viewed;

	public static bool Viewed
	{
		get { return viewed; }
	}

	private void Awake()
	{
		viewed = false;
	}

	private void OnBecameVisible()
	{
		viewed = true;
	}

	private void OnDisable()
	{
		if ( !viewed )
			GameManager.RecordPlaqueNotViewed();
	}
}
