using UnityEngine;

/// <summary>
/// The ranking's two tabs: the friend list (FriendScroll's, shown with its parent, which Slot_Rank
/// checks to stop the heart timers) and the world list that LoadWorldRank loaded.
/// </summary>
public class RankTabs : MonoBehaviour
{
	public FriendScroll friendScroll;
	public InfiniteListPopulator worldListPopulator;

	public void BTN_CB_FriendTab()
	{
		worldListPopulator.gameObject.SetActive(false);
		friendScroll.listPopulator.transform.parent.gameObject.SetActive(true);
		// 월드 화면 동안 멈춘 하트 대기 시간을 다시 보여 준다.
		friendScroll.SetInit();
	}

	public void BTN_CB_WorldTab()
	{
		friendScroll.listPopulator.transform.parent.gameObject.SetActive(false);
		worldListPopulator.gameObject.SetActive(true);
		worldListPopulator.Init(_UD.I.worldRankUserCount, (slot, index) => {
			slot.Set_WorldSlotData(index, null);
		});
	}
}
