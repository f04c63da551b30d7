/// <summary>
/// How an equipment item is used. A weapon is an item at the level that a random-equip pickup
/// gives, the level AvatarChangesManager.EquipmentPicked activates.
/// </summary>
public static class MyInventory
{
	public static class ItemUsage
	{
		public const int Weapon = 5;
	}
}
