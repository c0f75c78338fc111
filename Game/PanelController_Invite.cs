/*
 * Opens the invite list over _UD.I.friendUserList. A click on a row runs a chain of callbacks: the
 * plugin's invite, then the server's invite reward, then the local coin and point reward and the
 * per-notice invite event counts.
 */
using UnityEngine;

/// <summary>
/// The Facebook friend invite panel.
/// </summary>
public class PanelController_Invite : MonoBehaviour
{
	static PanelController_Invite _instance;
	public static PanelController_Invite Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_Invite ) ) as PanelController_Invite;
			}
			return _instance;
		}
	}

	[SerializeField] GameObject obj_InvitePanel;
	[SerializeField] InfiniteListPopulator list_Invite;

	// 게임을 하지 않는 페이스북 친구 목록
	public void Refresh_InvitePanel()
	{
		obj_InvitePanel.SetActive(true);
		// Each slot receives its index and Click_Invite as its click handler.
		list_Invite.Init(_UD.I.friendUserList.Count, (slot, index) => slot.Set_InviteSlotData(index, Click_Invite));
	}

	public void Start_InvitePanelFromPopup()
	{
		Refresh_InvitePanel();
	}

	// 페이스북 앱 요청이 가면 게임서버에서 초대 보상을 받고, 초대 이벤트 공지마다 초대 횟수를 센다.
	void Click_Invite(int index, Slot_Rank slot)
	{
		// The friend is read before the asynchronous calls, so the server request names the friend
		// who was clicked even if the list changes meanwhile.
		FBUser friend = _UD.I.friendUserList[index];
		PluginManager.Instance.HSPFacebook_InviteFriends(index, _UD.I.localUserData.fb_Data.fb_nick, delegate(HSPResult result, bool isEditor) {
			if(!result.IsSuccess())
				return;
			GameMaster.Instance.RequestInvite(_GD.I.inviteRewardSocialPoint, _GD.I.inviteRewardCoin, friend.fb_ID, delegate(TorretiaNetManager net) {
				if(!net.isSuccess)
					return;
				PanelController_Main.Instance.Add_Coin(_GD.I.inviteRewardCoin);
				_UD.I.mySocialPoint += _GD.I.inviteRewardSocialPoint;
				Count_InviteEvent();
			});
		});
	}

	// 횟수가 단계의 num 에 닿으면 그 단계의 보상을 받는다.
	void Count_InviteEvent()
	{
		foreach(NoticeInfo notice in _GD.I.inviteEventMailInfo)
		{
			// Counts are stored per notice_seq, so each event notice tallies its invites
			// separately.
			_LD.I.AddInt_InviteEventCount(notice.notice_seq.ToString());
			int count = _LD.I.GetInt_InviteEventCount(notice.notice_seq.ToString());
			for(int step = 1; step <= _GD.I.inviteEventInfo.Count; step++)
			{
				InviteEventInfo reward = _GD.I.inviteEventInfo[step - 1];
				// The test is equality, not at-least, so each step is claimed once, on the invite
				// that brings the count to its num. For example, a step with num 3 fires on the
				// third invite and never again, and is sent as its 1-based position.
				if(reward.num == count)
				{
					GameMaster.Instance.RequestEventReward(notice.notice_seq, step, string.Empty, delegate(TorretiaNetManager net) {
						if(net.isSuccess)
							ShopManager.Instance.Add_EventReward(reward);
					});
				}
			}
		}
	}
}
