/*
 * Per-seat roulette component, created and indexed by seat in cs_roulette_main.Awake. It holds its
 * seat ID and latest spin result, and it derives its ready and final y positions from inspector
 * values.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using LitJson;

public class cs_roulette_manager : MonoBehaviour
{
    /// <summary>
    /// All layout values default to -1 and are expected to be set in the inspector, which happens
    /// before Awake reads them.
    /// </summary>
    public float OP_X = -1;
    public float OP_Y = -1;

    public float OFF_X = -1;
    public float OFF_Y = -1;

    public int _width = -1;
    public int _height = -1;

    [HideInInspector]
    public float FINAL_Y = -1;
    [HideInInspector]
    public float READY_Y = -1;

    private long _getMoney;
    private cs_roulette_income _roulette_income;

    private GameObject[] _roulette_plate;
    private PackedSprite[] _roulette_plate_ps;

    private bool _run_prize_animation = false;

    //----------------
    private int _seat_id = -1;

    /// <summary>
    /// Returns the stored result's nIncome, or -1 when no result has been stored yet.
    /// </summary>
    public double GetResultType()
    {
        if (_roulette_income != null)
            return _roulette_income.nIncome;

        return -1;
    }

    public int seatID
    {
        get { return _seat_id; }
        set { _seat_id = value; }
    }

    /// <summary>
    /// Compares against the local player's SeatID at call time, so the answer follows seat changes.
    /// </summary>
    public bool isPlayer()
    {
        return _seat_id == cs_player_self_data.getInstance.SeatID ? true : false;
    }

    public void bindRoulettePrizeManager()
    {
    }

    public void initPlate(GameObject obj)
    {
    }

    void Awake()
    {
        // With OP_Y 100, OFF_Y -20 and _height 3, FINAL_Y is 100 + (-20 × 3) = 40, and READY_Y is
        // 100.
        FINAL_Y = OP_Y + (OFF_Y * _height);
        READY_Y = OP_Y;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void initRouletteState()
    {
    }

    public void runRoulette(int prize_pos)
    {
    }

    public void runRoulette(int[] final_plate, int[] prize_line, int[][] prize_pos)
    {
        // The array overload resets the roulette state before anything else.
        initRouletteState();
    }

    public void changeState(int state)
    {
        // Only states 1 to 5 pass this guard; 0, negatives and 6 or more return at once.
        if (state <= 0 || state >= 6) return;
    }

    public void onSpinComplete(cs_roulette_income spin_result)
    {
        if (isPlayer())
        {
        }
    }
}
