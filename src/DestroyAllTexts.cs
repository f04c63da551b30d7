/*
 * When this object is destroyed, destroys the game object of every active SpriteText except those
 * tagged "Persistent".
 */
using UnityEngine;

public class DestroyAllTexts : MonoBehaviour
{
	private void OnDestroy() 
	{	
		SpriteText[] allTexts = (SpriteText[]) FindObjectsOfType(typeof(SpriteText));
		for(int i =0; i < allTexts.Length; i++)
		{
			if(!allTexts[i] || allTexts[i].CompareTag("Persistent"))
				continue;
			Destroy(allTexts[i].gameObject);
		}
	} 
}
