/*
 * Static holder whose UpdateCredits writes text to the shared credits label, which must be
 * assigned first.
 */
using UnityEngine;

public class GetCoinsManager : MonoBehaviour 
{
	public static SpriteText credits;
	
	// Use this for initialization
	void Awake () 
	{ 
		
	}
	
	public static void UpdateCredits(string newCredit) 
	{
		credits.Text = newCredit;
	}
}
