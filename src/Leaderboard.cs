/*
 * Static relay events for leaderboard open, close and score updates; raising one with no
 * subscribers does nothing, so callers need not know whether a listener exists.
 */
using UnityEngine;

public class Leaderboard : MonoBehaviour 
{
	public static event System.Action OnOpen; 
	public static event System.Action OnClose; 
	public static event System.Action<long> OnUpdateScore; 

	public static void Open()
	{
		if( OnOpen != null )
		{
			OnOpen();
		}
	}
	public static void IsClosed()
	{
		if( OnClose != null )
		{
			OnClose();
		}
	}
	public static void UpdateScore( long score )
	{
		if( OnUpdateScore != null )
		{
			OnUpdateScore( score );
		}
	}
}
