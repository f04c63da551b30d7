/// <summary>
/// A span of values, from min to max.
/// </summary>
[System.Serializable]
public class Range
{
	public float min;
	public float max;
}
