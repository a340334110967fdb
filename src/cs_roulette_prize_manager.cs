/*
 * Drives the lamps around a 24-position prize ring and the big-win coin effect. InitPrizePos
 * clones the "prize0" child of the scene's prize_object once per ring position, making only
 * zeroIndex visible. The PrizePos setter moves clone 0 around the ring and plays the running
 * sound. SetShineList picks which lamps the PrizeAlpha setter fades. showCoin instantiates the
 * effect loaded in Start and enables the particles for one coin type, hideCoin stops them looping,
 * and destroyCoin removes the instance; IEnumeratorCoin chains the last two on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using LitJson;

public class cs_roulette_prize_manager : MonoBehaviour
{
    /// <summary>
    /// Number of ring positions; _prize_position needs at least this many entries, or InitPrizePos
    /// indexes past its end.
    /// </summary>
    private const int PRIZE_SIZE = 24;

    public GameObject[] _prize_buffer;
    public PackedSprite[] _prize_buffer_sp;

    public List<Vector3> _prize_position = new List<Vector3>();
    private GameObject _prize;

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

    private int[] _shineList;

    private int _coin_type = -1;

    void Start()
    {
        string coin_patch2 = @"_prefab/sm2/inGame/other_game_big_win";
        // Loaded in Start, so a showCoin call before Start has run returns without showing
        // anything.
        this._effect_coin_org = ResourcesBundleLoader.Load(coin_patch2, typeof(GameObject)) as GameObject;
    }

    public void InitPrizePos(int zeroIndex)
    {
        GameObject prize_object = GameObject.Find("prize_object");

        if (prize_object == null)
        {
            Debug.LogError("prize_object is null");
            return;
        }

        // Clones are made from prize0 and parented to this object's parent, not to prize_object.
        _prize = prize_object.transform.Find(@"prize" + 0).gameObject; //用來複製

        this._prize_buffer = new GameObject[PRIZE_SIZE];
        this._prize_buffer_sp = new PackedSprite[PRIZE_SIZE];

        for (int i = 0; i < this._prize_buffer.Length; i++)
        {
            this._prize_buffer[i] = GameObject.Instantiate(_prize) as GameObject;
            this._prize_buffer[i].transform.parent = this.transform.parent;
            this._prize_buffer[i].transform.localScale = Vector3.one;
            this._prize_buffer[i].transform.name = "prize" + i + "(Clone)";
            // Each clone takes its x and y from _prize_position[i] and a fixed z of -20.
            this._prize_buffer[i].transform.localPosition = new Vector3(_prize_position[i].x, _prize_position[i].y, -20f);
            this._prize_buffer[i].SetActive(true);
            this._prize_buffer_sp[i] = this._prize_buffer[i].GetComponent<PackedSprite>();

            // Only the clone at zeroIndex starts opaque; all others start at alpha 0.
            if (i == zeroIndex)
            {
                this._prize_buffer_sp[i].Color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                this._prize_buffer_sp[i].Color = new Color(1f, 1f, 1f, 0f);
            }
        }
    }

    public int PrizePos
    {
        set
        {
            this._prizePos = value;
            // The stored value is not wrapped, so it can keep growing during a spin; the modulo
            // maps it onto the ring, for example 50 % 24 = 2. Each assignment also plays the
            // running sound with true as its second argument.
            this._prize_buffer[0].transform.localPosition = new Vector3(this._prize_position[this._prizePos % PRIZE_SIZE].x, _prize_position[_prizePos % PRIZE_SIZE].y, -20f);
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_running", true);
        }

        get { return this._prizePos; }
    }

    public void FloorPrizePos()
    {
        // Wraps the counter back into 0 to 23 without moving the lamp, for example 50 becomes 2.
        this._prizePos = this._prizePos % PRIZE_SIZE;
    }

    public void SetShineList(int shine, bool isTrain = false)
    {
        if (isTrain)
        {
            // The train lights the target and the five positions behind it. Adding PRIZE_SIZE
            // keeps each operand non-negative before %, which in C# keeps the sign of the
            // dividend; shine 2 gives {2, 1, 0, 23, 22, 21}.
            _shineList = new int[] { shine, (shine + PRIZE_SIZE - 1) % PRIZE_SIZE, (shine + PRIZE_SIZE - 2) % PRIZE_SIZE, (shine + PRIZE_SIZE - 3) % PRIZE_SIZE, (shine + PRIZE_SIZE - 4) % PRIZE_SIZE, (shine + PRIZE_SIZE - 5) % PRIZE_SIZE };
            for (int i = 0; i < _shineList.Length; i++)
            {

            }
        }
        else
        {
            _shineList = new int[] { shine };
        }
    }

    public float PrizeAlpha
    {
        get { return this._prizeAlpha; }
        set
        {
            this._prizeAlpha = value;

            // PingPong bounces the value between 0 and 1, so alpha 1.3 gives 0.7 on every listed
            // lamp. SetShineList must be called first, or _shineList is null here.
            for (int i = 0; i < _shineList.Length; i++)
                this._prize_buffer_sp[_shineList[i]].Color = new Color(1f, 1f, 1f, Mathf.PingPong(this._prizeAlpha, 1f));
        }
    }

    /// <summary>
    /// 瑪莉RT特製專用
    /// </summary>
    /// <param name="mario_result_data"></param>
    public void registerMarioPrizeLayer(cs_mario_result_data mario_result_data)
    {

    }

    /// <summary>
    /// Parks clones 1 to 23 at (-160, 80, 0) only when a prize layer exists, leaving clone 0 in
    /// place; the coin effect is destroyed in every case.
    /// </summary>
    public void clearPrizeLayer()
    {
        //跑瑪莉機台時會有多餘的Layer，有必要的話建個List做一次性ANI
        if (isPrizeLayer())
        {
            for (int i = 1; i < this._prize_buffer.Length; i++)
            {
                this._prize_buffer[i].transform.localPosition = new Vector3(-160, 80, 0);
            }
        }

        destroyCoin();
    }

    /// <summary>
    /// 有沒有動畫中的mrLayer
    /// </summary>
    /// <returns> true :有 / false :無</returns>
    public bool isPrizeLayer()
    {
        return this._prize_layer != null ? true : false;
    }

    public void showCoin(int coinType, float coinTime = 0f)
    {
        if (GameConfig.DEBUG)
            Debug.Log("showCoin : " + coinType + " (coinType)");

        // For NONE, or when no effect prefab is loaded, returns early and leaves _coin_type
        // unchanged.
        if (coinType == (int)DefRoulette.COIN_TYPE.NONE)
            return;

        if (this._effect_coin_org == null)
            return;

        _coin_type = coinType;
        // A fresh instance is made on every call and placed under this object at a fixed local
        // offset.
        _effect_coin = GameObject.Instantiate(_effect_coin_org) as GameObject;
        _effect_coin.transform.parent = this.gameObject.transform;

        if (GameConfig.DEBUG)
            Debug.Log(_effect_coin.transform.parent);

        _effect_coin.transform.localPosition = new Vector3(0, 73.333336f, 0f);
        _effect_coin.transform.localEulerAngles = Vector3.zero;
        _effect_coin.transform.localScale = Vector3.one;

        //用來分類金幣
        _effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
        _effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;

        _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
        _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
        _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;


        //先統一把金幣結構關掉
        _effect_firework.SetActive(false);
        _effect_diamond.SetActive(false);

        _effect_coin_gold.SetActive(false);
        _effect_coin_silver.SetActive(false);
        _effect_coin_copper.SetActive(false);

        _effect_coin_now_1 = null;
        _effect_coin_now_2 = null;

        if (_coin_type == (int)DefRoulette.COIN_TYPE.COPPER)
        {
            _effect_coin_copper.SetActive(true);
            _effect_coin_now_1 = _effect_coin_copper;
        }
        else if (_coin_type == (int)DefRoulette.COIN_TYPE.SILVER)
        {
            _effect_coin_silver.SetActive(true);
            _effect_coin_now_1 = _effect_coin_silver;
        }
        else if (_coin_type == (int)DefRoulette.COIN_TYPE.GOLD)
        {
            _effect_coin_gold.SetActive(true);
            _effect_firework.SetActive(true);
            _effect_coin_now_1 = _effect_coin_gold;
            _effect_coin_now_2 = _effect_firework;
        }
        else if (_coin_type == (int)DefRoulette.COIN_TYPE.DIAMONG)
        {
            _effect_diamond.SetActive(true);
            _effect_firework.SetActive(true);
            _effect_coin_now_1 = _effect_diamond;
            _effect_coin_now_2 = _effect_firework;
        }

        // With the default coinTime of 0, the effect stays until hideCoin or destroyCoin is
        // called.
        if (coinTime > 0f)
            StartCoroutine(IEnumeratorCoin(coinTime));
    }

    public void hideCoin()
    {
        if (_effect_coin == null)
        {
            Debug.LogError("hideCoin() can not find _effect_coin");
            return;
        }

        if (_effect_coin_now_1 == null)
            return;

        // Turning looping off lets the particles finish their current cycle instead of vanishing;
        // the effect object itself stays until destroyCoin runs.
        var particles1 = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particles1.Length; i++)
        {
            var main = particles1[i].main;
            main.loop = false;
        }

        if (_effect_coin_now_2 != null)
        {
            var particles2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particles2.Length; i++)
            {
                var main = particles2[i].main;
                main.loop = false;
            }
        }

        // -1 marks that no coin type is showing.
        _coin_type = -1;
    }

    public void destroyCoin()
    {
        if (_effect_coin == null)
            return;

        Destroy(_effect_coin);
        _effect_coin = null;
    }

    /// <summary>
    /// After coinTime the particles stop looping, and 3 more seconds pass so they can die out
    /// before the instance is destroyed.
    /// </summary>
    IEnumerator IEnumeratorCoin(float coinTime)
    {
        yield return new WaitForSeconds(coinTime);

        hideCoin();

        yield return new WaitForSeconds(3);
        destroyCoin();
    }
}
