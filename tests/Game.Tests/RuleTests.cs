using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using TcpNet;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The rules the jobs rest on that sit below the screens: reconnect, the agent's heartbeat and time-out, card
	/// codes of blackjack and 5-poker, horse-bet odds, bingo lines, scratch areas, and the slots' VIP reel change, prize
	/// cells and reward tiers.
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void ReconnectRetriesOnlyWhileRecoverableAndBudgetLeft()
		{
			EngineHost.Reset();
			cs_main.Create();
			cs_reconnect_data data = cs_main.getInstance.getReConnectData;
			data.DisableReConnect();
			Assert.False(data.IsNeedReConnect());

			data.EnableReConnect(7, 215, 3);
			Assert.Equal(cs_reconnect_data.DEFAULT_RECONNECT_TIMES, data.retryReConnectTimes);
			Assert.True(data.IsNeedReConnect());
			data.isReConnecting = true;
			Assert.False(data.IsNeedReConnect());
			data.isReConnecting = false;
			// A negative seat keeps the seat saved before.
			data.EnableReConnect(7, 215, -1);
			Assert.Equal(3, data.lastSeatID);

			// Login failure acks 2 and 5 during a reconnect retry slowly, after a social logout (acks 1/3 and the
			// others: ProtocolTests.LoginFailureWhileReconnectingRetriesOrStopsByAck).
			Assert.True(data.retryReConnectQuickly);
			Assert.True(data.dealWithReConnectFail(5));
			Assert.False(data.retryReConnectQuickly);
			Assert.True(data.isEnableReConnect);

			// The retry budget runs out: reconnect switches itself off.
			data.EnableReConnect(7, 215, 3);
			for (int i = 0; i < cs_reconnect_data.DEFAULT_RECONNECT_TIMES; i++)
				data.descReConnectTimes();
			Assert.False(data.IsNeedReConnect());
			Assert.False(data.isEnableReConnect);

			// Nothing to go back to: tryEnterLastGame only switches reconnect off.
			data.EnableReConnect(0, 0, 0);
			data.tryEnterLastGame();
			Assert.False(data.isEnableReConnect);
		}

		/// <summary>Records what the agent reports to its proc base.</summary>
		class Receiver : INetReceiver
		{
			public int Success;
			public readonly List<bool> Closes = new List<bool>();
			public void onSvrConnectSuccess() { Success++; }
			public void onSvrConnectClose(bool is_client_drive) { Closes.Add(is_client_drive); }
			public void onSvrConnectError(string error_msg) { }
			public void onSvrNetEvent(uint recv_type, FlashResponseBase prt) { }
			public void ShowMessage(string sAddMessage) { }
		}

		/// <summary>
		/// Reads the client's frames on a loopback connection and decrypts them with the key frame's key, which
		/// the client's cipher rolls by each frame's length; a null marks the end of the stream.
		/// </summary>
		static ConcurrentQueue<byte[]> ServeKeyThenRead(TcpClient client, byte[] key)
		{
			ConcurrentQueue<byte[]> frames = new ConcurrentQueue<byte[]>();
			NetworkStream stream = client.GetStream();
			byte[] keyFrame = new byte[8 + key.Length];
			int n = 4 + key.Length;
			keyFrame[0] = (byte)(n ^ 0x58);
			keyFrame[1] = 0x23;
			keyFrame[2] = (byte)(key.Length ^ n);
			keyFrame[3] = (byte)n;
			BitConverter.GetBytes((uint)key.Length).CopyTo(keyFrame, 4);
			key.CopyTo(keyFrame, 8);
			stream.Write(keyFrame);
			byte[] k = (byte[])key.Clone();
			Task.Run(() =>
			{
				try
				{
					while (true)
					{
						byte[] head = Read(stream, 4);
						int len = (head[0] | head[1] << 8) ^ 0x2358;
						byte[] body = Read(stream, len);
						for (int i = 0; i < len; i++) body[i] ^= k[i % k.Length];
						for (int i = 0; i < k.Length; i++) k[i] += (byte)len;
						frames.Enqueue(body);
					}
				}
				catch (Exception) { frames.Enqueue(null); }
			});
			return frames;
		}

		static byte[] Read(Stream s, int n)
		{
			byte[] b = new byte[n];
			for (int got = 0; got < n; )
			{
				int len = s.Read(b, got, n - got);
				if (len <= 0) throw new EndOfStreamException();
				got += len;
			}
			return b;
		}

		static bool Next(ConcurrentQueue<byte[]> frames, out byte[] frame, int maxFrames)
		{
			byte[] f = null;
			bool got = EngineHost.RunUntil(() => frames.TryDequeue(out f), maxFrames);
			frame = f;
			return got;
		}

		[Fact]
		public void AgentSendsLoginThenLifePacketsAndClosesOnSilence()
		{
			EngineHost.Reset();
			Receiver receiver = new Receiver();
			cs_net_agent agent = cs_net_agent.getInstance;
			agent.setCallbackProcBase(receiver);
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Task<TcpClient> accept = listener.AcceptTcpClientAsync();
			FlashRequestWithStr login = new FlashRequestWithStr(NetCmd.LoginFrom);
			login.writeShort(1);
			agent.connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, login);
			using (TcpClient client = accept.Result)
			{
				listener.Stop();
				// Before the key frame nothing may be sent: the request is dropped.
				cs_net_sender.getInstance.sendLifePacket();
				ConcurrentQueue<byte[]> frames = ServeKeyThenRead(client, new byte[] { 0x21, 0x7E, 0x90, 0x05 });
				byte[] frame;

				// The key frame: the login goes out first (the dropped request never), then the proc base hears of it.
				Assert.True(Next(frames, out frame, 100));
				Assert.Equal(new byte[] { 2, 0, 0, 1, 0 }, frame);
				Assert.Equal(1, receiver.Success);

				// A life packet every LIFE_PACKET_SEC; the answers (recvLifePacket) keep the connection.
				int perLife = (int)(cs_net_agent.LIFE_PACKET_SEC / Time.deltaTime);
				for (int i = 0; i < 3; i++)
				{
					int start = Time.frameCount;
					Assert.True(Next(frames, out frame, perLife + 5));
					Assert.True(Time.frameCount - start >= perLife / 2, "life packet too early");
					Assert.Equal(new byte[] { (byte)NetCmd.LifePacket, 0, 0 }, frame);
					agent.recvLifePacket();
				}
				Assert.True(agent.isConnected());

				// No answer for TIME_OUT_SEC: the socket closes at once, the close is reported CLOSE_DELAY_SEC later
				// as not the client's doing.
				int silent = Time.frameCount;
				Assert.True(EngineHost.RunUntil(() => !agent.isConnected(), (int)(cs_net_agent.TIME_OUT_SEC / Time.deltaTime) + 5));
				Assert.True((Time.frameCount - silent) * Time.deltaTime >= cs_net_agent.TIME_OUT_SEC - 0.1f);
				Assert.Empty(receiver.Closes);
				Assert.True(EngineHost.RunUntil(() => receiver.Closes.Count > 0, (int)(cs_net_agent.CLOSE_DELAY_SEC / Time.deltaTime) + 5));
				Assert.Equal(new[] { false }, receiver.Closes);
				// The server sees the end of the stream.
				Assert.True(EngineHost.RunUntil(() =>
				{
					byte[] f;
					while (frames.TryDequeue(out f))
						if (f == null) return true;
					return false;
				}, 100));
			}
			agent.destory();
		}

		[Fact]
		public void BlackjackCardIdsGiveSuitValueAndScore()
		{
			EngineHost.Reset();
			cs_blackjack_pokercard card = new cs_blackjack_pokercard(1, 10u, "_1");
			GameObject go = new GameObject("card");
			go.AddComponent<UISprite>();
			card.init(go);
			// Ids are 1-based: 1 is the ace of the first suit, 13 its king, 27 the ace of the third suit.
			int[][] cases = { new[] { 1, 0, 0, 1 }, new[] { 9, 0, 8, 9 }, new[] { 10, 0, 9, 10 }, new[] { 13, 0, 12, 10 },
				new[] { 27, 2, 0, 1 }, new[] { 52, 3, 12, 10 } };
			foreach (int[] c in cases)
			{
				card.changeCardID(c[0]);
				Assert.Equal(new[] { c[1], c[2], c[3] }, new[] { card.pCardType, card.pCardValue, card.pCardScore });
			}
			// A new card shows its back until revealed, then its face (value + 1, suit); no card (0) scores nothing.
			UISprite face = go.GetComponent<UISprite>();
			Assert.True(card.getDark());
			Assert.Equal("poker_0_0_1", face.spriteName);
			card.revealCard();
			Assert.Equal("poker_13_3", face.spriteName);
			card.changeCardID(0);
			Assert.Equal(0, card.pCardScore);
		}

		[Fact]
		public void BlackjackCardUidsAreRecycledNewestFirst()
		{
			var ids = new cs_blackjack_poker_manager.SerialNumProducer();
			Assert.Equal(new uint[] { 1, 2, 3, 4 }, new[] { ids.getID(), ids.getID(), ids.getID(), ids.getID() });
			ids.releaseID(4); // the top id just lowers the counter
			Assert.Equal(3u, ids.getMaxID());
			ids.releaseID(1);
			ids.releaseID(2);
			Assert.Equal(new uint[] { 2, 1, 4 }, new[] { ids.getID(), ids.getID(), ids.getID() });
			ids.releaseID(3);
			Assert.Equal(3u, ids.getID());
		}

		[Fact]
		public void BlackjackCardUidsStartAgainAtOneAfterAResetWithRecycledIds()
		{
			var ids = new cs_blackjack_poker_manager.SerialNumProducer();
			ids.getID(); ids.getID(); ids.getID();
			ids.releaseID(1);
			ids.reset();
			Assert.Equal(new uint[] { 1, 2 }, new[] { ids.getID(), ids.getID() });
		}

		[Fact]
		public void DoubleLineFinishKeepsEveryPlaceWithinTheSpreadBounds()
		{
			EngineHost.Reset();
			RacingMgr mgr = new GameObject("racing").AddComponent<RacingMgr>();
			mgr.ranking = new List<int> { 1, 2, 3, 4, 5, 6 };
			Dictionary<int, float> diff = new DoubleLine(mgr).GetFinalDiffZ(100, 20, 6);
			for (int place = 1; place <= 6; place++)
				Assert.InRange(diff[place], 20f, 100f);
		}

		[Fact]
		public void HorseOddsFromServerPayStakeTimesOddsPerHorseOrPair()
		{
			EngineHost.Reset();
			cs_main.Create();
			// GAMBLE_ODDS: 21 hundredths, the six horses then the pairs 1|2 .. 5|6; "3" is the third, "2|5" the 14th.
			MemoryStream body = new MemoryStream();
			body.Write(BitConverter.GetBytes((ushort)CS_MESSAGE_ID.GAMBLE_ODDS));
			for (int i = 0; i < 21; i++)
				body.Write(BitConverter.GetBytes((ushort)(i == 2 ? 1234 : i == 13 ? 256 : 100)));
			byte[] bytes = body.ToArray();
			FlashResponseBase prt = new FlashResponseBase(ref bytes, bytes.Length);
			cs_main.getInstance.onSvrNetEvent(prt.prt, prt);

			Game.Gamble.GambleData g = Game.Gamble.GambleData.Instance;
			Assert.Equal(12.3, g.odds["3"]);
			Assert.Equal(2.6, g.odds["2|5"]);
			Assert.Equal(1.0, g.odds["5|6"]);
			g.clearAllBet();
			Assert.Equal(21, g.bets.Count);
			g.SetBetState(2);
			Assert.Equal(Game.Gamble.GambleDefine.STAKE_VALUE_50000, g.GetBetValue());
			g.AddBetInputButton("3");
			g.AddBetInputButton("3");
			g.SetBetValue(Game.Gamble.GambleDefine.STAKE_VALUE_5000);
			Assert.Equal(1, g.GetBetState());
			g.AddBetInputButton(g.CombineKey(5, 2));
			Assert.Equal(105000.0, g.GetTotalBetMoney());
			Assert.Equal(1230000.0, g.GetFirstWin(3), 6);
			Assert.Equal(13000.0, g.GetDoubleWin(5, 2), 6);
			Assert.Equal(13000.0, g.GetDoubleWin(2, 5), 6);
			Assert.Equal(0.0, g.GetFirstWin(4));
			Assert.Equal(0.0, g.GetFirstWin(7));
		}

		[Fact]
		public void BingoLineFromDataWinsOnlyWhenAllItsNumbersAreDrawn()
		{
			cs_xml_data data = new cs_xml_data();
			data.initXMLData();
			data.loadBingoLines("<data><row id=\"1\" bingo_para1=\"0\" bingo_para2=\"1\" bingo_para3=\"2\" bingo_para4=\"3\" bingo_para5=\"4\"/>" +
				"<row id=\"11\" bingo_para1=\"2\" bingo_para2=\"7\" bingo_para3=\"12\" bingo_para4=\"17\" bingo_para5=\"22\"/></data>");
			cs_bingo_control bingo = new cs_bingo_control();
			// Card cell i holds number i + 1; the centre cell counts as marked and has no number to draw.
			List<int> line = new List<int>();
			for (int c = 0; c < 5; c++)
			{
				int cell = bingo.BingoLineContent(1, c);
				if (cell != bingo.Center) line.Add(cell + 1);
			}
			Assert.Equal(new[] { 3, 8, 18, 23 }, line);
			Assert.True(bingo.CheckBingo(new List<int>()));
			foreach (int n in new[] { 23, 3, 40, 8 })
				bingo.AddNewNumber(n);
			Assert.False(bingo.CheckBingo(line));
			Assert.False(bingo.CheckAnswer(18));
			bingo.AddNewNumber(18);
			Assert.True(bingo.CheckBingo(line));
			Assert.Equal(18, bingo.GetLastNumber());
			Assert.Equal(5, bingo.GetResultCount());
		}

		/// <summary>A scratch card root (placeholder: its anchors are found by name) and a cell template.</summary>
		static cs_scratch_area_match_win ScratchCard(out List<ScratchAreaInfo> areas)
		{
			GameObject root = (GameObject)EngineHost.LoadPlaceholder("scratch_card", typeof(GameObject));
			GameObject plate = new GameObject("plate");
			GameObject img = new GameObject("list_img");
			img.AddComponent<UISprite>();
			img.transform.parent = plate.transform;
			new GameObject("win_mark").transform.parent = plate.transform;
			cs_scratch_area_match_win card = new GameObject("card").AddComponent<cs_scratch_area_match_win>();
			card.init(root, plate, 2, new double[] { 1, 2, 3, 4, 5, 6 }, 6);
			areas = new List<ScratchAreaInfo>
			{
				new ScratchAreaInfo { id = 1, type = 1, obj_num = 6, target_num = 3 },
				new ScratchAreaInfo { id = 2, type = 1, obj_num = 6, target_num = 3 },
			};
			card.bindGameobject(areas);
			return card;
		}

		[Fact]
		public void ScratchMatchAreaShowsTargetCountOfPrizeSymbolAndNoOtherMatch()
		{
			EngineHost.Reset();
			List<ScratchAreaInfo> areas;
			cs_scratch_area_match_win card = ScratchCard(out areas);
			// Area 1 wins symbol 5 (prize 300); area 2 loses.
			card.setScratchAreaPrize(new[] { 5, 0 }, new[] { 300.0, 0.0 });
			card.createCard();
			card.showWinMark();
			for (int a = 0; a < 2; a++)
			{
				var symbols = new Dictionary<string, int>();
				int marked = 0;
				foreach (GameObject cell in areas[a].objList)
				{
					string sprite = cell.transform.Find("list_img").GetComponent<UISprite>().spriteName;
					symbols[sprite] = symbols.TryGetValue(sprite, out int n) ? n + 1 : 1;
					if (cell.transform.Find("win_mark").gameObject.activeSelf)
					{
						marked++;
						Assert.Equal("prize_type_5", sprite);
					}
				}
				Assert.Equal(6, areas[a].resultList.Count);
				if (a == 0)
				{
					Assert.Equal(3, symbols["prize_type_5"]);
					Assert.Equal(3, marked);
				}
				else
				{
					Assert.Equal(0, marked);
				}
				// No symbol but the prize reaches the target count.
				foreach (var kv in symbols)
					if (kv.Key != "prize_type_5" || a == 1) Assert.True(kv.Value < 3, kv.Key + " x" + kv.Value);
			}
		}

		[Fact]
		public void FivePokerCardCodeGivesHoldSuitValueAndFace()
		{
			EngineHost.Reset();
			GameObject go = new GameObject("card");
			foreach (string part in new[] { "0", "1", "2", "3", "4", "cardBack" })
			{
				GameObject child = new GameObject(part);
				child.AddComponent<UISprite>();
				child.transform.parent = go.transform;
			}
			cs_5Poker_pokercard card = new cs_5Poker_pokercard(1, 1u, "poker_back");
			card.init(go, 0);
			Func<int, string> sprite = i => go.transform.Find(i == 5 ? "cardBack" : i.ToString()).GetComponent<UISprite>().spriteName;

			// Code = hold bit 6 | suit bits 4-5 | value bits 0-3: a held queen of hearts.
			card.changeCardID(0x40 | 1 << 4 | 12);
			Assert.Equal(new object[] { true, 1, 12 }, new object[] { card.needHold, card.pCardType, card.pCardValue });
			Assert.Equal(new[] { "Red_12", "heart_s", "heart_Q", "heart_s", "Red_12", "vpk_poker_bg" },
				new[] { sprite(0), sprite(1), sprite(2), sprite(3), sprite(4), sprite(5) });
			// A plain seven of clubs: number cards show the big suit in the middle.
			card.changeCardID(2 << 4 | 7);
			Assert.False(card.needHold);
			Assert.Equal(new[] { "Black_07", "club_s", "club_b" }, new[] { sprite(0), sprite(1), sprite(2) });
			// Values 14 and 15 are the jokers, 0 the back; both cover the face with the back sprite.
			card.changeCardID(3 << 4 | 15);
			Assert.Equal("Joker_02", sprite(5));
			Assert.Equal("Black_07", sprite(0));
			card.changeCardID(0);
			Assert.Equal("poker_back", sprite(5));
		}

		[Fact]
		public void SlotVipReelChangeCodesCoverTheirSingleReels()
		{
			// Codes 0-2 are reels 2-4 alone, 3-6 their combinations; the prize layer hides the three cells of each
			// covered reel (reel r: cells (r-1)*3 .. (r-1)*3+2).
			var covered = new List<string>();
			for (int code = 0; code <= 7; code++)
			{
				var cells = new List<int>();
				foreach (int reel in SlotsVIPReelChange.GetSingleReelCollection())
					if (SlotsVIPReelChange.Contain(code, reel))
						for (int j = 0; j < 3; j++) cells.Add((SlotsVIPReelChange.GetSingleReelIndex(reel) - 1) * 3 + j);
				covered.Add(string.Join(",", cells));
			}
			Assert.Equal(new[] { "3,4,5", "6,7,8", "9,10,11", "3,4,5,6,7,8", "3,4,5,9,10,11", "6,7,8,9,10,11",
				"3,4,5,6,7,8,9,10,11", "" }, covered);
			Assert.False(SlotsVIPReelChange.Contain(SlotsVIPReelChange.Reel234, SlotsVIPReelChange.Reel23));
			Assert.Equal(0, SlotsVIPReelChange.GetSingleReelIndex(3));
		}

		/// <summary>
		/// Slot 1 from a one-row slots file (25 lines, big win from 10× the stake, silver from 20×), the table at its
		/// bet, and a board as the slot scene builds one: 5 reels of 3 cells and a hidden one (reel r at x = 10·r,
		/// row w at y = w + 1), its prize layer on a child, and the prize images the scene's prefabs hold, made here
		/// by name: prize0-2 and the board's own prize8 under prize_object, the generic prize3-6 under
		/// prize_generic_object.
		/// </summary>
		static cs_slot_manager SlotBoard()
		{
			EngineHost.Reset();
			cs_main.Create();
			cs_xml_data data = new cs_xml_data();
			data.initXMLData();
			data.loadSlot("<root><ALIAS slots=\"slot\"/><slot id=\"1\" bet=\"1\" order=\"1\" symbol=\"10\" reel=\"5\" row=\"3\" " +
				"line=\"25\" bigwin_mul_copper=\"10\" bigwin_mul_silver=\"20\"/></root>");
			cs_player_self_data.getInstance.table_Info.play_area_id = 1; // the low byte is the bet id
			cs_main.getInstance.getCsGc.setMachineConfig();
			GameObject images = new GameObject("prize_object"), generic = new GameObject("prize_generic_object");
			foreach (int n in new[] { 0, 1, 2, 8 }) new GameObject("prize" + n).transform.parent = images.transform;
			for (int n = 3; n < 7; n++) new GameObject("prize" + n).transform.parent = generic.transform;
			cs_slot_manager slot = new GameObject("slot").AddComponent<cs_slot_manager>();
			new GameObject("slot_prize_manager").AddComponent<cs_slot_prize_manager>().transform.parent = slot.transform;
			slot._width = 5; slot._height = 4; slot.OP_X = 0; slot.OFF_X = 10; slot.OP_Y = 0; slot.OFF_Y = 1;
			slot.bindSlotPrizeManager();
			slot.bindLineLayer("_prefab/sm2/inGame/line_25");
			GameObject plate = new GameObject("plate");
			plate.AddComponent<PackedSprite>();
			int[] start = new int[15];
			Array.Fill(start, 1);
			slot.initPlate(plate, start);
			EngineHost.RunFrames(1); // the prize layer's Start takes up the images
			return slot;
		}

		[Fact]
		public void SlotPrizeLayersLightWinningCellsWithBoardBonusOrScatterImages()
		{
			cs_slot_prize_manager prizes = SlotBoard().transform.Find("slot_prize_manager").GetComponent<cs_slot_prize_manager>();
			// The layers one result adds, each "cell:image" per lit cell, the cell read back from its place (3·reel + row).
			Func<cs_slots_result_data, int, string> layers = (r, seat) =>
			{
				int before = prizes.transform.childCount;
				prizes.registerPrizeLayer(r, seat);
				var shown = new List<string>();
				for (int i = before; i < prizes.transform.childCount; i++)
				{
					var cells = new List<string>();
					foreach (Transform c in prizes.transform.GetChild(i))
						cells.Add((int)(c.localPosition.x / 10 * 3 + c.localPosition.y - 1) + ":" + c.name.Replace("(Clone)", ""));
					shown.Add(string.Join(",", cells));
				}
				return string.Join("|", shown);
			};
			// Lines light the board's symbol (1-based) at each cell: 1 → prize0, 2 → prize1, 8 → the board's own prize8,
			// 5 (no own image) → a generic one picked by nowRandom. A VIP reel change of reel 2 hides cells 3-5 on the
			// player's own seat only.
			var lines = new cs_slots_result_data { win_line_number = 2, source_symbol_types = new[] { 1, 3, 8, 1, 5, 8, 2, 4, 5, 7, 6, 9, 10, 3, 4 },
				win_line_datas = new[] { new SlotsWinLineData { win_line_id = 1, win_symbol = 1, win_symbol_number = 3, win_locIDs = new[] { 0, 3, 6 } },
					new SlotsWinLineData { win_line_id = 2, win_symbol = 8, win_symbol_number = 3, win_locIDs = new[] { 2, 5, 8 } } },
				vipAnim = 1, vipPacketType = VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE, reelChangeInfo = new SlotsVIPReelChangeInfo { reels = SlotsVIPReelChange.Reel2 } };
			cs_player_self_data.getInstance.SeatID = 0;
			string own = layers(lines, 0);
			Assert.Equal("0:prize0,6:prize1|2:prize8,8:prize" + (3 + prizes.nowRandom % 4), own);
			string other = layers(lines, 1);
			Assert.Equal("0:prize0,3:prize0,6:prize1|2:prize8,5:prize8,8:prize" + (3 + prizes.nowRandom % 4), other);
			// A bonus (image 2) goes before a scatter (image 1), and either before the lines, in one layer.
			lines.bonus = lines.scatter = true;
			lines.win_bonus_data = new SlotsWinBonusData { loc = new[] { 1, 7, 13 } };
			lines.win_scatter_data = new SlotsWinScatterData { loc = new[] { 0, 14 } };
			Assert.Equal("1:prize2,7:prize2,13:prize2", layers(lines, 0));
			lines.bonus = false;
			Assert.Equal("0:prize1,14:prize1", layers(lines, 0));
			Assert.Equal("", layers(new cs_slots_result_data(), 0));
		}

		[Fact]
		public void ClassicPrizeLayersShowTheFirstWinningLineAndAllClearWithTheNextSpin()
		{
			// The classic slot (slot 7: 3 reels of 3, 5 lines) with its two prize images under prize_object, plate i
			// at x = 10·(i / 3), y = i % 3.
			EngineHost.Reset();
			cs_main.Create();
			cs_xml_data data = new cs_xml_data();
			data.initXMLData();
			data.loadSlot("<root><ALIAS slots=\"slot\"/><slot id=\"7\" bet=\"7\" order=\"1\" symbol=\"6\" reel=\"3\" row=\"3\" line=\"5\"/></root>");
			cs_player_self_data.getInstance.table_Info.play_area_id = 7;
			GameObject images = new GameObject("prize_object");
			for (int n = 0; n < 2; n++) new GameObject("prize" + n).transform.parent = images.transform;
			cs_classic_prize_manager prizes = new GameObject("slot_prize_manager").AddComponent<cs_classic_prize_manager>();
			for (int i = 0; i < 9; i++) prizes._prize_position.Add(new Vector3(10 * (i / 3), i % 3, 0));
			EngineHost.RunFrames(1); // the prize layer's Start takes up the images
			// The layer the classic reels show by its index, "cell:image" per lit cell.
			Func<int, string> shown = index =>
			{
				prizes.showClassicPrize(index);
				var cells = new List<string>();
				foreach (Transform layer in prizes.transform)
					if (layer.gameObject.activeSelf)
						foreach (Transform c in layer)
							cells.Add((int)(c.localPosition.x / 10 * 3 + c.localPosition.y) + ":" + c.name.Replace("(Clone)", ""));
				prizes.hidePrize(index);
				return string.Join(",", cells);
			};
			// Two lines win: the middle row (cells 1, 4, 7, type 1 on cell 1) and the top row (cells 0, 3, 6, type 1
			// on cell 3). Layer 0 lights the first line's cells, layer 1 its type 1 cells.
			prizes.registerClassicPrizeLayer(new cs_slots_result_data { win_line_number = 2, source_symbol_types = new[] { 2, 1, 0, 1, 2, 0, 2, 2, 0 },
				win_line_datas = new[] { new SlotsWinLineData { win_line_id = 1, win_symbol_number = 3, win_locIDs = new[] { 1, 4, 7 } },
					new SlotsWinLineData { win_line_id = 2, win_symbol_number = 3, win_locIDs = new[] { 0, 3, 6 } } } });
			Assert.Equal("1:prize0,4:prize0,7:prize0", shown(0));
			Assert.Equal("1:prize1", shown(1));
			// The next spin clears every layer the two lines made.
			prizes.clearPrizeLayer();
			EngineHost.RunFrames(1);
			Assert.Equal(0, prizes.transform.childCount);
		}

		[Fact]
		public void SlotRewardTierFollowsWinOverBetTimesLinesTimesMultiple()
		{
			cs_slot_manager slot = SlotBoard();
			int[] board = new int[15];
			Array.Fill(board, 1);
			// A spin's reward show, asked as the spin's end asks it. DefSlot (internal): REWARD_BIGWIN 1100, its
			// COPPER 1101 and SILVER 1102; REWARD_PLATE_SCATTER 800, REWARD_PLATE_BONUS 900.
			Func<cs_slots_result_data, int, object[], int> reward = (r, type, args) =>
			{
				r.source_symbol_types = board;
				slot.runSlot(r, false);
				return slot.getSlotRewardNumber(type, args);
			};
			// Stake 100 × 25 lines × 2 = 5000: copper from 50000, silver from 100000; below, no tier and no big win.
			Func<double, int, int> tier = (win, mul) =>
				reward(new cs_slots_result_data { play_bet = 100, play_line = 25, play_mul = mul, win_line_value = win }, 1100, null);
			Assert.Equal(1100, tier(49999, 2));
			Assert.False(slot.isBigWin());
			Assert.Equal(1101, tier(50000, 2));
			Assert.True(slot.isBigWin());
			Assert.Equal(1101, tier(99999, 2));
			Assert.Equal(1102, tier(100000, 2));
			Assert.Equal(1102, tier(50000, 1));
			// Scatter: 800 + its cells; bonus: 900 + the symbol count given, the bare 900 without one.
			var scatter = new cs_slots_result_data { scatter = true, win_scatter_data = new SlotsWinScatterData { loc = new[] { 0, 4, 8, 12 } } };
			Assert.Equal(804, reward(scatter, 800, null));
			Assert.Equal(903, slot.getSlotRewardNumber(900, 3));
			Assert.Equal(900, slot.getSlotRewardNumber(900));
		}

		[Fact]
		public void FruitBonusBoardPaysItsWholeTotal()
		{
			// Story 6 spreads a total of 1,000,000 over some 36 to 40 boxes; the boxes before the last worm pay it all.
			for (int round = 0; round < 5; round++)
			{
				cs_BonusRewardFruit fruit = new cs_BonusRewardFruit(1, 6, new[] { 1000000, 1, 0, 0 }, 100);
				int sum = 0;
				for (int i = 0; i < 100; i++)
					sum += fruit.GetScore(i);
				Assert.Equal(1000000, sum);
			}
		}
	}
}
