using System.Collections.Generic;

/// <summary>
/// Implementa a loja de compras.
/// Grava a data da compra e seu conteúdo.
/// </summary>
public class ItemStore
{
    /// <summary>
    /// Realiza a compra de um equipamento.
    /// </summary>
    /// <param name="itemGroup">Grupo do Equipamento</param>
    /// <param name="level">Level do Equipamento</param>
    /// <returns>False caso coins inexistentes</returns>
    public static bool BuyEquipment(ItemData.ItemGroup itemGroup, int level)
    {
        // Assumes an equipment entry exists for this group and level; nothing here checks for
        // null.
        var equipment = InventoryDispatcher.EquipmentByType(itemGroup, level);

        // Having exactly the price is enough; nothing changes when the player is short.
        if (Profile.TotalCoins < equipment.price)
            return false;

        // desequipar o anterior
        var previous = InventoryDispatcher.EquippedEquipment();
        // The old item is unequipped first so only the new one stays equipped, even when it is the
        // same item.
        if (previous)
            previous.equipped = false;

        equipment.bought = true;
        equipment.equipped = true;

        var ev = new Dictionary<string, string>();

        ev.Add("Name", equipment.littleDescription);

        // The price is cast to int, so any fraction is dropped before subtracting.
        Profile.TotalCoins -= (int)equipment.price;
        Profile.Save();

        return true;
    }

    /// <summary>
    /// Realiza a compra de um consumável
    /// </summary>
    /// <param name="itemGroup">Tipo do consumível</param>
    /// <returns>False caso coins inexistentes</returns>
    public static bool BuyConsumable(ItemData.ItemGroup itemGroup)
    {
        var consumable = InventoryDispatcher.ConsumableByType(itemGroup);

        if (Profile.TotalCoins < consumable.price)
            return false;

        // Adds one unit per purchase with no upper limit.
        consumable.count++;

        var ev = new Dictionary<string, string>();

        ev.Add("Name", consumable.name);

        // Coins and the new count are written together by Profile.Save.
        Profile.TotalCoins -= (int)consumable.price;
        Profile.Save();

        return true;
    }
}
