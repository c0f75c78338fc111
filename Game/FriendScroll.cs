using UnityEngine;

/// <summary>
/// The lobby's friend ranking list: one row per app friend, filled by Slot_Rank. A friend's heart
/// sends a heart; the picture on the player's own row chooses the player's character. Also the
/// list of friends the player may ask for a heart.
/// </summary>
public class FriendScroll : MonoBehaviour
{
	public InfiniteListPopulator listPopulator;
	public InfiniteListPopulator requestHeartPopulator;

	public void SetInit()
	{
		listPopulator.Init(_UD.I.appFriendUserList.Count, (slot, index) => {
			slot.Set_FriendsSlotData(index, ClickHeart, ClickProfile);
		});
	}

	// 하트가 보일 때만 보낸다(대기 중, 거절, 내 줄은 아님). 보낸 시각(서버 ts)부터 대기 시간이 흐른다.
	void ClickHeart(int index, Slot_Rank slot)
	{
		if(!slot.ranking.obj_giftSend.activeInHierarchy)
			return;

		string sno = slot.data_User.hsp_userSNO.ToString();
		GameMaster.Instance.RequestSendHeart(sno, _UD.I.localUserData.hsp_userSNO.ToString(), 10, delegate(TorretiaNetManager net) {
			if(net.isSuccess)
			{
				_LD.I.SetInt_SendHeartRestTs(sno, _GD.I.GetCurrTs());
				SetInit();
			}
		});
	}

	// 내 줄의 사진: 내 캐릭터를 골라 랭킹의 추가 데이터(myChar)로 올린다.
	void ClickProfile(User user)
	{
		if(user.hsp_userSNO != _UD.I.localUserData.hsp_userSNO)
			return;

		PopupManager.Instance.Show_MyCharacterPopup(delegate(string myChar) {
			_UD.I.localUserData.hsp_myCharName = myChar;
			PluginManager.Instance.HSPRanking_ReportScore_Auto(0);
			SetInit();
		}, null);
	}

	// 로비 버튼: 하트를 부탁할 수 있는 친구 목록
	public void Show_RequestHeartList()
	{
		requestHeartPopulator.gameObject.SetActive(true);
		requestHeartPopulator.Init(_UD.I.requestHeartFriends.Count, (slot, index) => {
			slot.Set_RequestHeartData(index, ClickRequestHeart);
		});
	}

	// 부탁한 친구는 하루(TIME_H24) 동안 목록에서 빠진다.
	void ClickRequestHeart(int index, Slot_Rank slot)
	{
		User user = slot.data_User;
		string sno = user.hsp_userSNO.ToString();
		GameMaster.Instance.RequestRequestHeart(sno, _UD.I.localUserData.hsp_userSNO.ToString(), 0, delegate(TorretiaNetManager net) {
			if(net.isSuccess)
			{
				_LD.I.SetInt_RequestHeartRestTs(sno, _GD.I.GetCurrTs());
				_UD.I.requestHeartFriends.Remove(user);
				Show_RequestHeartList();
			}
		});
	}
}
