/*
 * Bingo paytable popup that zooms in to the centre and shrinks back to a corner. creatContent
 * snaps the panel to its hidden state. After that, V_postVisible or a click on the close button
 * plays the Show or Hide tweens. All motion acts on the base class's _panelGameObj transform,
 * which must already exist when any of these methods run.
 */
using UnityEngine;


public class cs_ngui_paytable_bingo : cs_ngui_base
{
	const float	SHOW_TIME		= 0.3f;
	const float	HIDE_TIME		= 0.3f;

    private GameObject _btn_close;
	private int _cur_pageID;

	#region 生命周期

	public cs_ngui_paytable_bingo(string prefab_name ) : base(false, false, null)
    {
        Debug.Log("cs_ngui_paytable_bingo(" + prefab_name + ")");
        // The prefab is looked up under the inGame folder, so callers pass only the name inside
        // that folder.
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
            // A click on the close button starts the hide tween, but every other click is also
            // reported as handled by returning true; only non-click events return false.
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
        // Both tweens start together and last 0.3 seconds, growing the panel from zero to full
        // scale while sliding it to (0, 0); z is read from the current position so the panel keeps
        // its depth.
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
           .Prop("localScale", new Vector3(1, 1, 1)));
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", new Vector3(0f, 0f, _panelGameObj.transform.localPosition.z)));
    }
    public void Hide()
    {
        // Plays the reverse of Show over the same 0.3 seconds, ending at zero scale at (-575,
        // -340), the same state StartHide sets.
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
           .Prop("localScale", new Vector3(0, 0, 0)));
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", new Vector3(-575f, -340.0f, _panelGameObj.transform.localPosition.z)));
    }
     private void StartHide(  )
    {
      
        // Sets the hidden state at once, with no tween, so the first Show grows the panel out of
        // that corner.
        _panelGameObj.transform.localScale = new Vector3(0, 0, 0);
        _panelGameObj.transform.localPosition = new Vector3(-575f, -340.0f, _panelGameObj.transform.localPosition.z);

    }

}
