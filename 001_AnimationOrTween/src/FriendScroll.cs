using UnityEngine;

/// <summary>
/// The lobby's friend ranking list: one row per app friend, filled by Slot_Rank.
/// </summary>
public class FriendScroll : MonoBehaviour
{
	public InfiniteListPopulator listPopulator;

	public void SetInit()
	{
		listPopulator.Init(_UD.I.appFriendUserList.Count, (slot, index) => {
			slot.Set_FriendsSlotData(index, null, null);
		});
	}
}
