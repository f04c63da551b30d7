/*
 * Handles timed changes to the player avatar and which equipment it holds. AvatarChange is the
 * base for timed effects: Enable stores a lifetime, activates the object and calls the subclass
 * Reset. AvatarChangesManager indexes its inspector equips by group in Awake and picks the
 * equipped item from the inventory. On Start it activates that item, adding the glove whenever the
 * chosen equip cannot attack. Its static helpers reach the manager through Instance, which falls
 * back to a scene search.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AvatarChange : MonoBehaviour 
{
	public float time;
	
	protected float currentTime;

	/// <summary>
	/// Uses the inspector's time as the lifetime.
	/// </summary>
	public void Enable()
	{
		Enable(time);
	}

	public virtual void Enable(float lifeTime)
	{
		// Set before activation so OnEnable and Update in the subclass already see the new
		// lifetime.
		currentTime = lifeTime;

		gameObject.active = true;
		
		Reset();
	}
	
	public void Disable()
	{
		gameObject.active = false;
	}
	
	public abstract void Reset(); 
}

public class AvatarChangesManager : MonoBehaviour 
{
	public ReviveEffect reviveEffect;
	public GameObject visualHit;
	public AvatarChange naturesEssence;
	public StartingBoost startingBoost;

	public EquipInGame[] equips;
	private EquipInGame currentEquip;
	private int equipLevel;
	private Dictionary<ItemData.ItemGroup, EquipInGame> equipsInGame;

	private static AvatarChangesManager _instance;
	public static AvatarChangesManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = (AvatarChangesManager) FindObjectOfType(typeof(AvatarChangesManager));		
			}
			return _instance;
		}
	}
	
	void Awake()
	{   
		_instance = this;

		equipsInGame = new Dictionary<ItemData.ItemGroup, EquipInGame>();
		foreach(EquipInGame g in equips)
		{
			// Dictionary.Add throws on a second equip with the same group, so each group may
			// appear once.
			equipsInGame.Add( g.group, g );
		}

		EquipmentItemData item = InventoryDispatcher.EquippedEquipment();
		if(item)
		{
			// Throws KeyNotFoundException when the equipped item's group has no entry in equips.
			currentEquip = equipsInGame[item.group];
			equipLevel = item.level;
		}
	}

	void Start () 
	{
        ActiveCurrentEquip();	
	}

	public static ItemData.ItemGroup CurrentEquip
	{
		get
		{
			if(Instance.currentEquip)
				return Instance.currentEquip.group;

			return ItemData.ItemGroup.None;
		}
	}

	public void ActiveCurrentEquip()
	{
		if(currentEquip)
		{
			DisableAllEquips();
			
			currentEquip.Active(equipLevel);

			// Non-attack equips run alongside the glove at level 0, so the player always has an
			// attack.
			if(!currentEquip.IsAttackEquip)
			{
				equipsInGame[ItemData.ItemGroup.Glove].Active(0);
			}
		}
		else
		{
			equipsInGame[ItemData.ItemGroup.Glove].Active(0);
		}
	}

    public void SelectAttackEquip()
    {
        // While flying only the glove is active; otherwise the regular equip set is restored.
        if (Character.Instance.mode == Character.Mode.Flying)
        {
            DisableAllEquips();
            equipsInGame[ItemData.ItemGroup.Glove].Active(0);
        }
        else
        {
            ActiveCurrentEquip();
        }
    }

	public void EquipmentPicked(ItemData.ItemGroup group)
	{
		currentEquip = equipsInGame[group];
		// Picked-up equipment replaces the inventory choice and always uses level 5.
		equipLevel = 5;

        ActiveCurrentEquip();
	}

	public EquipInGame GetEquipInGame(ItemData.ItemGroup group)
	{
		return equipsInGame[group];
	}

	private void DisableAllEquips()
	{
		foreach(KeyValuePair<ItemData.ItemGroup, EquipInGame> g in equipsInGame)
		{
			g.Value.Desactive();
		}
	}
	
	public void DisableChanges()
	{
		DisableNaturesEssence();
	}
	
	public static void EnableVisualHit()
	{
        Instance.visualHit.active = true;
	}

    public static bool NaturesEssenceEnabled()
    {
        return Instance.naturesEssence.gameObject.active;
    } 
	public static void DisableNaturesEssence()
	{
		Instance.naturesEssence.Disable();
	}

	public static void EnableNaturesEssence()
	{
		Instance.naturesEssence.Enable();
	}
	
	public static void EnableNaturesEssence(float lifeTime)
	{ 
        Instance.naturesEssence.Enable(lifeTime);
	}
	
	public static void EnableExtraLife(int newLive)
	{
		LifeManager.Instance.SetMaxLife(newLive);
	}

	public static void EnableStartingBoost(int level)
	{
		Instance.startingBoost.Active(level);
	}

	public static void EnableContinue(bool useNow)
	{
		// Spends the stored continue: one fairy item is removed and saved before reviving, then
		// the flag is cleared. Any other call, for example with useNow false, just arms the
		// continue.
		if(useNow && LifeManager.Instance.hasContinue)
		{
			HUDConsumableItensControl.Instance.GetFairyItem().count--;
			Profile.Save();

			GameManager.Revive();
			LifeManager.Instance.hasContinue = false;
		}
		else
		{
			LifeManager.Instance.hasContinue = true;
		}
		HUD.Instance.OnContinueFairyUpdate(LifeManager.Instance.hasContinue);
	}
}
