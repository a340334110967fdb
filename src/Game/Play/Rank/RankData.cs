/*
 * Holds the data records for rankings: a single entry, a player profile, a rank-up notice, and
 * per-rank-type ladder state. RankStData additionally tracks the best rank seen, so it can flag a
 * rank-up.
 */
namespace Game.Play.Rank
{
	public class RankData
	{
		public RankData(string gid, uint rank, double score, int reward = 0)
		{
			GID = gid;
			Rank = rank;
			Score = score;
			Reward = reward;
		}

		public string GID
		{ get; private set; }

		public uint Rank
		{ get; private set; }

		public double Score
		{ get; private set; }

		public int Reward
		{ get; private set; }
	}

	public class RankExData
	{
		public RankExData(string gid, string nickName, int level, double money, int iconID, string uid)
		{
			GID = gid;
			NickName = nickName;
			Level = level;
			Money = money;
			IconID = iconID;
			UID = uid;
		}

		public string GID
		{ get; private set; }

		public string NickName
		{ get; private set; }

		public int Level
		{ get; private set; }

		public double Money
		{ get; private set; }

		public int IconID
		{ get; private set; }

		public string UID
		{ get; private set; }
	}

	public class RankUpData
	{
		public RankUpData(uint myRank, string[] firendsGid)
		{
			MyRank = myRank;
			FirendsGid = firendsGid;
		}

		public uint MyRank
		{ get; private set; }

		public string[] FirendsGid
		{ get; private set; }
	}

	public class RankStData
	{
		public int ID
		{ get; private set; }

		//RankType相关
		public uint myRank
		{
			get
			{
				return _myRank;
			}
			// A lower number is a better rank, and 0 counts as unranked. Example: the top rank
			// starts at 65535; setting 10 sets the flag and makes 10 the top; setting 12 or 0 then
			// changes neither. The flag is never cleared here.
			set
			{
				_myRank = value;
				if (_myRank > 0 && _myRank < _myTopRank)
				{
					shouldShowRankUp = true;
					_myTopRank = _myRank;
				}
			}
		}
		private uint _myRank;		// 我的排名
		private uint _myTopRank;	// 我的最高排名
		public double myScore;		// 我的分数

		public double begin;	// 开始时间
		public double end;		// 结束时间
		public string rankName;	// RankName

		public bool shouldShowRankUp;
		public float showRankmilestoneTime;

		public System.Collections.Generic.List<RankData> ladderData;
		public RankStData(int id)
		{
			ID = id;
			ladderData = new System.Collections.Generic.List<RankData>();
			shouldShowRankUp = false;
			_myRank = 0;
			// Starting at ushort.MaxValue makes the first nonzero rank below 65535 count as a
			// rank-up.
			_myTopRank = ushort.MaxValue;
			showRankmilestoneTime = .0f;
		}
	}
}
