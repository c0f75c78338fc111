// Stand-in for the game server's command handling (server not in the tree): each command that
// NetGateway's call* methods send (NetGateway.cs:285-586), with the parameters they send, applied
// to the player's state in memory. Balances are paid from, items and mails are kept per player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class GameServerStub
	{
		private Dictionary<string, GamePlayer> players = new Dictionary<string, GamePlayer>();
		private Dictionary<string, List<GameMail>> mailboxes = new Dictionary<string, List<GameMail>>();
		private List<GameNotice> notices = new List<GameNotice>();
		private Dictionary<string, GameCoupon> coupons = new Dictionary<string, GameCoupon>();
		private int nextMailSeq = 1;

		// Gacha items are "i00".."i09": the client's gacha list has 10 entries and reads the index
		// from the item id (_GameData.gachaNameItemList, PopupManager.cs:389-391).
		private const int GACHA_ITEM_COUNT = 10;

		// ---- state for the start program and tests ----

		/// <summary>The player joined with this sns_uid (HSP member number), or null.</summary>
		public GamePlayer Player(string snsUid)
		{
			lock (sync) { return players.Values.FirstOrDefault(x => x.SnsUid == snsUid); }
		}

		/// <summary>The account of this auth key (the client's "k"), or null.</summary>
		public GamePlayer PlayerByKey(string authKey)
		{
			lock (sync) {
				GamePlayer player;
				return players.TryGetValue(authKey ?? "", out player) ? player : null;
			}
		}

		/// <summary>Adds a notice, as the operators would.</summary>
		public void AddNotice(GameNotice notice)
		{
			lock (sync) { notices.Add(notice); }
		}

		// ---- commands ----

		private int RunCommand(string cmd, Dictionary<string, string> p, JsonObject reply)
		{
			if (cmd == "join") {
				GamePlayer joined = Join(p);
				reply["k"] = joined.AuthKey;
				WritePlayer(joined, reply);
				return R_OK;
			}
			GamePlayer player;
			if (!players.TryGetValue(Str(p, "k"), out player)) {
				return R_AUTH_KEY;
			}
			switch (cmd) {
				case "login":
					WritePlayer(player, reply);
					return R_OK;
				case "leave":
					players.Remove(player.AuthKey);
					mailboxes.Remove(player.SnsUid);
					return R_OK;
				case "change_flag":
					player.Flag = Str(p, "flag_id");
					return R_OK;
				case "change_nickname":
					player.Nickname = Str(p, "nickname");
					return R_OK;
				case "change_member_type":
					player.MemberType = 1;
					return R_OK;
				case "notice_list":
					reply["list"] = new JsonArray(notices.Select(x => (JsonNode)NoticeJson(x, player)).ToArray());
					return R_OK;
				case "event_reward":
					return EventReward(player, Int(p, "notice_seq"), Int(p, "step"));
				case "mail_list":
					long last = Long(p, "last_mail_seq");
					reply["list"] = new JsonArray(MailboxOf(player.SnsUid).Where(x => x.Seq > last)
						.Select(x => (JsonNode)MailJson(x)).ToArray());
					return R_OK;
				case "accept_mail":
					return AcceptMail(player, Int(p, "mail_seq"), 0);
				case "accept_heart":
					return AcceptMail(player, (int)Long(p, "mail_seq"), Int(p, "gain_point"));
				case "write_score":
					player.Coin += Int(p, "gain_coin");
					player.Exp += Int(p, "gain_exp");
					player.Level = Int(p, "new_lv");
					player.BestScore = Math.Max(player.BestScore, Int(p, "score"));
					return R_OK;
				case "buy_jewel":
					player.Jewel += Int(p, "jewel");
					return R_OK;
				case "buy_coin":
					if (!Pay(player, 0, Int(p, "use_jewel"))) return R_DATA_MISMATCH;
					player.Coin += Int(p, "coin");
					WritePlayer(player, reply);
					return R_OK;
				case "buy_heart":
					if (!Pay(player, Int(p, "use_coin"), Int(p, "use_jewel"))) return R_DATA_MISMATCH;
					player.Heart += Int(p, "heart");
					return R_OK;
				case "buy_character":
					if (!Pay(player, Int(p, "use_coin"), Int(p, "use_jewel"))) return R_DATA_MISMATCH;
					if (!player.Characters.ContainsKey(Str(p, "character_id"))) {
						player.Characters[Str(p, "character_id")] = 1;
					}
					WritePlayer(player, reply);
					return R_OK;
				case "buy_costume":
					if (!Pay(player, Int(p, "use_coin"), Int(p, "use_jewel"))) return R_DATA_MISMATCH;
					player.Costumes.Add(Str(p, "costume_id"));
					WritePlayer(player, reply);
					return R_OK;
				case "buy_item":
					if (!Pay(player, Int(p, "use_coin"), Int(p, "use_jewel"))) return R_DATA_MISMATCH;
					player.Items[Str(p, "item_id")] = player.ItemCount(Str(p, "item_id")) + Int(p, "qty");
					return R_OK;
				case "buyuse_item":
					return BuyUseItems(player, Str(p, "data"));
				case "use_item":
					if (player.ItemCount(Str(p, "item_id")) < Int(p, "use_qty")) return R_DATA_MISMATCH;
					player.Items[Str(p, "item_id")] -= Int(p, "use_qty");
					return R_OK;
				case "buy_friendship_gacha":
					if (player.Point < Int(p, "use_point")) return R_DATA_MISMATCH;
					player.Point -= Int(p, "use_point");
					reply["item_id"] = DrawGacha(player);
					WritePlayer(player, reply);
					return R_OK;
				case "buy_coin_gacha":
					if (!Pay(player, Int(p, "use_coin"), 0)) return R_DATA_MISMATCH;
					reply["item_id"] = DrawGacha(player);
					WritePlayer(player, reply);
					return R_OK;
				case "buy_gacha_refresh":
					if (!Pay(player, Int(p, "use_coin"), Int(p, "use_jewel"))) return R_DATA_MISMATCH;
					return R_OK;
				case "levelup_character":
					if (!player.Characters.ContainsKey(Str(p, "character_id"))) return R_DATA_MISMATCH;
					if (!Pay(player, Int(p, "use_coin"), Int(p, "use_jewel"))) return R_DATA_MISMATCH;
					player.Characters[Str(p, "character_id")] = Int(p, "lv");
					WritePlayer(player, reply);
					return R_OK;
				case "change_costume":
					// A character's own costume 0 comes with it.
					if (!player.Costumes.Contains(Str(p, "costume_id")) && Str(p, "costume_id") != Str(p, "character_id") + "0") return R_DATA_MISMATCH;
					player.WornCostume[Str(p, "character_id")] = Str(p, "costume_id");
					return R_OK;
				case "send_jewel":
					if (!Pay(player, 0, Int(p, "qty"))) return R_DATA_MISMATCH;
					player.Point += Int(p, "gain_point");
					AddMail(Str(p, "to_sns_uid"), GameMail.GOODS, player.SnsUid, player.Nickname, "", "jewel", Int(p, "qty"));
					return R_OK;
				case "send_heart_reply":
					MailboxOf(player.SnsUid).RemoveAll(x => x.Type == GameMail.HEART_REQUEST && x.From == Str(p, "to_sns_uid"));
					goto case "send_heart";
				case "send_heart":
					player.Point += Int(p, "gain_point");
					AddMail(Str(p, "to_sns_uid"), GameMail.HEART, player.SnsUid, player.Nickname, "", "heart", 1);
					return R_OK;
				case "request_heart":
					player.Point += Int(p, "gain_point");
					AddMail(Str(p, "to_sns_uid"), GameMail.HEART_REQUEST, player.SnsUid, player.Nickname, "", "", 0);
					return R_OK;
				case "invite":
					player.Point += Int(p, "gain_point");
					player.Coin += Int(p, "gain_coin");
					player.Invited.Add(Str(p, "friend_sns"));
					return R_OK;
				case "share_score":
				case "brag_score":
					player.Point += Int(p, "gain_point");
					return R_OK;
				case "use_coupon":
					GameCoupon coupon;
					if (!coupons.TryGetValue(Str(p, "coupon_num"), out coupon) || !player.UsedCoupons.Add(coupon.Number)) {
						return R_DATA_MISMATCH;
					}
					return Credit(player, coupon.ItemId, coupon.Val) ? R_OK : R_DATA_MISMATCH;
				case "reward":
					// The one caller gives type 3 with no item id and a coin amount (PopupManager.cs:715).
					string itemId = Str(p, "item_id");
					if (itemId == "" && Int(p, "type") == 3) {
						itemId = "coin";
					}
					return Credit(player, itemId, Int(p, "val")) ? R_OK : R_DATA_MISMATCH;
				case "reward2":
					// data is {"jewel":n,"coin":n,"heart":n} (PluginManager.cs:1346-1353).
					foreach (var pair in JsonDocument.Parse(Str(p, "data")).RootElement.EnumerateObject()) {
						if (!Credit(player, pair.Name, pair.Value.GetInt32())) return R_DATA_MISMATCH;
					}
					return R_OK;
			}
			return R_NOT_PROCEEDED;
		}

		// join answers the account that has the member number sns_uid, or a new one with a new key;
		// with before_sns_uid, the account of that number moves to the new one (mapping).
		private GamePlayer Join(Dictionary<string, string> p)
		{
			string snsUid = Str(p, "sns_uid");
			string before = Str(p, "before_sns_uid");
			GamePlayer player = Player(snsUid) ?? (before != "" ? Player(before) : null);
			if (player == null) {
				player = new GamePlayer { AuthKey = Guid.NewGuid().ToString("N") };
				players[player.AuthKey] = player;
				// A new account holds the default line-up (c00 to c04) at level 1.
				for (int i = 0; i < 5; i++) player.Characters["c0" + i] = 1;
			} else if (player.SnsUid != snsUid && mailboxes.ContainsKey(player.SnsUid)) {
				mailboxes[snsUid] = mailboxes[player.SnsUid];
				mailboxes.Remove(player.SnsUid);
			}
			player.SnsUid = snsUid;
			player.Nation = Str(p, "nation");
			if (p.ContainsKey("member_type")) {
				player.MemberType = Int(p, "member_type");
			}
			return player;
		}

		// What LoginManager.Set_UserData reads after join/login; the lobby's purchases read the same
		// balances after a draw or a character bought.
		private void WritePlayer(GamePlayer player, JsonObject reply)
		{
			reply["nickname"] = player.Nickname;
			reply["flag"] = player.Flag;
			reply["jewel"] = player.Jewel;
			reply["coin"] = player.Coin;
			reply["heart"] = player.Heart;
			reply["point"] = player.Point;
			reply["exp"] = player.Exp;
			reply["lv"] = player.Level;
			var items = new JsonObject();
			foreach (var pair in player.Items) items[pair.Key] = pair.Value;
			reply["items"] = items;
			var characters = new JsonObject();
			foreach (var pair in player.Characters) characters[pair.Key] = pair.Value;
			reply["characters"] = characters;
			reply["costumes"] = new JsonArray(player.Costumes.Select(x => (JsonNode)x).ToArray());
		}

		private bool Pay(GamePlayer player, int coin, int jewel)
		{
			if (player.Coin < coin || player.Jewel < jewel) {
				return false;
			}
			player.Coin -= coin;
			player.Jewel -= jewel;
			return true;
		}

		/// <summary>Adds val of "jewel", "coin", "heart", "point" or of an item id; false for no id.</summary>
		private bool Credit(GamePlayer player, string itemId, int val)
		{
			switch (itemId) {
				case "jewel": player.Jewel += val; return true;
				case "coin": player.Coin += val; return true;
				case "heart": player.Heart += val; return true;
				case "point": player.Point += val; return true;
				case "": return false;
			}
			player.Items[itemId] = player.ItemCount(itemId) + val;
			return true;
		}

		private string DrawGacha(GamePlayer player)
		{
			string itemId = "i" + random.Next(GACHA_ITEM_COUNT).ToString("00");
			Credit(player, itemId, 1);
			return itemId;
		}

		// data: a JSON array of {"item_id","qty","use_coin","use_jewel"}, each bought and used at once.
		private int BuyUseItems(GamePlayer player, string data)
		{
			var buys = JsonDocument.Parse(data).RootElement.EnumerateArray().ToList();
			int coin = buys.Sum(x => x.GetProperty("use_coin").GetInt32());
			int jewel = buys.Sum(x => x.GetProperty("use_jewel").GetInt32());
			return Pay(player, coin, jewel) ? R_OK : R_DATA_MISMATCH;
		}

		private int AcceptMail(GamePlayer player, int mailSeq, int gainPoint)
		{
			List<GameMail> box = MailboxOf(player.SnsUid);
			GameMail mail = box.FirstOrDefault(x => x.Seq == mailSeq);
			if (mail == null) {
				return R_DATA_MISMATCH;
			}
			box.Remove(mail);
			player.Point += gainPoint;
			if (mail.ItemId != "") {
				Credit(player, mail.ItemId, mail.Val);
			}
			return R_OK;
		}

		private int EventReward(GamePlayer player, int noticeSeq, int step)
		{
			GameNotice notice = notices.FirstOrDefault(x => x.Seq == noticeSeq);
			int done;
			if (notice == null || (player.EventSteps.TryGetValue(noticeSeq, out done) && step <= done)) {
				return R_DATA_MISMATCH;
			}
			player.EventSteps[noticeSeq] = step;
			if (notice.RewardItemId != "") {
				Credit(player, notice.RewardItemId, notice.RewardVal);
			}
			// The step's own reward (step counts from 1): each amount, then an item "iNNxQ" or a character.
			GameReward reward = step >= 1 && step <= notice.Rewards.Count ? notice.Rewards[step - 1] : null;
			if (reward != null) {
				player.Jewel += reward.Jewel;
				player.Coin += reward.Coin;
				player.Heart += reward.Heart;
				player.Point += reward.Point;
				string items = reward.Items ?? "";
				if (items.StartsWith("i") && items.Length > 4) {
					Credit(player, items.Substring(0, 3), int.Parse(items.Substring(4)));
				} else if (items.StartsWith("c") && !player.Characters.ContainsKey(items)) {
					player.Characters[items] = 1;
				}
			}
			return R_OK;
		}

		private List<GameMail> MailboxOf(string snsUid)
		{
			List<GameMail> box;
			if (!mailboxes.TryGetValue(snsUid, out box)) {
				box = new List<GameMail>();
				mailboxes[snsUid] = box;
			}
			return box;
		}

		/// <summary>Puts a mail into the mailbox of the player to (a member number), as a friend or the operators would.</summary>
		public GameMail AddMail(string to, int type, string from, string nickname, string msg, string itemId, int val)
		{
			lock (sync) {
				var mail = new GameMail { Seq = nextMailSeq++, Type = type, From = from, Nickname = nickname,
					Msg = msg, ItemId = itemId, Val = val, Ts = Now() };
				MailboxOf(to).Add(mail);
				return mail;
			}
		}

		private static JsonObject MailJson(GameMail mail)
		{
			return new JsonObject {
				["mail_seq"] = mail.Seq, ["type"] = mail.Type, ["from"] = mail.From, ["nickname"] = mail.Nickname,
				["msg"] = mail.Msg, ["item_id"] = mail.ItemId, ["val"] = mail.Val, ["ts"] = mail.Ts
			};
		}

		private static JsonObject NoticeJson(GameNotice notice, GamePlayer player)
		{
			int step;
			player.EventSteps.TryGetValue(notice.Seq, out step);
			return new JsonObject {
				["notice_seq"] = notice.Seq, ["notice_type"] = notice.Type, ["status"] = notice.Status,
				["msg_complete"] = notice.MsgComplete, ["msg_inbox"] = notice.MsgInbox, ["msg_gain"] = notice.MsgGain,
				["img_url"] = notice.ImgUrl, ["link"] = notice.Link, ["start_ts"] = notice.StartTs,
				["end_ts"] = notice.EndTs, ["step"] = step,
				["json_data"] = new JsonArray(notice.Rewards.Select(x => (JsonNode)new JsonObject {
					["num"] = x.Num, ["jewel"] = x.Jewel, ["coin"] = x.Coin, ["heart"] = x.Heart, ["point"] = x.Point, ["items"] = x.Items
				}).ToArray())
			};
		}

		private static string Str(Dictionary<string, string> p, string key)
		{
			string value;
			return p.TryGetValue(key, out value) && value != null ? value : "";
		}

		private static int Int(Dictionary<string, string> p, string key)
		{
			int value;
			return int.TryParse(Str(p, key), out value) ? value : 0;
		}

		private static long Long(Dictionary<string, string> p, string key)
		{
			long value;
			return long.TryParse(Str(p, key), out value) ? value : 0;
		}
	}
}
