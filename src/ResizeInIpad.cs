/*
 * Has an empty Start, so attaching it has no runtime effect.
 */
using UnityEngine;

public class ResizeInIpad : MonoBehaviour 
{
	void Start () 
	{			
		
	}
}
