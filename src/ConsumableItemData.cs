/*
 * Item data that adds a stock count, starting at zero, to ItemData.
 */
using UnityEngine;

public class ConsumableItemData : ItemData {
	public int count = 0;
}
