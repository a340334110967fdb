/*
 * Shows an unsigned number as a row of ten digit sprites cloned from a template. Each digit's
 * frame is digit + color * 10, so SetValue and SetTextColor share the same layout of ten-frame
 * colour bands. SetValue lights digits from index 0 upward and hides the rest, then shifts the
 * cloned node by half a digit width per extra digit. PlayJump tweens the object up and back, then
 * restores its height and hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

class BonusGameNumeric : BonusGameObject
{
    /// <summary>
    /// Matches the ten sprites looked up under Anchor as Number0(Clone) to Number9(Clone). Ten
    /// digits also covers the largest uint, 4294967295.
    /// </summary>
    public const byte MAX_SCORE_DIGIT = 10;
	/// <summary>
	/// Each colour selects a band of ten frames. MIN and YELLOW are both 0, and MAX is the number
	/// of colours.
	/// </summary>
	public enum SCORE_COLOR : byte
	{
		MIN = 0,
    	YELLOW = 0,
    	GRAY,
    	PURPLE,
        MAX,
	}
    private BonusGameObject _node;

    /// <summary>
    /// Holds the constructor value, but nothing is drawn until SetValue runs.
    /// </summary>
    private uint _value;

    /// <summary>
    /// Score Color Type
    /// </summary>
    private BonusGameNumeric.SCORE_COLOR _text_color;

    /// <summary>
    /// 10 digit sprite objects, index 0 is the lowest digit
    /// </summary>
    private List<PackedSprite> _digitPS;

	private Animation _animation;

    public BonusGameNumeric(GameObject go,GameObject template,uint value = 0)
        : base(go)
    {
		var clone_go = GameObject.Instantiate(template) as GameObject;
		clone_go.transform.parent = _tr;
		
		clone_go.transform.localPosition = Vector3.zero;
		clone_go.transform.localScale = Vector3.one;

        _node = new BonusGameObject(clone_go);

        _digitPS = new List<PackedSprite>();

        for (byte i = 0; i < MAX_SCORE_DIGIT; ++i)
        {			
            var ps = _node.GetChild(string.Format("Anchor/Number{0}(Clone)",i)).GetComponent<PackedSprite>();			
			// Digits start fully transparent.
			ps.Color = new Color(1,1,1,0);

            _digitPS.Add(ps);
        }
		
		_animation = _node.GetChild("Anchor").GetComponent<Animation>();

        _value = value;		
    }
    public uint Value
    {
        get { return _value; }
        set { SetValue(value); }
    }
    public SCORE_COLOR TextColor
    {
        get { return _text_color; }
        set { SetTextColor(value); }
    }
	public override void Init(params object[] param)
	{		
		foreach(var ps in _digitPS)
		{
			ps.Color = new Color(1,1,1,0);
		}
	}

    public void SetTextColor(SCORE_COLOR color)
    {
        // The digit is kept as the current position mod 10 and moved into the new band. For
        // example, digit 7 going from YELLOW to PURPLE lands on frame 7 + 2 * 10 = 27. Hidden
        // digits are skipped because SetValue recolours them when they are shown.
        int color_index = (byte)color;
		int curr_frame_count;

        foreach (var ps in _digitPS)
        {
            if (ps.IsHidden())
                continue;
            if (ps.GetCurAnim() != null)
                curr_frame_count = ps.GetCurAnim().GetCurPosition() % 10;
            else
                curr_frame_count = 0;
            ps.SetFrame(0, curr_frame_count + color_index * 10);
        }

        _text_color = color;
    }
    public void SetValue(int nValue)
    {
        // Convert.ToUInt32 throws OverflowException for negative input.
        SetValue(Convert.ToUInt32(nValue));
    }
    // Right Alignment
    public void SetValue(uint value)
    {
        if (!_go.activeInHierarchy)
            Debug.LogWarning("Warning:Value may not be refresh, because the parent has been hide!!!");

        int i = 0;

        int color_index = (byte)_text_color;
        float sprite_width;

        string value_str = value.ToString();
        int v = 0;

		// Hide Empty Digit
        foreach (PackedSprite ps in _digitPS)
        {
            if (i < value_str.Length)
            {
                ps.Hide(false);

                // Characters are read from the end, so index 0 gets the lowest digit. For 305,
                // index 0 shows 5, index 1 shows 0, index 2 shows 3, and the rest are hidden.
                v = value_str[value_str.Length - i - 1] - '0';
		        ps.PlayAnim(0, v + color_index *  10);
				ps.Color = new Color(1,1,1,1);
            }
            else 
            {
				ps.StopAnim();
				ps.Color = new Color(1,1,1,0);                
                ps.Hide(true); 
			} 
            i++;
        }
        // Set Node Postion X
        sprite_width = _digitPS[0].ImageSize.x;
        var half_width = sprite_width * 0.5f;

		//Right Alignment
        _node.PosX = value_str.Length * half_width - half_width;
        _value = value;
    }

	public void PlayJump(float keep_time = 0.15f)
	{
		var sq = new Sequence();

		// The object rises 70 units over 0.4 s, settles to 50 above the start over 0.1 s, then
		// holds for keep_time before the callback.
		var twUp = HOTween.To(this,0.4f,new TweenParms().Prop("PosY",PosY+70).Ease(EaseType.EaseOutSine));

		sq.Append(twUp);
		
		var twDown = HOTween.To(this,0.1f,new TweenParms().Prop("PosY",PosY+50).Ease(EaseType.EaseInSine));

		sq.Append(twDown);

		sq.AppendInterval(keep_time);

		// The starting PosY is captured now and handed to OnJumpFinish as its first parameter.
		sq.AppendCallback(this.OnJumpFinish,PosY);

		sq.Play();
	}
	public void OnJumpFinish(TweenEvent evData)
	{
		// parms arrives as an object[] whose first element is the start height.
		float y = (float)((object[])evData.parms)[0];

		PosY = y;

		SetVisible(false);
	}
}
