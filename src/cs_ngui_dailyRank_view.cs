/*
 * Shows one day's rank board. An ACTIVITY notice carrying the board fills the own rank, score and
 * prize labels and queues the board rows. FixedUpdate then instantiates up to five queued rows
 * each tick, stacking each new row below the last. The today and yesterday clicks only send a
 * request for ranks 1 to 50; the window changes when the answering notice arrives. A second notice
 * rebuilds the prize list text. A new board first destroys the rows already built and drops any
 * rows still queued, so rows of two boards never mix.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 金光爆表: the daily rank board window. cs_dailyRank_control hands it the board of the asked day
/// (ActivitySubject.NotifyKind_OpenDailyRank) and the prize list; the today / yesterday tabs ask
/// for that day's board. Rows are laid out a few per frame.
/// </summary>
public class cs_ngui_dailyRank_view : cs_ngui_base
{
	/// <summary>
	/// At five rows a tick, a 50-row board takes ten FixedUpdate ticks to finish.
	/// </summary>
	private const int ROWS_PER_FRAME = 5;		// 每次更新建立的列數
	/// <summary>
	/// The n-th row built, counting from 0, sits at y = -60 * n under the anchor; the third row,
	/// for example, sits at -120.
	/// </summary>
	private const float ROW_HEIGHT = 60f;
	/// <summary>
	/// Both tabs ask for the same span of places, 1 through 50.
	/// </summary>
	private const int BOARD_BEGIN = 1;
	private const int BOARD_END = 50;

	private GameObject _btn_close;
	private GameObject _btn_today;
	private GameObject _btn_yesterday;
	private UILabel _lab_my_rank;
	private UILabel _lab_my_score;
	private UILabel _lab_my_prize;
	private UILabel _lab_prize_list;
	private GameObject _obj_parent;
	private GameObject _obj_prefab;

	/// <summary>
	/// These rows are already instantiated, and the list's count gives the slot of the next row.
	/// </summary>
	private List<GameObject> _rows = new List<GameObject>();
	/// <summary>
	/// These board rows have arrived but are not built yet; each one is an ArrayList in the row
	/// layout the notice gives.
	/// </summary>
	private Queue<ArrayList> _pending_rows = new Queue<ArrayList>();

	public cs_ngui_dailyRank_view() : base(false, false, null)
	{
		_prefabName = "activity/dailyRank/panel_dailyRank";
		_pixelPerfect = false;
		attachObesrvCb(ActivityObs.Instance);
	}

	protected override void V_Create()
	{
		_btn_close = bindGameObject("content/button_x");
		_btn_today = bindGameObject("content/button_today");
		_btn_yesterday = bindGameObject("content/button_yesterday");
		_lab_my_rank = bindLabel("content/self/label_rank");
		_lab_my_score = bindLabel("content/self/label_score");
		_lab_my_prize = bindLabel("content/self/label_prize");
		_lab_prize_list = bindLabel("content/prize/label_prize");
		_obj_parent = bindGameObject("content/Scroll_panel/anchor");
		string prefabPath = "_prefab/ngui/activity/dailyRank/list_dailyRank";
		_obj_prefab = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject)) as GameObject;
		if (_obj_prefab == null && GameConfig.DEBUG)
		{
			Debug.LogError(string.Format("missing prefab: {0}", prefabPath));
		}
		setOrder(DefNguiOrder.ACTIVITY);
		visible = false;
	}

	public void FixedUpdate()
	{
		// The loop stops after five rows or when the queue is empty, whichever comes first; any
		// rows left wait for the next tick.
		for (int i = 0; i < ROWS_PER_FRAME && _pending_rows.Count > 0; i++)
		{
			addRow(_pending_rows.Dequeue());
		}
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_close))
			{
				visible = false;
				return true;
			}
			if (e.fromGameObj.Equals(_btn_today))
			{
				cs_net_sender.getInstance.sendDailyRankResult(DefDailyRank.TODAY, false, BOARD_BEGIN, BOARD_END);
				return true;
			}
			if (e.fromGameObj.Equals(_btn_yesterday))
			{
				cs_net_sender.getInstance.sendDailyRankResult(DefDailyRank.YESTERDAY, false, BOARD_BEGIN, BOARD_END);
				return true;
			}
		}
		return false;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.ACTIVITY)
			return;

		switch (notify_kind)
		{
			// day, state, own rank, own score, own prize, rows (rank, acc id, score, nickname)
			case ActivitySubject.NotifyKind_OpenDailyRank:
				// The indexes follow the layout above: own rank, score and prize at 2 to 4, and
				// the rows at 5. The casts throw if the notice carries other types.
				setSelf((int)args[2], (double)args[3], (long)args[4]);
				setBoard((ArrayList)args[5]);
				visible = true;
				break;
			// day, rows (first rank, last rank, prize)
			case ActivitySubject.NotifyKind_UpdateDailyRankRewardList:
				setPrizeList((ArrayList)args[1]);
				break;
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
		// Emptying the queue keeps FixedUpdate from building any more rows.
		_pending_rows.Clear();
		_rows.Clear();
	}

	private void setSelf(int rank, double score, long prize)
	{
		// A rank of 0 or below means no place on the board, so it shows a dash.
		_lab_my_rank.text = (rank > 0) ? rank.ToString() : "-";
		_lab_my_score.text = GMethod.conversionCashPoint(score, 3, ",");
		_lab_my_prize.text = GMethod.conversionCashPoint(prize, 3, ",");
	}

	private void setBoard(ArrayList board)
	{
		// The previous board's row objects are destroyed before the list is cleared, and clearing
		// the queue drops that board's rows not built yet.
		for (int i = 0; i < _rows.Count; i++)
		{
			Object.Destroy(_rows[i]);
		}
		_rows.Clear();
		_pending_rows.Clear();
		for (int i = 0; i < board.Count; i++)
		{
			_pending_rows.Enqueue((ArrayList)board[i]);
		}
	}

	private void addRow(ArrayList row)
	{
		// Without the prefab, the row has already been dequeued, so it is never built.
		if (_obj_prefab == null)
			return;

		GameObject obj = Object.Instantiate(_obj_prefab) as GameObject;
		obj.transform.parent = _obj_parent.transform;
		obj.transform.localScale = Vector3.one;
		// _rows.Count is read before the Add below, which puts each row one slot under the
		// previous one.
		obj.transform.localPosition = new Vector3(0f, -ROW_HEIGHT * _rows.Count, 0f);
		obj.transform.Find("label_rank").GetComponent<UILabel>().text = ((int)row[0]).ToString();
		// Index 1, the account id, is not shown.
		obj.transform.Find("label_score").GetComponent<UILabel>().text = GMethod.conversionCashPoint((double)row[2], 3, ",");
		obj.transform.Find("label_name").GetComponent<UILabel>().text = (string)row[3];
		_rows.Add(obj);
	}

	private void setPrizeList(ArrayList prizes)
	{
		string text = string.Empty;
		for (int i = 0; i < prizes.Count; i++)
		{
			ArrayList row = (ArrayList)prizes[i];
			int first = (int)row[0];
			int last = (int)row[1];
			// A range of one rank shows once: (1,1) gives "1", while (4,10) gives "4-10".
			string ranks = (first == last) ? first.ToString() : (first + "-" + last);
			// Each prize row adds one line, so the text ends with a newline.
			text += ranks + "  " + GMethod.conversionCashPoint((double)row[2], 3, ",") + "\n";
		}
		_lab_prize_list.text = text;
	}
}
