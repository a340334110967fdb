/*
 * Plays the fortune theme's full-screen effects on top of the base prize manager. showOtherOverall
 * builds an overlay of a background and three fireworks, which drop in, play and then hide the
 * overlay through a chain of HOTween callbacks. showBigWinTrailer builds a background, a headline
 * and a figure and destroys them after 2.5 seconds. showOtherShow places one copy of a show
 * template. Each effect lives in its own field, which the matching hide method destroys and sets
 * to null.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_slot_prize_manager_fortune : cs_slot_prize_manager
{
    #region override

    private GameObject _obj_wealth; //big win進來特效與cs_slot_prize_manager不共用
    private GameObject _obj_wildshow;
    /// <summary>
    /// X positions of the three fireworks. The loops use posX.Length to index fireWorks, so both
    /// arrays must keep the same length.
    /// </summary>
    private int[] posX = { -300, 0, 300 };
    private GameObject[] fireWorks = new GameObject[3];

    public override void showOtherOverall()
    {
        cs_g_assetbundle_manager cs_am = cs_main.getInstance.getCsAM;

        _obj_overall = new GameObject();
        _obj_overall.transform.parent = this.gameObject.transform;
        _obj_overall.transform.localScale = new Vector3(1, 1, 1);
        _obj_overall.transform.localPosition = Vector3.zero;

        // The background is a copy of the "background" child of feverObject, stretched to 960 by
        // 630.
        GameObject Actbackground = (GameObject)GameObject.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("background").gameObject);
        Actbackground.transform.parent = _obj_overall.transform;
        Actbackground.transform.localScale = new Vector3(960, 630, 1);
        Actbackground.transform.localPosition = Vector3.zero;
        for (int i = 0; i < posX.Length; i++)
        {
            fireWorks[i] = (GameObject)GameObject.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("overall").gameObject);
            fireWorks[i].transform.parent = _obj_overall.transform;
            fireWorks[i].transform.localScale = new Vector3(1f, 1f, 1f);
            // Each firework starts at y 600. Its tween drops it to y 50 over one second with
            // EaseOutBack, which overshoots before it settles.
            fireWorks[i].transform.localPosition = new Vector3(posX[i], 600, -30f);
            //播放上升汽球,球落地後一秒開始放煙火
            TweenParms tmconfig = new TweenParms();
            tmconfig.Prop("localPosition", new Vector3(posX[i], 50, -30f));
            tmconfig.Ease(EaseType.EaseOutBack);
            // This callback is attached to each of the three tweens, so afterMoveFireWork runs
            // three times and fireWorkPlay is queued three times.
            tmconfig.OnComplete(new TweenDelegate.TweenCallback(afterMoveFireWork));
            HOTween.To(fireWorks[i].transform, 1, tmconfig);
        }
    }
    //球落地後一秒開始放煙火
    public void afterMoveFireWork()
    {
        Sequence seqShow = new Sequence(new SequenceParms().AutoKill(true));
        // 0.7 seconds after a landing, fireWorkPlay restarts the animations of all three
        // fireworks.
        seqShow.AppendInterval(0.7f);
        seqShow.AppendCallback(new TweenDelegate.TweenCallback(fireWorkPlay));
        seqShow.Play();
    }
    public void fireWorkPlay()
    {
        for (int i = 0; i < posX.Length; i++)
        {
            PackedSprite animation = (PackedSprite)fireWorks[i].GetComponent("PackedSprite");
            animation.PlayAnim(0);
        }

        Sequence seqShow = new Sequence(new SequenceParms().AutoKill(true));
        // Half a second later the overlay is only deactivated; hideOtherOverall is what destroys
        // it.
        seqShow.AppendInterval(0.5f);
        seqShow.AppendCallback(new TweenDelegate.TweenCallback(hideGameObjectOverall));
        seqShow.Play();
    }
    void hideGameObjectOverall()
    {
        // This check covers an overlay already destroyed by hideOtherOverall before the delayed
        // callback runs.
        if (_obj_overall == null)
        {
            return;
        }
        _obj_overall.SetActive(false);
    }


    public override void hideOtherOverall()
    {
        if (_obj_overall == null)
        {
            return;
        }
        Destroy(_obj_overall);
        _obj_overall = null;
    }

    public override void showOtherShow(float col, int shownumber)
    {
        // Any earlier show object is destroyed first, so only one exists at a time.
        if (_obj_wildshow != null)
        {
            hideOtherShow();
        }
        cs_g_assetbundle_manager cs_am = cs_main.getInstance.getCsAM;
        GameObject gamePrizeObject = GameObject.Find("prize_object");
        // The template is the child named "show" plus shownumber, for example show2. show1 is
        // placed at x -45 and any other at x -35.
        GameObject ShowObj = gamePrizeObject.transform.Find(String.Format("show{0}", shownumber)).gameObject; 

        _obj_wildshow = (GameObject)Instantiate(ShowObj);
        _obj_wildshow.transform.parent = this.gameObject.transform;
        _obj_wildshow.SetActive(true);
        _obj_wildshow.transform.localScale = new Vector3(1, 1, 1);
        if (shownumber==1)
        {
            _obj_wildshow.transform.localPosition = new Vector3(-45, 310, 0);
        }
        else
        {
            _obj_wildshow.transform.localPosition = new Vector3(-35, 310, 0);
        }
        PackedSprite animation = (PackedSprite)_obj_wildshow.GetComponent("PackedSprite");
        // Plays clip index 1, not 0.
        animation.PlayAnim(1);
    }

    public override void hideOtherShow()
    {
        if (_obj_wildshow == null)
        {
            return;
        }
        Destroy(_obj_wildshow);
        _obj_wildshow = null;
    }

    /// <summary>
    /// 大贏家進場大字
    /// </summary>
    public override void showBigWinTrailer()
    {
        cs_g_assetbundle_manager cs_am = cs_main.getInstance.getCsAM;
        // Any earlier trailer is destroyed before a new one is built.
        if (_obj_wealth != null)
        {
            Destroy(_obj_wealth);
            _obj_wealth = null;
        }
        _obj_wealth = new GameObject();
        _obj_wealth.transform.parent = this.gameObject.transform;
        _obj_wealth.transform.localScale = new Vector3(1, 1, 1);
        _obj_wealth.transform.localPosition = Vector3.zero;
        //背景
        GameObject PICActbackground = (GameObject)GameObject.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("background").gameObject);
        PICActbackground.transform.parent = _obj_wealth.transform;
        PICActbackground.transform.localScale = new Vector3(960, 630, 1);
        PICActbackground.transform.localPosition = Vector3.zero;
        //大字
        GameObject PICwealth_head = (GameObject)GameObject.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("wealth_head").gameObject);
        PICwealth_head.transform.parent = _obj_wealth.transform;
        PICwealth_head.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        PICwealth_head.transform.localPosition = new Vector3(0, 119, -30f);
        //小人
        GameObject PICwealth_body = (GameObject)GameObject.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("wealth_body").gameObject);
        PICwealth_body.transform.parent = _obj_wealth.transform;
        PICwealth_body.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        PICwealth_body.transform.localPosition = new Vector3(0, -170, -30f);
		//小人 頭轉動
		PackedSprite animation = (PackedSprite)PICwealth_body.GetComponent("PackedSprite");
		animation.PlayAnim(0);
		// After 2.5 seconds the sequence calls hideBigWinTrailer, which destroys whatever
		// _obj_wealth refers to at that moment.
		Sequence seqShow = new Sequence(new SequenceParms().AutoKill(true));
		seqShow.AppendInterval(2.5f);
		seqShow.AppendCallback(new TweenDelegate.TweenCallback(hideBigWinTrailer));
		seqShow.Play();
    }
    public override void hideBigWinTrailer()
    {
        if (_obj_wealth == null)
        {
            return;
        }
        Destroy(_obj_wealth);
        _obj_wealth = null;
    }

    /// <summary>
    /// Left empty here, so this override attaches nothing to obj.
    /// </summary>
    public override void addSpecailIcon(GameObject obj)
    {
    }

    /// <summary>
    /// 印鈔
    /// </summary>
    /// <param name="data">Data.</param>
    private void createSpecailIcon(TweenEvent data)
    {
        //抓父親層obj，為的是預留父親層死掉會自動掛掉繁錯誤log
        GameObject obj = (GameObject)data.parms[0];
        cs_g_assetbundle_manager cs_am = cs_main.getInstance.getCsAM;

        //生成金條
        GameObject goldBullion = (GameObject)Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("gold_bullion").gameObject);
        goldBullion.name = "gold_bullion";

        // The bullion becomes a child named gold_bullion, the name that ShowSpecailIcon and
        // hideSpecailIcon look up.
        goldBullion.transform.parent = obj.transform;
        goldBullion.transform.localPosition = Vector3.zero;
        goldBullion.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public override void ShowSpecailIcon(GameObject obj, bool isPlayer)
    {
       // Does anything only when obj has a child named gold_bullion; otherwise it returns, logging
       // when no such child is found.
       if (obj.gameObject.transform.childCount > 0)
       {
           Transform trns = obj.transform.Find("gold_bullion");
           if (trns == null)
           {
               Debug.Log("there is no trns.");
               return;
           }

           if (obj.transform.Find("gold_bullion").gameObject == null)
           {
               return;
           }
           GameObject obj_gold_bullion = (GameObject)obj.transform.Find("gold_bullion").gameObject;
           PackedSprite ps_effect_gold_bullion = (PackedSprite)obj_gold_bullion.GetComponent("PackedSprite");
           ps_effect_gold_bullion.PlayAnim(0);
           // With isPlayer set, the bullion animates at 10 frames per second and is removed after
           // 0.8 seconds; otherwise it runs at 30 and is removed after 0.1 seconds.
           ps_effect_gold_bullion.SetFramerate(isPlayer ? 10 : 30);

           Sequence seqShow = new Sequence(new SequenceParms().AutoKill(true));
           seqShow.AppendInterval(isPlayer ? 0.8f : 0.1f);

           seqShow.AppendCallback(new TweenDelegate.TweenCallbackWParms(hideSpecailIcon), new object[] { obj });
           seqShow.Play();
        }
    }

    /// <summary>
    /// 隱藏金條
    /// </summary>
    /// <param name="data">Data.</param>
    private void hideSpecailIcon(TweenEvent data)
    {
        GameObject obj = (GameObject)data.parms[0];
        // Only the bullion child is destroyed; obj itself stays.
        GameObject goldBullion = (GameObject)obj.transform.Find("gold_bullion").gameObject;
        if (goldBullion != null)
        {
            Destroy(goldBullion);
        }
    }

    #endregion
}
