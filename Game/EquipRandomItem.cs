using UnityEngine;

/// <summary>
/// Script that adds a random item to the inventory when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Each click equips one random item from the first database list.
	/// </summary>
	void OnClick()
	{
		// Without an assigned equipment target the click does nothing.
		if (equipment == null) return;
		
		

		// Retrieve the list of available items
		System.Collections.Generic.List<InvBaseItem> items = InvDatabase.list[0].items;

		// Nothing to do if there are no items
		if (items.Count == 0) return;

		// Possible quality values
		int maxQuality = 12;

		// Random item ID
		int randomItemID = UnityEngine.Random.Range(0, items.Count);

		// Get the random item
		InvBaseItem newItem = items[randomItemID];

		// The list index is passed as the item ID, so IDs match positions within list 0.
		InvGameItem newGameItem = new InvGameItem(randomItemID, newItem);

		// Set a random quality for this item
		newGameItem.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, maxQuality);

		// Set a random item level from the item's min-max range
		newGameItem.itemLevel = NGUITools.RandomRange(newItem.minItemLevel, newItem.maxItemLevel);

		// Add this item to the equipment!
		equipment.Equip(newGameItem);
		
	}
}
