using UnityEngine;

/// <summary>
/// Script that adds the specified items to the inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Item IDs that should be added to the inventory upon start.
	/// </summary>
	public int[] itemIDs;

	/// <summary>
	/// Equips every resolvable ID once, then removes this component, so it runs a single time per
	/// object.
	/// </summary>
	void Start()
	{
		// Null or empty list skips equipping but still reaches Destroy below.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Get the equipment component
			InvEquipment eq = GetComponent<InvEquipment>();

			// Create one on the fly if it's not there
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Max possible quality of items
			int maxQuality = 12;

			// Go through all item IDs and try to find items for them
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				// ID of the [probably] item
				int id = itemIDs[i];

				// Try to find the matching item
				InvBaseItem bi = InvDatabase.FindByID(id);

				// Unknown IDs only log a warning; the remaining IDs are still processed.
				if (bi != null)
				{
					// The item should have the ID specified by the itemIDs list
					InvGameItem ig = new InvGameItem(id, bi);

					// Set a random quality for this item
					ig.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, maxQuality);

					// Set a random item level from the item's min-max range
					ig.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

					// Add this item to the equipment!
					eq.Equip(ig);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// No more need for this component
		Destroy(this);
	}
}
