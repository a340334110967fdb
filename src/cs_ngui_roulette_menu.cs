/*
 * Runs the roulette table screen. It turns game-state notifications into flying chip sprites, a
 * tweened wheel-and-ball spin and a payout sequence, and it turns touches into board panning,
 * zooming, area highlighting and bet requests. V_Create reads the bet level and the own seat and
 * builds the chip tray, countdown and wheel; initBackground must follow, because it builds the 157
 * BET_AREA objects and win lights that every bet, touch and payout handler indexes. Bets pass
 * through Bet, or the time-staggered DelayBet, into a BET_AREA whose Sort redraws stacks from
 * per-seat money totals and parks surplus chip objects under the shared pool node, which is also
 * where new chips are taken from first. A result plays out as a chain of tween callbacks: spin,
 * light, sweep of losing piles, then a per-seat payout loop that ends when the seat index reaches
 * 6.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Screen controller built on cs_ngui_base. Nested helper classes hold the chip tray buttons, the
/// countdown ring, the wheel and each betting area. The outer class keeps the shared table state,
/// handles observer notifications in V_OnNguiBridge and handles touch events in V_OnNguiWndEvent.
/// </summary>
public sealed class cs_ngui_roulette_menu : cs_ngui_base
{
    /// <summary>
    /// One selectable chip button in the bottom tray. Its sprites come from three things: the seat
    /// colour, the chip's position in the tray, and the table's bet level row.
    /// </summary>
    private class CHIPS_UNIT
    {
        private GameObject btn_root;
        private UISprite sp_bg;
        private GameObject sp_select;
        private UISprite sp_num;
        private int n_bet;

        /// <summary>
        /// Seat colours indexed by seat 0..5. BET_AREA has an identical table, and Bet and DelayBet
        /// index this one by the betting seat when they name flying chip sprites.
        /// </summary>
        public static string[] CHIPS_COLOR = { "black", "Purple", "blue", "green", "yellow", "red" };
        /// <summary>
        /// Rows are bet levels (BetId - 1) and columns are the five tray positions. These rows line
        /// up with CHIPS_VALUE, so each label sprite shows the value that the same cell of
        /// CHIPS_VALUE holds.
        /// </summary>
        public static string[][] CHIPS_TEXT = { new string[] { "10_black", "50_black", "100_white", "500_white", "1K_white"},  // 展示用限注
                                                new string[] { "100_black", "500_black", "1K_white", "5K_white", "10K_white"},
                                                new string[] { "1K_black", "5K_black", "10K_white", "50K_white", "100K_white"},
                                                new string[] { "10K_black", "50K_black", "100K_white", "500K_white", "1M_white" }
                                              };
        /// <summary>
        /// Sprite family suffix per tray position. The two smallest chips use family "1" and the
        /// three larger ones use family "2", the same two families BET_AREA uses for UNIT_BET and
        /// UNIT_BET2 chips.
        /// </summary>
        public static string[] CHIPS_TYPE = { "1", "1", "2", "2", "2" };
        public static int[] CHIPS_STACK = { 1, 5, 1, 5, 10 };
        /// <summary>
        /// Chip values per bet level. V_Create takes column 0 as BET_AREA.UNIT_BET, column 2 as
        /// UNIT_BET2 and column 4 as MAX_BET, and a click sends the value at the selected column.
        /// With BetId 2, for example, row 1 gives a unit of 100, a large unit of 1000 and a cap of
        /// 10000.
        /// </summary>
        public static uint[][] CHIPS_VALUE = { new uint[]{ 10, 50, 100, 500, 1000 },
                                               new uint[]{ 100, 500, 1000, 5000, 10000 },
                                               new uint[]{ 1000, 5000, 10000, 50000, 100000 },
                                               new uint[]{ 10000, 50000, 100000, 500000, 1000000 }
                                             };

        public CHIPS_UNIT()
        {
        }

        /// <summary>
        /// Binds the child objects "Background", "sp_select" and "sp_num" under root, so the prefab
        /// must contain them. The bet argument is a row index into CHIPS_TEXT (V_Create passes
        /// BetId - 1), index is the tray position 0..4 and seat selects the colour.
        /// </summary>
        public void init(GameObject root, int bet, int index, int seat)
        {
            btn_root = root;
            sp_bg = btn_root.transform.Find("Background").GetComponent<UISprite>();
            sp_select = btn_root.transform.Find("sp_select").gameObject;
            sp_num = btn_root.transform.Find("sp_num").GetComponent<UISprite>();

            n_bet = bet;
            // Example: seat 2 at tray index 3 gives "Btn_TableChips_blue2".
            sp_bg.spriteName = "Btn_TableChips_" + CHIPS_COLOR[seat] + CHIPS_TYPE[index];
            // The first chip starts selected, which matches the menu's lastChips starting at 0.
            if (index == 0)
            {
                SetSelect(true);
            }
            else
            {
                SetSelect(false);
            }
            // Example: row 1 at index 2 gives "Num_1K_white".
            sp_num.spriteName = "Num_" + CHIPS_TEXT[n_bet][index];
        }

        public GameObject GetBtn() { return btn_root; }

        public void SetSelect(bool isSelect)
        {
            sp_select.SetActive(isSelect);
        }

        /// <summary>
        /// Disabling greys the background and label to half brightness and hides the selection ring
        /// through alpha rather than SetActive, so the selected state survives and comes back when
        /// the chip is enabled again. Turning off the BoxCollider stops the button from receiving
        /// touches.
        /// </summary>
        public void SetEnable(bool enable)
        {
            if (enable)
            {
                sp_bg.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                sp_select.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                sp_num.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                sp_bg.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                sp_select.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
                sp_num.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
            }
            // Without a collider NGUI cannot hit this button, so tray clicks are blocked while the
            // result is shown.
            btn_root.GetComponent<BoxCollider>().enabled = enable;
        }
    }

    /// <summary>
    /// Countdown widget with a numeric label and a radial ring. The ring's fill is the remaining
    /// fraction of MAX_SEC, and its colour blends from red toward green as more time remains.
    /// </summary>
    private class COUNT_DOWN
    {
        private GameObject root;
        private UILabel text;
        private UISprite ring;
        /// <summary>
        /// Starts equal to MAX_SEC. resetCount writes the literal 40 back rather than reading
        /// MAX_SEC.
        /// </summary>
        private float nowSec = 40;
        public float MAX_SEC = 40;

        public COUNT_DOWN()
        {
        }

        public void init(GameObject _root)
        {
            root = _root;
            // Looks up fixed child paths under the countdown root; the prefab must contain both of
            // them.
            text = root.transform.Find("SysNum_Pane/30_Seconds").GetComponent<UILabel>();
            ring = root.transform.Find("ring").GetComponent<UISprite>();
            resetCount();
        }

        public void resetCount()
        {
            nowSec = 40;
            text.text = MAX_SEC.ToString();
            ring.fillAmount = 1;
            // With rate 1 the colour is (18, 255, 0)/255, a green. The setters use the same
            // formula, so at rate 0 it becomes (255, 37, 78)/255, a red.
            ring.color = new Color((255 + -237 * 1) / 255f, (37 + 218 * 1) / 255f, (78 + -78 * 1) / 255f);
        }

        /// <summary>
        /// Integer view of the remaining seconds. ON_SHOW_COUNT sets it once per server tick, and
        /// its setter redraws the label, the ring fill and the colour.
        /// </summary>
        public int NowSec
        {
            get
            {
                return (int)nowSec;
            }
            set
            {
                // The value is truncated to whole seconds before the ratio is taken. Example: 20
                // with MAX_SEC 40 gives rate 0.5, fill 0.5 and colour (136.5, 146, 39)/255.
                nowSec = (int)value;
                float rate = nowSec / MAX_SEC;
                // The ratio is computed before this clamp, and the three assignments after the
                // if/else run in every branch. The final label, fill and colour therefore come
                // from nowSec and that earlier ratio.
                if (nowSec <= 0)
                {
                    nowSec = 0;
                    text.text = "0";
                    ring.fillAmount = 0;
                }
                else if (nowSec >= MAX_SEC)
                {
                    resetCount();
                }
                text.text = nowSec.ToString();
                ring.fillAmount = rate;
                ring.color = new Color((255 + -237 * rate) / 255f, (37 + 218 * rate) / 255f, (78 + -78 * rate) / 255f);
            }
        }

        /// <summary>
        /// Fractional view that the one-second linear tween in ON_SHOW_COUNT drives between server
        /// ticks, so the ring drains smoothly. It never writes the label in its normal range, so
        /// the digits change only when NowSec is set.
        /// </summary>
        public float NowSecFloat
        {
            get
            {
                return nowSec;
            }
            set
            {
                nowSec = value;
                // At zero or below it clamps and shows "0". At MAX_SEC or above it resets.
                // Otherwise it moves only the fill and the colour.
                float rate = nowSec / MAX_SEC;
                if (nowSec <= 0)
                {
                    nowSec = 0;
                    text.text = "0";
                }
                else if (nowSec >= MAX_SEC)
                {
                    resetCount();
                }
                else
                {
                    ring.fillAmount = rate;
                    ring.color = new Color((255 + -237 * rate) / 255f, (37 + 218 * rate) / 255f, (78 + -78 * rate) / 255f);
                }
            }
        }

        public void TextVisible(bool isVisible)
        {
            text.gameObject.SetActive(isVisible);
        }
    }

    #region roulette

    /// <summary>
    /// Wheel display. Every write to Angle rotates the ball anchor, plays tick sounds, scrolls the
    /// three-number strip to the pocket under the marker, and moves the ball through phases that
    /// depend on how far Angle has come toward the target stored in RollCount.
    /// </summary>
    private class ROULETTE
    {
        public static string R = "red";
        public static string G = "green";
        public static string B = "black";
        /// <summary>
        /// Maps a wheel slot (0..37, in rotation order) to the number printed in that pocket; 37 is
        /// shown as "00". The outer class's table of the same name is its inverse, giving a
        /// number's slot, so outer[0] = 33 and this[33] = 0.
        /// </summary>
        public static int[] NUM_IN_ROULETTE = { /*  1 */ 4, /*  2 */ 16, /*  3 */ 33, /*  4 */ 21, /*  5 */  6, /*  6 */ 18, /*  7 */ 31, /*  8 */ 19, /*  9 */  8,
                                                /* 10 */ 12, /* 11 */ 29, /* 12 */ 25, /* 13 */ 10, /* 14 */ 27, /* 15 */ 37, /* 16 */  1, /* 17 */ 13, /* 18 */ 36, 
                                                /* 19 */ 24, /* 20 */  3, /* 21 */ 15, /* 22 */ 34, /* 23 */ 22, /* 24 */  5, /* 25 */ 17, /* 26 */ 32, /* 27 */ 20,
                                                /* 28 */  7, /* 29 */ 11, /* 30 */ 30, /* 31 */ 26, /* 32 */  9, /* 33 */ 28, /* 34 */  0, /* 35 */  2, /* 36 */ 14, 
                                                /* 37 */ 35, /* 38 */ 23 };
        /// <summary>
        /// Pocket colour per slot, in the same order as NUM_IN_ROULETTE here. Slot 14 (number 37)
        /// and slot 33 (number 0) are green.
        /// </summary>
        public static string[] COLOR_IN_ROULETTE = { /*  1 */ B, /*  2 */ R, /*  3 */ B, /*  4 */ R, /*  5 */ B, /*  6 */ R, /*  7 */ B, /*  8 */ R, /*  9 */ B,
                                                     /* 10 */ R, /* 11 */ B, /* 12 */ R, /* 13 */ B, /* 14 */ R, /* 15 */ G, /* 16 */ R, /* 17 */ B, /* 18 */ R, 
                                                     /* 19 */ B, /* 20 */ R, /* 21 */ B, /* 22 */ R, /* 23 */ B, /* 24 */ R, /* 25 */ B, /* 26 */ R, /* 27 */ B,
                                                     /* 28 */ R, /* 29 */ B, /* 30 */ R, /* 31 */ B, /* 32 */ R, /* 33 */ B, /* 34 */ G, /* 35 */ B, /* 36 */ R, 
                                                     /* 37 */ B, /* 38 */ R };
        /// <summary>
        /// Phase boundaries as fractions of Angle / RollCount. From 0 to 0.10 the ball moves
        /// outward from x 219 to 319; from 0.10 to 0.65 it holds at 319; from 0.65 to 0.80 it comes
        /// back to 219; from 0.80 to 1 it follows the physics avatar. Once the fraction reaches
        /// STOP3 the number strip bounces into place.
        /// </summary>
        private float FAST_UP = 0.00f;
        private float ROLL = 0.10f;
        private float SLOW_DOWN = 0.65f;
        private float BONCE = 0.80f;
        private float STOP = 1f;
        private float STOP3 = 1f;


        private UISprite[] LeftNum = new UISprite[3];
        private UISprite[] RightNum = new UISprite[3];
        private GameObject RouletteRoot;
        private GameObject BallAnchor;
        private GameObject Ball;
        private GameObject Pureball;
        public GameObject NumLightAnchor;
        private UISprite NumLight;
        private GameObject Show_WinNum;
        private UISprite NumColor;
        private float shine;
        /// <summary>
        /// Accumulated rotation in degrees. It grows past 360 during a spin, and Done wraps it
        /// back.
        /// </summary>
        private float angle;
        /// <summary>
        /// Slot count (angle / RANGE, truncated) seen on the previous Angle write, so the marker
        /// tick plays once each time the ball crosses into a new slot.
        /// </summary>
        private int lastAngle;
        /// <summary>
        /// Outward x offset reached during the roll phase (100 from 219 to 319), used to ease the
        /// ball back in the slow-down phase.
        /// </summary>
        private float rollEnd;
        private float bonceEnd;
        private float bonceSpeed;
        private float bonceAngle;
        /// <summary>
        /// Makes sure the physics avatar is launched once per spin. SetResult clears it and the
        /// first frame of the final phase sets it.
        /// </summary>
        public bool setBall;
        /// <summary>
        /// Holds the total target angle in degrees that SetResult receives, and serves as the
        /// denominator of every phase fraction. It is -1 between spins, which makes the fraction
        /// negative.
        /// </summary>
        private int RollCount = -1;
        /// <summary>
        /// Lets the wheel sound start on the first Angle write of a spin. init and Done re-arm it.
        /// </summary>
        private bool StartSound = true;
        /// <summary>
        /// Found by scene path when the menu object is constructed, so that scene object must exist
        /// at that point. Its rigidbody motion is copied onto the 2D ball in the last phase.
        /// </summary>
        public GameObject BallAvatar = GameObject.Find("CollisionSimulator/BallAvatar");

        public ROULETTE()
        {
        }

        /// <summary>
        /// Binds the wheel's child paths, hides the pocket highlight and places the ball at a
        /// random slot so the wheel does not open at the same spot each time.
        /// </summary>
        public void init(GameObject root)
        {
            RouletteRoot = root;
            BallAnchor = RouletteRoot.transform.Find("Num_plate/ballAnchor").gameObject;
            Ball = RouletteRoot.transform.Find("Num_plate/ballAnchor/Ball").gameObject;
            Pureball = RouletteRoot.transform.Find("Num_plate/ballAnchor/Ball/Pureball").gameObject;
            NumLightAnchor = RouletteRoot.transform.Find("Num_plate/lightAnchor").gameObject;
            NumLightAnchor.SetActive(false);
            Show_WinNum = RouletteRoot.transform.Find("Show_WinNum").gameObject;
            for (int i = 0; i < 3; i++)
            {
                LeftNum[i] = RouletteRoot.transform.Find("Show_WinNum/Left" + i).gameObject.GetComponent<UISprite>();
                RightNum[i] = RouletteRoot.transform.Find("Show_WinNum/Right" + i).gameObject.GetComponent<UISprite>();
            }
            NumColor = RouletteRoot.transform.Find("NumColor").gameObject.GetComponent<UISprite>();

            // Random.Range(int, int) excludes its upper bound, so the starting slot k is 0..36 and
            // angle = k * 360 / 38.
            angle = 360f / NUM_IN_ROULETTE.Length * UnityEngine.Random.Range(0, 37);
            BallAnchor.transform.localEulerAngles = new Vector3(0, 0, angle);

            StartSound = true;
        }

        /// <summary>
        /// Stores only the total target angle. The result number is reached purely by where the
        /// Angle tween stops, which ON_SHOW_RESULT computes from the same expression, so the phase
        /// fraction reaches exactly 1 when the tween ends.
        /// </summary>
        public void SetResult(int result, int rollCount)
        {
            RollCount = rollCount;
            setBall = false;
        }

        /// <summary>
        /// Copies the ball anchor's final rotation onto the pocket highlight. RouletteLight calls
        /// this when the spin tween completes.
        /// </summary>
        public void SetLightAngle()
        {
            NumLightAnchor.transform.localEulerAngles = BallAnchor.transform.localEulerAngles;
        }

        /// <summary>
        /// Ends a spin. RollCount goes back to -1, the highlight is hidden, and angle is wrapped
        /// into 0..360 so the next tween starts within one turn.
        /// </summary>
        public void Done()
        {
            RollCount = -1;
            NumLightAnchor.transform.localEulerAngles = BallAnchor.transform.localEulerAngles;
            NumLightAnchor.SetActive(false);
            // Without this wrap, the next spin's starting angle could already exceed the new
            // target and the phase fractions would begin above 1.
            angle = angle % 360;
            StartSound = true;
        }

        public GameObject obj
        {
            get
            {
                return RouletteRoot;
            }
        }
        /// <summary>
        /// Property that the spin tween animates. Each set does the whole per-frame update of
        /// sound, number strip and ball position.
        /// </summary>
        public float Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
                // One slot spans 360 / 38, about 9.47 degrees.
                float RANGE = 360f / NUM_IN_ROULETTE.Length;
                if (StartSound)
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_SYS_WHEELSOUND));
                    StartSound = false;
                }

                // Example: at angle 20, 20 / 9.47 gives slot count 2. Passing 28.4 degrees makes
                // it 3 and plays exactly one marker tick.
                if ((int)(angle / RANGE) != lastAngle)
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_MARKER));
                    lastAngle = (int)(angle / RANGE);
                }

                // Position of the angle inside its slot, centred on zero, from -RANGE/2 to
                // +RANGE/2. Example: angle 14.2 is half a slot in, so 0.5 * 9.47 - 4.74 = 0. Angle
                // 9.47 sits at the slot edge and gives -4.74.
                float marker = ((angle % 360) / RANGE - (int)Mathf.Floor((angle % 360) / RANGE)) * RANGE - RANGE / 2;
                // While the spin fraction is below 1 the strip moves up to ±68 px (marker / RANGE
                // * 136) in step with the wheel. After that a bounce tween settles it at y 0.
                // Between spins RollCount is -1, so the fraction is negative and the strip keeps
                // following.
                if (Angle / RollCount < STOP3)
                {
                    Show_WinNum.transform.localPosition = new Vector3(Show_WinNum.transform.localPosition.x, -(marker / RANGE * 136), Show_WinNum.transform.localPosition.z);
                }
                else
                {
                    Holoville.HOTween.HOTween.To(Show_WinNum.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(Show_WinNum.transform.localPosition.x, 0, Show_WinNum.transform.localPosition.z)).Ease(Holoville.HOTween.EaseType.EaseOutBounce));
                }
                // Rounds to the nearest slot by adding half a slot before dividing, after
                // truncating to whole degrees. Example: angle 365 → 5 + 4.74 = 9.74 → 9 → 9 / 9.47
                // = 0 → slot 0, number 4, black. Angle 357 → 361.7 → 361 → wraps to 1 → slot 0.
                int RangeAngle = (int)((angle % 360) + RANGE / 2);
                if (RangeAngle > 360) RangeAngle -= 360;
                RangeAngle = (int)Mathf.Floor(RangeAngle / RANGE);
                // Guards the top end: a value of exactly 360 would divide to 38.
                if (RangeAngle >= NUM_IN_ROULETTE.Length) RangeAngle = NUM_IN_ROULETTE.Length - 1;
                int num = NUM_IN_ROULETTE[RangeAngle % NUM_IN_ROULETTE.Length];
                NumColor.spriteName = "Num_color_" + COLOR_IN_ROULETTE[RangeAngle % COLOR_IN_ROULETTE.Length];

                // Fills the strip with the previous, current and next pocket numbers (i = 0, 1,
                // 2). Adding Length - 1 keeps the index non-negative for slot 0.
                for (int i = 0; i < 3; i++)
                {
                    num = NUM_IN_ROULETTE[(RangeAngle + i + NUM_IN_ROULETTE.Length - 1) % NUM_IN_ROULETTE.Length];
                    // Number 37 is drawn as two zero digits, which makes it read "00".
                    if (num == 37)
                    {
                        LeftNum[i].enabled = true;
                        LeftNum[i].spriteName = "Winning_Num_0";
                        RightNum[i].spriteName = "Winning_Num_0";
                    }
                    else
                    {
                        // One-digit numbers hide the tens sprite and shift the units sprite to x
                        // 30. Two-digit numbers show both, with the units sprite at x 61. Example:
                        // 27 gives "Winning_Num_2" and "Winning_Num_7".
                        if (num < 10)
                        {
                            LeftNum[i].enabled = false;
                            RightNum[i].gameObject.transform.localPosition = new Vector3(30, RightNum[i].gameObject.transform.localPosition.y, RightNum[i].gameObject.transform.localPosition.z);
                        }
                        else
                        {
                            LeftNum[i].enabled = true;
                            LeftNum[i].spriteName = "Winning_Num_" + Mathf.Abs(num / 10);
                            RightNum[i].gameObject.transform.localPosition = new Vector3(61, RightNum[i].gameObject.transform.localPosition.y, RightNum[i].gameObject.transform.localPosition.z);
                        }
                        RightNum[i].spriteName = "Winning_Num_" + num % 10;
                    }
                }

                // The ball rides on the rotating anchor. Zeroing the ball's world rotation keeps
                // its sprite upright while the anchor turns.
                BallAnchor.transform.localEulerAngles = new Vector3(0, 0, angle);
                Ball.transform.eulerAngles = Vector3.zero;

                // FAST_UP is 0, so this empty branch catches only negative fractions, which happen
                // when RollCount is -1 outside a spin.
                if (Angle / RollCount < FAST_UP)
                {

                }
                else if (Angle / RollCount < ROLL)
                {
                    // Linear move outward. Example: fraction 0.05 is half of the phase, so x = 219
                    // + 50 = 269.
                    Ball.transform.localPosition = new Vector3(219 + 100 * (Angle / RollCount - FAST_UP) / (ROLL - FAST_UP), -4, Ball.transform.localPosition.z);
                }
                else if (Angle / RollCount < SLOW_DOWN)
                {
                    Ball.transform.localPosition = new Vector3(319, -4, Ball.transform.localPosition.z);
                    // Records the 100-unit outward offset for the slow-down phase to interpolate
                    // from.
                    rollEnd = Ball.transform.localPosition.x - 219;
                }
                else if (Angle / RollCount < BONCE)
                {
                    // Linear move back in. Example: fraction 0.725 is half of the 0.65–0.80 phase,
                    // so x = 219 + 100 - 50 = 269.
                    Ball.transform.localPosition = new Vector3(219 + rollEnd - rollEnd * ((Angle / RollCount - SLOW_DOWN) / (BONCE - SLOW_DOWN)), -4, Ball.transform.localPosition.z);
                }
                else if (Angle / RollCount < STOP)
                {
                    // On the first frame of the final phase the avatar is dropped at height 1.65
                    // with a random horizontal speed up to 0.95, aimed in a direction between 0
                    // and π. From then on its x, z and y drive the ball's 2D offset and its bounce
                    // height.
                    if (!setBall)
                    {
                        setBall = true;
                        float setAngle = UnityEngine.Random.value * Mathf.PI;
                        BallAvatar.transform.localPosition = new Vector3(0, 1.65f, 0);
                        BallAvatar.GetComponent<Rigidbody>().velocity = new Vector3(UnityEngine.Random.value * 0.95f * Mathf.Cos(setAngle), 0, UnityEngine.Random.value * 0.95f * Mathf.Sin(setAngle));
                    }
                    // Scales the avatar's x by 75 and z by 15. Example: avatar at x 0.2, z -0.4
                    // puts the ball at (234, -10). At a fraction of 1 or more no branch runs, so
                    // the ball stays where it is.
                    Ball.transform.localPosition = new Vector3(219 + BallAvatar.transform.localPosition.x * 75, -4 + BallAvatar.transform.localPosition.z * 15, Ball.transform.localPosition.z);
                    // The inner sprite's height follows the avatar's y times 15, which shows the
                    // bounce.
                    Pureball.transform.localPosition = new Vector3(0, +4 + BallAvatar.transform.localPosition.y * 15, 0);

                }
            }
        }
    }
    #endregion

    #region bet_area

    /// <summary>
    /// One betting spot on the board. It tracks each seat's stake, owns the chip sprites drawn on
    /// it, redraws them as compact stacks, lights its highlight cells, and builds payout piles for
    /// a winning seat.
    /// </summary>
    private class BET_AREA
    {
        public static string[] CHIPS_COLOR = { "black", "Purple", "blue", "green", "yellow", "red" };
        private GameObject Panel;
        /// <summary>
        /// Chip objects owned by this area for all seats together. Sort treats them as
        /// interchangeable: it restyles entries 0..N-1 in seat order and moves any surplus to the
        /// pool.
        /// </summary>
        private List<GameObject> AllChip = new List<GameObject>();
        /// <summary>
        /// Stake per seat (6 seats), capped at MAX_BET by AddChip.
        /// </summary>
        private uint[] PlayerChipMoney = new uint[6];
        /// <summary>
        /// Index in AllChip of the last chip Sort laid for each seat. A seat without chips repeats
        /// the previous seat's value, which is how ChipUpDown finds the own seat's range.
        /// </summary>
        private int[] PlayerLastChip = new int[6];
        private GameObject[] WhiteLight;
        private GameObject Btn;
        private int LightNum = 1;
        private int WinRatio;
        /// <summary>
        /// Shared by every area: the chip layers from initBackground. Layer 0 holds the own seat's
        /// chips, and the other seats are shifted so they fill layers 1..5.
        /// </summary>
        private static GameObject[] ChipParent;
        /// <summary>
        /// The own seat, shared by all areas through SetChipParent.
        /// </summary>
        private static int SelfSeat;
        /// <summary>
        /// The panel's "xGarbage" node. Surplus chip objects are reparented here and reused by
        /// taking child 0.
        /// </summary>
        private GameObject Pool;
        /// <summary>
        /// Glowing marker over the top of the own seat's stack. Only the SelfSeat entry is ever
        /// assigned.
        /// </summary>
        private GameObject[] TopLight = new GameObject[6];
        /// <summary>
        /// Gates the placement of the glowing marker in Sort.
        /// </summary>
        private bool TOP_LIGHT_SWITCH;
        /// <summary>
        /// Family (1 or 2) of the last chip Sort laid, used to name the marker's "_light" sprite.
        /// </summary>
        private int lastType;

        /// <summary>
        /// Value one small chip stands for. V_Create sets it from CHIPS_VALUE column 0 before any
        /// area is used, and Sort and Clone divide by it.
        /// </summary>
        public static uint UNIT_BET;
        /// <summary>
        /// Value one large chip stands for (CHIPS_VALUE column 2). A stake splits into stake /
        /// UNIT_BET2 large chips plus (stake % UNIT_BET2) / UNIT_BET small ones.
        /// </summary>
        public static uint UNIT_BET2;
        /// <summary>
        /// Per-seat cap in one area (CHIPS_VALUE column 4). AddChip clamps to it and the click
        /// handler stops sending bets once it is reached.
        /// </summary>
        public static uint MAX_BET;

        /// <summary>
        /// Index of the last chip laid by the latest Sort, -1 when the area is empty. Bet uses it
        /// to grow the board's pan range for top-row areas.
        /// </summary>
        public int chipCount;

        public BET_AREA()
        {
        }

        /// <summary>
        /// Sets every highlight to half alpha and, because LightNum starts at 1, hides them. It
        /// then points the button's event forwarder at the panel so the menu's event handler sees
        /// this button as e.fromGameObj.
        /// </summary>
        public void init(GameObject _panel, GameObject[] _whiteLight, GameObject _btn, int _winRatio)
        {
            Panel = _panel;
            WhiteLight = _whiteLight;
            for (int i = 0; i < WhiteLight.Length; i++)
            {
                WhiteLight[i].GetComponent<UISprite>().alpha = 0.5f;
            }
            Btn = _btn;
            if (LightNum == 1)
            {
                SetLightVisible(false);
            }
            Btn.GetComponent<FenmeRel_ForwardEvents>().panelGameobj = Panel;
            Btn.GetComponent<FenmeRel_ForwardEvents>().fromGameObj = Btn;
            WinRatio = _winRatio;
            // Reuses the panel's pool node, so every area shares one pool with the menu's xPool.
            Pool = Panel.transform.Find("xGarbage").gameObject;
        }

        public GameObject GetBtn() { return Btn; }
        public GameObject[] GetWhiteLight() { return WhiteLight; }

        /// <summary>
        /// Shows or hides this area's highlight cells. When hiding with a second set given, cells
        /// that are also in that set stay lit, so sliding a finger to an overlapping area does not
        /// flicker the cells they share.
        /// </summary>
        public void SetLightVisible(bool isVisible, GameObject[] _otherWhiteLight = null)
        {
            if (WhiteLight == null) return;
            for (int i = 0; i < WhiteLight.Length; i++)
            {
                bool fit = false;
                if (!isVisible && (_otherWhiteLight != null))
                {
                    for (int j = 0; j < _otherWhiteLight.Length; j++)
                    {
                        if (WhiteLight[i] == _otherWhiteLight[j])
                        {
                            fit = true;
                            break;
                        }
                    }
                }
                if (fit) continue;
                WhiteLight[i].SetActive(isVisible);
            }
        }

        public int GetWinRatio() { return WinRatio; }
        /// <summary>
        /// Must run before the first Sort, which reparents chips to these layers.
        /// </summary>
        public static void SetChipParent(GameObject[] parent, int selfSeat)
        {
            ChipParent = parent;
            SelfSeat = selfSeat;
        }

        //--------------
        public uint AddChip(GameObject[] Chips, int Player, uint Money)
        {
            // Keeps every chip object it is given, then clamps the seat's stake to MAX_BET. Sort
            // lays out only as many chips as the money needs and moves the rest to the pool.
            for (int i = 0; i < Chips.Length; i++)
            {
                AllChip.Add(Chips[i]);
            }
            // Example: MAX_BET 1000, seat already at 900, adding 500 → Money becomes 100, the seat
            // reaches 1000, and 100 is returned for the caller's running total.
            if (PlayerChipMoney[Player] + Money > MAX_BET)
            {
                Money = MAX_BET - PlayerChipMoney[Player];
            }
            PlayerChipMoney[Player] += Money;
            // A new chip voids any earlier grouping, so the next GetMerge regroups.
            isMerge = false;
            return Money;
        }

        /// <summary>
        /// Clears all seats from this area. The marker goes back to the pool, every stake is
        /// zeroed, and Sort then finds no chips to lay and moves every chip object to the pool.
        /// dropChips uses this for losing areas.
        /// </summary>
        public void RemoveChip()
        {
            if (TopLight[SelfSeat] != null)
            {
                TopLight[SelfSeat].transform.parent = Pool.transform;
                TopLight[SelfSeat].transform.name = "TableChips_xPool";
            }
            for (int i = 0; i < PlayerChipMoney.Length; i++)
            {
                // A seat with no stake and last index 0 is left alone; zeroing it would change
                // nothing.
                if (PlayerChipMoney[i] == 0 && PlayerLastChip[i] == 0) continue;
                PlayerChipMoney[i] = 0;
            }
            Sort();
        }

        /// <summary>
        /// Clears one seat. If that seat had no stake and its last index is 0, Sort is skipped. The
        /// unbet handler calls this for every area, and the payout loop calls it for the winning
        /// areas after a seat is paid.
        /// </summary>
        public void RemoveChip(int Player)
        {
            if (Player == SelfSeat && TopLight[Player] != null)
            {
                TopLight[Player].transform.parent = Pool.transform;
                TopLight[Player].transform.name = "TableChips_xPool";
            }
            if (PlayerChipMoney[Player] == 0 && PlayerLastChip[Player] == 0) return;
            PlayerChipMoney[Player] = 0;
            Sort();
        }

        /// <summary>
        /// Returns only the marker to the pool. Called on every area when the result arrives.
        /// </summary>
        public void RemoveTopLight()
        {
            if (TopLight[SelfSeat] != null)
            {
                TopLight[SelfSeat].transform.parent = Pool.transform;
                TopLight[SelfSeat].transform.name = "TableChips_xPool";
            }
        }

        /// <summary>
        /// Rebuilds the stacks from the money totals. For each seat in order, small chips are drawn
        /// first, then large ones, in one shared column whose height counter w is not reset between
        /// seats. Each run is grouped greedily into sprites that stand for 10, 5, 3, 2 or 1 chips,
        /// so a stack needs fewer objects.
        /// </summary>
        public void Sort()
        {
            // j walks AllChip and w counts stacked chip units; one unit adds 10 px of height.
            int j = 0; int w = 0;
            GameObject tempOBJ = null;
            lastType = 0;
            for (int i = 0; i < PlayerChipMoney.Length; i++)
            {
                Vector3 v3;
                // Example: UNIT_BET 10, UNIT_BET2 100, stake 370. Small count 7 gives a "_5"
                // sprite then a "_2"; large count 3 gives one "_3". That is three objects, at y
                // -37, 13 and 33.
                for (int k = 0; k < (PlayerChipMoney[i] % UNIT_BET2 / UNIT_BET); k++)
                {
                    v3 = Btn.transform.localPosition + new Vector3(0, w * 10 - 37, -1);
                    // k jumps by the group size minus one and the loop adds the last one, so a
                    // "_10" sprite consumes ten chips.
                    if (k + 9 < (PlayerChipMoney[i] % UNIT_BET2 / UNIT_BET))
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 1 + "_10";//10
                        k += 9;
                        w += 10;
                    }
                    else if (k + 4 < (PlayerChipMoney[i] % UNIT_BET2 / UNIT_BET))
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 1 + "_5";//5
                        k += 4;
                        w += 5;
                    }
                    else if (k + 2 < (PlayerChipMoney[i] % UNIT_BET2 / UNIT_BET))
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 1 + "_3";//3
                        k += 2;
                        w += 3;
                    }
                    else if (k + 1 < (PlayerChipMoney[i] % UNIT_BET2 / UNIT_BET))
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 1 + "_2";//2
                        k++;
                        w += 2;
                    }
                    else
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 1;//1
                        w += 1;
                    }
                    // Depth rises with the chip index and the seat, plus a term that grows as the
                    // button sits lower on the board, so lower areas draw over those above them.
                    // Example: button y 275 → floor(-124 / 62) = -2 → depth j + i + 3. The result
                    // is at least 1.
                    int nDepth = j + 1 + i + -Mathf.FloorToInt((Btn.transform.localPosition.y - 399) / 62);
                    if (nDepth <= 0) nDepth = 1;
                    AllChip[j].GetComponent<UISprite>().depth = nDepth;
                    // Seat-to-layer mapping with the own seat in layer 0. Example with SelfSeat 2:
                    // seat 0 → 1, seat 1 → 2, seat 2 → 0, and seats 3..5 keep their numbers.
                    if (i == SelfSeat)
                    {
                        AllChip[j].transform.parent = ChipParent[0].transform;
                    }
                    else if (i < SelfSeat)
                    {
                        AllChip[j].transform.parent = ChipParent[i + 1].transform;
                    }
                    else
                    {
                        AllChip[j].transform.parent = ChipParent[i].transform;
                    }
                    AllChip[j].transform.localPosition = v3;
                    // The sprite name just changed, so this resizes the chip to the new sprite's
                    // native size.
                    AllChip[j].GetComponent<UISprite>().MakePixelPerfect();
                    j++;
                    lastType = 1;
                }

                // Same grouping for large chips, using family "2" sprites.
                for (int k = 0; k < Mathf.FloorToInt(PlayerChipMoney[i] / UNIT_BET2); k++)
                {
                    v3 = Btn.transform.localPosition + new Vector3(0, w * 10 - 37, -1);
                    if (k + 9 < Mathf.FloorToInt(PlayerChipMoney[i] / UNIT_BET2))
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 2 + "_10";//10
                        k += 9;
                        w += 10;
                    }
                    else if (k + 4 < Mathf.FloorToInt(PlayerChipMoney[i] / UNIT_BET2))
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 2 + "_5";//5
                        k += 4;
                        w += 5;
                    }
                    else if (k + 2 < Mathf.FloorToInt(PlayerChipMoney[i] / UNIT_BET2))
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 2 + "_3";//3
                        k += 2;
                        w += 3;
                    }
                    else if (k + 1 < Mathf.FloorToInt(PlayerChipMoney[i] / UNIT_BET2))
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 2 + "_2";//2
                        k++;
                        w += 2;
                    }
                    else
                    {
                        AllChip[j].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + 2;//1
                        w += 1;
                    }
                    int nDepth = j + 1 + i + -Mathf.FloorToInt((Btn.transform.localPosition.y - 399) / 62);
                    if (nDepth <= 0) nDepth = 1;
                    AllChip[j].GetComponent<UISprite>().depth = nDepth;
                    if (i == SelfSeat)
                    {
                        AllChip[j].transform.parent = ChipParent[0].transform;
                    }
                    else if (i < SelfSeat)
                    {
                        AllChip[j].transform.parent = ChipParent[i + 1].transform;
                    }
                    else
                    {
                        AllChip[j].transform.parent = ChipParent[i].transform;
                    }
                    AllChip[j].transform.localPosition = v3;
                    AllChip[j].GetComponent<UISprite>().MakePixelPerfect();
                    j++;
                    lastType = 2;
                }

                // j - 1 is the last index laid so far. A seat with nothing new repeats the
                // previous seat's end.
                PlayerLastChip[i] = j - 1;
                // The marker is placed only for the own seat with a positive stake. It reuses a
                // pooled object or clones the seat's last chip, sits on the top chip one depth
                // higher, and takes the "_light" sprite of that chip's family.
                if (i == SelfSeat)
                {
                    if (PlayerChipMoney[i] > 0)
                    {
                        if (TOP_LIGHT_SWITCH == true)
                        {
                            if (TopLight[i] == null)
                            {
                                if (Pool.transform.childCount > 0)
                                {
                                    TopLight[i] = Pool.transform.GetChild(0).gameObject;
                                }
                                else
                                {
                                    TopLight[i] = UnityEngine.Object.Instantiate(AllChip[PlayerLastChip[i]]) as GameObject;
                                }
                            }
                            TopLight[i].transform.parent = AllChip[j - 1].transform.parent;
                            TopLight[i].SetActive(true);
                            TopLight[i].transform.name = "TableChips_Z";
                            TopLight[i].transform.localPosition = AllChip[j - 1].transform.localPosition;
                            TopLight[i].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[i] + lastType + "_light";
                            TopLight[i].GetComponent<UISprite>().MakePixelPerfect();

                            TopLight[i].GetComponent<UISprite>().depth = AllChip[j - 1].GetComponent<UISprite>().depth + 1 + -Mathf.FloorToInt((Btn.transform.localPosition.y - 399) / 62);
                            // Starts the alpha pulse on a half-second boundary of the wall clock,
                            // so markers in different areas blink together. Example: at 200 ms the
                            // delay is (800 % 500) / 1000 = 0.3 s.
                            TopLight[i].GetComponent<TweenAlpha>().delay = (1000 - DateTime.Now.Millisecond) % 500 / 1000f;
                            TopLight[i].GetComponent<TweenAlpha>().enabled = true;
                        }
                    }
                }
            }
            // -1 when no chip was laid.
            chipCount = j - 1;
            // Walks backward so RemoveAt does not shift the indices still to visit. Surplus
            // objects are reparented to the pool and renamed, not deactivated. Null entries are
            // skipped and stay in the list.
            for (int i = AllChip.Count - 1; i >= j; i--)
            {
                if (AllChip[i] == null) continue;
                tempOBJ = AllChip[i];
                AllChip.RemoveAt(i);
                tempOBJ.transform.parent = Pool.transform;
                tempOBJ.transform.name = "TableChips_xPool";
            }
        }

        public uint GetMoney(int player)
        {
            return PlayerChipMoney[player];
        }
        private bool isMerge = false;
        /// <summary>
        /// Groups this area's chips into one pile under AllChip[0], each at a random ±160 offset,
        /// so tweening one transform moves the whole pile. RouletteDone and PolePull use this for
        /// losing areas. It returns null for an empty area.
        /// </summary>
        public GameObject GetMerge()
        {
            if (AllChip == null || AllChip.Count <= 0) return null;
            if (AllChip[0] == null) return null;
            if (!isMerge)
            {
                // The offset is set in the old parent's space before reparenting; assigning
                // transform.parent keeps world position, so each chip stays where it was placed.
                for (int i = 1; i < AllChip.Count; i++)
                {
                    AllChip[i].transform.localPosition = AllChip[0].transform.localPosition + new Vector3(UnityEngine.Random.Range(-160, 160), UnityEngine.Random.Range(-160, 160), 0);
                    AllChip[i].transform.parent = AllChip[0].transform;
                }
                // Stops a second call in PolePull from scattering the pile again.
                isMerge = true;
            }
            return AllChip[0];
        }

        /// <summary>
        /// Lays out one seat's winnings from this area beside the area, using stake times WinRatio.
        /// Chips come from the pool or are copied from AllChip[0], and they share its parent. It
        /// returns false when the seat has no stake here, which lets ChipToPlayer skip a seat.
        /// </summary>
        public bool Clone(int Player)
        {
            if (PlayerChipMoney[Player] == 0) return false;
            // Example: stake 50 at ratio 35 → 1750. With UNIT_BET 10 and UNIT_BET2 100 that is 5
            // small chips (one "_5") and 17 large (three "_5" and one "_2").
            uint wMoney = (uint)(PlayerChipMoney[Player] * WinRatio);

            int j = 0; int w = 0;
            GameObject baby;
            for (int k = 0; k < (wMoney % UNIT_BET2 / UNIT_BET); k++)
            {
                if (Pool.transform.childCount > 0)
                {
                    baby = Pool.transform.GetChild(0).gameObject;
                }
                else
                {
                    baby = UnityEngine.Object.Instantiate(AllChip[0]) as GameObject;
                }
                baby.transform.parent = AllChip[0].transform.parent;
                // Grid layout: each ten chip units form a stack; stacks step 78 px up, six per
                // column, and then a new column starts 78 px to the right. Example: w = 25 → third
                // stack (w / 10 = 2) → x +78, y 50 + 156 - 37.
                baby.transform.localPosition = Btn.transform.localPosition + new Vector3(Mathf.FloorToInt(((w / 10)) / 6) * 78 + 78, (w % 10) * 10 + (Mathf.FloorToInt(((w / 10)) % 6) * 78) - 37, -1);
                if (k + 4 < (wMoney % UNIT_BET2 / UNIT_BET))
                {
                    baby.GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[Player] + 1 + "_5";//5
                    k += 4;
                    w += 5;
                }
                else if (k + 2 < (wMoney % UNIT_BET2 / UNIT_BET))
                {
                    baby.GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[Player] + 1 + "_3";//3
                    k += 2;
                    w += 3;
                }
                else if (k + 1 < (wMoney % UNIT_BET2 / UNIT_BET))
                {
                    baby.GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[Player] + 1 + "_2";//2
                    k += 1;
                    w += 2;
                }
                else
                {
                    baby.GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[Player] + 1;//1
                    w += 1;
                }
                baby.GetComponent<UISprite>().MakePixelPerfect();
                // Depth restarts every 10 chips and carries the same lower-on-board offset that
                // Sort uses.
                baby.GetComponent<UISprite>().depth = j % 10 + 1 + -Mathf.FloorToInt((Btn.transform.localPosition.y - 399) / 62);
                j++;
            }

            for (int k = 0; k < Mathf.FloorToInt((wMoney / UNIT_BET2)); k++)
            {
                if (Pool.transform.childCount > 0)
                {
                    baby = Pool.transform.GetChild(0).gameObject;
                }
                else
                {
                    baby = UnityEngine.Object.Instantiate(AllChip[0]) as GameObject;
                }
                baby.transform.parent = AllChip[0].transform.parent;
                baby.transform.localPosition = Btn.transform.localPosition + new Vector3(Mathf.FloorToInt(((w / 10)) / 6) * 78 + 78, (w % 10) * 10 + (Mathf.FloorToInt(((w / 10)) % 6) * 78) - 37, -1);
                if (k + 4 < Mathf.FloorToInt((wMoney / UNIT_BET2)))
                {
                    baby.GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[Player] + 2 + "_5";//5
                    k += 4;
                    w += 5;
                }
                else if (k + 2 < Mathf.FloorToInt((wMoney / UNIT_BET2)))
                {
                    baby.GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[Player] + 2 + "_3";//3
                    k += 2;
                    w += 3;
                }
                else if (k + 1 < Mathf.FloorToInt((wMoney / UNIT_BET2)))
                {
                    baby.GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[Player] + 2 + "_2";//2
                    k += 1;
                    w += 2;
                }
                else
                {
                    baby.GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_COLOR[Player] + 2;//1
                    w += 1;
                }
                baby.GetComponent<UISprite>().MakePixelPerfect();
                baby.GetComponent<UISprite>().depth = j % 10 + 1 + -Mathf.FloorToInt((Btn.transform.localPosition.y - 399) / 62);
                j++;
            }
            return true;
        }

        /// <summary>
        /// Moves the own seat's chips in this area between two layouts. With true (UP) each chip
        /// sits at its combined-column index times 10; with false (DOWN) the own run starts from
        /// zero at the button. The press and release handlers call it when CHIP_UP_DOWN_SWITCH is
        /// on.
        /// </summary>
        public void ChipUpDown(bool type)
        {
            bool UP = true, DOWN = false;
            // Seat 0 has no earlier seat whose last index marks where its run starts.
            if (SelfSeat == 0)
            {
                return;
            }
            // Equal end indices mean the own seat laid no chips here.
            if (PlayerLastChip[SelfSeat - 1] == PlayerLastChip[SelfSeat])
            {
                return;
            }
            for (int i = PlayerLastChip[SelfSeat - 1] + 1; i <= PlayerLastChip[SelfSeat]; i++)
            {
                int self = 0;
                if (type == UP)
                {
                    self = i;
                }
                else if (type == DOWN)
                {
                    // DOWN counts from the first own chip, so the own stack rests on the button.
                    self = i - (PlayerLastChip[SelfSeat - 1] + 1);
                }
                AllChip[i].transform.localPosition = Btn.transform.localPosition + new Vector3(0, self * 10, -1);
            }
            // Keeps the marker on top of the moved stack; this assumes the marker exists.
            TopLight[SelfSeat].transform.localPosition = AllChip[PlayerLastChip[SelfSeat]].transform.localPosition;
        }
    }
    #endregion

    #region winAreaLight

    /// <summary>
    /// The highlight cells that light up for one winning number: its own cell plus the outside-bet
    /// cells that contain it, as built in initBackground.
    /// </summary>
    private class WIN_AREA_LIGHT
    {
        private List<GameObject> WhiteLight;

        public WIN_AREA_LIGHT()
        {

        }

        public void init(List<GameObject> light)
        {
            WhiteLight = light;
        }

        /// <summary>
        /// Lighting pulses alpha to 0.3 and back. The number's own cell (entry 0) loops 16
        /// half-second legs and the others loop 2. Unlighting deactivates each cell and restores
        /// alpha 0.5.
        /// </summary>
        public void SetLight(bool isLight)
        {
            for (int i = 0; i < WhiteLight.Count; i++)
            {
                WhiteLight[i].SetActive(isLight);
                if (isLight)
                {
                    if (i == 0)
                        Holoville.HOTween.HOTween.To(WhiteLight[i].GetComponent<UISprite>(), 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 0.3f).Loops(16, Holoville.HOTween.LoopType.Yoyo));
                    else
                        Holoville.HOTween.HOTween.To(WhiteLight[i].GetComponent<UISprite>(), 0.5f, new Holoville.HOTween.TweenParms().Prop("alpha", 0.3f).Loops(2, Holoville.HOTween.LoopType.Yoyo));
                }
                else
                {
                    // 0.5 matches the resting alpha that BET_AREA.init gives highlight cells.
                    WhiteLight[i].GetComponent<UISprite>().alpha = 0.5f;
                }
            }
        }
    }
    #endregion

    #region ngui

    #region params

    // 本機狀態
    private bool CHIP_UP_DOWN_SWITCH = false;                       // 籌碼堆疊開關
    /// <summary>
    /// With true, a one-finger drag pans the board and a two-finger gesture only zooms. With false,
    /// a one-finger drag slides the highlight between areas and two fingers pan and zoom.
    /// </summary>
    private bool ONE_TOUCH_DRAG = true;                             // 單指/雙指操作模式切換
    public static float DRAG_THRESHOLD = 0;                         // 拖螢幕的臨界值，0表示有一點點移動就動，值越大越不動
    public static float ZOOM_THRESHOLD = 0;                         // 捏螢幕的臨界值，0表示有一點點移動就動，值越大越不動

    /// <summary>
    /// Modes for ShowWordVisible: HIDE clears a prompt, SHOW_HIDE shows it and fades it out, SHOW
    /// keeps it on.
    /// </summary>
    public const int HIDE = 0;
    public const int SHOW_HIDE = 1;
    public const int SHOW = 2;
    /// <summary>
    /// Dummy property. Tweening it from 0 to 0 with a delay is used as a timer, so OnComplete runs
    /// later (DelayBet, RouletteDone, SayNumber2).
    /// </summary>
    public int tweenInt;
    /// <summary>
    /// Count of delayed bets waiting. Each new one waits betQueue * delayBetTime, so queued bets
    /// land 0.01 s apart; DelayBet decrements it.
    /// </summary>
    private int betQueue = 0;

    // 籌碼陣列選定
    public static int CHIP_NUM = 5;                                 // 顯示在牌桌上的籌碼數量
    /// <summary>
    /// Tray buttons, one per CHIP_NUM, filled in V_Create.
    /// </summary>
    private CHIPS_UNIT[] chips = new CHIPS_UNIT[CHIP_NUM];
    /// <summary>
    /// Selected tray index. A click bets CHIPS_VALUE[BetId - 1][lastChips].
    /// </summary>
    private int lastChips = 0;
    // 籌碼輪盤陣列
    public static string R = "red";
    public static string G = "green";
    public static string B = "black";
    /// <summary>
    /// Maps a result number (0..37, 37 meaning "00") to its wheel slot. ON_SHOW_RESULT turns it
    /// into the target angle. Example: result 4 → slot 0 → a whole number of turns.
    /// </summary>
    public static int[] NUM_IN_ROULETTE = { 33, 15, 34, 19, 0, 23, 4, 27, 8, 31, 12, 28, 9, 16, 35, 20, 1, 24, 5, 7, 26, 3, 22, 37, 18, 11, 30, 13, 32, 10, 29, 6, 25, 2, 21, 36, 17, 14 };
    /// <summary>
    /// Pocket colour per result number (green at 0 and 37). ShowHistory uses it for the history
    /// tiles.
    /// </summary>
    public static string[] COLOR_IN_ROULETTE = { G, R, B, R, B, R, B, R, B, R, B, B, R, B, R, B, R, B, R, R, B, R, B, R, B, R, B, R, B, B, R, B, R, B, R, B, R, G };

    // 倒數計時器
    private COUNT_DOWN count_down = new COUNT_DOWN();

    // 轉動時間設定
    public static float SPIN_TIME = 10;
    /// <summary>
    /// The spin tween lasts SPIN_TIME + RND_SPIN_TIME = 11 s.
    /// </summary>
    public static float RND_SPIN_TIME = 1;
    public static float PRE_SPIN_TIME = 1;
    /// <summary>
    /// Single wheel instance; V_Create binds it and ON_SHOW_RESULT drives it.
    /// </summary>
    private ROULETTE Roulette = new ROULETTE();
    /// <summary>
    /// The running one-second countdown tween. It is killed before a new one starts so two never
    /// fight over NowSecFloat.
    /// </summary>
    private Holoville.HOTween.Tweener CDTween;

    // 賠率表
    public static int[][] WIN_LIST =           // 紅區單顯
    {
      new[] { 0, 38, 96, 97, 144 },            //  0
      new[] { 2, 39, 72, 96, 99, 111, 133, 144, 145, 148, 151, 153, 155 },
      new[] { 3, 40, 72, 73, 96, 97, 98, 99, 111, 112, 133, 144, 146, 148, 152, 154, 155 },   //  1
      new[] { 4, 41, 73, 98, 99, 112, 133, 144, 147, 148, 151, 153, 155 },
      new[] { 5, 39, 42, 74, 100, 111, 113, 133, 134, 145, 148, 152, 154, 155 }, //  2
      new[] { 6, 40, 43, 74, 75, 100, 111, 112, 113, 114, 133, 134, 146, 148, 151, 153, 155 },
      new[] { 7, 41, 44, 75, 100, 112, 114, 133, 134, 147, 148, 152, 154, 155 }, //  3
      new[] { 8, 42, 45, 76, 101, 113, 115, 134, 135, 145, 148, 151, 153, 155 },
      new[] { 9, 43, 46, 76, 77, 101, 113, 114, 115, 116, 134, 135, 146, 148, 152, 154, 155 }, //  4
      new[] { 10, 44, 47, 77, 101, 114, 116, 134, 135, 147, 148, 151, 153, 155 },
      new[] { 11, 45, 48, 78, 102, 115, 117, 135, 136, 145, 148, 152, 154, 155 }, //  5
      new[] { 12, 46, 49, 78, 79, 102, 115, 116, 117, 118, 135, 136, 146, 148, 151, 154, 155 },
      new[] { 13, 47, 50, 79, 102, 116, 118, 135, 136, 147, 148, 152, 153, 155 }, //  6
      new[] { 14, 48, 51, 80, 103, 117, 119, 136, 137, 145, 149, 151, 154, 155 },
      new[] { 15, 49, 52, 80, 81, 103, 117, 118, 119, 120, 136, 137, 146, 149, 152, 153, 155 },    //  7
      new[] { 16, 50, 53, 81, 103, 118, 120, 136, 137, 147, 149, 151, 154, 155 },
      new[] { 17, 51, 54, 82, 104, 119, 121, 137, 138, 145, 149, 152, 153, 155 }, //  8
      new[] { 18, 52, 55, 82, 83, 104, 119, 120, 121, 122, 137, 138, 146, 149, 151, 154, 155 },
      new[] { 19, 53, 56, 83, 104, 120, 122, 137, 138, 147, 149, 152, 153, 155 }, //  9
      new[] { 20, 54, 57, 84, 105, 121, 123, 138, 139, 145, 149, 151, 153, 156 },
      new[] { 21, 55, 58, 84, 85, 105, 121, 122, 123, 124, 138, 139, 146, 149, 152, 154, 156 },    // 10
      new[] { 22, 56, 59, 85, 105, 122, 124, 138, 139, 147, 149, 151, 153, 156 },
      new[] { 23, 57, 60, 86, 106, 123, 125, 139, 140, 145, 149, 152, 154, 156 }, // 11
      new[] { 24, 58, 61, 86, 87, 106, 123, 124, 125, 126, 139, 140, 146, 149, 151, 153, 156 },
      new[] { 25, 59, 62, 87, 106, 124, 126, 139, 140, 147, 149, 152, 154, 156 }, // 12
      new[] { 26, 60, 63, 88, 107, 125, 127, 140, 141, 145, 150, 151, 153, 156 },
      new[] { 27, 61, 64, 88, 89, 107, 125, 126, 127, 128, 140, 141, 146, 150, 152, 154, 156 },   // 13
      new[] { 28, 62, 65, 89, 107, 126, 128, 140, 141, 147, 150, 151, 153, 156 },
      new[] { 29, 63, 66, 90, 108, 127, 129, 141, 142, 145, 150, 152, 154, 156 }, // 14
      new[] { 30, 64, 67, 90, 91, 108, 127, 128, 129, 130, 141, 142, 146, 150, 151, 154, 156 },
      new[] { 31, 65, 68, 91, 108, 128, 130, 141, 142, 147, 150, 152, 153, 156 }, // 15
      new[] { 32, 66, 69, 92, 109, 129, 131, 142, 143, 145, 150, 151, 154, 156 },
      new[] { 33, 67, 70, 92, 93, 109, 129, 130, 131, 132, 142, 143, 146, 150, 152, 153, 156 }, // 16
      new[] { 34, 68, 71, 93, 109, 130, 132, 142, 143, 147, 150, 151, 154, 156 },
      new[] { 35, 69, 94, 110, 131, 143, 145, 150, 152, 153, 156 }, // 17
      new[] { 36, 70, 94, 95, 110, 131, 132, 143, 146, 150, 151, 154, 156 },
      new[] { 37, 71, 95, 110, 132, 143, 147, 150, 152, 153, 156 }, // 18
      new[] { 1, 38, 97, 98, 144 },            //  0
    };

    // 下注面積設定
    public static int BET_AREA_NUM = 157;
    /// <summary>
    /// Indexed by area id - 1. Network ids are 1-based (SendBet sends i + 1 and ON_BET indexes
    /// nAreaID - 1), and WIN_LIST stores these 0-based indices. Example: WIN_LIST[0] lists indices
    /// 0, 38, 96, 97 and 144, which are areas 1, 39, 97, 98 and 145.
    /// </summary>
    private BET_AREA[] bet_area = new BET_AREA[BET_AREA_NUM];
    // 每位玩家投注時，壓住某個區域的高亮表現
    private int lastPress = -1;

    // 限注表顯示
    private int BetId = -1;
    /// <summary>
    /// Own seat 0..5 from the room data. It decides which notifications update the own total and
    /// buttons, and where chips start and end.
    /// </summary>
    private int SeatId = -1;

    // 其他玩家的位置
    public static Vector3[] OTHER_SEAT_V3 = { new Vector3(1123, 483, -1),
                                              new Vector3(1123, 210, -1),
                                              new Vector3(1123, -56, -1),
                                              new Vector3(1123, -341, -1),
                                              new Vector3(1123, -607, -1) };

    //--------------其他玩家變化籌碼--------------
    private int[] tweenBetIndex = new int[6];
    /// <summary>
    /// tweenBetIndex[seat] increases on each unbet, and this holds its value when a delayed bet was
    /// queued. DelayBet drops a bet when the two differ, so an unbet cancels chips still in flight.
    /// </summary>
    private int[] tweenBetNowIndex = new int[6];
    /// <summary>
    /// Stagger between queued bets, in seconds.
    /// </summary>
    private float delayBetTime = 0.01f;

    //----------
    private GameObject[] smallChipsLayer = new GameObject[6];
    /// <summary>
    /// Position per touch id; Vector2.zero marks a free slot. The list grows when a new id appears.
    /// </summary>
    private List<Vector2> mousePos = new List<Vector2>();
    /// <summary>
    /// Centroid of active touches at the previous event; the next drag pans by the centroid's
    /// change.
    /// </summary>
    private Vector2 mouseCenter = Vector2.zero;
    /// <summary>
    /// Cleared at the start of every event and set by touch-begin or touch-end handling.
    /// </summary>
    private bool mouseChange = false;
    /// <summary>
    /// Largest distance of a touch from the centroid. The ratio of the new spread to this one is
    /// the zoom factor.
    /// </summary>
    private float mouseRange = 0;

    // 盤面
    private GameObject background;
    /// <summary>
    /// Used to raycast for the area under a dragged finger.
    /// </summary>
    private Camera _camera;
    /// <summary>
    /// Board scale, kept within 0.5..1. The pan limits widen as it grows.
    /// </summary>
    private float nowZoomRate = 0.5f;

    // 結果
    private int nResult = 0;
    /// <summary>
    /// Own stake this round, shown in TotalBet.
    /// </summary>
    private uint nTotalBet = 0;
    private UILabel TotalBet;
    /// <summary>
    /// Extra stack height (chips beyond 9) in top-row areas. Each unit lowers the board's bottom
    /// pan limit by 2.5 at scale 0.5 and by 5 at scale 1. RouletteDone resets it.
    /// </summary>
    private int additionTopBG = 0;
    /// <summary>
    /// Per-seat income from the result message (args 0..5), used for the own popup and for other
    /// seats' notifications.
    /// </summary>
    private double[] nIncome = new double[6];
    private List<int> nHistory = new List<int>();
    /// <summary>
    /// HISTORY_NUM is static, so it already holds 10 when these instance arrays are created.
    /// </summary>
    private UISprite[] historyColor = new UISprite[HISTORY_NUM];
    private UILabel[] historyText = new UILabel[HISTORY_NUM];
    public static int HISTORY_NUM = 10;

    /// <summary>
    /// 1-based area ids whose stack height can push the board's downward pan range.
    /// </summary>
    private int[] TOP_AREA_LIST = {
                                      5,8,11,14,17,20,23,26,29,32,35,38,
                                      42,45,48,51,54,57,60,63,66,69,72,148
                                  };

    /// <summary>
    /// Indexed 0 for number 0, 1 for "00" (37), and n + 1 for number n, as ShowResult maps it.
    /// </summary>
    private WIN_AREA_LIGHT[] winAreaLight;

    //-------------

    #endregion params

    #region bridge
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        // Handles game-state notifications. Each case reads its payload from args by position, so
        // the casts must match what the sender packs.
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case DefObserverNotify.ON_BET:  // 玩家下注
                    {
                        int nPlace = (int)args[0];
                        int nAreaID = (int)args[1];
                        uint dwValue = (uint)args[2];
                        bool bUpdateState = (bool)args[3];

                        // A bet marked for update animates at once. Otherwise it is queued through
                        // the timer tween, with a snapshot of the seat's unbet counter so a later
                        // unbet can cancel it.
                        if (bUpdateState)
                        {
                            Bet(nPlace, nAreaID, dwValue, bUpdateState);
                        }
                        else
                        {
                            tweenBetNowIndex[nPlace] = tweenBetIndex[nPlace];
                            // Example: with two bets already queued, this one waits 0.02 s before
                            // DelayBet runs.
                            Holoville.HOTween.HOTween.To(this, 0f, new Holoville.HOTween.TweenParms().Prop("tweenInt", 0).Delay(betQueue * delayBetTime).OnComplete(DelayBet, new object[] { nPlace, nAreaID, dwValue, bUpdateState }));
                            betQueue++;
                        }

                        break;
                    }

                case DefObserverNotify.ON_SHOW_COUNT:  // 倒數計時
                    {
                        int countNum = ((int)args[0]);
                        // A count above MAX_SEC resets the ring, stops any running tween and skips
                        // the per-tick update.
                        if (countNum > count_down.MAX_SEC)
                        {
                            if (null != CDTween)
                                CDTween.Pause();
                            count_down.resetCount();
                            if (null != CDTween)
                                CDTween.Kill();
                            return;
                        }
                        // Snaps to the server's whole second before the smooth tween starts.
                        count_down.NowSec = countNum;

                        // Each nonzero tick starts a one-second linear slide toward the next whole
                        // second and beeps. At zero no tween or beep is started.
                        if (countNum != 0)
                        {
                            if (null != CDTween)
                            {
                                CDTween.Pause();
                                CDTween.Kill();
                            }
                            CDTween = Holoville.HOTween.HOTween.To(count_down, 1, new Holoville.HOTween.TweenParms().Prop("NowSecFloat", countNum - 1).Ease(Holoville.HOTween.EaseType.Linear));
                            CDTween.Play();
                            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_COUNT_BEEP));
                        }

                        break;
                    }

                case DefObserverNotify.ON_SHOW_RESULT:  // 公布結果
                    {
                        // Betting closes: buttons and tray are locked, the no-more-bets prompt
                        // flashes, and the spin starts. The wheel slides in after 0.65 s, and the
                        // spin tween starts once that slide has finished.
                        TextLayerVisible(false);
                        BtnEnabled(Btn_Spin, false);
                        BtnEnabled(Btn_ClearAll, false);
                        BtnEnabled(Btn_Rebet, false);
                        for (int i = 0; i < chips.Length; i++)
                        {
                            chips[i].SetEnable(false);
                        }

                        ShowWordVisible(NoMoreBets, SHOW_HIDE);
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_SYS_NO_MORE_BET));

                        nResult = ((int)args[0]);
                        Holoville.HOTween.HOTween.To(Roulette.obj.transform, PRE_SPIN_TIME, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0, 0, Roulette.obj.transform.localPosition.z)).Delay(0.65f));
                        // Random.Range(int, int) excludes its upper bound, so the ball makes 5 or
                        // 6 extra turns.
                        int RollCount = UnityEngine.Random.Range(5, 7);
                        // Integer arithmetic. Example: result 0 → slot 33 → 11880 / 38 = 312, plus
                        // 5 turns = 2112. At 2112 the Angle setter finds slot 33, which shows 0.
                        // The same value goes to SetResult so the phase fraction reaches 1 when
                        // the tween ends.
                        Roulette.SetResult(nResult, NUM_IN_ROULETTE[nResult] * 360 / NUM_IN_ROULETTE.Length + RollCount * 360);
                        // EaseOutQuad slows the wheel toward the end; completion calls
                        // RouletteLight.
                        Holoville.HOTween.HOTween.To(Roulette, SPIN_TIME + RND_SPIN_TIME, new Holoville.HOTween.TweenParms().Prop("Angle", NUM_IN_ROULETTE[nResult] * 360 / NUM_IN_ROULETTE.Length + RollCount * 360).Delay(PRE_SPIN_TIME + 0.65f).Ease(Holoville.HOTween.EaseType.EaseOutQuad).OnComplete(RouletteLight));

                        // 金額矩陣
                        for (int i = 0; i < bet_area.Length; i++)
                        {
                            // Markers on own stacks are taken down for the result.
                            bet_area[i].RemoveTopLight();
                        }

                        break;
                    }

                case DefObserverNotify.ON_UNBET:    // 撤回籌碼
                    {
                        int nPlace = (int)args[0];
                        // Cancels any of this seat's delayed bets still waiting (see DelayBet).
                        tweenBetIndex[nPlace]++;
                        // For the own seat the total goes back to zero, Spin and Clear are locked,
                        // and Rebet is offered again if the round allows it.
                        if (nPlace == SeatId)
                        {
                            nTotalBet = 0;
                            TotalBet.text = GMethod.conversionCashPoint(nTotalBet.ToString(), 3);
                            BtnEnabled(Btn_Spin, false);
                            BtnEnabled(Btn_ClearAll, false);
                            if (canRebet)
                            {
                                BtnEnabled(Btn_Rebet, true);
                            }
                        }

                        // 金額矩陣
                        for (int i = 0; i < bet_area.Length; i++)
                        {
                            // Clears that seat from every area; areas where it had nothing skip
                            // their redraw.
                            bet_area[i].RemoveChip(nPlace);
                        }

                        break;
                    }

                // Locks the bet buttons and the tray.
                case DefObserverNotify.ON_TABLE_NORE_ACTION:
                    {
                        BtnEnabled(Btn_Spin, false);
                        BtnEnabled(Btn_ClearAll, false);
                        BtnEnabled(Btn_Rebet, false);

                        for (int i = 0; i < chips.Length; i++)
                        {
                            chips[i].SetEnable(false);
                        }

                        break;
                    }

                case DefObserverNotify.ON_USR_REBET:
                    {
                        int nPlace = (int)args[0];
                        int n = (int)args[1];
                        int nowData = 2;
                        // The payload after seat and count holds pairs. The first of each pair is
                        // placed in DelayBet's area slot and the second in its amount slot, and
                        // each pair is queued with a growing delay and no animation.
                        for (int j = 0; j < n; j++)
                        {
                            uint nBet = (uint)args[nowData]; nowData++;
                            uint nAreaID = (uint)args[nowData]; nowData++;
                            tweenBetNowIndex[nPlace] = tweenBetIndex[nPlace];
                            Holoville.HOTween.HOTween.To(this, 0f, new Holoville.HOTween.TweenParms().Prop("tweenInt", 0).Delay(betQueue * delayBetTime).OnComplete(DelayBet, new object[]{nPlace, (int)nBet, nAreaID, false})); 
                            betQueue++;
                        }
                        break;
                    }

                case DefObserverNotify.ON_SHOW_BTN:
                    {
                        // Opens a betting round. The flag says whether Rebet may be used, and the
                        // unbet handler reads the same flag later.
                        if ((bool)args[0] == true)
                        {
                            canRebet = true;
                            BtnEnabled(Btn_Rebet, true);
                        }
                        else
                        {
                            canRebet = false;
                        }
                        ShowWordVisible(PleaseWait, HIDE);
                        ShowWordVisible(PlaceYourBets, SHOW_HIDE);
                        for (int i = 0; i < chips.Length; i++)
                        {
                            chips[i].SetEnable(true);
                        }
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_SYS_PLACE_YOUR_BET));

                        break;
                    }

                case 1047:  // 結果
                    {
                        // Six per-seat incomes, followed by the result number at position 6.
                        for (int i = 0; i < 6; i++)
                        {
                            nIncome[i] = (double)args[i];
                            Debug.Log(i + " : " + nIncome[i]);
                        }
                        nResult = ((int)args[6]);
                        ShowResult();
                        break;
                    }
            }
        }
    }
    #endregion bridge

    #region sender
    /// <summary>
    /// Set by a one-finger drag so the click that follows the release does not place a bet.
    /// </summary>
    private bool isDrag = false;
    /// <summary>
    /// Whether Rebet is offered this round; set by ON_SHOW_BTN.
    /// </summary>
    private bool canRebet = false;
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        string mousestr = string.Empty;
        for (int j = 0; j < mousePos.Count; j++)
        {
            mousestr += mousePos[j].x + " " + mousePos[j].y + " / ";
        }
        // Reset on every event; only touch-begin and touch-end handling sets it again.
        mouseChange = false;
        // The absolute value keeps the touch id usable as a list index.
        int touchid = Mathf.Abs(UICamera.currentTouchID);
        int count = 0;

        // 多指
        if (UICamera.activeTouches.Count > 1)
        {
            // Two or more fingers. Presses and releases update the touch table and the centroid;
            // drags pan and zoom.
            if (e.evnetType == NguiEventType.onPress)
            {
                if ((bool)e.value)
                {
                    // With the switch on, other seats' chip layers are hidden while fingers are
                    // down and own stacks drop to their base.
                    if (CHIP_UP_DOWN_SWITCH == true)
                    {
                        for (int i = 1; i < smallChipsLayer.Length; i++)
                        {
                            smallChipsLayer[i].SetActive(false);
                        }
                        for (int i = 0; i < bet_area.Length; i++)
                        {
                            bet_area[i].ChipUpDown(false);
                        }
                    }

                    // A new touch id is appended at the end of the list; a known id overwrites its
                    // slot.
                    if (touchid >= mousePos.Count)
                    {
                        mousePos.Add(UICamera.currentTouch.pos);
                        mouseChange = true;
                    }
                    else
                    {
                        mousePos[touchid] = UICamera.currentTouch.pos;
                    }
                }
                else
                {
                    if (CHIP_UP_DOWN_SWITCH == true)
                    {
                        for (int i = 1; i < smallChipsLayer.Length; i++)
                        {
                            smallChipsLayer[i].SetActive(true);
                        }
                        for (int i = 0; i < bet_area.Length; i++)
                        {
                            bet_area[i].ChipUpDown(true);
                        }
                    }

                    // A lifted finger frees its slot.
                    mousePos[touchid] = Vector2.zero;
                    mouseChange = true;
                }

                // Centroid of active touches. With no active touch, count is 0 and dividing the
                // zero vector by 0 gives NaN, which the drag code tests for.
                count = 0;
                mouseCenter = Vector2.zero;
                for (int j = 0; j < mousePos.Count; j++)
                {
                    if (mousePos[j] == Vector2.zero) continue;
                    mouseCenter += mousePos[j];
                    count++;
                }
                mouseCenter /= count;

                // Spread is the largest touch distance from the centroid.
                mouseRange = 0;
                for (int j = 0; j < mousePos.Count; j++)
                {
                    if (mousePos[j] == Vector2.zero) continue;
                    if (Vector2.Distance(mousePos[j], mouseCenter) > mouseRange)
                    {
                        mouseRange = Vector2.Distance(mousePos[j], mouseCenter);
                    }
                }
            }
            else if (e.evnetType == NguiEventType.onDrag)
            {
                // Recomputes centroid and spread with the moved finger, then pans by the
                // centroid's change times 1.1 and zooms by the spread ratio.
                mousePos[touchid] = UICamera.currentTouch.pos;

                Vector2 calCenter = Vector2.zero;
                count = 0;

                calCenter = Vector2.zero;
                for (int j = 0; j < mousePos.Count; j++)
                {
                    if (mousePos[j] == Vector2.zero) continue;
                    calCenter += mousePos[j];
                    count++;
                }
                calCenter /= count;

                // Starts at -1 so any real distance replaces it.
                float calRange = -1;
                for (int j = 0; j < mousePos.Count; j++)
                {
                    if (mousePos[j] == Vector2.zero) continue;
                    if (Vector2.Distance(mousePos[j], calCenter) > calRange)
                    {
                        calRange = Vector2.Distance(mousePos[j], calCenter);
                    }
                }

                // Skips the move when the previous or new centroid is missing or NaN, which avoids
                // a jump when fingers come or go.
                if (mouseChange == false && calCenter != Vector2.zero && mouseCenter != Vector2.zero && !float.IsNaN(calCenter.x) && !float.IsNaN(calCenter.y))
                {
                    // 取消顯示高亮的下注框
                    if (lastPress >= 0 && lastPress < bet_area.Length)
                    {
                        bet_area[lastPress].SetLightVisible(false);
                        lastPress = -1;
                    }

                    // Pan limits follow the zoom. At scale 0.5, x stays in [-130, 130] and y in
                    // [-155 - 2.5a, 22]; at scale 1, x stays in [-765, 900] and y in [-608 - 5a,
                    // 275], where a is additionTopBG.
                    float drag_x = (calCenter.x - mouseCenter.x) * 1.1f;
                    float drag_y = (calCenter.y - mouseCenter.y) * 1.1f;

                    float nextPos_x = background.transform.localPosition.x;
                    float nextPos_y = background.transform.localPosition.y;
                    if (Mathf.Abs(drag_x) > DRAG_THRESHOLD)
                    {
                        if (background.transform.localPosition.x + drag_x < -130 + ((nowZoomRate - 0.5f) * 2) * (-635))
                        {
                            nextPos_x = -130 + ((nowZoomRate - 0.5f) * 2) * (-635);
                        }
                        else if (background.transform.localPosition.x + drag_x > 130 + ((nowZoomRate - 0.5f) * 2) * 770)
                        {
                            nextPos_x = 130 + ((nowZoomRate - 0.5f) * 2) * 770;
                        }
                        else
                        {
                            nextPos_x = background.transform.localPosition.x + drag_x;
                        }
                    }
                    if (Mathf.Abs(drag_y) > DRAG_THRESHOLD)
                    {
                        if (background.transform.localPosition.y + drag_y < -155 - 2.5f * additionTopBG + ((nowZoomRate - 0.5f) * 2) * (-453 - 2.5f * additionTopBG))
                        {
                            nextPos_y = -155 - 2.5f * additionTopBG + ((nowZoomRate - 0.5f) * 2) * (-453 - 2.5f * additionTopBG);
                        }
                        else if (background.transform.localPosition.y + drag_y > 22 + ((nowZoomRate - 0.5f) * 2) * 253)
                        {
                            nextPos_y = 22 + ((nowZoomRate - 0.5f) * 2) * 253;
                        }
                        else
                        {
                            nextPos_y = background.transform.localPosition.y + drag_y;
                        }
                    }
                    // In this two-finger path, panning applies only when one-finger drag is turned
                    // off.
                    if (!ONE_TOUCH_DRAG)
                    {
                        background.transform.localPosition = new Vector3(nextPos_x, nextPos_y, background.transform.localPosition.z);
                    }
                    // Example: spread grows from 100 to 120 at scale 0.6 → 0.72. The result is
                    // floored to two decimals and clamped to 0.5..1.
                    if (Mathf.Abs(calRange - mouseRange) > ZOOM_THRESHOLD)
                    {
                        nowZoomRate *= (calRange / mouseRange);
                        nowZoomRate = Mathf.Floor(nowZoomRate * 100) / 100f;
                        if (nowZoomRate < 0.5f)
                        {
                            nowZoomRate = 0.5f;
                        }
                        if (nowZoomRate > 1)
                        {
                            nowZoomRate = 1;
                        }
                        background.transform.localScale = new Vector3(nowZoomRate, nowZoomRate, background.transform.localScale.z);
                        // The pool node keeps the board's scale.
                        xPool.transform.localScale = background.transform.localScale;

                        // After a zoom the limits move, so the current position is clamped again
                        // on each axis.
                        if (background.transform.localPosition.x < -130 + ((nowZoomRate - 0.5f) * 2) * -635)
                        {
                            background.transform.localPosition = new Vector3(-130 + ((nowZoomRate - 0.5f) * 2) * (-635), background.transform.localPosition.y, background.transform.localPosition.z);
                        }
                        else if (background.transform.localPosition.x > 130 + ((nowZoomRate - 0.5f) * 2) * 770)
                        {
                            background.transform.localPosition = new Vector3(130 + ((nowZoomRate - 0.5f) * 2) * 770, background.transform.localPosition.y, background.transform.localPosition.z);
                        }
                        if (background.transform.localPosition.y < -155 - 2.5f * additionTopBG + ((nowZoomRate - 0.5f) * 2) * (-453 - 2.5f * additionTopBG))
                        {
                            background.transform.localPosition = new Vector3(background.transform.localPosition.x, -155 - 2.5f * additionTopBG + ((nowZoomRate - 0.5f) * 2) * (-453 - 2.5f * additionTopBG), background.transform.localPosition.z);
                        }
                        else if (background.transform.localPosition.y > 22 + ((nowZoomRate - 0.5f) * 2) * 253)
                        {
                            background.transform.localPosition = new Vector3(background.transform.localPosition.x, 22 + ((nowZoomRate - 0.5f) * 2) * 253, background.transform.localPosition.z);
                        }
                    }
                }
                // Becomes the reference for the next drag event.
                mouseCenter = calCenter;
                mouseRange = calRange;
            }
        }
        // 單指
        else
        {
            // Single finger. A click either triggers a bottom button, selects a tray chip, or
            // places a bet on the clicked area.
            if (e.evnetType == NguiEventType.onClick)
            {
                // Clear, Spin and Rebet are sent to the server as actions; the help button opens
                // the pay table.
                if (e.fromGameObj.Equals(Btn_ClearAll))
                {
                    cs_net_sender_roulette.getInstance.SendAction(ROULETTE_DEF.ACTION_CANCEL_BETCHIP, 0, 0);
                    return true;
                }
                else if (e.fromGameObj.Equals(Btn_Spin))
                {
                    cs_net_sender_roulette.getInstance.SendAction(ROULETTE_DEF.ACTION_SPIN, 0, 0);
                    return true;
                }
                else if (e.fromGameObj.Equals(Btn_Rebet))
                {
                    cs_net_sender_roulette.getInstance.SendAction(ROULETTE_DEF.ROU_USR_REUSE, 0, 0);
                    return true;
                }
                else if (e.fromGameObj.Equals(Btn_Teaching))
                {
                    cs_roulette_main.getInstance.showPaytable();
                    return true;
                }

                // Selecting a different tray chip moves the ring; clicking the chip already
                // selected does nothing here.
                for (int i = 0; i < chips.Length; i++)
                {
                    if (i == lastChips) continue;
                    if (e.fromGameObj.Equals(chips[i].GetBtn()))
                    {
                        chips[lastChips].SetSelect(false);
                        chips[i].SetSelect(true);
                        lastChips = i;
                        break;
                    }
                }

                // A bet is sent only while time remains, the touch did not drag, and the own stake
                // on that area is under the cap.
                if (count_down.NowSec > 0)
                {
                    if (!isDrag)
                    {
                        for (int i = 0; i < bet_area.Length; i++)
                        {
                            if (e.fromGameObj.Equals(bet_area[i].GetBtn()))
                            {
                                if (bet_area[i].GetMoney(SeatId) < BET_AREA.MAX_BET)
                                {
                                    // Area ids sent to the server are 1-based, and the amount is
                                    // the selected chip's value at this table's bet level.
                                    cs_net_sender_roulette.getInstance.SendBet((uint)i + 1, CHIPS_UNIT.CHIPS_VALUE[BetId -1][lastChips]);
                                }
                                break;
                            }
                        }
                    }
                }
                return true;
            }
            else if (e.evnetType == NguiEventType.onPress)
            {
                // Press: clears the drag flag, places the odds dialog away from the finger,
                // records the touch, highlights the pressed area and shows its odds.
                if ((bool)e.value)
                {
                    isDrag = false;
                    // Uses the current touch, so the dialog lands on the side opposite the finger.
                    SetOddsDlgPos();

                    if (CHIP_UP_DOWN_SWITCH == true)
                    {
                        for (int i = 1; i < smallChipsLayer.Length; i++)
                        {
                            smallChipsLayer[i].SetActive(false);
                        }
                        for (int i = 0; i < bet_area.Length; i++)
                        {
                            bet_area[i].ChipUpDown(false);
                        }
                    }

                    // Same touch-slot bookkeeping as the multi-touch path, so a second finger
                    // joining keeps a consistent table.
                    if (touchid >= mousePos.Count)
                    {
                        mousePos.Add(UICamera.currentTouch.pos);
                    }
                    else
                    {
                        mousePos[touchid] = UICamera.currentTouch.pos;
                    }

                    mouseChange = true;

                    count = 0;
                    mouseCenter = Vector2.zero;
                    for (int j = 0; j < mousePos.Count; j++)
                    {
                        if (mousePos[j] == Vector2.zero) continue;
                        mouseCenter += mousePos[j];
                        count++;
                    }
                    mouseCenter /= count;

                    mouseRange = 0;
                    for (int j = 0; j < mousePos.Count; j++)
                    {
                        if (mousePos[j] == Vector2.zero) continue;
                        if (Vector2.Distance(mousePos[j], mouseCenter) > mouseRange)
                        {
                            mouseRange = Vector2.Distance(mousePos[j], mouseCenter);
                        }
                    }

                    // 高亮下注框
                    for (int i = 0; i < bet_area.Length; i++)
                    {
                        if (e.fromGameObj.Equals(bet_area[i].GetBtn()))
                        {
                            CloseFirstHint();
                            bet_area[i].SetLightVisible(true);
                            SetOddsDlgText(i);
                            lastPress = i;
                            break;
                        }
                    }

                    // The full-board catch-all object does not open the odds dialog.
                    if (e.fromGameObj.transform.name != "wholeTouch")
                    {
                        Odds_dlg.SetActive(true);
                    }

                    return true;
                }
                else
                {
                    // Release: hides the dialog, restores layers and stacks, frees the touch slot
                    // and recomputes the centroid.
                    Odds_dlg.SetActive(false);
                    if (CHIP_UP_DOWN_SWITCH == true)
                    {
                        for (int i = 1; i < smallChipsLayer.Length; i++)
                        {
                            smallChipsLayer[i].SetActive(true);
                        }
                        for (int i = 0; i < bet_area.Length; i++)
                        {
                            bet_area[i].ChipUpDown(true);
                        }
                    }

                    // Frees this finger's slot so later centroids ignore it.
                    mousePos[touchid] = Vector2.zero;
                    mouseChange = true;

                    count = 0;
                    mouseCenter = Vector2.zero;
                    for (int j = 0; j < mousePos.Count; j++)
                    {
                        if (mousePos[j] == Vector2.zero) continue;
                        mouseCenter += mousePos[j];
                        count++;
                    }
                    mouseCenter /= count;

                    mouseRange = 0;
                    for (int j = 0; j < mousePos.Count; j++)
                    {
                        if (mousePos[j] == Vector2.zero) continue;
                        if (Vector2.Distance(mousePos[j], mouseCenter) > mouseRange)
                        {
                            mouseRange = Vector2.Distance(mousePos[j], mouseCenter);
                        }
                    }

                    if (lastPress >= 0 && lastPress < bet_area.Length)
                    {
                        bet_area[lastPress].SetLightVisible(false);
                        lastPress = -1;
                    }
                    else
                    {
                        return false;
                    }
                    // This branch runs only when e.value is false, so both returns give false.
                    return (bool)e.value;
                }
            }
            else if (e.evnetType == NguiEventType.onDrag)
            {
                // Any drag blocks the bet that the following click would place.
                isDrag = true;

                // Raycasts under the finger and moves the highlight to the area found there,
                // keeping cells that both areas share lit.
                if (!ONE_TOUCH_DRAG)
                {
                    mousePos[touchid] = UICamera.currentTouch.pos;
                    SetOddsDlgPos();

                    // 確定有點中下注區
                    RaycastHit hit;
                    Ray ray = _camera.ScreenPointToRay(mousePos[touchid]);
                    if (Physics.Raycast(ray, out hit))
                    {
                        for (int i = 0; i < bet_area.Length; i++)
                        {
                            if (hit.transform.gameObject.Equals(bet_area[i].GetBtn()))
                            {
                                // The highlight moves only if one is already shown and the area
                                // changed.
                                if (i != lastPress && lastPress >= 0 && lastPress < bet_area.Length)
                                {
                                    bet_area[lastPress].SetLightVisible(false, bet_area[i].GetWhiteLight());
                                    bet_area[i].SetLightVisible(true);
                                    SetOddsDlgText(i);
                                    lastPress = i;
                                }

                                return true;
                            }
                        }
                    }
                }
                else
                {
                    //單指操作
                    for (int j = 0; j < mousePos.Count; j++)
                    {
                        // One-finger pan: all slots are cleared, so the centroid is just this
                        // finger.
                        mousePos[j] = Vector2.zero;
                    }

                    if (touchid >= mousePos.Count)
                    {
                        mousePos.Add(UICamera.currentTouch.pos);
                    }
                    else
                    {
                        mousePos[touchid] = UICamera.currentTouch.pos;
                    }

                    Vector2 calCenter = Vector2.zero;
                    count = 0;
                    calCenter = Vector2.zero;
                    for (int j = 0; j < mousePos.Count; j++)
                    {
                        if (mousePos[j] == Vector2.zero) continue;
                        calCenter += mousePos[j];
                        count++;
                    }
                    // mouseCenter still holds the position from the press or the previous drag, so
                    // the first drag pans by the distance moved since the press.
                    calCenter /= count;

                    // Zero spread means no zoom is worked out in this mode.
                    mouseRange = 0;
                    if (mouseChange == false && calCenter != Vector2.zero && mouseCenter != Vector2.zero && !float.IsNaN(calCenter.x) && !float.IsNaN(calCenter.y))
                    {
                        // 取消顯示高亮的下注框
                        if (lastPress >= 0 && lastPress < bet_area.Length)
                        {
                            bet_area[lastPress].SetLightVisible(false);
                            lastPress = -1;
                        }

                        // Same 1.1 gain and zoom-dependent limits as the two-finger pan.
                        float drag_x = (calCenter.x - mouseCenter.x) * 1.1f;
                        float drag_y = (calCenter.y - mouseCenter.y) * 1.1f;

                        float nextPos_x = background.transform.localPosition.x;
                        float nextPos_y = background.transform.localPosition.y;
                        if (Mathf.Abs(drag_x) > DRAG_THRESHOLD)
                        {
                            if (background.transform.localPosition.x + drag_x < -130 + ((nowZoomRate - 0.5f) * 2) * (-635))
                            {
                                nextPos_x = -130 + ((nowZoomRate - 0.5f) * 2) * (-635);
                            }
                            else if (background.transform.localPosition.x + drag_x > 130 + ((nowZoomRate - 0.5f) * 2) * 770)
                            {
                                nextPos_x = 130 + ((nowZoomRate - 0.5f) * 2) * 770;
                            }
                            else
                            {
                                nextPos_x = background.transform.localPosition.x + drag_x;
                            }
                        }
                        if (Mathf.Abs(drag_y) > DRAG_THRESHOLD)
                        {
                            if (background.transform.localPosition.y + drag_y < -155 - 2.5f * additionTopBG + ((nowZoomRate - 0.5f) * 2) * (-453 - 2.5f * additionTopBG))
                            {
                                nextPos_y = -155 - 2.5f * additionTopBG + ((nowZoomRate - 0.5f) * 2) * (-453 - 2.5f * additionTopBG);
                            }
                            else if (background.transform.localPosition.y + drag_y > 22 + ((nowZoomRate - 0.5f) * 2) * 253)
                            {
                                nextPos_y = 22 + ((nowZoomRate - 0.5f) * 2) * 253;
                            }
                            else
                            {
                                nextPos_y = background.transform.localPosition.y + drag_y;
                            }
                        }
                        background.transform.localPosition = new Vector3(nextPos_x, nextPos_y, background.transform.localPosition.z);
                    }
                    // Stored for the next drag event.
                    mouseCenter = calCenter;
                }
            }
        }
        return false;
    }
    #endregion

    #region base

    /// <summary>
    /// Sets the prefab path and subscribes to game-state notifications, which V_OnNguiBridge then
    /// receives.
    /// </summary>
    public cs_ngui_roulette_menu()
        : base(false)
    {
        _prefabName = "inGameRoulette/panel_roulette_menu";
        _pixelPerfect = false;
        Observer subject = GameStateObs.Instance;
        attachObesrvCb(subject);
    }
    private GameObject SMALL_CHIP_PREF;
    private GameObject Btn_Rebet, Btn_ClearAll, Btn_Spin, Btn_Teaching;
    private GameObject Hint;
    private GameObject NoMoreBets, PlaceYourBets, PleaseWait, Chips_Pole, Chips_Pole_Collect;
    private GameObject Odds_dlg, Odds_dlg_kind, Odds_dlg_kind_num, Odds_dlg_payout_num, Odds_dlg_stake_num;
    private GameObject xPool;
    /// <summary>
    /// Builds the screen from the prefab. It reads the bet level and own seat first, because the
    /// chip values, tray sprites and bet caps depend on them, then binds tray, countdown, buttons,
    /// hint, prompts, pole, odds dialog, pool, history and wheel.
    /// </summary>
    protected override void V_Create()
    {
        // 限注表顯示
        BetId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
        SeatId = cs_main.getInstance.getCsRc.getSelfSeatId();
        // Example: BetId 3 → row 2 → UNIT_BET 1000, UNIT_BET2 10000, MAX_BET 100000.
        BET_AREA.UNIT_BET = CHIPS_UNIT.CHIPS_VALUE[BetId - 1][0];
        BET_AREA.UNIT_BET2 = CHIPS_UNIT.CHIPS_VALUE[BetId - 1][2];
        BET_AREA.MAX_BET = CHIPS_UNIT.CHIPS_VALUE[BetId - 1][4];

        // 籌碼陣列選定
        for (int i = 0; i < chips.Length; i++)
        {
            chips[i] = new CHIPS_UNIT();
            // Each tray button gets the row index (BetId - 1), its position and the own seat's
            // colour.
            chips[i].init(bindGameObject("Btn_TableChips_" + i), BetId - 1, i, SeatId);
        }

        // 倒數計時器
        count_down.init(bindGameObject("My_Countdown"));

        // 底下按鈕
        Btn_Rebet = bindGameObject("Btn_Rebet");
        // Bottom buttons start locked; bets and server notifications unlock them.
        BtnEnabled(Btn_Rebet, false);
        Btn_ClearAll = bindGameObject("Btn_ClearAll");
        BtnEnabled(Btn_ClearAll, false);
        Btn_Spin = bindGameObject("Btn_Spin");
        BtnEnabled(Btn_Spin, false);
        Btn_Teaching = bindGameObject("Btn_Teaching");

        //第一次教學Hint
        Hint = bindGameObject("Hint");
        // The hint shows until the player first presses a betting area (see CloseFirstHint).
        Hint.SetActive(CheckFirstHint());

        // 字樣提示
        NoMoreBets = bindGameObject("_show_word/NoMoreBets_word");
        ShowWordVisible(NoMoreBets, HIDE);
        PlaceYourBets = bindGameObject("_show_word/PlaceYourBets_word");
        PleaseWait = bindGameObject("_show_word/PleaseWait_word");

        // Joining during payout or table setup shows the steady please-wait prompt. Otherwise
        // betting is open, so the place-your-bets prompt flashes and plays its voice.
        if (cs_main.getInstance.getCsRc.nGameServerState == ROULETTE_DEF.ROU_TABLE_PAYOUT
            || cs_main.getInstance.getCsRc.nGameServerState == ROULETTE_DEF.ROU_TABLE_INIT)
        {
            ShowWordVisible(PleaseWait, SHOW);
            ShowWordVisible(PlaceYourBets, HIDE);
        }
        else
        {
            ShowWordVisible(PleaseWait, HIDE);
            ShowWordVisible(PlaceYourBets, SHOW_HIDE);
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_SYS_PLACE_YOUR_BET));
        }

        // 贏錢籌碼桿子
        Chips_Pole = bindGameObject("_Chips_Pole");
        Chips_Pole.SetActive(false);
        Chips_Pole_Collect = bindGameObject("_Chips_Pole/collect");

        // 高亮下注框的動態賠率版
        Odds_dlg = bindGameObject("_Odds_dlg");
        Odds_dlg.SetActive(false);
        Odds_dlg_kind = bindGameObject("_Odds_dlg/Odds_dlg/kind");
        Odds_dlg_kind_num = bindGameObject("_Odds_dlg/Odds_dlg/kindNum");
        Odds_dlg_payout_num = bindGameObject("_Odds_dlg/Odds_dlg/payoutNum");
        Odds_dlg_stake_num = bindGameObject("_Odds_dlg/Odds_dlg/stakeNum");

        // 落籌碼池
        xPool = bindGameObject("xGarbage");

        // 盤面
        for (int i = 0; i < HISTORY_NUM; i++)
        {
            historyColor[i] = bindSprite("Stats/ColorBg_" + i);
            historyText[i] = bindLabel("Stats/SysNum_Pane/Num_" + i);
        }
        TotalBet = bindLabel("TotelBet/SysNum_Pane/_num");
        TotalBet.text = GMethod.conversionCashPoint(nTotalBet.ToString(), 3);
        Roulette.init(bindGameObject("Roulette"));

        // The camera is taken from the panel's grandparent, which the prefab hierarchy must
        // provide.
        _camera = _panelGameObj.transform.parent.parent.GetComponent<Camera>();

        // Fills the history tiles from the shared history list right away.
        ShowHistory();
        setOrder(DefNguiOrder.ROULETTE_MENU);
    }

    /// <summary>
    /// Visibility is applied directly to the panel object.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {

    }

    #endregion base
    #endregion ngui

    /// <summary>
    /// Binds the board clone, builds all 157 areas with their highlight cells and payout ratios,
    /// sets up chip layers, the chip template and win lights, then resets the table. Bets, touches
    /// and payouts all index bet_area, so this must run before any of them.
    /// </summary>
    public void initBackground()
    {
        background = bindGameObject("background(Clone)");

        // 金額矩陣
        GameObject[] whiteLight = null;
        int ratio = 1;
        // Highlight cell "_1" is 0, "_2" is 00 and "_k" for k in 3..38 is number k - 2. Each
        // branch picks the cells an area covers. Ratios are 35, 17, 11, 8, 5, 6, 2 and 1 for areas
        // that cover 1, 2, 3, 4, 6, 5, 12 and 18 numbers.
        for (int i = 1; i <= bet_area.Length; i++)
        {
            if (i >= 1 && i <= 1)
            {
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + i) };
                ratio = 35;
            }
            else if (i >= 2 && i <= 2)
            {
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + i) };
                ratio = 35;
            }
            else if (i >= 3 && i <= 38)
            {
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + i) };
                ratio = 35;
            }
            else if (i >= 39 && i <= 39)
            {
                // Area 39 covers the 0 and 00 cells.
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + 1), bindGameObject("background(Clone)/WhiteLight/_" + 2) };
                ratio = 17;
            }
            else if (i >= 40 && i <= 72)
            {
                // Example: area 40 lights cells 3 and 6, numbers 1 and 4, matching the "1, 4" that
                // SetOddsDlgText shows.
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + (i - 40 + 3)), bindGameObject("background(Clone)/WhiteLight/_" + (i - 40 + 6)) };
                ratio = 17;
            }
            else if (i >= 73 && i <= 96)
            {
                if (i % 2 != 0)
                {
                    // Odd ids pair the first two numbers of a row, even ids the last two. Example:
                    // 73 → cells 3 and 4 (numbers 1, 2); 74 → cells 4 and 5 (numbers 2, 3).
                    whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + (((i - 73) / 2) * 3 + 3)), bindGameObject("background(Clone)/WhiteLight/_" + (((i - 73) / 2) * 3 + 4)) };
                }
                else
                {
                    whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + (((i - 1 - 73) / 2) * 3 + 4)), bindGameObject("background(Clone)/WhiteLight/_" + (((i - 1 - 73) / 2) * 3 + 5)) };
                }
                ratio = 17;
            }
            else if (i == 97)
            {
                // Areas 97..99 are the three-number groups that include 0 or 00.
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + 1), bindGameObject("background(Clone)/WhiteLight/_" + 3), bindGameObject("background(Clone)/WhiteLight/_" + 4) };
                ratio = 11;
            }
            else if (i > 97 && i < 99)
            {
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + 1), bindGameObject("background(Clone)/WhiteLight/_" + 2), bindGameObject("background(Clone)/WhiteLight/_" + 4) };
                ratio = 11;
            }
            else if (i == 99)
            {
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + 2), bindGameObject("background(Clone)/WhiteLight/_" + 4), bindGameObject("background(Clone)/WhiteLight/_" + 5) };
                ratio = 11;
            }
            else if (i >= 100 && i <= 111)
            {
                // Example: area 100 → cells 3, 4, 5, numbers 1 to 3.
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + ((i - 100) * 3 + 3)), bindGameObject("background(Clone)/WhiteLight/_" + ((i - 100) * 3 + 4)), bindGameObject("background(Clone)/WhiteLight/_" + ((i - 100) * 3 + 5)) };
                ratio = 11;
            }
            else if (i >= 112 && i <= 133)
            {
                if (i % 2 == 0)
                {
                    // Four-number blocks. Example: 112 → cells 3, 4, 6, 7 (numbers 1, 2, 4, 5);
                    // 113 → cells 4, 5, 7, 8 (numbers 2, 3, 5, 6).
                    whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + (((i - 112) / 2) * 3 + 3)), bindGameObject("background(Clone)/WhiteLight/_" + (((i - 112) / 2) * 3 + 4)), bindGameObject("background(Clone)/WhiteLight/_" + (((i - 112) / 2) * 3 + 6)), bindGameObject("background(Clone)/WhiteLight/_" + (((i - 112) / 2) * 3 + 7)) };
                }
                else
                {
                    whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + (((i - 1 - 112) / 2) * 3 + 4)), bindGameObject("background(Clone)/WhiteLight/_" + (((i - 1 - 112) / 2) * 3 + 5)), bindGameObject("background(Clone)/WhiteLight/_" + (((i - 1 - 112) / 2) * 3 + 7)), bindGameObject("background(Clone)/WhiteLight/_" + (((i - 1 - 112) / 2) * 3 + 8)) };
                }
                ratio = 8;
            }
            else if (i >= 134 && i <= 144)
            {
                // Six numbers spanning two rows. Example: 134 → cells 3 to 8, numbers 1 to 6.
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + ((i - 134) * 3 + 3)), bindGameObject("background(Clone)/WhiteLight/_" + ((i - 134) * 3 + 4)), bindGameObject("background(Clone)/WhiteLight/_" + ((i - 134) * 3 + 5)), bindGameObject("background(Clone)/WhiteLight/_" + ((i - 134) * 3 + 6)), bindGameObject("background(Clone)/WhiteLight/_" + ((i - 134) * 3 + 7)), bindGameObject("background(Clone)/WhiteLight/_" + ((i - 134) * 3 + 8)) };
                ratio = 5;
            }
            else if (i >= 145 && i <= 145)
            {
                whiteLight = new[] { bindGameObject("background(Clone)/WhiteLight/_" + 1), bindGameObject("background(Clone)/WhiteLight/_" + 2), bindGameObject("background(Clone)/WhiteLight/_" + 3), bindGameObject("background(Clone)/WhiteLight/_" + 4), bindGameObject("background(Clone)/WhiteLight/_" + 5) };
                ratio = 6;
            }
            else if (i >= 146 && i <= 148)
            {
                // Twelve cells three apart (one per row) plus the area's own cell, so 146 covers
                // numbers 1, 4, …, 34.
                whiteLight = new GameObject[3 * 4 + 1];
                for (int j = 0; j < whiteLight.Length - 1; j++)
                {
                    whiteLight[j] = bindGameObject("background(Clone)/WhiteLight/_" + (i - 146 + j * 3 + 3));
                }
                whiteLight[whiteLight.Length - 1] = bindGameObject("background(Clone)/WhiteLight/_" + i);

                ratio = 2;
            }
            else if (i >= 149 && i <= 151)
            {
                whiteLight = new GameObject[3 * 4 + 1];
                for (int j = 0; j < whiteLight.Length - 1; j++)
                {
                    // Twelve consecutive cells plus the area's own cell. Example: 150 → cells 15
                    // to 26, numbers 13 to 24.
                    whiteLight[j] = bindGameObject("background(Clone)/WhiteLight/_" + ((i - 149) * 12 + j + 3));
                }
                whiteLight[whiteLight.Length - 1] = bindGameObject("background(Clone)/WhiteLight/_" + i);

                ratio = 2;
            }
            else if (i >= 152 && i <= 152)
            {
                whiteLight = new GameObject[3 * 6 + 1];
                for (int j = 0; j < whiteLight.Length - 1; j++)
                {
                    // Every second cell from 3, the odd numbers 1 to 35, plus the area's own cell.
                    whiteLight[j] = bindGameObject("background(Clone)/WhiteLight/_" + (i - 152 + j * 2 + 3));
                }
                whiteLight[whiteLight.Length - 1] = bindGameObject("background(Clone)/WhiteLight/_" + i);

                ratio = 1;
            }
            else if (i >= 153 && i <= 153)
            {
                whiteLight = new GameObject[3 * 6 + 1];
                for (int j = 0; j < whiteLight.Length - 1; j++)
                {
                    // Every second cell from 4, the even numbers 2 to 36, plus the area's own
                    // cell.
                    whiteLight[j] = bindGameObject("background(Clone)/WhiteLight/_" + (i - 153 + j * 2 + 4));
                }
                whiteLight[whiteLight.Length - 1] = bindGameObject("background(Clone)/WhiteLight/_" + i);

                ratio = 1;
            }
            else if (i >= 154 && i <= 154)
            {
                whiteLight = new GameObject[3 * 6 + 1];
                // Listed numbers shifted by 2 to their cell index, plus the area's own cell.
                int[] addnum = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
                for (int j = 0; j < whiteLight.Length - 1; j++)
                {
                    whiteLight[j] = bindGameObject("background(Clone)/WhiteLight/_" + (addnum[j] + 2));
                }
                whiteLight[whiteLight.Length - 1] = bindGameObject("background(Clone)/WhiteLight/_" + i);

                ratio = 1;
            }
            else if (i >= 155 && i <= 155)
            {
                whiteLight = new GameObject[3 * 6 + 1];
                // The complementary list of numbers for area 155, shifted to cells the same way.
                int[] addnum = { 2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31, 33, 35 };
                for (int j = 0; j < whiteLight.Length - 1; j++)
                {
                    whiteLight[j] = bindGameObject("background(Clone)/WhiteLight/_" + (addnum[j] + 2));
                }
                whiteLight[whiteLight.Length - 1] = bindGameObject("background(Clone)/WhiteLight/_" + i);

                ratio = 1;
            }
            else if (i >= 156 && i <= 156)
            {
                whiteLight = new GameObject[3 * 6 + 1];
                for (int j = 0; j < whiteLight.Length - 1; j++)
                {
                    // Cells 3 to 20, numbers 1 to 18.
                    whiteLight[j] = bindGameObject("background(Clone)/WhiteLight/_" + (j + 3));
                }
                whiteLight[whiteLight.Length - 1] = bindGameObject("background(Clone)/WhiteLight/_" + i);

                ratio = 1;
            }
            else if (i >= 157 && i <= 157)
            {
                whiteLight = new GameObject[3 * 6 + 1];
                for (int j = 0; j < whiteLight.Length - 1; j++)
                {
                    // Cells 21 to 38, numbers 19 to 36.
                    whiteLight[j] = bindGameObject("background(Clone)/WhiteLight/_" + (18 + j + 3));
                }
                whiteLight[whiteLight.Length - 1] = bindGameObject("background(Clone)/WhiteLight/_" + i);

                ratio = 1;
            }
            // The button object "_i" carries the id that click handlers match against.
            bet_area[i - 1] = new BET_AREA();
            bet_area[i - 1].init(_panelGameObj, whiteLight, bindGameObject("background(Clone)/Btn/_" + i), ratio);
        }
        // The full-board catch-all forwards its events to this panel too, which lets drags start
        // anywhere.
        GameObject wt = bindGameObject("background(Clone)/wholeTouch");
        wt.GetComponent<FenmeRel_ForwardEvents>().panelGameobj = _panelGameObj;
        for (int i = 0; i < smallChipsLayer.Length; i++)
        {
            smallChipsLayer[i] = bindGameObject("background(Clone)/smallChipsLayer" + i);
        }
        // Must precede any Sort, which reparents chips into these layers.
        BET_AREA.SetChipParent(smallChipsLayer, SeatId);

        // Inactive template for flying chips. Its disabled PingPong alpha tween (0.25 s, 1 to 0)
        // travels with every copy, and Sort sets its delay and enables it on the top-chip marker.
        SMALL_CHIP_PREF = bindGameObject("background(Clone)/smallChipUnit");
        SMALL_CHIP_PREF.AddComponent<TweenAlpha>();
        SMALL_CHIP_PREF.GetComponent<TweenAlpha>().enabled = false;
        SMALL_CHIP_PREF.SetActive(false);
        SMALL_CHIP_PREF.GetComponent<TweenAlpha>().style = UITweener.Style.PingPong;
        SMALL_CHIP_PREF.GetComponent<TweenAlpha>().duration = 0.250f;
        SMALL_CHIP_PREF.GetComponent<TweenAlpha>().from = 1;
        SMALL_CHIP_PREF.GetComponent<TweenAlpha>().to = 0;

        // 開獎後贏錢全亮的金額矩陣
        winAreaLight = new WIN_AREA_LIGHT[38];
        {
            // Builds the light set for each number cell 1..38: 0 and 00 light only their own cell,
            // and numbers 1..36 also light the outside areas that contain them.
            List<GameObject> winLight;
            for (int i = 1; i <= winAreaLight.Length; i++)
            {
                winLight = new List<GameObject>();
                winLight.Add(bindGameObject("background(Clone)/WhiteLight/_" + i));
                if (i >= 3 && i <= 38)
                {
                    // Column area 146 + i % 3. Example: cell 3 (number 1) → 146, the same column
                    // whose cells 3, 6, … area 146 lights.
                    winLight.Add(bindGameObject("background(Clone)/WhiteLight/_" + (i % 3 + 146)));
                    // Dozen area by block of 12 cells: cells 3..14 → 149, 15..26 → 150, 27..38 →
                    // 151.
                    winLight.Add(bindGameObject("background(Clone)/WhiteLight/_" + (Mathf.FloorToInt((i - 3) / 12) + 149)));
                    // Odd cells hold odd numbers (cell = number + 2), so they go to 152 and even
                    // cells to 153.
                    winLight.Add(bindGameObject("background(Clone)/WhiteLight/_" + (i % 2 != 0 ? 152 : 153)));
                    // Cells 3..20 → 156 (numbers 1..18); cells 21..38 → 157.
                    winLight.Add(bindGameObject("background(Clone)/WhiteLight/_" + (Mathf.FloorToInt((i - 3) / 18) + 156)));
                    bool red = false;
                    // Cells whose number is in RT_RED_ARRAY get area 154; the rest get 155.
                    for (int j = 0; j < DefRouletteArea.RT_RED_ARRAY.Count; j++)
                    {
                        if (i - 2 == DefRouletteArea.RT_RED_ARRAY[j])
                        {
                            red = true;
                            break;
                        }
                    }
                    if (red)
                        winLight.Add(bindGameObject("background(Clone)/WhiteLight/_" + 154));
                    else
                        winLight.Add(bindGameObject("background(Clone)/WhiteLight/_" + 155));
                }
                // Stored at i - 1, so index 0 is 0, index 1 is 00 and index n + 1 is number n.
                winAreaLight[i - 1] = new WIN_AREA_LIGHT();
                winAreaLight[i - 1].init(winLight);
            }
        }

        // 重置
        cs_main.getInstance.getCsRc.InitTable();
    }

    /// <summary>
    /// Puts the odds dialog in the screen half away from the finger: a touch on the left places it
    /// at x 230 and one on the right at x -430; a touch in the lower half places it at y 158 and
    /// one in the upper half at y -227.
    /// </summary>
    public void SetOddsDlgPos()
    {
        int n = -100;
        if (UICamera.currentTouch.pos.x < Screen.width / 2)
        {
            n = 230;
        }
        else
        {
            n = -430;
        }
        if (UICamera.currentTouch.pos.y < Screen.height / 2)
        {
            Odds_dlg.transform.localPosition = new Vector3(n, 158, Odds_dlg.transform.localPosition.z);
        }
        else
        {
            Odds_dlg.transform.localPosition = new Vector3(n, -227, Odds_dlg.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Fills the odds dialog for a 0-based area index. The kind label and numbers mirror the
    /// groupings in initBackground; the payout text formats the area's ratio and the stake shows
    /// the own seat's money there.
    /// </summary>
    public void SetOddsDlgText(int index)
    {
        // Converts to the 1-based id the branches test.
        index++;
        if (index >= 1 && index <= 1)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("980");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = "0";
        }
        else if (index >= 2 && index <= 2)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("980");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = "00";
        }
        else if (index >= 3 && index <= 38)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("980");
            // Example: id 5 → number 3.
            Odds_dlg_kind_num.GetComponent<UILabel>().text = (index - 2).ToString();
        }
        else if (index >= 39 && index <= 39)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("981");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = "0, 00";
        }
        else if (index >= 40 && index <= 72)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("981");
            // Example: id 40 → "1, 4"; id 72 → "33, 36".
            Odds_dlg_kind_num.GetComponent<UILabel>().text = (index - 39).ToString() + ", " + (index - 36).ToString();
        }
        else if (index >= 73 && index <= 96)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("981");
            if (index % 2 != 0)
            {
                // Example: id 75 → (3 / 2) * 3 + 1 = 4 → "4, 5"; id 76 → (3 / 2) * 3 + 2 = 5 → "5,
                // 6".
                Odds_dlg_kind_num.GetComponent<UILabel>().text = ((index - 72) / 2 * 3 + 1) + ", " + ((index - 72) / 2 * 3 + 2);
            }
            else
            {
                Odds_dlg_kind_num.GetComponent<UILabel>().text = ((index - 73) / 2 * 3 + 2) + ", " + ((index - 73) / 2 * 3 + 3);
            }
        }
        else if (index == 97)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("982");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = "0, 1, 2";
        }
        else if (index > 97 && index < 99)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("982");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = "0, 00, 2";
        }
        else if (index == 99)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("982");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = "00, 2, 3";
        }
        else if (index >= 100 && index <= 111)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("982");
            // Example: id 101 → "4, 5, 6".
            Odds_dlg_kind_num.GetComponent<UILabel>().text = ((index - 100) * 3 + 1) + ", " + ((index - 100) * 3 + 2) + ", " + ((index - 100) * 3 + 3);
        }
        else if (index >= 112 && index <= 133)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("983");
            if (index % 2 == 0)
            {
                // Example: id 112 → "1, 2, 4, 5"; id 113 → "2, 3, 5, 6".
                Odds_dlg_kind_num.GetComponent<UILabel>().text = ((index - 112) / 2 * 3 + 1) + ", " + ((index - 112) / 2 * 3 + 2) + ", " + ((index - 112) / 2 * 3 + 4) + ", " + ((index - 112) / 2 * 3 + 5);
            }
            else
            {
                Odds_dlg_kind_num.GetComponent<UILabel>().text = ((index - 113) / 2 * 3 + 2) + ", " + ((index - 113) / 2 * 3 + 3) + ", " + ((index - 113) / 2 * 3 + 5) + ", " + ((index - 113) / 2 * 3 + 6);
            }
        }
        else if (index >= 134 && index <= 144)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("984");
            // Example: id 134 → "1 ~ 6"; id 144 → "31 ~ 36".
            Odds_dlg_kind_num.GetComponent<UILabel>().text = ((index - 134) * 3 + 1) + " ~ " + ((index - 134) * 3 + 6);
        }
        else if (index >= 145 && index <= 145)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("985");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = "0, 00, 1, 2, 3";
        }
        else if (index >= 146 && index <= 148)
        {
            // Localization keys run consecutively for the three areas in this range; the next
            // branch does the same.
            string s = (index - 146 + 986).ToString();
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString(s);
            Odds_dlg_kind_num.GetComponent<UILabel>().text = string.Empty;
        }
        else if (index >= 149 && index <= 151)
        {
            string s = (index - 149 + 989).ToString();
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString(s);
            Odds_dlg_kind_num.GetComponent<UILabel>().text = string.Empty;
        }
        else if (index >= 152 && index <= 152)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("992");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = string.Empty;
        }
        else if (index >= 153 && index <= 153)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("993");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = string.Empty;
        }
        else if (index >= 154 && index <= 154)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("994");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = string.Empty;
        }
        else if (index >= 155 && index <= 155)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("995");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = string.Empty;
        }
        else if (index >= 156 && index <= 156)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("996");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = "(1 ~ 18)";
        }
        else if (index >= 157 && index <= 157)
        {
            Odds_dlg_kind.GetComponent<UILabel>().text = GMethod.getLocalizeString("997");
            Odds_dlg_kind_num.GetComponent<UILabel>().text = "(19 ~ 36)";
        }
        // The payout label fills the ratio into a localized format string.
        Odds_dlg_payout_num.GetComponent<UILabel>().text = string.Format(Localization.Get("979"), bet_area[index - 1].GetWinRatio().ToString());
        Odds_dlg_stake_num.GetComponent<UILabel>().text = bet_area[index - 1].GetMoney(SeatId).ToString();
    }

    /// <summary>
    /// Places one bet immediately. It spawns one flying sprite per small and large chip, starting
    /// from the tray chip or the other seat's position, adds them to the area with the cap applied,
    /// and tweens them in. The last tween's completion runs Sort.
    /// </summary>
    public void Bet(int nPlace, int nAreaID, uint dwValue, bool bUpdateState)
    {
        // Nothing is drawn for a zero amount.
        if (dwValue <= 0)
        {
            return;
        }

        int chipnum = 0;
        // Picks the first tray chip whose value reaches the amount as the flight start. Example:
        // level row 0 and amount 50 → chip 1. An amount above every value leaves chip 0.
        for (int i = 0; i < CHIPS_UNIT.CHIPS_VALUE[BetId - 1].Length; i++)
        {
            if (dwValue <= (int)CHIPS_UNIT.CHIPS_VALUE[BetId - 1][i])
            {
                chipnum = i;
                break;
            }
        }
        // Example: UNIT_BET 10, UNIT_BET2 100, amount 370 → 7 small plus 3 large flying sprites.
        int num2 = (int)(dwValue % BET_AREA.UNIT_BET2 / BET_AREA.UNIT_BET);
        int num = Mathf.FloorToInt(dwValue / BET_AREA.UNIT_BET2);
        Vector3 start3;
        // Any own bet locks Rebet and unlocks Spin and Clear.
        if (nPlace == SeatId)
        {
            start3 = chips[chipnum].GetBtn().transform.position;
            BtnEnabled(Btn_Rebet, false);
            BtnEnabled(Btn_Spin, true);
            BtnEnabled(Btn_ClearAll, true);
        }
        else
        {
            // Other seats map onto five side positions, skipping the own seat. Example with SeatId
            // 2: seats 0, 1, 3, 4, 5 → positions 0, 1, 2, 3, 4.
            start3 = OTHER_SEAT_V3[nPlace + (nPlace < SeatId ? 0 : -1)];
        }
        GameObject[] chipObj = new GameObject[num + num2];
        // Pooled chips are reused first; otherwise the inactive template is copied and activated
        // below.
        for (int i = 0; i < num + num2; i++)
        {
            if (xPool.transform.childCount > 0)
            {
                chipObj[i] = xPool.transform.GetChild(0).gameObject;
            }
            else
            {
                chipObj[i] = UnityEngine.Object.Instantiate(SMALL_CHIP_PREF);
            }

            // The own chips start at the tray button's world position; other chips start at a
            // local position inside their seat's layer (same layer mapping as Sort).
            if (nPlace == SeatId)
            {
                chipObj[i].transform.parent = smallChipsLayer[0].transform;
                chipObj[i].transform.position = start3;
            }
            else
            {
                chipObj[i].transform.parent = smallChipsLayer[nPlace + (nPlace < SeatId ? 1 : 0)].transform;
                chipObj[i].transform.localPosition = start3;
            }
            chipObj[i].SetActive(true);
            chipObj[i].transform.name = "TableChips_Bet_" + nPlace;

            // Small chips come first, matching the order Sort lays out.
            if (i < num2)
            {
                chipObj[i].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_UNIT.CHIPS_COLOR[nPlace] + "1";
            }
            else
            {
                chipObj[i].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_UNIT.CHIPS_COLOR[nPlace] + "2";
            }
            chipObj[i].GetComponent<UISprite>().MakePixelPerfect();
            // Depth by spawn order during the flight; Sort rewrites it when the chips land.
            chipObj[i].GetComponent<UISprite>().depth = i + 1;
        }

        // Returns the amount actually taken after the cap, so the own total does not overshoot
        // MAX_BET.
        uint nChip = bet_area[nAreaID - 1].AddChip(chipObj, nPlace, dwValue);
        if (nPlace == SeatId)
        {
            nTotalBet += nChip;
            TotalBet.text = GMethod.conversionCashPoint(nTotalBet.ToString(), 3);
        }

        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_CHIP_PLACE_BET));
        // Chips fly 0.25 s each, staggered 0.02 s apart, to just in front of the area button. Only
        // the last one calls Sort, so the stack is redrawn once.
        for (int i = 0; i < num + num2; i++)
        {
            if (i == num + num2 - 1)
            {
                if (bUpdateState)
                {
                    Holoville.HOTween.HOTween.To(chipObj[i].transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", bet_area[nAreaID - 1].GetBtn().transform.localPosition - new Vector3(0, 0, 1)).Delay(i * 0.02f).OnComplete(bet_area[nAreaID - 1].Sort));
                }
            }
            else
            {
                if (bUpdateState)
                {
                    Holoville.HOTween.HOTween.To(chipObj[i].transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", bet_area[nAreaID - 1].GetBtn().transform.localPosition - new Vector3(0, 0, 1)).Delay(i * 0.02f));
                }
                else
                {
                    chipObj[i].transform.localPosition = bet_area[nAreaID - 1].GetBtn().transform.localPosition - new Vector3(0, 0, 1);
                }
            }
        }

        // Grows the board's downward pan range when a top-row area is more than 9 chips high.
        // chipCount here comes from the previous Sort, because this bet's Sort waits for the
        // tween. Example: chipCount 14 → 5.
        for (int i = 0; i < TOP_AREA_LIST.Length; i++)
        {
            if (nAreaID == TOP_AREA_LIST[i] && bet_area[nAreaID - 1].chipCount - 0 - 9 > additionTopBG)
            {
                additionTopBG = bet_area[nAreaID - 1].chipCount - 0 - 9;
            }
        }
    }

    /// <summary>
    /// Runs a queued bet when its timer tween fires. It has the same flow as Bet, but it first
    /// drops bets whose seat was unbet after queueing, and it snaps chips into place and sorts at
    /// once when not animating.
    /// </summary>
    public void DelayBet(Holoville.HOTween.TweenEvent data)
    {
        int nPlace = (int)((object[])data.parms)[0];
        // A changed unbet counter means this bet was withdrawn while it waited; the queue count is
        // still released.
        if (tweenBetNowIndex[nPlace] != tweenBetIndex[nPlace])
        {
            betQueue--;
            return;
        }

        int nAreaID = (int)((object[])data.parms)[1];
        uint dwValue = (uint)((object[])data.parms)[2];
        bool bUpdateState = (bool)((object[])data.parms)[3];

        if (dwValue <= 0)
        {
            return;
        }

        int chipnum = 0;
        for (int i = 0; i < CHIPS_UNIT.CHIPS_VALUE[BetId - 1].Length; i++)
        {
            if (dwValue <= (int)CHIPS_UNIT.CHIPS_VALUE[BetId - 1][i])
            {
                chipnum = i;
                break;
            }
        }
        int num2 = (int)(dwValue % BET_AREA.UNIT_BET2 / BET_AREA.UNIT_BET);
        int num = Mathf.FloorToInt(dwValue / BET_AREA.UNIT_BET2);
        Vector3 start3;
        if (nPlace == SeatId)
        {
            start3 = chips[chipnum].GetBtn().transform.position;
            BtnEnabled(Btn_Rebet, false);
            BtnEnabled(Btn_Spin, true);
            BtnEnabled(Btn_ClearAll, true);
        }
        else
        {
            start3 = OTHER_SEAT_V3[nPlace + (nPlace < SeatId ? 0 : -1)];
        }
        GameObject[] chipObj = new GameObject[num + num2];
        for (int i = 0; i < num + num2; i++)
        {
            if (xPool.transform.childCount > 0)
            {
                chipObj[i] = xPool.transform.GetChild(0).gameObject;
            }
            else
            {
                chipObj[i] = UnityEngine.Object.Instantiate(SMALL_CHIP_PREF);
            }

            if (nPlace == SeatId)
            {
                chipObj[i].transform.parent = smallChipsLayer[0].transform;
                chipObj[i].transform.position = start3;
            }
            else
            {
                chipObj[i].transform.parent = smallChipsLayer[nPlace + (nPlace < SeatId ? 1 : 0)].transform;
                chipObj[i].transform.localPosition = start3;
            }
            chipObj[i].SetActive(true);
            // The name differs from Bet's chips only as a label; Sort and the pool rename them
            // later.
            chipObj[i].transform.name = "TableChips_DelayBet_" + nPlace;

            if (i < num2)
            {
                chipObj[i].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_UNIT.CHIPS_COLOR[nPlace] + "1";
            }
            else
            {
                chipObj[i].GetComponent<UISprite>().spriteName = "TableChips_" + CHIPS_UNIT.CHIPS_COLOR[nPlace] + "2";
            }
            chipObj[i].GetComponent<UISprite>().MakePixelPerfect();
            chipObj[i].GetComponent<UISprite>().depth = i + 1;
        }

        uint nChip = bet_area[nAreaID - 1].AddChip(chipObj, nPlace, dwValue);
        if (nPlace == SeatId)
        {
            nTotalBet += nChip;
            TotalBet.text = GMethod.conversionCashPoint(nTotalBet.ToString(), 3);
        }

        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_CHIP_PLACE_BET));
        for (int i = 0; i < num + num2; i++)
        {
            if (i == num + num2 - 1)
            {
                if (bUpdateState)
                {
                    Holoville.HOTween.HOTween.To(chipObj[i].transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", bet_area[nAreaID - 1].GetBtn().transform.localPosition - new Vector3(0, 0, 1)).Delay(i * 0.02f).OnComplete(bet_area[nAreaID - 1].Sort));
                }
                else
                {
                    // Without animation the last chip snaps, Sort runs at once and this bet leaves
                    // the queue; the count never drops below zero.
                    chipObj[i].transform.localPosition = bet_area[nAreaID - 1].GetBtn().transform.localPosition - new Vector3(0, 0, 1);
                    bet_area[nAreaID - 1].Sort();
                    betQueue--;
                    if (betQueue < 0) betQueue = 0;
                }
            }
            else
            {
                if (bUpdateState)
                {
                    Holoville.HOTween.HOTween.To(chipObj[i].transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", bet_area[nAreaID - 1].GetBtn().transform.localPosition - new Vector3(0, 0, 1)).Delay(i * 0.02f));
                }
                else
                {
                    chipObj[i].transform.localPosition = bet_area[nAreaID - 1].GetBtn().transform.localPosition - new Vector3(0, 0, 1);
                }
            }
        }

        // Same top-row pan-range growth as in Bet, here after Sort has already run when not
        // animating.
        for (int i = 0; i < TOP_AREA_LIST.Length; i++)
        {
            if (nAreaID == TOP_AREA_LIST[i] && bet_area[nAreaID - 1].chipCount - 0 - 9 > additionTopBG)
            {
                additionTopBG = bet_area[nAreaID - 1].chipCount - 0 - 9;
            }
        }
    }


    /// <summary>
    /// Called when the spin ends. It aligns and shows the pocket highlight, then slides the wheel
    /// off to x -1280 after 3 s.
    /// </summary>
    public void RouletteLight()
    {
        int delay = 3;

        Roulette.SetLightAngle();
        Roulette.NumLightAnchor.SetActive(true);
        Holoville.HOTween.HOTween.To(Roulette.obj.transform, PRE_SPIN_TIME, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-1280, 0, Roulette.obj.transform.localPosition.z)).Delay(delay));
    }

    // 中獎區域背景全亮
    public void ShowResult()
    {
        // Lights the winning number's cells (index 0 for 0, 1 for 00, n + 1 otherwise), records
        // the result in the shared history, clears the own total, resets the board view, and
        // starts the collection sequence 1 s later.
        if (nResult == 0)
        {
            winAreaLight[0].SetLight(true);
        }
        else if (nResult == 37)
        {
            winAreaLight[1].SetLight(true);
        }
        else
        {
            winAreaLight[nResult + 1].SetLight(true);
        }

        // Drops the oldest entry and appends the new one, so the tiles shift by one.
        cs_main.getInstance.getCsRc.History.RemoveAt(0);
        cs_main.getInstance.getCsRc.History.Add(nResult);
        nTotalBet = 0;
        TotalBet.text = GMethod.conversionCashPoint(nTotalBet.ToString(), 3);

        TextLayerVisible(true);

        ShowHistory();

        // The board returns to scale 0.5 at the origin, where the pole and seat coordinates below
        // are laid out.
        background.transform.localPosition = new Vector3(0, 0, 311);
        background.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        xPool.transform.localScale = background.transform.localScale;

        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_CHIP_PAYOUT));

        // A one-second timer tween, then RouletteDone.
        Holoville.HOTween.HOTween.To(this, 0f, new Holoville.HOTween.TweenParms().Prop("tweenInt", 0).Delay(1f).OnComplete(RouletteDone));
    }

    // 輪盤轉動完成
    public void RouletteDone()
    {
        // Announces the number, resets the wheel, and sweeps every area that is not in
        // WIN_LIST[nResult] toward the pile.
        SayNumber();
        Roulette.Done();
        cs_net_sender_roulette.getInstance.SendAction(ROULETTE_DEF.ACTION_PLAY_WIN_EFFECT, 0, 0);

        // Top-row stacks are about to be collected, so the extra pan range is dropped.
        additionTopBG = 0;
        bool isMiddle = false;
        bool noOne = true;
        for (int i = 0; i < bet_area.Length; i++)
        {
            bool isWin = false;
            // An area wins when its 0-based index is in the result's WIN_LIST row.
            for (int j = 0; j < WIN_LIST[nResult].Length; j++)
            {
                if (i == WIN_LIST[nResult][j])
                {
                    isWin = true;
                    break;
                }
            }
            if (isWin == false)
            {
                // Each losing area's chips become one pile that can move as one.
                GameObject merge = bet_area[i].GetMerge();
                if (merge == null) continue;
                Vector3 mv3;
                if (isMiddle)
                {
                    mv3 = new Vector3(560, 350, merge.transform.localPosition.z);
                }
                else
                {
                    float setAngle = UnityEngine.Random.value * Mathf.PI * 2;
                    // Pile target is a random point on a circle of radius 105 around (655, 465).
                    mv3 = new Vector3(655 + 105 * Mathf.Cos(setAngle), 465 + 105 * Mathf.Sin(setAngle), merge.transform.localPosition.z);
                }
                Holoville.HOTween.HOTween.To(merge.transform, 0.6f, new Holoville.HOTween.TweenParms().Prop("localPosition", mv3));
                noOne = false;
            }
        }

        // If any pile moved, the pole sweeps them using pose 6; otherwise the payout starts at
        // seat 0.
        if (noOne == false)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_CHIP_PLACE_BET));
            Chips_Pole.SetActive(true);
            Chips_Pole.transform.Find("Sprite (Chips_Pole)").GetComponent<UISprite>().alpha = 1;                    // 桿子閃一下
            // Pose arrays are indexed by display slot, with the last entry used for sweeping
            // losers.
            Chips_Pole.transform.localEulerAngles = poleAngle[poleAngle.Length - 1];
            Chips_Pole.transform.localPosition = poleStart[poleAngle.Length - 1];
            Holoville.HOTween.HOTween.To(Chips_Pole.transform, 0.47f, new Holoville.HOTween.TweenParms().Prop("localPosition", poleEnd[poleAngle.Length - 1]).Delay(0.15f).OnComplete(PolePull));
        }
        else
        {
            chipPlayerIndex = 0;
            ChipToPlayer();
        }
    }

    /// <summary>
    /// The pole has reached the piles. They are handed to the pole's collect node so they ride back
    /// with it, then the pole retracts and dropChips runs.
    /// </summary>
    public void PolePull()
    {
        for (int i = 0; i < bet_area.Length; i++)
        {
            bool isWin = false;
            for (int j = 0; j < WIN_LIST[nResult].Length; j++)
            {
                if (i == WIN_LIST[nResult][j])
                {
                    isWin = true;
                    break;
                }
            }
            if (isWin == false)
            {
                GameObject merge = bet_area[i].GetMerge();
                if (merge == null) continue;

                // Reparenting keeps world position, so piles start their ride from where they lie.
                merge.transform.parent = Chips_Pole_Collect.transform;
            }
        }
        Holoville.HOTween.HOTween.To(Chips_Pole.transform, 0.6f, new Holoville.HOTween.TweenParms().Prop("localPosition", poleStart[poleAngle.Length - 1]).Delay(0.15f).OnComplete(dropChips));
    }

    /// <summary>
    /// Clears all seats' stakes from losing areas, which pools their chip objects, then starts the
    /// per-seat payout at seat 0.
    /// </summary>
    public void dropChips()
    {
        for (int i = 0; i < bet_area.Length; i++)
        {
            bool isWin = false;
            for (int j = 0; j < WIN_LIST[nResult].Length; j++)
            {
                if (i == WIN_LIST[nResult][j])
                {
                    isWin = true;
                    break;
                }
            }
            if (isWin == false)
            {
                bet_area[i].RemoveChip();
            }
        }

        chipPlayerIndex = 0;
        ChipToPlayer();
    }

    // 贏得籌碼桿子
    private int chipPlayerIndex = 0;
    /// <summary>
    /// Display slot of that seat: 0 for the own seat, otherwise the same shift as the chip layers.
    /// It indexes smallChipsLayer and the pole poses.
    /// </summary>
    private int chipPlayerSeat;
    /// <summary>
    /// Pole rotation, start and end points per display slot 0..5, plus entry 6 for the loser sweep.
    /// </summary>
    private Vector3[] poleAngle = { new Vector3(0, 0, -175.08f), new Vector3(0, 0, -2.03f), new Vector3(0, 0, -34.1f),
                                     new Vector3(0, 0, -74.52f), new Vector3(0, 0, -99f), new Vector3(0, 0, -112.7f),
                                     Vector3.zero };
    private Vector3[] poleStart = { new Vector3(-393, -481, -1), new Vector3(676, 158, -1), new Vector3(678, 113, -1),
                                     new Vector3(696, -148, -1), new Vector3(677, -400, -1), new Vector3(538, -457, -1),
                                     new Vector3(532, 496, -1) };
    private Vector3[] poleEnd = { new Vector3(-9, 74, -1), new Vector3(298, 15, -1), new Vector3(280, 34, -1),
                                   new Vector3(296, 61, -1), new Vector3(291, 92, -1), new Vector3(279, 120, -1),
                                   new Vector3(258, 154, -1) };

    /// <summary>
    /// One step of the payout loop. It empties the pole into the pool, shows the own income popup
    /// when the loop has just passed the own seat, skips empty or non-winning seats, builds
    /// winnings beside each winning area, scatters the seat's layer chips toward the pole, and
    /// sends the pole in.
    /// </summary>
    public void ChipToPlayer()
    {
        // Walks backward because reparenting removes children from this list.
        for (int i = Chips_Pole_Collect.transform.childCount - 1; i >= 0; i--)
        {
            Chips_Pole_Collect.transform.GetChild(i).transform.name = "TableChips_xPool";
            Chips_Pole_Collect.transform.GetChild(i).parent = xPool.transform;
        }

        // 贏錢加分特效動華
        if (chipPlayerIndex == SeatId + 1)
        {
            // The own seat's turn has just passed, so the popup appears once, before the loop goes
            // on to later seats.
            cs_net_sender_roulette.getInstance.SendAction(ROULETTE_DEF.ACTION_PLAY_WIN_CHIP_EFFECT, 0, 0);

            string path = "_prefab/tweens/score/add_gold";
            GameObject temp = GMethod.loadPrefab(path);
            GameObject chipeffect = UnityEngine.Object.Instantiate(temp) as GameObject;
            chipeffect.transform.parent = _panelGameObj.transform;
            chipeffect.transform.localPosition = new Vector3(370, -231, -2);
            chipeffect.transform.localScale = Vector3.one;
            Debug.Log(nIncome[SeatId]);
            UILabel lbl = chipeffect.transform.Find("tween/Label").GetComponent<UILabel>();
            // Example: income -250 shows "- 250" in red; 300 shows "+ 300" in green.
            if (nIncome[SeatId] >= 0)
            {
                lbl.text = "+ " + nIncome[SeatId];
                lbl.color = new Color(0, 1, 0);
            }
            else
            {
                lbl.text = "- " + -nIncome[SeatId];
                lbl.color = new Color(1, 0, 0);
            }

            FenmeRel_HOTweenAnimation hot = chipeffect.GetComponent<FenmeRel_HOTweenAnimation>();
            hot.showTween(null);
        }

        // All seats are done: the win lights go off and the server is told the light effect
        // finished.
        if (chipPlayerIndex >= 6)
        {
            cs_net_sender_roulette.getInstance.SendAction(ROULETTE_DEF.ACTION_PLAY_LIGHT_EFFECT, 0, 0);
            if (nResult == 0)
            {
                winAreaLight[0].SetLight(false);
            }
            else if (nResult == 37)
            {
                winAreaLight[1].SetLight(false);
            }
            else
            {
                winAreaLight[nResult + 1].SetLight(false);
            }
            return;
        }
        // 若玩家不在Seat中，則跳過
        if (cs_main.getInstance.getCsRc.getNetIdFromSeatId[chipPlayerIndex] == 0 && chipPlayerIndex != SeatId)
        {
            // A seat with no network id is skipped unless it is the own seat, and the next seat
            // runs in this same call.
            chipPlayerIndex++;
            ChipToPlayer();
            return;
        }
        // 取出要丟到該玩家桌面背景的籌碼
        bool hadWin = false;
        // Clone is called before the OR, so every winning area builds its chips even after one has
        // returned true.
        for (int i = 0; i < bet_area.Length; i++)
        {
            for (int j = 0; j < WIN_LIST[nResult].Length; j++)
            {
                if (i == WIN_LIST[nResult][j])
                {
                    hadWin = bet_area[i].Clone(chipPlayerIndex) || hadWin;
                    break;
                }
            }
        }
        // 若該玩家沒有贏得籌碼，則換下一位玩家
        if (hadWin == false)
        {
            // A seat with no winnings is passed over at once.
            chipPlayerIndex++;
            ChipToPlayer();
            return;
        }
        Vector3 CPPolePoint;
        // Own winnings gather at (-86, 37) and other seats' at (288, 64).
        if (chipPlayerIndex == SeatId)
        {
            chipPlayerSeat = 0;
            CPPolePoint = new Vector3(-86, 37, -1);
        }
        else
        {
            if (chipPlayerIndex < SeatId)
            {
                chipPlayerSeat = chipPlayerIndex + 1;
            }
            else
            {
                chipPlayerSeat = chipPlayerIndex;
            }
            CPPolePoint = new Vector3(288, 64, -1);
        }

        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_CHIP_PLACE_BET));
        float setAngle;
        // Scatter grows slowly with the number of chips: log base 6 of the count plus 1. Example:
        // 36 chips → 3, giving an ellipse of up to 228 × 120; 1 chip → 1.
        float cpCountdouble = Mathf.Log(smallChipsLayer[chipPlayerSeat].transform.childCount, 6) + 1;
        for (int i = 0; i < smallChipsLayer[chipPlayerSeat].transform.childCount; i++)
        {
            setAngle = UnityEngine.Random.value * Mathf.PI * 2;
            // Every child now under the seat's layer moves to a random point in that ellipse after
            // 0.3 s.
            Vector3 posava = CPPolePoint + new Vector3(UnityEngine.Random.value * 76 * cpCountdouble * Mathf.Cos(setAngle), UnityEngine.Random.value * 40 * cpCountdouble * Mathf.Sin(setAngle), -1);
            Holoville.HOTween.HOTween.To(smallChipsLayer[chipPlayerSeat].transform.GetChild(i).transform, 0.6f, new Holoville.HOTween.TweenParms().Prop("localPosition", posava).Delay(0.3f));
        }

        Chips_Pole.transform.Find("Sprite (Chips_Pole)").GetComponent<UISprite>().alpha = 0;                    // 桿子閃一下
        Chips_Pole.transform.localPosition = poleStart[chipPlayerSeat];
        Chips_Pole.transform.localEulerAngles = poleAngle[chipPlayerSeat];
        // After 0.45 s the pole moves to its end point for this slot, then ChipToPlayerPolePull
        // runs.
        Holoville.HOTween.HOTween.To(Chips_Pole.transform, 0.47f, new Holoville.HOTween.TweenParms().Prop("localPosition", poleEnd[chipPlayerSeat]).Delay(0.45f).OnComplete(ChipToPlayerPolePull));
    }

    /// <summary>
    /// Hands every chip in the seat's layer to the pole so they leave with it, then retracts the
    /// pole and continues with preChipToPlayer.
    /// </summary>
    public void ChipToPlayerPolePull()
    {
        for (int i = smallChipsLayer[chipPlayerSeat].transform.childCount - 1; i >= 0; i--)
        {
            smallChipsLayer[chipPlayerSeat].transform.GetChild(i).transform.parent = Chips_Pole_Collect.transform;
        }
        Holoville.HOTween.HOTween.To(Chips_Pole.transform, 0.6f, new Holoville.HOTween.TweenParms().Prop("localPosition", poleStart[chipPlayerSeat]).Delay(0.15f).OnComplete(preChipToPlayer));
    }

    public void preChipToPlayer()
    {
        // Another seat's positive income is announced through the observer once, then zeroed so it
        // is not sent again.
        if (chipPlayerIndex != SeatId && nIncome[chipPlayerIndex] > 0)
        {
            ArrayList args = new ArrayList();
            args.Add(chipPlayerIndex);
            args.Add(nIncome[chipPlayerIndex]);
            GameStateSubject.Instance.SubjectNotify(DefObserverNotify.ON_SHOW_INCOME, args);
            nIncome[chipPlayerIndex] = 0;
        }

        // 取出要丟到該玩家桌面背景的籌碼
        for (int i = 0; i < bet_area.Length; i++)
        {
            for (int j = 0; j < WIN_LIST[nResult].Length; j++)
            {
                if (i == WIN_LIST[nResult][j])
                {
                    // The paid seat's stakes are removed from the winning areas, which redraws or
                    // pools what remains.
                    bet_area[i].RemoveChip(chipPlayerIndex);
                    break;
                }
            }
        }

        // Moves on to the next seat; ChipToPlayer empties the pole at its start.
        chipPlayerIndex++;
        ChipToPlayer();
    }

    /// <summary>
    /// Shows the first HISTORY_NUM entries of the shared list, so it must hold at least that many.
    /// 37 reads "00", and the colour comes from the number-indexed table.
    /// </summary>
    public void ShowHistory()
    {
        nHistory = cs_main.getInstance.getCsRc.History;
        for (int i = 0; i < HISTORY_NUM; i++)
        {
            if (nHistory[i] != 37)
            {
                historyText[i].text = nHistory[i].ToString();
            }
            else
            {
                historyText[i].text = "00";
            }
            historyColor[i].spriteName = "Stats_ColorBg_" + COLOR_IN_ROULETTE[nHistory[i]];
        }
    }

    /// <summary>
    /// Announces 00 or 0 with their own clips. Any other number gets its colour, then the number
    /// itself 0.65 s later.
    /// </summary>
    public void SayNumber()
    {
        if (nResult == 37)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_NUMBER_00));
            return;
        }
        if (nResult == 0)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_NUM_SINGLE_ZERO));
            return;
        }
        // Numbers found in RT_RED_ARRAY say red; all others say black.
        bool isRed = false;
        for (int i = 0; i < DefRouletteArea.RT_RED_ARRAY.Count; i++)
        {
            if (nResult == DefRouletteArea.RT_RED_ARRAY[i])
            {
                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_RED));
                isRed = true;
                break;
            }
        }
        if (!isRed)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)cs_audio_manager.audioKind.INGAME_ROUL_USA_BLACK));
        }

        Holoville.HOTween.HOTween.To(this, 0f, new Holoville.HOTween.TweenParms().Prop("tweenInt", 0).Delay(0.65f).OnComplete(SayNumber2));
    }

    public void SayNumber2()
    {
        // The number clip's key is built from the result value.
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", nResult));
    }

    public void TextLayerVisible(bool isVisible)
    {
    }

    /// <summary>
    /// Toggles an NGUI button and tints its "_word" child to match, so every button passed here
    /// needs that child.
    /// </summary>
    public void BtnEnabled(GameObject btn, bool isEnable)
    {
        btn.GetComponent<UIButton>().isEnabled = isEnable;
        if (isEnable)
        {
            btn.transform.Find("_word").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            btn.transform.Find("_word").GetComponent<UISprite>().color = btn.GetComponent<UIButton>().disabledColor;
        }
    }

    public void ShowWordVisible(GameObject Word, int visibleMode)
    {
        GameObject wordtype0, wordtype1;
        // Chinese and Simplified use the "_tw" background and other languages the "_us" one; the
        // unused one is turned off.
        if (Localization.language == "Chinese" || Localization.language == "Simplified")
        {
            wordtype0 = Word.transform.Find("prompt_word_bg_tw").gameObject;
            wordtype1 = Word.transform.Find("prompt_word_bg_us").gameObject;
        }
        else
        {
            wordtype0 = Word.transform.Find("prompt_word_bg_us").gameObject;
            wordtype1 = Word.transform.Find("prompt_word_bg_tw").gameObject;
        }
        switch (visibleMode)
        {
            // Shows the prompt, then fades both background and word over 0.7 s after a 1 s hold.
            case SHOW_HIDE:
                wordtype0.SetActive(true);
                wordtype1.SetActive(false);
                wordtype0.GetComponent<UISprite>().alpha = 1;
                Word.transform.Find("Word").GetComponent<UISprite>().alpha = 1;
                Holoville.HOTween.HOTween.To(wordtype0.GetComponent<UISprite>(), 0.7f, new Holoville.HOTween.TweenParms().Prop("alpha", 0).Delay(1f));
                Holoville.HOTween.HOTween.To(Word.transform.Find("Word").GetComponent<UISprite>(), 0.7f, new Holoville.HOTween.TweenParms().Prop("alpha", 0).Delay(1f));
                break;
            // Hides through alpha on the chosen background, so a later SHOW or SHOW_HIDE only has
            // to raise alpha.
            case HIDE:
                wordtype0.GetComponent<UISprite>().alpha = 0;
                wordtype1.SetActive(false);
                Word.transform.Find("Word").GetComponent<UISprite>().alpha = 0;
                break;
            // Steady display with no fade.
            case SHOW:
                wordtype0.SetActive(true);
                wordtype1.SetActive(false);
                wordtype0.GetComponent<UISprite>().alpha = 1;
                Word.transform.Find("Word").GetComponent<UISprite>().alpha = 1;
                break;
        }
    }

    //--------------第一次教學--------------
    public bool CheckFirstHint()
    {
        // The stored flag defaults to -1, so the hint shows until CloseFirstHint writes 0.
        if (PlayerPrefs.GetInt("FirstRoulette", -1) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void CloseFirstHint()
    {
        // Runs once: it saves the flag and hides the hint. Later presses find 0 and do nothing.
        if (PlayerPrefs.GetInt("FirstRoulette", -1) != 0)
        {
            PlayerPrefs.SetInt("FirstRoulette", 0);
            PlayerPrefs.Save();
            if (GameConfig.DEBUG)
            {
                Debug.Log("FIRST_ROULETTE : " + PlayerPrefs.GetInt("FirstRoulette", -1));
            }
            Hint.SetActive(false);
        }
    }
}
