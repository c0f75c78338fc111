using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Recycling list: only pool_Size slot objects ever exist. When slots scroll out of view they are
/// moved by pool_Size cells and given a new data index, so any number of rows can be shown.
/// </summary>
public class InfiniteListPopulator : MonoBehaviour
{
	public UIGrid thisGrid; // grid with all slots as childs
	public UIScrollView thisScrollView; // panel is obtained automatically from scrollview or set it on inspector if game has any issue

	[SerializeField]
	Transform prefab_Slot; // slot prefab

	List <Transform> pool_Slot = new List<Transform>(); // list of all available slots on pool which will be updated as user scroll his list
	/// <summary>
	/// Maps each shown data index to its slot's itemNumber (its position in pool_Slot).
	/// Hashtable.Add throws on a duplicate key, so each data index may be tracked only once.
	/// </summary>
	Hashtable dataTracker = new Hashtable();

	int pool_Size;
	int extra_Slot = 6; // extra slots kept out of view, half above and half below
	int maxDataCount;

	Action <Slot_Rank, int> callback_SetSlot;
	bool isUpdatingList;

	List <User> dataList = new List<User>();

	public void Init (int dataCount, Action <Slot_Rank, int> callback_slot, int startIndex = 0) 
	{
		callback_SetSlot = callback_slot;

		maxDataCount = dataCount;

		if (thisScrollView.panel == null)	// if panel not assigned on inspector then get it on runtime
			thisScrollView.panel = GetComponent <UIPanel>();	// assuming the scripts is on same gameobject as panel

		// calculation of no. of slots available to be populated to show partially as well
		pool_Size = (int) (thisScrollView.panel.baseClipRegion.w / thisGrid.cellHeight);

		// When all rows fit, no extra slots are made, and ItemIsInvisible never recycles because
		// maxDataCount <= pool_Size.
		if (dataCount <= pool_Size) { // incase data is already completed with in the first load but still the engine will try to load extra items
			extra_Slot = 0;
		}
		else {
			extra_Slot = 6;
		}

		// For example, 6 visible slots plus 6 extra makes a pool of 12, with 3 kept out of view on
		// each side.
		pool_Size += extra_Slot; // extra to have slots out of view

		InitTableViewImp (startIndex);
	}

	private void InitTableViewImp (int sIdx) 
	{
		for (int i=0; i < pool_Slot.Count; i++) {
			Destroy (pool_Slot [i].gameObject);
		}

		pool_Slot.Clear ();
		
		for (int i = 0; i < pool_Size; i++) {
			Transform slot = Instantiate (prefab_Slot) as Transform;
			slot.parent = thisGrid.transform;
			slot.name = i.ToString ("000") + "item"; // for debuging purpose
			slot.gameObject.SetActive (false);
			slot.GetComponent <Slot_Rank> ().itemNumber = i;
		
			pool_Slot.Add (slot);
		}

		// Must be cleared before rebinding, or the Add calls below throw on keys left from the
		// previous Init.
		dataTracker.Clear ();
		int slotIndex = 0;

		// At most pool_Size rows from sIdx are bound. When there is less data than that, the
		// remaining slots stay inactive.
		for (int i = sIdx; i < maxDataCount; i++) {
			if (slotIndex >= 0 && slotIndex < pool_Slot.Count) {
				pool_Slot [slotIndex].gameObject.SetActive (true);
				InitListItemWithIndex (pool_Slot [slotIndex], i, slotIndex);
				slotIndex++;
			} else {
				break;
			}
		}
		// Slot positions are set 0.1 s later, not in the same frame as Init.
		Invoke("RepositionList",0.1f);
	}

	void RepositionList () 
	{
		thisScrollView.SetDragAmount (0, 0, false);
		
		for (int i=0; i<pool_Slot.Count; i++) {
			Transform item = pool_Slot [i];
			// Stacks slots downward in pool order. For example, slot 3 sits at -3 * cellHeight, so
			// a lower data index is higher on screen.
			item.localPosition = new Vector3 (0,-(i * thisGrid.cellHeight), 0);
		}
		
		thisScrollView.ResetPosition ();
		thisGrid.Reposition();
	}

	void InitListItemWithIndex (Transform item, int dataIndex, int slotIndex) 
	{
		item.GetComponent <Slot_Rank> ().itemDataIndex = dataIndex;
		item.GetComponent <Slot_Rank> ().listPopulator = this;
		item.GetComponent <Slot_Rank> ().panel = thisScrollView.panel;

		item.name = dataIndex.ToString ("000") + "item";

		Send_SlotSettingCallback (item, dataIndex);

		// Key is the data index and value is the slot's itemNumber. ItemIsInvisible uses these to
		// find the slot showing a given row.
		dataTracker.Add (pool_Slot [slotIndex].GetComponent <Slot_Rank> ().itemDataIndex, pool_Slot [slotIndex].GetComponent <Slot_Rank> ().itemNumber);
	}

	void PrepareListItemWithIndex (Transform item, int newIndex, int oldIndex) 
	{
		// check where the item is going to be placed, above if the new index is lower or else below
		if (newIndex < oldIndex) {
			// Moving by pool_Size cells jumps the slot from one end of the pool to the other. With
			// 12 slots of height 100, that is 1200 units.
			item.localPosition += new Vector3 (0, (pool_Size * thisGrid.cellHeight), 0);
		} else {
			item.localPosition -= new Vector3 (0, (pool_Size * thisGrid.cellHeight), 0);
		}
		
		item.GetComponent <Slot_Rank> ().itemDataIndex = newIndex;
		item.name = newIndex.ToString ("000") + "item";

		Send_SlotSettingCallback (item, newIndex);

		// Re-keys the slot from the old to the new data index. Add runs before Remove, so it
		// throws if newIndex is already tracked.
		dataTracker.Add (newIndex, dataTracker[oldIndex]);
		dataTracker.Remove (oldIndex);
	}
	
	void Send_SlotSettingCallback (Transform item, int dataIndex) 
	{
		Slot_Rank slot = item.GetComponent <Slot_Rank> ();

		if (callback_SetSlot != null) {
			callback_SetSlot (slot, dataIndex);
		}
	}

	/// <summary>
	/// itemNumber is the slot's position in pool_Slot, not a data index.
	/// </summary>
	public IEnumerator ItemIsInvisible (int itemNumber) 
	{
		if (isUpdatingList) {
			yield return null;
		}

		isUpdatingList = true;

		if (maxDataCount > pool_Size) {
			Transform item = pool_Slot [itemNumber];
			int itemDataIndex = pool_Slot [itemNumber].GetComponent <Slot_Rank> ().itemDataIndex;
			int indexToCheck = 0;
			Slot_Rank infItem = null;
			
			// ABOVE ITEM CHECK
			if (dataTracker.ContainsKey (itemDataIndex + 1)) {
				infItem = pool_Slot[(int)dataTracker[itemDataIndex + 1]].GetComponent <Slot_Rank> ();
				
				if (infItem != null  && infItem.verifyVisibility ()) { // active and on bounds
					indexToCheck = itemDataIndex - (extra_Slot / 2);
					
					if (dataTracker.ContainsKey (indexToCheck)) {
						for (int i = indexToCheck; i >= 0; i--) {
							if (dataTracker.ContainsKey (i)) {
								infItem = pool_Slot[(int)dataTracker[i]].GetComponent <Slot_Rank> ();

								if (infItem != null && !infItem.verifyVisibility ()) {
									item = pool_Slot[(int)dataTracker[i]];
									
									// A hidden row i becomes row i + pool_Size, but never past the
									// last row of data.
									if ((i + pool_Size) < maxDataCount && i > -1) {
										// PREPARING BELOW ITEM
										PrepareListItemWithIndex(item, (i + pool_Size), i);
									}
								}
							} else {
								break;
							}
						}
					}
				}
			}
			
			// BELOW ITEM CHECK
			if (dataTracker.ContainsKey (itemDataIndex - 1)) {
				infItem = pool_Slot[(int)dataTracker[itemDataIndex - 1]].GetComponent <Slot_Rank> ();
				
				if (infItem != null && infItem.verifyVisibility ()) {

					// Mirror of the check above: rows from itemDataIndex + extra_Slot/2 upward
					// that are hidden are moved to row i - pool_Size.
					indexToCheck = itemDataIndex + (extra_Slot / 2);
					
					if (dataTracker.ContainsKey (indexToCheck)) {
						for (int i = indexToCheck; i < maxDataCount; i++) {
							if (dataTracker.ContainsKey (i)) {
								infItem = pool_Slot[(int)dataTracker[i]].GetComponent <Slot_Rank> ();
								
								if (infItem != null && !infItem.verifyVisibility ()) {
									item = pool_Slot[(int)dataTracker[i]];
									
									// Stops recycling that would produce a negative data index.
									if ((i - pool_Size) > -1 && i < maxDataCount) {
										// PREPARING ABOVE ITEM
										PrepareListItemWithIndex(item, (i - pool_Size), i);
									}
								}
							} else {
								break;
							}
						}
					}
				}
			}
		}

		isUpdatingList = false;
	}
}
