using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily rank board (金光爆表): the requested day, the player's own state, rank and prize,
/// and the board rows, handed on to the board window through ActivitySubject.
/// </summary>
public class cs_dailyRank_control
{
	private int _day = DefDailyRank.TODAY;
	private int _state = DefDailyRank.ST_NORMAL;
	private int _myRank = 0;
	private double _myScore = 0;
	private long _myPrize = 0;
	private ArrayList _board = new ArrayList();
	private ArrayList _prizeList = new ArrayList();

	public int Day { get { return _day; } set { _day = value; } }
	public int state { get { return _state; } set { _state = value; } }
	public int myRank { get { return _myRank; } }
	public double myScore { get { return _myScore; } }
	public long myPrize { get { return _myPrize; } }

	/// <summary>
	/// Asks the server for today's board; the board window opens when it arrives.
	/// </summary>
	public void openDailyBoradUI()
	{
		cs_net_sender.getInstance.sendDailyRankResult(DefDailyRank.TODAY, false, 1, 50);
	}

	/// <summary>
	/// Own state (byte), rank (int), score (double) and prize (DWORDLONG), then a byte count of rows,
	/// each rank (int), acc id (uint), score (double) and nickname (UTF with a short length).
	/// </summary>
	public void setDailyBoardInfo(TcpNet.FlashResponseBase prt)
	{
		_state = prt.readByte();
		_myRank = prt.readInt();
		_myScore = prt.readDouble();
		_myPrize = prt.readC_DWORDLONG();
		int count = prt.readByte();
		_board = new ArrayList();
		for (int i = 0; i < count; i++)
		{
			ArrayList row = new ArrayList();
			row.Add(prt.readInt());
			row.Add(prt.readUint());
			row.Add(prt.readDouble());
			row.Add(prt.readUTF());
			_board.Add(row);
		}

		ArrayList args = new ArrayList();
		args.Add(_day);
		args.Add(_state);
		args.Add(_myRank);
		args.Add(_myScore);
		args.Add(_myPrize);
		args.Add(_board);
		ActivitySubject.Instance.SubjectNotify(ActivitySubject.NotifyKind_OpenDailyRank, args);
	}

	/// <summary>
	/// A byte count of prize rows, each the first and last rank (short) and the prize (double).
	/// </summary>
	public void setDailyBoardPrizeInfo(TcpNet.FlashResponseBase prt)
	{
		int count = prt.readByte();
		_prizeList = new ArrayList();
		for (int i = 0; i < count; i++)
		{
			ArrayList row = new ArrayList();
			row.Add((int)prt.readUnsignedShort());
			row.Add((int)prt.readUnsignedShort());
			row.Add(prt.readDouble());
			_prizeList.Add(row);
		}

		// Every ACTIVITY notice starts with an int (the activity windows read it as their kind): the day.
		ArrayList args = new ArrayList();
		args.Add(_day);
		args.Add(_prizeList);
		ActivitySubject.Instance.SubjectNotify(ActivitySubject.NotifyKind_UpdateDailyRankRewardList, args);
	}

	/// <summary>
	/// The player's new state (byte) and prize (DWORDLONG).
	/// </summary>
	public void setDailyBoardUpdate(TcpNet.FlashResponseBase prt)
	{
		_state = prt.readByte();
		_myPrize = prt.readC_DWORDLONG();
	}
}
