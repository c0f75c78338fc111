// Replacement for the NGUI inventory example's InvEquipment: what a character wears, one item per slot.
// Equip puts an item in its kind's slot and hands back the item it replaced (or the item itself when its
// kind goes in no slot).
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	public InvGameItem[] equippedItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length - 1];

	public InvGameItem Equip(InvGameItem item)
	{
		InvBaseItem.Slot slot = item.baseItem.slot;
		if (slot == InvBaseItem.Slot.None) return item;
		int i = (int)slot - 1;
		InvGameItem previous = equippedItems[i];
		equippedItems[i] = item;
		return previous;
	}
}
