// Stand-in for EZ GUI's sprites: size and texture window are kept, nothing is drawn.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public abstract class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;
	public Vector2 lowerLeftPixel;
	public Vector2 pixelDimensions;
}

public class SimpleSprite : SpriteRoot
{
}
