/// <summary>
/// Holds an item name and a bought flag, both private.
/// </summary>
public class ProfileEquip {
	private string itemName;
	private bool bought;
}
