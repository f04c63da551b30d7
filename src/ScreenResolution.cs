/*
 * Maps world units to pixels: the orthographic camera shows exactly the screen height, and each
 * object's local scale and position are stretched by the screen-to-mesh ratio.
 */
using UnityEngine;

/// <summary>
/// A very simple script that keeps your Units size on any
/// resolution changes.
/// </summary>
public class ScreenResolution : MonoBehaviour 
{
	public GameObject[] objects;
	public Camera cam;
	
	private float width;
	private float height;
	private float widthProportion;
	private float heightProportion;
	
	private void Awake () 
	{
		width = Screen.width;
		height = Screen.height;
		
		// objects[0] is the reference and needs a MeshRenderer; e.g. a 1024-pixel-wide screen and
		// a 512-unit-wide mesh give a width ratio of 2.
		widthProportion =  width / objects[0].GetComponent<MeshRenderer>().bounds.size.x;
		heightProportion = height / objects[0].GetComponent<MeshRenderer>().bounds.size.y;
		
		cam.orthographicSize = height / 2f;
		for( int i = 0; i < objects.Length; i++ )
		{
			GameObject go = objects[i];
			Vector3 localScale = go.transform.localScale;
			Vector3 position = go.transform.localPosition;
			
			localScale.x *= widthProportion;
			localScale.y *= heightProportion;
			
			position.x *= widthProportion;
			position.y *= heightProportion;
			
			go.transform.localScale = localScale;
			go.transform.localPosition = position;
		}
	}
}
