/*
 * Base for objects driven by a scatter game. The constructor stores the game and the assigned
 * object, then subscribes Reset, Create, End and OnObjTouchDown to the game's matching events, so
 * these run with the game's own lifecycle. Play is not subscribed; callers invoke it directly.
 */
using UnityEngine;

public abstract class ScatterGameObjectController
{
    protected GameObject go;
    protected PackedSprite ps;
    protected cs_ScatterGameBase game;

    public ScatterGameObjectController(cs_ScatterGameBase game, GameObject assignedObj)
    {
        this.game = game;
        game.onReset += Reset;
        game.onCreate += Create;
        game.onEnd += End;
        game.onObjTouchDown += OnObjTouchDown;
        go = assignedObj;
        // ps is null when the assigned object has no PackedSprite.
        ps = assignedObj.GetComponent<PackedSprite>();
    }

    /// <summary>
    /// 建立時重置
    /// </summary>
    public abstract void Create();

    /// <summary>
    /// 遊戲開始時初始化設定
    /// </summary>
    public abstract void Reset();

    /// <summary>
    /// 遊戲結束時所有物件的動畫
    /// </summary>
    public abstract void End();

    /// <summary>
    /// 遊戲過程動畫
    /// </summary>
    /// <param name="effect">使用何種動畫(事先於enum定義好)</param>
    /// <returns>動畫時間</returns>
    public abstract float Play(int effect = 0);

    /// <summary>
    /// 按下該物件時之效果
    /// </summary>
    /// <param name="e">事件物件之名稱</param>
    public abstract void OnTouchDown(TouchDownEvtArg e);

    /// <summary>
    /// UI腳本給予的EventHandler，判定按下之GameObject後交由OnTouchDown()處裡
    /// </summary>
    public virtual void OnObjTouchDown(GameObject obj, TouchDownEvtArg e)
    {
        // Touches are broadcast to every controller; this identity check lets each one react only
        // to its own object.
        if (obj == go)
        {
            OnTouchDown(e);
        }
    }
}
