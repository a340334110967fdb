/*
 * Drives a ring of 24 prize icons plus a coin-burst particle effect. Start loads the effect
 * prefab. InitPrizePos then clones one template icon 24 times onto the points in _prize_position.
 * SetShineList chooses which ring indices later blink through PrizeAlpha, PrizeJPAlpha or
 * ShowJPPrize, so it must run before any of them. The PrizePos setter moves clone 0 around the
 * ring. showCoin, hideCoin and destroyCoin create, wind down and remove the particle effect, and
 * the IEnumeratorCoin coroutine can chain them on timers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class cs_mario_prize_manager : MonoBehaviour
{
    // prize item object for clone.
    public GameObject[] _prize_buffer;
    /// <summary>
    /// Parallel to _prize_buffer, so entry i holds the PackedSprite of clone i and the alpha code
    /// avoids repeated GetComponent calls.
    /// </summary>
    public PackedSprite[] _prize_buffer_sp;

    // prize item position.
    public List<Vector3> _prize_position = new List<Vector3>();

    // private
    private GameObject _prize;
    /// <summary>
    /// Can grow past 23 while spinning; every use reduces it modulo 24, and FloorPrizePos folds the
    /// stored value back.
    /// </summary>
    private int _prizePos;
    private float _prizeAlpha;
    private GameObject[] _prize_layer;
    private GameObject _effect_coin_org;
    private GameObject _effect_coin;
    private GameObject _effect_firework;
    private GameObject _effect_diamond;
    private GameObject _effect_coin_gold;
    private GameObject _effect_coin_silver;
    private GameObject _effect_coin_copper;
    private GameObject _effect_coin_now_1;
    private GameObject _effect_coin_now_2;

    // _shineList
    private int[] _shineList;


    /// <summary>
    /// Holds -1 when no coin effect is showing; otherwise 0 to 3, as chosen in showCoin.
    /// </summary>
    private int _coin_type = -1;

    // Use this for initialization
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        string path = "_prefab/sm2/inGame/other_game_big_win";

        // If this load yields null, showCoin returns without doing anything, so no coin effect
        // ever appears.
        _effect_coin_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
    }

    /// <summary>
    /// init.
    /// </summary>
    /// <param name="zeroIndex">Zero index.</param>
    public void InitPrizePos(int zeroIndex, bool isMario2 =false)
    {
        GameObject prizeObject = GameObject.Find("prize_object");

        if (prizeObject == null)
        {
            Debug.LogError("prize_object is null");
            return;
        }

        // The child "prize0" is the template that is cloned for all 24 slots.
        _prize = prizeObject.transform.Find(string.Format("prize{0}", 0)).gameObject;

        // Replaces any arrays assigned in the Inspector; _prize_position must already hold at
        // least 24 points or the loop throws.
        _prize_buffer = new GameObject[24];
        _prize_buffer_sp = new PackedSprite[24];


        for (int i = 0; i < _prize_buffer.Length; i++)
        {
            _prize_buffer[i] = GameObject.Instantiate(_prize) as GameObject;
            _prize_buffer[i].transform.parent = this.transform.parent;
            _prize_buffer[i].transform.localScale = Vector3.one;
            _prize_buffer[i].transform.name = "prize" + i + "(Clone)";
            // z is fixed at -20, which keeps the clones in one depth plane.
            _prize_buffer[i].transform.localPosition = new Vector3(_prize_position[i].x, _prize_position[i].y, -20f);
            _prize_buffer[i].SetActive(true);

            _prize_buffer_sp[i] = _prize_buffer[i].GetComponent<PackedSprite>();

            if (isMario2) {
                // Reads a public field named SMALLMARIO2_LAYOUT_ICON_0 through
                // SMALLMARIO2_LAYOUT_ICON_23 by reflection; a missing field makes GetField return
                // null and the next line throw.
                System.Reflection.FieldInfo _prizeFieldInfo = DefMario.tempDefMario().GetType().GetField("SMALLMARIO2_LAYOUT_ICON_" + i);
                int _prizeIndex = int.Parse(_prizeFieldInfo.GetValue(DefMario.tempDefMario()).ToString());
                if (_prize_buffer_sp[i].animations[_prizeIndex].GetFrameCount() > 1) {

                }

                // Frame 0 is used for "Chinese" or "Simplified" and frame 1 for any other
                // language, so each animation needs at least two frames.
                var _LanguageFrame = Localization.language;
                var _LanguageFrameIndex = 1;
                if (_LanguageFrame == "Chinese" || _LanguageFrame == "Simplified"){
                    _LanguageFrameIndex = 0;
                }

                _prize_buffer_sp[i].SetFrame("slot" + _prizeIndex.ToString(), _LanguageFrameIndex);

                // In this mode only the zeroIndex clone stays active; the rest are switched off
                // rather than made transparent.
                if (i == zeroIndex)
                {
                    _prize_buffer[i].SetActive(true);
                }
                else
                {
                    _prize_buffer[i].SetActive(false);
                }
            } else {
                // In this mode all clones stay active, and only zeroIndex is opaque (alpha 0 hides
                // the others).
                if (i == zeroIndex)
                {
                    _prize_buffer_sp[i].Color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    _prize_buffer_sp[i].Color = new Color(1f, 1f, 1f, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the prize position.
    /// </summary>
    /// <value>The prize position.</value>
    public int PrizePos
    {
        get
        {
            return _prizePos;
        }
        set
        {
            _prizePos = value;
            // Only clone 0 moves; the index wraps, so value 27 places it on point 3. Each set also
            // plays the running sound, called with true.
            _prize_buffer[0].transform.localPosition = new Vector3(_prize_position[_prizePos % 24].x, _prize_position[_prizePos % 24].y, -20f);
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_running", true);
        }
    }

    /// <summary>
    /// Floors the prize position.
    /// </summary>
    public void FloorPrizePos()
    {
        // The setter already wraps the position, so this only changes what the getter returns,
        // e.g. 50 becomes 2.
        _prizePos = _prizePos % 24;
    }

    /// <summary>
    /// Sets the shine list.
    /// </summary>
    /// <param name="shine">Shine.</param>
    public void SetShineList(int shine, bool isTrain = false, bool isJP = false)
    {
        if (isTrain)
        {
            // A tail of six indices counting backwards from shine. Adding 24 keeps the dividend
            // non-negative, because C# % keeps the sign of the dividend; shine 2 gives
            // {2,1,0,23,22,21}. The first entry is stored unreduced.
            _shineList = new int[6] {
                shine,
                (shine + 24 - 1) % 24,
                (shine + 24 - 2) % 24,
                (shine + 24 - 3) % 24,
                (shine + 24 - 4) % 24,
                (shine + 24 - 5) % 24
            };

            for (var i = 0; i < _shineList.Length; i++)
            {
            }
        }
        else if (isJP)
        {
            // Jackpot mode lights every slot, 0 through 23.
            _shineList = new int[24];

            for (var i = 0; i < _shineList.Length; i++)
            {
                _shineList[i] = i;
            }
        }
        else
        {
            _shineList = new int[1] { shine };
        }
    }

    /// <summary>
    /// Gets or sets the prize alpha.
    /// </summary>
    /// <value>The prize alpha.</value>
    public float PrizeAlpha
    {
        get
        {
            return _prizeAlpha;
        }
        set
        {
            _prizeAlpha = value;
            // A negative index is wrapped once by adding 24, so -1 becomes 23. Mathf.PingPong
            // folds the alpha into 0..1; 1.3 gives 0.7.
            for (var i = 0; i < _shineList.Length; i++)
            {
                if (_shineList[i] < 0)
                {
                    _shineList[i] += 24;
                }
                _prize_buffer_sp[_shineList[i]].Color = new Color(1f, 1f, 1f, Mathf.PingPong(_prizeAlpha, 1));
            }
        }
    }

    public void PrizeJPAlpha()
    {
        float speed = 0.2f;
        float minA = 0;
        float maxA = 1;

        // Gives 1 / 0.2 = 5 alpha units per second, so a fade from 0 to 1 takes 0.2 s and a full
        // blink takes 0.4 s.
        float zoomOfPerSecond = (maxA - minA) / speed;
        float maxA_B = zoomOfPerSecond;
        // Derived from Time.time alone, so the value depends only on the clock, not on how often
        // this is called.
        float pingpong = Mathf.PingPong(Time.time * maxA_B, maxA - minA) + minA;

        for (var i = 0; i < _shineList.Length; i++)
        {
            _prize_buffer_sp[_shineList[i]].Color = new Color(1f, 1f, 1f, pingpong);
        }
    }

    /// <summary>
    /// Shows the JP prize.
    /// </summary>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    public void ShowJPPrize(bool isShow)
    {
        for (var i = 0; i < _shineList.Length; i++)
        {
            // Activates or deactivates the whole GameObject for each listed slot, unlike the alpha
            // methods, which only change colour.
            _prize_buffer_sp[_shineList[i]].gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Registers the mario prize layer.
    /// </summary>
    public void registerMarioPrizeLayer(cs_mario_result_data mario_result_data)
    {
    }

    /// <summary>
    /// Clears the prize layer.
    /// </summary>
    public void clearPrizeLayer()
    {
        // Runs only when _prize_layer is non-null; clone 0 is never moved here.
        if (isPrizeLayer())
        {
            for (var jj = 1; jj < _prize_buffer.Length; jj++)
            {
                _prize_buffer[jj].transform.localPosition = new Vector3(-160, 80, 0);
            }

        }

        // Runs whether or not the layer branch ran.
        destroyCoin();
    }

    /// <summary>
    /// Determines whether this instance is prize layer.
    /// </summary>
    /// <returns><c>true</c> if this instance is prize layer; otherwise, <c>false</c>.</returns>
    public bool isPrizeLayer()
    {
        if (_prize_layer != null)
        {
            return true;
        }
        return false;
    }

    // Coin.
    /// <summary>
    /// Shows the coin.
    /// </summary>
    /// <param name="coinType">Coin type.</param>
    public void showCoin(int coinType, float coinTime = 0.0f)
    {
        if (GameConfig.DEBUG) Debug.Log("showCoin : " + coinType + " (coinType)");
        // A coinType of -1 means no coin and matches the idle value of _coin_type.
        if (coinType == -1)
        {
            // no coin
            return;
        }

        if (_effect_coin_org == null)
        {
            return;
        }

        _coin_type = coinType;

        _effect_coin = GameObject.Instantiate(_effect_coin_org) as GameObject;
        _effect_coin.transform.parent = this.gameObject.transform;

        if (GameConfig.DEBUG) Debug.Log(_effect_coin.transform.parent);

        // Local placement relative to this object, because the clone is parented here first.
        _effect_coin.transform.localPosition = new Vector3(0, 73.333336f, 0.0f);
        _effect_coin.transform.localEulerAngles = Vector3.zero;
        _effect_coin.transform.localScale = Vector3.one;

        _effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
        _effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
        _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
        _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
        _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;

        // Every sub-effect starts switched off, so only the branch below decides what shows.
        _effect_firework.SetActive(false);
        _effect_diamond.SetActive(false);
        _effect_coin_gold.SetActive(false);
        _effect_coin_silver.SetActive(false);
        _effect_coin_copper.SetActive(false);

        _effect_coin_now_1 = null;
        _effect_coin_now_2 = null;

        // 0 shows copper and 1 silver; 2 shows gold and 3 diamond, each with fireworks. Any other
        // value leaves everything off with _effect_coin_now_1 null, which makes hideCoin return
        // early.
        if (_coin_type == 0)
        {
            _effect_coin_copper.SetActive(true);

            _effect_coin_now_1 = _effect_coin_copper;
        }
        else if (_coin_type == 1)
        {
            _effect_coin_silver.SetActive(true);

            _effect_coin_now_1 = _effect_coin_silver;
        }
        else if (_coin_type == 2)
        {
            _effect_coin_gold.SetActive(true);
            _effect_firework.SetActive(true);

            _effect_coin_now_1 = _effect_coin_gold;
            _effect_coin_now_2 = _effect_firework;
        }
        else if (_coin_type == 3)
        {
            _effect_diamond.SetActive(true);
            _effect_firework.SetActive(true);

            _effect_coin_now_1 = _effect_diamond;
            _effect_coin_now_2 = _effect_firework;
        }

        // A zero or negative coinTime leaves the effect running until hideCoin or destroyCoin is
        // called.
        if (coinTime > 0.0f)
        {
            StartCoroutine(IEnumeratorCoin(coinTime));
        }
    }

    /// <summary>
    /// Hides the coin.
    /// </summary>
    public void hideCoin()
    {
        if (_effect_coin == null)
        {
            Debug.LogError("hideCoin() can not find _effect_coin");
            return;
        }

        if (_effect_coin_now_1 == null)
        {
            return;
        }

        // Turning off looping lets each particle system finish its current cycle and stop, instead
        // of vanishing mid-burst; the MainModule struct writes through to the system.
        ParticleSystem[] p_1 = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();

        for (var i = 0; i < p_1.Length; i++)
        {
            ParticleSystem.MainModule main = p_1[i].main;
            main.loop = false;
        }

        if (_effect_coin_now_2 != null)
        {
            ParticleSystem[] p_2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();

            for (var i = 0; i < p_2.Length; i++)
            {
                ParticleSystem.MainModule main = p_2[i].main;
                main.loop = false;
            }
        }

        // Resets to the idle value, although the effect object still exists until destroyCoin.
        _coin_type = -1;
    }

    /// <summary>
    /// Destroies # Coin.
    /// </summary>
    public void destroyCoin()
    {
        if (_effect_coin == null)
        {
            return;
        }

        GameObject.Destroy(_effect_coin);
        // Clearing the reference lets a repeat call return early and makes hideCoin report a
        // missing effect.
        _effect_coin = null;
    }

    /// <summary>
    /// Waits coinTime seconds, then stops looping. It waits 3 more seconds so the bursts can play
    /// out before the object is destroyed.
    /// </summary>
    private IEnumerator IEnumeratorCoin(float coinTime)
    {
        yield return new WaitForSeconds(coinTime);

        hideCoin();

        yield return new WaitForSeconds(3f);

        // 3 second after destroy coin.
        destroyCoin();
    }
}
