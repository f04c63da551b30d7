/*
 * Every GameManager.UpdateTime seconds, places this object after otherText by offset plus one
 * characterSize per character, both scaled by screen width.
 */
using UnityEngine;

public class RelativeText : MonoBehaviour
{
	public SpriteText otherText;
	public float characterSize;
	public Vector3 offset;
	
	void Start()
	{
		InvokeRepeating("MyUpdate", 0, GameManager.UpdateTime);
	}
	
	void MyUpdate()
	{
		Vector3 position = otherText.transform.position + offset * Screen.width;
		
		position.x += characterSize * Screen.width * otherText.text.Length;
			
		transform.position = position;
		
	}
	
}
