// Stand-in for the game server's stored data (server not in the tree): one player's account as
// the commands of NetGateway change it, a mail in a player's mailbox, a notice with its reward(s),
// and a coupon. Kept in memory (and in the server's state file when it has one).
using System.Collections.Generic;

namespace GameServer
{
	public class GamePlayer
	{
		public string AuthKey;
		public string SnsUid = "";	// HSP member number, given by join

		public string Nation = "";
		public string Flag = "";
		public string Nickname = "";
		public int MemberType;

		public int Jewel;
		public int Coin;
		public int Heart;
		public int Point;		// friendship points (gain_point of the social commands)
		public int Exp;
		public int Level;
		public int BestScore;

		public Dictionary<string, int> Items = new Dictionary<string, int>();
		public Dictionary<string, int> Characters = new Dictionary<string, int>();	// id -> level
		public HashSet<string> Costumes = new HashSet<string>();
		public Dictionary<string, string> WornCostume = new Dictionary<string, string>();	// character -> costume
		public Dictionary<int, int> EventSteps = new Dictionary<int, int>();	// notice_seq -> step
		public HashSet<string> UsedCoupons = new HashSet<string>();
		public List<string> Invited = new List<string>();

		public int ItemCount(string itemId)
		{
			int qty;
			return Items.TryGetValue(itemId, out qty) ? qty : 0;
		}
	}

	public class GameMail
	{
		// Types as the mailbox row reads them (Slot_Rank.Set_MailSlotData): 1 coin, 2 heart,
		// 3 goods (msg shown), 5 heart request.
		public const int HEART = 2;
		public const int GOODS = 3;
		public const int HEART_REQUEST = 5;

		public int Seq;
		public int Type;
		public string From = "";
		public string Nickname = "";
		public string Msg = "";
		public string ItemId = "";
		public int Val;
		public long Ts;
	}

	public class GameNotice
	{
		public int Seq;
		public int Type;
		public int Status;
		public string MsgComplete = "";
		public string MsgInbox = "";
		public string MsgGain = "";
		public string ImgUrl = "";
		public string Link = "";
		public string StartTs = "";
		public string EndTs = "";
		public string RewardItemId = "";	// "jewel", "coin", "heart", "point" or an item id
		public int RewardVal;
		// A daily login's days or an invite event's steps (num = invites), each its own reward; step n
		// of event_reward takes Steps[n-1] instead of RewardItemId.
		public List<GameNoticeStep> Steps = new List<GameNoticeStep>();
	}

	public class GameNoticeStep
	{
		public int Num;
		public int Jewel;
		public int Coin;
		public int Heart;
		public int Point;
		public string Items = "";	// "i03x12": 12 of item i03
	}

	public class GameCoupon
	{
		public string Number;
		public string ItemId;
		public int Val;
	}
}
