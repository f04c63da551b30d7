/// <summary>
/// Nature's touch: while Nature's Essence is on, the runner always lands softly.
/// </summary>
public class NaturesTouch
{
	public static NaturesTouch Instance = new NaturesTouch();

	public bool Using
	{
		get { return AvatarChangesManager.Instance != null && AvatarChangesManager.NaturesEssenceEnabled(); }
	}
}
