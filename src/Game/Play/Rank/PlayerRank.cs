/*
 * Caches ranking data parsed from server packets: player profiles keyed by gid, entry lists and
 * the player's own entry per rank type, and ladder state per rank type. Each packet handler reads
 * fields from a FlashResponseBase in stream order, stores the result, and then calls the GG panel
 * delegate if one is set. A friend-overtake notice whose gid has no profile yet is queued in
 * _friendRankOvertake, and it is shown once OnRankExData later stores that gid. CheckRankDataReady
 * reports whether the friend and world lists exist and every entry in them has a stored profile.
 */
using System;
using System.Collections.Generic;
using TcpNet;
using UnityEngine;

namespace Game.Play.Rank
{
	public sealed class PlayerRank
	{
		public delegate void updatePanel();	// 更新面板 delegate

		/// <summary>
		/// Each rank type has a _LAST counterpart whose value is one higher.
		/// </summary>
		public static readonly int RANK_TYPE_FRIEND = 0;
		public static readonly int RANK_TYPE_FRIEND_LAST = 1;
		public static readonly int RANK_TYPE_WORLD = 2;
		public static readonly int RANK_TYPE_WORLD_LAST = 3;
		public static readonly int RANK_TYPE_GG = 4;
		public static readonly int RANK_TYPE_GG_LAST = 5;
		public static readonly int RANK_TYPE_DAILY_WORLD = 6;
		public static readonly int RANK_TYPE_DAILY_WORLD_LAST = 7;

		public const int RANK_REWARD_ACK_SUCCESS = 1;
		public const int RANK_REWARD_ACK_GETTED = 2;
		public const int RANK_REWARD_ACK_NONE = 3;

		public static readonly int RANK_ACT_TYPE_OPEN = 1;
		public static readonly int RANK_ACT_TYPE_SWITCH = 3;
		public static readonly int RANK_ACT_TYPE_AWARD = 5;

		public static readonly float SHOW_MILESTONE_INTERVAL = 900f;

		private Dictionary<string, RankExData> _gid2RankExDataDic;
		private Dictionary<int, List<RankData>> _rankType2RankDataListDic;
		private Dictionary<int, RankData> _myRankData;
		private Dictionary<int, bool> _rankType2RankRewardTimeoutDic;

		private Dictionary<int, RankStData> _rankType2RankStData;

		private List<string> _friendRankOvertake;	// 保存玩家還不知道但超越排名的好友gid，等拿到好友排名再顯示祝賀訊息

		public updatePanel onUpdatePanel;				// 更新排名列表的 delegate
		public updatePanel onUpdateGGRankPanel;			// 更新GGRankPanel的 delegate

		public uint friendHaveRankCount;
		public PlayerRank()
		{
			this._gid2RankExDataDic = new Dictionary<string, RankExData>();
			this._rankType2RankDataListDic = new Dictionary<int, List<RankData>>();
			this._myRankData = new Dictionary<int, RankData>();
			this._rankType2RankRewardTimeoutDic = new Dictionary<int, bool>();

			// Preloads a placeholder profile for gid "0", so GetRankExData returns it instead of
			// null and lists holding that gid still pass CheckRankDataReady.
			this._gid2RankExDataDic.Add("0", new RankExData("0", "0", 0, 0.0d, 0, "0"));

			this._friendRankOvertake = new List<string>();

			this._rankType2RankStData = new Dictionary<int, RankStData>();
		}

		public RankUpData rankUpData
		{ get; private set; }

		public bool IsShowRankovertake
		{ get; set; }

		/// <summary>
		/// Replaces any stored profile for the gid, so the most recent packet wins.
		/// </summary>
		public void AddRankExData(string gid, RankExData rankExData)
		{
			if (_gid2RankExDataDic.ContainsKey(gid)) _gid2RankExDataDic.Remove(gid);
			_gid2RankExDataDic.Add(gid, rankExData);
		}
		public RankExData GetRankExData(string gid)
		{
			if (_gid2RankExDataDic.ContainsKey(gid))
				return _gid2RankExDataDic[gid];
			return null;
		}

		/// <summary>
		/// Empties the list but keeps its key, so CheckRankDataReady then returns true for this
		/// type because the loop over zero entries finds nothing missing.
		/// </summary>
		public void ResetRankList(int rankType)
		{
			if (_rankType2RankDataListDic.ContainsKey(rankType))
			{
				_rankType2RankDataListDic[rankType].Clear();
			}
		}
		/// <summary>
		/// Creates the list on first use and appends without a duplicate check, so the same gid can
		/// appear twice.
		/// </summary>
		public void AddRankList(int rankType, RankData rankData)
		{
			if (!_rankType2RankDataListDic.ContainsKey(rankType)) _rankType2RankDataListDic.Add(rankType, new List<RankData>());

			_rankType2RankDataListDic[rankType].Add(rankData);
		}
		/// <summary>
		/// Returns the stored list itself, so callers see later additions and resets; returns null
		/// if the type was never added.
		/// </summary>
		public List<RankData> GetRankList(int rankType)
		{
			if (_rankType2RankDataListDic.ContainsKey(rankType))
				return _rankType2RankDataListDic[rankType];
			return null;
		}

		public RankStData GetRankStData(int rankType)
		{
			if(_rankType2RankStData.ContainsKey(rankType))
			{
				return _rankType2RankStData[rankType];
			}
			return null;
		}

		public void AddMyRankData(int rankType, RankData rankData)
		{
			if (_myRankData.ContainsKey(rankType)) _myRankData.Remove(rankType);
			_myRankData.Add(rankType, rankData);
		}
		public RankData GetMyRankData(int rankType)
		{
			if (_myRankData.ContainsKey(rankType))
				return _myRankData[rankType];
			return null;
		}

		/// <summary>
		/// Only the friend and world types are checked, and the &amp;&amp; skips the world check
		/// once the friend check has failed.
		/// </summary>
		public bool CheckRankDataReady()
		{
			bool b = true;
			b = b && CheckRankDataReady(RANK_TYPE_FRIEND);
			b = b && CheckRankDataReady(RANK_TYPE_WORLD);
			return b;
		}

		/// <summary>
		/// Returns false when no list exists for the type, and false on the first entry whose gid
		/// has no profile.
		/// </summary>
		private bool CheckRankDataReady(int rankType)
		{
			if (_rankType2RankDataListDic.ContainsKey(rankType) == false) return false;

			for (int i = 0; i < _rankType2RankDataListDic[rankType].Count; i++)
			{
				if (_gid2RankExDataDic.ContainsKey(_rankType2RankDataListDic[rankType][i].GID) == false)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The indexer throws KeyNotFoundException when no flag was stored for rankType.
		/// </summary>
		public bool IsRankRewardTimeout(int rankType) 
		{
			return _rankType2RankRewardTimeoutDic[rankType];
		}

		private void OnUpdatePanel()
		{
			if (onUpdatePanel != null) onUpdatePanel();
		}

		/// <summary>
		/// Removing the gid after showing it means a later profile packet for the same gid does not
		/// show the notice again.
		/// </summary>
		private void ChkOvertakeList(string gid)
		{
			if (_friendRankOvertake.Contains(gid))
			{
				ShowFriendRankOvertake(gid);
				_friendRankOvertake.Remove(gid);
			}
		}

		private void ShowFriendRankOvertake(string gid)
		{
		}

		public void SendRankAct(int actType, int rankType)
		{
		}

		/// <summary>
		/// The cases match RANK_REWARD_ACK_*: 2 and 3 share one branch, and any other value is only
		/// logged.
		/// </summary>
		public void OnGetRankRewardResponse(int ackNo)
		{
			switch (ackNo)
			{
			case 1:		// RANK_REWARD_ACK_SUCCESS
			break;
			case 2:		// RANK_REWARD_ACK_GETTED
			case 3:		// RANK_REWARD_ACK_NONE
			break;
			default:	// unknow
			{
				Debug.Log("unknow AckNo:" + ackNo);
			}
			break;
			}
		}

		#region 接封包部分

		public void OnRankData(FlashResponseBase prt)
		{
		}

		/// <summary>
		/// All length prefixes and fixed-width fields come first and the string bodies last, so the
		/// reads must stay in this exact order because each read advances the stream.
		/// </summary>
		public void OnRankExData(FlashResponseBase prt)
		{
			int gidLen = prt.readC_StringLen();
			int nickNameLen = prt.readC_StringLen();
			int level = prt.readC_WORD();
			double money = prt.readC_DWORDLONG();
			int iconID = prt.readByte();
			int uidLen = prt.readC_StringLen();

			string gid = prt.readC_String(gidLen);
			string nickName = prt.readUTFBytes(nickNameLen);
			string uid = prt.readC_String(uidLen);

			RankExData rankExData = new RankExData(gid, nickName, level, money, iconID, uid);
			AddRankExData(gid, rankExData);
			// This runs after the profile is stored, so a queued overtake for this gid can now be
			// shown.
			ChkOvertakeList(gid);

			if (onUpdateGGRankPanel != null) onUpdateGGRankPanel();
		}

		public void OnRankOvertake(FlashResponseBase prt)
		{
			int gidLen = prt.readC_StringLen();
			// Reads and discards a DWORD that sits between the length and the gid body.
			prt.readC_DWORD();
			string gid = prt.readC_String(gidLen);

			RankExData rankExData = GetRankExData(gid);
			// With no profile yet, the gid is queued, and the Contains check keeps it in the queue
			// only once.
			if (rankExData == null)
			{
				if (_friendRankOvertake.Contains(gid) == false)
				{
					_friendRankOvertake.Add(gid);
				}
			}
			else
			{
				ShowFriendRankOvertake(gid);
			}
		}

		public void OnMyRankOvertake(FlashResponseBase prt)
		{
		}

		/// <summary>
		/// The packet holds a header, then dataLen fixed-width entries, then the name body, then
		/// every gid body. Gid lengths are therefore buffered in a first pass and the strings are
		/// read in a second.
		/// </summary>
		public void OnRankStData(FlashResponseBase prt)
		{
			int rankType = prt.readC_WORD();
			int id = prt.readInt();
			uint myRank = prt.readC_DWORD();
			double myScore = prt.readC_DWORDLONG();
			double begin = prt.readC_DWORDLONG();
			double end = prt.readC_DWORDLONG();
			int nameLen = prt.readC_StringLen();
			int dataLen = prt.readC_WORD();

			List<int> gidLenList = new List<int>();
			List<uint> rankList = new List<uint>();
			List<double> scoreList = new List<double>();
			List<int> rewardList = new List<int>();
			for (int i = 0; i < dataLen; i++)
			{
				gidLenList.Add(prt.readC_StringLen());
				rankList.Add(prt.readC_DWORD());
				scoreList.Add((double)prt.readC_DWORDLONG());
				rewardList.Add(prt.readInt());
			}
			string name = prt.readUTFBytes(nameLen);
			// An existing RankStData is kept while its ID is unchanged, so its best rank and
			// rank-up flag carry over across packets. A new ID replaces it, which resets that
			// history.
			if (_rankType2RankStData.ContainsKey(rankType) == false)
			{
				RankStData rankStData = new RankStData(id);
				_rankType2RankStData.Add(rankType, rankStData);
			}
			else if (_rankType2RankStData[rankType].ID != id)
			{
				RankStData rankStData = new RankStData(id);
				_rankType2RankStData[rankType] = rankStData;                   
			}
			_rankType2RankStData[rankType].myRank = myRank;
			_rankType2RankStData[rankType].myScore = myScore;
			_rankType2RankStData[rankType].begin = begin;
			_rankType2RankStData[rankType].end = end;
			_rankType2RankStData[rankType].rankName = name;
			// The ladder is rebuilt from scratch on every packet.
			_rankType2RankStData[rankType].ladderData.Clear();
			for (int i = 0; i < dataLen; i++)
			{
				string gid = prt.readC_String(gidLenList[i]);
				RankData rankData = new RankData(gid, rankList[i], scoreList[i], rewardList[i]);
				_rankType2RankStData[rankType].ladderData.Add(rankData);
			}
			// Sorts ascending by Rank, e.g. ranks 3, 1, 2 become 1, 2, 3. It compares explicitly
			// instead of subtracting, because subtracting uint values would wrap.
			_rankType2RankStData[rankType].ladderData.Sort((RankData x, RankData y) =>
			{
				if (x.Rank > y.Rank) return 1;
				else if (x.Rank < y.Rank) return -1;
				else return 0;
			});
			if(onUpdateGGRankPanel != null) onUpdateGGRankPanel();
		}

		#endregion
	}
}
