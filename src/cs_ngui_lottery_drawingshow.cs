/*
 * Keeps 49 lottery balls from the prefab moving at random inside a glass box, then pulls one
 * chosen ball out along a fixed path. Showing the panel starts one HOTween tween per ball, and
 * each tween's completion starts that ball's next one, so the motion loops. GetNum starts a chain
 * of tweens: a short move to a fixed point, UpNum, then RollNum, then OutNum, which is empty.
 */
using UnityEngine;

public class cs_ngui_lottery_drawingshow: cs_ngui_base
{
	private const int INNER_BACK_DEPTH = 31;
	private const int INNER_FRONT_DEPTH = 33;
	private const int OUT_DEPTH = 41;
	private const int RADIUS = 205;
	private const int ALL_NUM = 49;
	private bool test = false;

	/// <summary>
	/// ballTween[i] holds the current tween of ball[i] and is killed before being replaced.
	/// </summary>
	GameObject[] ball = new GameObject[ALL_NUM];
	Holoville.HOTween.Tweener[] ballTween = new Holoville.HOTween.Tweener[ALL_NUM];

	/// <summary>
	/// UpNum, RollNum and the EllipseY setter all act on ball[getNum], so GetNum must run first.
	/// </summary>
	int getNum = -1;
	float ellipseY = 281;

    public cs_ngui_lottery_drawingshow( string prefab_name ): base(false, false, null)
    {
	    Debug.Log("cs_ngui_paytable_lottery("+prefab_name+")");
	    _prefabName = "inGameLottery/"+prefab_name;
	    _pixelPerfect = false;
	}

	protected override void				V_Create()
	{
		for(int i=0;i<ALL_NUM;i++)
		{
			// Child objects are named ball1 to ball49, so index i maps to name i+1.
			ball[i] = bindGameObject("glass_box/ball/ball"+(i+1) );
		}
		
		setOrder(DefNguiOrder.LOTTERY_DRAWING_SHOW );
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if( e.evnetType == NguiEventType.onClick )
		{
			return true;
		}
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		if(isVisible)
		{
			Show();		
		}
		else
		{
			Hide();
		}

	}

	public void Init()
	{
		Hide();	
	}



	public void Show()
	{
		_panelGameObj.SetActive(true);
		for(int i = 0; i < ALL_NUM; i++)
		{	
			Debug.Log(i);
			NewTween(i);
		}
	}
	public void Hide()
	{
		_panelGameObj.SetActive(false);
	}

	public void ContinueTween(Holoville.HOTween.TweenEvent parms)
	{
		// The parameter is the object[]{i} passed in NewTween's OnComplete, so the same ball gets
		// its next tween.
		int _idx = (int)((object[])parms.parms)[0];
		NewTween(_idx);
	}

	public void NewTween(int i)
	{	
		// The target falls in a ring between 125 and 205 units from the center.
		float radius = Random.Range(125, RADIUS);			//ball 離中心的距離
		float angle = Random.value * Mathf.PI * 2;			//ball 離中心的角度(弧度為單位)
		Vector3 endPos = Vector3.zero;						//ball 預設要滾動到的位置
		endPos = new Vector3(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle), 0);


		//如果ball要滾動到的位置比自己還要低就向上找另一個位置
		if(endPos.y < ball[i].transform.localPosition.y)
		{
			radius = RADIUS;
			// Moves the angle halfway toward 3π/2 on the outer rim, e.g. π/2 becomes π, giving
			// (-205, 0).
			angle = (angle-Mathf.PI*3/2)/2+Mathf.PI*3/2;
			endPos = new Vector3(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle), 0);
		}
		
		// Duration is distance over 820, so speed is constant: 410 units take 0.5 s.
		float time = Vector3.Distance(endPos, ball[i].transform.localPosition) / (RADIUS*4);
		Holoville.HOTween.EaseType type = (endPos.y < ball[i].transform.localPosition.y ? Holoville.HOTween.EaseType.EaseInSine : Holoville.HOTween.EaseType.EaseOutSine);

		//取亂數決定ball是進入或跑出glass_box裡的前後場

		ball[i].GetComponent<UISprite>().depth = Random.value > 0.5 ? 31 : 33;

			// Stops the old tween so two tweens never drive the same transform.
			if(ballTween[i] != null)
			{
				ballTween[i].Pause();
				ballTween[i].Kill();
			}

			ballTween[i] = Holoville.HOTween.HOTween.To(ball[i].transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", endPos).Ease(type).
				OnComplete(ContinueTween, new object[]{i}));
	}

	public void GetNum(int i)//指定出滾動到的號碼
	{
		getNum = i;

		if(ballTween[getNum] != null)
		{
			ballTween[getNum].Pause();
			ballTween[getNum].Kill();
		}
		
		ballTween[getNum] = Holoville.HOTween.HOTween.To(ball[getNum].transform, 0.1f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(5.999817f,127.7601f,0)).Ease(Holoville.HOTween.EaseType.Linear).
		                                                 OnComplete(UpNum));
	}

	public void UpNum()
	{
		if(ballTween[getNum] != null)
		{
			ballTween[getNum].Pause();
			ballTween[getNum].Kill();
		}
		
		ballTween[getNum] = Holoville.HOTween.HOTween.To(ball[getNum].transform, 0.1f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(5.999817f,281.0001f,0)).Ease(Holoville.HOTween.EaseType.Linear).
		                                                 OnComplete(RollNum));
	}


	public float EllipseY
	{
		get
		{
			return ellipseY;
		}
		set
		{
			ellipseY = value;
			
			// Since y²-46y+529 = (y-23)², this places the ball on an ellipse: y=281 gives x≈521,
			// y=234 gives x≈549.
			float x = Mathf.Pow(((ellipseY*ellipseY-46*ellipseY+529)*-1.3664021f+362404),0.5f);
			ball[getNum].transform.localPosition = new Vector3(x, ellipseY ,0);
		}
	}

	public void RollNum()
	{
		// Starts from 281, where UpNum left the ball, and tweens this property to 234; each set
		// moves the ball along the curve.
		ellipseY = 281;
		ballTween[getNum] = Holoville.HOTween.HOTween.To(this, 0.1f, new Holoville.HOTween.TweenParms().Prop("EllipseY",234).Ease(Holoville.HOTween.EaseType.Linear).
		                                                 OnComplete(OutNum));
	}

	public void OutNum()
	{
	}

}
