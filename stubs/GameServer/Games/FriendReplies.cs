// Stand-in for the game server: friends and gifts.
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// Friends (roster, share data, online update, recommended player, GID, search, delete) and
	/// gifts (command 26: query, handle, send), kept in SocialData: a gift sent goes into each
	/// recipient's box; a friend request (reason 7) accepted makes both players friends, each told.
	/// </summary>
	public static class FriendReplies
	{
		// Commands (src/ProtocolController.cs ProtocolSend)
		public const int CMD_SOCIAL_READY = 20;
		public const int CMD_GIFT_HEAD = 26;
		public const int CMD_FRIEND_SYNC_ADD = 38;        // the Facebook friends' UIDs, sent at each login
		public const int CMD_FRIEND_SHARE_ACCID = 39;
		public const int CMD_FRIENDS_DEL = 46;
		public const int CMD_GET_GID = 47;
		public const int CMD_SEARCH_PLAYER = 48;

		// Replies (ProtocolRecv)
		public const int PRT_FRIEND_SHARE = 25;
		public const int PRT_FRIEND_ONLINE_UPDATE = 27;
		public const int PRT_SHOP_ITEM_INFO = 31;
		public const int PRT_GIFT_HEAD = 34;
		public const int PRT_FRIEND_SHARE_FAILED = 43;
		public const int PRT_FRIEND_ROSTER = 61;
		public const int PRT_FRIEND_SYNC = 62;
		public const int PRT_GID = 75;
		public const int PRT_FRIEND_MODIFY_RESPONSE = 85;
		public const int PRT_SEARCH_PLAYER = 86;
		public const int PRT_RECOMMEND_PLAYER = 87;

		// Gift sub commands and replies (src/ProtocolGiftController.cs), results and handles (cs_gift_def)
		public const int GIFTCMD_QUERY_GIFT = 1;
		public const int GIFTCMD_HANDLE_GIFT = 2;
		public const int GIFTCMD_GIFT_SEND = 3;
		public const int GIFTPRT_QUERY_GIFT = 1;
		public const int GIFTPRT_HANDLE_GIFT = 2;
		public const int GIFTPRT_ACCEPT_GIFT_INFO = 3;
		public const int GIFTPRT_GIFT_SEND = 4;
		public const int GIFTPRT_DAILY_SEND = 5;
		public const int GIFTPRT_DAILY_ASK = 6;
		/// <summary>A daily list's flags: reset (0xF0) and complete (0x0F).</summary>
		public const int DAILY_ALL = 0xFF;
		public const int GIFT_RESULT_OK = 1;
		public const int GIFT_NOT_FOUND = 2;
		public const int GIFTHANDLE_ACCEPT = 1;
		/// <summary>GiftReason.reqInvite: a friend request.</summary>
		public const int REASON_INVITE = 7;
		/// <summary>cs_gift_recv_data's name and web UID fields (key_len_def + 1).</summary>
		public const int NAME_FIELD = 33;
		public const int UID_FIELD = 129;
		/// <summary>FRIEND_SYNC type: ST_MASK_BE_FRIEND (a friend added) with all pages.</summary>
		public const int SYNC_BE_FRIEND = 0x01 | 0x02;
		/// <summary>FRIEND_MODIFY_RESPONSE header of a friend deleted by the player.</summary>
		public const int FRIEND_MODIFY_DELETE = 2;

		public static void Register(Server server)
		{
			// The Facebook friends' sync (u8 flags, u16 count, i16 web type, the UIDs): taken, no answer
			// (the stand-in's friends are its own).
			server.Commands[CMD_FRIEND_SYNC_ADD] = (s, r) => { };
			// The gift shop is listed with the login data (before the lobby builds its gift window).
			Handler login = server.Commands[Cmd.StartPlaying];
			server.Commands[Cmd.StartPlaying] = (s, r) =>
			{
				login(s, r);
				if (s.LoggedIn)
				{
					SendShop(s);
					// today's gifts sent and asked: none (u8 reset + complete, u16 count 0)
					s.Send(Gift(GIFTPRT_DAILY_SEND).Byte(DAILY_ALL).Short(0));
					s.Send(Gift(GIFTPRT_DAILY_ASK).Byte(DAILY_ALL).Short(0));
				}
			};
			server.Commands[CMD_GIFT_HEAD] = OnGift;
			server.Commands[CMD_FRIEND_SHARE_ACCID] = OnFriendShare;
			server.Commands[CMD_SOCIAL_READY] = OnSocialReady;
			server.Commands[CMD_GET_GID] = (s, r) =>
			{
				uint acc = r.ReadUInt();
				uint callback = r.ReadUInt();
				byte[] gid = Encoding.UTF8.GetBytes(SocialData.Gid(acc));
				s.Send(new Reply(PRT_GID).UInt(acc).UInt(callback).Short(gid.Length).Bytes(gid));
			};
			server.Commands[CMD_SEARCH_PLAYER] = OnSearchPlayer;
			server.Commands[CMD_FRIENDS_DEL] = OnDelFriend;
		}

		/// <summary>
		/// The gift shop (cs_shop_item_container's kind 2): the cash gifts of item.xml a receiver's gift list
		/// takes (cs_gift_system.onSvrPrt_QueryGiftResult drops cash gifts below 4, so not item 1), shop id = item id.
		/// </summary>
		public const int SHOP_GIFT = 2;
		public static readonly int[] GIFT_ITEMS = { 4 };

		/// <summary>SHOP_ITEM_INFO: u16 shops, each u8 kind, u8 pages, each u16 items, each i32 shop id, i32 item.</summary>
		public static void SendShop(Session s)
		{
			Reply m = new Reply(PRT_SHOP_ITEM_INFO).Short(1).Byte(SHOP_GIFT).Byte(1).Short(GIFT_ITEMS.Length);
			foreach (int item in GIFT_ITEMS)
				m.Int(item).Int(item);
			s.Send(m);
		}

		/// <summary>FRIEND_ROSTER after the login: u32 count, the friends' account ids; the friends online are told it is online.</summary>
		public static void SendRoster(Session s)
		{
			SocialData d = SocialData.Of(s.Server);
			d.See(s);
			d.TellFriends(s);
			List<uint> friends;
			lock (d) friends = new List<uint>(d.FriendsOf(s.AccId));
			Reply m = new Reply(PRT_FRIEND_ROSTER).UInt((uint)friends.Count);
			foreach (uint acc in friends)
				m.UInt(acc);
			s.Send(m);
		}

		// i16 count, u32 accounts → FRIEND_SHARE each known, FRIEND_SHARE_FAILED (u32, i16 type, i16 length, UID) else
		private static void OnFriendShare(Session s, Request r)
		{
			SocialData d = SocialData.Of(s.Server);
			int n = r.ReadShort();
			for (int i = 0; i < n; i++)
			{
				uint acc = r.ReadUInt();
				Player p = d.Find(acc);
				if (p != null)
					s.Send(d.PlayerInfo(new Reply(PRT_FRIEND_SHARE), p, false));
				else
					s.Send(new Reply(PRT_FRIEND_SHARE_FAILED).UInt(acc).Short(0).Short(0));
			}
		}

		/// <summary>
		/// The friends' places (u16 count, each u32 account and the online block), then a known
		/// player who is not yet a friend as the recommended one.
		/// </summary>
		private static void OnSocialReady(Session s, Request r)
		{
			SocialData d = SocialData.Of(s.Server);
			d.See(s);
			List<uint> friends;
			Player recommend = null;
			lock (d)
			{
				friends = new List<uint>(d.FriendsOf(s.AccId));
				foreach (Player p in d.Players.Values)
					if (p.AccId != s.AccId && !friends.Contains(p.AccId))
					{
						recommend = p;
						break;
					}
			}
			Reply m = new Reply(PRT_FRIEND_ONLINE_UPDATE).Short(friends.Count);
			foreach (uint acc in friends)
				d.OnlineBlock(m.UInt(acc), d.Find(acc));
			s.Send(m);
			if (recommend != null)
				s.Send(d.PlayerInfo(new Reply(PRT_RECOMMEND_PLAYER), recommend, false));
		}

		// str GID → the player with that friend code, or an empty record (account 0)
		private static void OnSearchPlayer(Session s, Request r)
		{
			SocialData d = SocialData.Of(s.Server);
			d.See(s);
			r.ReadString();
			string[] strings = r.Strings();
			Player p = strings.Length > 0 ? d.FindByGid(strings[0]) : null;
			s.Send(d.PlayerInfo(new Reply(PRT_SEARCH_PLAYER), p, false));
		}

		// i16 count, str GIDs → u8 header, u8 result, u16 done, u16 not done, the account ids done
		private static void OnDelFriend(Session s, Request r)
		{
			SocialData d = SocialData.Of(s.Server);
			int n = r.ReadShort();
			for (int i = 0; i < n; i++)
				r.ReadString();
			List<uint> done = new List<uint>();
			foreach (string gid in r.Strings())
			{
				Player p = d.FindByGid(gid);
				if (p == null)
					continue;
				d.Unfriend(s.AccId, p.AccId);
				done.Add(p.AccId);
			}
			Reply m = new Reply(PRT_FRIEND_MODIFY_RESPONSE).Byte(FRIEND_MODIFY_DELETE).Byte(0).Short(done.Count).Short(n - done.Count);
			foreach (uint acc in done)
				m.UInt(acc);
			s.Send(m);
		}

		private static Reply Gift(int sub)
		{
			return new Reply(PRT_GIFT_HEAD).Short(sub);
		}

		// i16 sub command, then its fields
		private static void OnGift(Session s, Request r)
		{
			SocialData d = SocialData.Of(s.Server);
			d.See(s);
			int sub = r.ReadShort();
			switch (sub)
			{
				case GIFTCMD_QUERY_GIFT: OnQueryGift(s, d); break;
				case GIFTCMD_HANDLE_GIFT: OnHandleGift(s, d, r); break;
				case GIFTCMD_GIFT_SEND: OnSendGift(s, d, r); break;
			}
		}

		/// <summary>
		/// u8 first page, u16 count, each: f64 gift, u32 sender, u16 reason, shop, proto, count,
		/// u64 coins, the sender's name, web type and UID (fixed fields), u16 message length + message.
		/// </summary>
		private static void OnQueryGift(Session s, SocialData d)
		{
			List<Gift> gifts;
			lock (d) gifts = new List<Gift>(d.GiftsOf(s.AccId));
			Reply m = Gift(GIFTPRT_QUERY_GIFT).Byte(1).Short(gifts.Count);
			foreach (Gift g in gifts)
				Sender(m.Double(g.Id).UInt(g.Sender).Short(g.ReasonParam).Short(g.ShopId).Short(g.Proto).Short(g.Count)
					.Bytes(System.BitConverter.GetBytes((ulong)g.AddMoney)), d.Find(g.Sender)).ShortString(string.Empty);
			s.Send(m);
		}

		/// <summary>
		/// f64 gift, i16 handle, i16 reason → u16 result, u16 handle, f64 gift; when found the
		/// gift (f64, u32 sender, u16 reason, shop, proto, count, u64 coins, the sender's name and
		/// web type and UID in fixed fields) and, for a friend request, u16 response 0. An accepted
		/// gift is told first by ACCEPT_GIFT_INFO (f64 gift, i32 proto, u64 count, u8 good); an
		/// accepted friend request makes both friends (FRIEND_SYNC, the sender's FRIEND_SHARE and its place,
		/// FRIEND_ONLINE_UPDATE, follow; the sender, when online, is told of the player the same way).
		/// </summary>
		private static void OnHandleGift(Session s, SocialData d, Request r)
		{
			double id = r.ReadDouble();
			int handle = r.ReadShort();
			r.ReadShort();
			Gift g = null;
			lock (d)
			{
				List<Gift> box = d.GiftsOf(s.AccId);
				g = box.Find(x => x.Id == id);
				if (g != null)
					box.Remove(g);
			}
			if (g == null)
			{
				s.Send(Gift(GIFTPRT_HANDLE_GIFT).Short(GIFT_NOT_FOUND).Short(handle).Double(id));
				return;
			}
			Player sender = d.Find(g.Sender);
			int reason = g.ReasonParam & 0xFF;
			bool accept = handle == GIFTHANDLE_ACCEPT;
			// an accepted gift's content is told while the client still holds the gift
			if (accept && reason != REASON_INVITE)
				s.Send(Gift(GIFTPRT_ACCEPT_GIFT_INFO).Double(g.Id).Int(g.Proto)
					.Bytes(System.BitConverter.GetBytes((ulong)g.Count)).Byte(1));
			Reply m = Sender(Gift(GIFTPRT_HANDLE_GIFT).Short(GIFT_RESULT_OK).Short(handle).Double(id)
				.Double(g.Id).UInt(g.Sender).Short(g.ReasonParam).Short(g.ShopId).Short(g.Proto).Short(g.Count)
				.Bytes(System.BitConverter.GetBytes((ulong)g.AddMoney)), sender);
			if (reason == REASON_INVITE)
				m.Short(0);
			s.Send(m);
			if (accept && reason != REASON_INVITE)
			{
				double coins = g.AddMoney + g.Count * CashGiftCoins(s.Server, g.Proto);
				if (coins > 0)
					Coins.Pay(s, coins);
			}
			if (accept && reason == REASON_INVITE)
			{
				d.MakeFriends(s.AccId, g.Sender);
				TellFriend(s, d, g.Sender);
				Session requester;
				lock (d) d.Online.TryGetValue(g.Sender, out requester);
				if (requester != null && requester.LoggedIn && requester.AccId == g.Sender)
					TellFriend(requester, d, s.AccId);
			}
		}

		/// <summary>A new friend told to a player: FRIEND_SYNC, its FRIEND_SHARE and its place (FRIEND_ONLINE_UPDATE).</summary>
		private static void TellFriend(Session s, SocialData d, uint acc)
		{
			Player friend = d.Find(acc);
			s.Send(new Reply(PRT_FRIEND_SYNC).Byte(SYNC_BE_FRIEND).UInt(1).UInt(acc));
			s.Send(d.PlayerInfo(new Reply(PRT_FRIEND_SHARE), friend, false));
			s.Send(d.OnlineBlock(new Reply(PRT_FRIEND_ONLINE_UPDATE).Short(1).UInt(acc), friend));
		}

		/// <summary>
		/// i16 reason, shop, proto, count, f64, i16, 400 bytes, i16 recipients, each i16 web type,
		/// str web UID and u32 account id → each known recipient (by account id, else by web UID)
		/// gets the gift; u16 result, u16 reason, shop, proto, count.
		/// </summary>
		private static void OnSendGift(Session s, SocialData d, Request r)
		{
			int reason = r.ReadShort();
			int shop = r.ReadShort();
			int proto = r.ReadShort();
			int count = r.ReadShort();
			r.ReadDouble();
			r.ReadShort();
			for (int i = 0; i < 400; i++)
				r.ReadByte();
			int n = r.ReadShort();
			uint[] accs = new uint[n];
			for (int i = 0; i < n; i++)
			{
				r.ReadShort();
				r.ReadString();
				accs[i] = r.ReadUInt();
			}
			string[] uids = r.Strings();
			for (int i = 0; i < uids.Length; i++)
			{
				Player to = i < n ? d.Find(accs[i]) : null;
				if (to == null)
					lock (d)
						foreach (Player p in d.Players.Values)
							if (p.Account == uids[i])
								to = p;
				if (to != null)
					d.Give(s.AccId, to.AccId, reason, shop, proto, count);
			}
			s.Send(Gift(GIFTPRT_GIFT_SEND).Short(GIFT_RESULT_OK).Short(reason).Short(shop).Short(proto).Short(count));
		}

		/// <summary>The coins one of a cash gift item brings (item.xml type 300: param1), else 0.</summary>
		private static double CashGiftCoins(Server server, int proto)
		{
			foreach (System.Xml.XmlElement item in PlayerReplies.Rows(server, "us/setting/item.xml", "item"))
				if (item.GetAttribute("id") == proto.ToString() && item.GetAttribute("type") == "300")
					return double.Parse(item.GetAttribute("param1"));
			return 0;
		}

		/// <summary>A gift record's sender fields: name, web type and web UID (fixed fields; empty for an unknown sender).</summary>
		private static Reply Sender(Reply m, Player sender)
		{
			return m.Bytes(Fixed(sender != null ? sender.Account : string.Empty, NAME_FIELD))
				.Short(sender != null ? sender.WebType : 0)
				.Bytes(Fixed(sender != null ? sender.Account : string.Empty, UID_FIELD));
		}

		/// <summary>A zero-padded fixed-size text field.</summary>
		private static byte[] Fixed(string text, int size)
		{
			byte[] field = new byte[size];
			byte[] b = Encoding.UTF8.GetBytes(text ?? string.Empty);
			System.Array.Copy(b, field, System.Math.Min(b.Length, size - 1));
			return field;
		}
	}
}
