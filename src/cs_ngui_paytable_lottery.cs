/*
 * Lottery paytable popup with the same lifecycle as the bingo one. Calling creatContent puts the
 * panel at zero scale in the lower-left. Becoming visible tweens it to full size at the centre;
 * hiding or the close button tweens it back. All methods act on _panelGameObj, so it must be set
 * before any of them are called.
 */
using UnityEngine;

public sealed class cs_ngui_paytable_lottery : cs_ngui_base
{
	const float	SHOW_TIME		= 0.3f;
	const float	HIDE_TIME		= 0.3f;

    private GameObject _btn_close;
	private int _cur_pageID;

	#region 生命周期

	public cs_ngui_paytable_lottery(string prefab_name ) : base(false, false, null)
    {
        // Only the file name is passed in; the inGame folder prefix is added here.
        _prefabName = "inGame/" + prefab_name;
		_pixelPerfect = false;
    }
    protected override void V_Create()
    {
      
        _btn_close = bindGameObject("Button_close");
        _cur_pageID = 0;


        setOrder(DefNguiOrder.PAYTABLE);
    }

    Vector2 StartPos = new Vector2(-600.0f, -171.0f);

    
    /// <summary>
    ///  事件处理。
    /// </summary>
    /// <param name="e"></param>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {

        if (e.evnetType == NguiEventType.onClick)
        {
            // Only the close button triggers an action, yet any click returns true as handled,
            // while events of other types return false.
            if (e.fromGameObj.Equals(_btn_close))
            {
                Hide();
                return true;
            }
                return true;
        }
        return false;
    }
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            Show();
        }
        else
        {          
            Hide();
        }
    }

   
   
    #endregion

    public void creatContent()
    {
        StartHide();
       
    }
    
    public void Init()
    {
       
    }
    public void Show()
    {
        // Scale and position tweens run in parallel for 0.3 seconds, keeping the current z so the
        // panel's depth does not change.
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
           .Prop("localScale", new Vector3(1, 1, 1)));
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", new Vector3(0f, 0f, _panelGameObj.transform.localPosition.z)));
    }
    public void Hide()
    {
        // Shrinks to zero while moving to (-575, -340), which is the same pose StartHide applies
        // instantly.
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
           .Prop("localScale", new Vector3(0, 0, 0)));
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", new Vector3(-575f, -340.0f, _panelGameObj.transform.localPosition.z)));
    }
     private void StartHide(  )
    {
      
        // Applied without animation so the panel starts invisible and the first Show has a start
        // point to grow from.
        _panelGameObj.transform.localScale = new Vector3(0, 0, 0);
        _panelGameObj.transform.localPosition = new Vector3(-575f, -340.0f, _panelGameObj.transform.localPosition.z);

    }

}
