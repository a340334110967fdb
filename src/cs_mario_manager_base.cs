using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// One seat's Little Mary board: a ring of MAX_PLATE tiles (24 on a 7 by 7 border) with a light that
/// runs round it. A spin result sets the stop tiles of the run (runMario); each stop is one tween step
/// of now_plate, every step ends in StartShine, which flashes the landed tile and starts the next
/// step, and the last step ends in EndTween, which tells the server where the light stopped.
/// Subclasses lay out the tiles and drive the tween (cs_mario_manager).
/// </summary>
public abstract class cs_mario_manager_base : MonoBehaviour
{
	// Tiles of the board grid and the layout of the first tile and the step between tiles.
	public int _width = 7;
	public int _height = 7;
	public float OP_X;
	public float OP_Y;
	public float OFF_X;
	public float OFF_Y;

	public int MAX_PLATE;
	protected GameObject[] _mario_plate;
	protected PackedSprite[] _mario_plate_ps;
	protected int[] _plate_id;

	// Head of the light (the tile index, counting on past 23 while a tween runs extra rounds) and the
	// tiles of the train behind it.
	protected int _now_plate;
	protected int _body_length = 1;
	protected int _train_ready_time;
	protected bool startTrain;

	// Tiles that keep their light while the run goes on (stops already reached).
	protected bool[] _light_lock = new bool[24];

	// Frames (at 30 a second) the landed tile flashes before the next step starts.
	protected int _flash_time_to_unity = 15;

	protected GameObject _mario_char_ctrl;

	// Steps of the current run: the stop tile of each step, the tiles it runs and its rounds.
	protected int _nTweenStep;
	protected int[] _nPrepareStopIndex = new int[0];
	protected int[] _nLeftRunTimes = new int[0];
	protected int[] _nSetRunRound = new int[0];
	protected bool isTweening;
	protected Tweener twStart;
	protected Sequence startShineSeq;
	protected cs_mario_result_data _mario_result_data;

	// True when the current result is the jackpot run.
	public bool _bHitJP1;

	private int _seat_id = -1;
	private cs_mario_prize_manager _cs_mario_prize_manager;

	// The jackpot tile: layout position 15 holds the jackpot icon (DefMario.SMALLMARIO_LAYOUT_ICON_15).
	private const int JP_PLATE = 15;

	public int seatID
	{
		get { return _seat_id; }
		set { _seat_id = value; }
	}

	public virtual int now_plate
	{
		get { return _now_plate; }
		set { _now_plate = value; }
	}

	public bool isPlayer()
	{
		return _seat_id == cs_player_self_data.getInstance.SeatID;
	}

	public void bindMarioPrizeManager()
	{
		_cs_mario_prize_manager = GetComponentInChildren<cs_mario_prize_manager>();
	}

	public cs_mario_prize_manager getCsMarioPrizeManager()
	{
		return _cs_mario_prize_manager;
	}

	public cs_mario_char_ctrl getCsMarioCharCtrl()
	{
		if (_mario_char_ctrl == null)
		{
			return null;
		}
		return _mario_char_ctrl.GetComponent<cs_mario_char_ctrl>();
	}

	public virtual void initPlate(GameObject obj, GameObject slot = null)
	{
	}

	public virtual void initMarioChar()
	{
	}

	public virtual void playMarioAnim(string anim)
	{
	}

	public virtual void playEffectAnim(string anim)
	{
	}

	public virtual void runMario(int[] final_plate, int[] prize_line, int[][] prize_pos)
	{
	}

	/// <summary>
	/// The show type of the current result (DefMario's SMALLMARIO_SPIN_RESULT codes), 0 before any.
	/// </summary>
	public int GetResultType()
	{
		if (_mario_result_data == null)
		{
			return DefMario.SMALLMARIO_SPIN_RESULT_NONE;
		}
		return _mario_result_data.ShowType;
	}

	/// <summary>
	/// Starts the light run of a spin result: a normal result stops on its icon tile, a scatter on
	/// each of its tiles in turn, a train on its stop tile (the train grows behind the head during the
	/// last step) and the jackpot on the jackpot tile. The first step runs two extra rounds; a later
	/// step runs one more round when its tile lies behind the previous stop.
	/// </summary>
	public void runMario(cs_mario_result_data mario_result_data, long getMoney)
	{
		initMarioState();

		_mario_result_data = mario_result_data;
		_bHitJP1 = (mario_result_data.ShowType == DefMario.SMALLMARIO_SPIN_RESULT_JP);

		int[] stops;
		switch (mario_result_data.ShowType)
		{
			case DefMario.SMALLMARIO_SPIN_RESULT_SCATTER:
				stops = mario_result_data.GetIcons;
				break;
			case DefMario.SMALLMARIO_SPIN_RESULT_TRAIN:
				stops = new int[] { mario_result_data.StopIndex };
				break;
			case DefMario.SMALLMARIO_SPIN_RESULT_JP:
				stops = new int[] { JP_PLATE };
				break;
			default:
				stops = new int[] { mario_result_data.GetIcon };
				break;
		}

		_nPrepareStopIndex = new int[stops.Length];
		_nLeftRunTimes = new int[stops.Length];
		_nSetRunRound = new int[stops.Length];

		int from = _now_plate % 24;
		for (int i = 0; i < stops.Length; i++)
		{
			int stop = stops[i] % 24;
			int round = (i == 0) ? 3 : ((stop > from) ? 1 : 2);
			_nPrepareStopIndex[i] = stop;
			_nSetRunRound[i] = round;
			_nLeftRunTimes[i] = stop + 24 * (round - 1) - from;
			from = stop;
		}

		_nTweenStep = 0;
		StartTween();
	}

	/// <summary>
	/// Runs the current step: tweens now_plate to the step's stop tile, round after round.
	/// </summary>
	public virtual void StartTween()
	{
		if (_nTweenStep >= _nPrepareStopIndex.Length)
		{
			EndTween();
			return;
		}
		isTweening = true;
		FloorNowPlate();
		int loop = (_nSetRunRound[_nTweenStep] - 1) >= 0 ? (_nSetRunRound[_nTweenStep] - 1) : 0;
		int plateIndex = _nPrepareStopIndex[_nTweenStep] + 24 * loop;
		twStart = HOTween.To(this, _nLeftRunTimes[_nTweenStep] * 0.05f, new TweenParms().Prop("now_plate", plateIndex).Ease(EaseType.Linear).OnComplete(StartShine));
	}

	/// <summary>
	/// A step has landed: the tile (with the train body on a train run, every tile on the jackpot)
	/// keeps its light and flashes, then the next step starts.
	/// </summary>
	protected void StartShine()
	{
		FloorNowPlate();

		bool isTrain = (_mario_result_data != null && _mario_result_data.ShowType == DefMario.SMALLMARIO_SPIN_RESULT_TRAIN);
		for (int i = 0; i < _body_length; i++)
		{
			_light_lock[(_now_plate + i) % 24] = true;
		}

		cs_mario_prize_manager prize = getCsMarioPrizeManager();
		if (prize != null)
		{
			prize.SetShineList(_now_plate, isTrain, _bHitJP1);
		}

		if (isPlayer())
		{
			playSound_WinLine();
		}

		_nTweenStep++;

		startShineSeq = new Sequence(new SequenceParms());
		if (prize != null)
		{
			startShineSeq.Append(HOTween.To(prize, _flash_time_to_unity / 30.0f, new TweenParms().Prop("PrizeAlpha", 2.0f)));
		}
		else
		{
			startShineSeq.AppendInterval(_flash_time_to_unity / 30.0f);
		}
		startShineSeq.AppendCallback(StartTween);
		startShineSeq.Play();
	}

	/// <summary>
	/// The run is over. On the player's own seat the server is told the stop tile and the left and
	/// right odds of the result (OddsType % 4 and OddsType / 4); it answers with the spin end and the
	/// money won.
	/// </summary>
	protected void EndTween()
	{
		isTweening = false;
		startTrain = false;
		FloorNowPlate();

		if (isPlayer() && _mario_result_data != null)
		{
			int odds = _mario_result_data.OddsType;
			cs_net_sender_mario.getInstance.SendSpinEnd(_now_plate, odds % 4, odds / 4);
		}
	}

	/// <summary>
	/// Folds the head back into 0..23 after a run of several rounds.
	/// </summary>
	protected void FloorNowPlate()
	{
		_now_plate = _now_plate % 24;
	}

	/// <summary>
	/// Stops a running light and puts the board back to one lit tile at the head.
	/// </summary>
	public void initMarioState()
	{
		if (twStart != null)
		{
			twStart.Pause();
			twStart = null;
		}
		if (startShineSeq != null)
		{
			startShineSeq.Pause();
			startShineSeq = null;
		}
		isTweening = false;
		startTrain = false;
		_body_length = 1;
		_train_ready_time = 0;
		_nTweenStep = 0;
		FloorNowPlate();

		for (int i = 0; i < _light_lock.Length; i++)
		{
			_light_lock[i] = false;
		}

		if (_mario_plate_ps == null)
		{
			return;
		}
		cs_mario_prize_manager prize = getCsMarioPrizeManager();
		for (int i = 0; i < _mario_plate_ps.Length; i++)
		{
			bool lit = (i == _now_plate);
			_mario_plate_ps[i].Color = lit ? new Color(1.0f, 1.0f, 1.0f, 1.0f) : new Color(0.5f, 0.5f, 0.5f, 1.0f);
			if (prize != null && prize._prize_buffer != null && i < prize._prize_buffer.Length)
			{
				prize._prize_buffer[i].SetActive(lit);
			}
		}
	}

	/// <summary>
	/// Shows a big win of this seat (DefMario's big-win levels): copper and silver open the big-win
	/// panel, the jackpot level the jackpot panel and mega the mega-win panel on the player's own
	/// seat; another seat shows the coin effect of the level.
	/// </summary>
	public void OnGetBigWin(double fGetMoney, int cBigWinType)
	{
		if (isPlayer())
		{
			System.Collections.ArrayList args = new System.Collections.ArrayList();
			args.Add(fGetMoney);
			switch (cBigWinType)
			{
				case DefMario.SMALLMARIO_BIG_WIN_LEVEL_COPPER:
				case DefMario.SMALLMARIO_BIG_WIN_LEVEL_SLIVER:
					args.Add(cBigWinType);
					cs_main.getInstance.getCsMM.addMessage(MsgType.PLAY_BIGWIN_SHOW, args, MsgUniqueType.NORMAL);
					break;
				case DefMario.SMALLMARIO_BIG_WIN_LEVEL_JP:
					args.Add(cBigWinType);
					cs_main.getInstance.getCsMM.addMessage(MsgType.PLAY_JP_SHOW, args, MsgUniqueType.NORMAL);
					break;
				case DefMario.SMALLMARIO_BIG_WIN_LEVEL_MEGA:
					cs_main.getInstance.getCsMM.addMessage(MsgType.PLAY_MEGAWIN_SHOW, args, MsgUniqueType.NORMAL);
					break;
			}
			return;
		}

		// The prize manager's coin effects: 0 copper, 1 silver, 2 gold, 3 diamond.
		cs_mario_prize_manager prize = getCsMarioPrizeManager();
		if (prize == null)
		{
			return;
		}
		switch (cBigWinType)
		{
			case DefMario.SMALLMARIO_BIG_WIN_LEVEL_COPPER:
				prize.showCoin(0);
				break;
			case DefMario.SMALLMARIO_BIG_WIN_LEVEL_SLIVER:
				prize.showCoin(1);
				break;
			case DefMario.SMALLMARIO_BIG_WIN_LEVEL_MEGA:
				prize.showCoin(2);
				break;
			case DefMario.SMALLMARIO_BIG_WIN_LEVEL_JP:
				prize.showCoin(3);
				break;
		}
	}

	public void playSound_WinLine()
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(cs_audio_manager.EFFECT_SLOT_WIN_LINE, true);
	}

	protected void playSound_Run()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_running", true);
		}
	}

	protected void playSound_Train()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_train", true);
		}
	}

	protected void playSound_ScatterStart()
	{
		if (isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_oncemore", true);
		}
	}
}
