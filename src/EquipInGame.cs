using UnityEngine;

/// <summary>
/// An equipment item as the character wears it in a run. AvatarChangesManager activates the one in
/// use at its level and deactivates the others.
/// </summary>
public class EquipInGame : MonoBehaviour
{
	public ItemData.ItemGroup group;
	public bool IsAttackEquip;

	protected int level;

	/// <summary>
	/// False when it could not be activated.
	/// </summary>
	public virtual bool Active(int level)
	{
		this.level = level;
		gameObject.SetActiveRecursively(true);
		return true;
	}

	/// <summary>
	/// False when it was not active.
	/// </summary>
	public virtual bool Desactive()
	{
		if (!gameObject.active) return false;
		gameObject.SetActiveRecursively(false);
		return true;
	}
}
