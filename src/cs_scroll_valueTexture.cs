/*
 * Counts a displayed amount down to zero on the child UISprites of this object. Each repeating
 * tick, 0.03 s apart, takes off a fixed whole step, and every tick redraws the digits with a
 * separator sprite after each group of three.
 */
using UnityEngine;

public class cs_scroll_valueTexture : MonoBehaviour
{
    /**貼圖UI陣列*/
    UISprite[] _spNum;   //現有的金額

    //金額跑動速度 = (_coin / _frameNum) * 30 * 0.03
    private double _frameNum = 0;        //播放的幀數
    private double _coinBase = 0;  //複製的基礎金額用

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        
    }

    /*執行滾動金額UI動畫*/
    public void playScrollTexture(double _coin, float _frameTime)
    {
        _spNum = gameObject.GetComponentsInChildren<UISprite>();
        _coinBase = _coin;

        // The step count is rounded from the whole time, with at least one step.
        int _countForSec = Mathf.Max(1, Mathf.RoundToInt(30 * _frameTime));    //一秒需要滾動30次
        _frameNum = _coin / _countForSec;             //基礎金額 = 實際需要金額 / 滾動次數

        // Cutting the text at the decimal point drops the fraction, and the floor of 1 keeps an
        // amount smaller than the step count moving.
        string _frame = string.Empty + _frameNum;
        string[] _newValue = _frame.Split('.');
        _frameNum = double.Parse(_newValue[0]);
        if (_frameNum < 1)
            _frameNum = 1;

        //每次滾動0.03秒 * 30次 = 播放金額一秒
        InvokeRepeating("scrollTextureAni", 0.0f, 0.03f);
    }

    public void scrollTextureAni()
    {
        // The cancel takes effect after this call ends, so this tick still subtracts, clamps to 0
        // and redraws 0.
        if (_coinBase <= 0)
        {
            _coinBase = 0;
            CancelInvoke();
        }

        _coinBase -= _frameNum;
        if (_coinBase <= 0)
        {
            _coinBase = 0;
        }
        showNumTexture(_coinBase);
    }

    /*執行貼圖顯示*/
    void showNumTexture(double _payMoney)
    {
        string _myCoin = string.Empty + _payMoney;
        int _textLen = _myCoin.Length;              //實際文字長度
        // This is the number of separators. Seven digits give 7/3 = 2, while six digits give 2 - 1
        // = 1, because there is no separator ahead of a full leading group.
        int _spriteLen = _textLen / 3;              //實際貼圖數量

        if (_textLen % 3 == 0)
            _spriteLen--;

        for (int i = _spNum.Length - 1; i >= 0; i--)
        {
            if (i >= _textLen + _spriteLen)
                _spNum[i].enabled = false;
            else
                _spNum[i].enabled = true;
        }

        string[] _numSpriteStr = new string[_textLen];

        for (int i = 0; i < _textLen; i++)
        {
            // The digits are stored reversed, so index 0 holds the ones digit. Sprites are used in
            // the order GetComponentsInChildren returned them.
            _numSpriteStr[i] = _myCoin.Substring((_textLen - i) - 1, 1);
        }

        int _tmpDot = 0;
        int _maxIndex = _textLen + _spriteLen - 1;
        for (int i = 0; i < _textLen + _spriteLen; i++)
        {
            // Every fourth slot (indices 3, 7, …) is a separator. For "1234567" that gives slots
            // 7,6,5,c,4,3,2,c,1, and _tmpDot shifts the digit index back past the separators
            // already placed.
            if (i != 0 && (i + 1) % 4 == 0 && i != _maxIndex)
            {
                _spNum[i].spriteName = "coinbank_num_c";
                _tmpDot++;
            }
            else
            {
                _spNum[i].spriteName = "coinbank_num_" + _numSpriteStr[i - _tmpDot];
            }
        }
    }
}
