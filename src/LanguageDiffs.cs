/*
 * When the current region name is listed in regions, Start shifts this object by offset and, if
 * sizeMultipler is positive, scales it; other regions leave it untouched.
 */
using UnityEngine;

public class LanguageDiffs : MonoBehaviour 
{
	public string[] regions;
	public Vector2 offset;
	public float sizeMultipler;
	
	void Start() 
	{
		string RegionName = LanguageManager.GetRegionName();
		bool ok = false;
		foreach( string region in regions )
		{
			if( region.Equals( RegionName ) )
			{
				ok = true;
				break;
			}
		}
		if( !ok ) return;
		
		transform.position += new Vector3( offset.x, offset.y, 0f );
		if( sizeMultipler > 0 )
		{
			transform.localScale *= sizeMultipler;	
		}
	}
}
