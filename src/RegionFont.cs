using UnityEngine;

/// <summary>
/// The font that a region's texts use in place of one of the game's font materials.
/// </summary>
public class RegionFont : MonoBehaviour
{
	public string region;
	/// <summary>
	/// The font material that this one replaces.
	/// </summary>
	public Material font;
	public TextAsset coordinates;
	public Material material;
	public float lineSpacing = 1.1f;
	public float characterSpacing = 1;
	public float characterSizeMultipler = 1;
}
