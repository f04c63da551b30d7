/// <summary>
/// A form of movement of the character; the character hands the move button and level changes to
/// the one whose mode is current.
/// </summary>
public interface IMovement
{
	Character.Mode mode { get; set; }
	void Move(bool pressed);
	void OnLevelUpdated(Level level);
}
