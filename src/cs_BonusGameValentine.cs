/*
 * Runs a balloon-popping bonus round: the player taps floating balloons, and each pop reveals an
 * item that flies into one of four collection slots until the reward object reports the round
 * finished. Init sets up scores, icons and balloons, then calls Create once to start the bobbing
 * tweens. TouchAction marks a balloon as popped, and BangDelay then reveals the next item in the
 * reward object's order. Chained tween callbacks (DropComplete, Drift, DriftComplete) animate the
 * item into its slot. When the finishing slot fills, EndDelay reveals the remaining balloons and
 * End reports the result. Reset destroys every "(Clone)" object so the next Init starts clean.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using Holoville.HOTween;


public class cs_BonusGameValentine : cs_AbstractBonusGameBase
{
    /// <summary>
    /// Built fresh on every Init and cleared in Close, so Close must come after End has used it.
    /// </summary>
    private cs_BonusRewardValentine _bonusRewardValentine = null;

	private const int MAX_BALLOON_NUM = 17;

	/// <summary>
	/// How many of the 17 balloons are active this round; balloons at this index or above are
	/// hidden by InitBalloon.
	/// </summary>
	private int _nShowBalloonNum = 0;

	private GameObject[] _listBalloon = new GameObject[MAX_BALLOON_NUM];

    /// <summary>
    /// One endless yoyo bob tween per balloon, built in Create.
    /// </summary>
    private Sequence[] _listSeq = new Sequence[MAX_BALLOON_NUM];

    /// <summary>
    /// Set on the first Down touch of a balloon so it can pop only once; EndDelay uses the unset
    /// entries to find unpopped balloons.
    /// </summary>
    private bool[] _bIsBang = new bool[MAX_BALLOON_NUM];

    /// <summary>
    /// Set from IsFinish on each pop; it blocks further touches and lets DriftComplete award the
    /// score.
    /// </summary>
    private bool _bIsEnd = false;

    /// <summary>
    /// Counts items actually revealed in BangDelay and is used as the reveal-order index; it lags
    /// _nSelectedCountOnTime by the 0.4s BangDelay wait.
    /// </summary>
    private int _nSelectedCount = 0;

    /// <summary>
    /// Incremented at touch time and passed to IsFinish, so the end is decided before the popped
    /// item has been shown.
    /// </summary>
    private int _nSelectedCountOnTime = 0;

    private GameObject _objArrow;

    private GameObject _objTip;

    /// <summary>
    /// Items collected per slot (0-3); the count plus one picks the next target child, for example
    /// "heart2" for the second heart.
    /// </summary>
    private int[] _vnCollectNum = new int[4];

    private GameObject[] _vScore = new GameObject[4];

	private int[] _nScore = new int[4];

    private GameObject[] _objUpIcon = new GameObject[4];

	/// <summary>
	/// Indexed by 1-based item type (1-5) and filled from IconName2; entry 0 is left unset.
	/// </summary>
	private GameObject[] _objBigItem = new GameObject[6];

    /// <summary>
    /// Both tables are indexed by itemType - 1; IconName1 names the slot icon objects and IconName2
    /// names their numbered target children.
    /// </summary>
    private string[] IconName1 = new string[] { "heart", "man", "woman1", "wing", "woman2" };
	private string[] IconName2 = new string[] { "heart", "tie", "flower", "wing", "shell" };
	
	private PackedSprite[] psUpIcon = new PackedSprite[4];
	
	/// <summary>
	/// Per-slot looping fade of the icon's back sprite, from alpha 0 to 1 and back to 0 over 1s; it
	/// is restarted only when a slot is one item short.
	/// </summary>
	private Sequence[] seqUpIcon = new Sequence[4];

    public cs_BonusGameValentine() : base()
    {

    }

    /// <summary>
    /// Reads _listBalloon, so it depends on InitBalloon having run first, which Init ensures by
    /// calling it only after InitBalloon. Each balloon bobs 20 units down and back every 0.7s, and
    /// a random 0.2-1.0s start delay keeps the balloons out of step.
    /// </summary>
    public override void Create()
    {
		_isStart = false;


		
		HOTween.Init(true, true, true);

        Debug.Log("start valentine");
		for (int i = 0; i < MAX_BALLOON_NUM; ++i)
		{

			Transform trans = _listBalloon[i].transform;

				
			_listSeq[i] = new Sequence(new SequenceParms().Loops(-1, LoopType.Yoyo));

			
			_listSeq[i].Append(
				HOTween.To(trans, 0.7f, new TweenParms().Ease(EaseType.EaseInOutSine).
					                                     Prop("localPosition", new Vector3(trans.localPosition.x,trans.localPosition.y - 20,trans.localPosition.z))
					                                     
					       ));
			

			StartCoroutine(RandomDelay(_listSeq[i]));
		}

        _isCreate = true;
    }

    IEnumerator HideDelay()
    {
        yield return new WaitForSeconds(1.5f);

        if (_objTip.activeSelf)
            _objTip.SetActive(false);
    }

    /// <summary>
    /// Order matters here: the reward object must exist before scores and icons are placed, and
    /// balloons must be looked up before Create builds their tweens.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (GameConfig.DEBUG) Debug.Log("Play : " + gamePlay);
        if (GameConfig.DEBUG) Debug.Log("gameLevel : " + gameLevel);
        if (GameConfig.DEBUG) Debug.Log("gamePlay : " + gamePlay);
        if (GameConfig.DEBUG)
            for (int i = 0; i < rewardParams.Length; i++)
                Debug.Log("rewardParams " + i + " : " + rewardParams[i]);
        if (GameConfig.DEBUG) Debug.Log("maxContainerNum : " + maxContainerNum);


        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

        _bonusRewardValentine = new cs_BonusRewardValentine(gameLevel, gamePlay, rewardParams, maxContainerNum);

        _bIsEnd = false;
        _nSelectedCount = 0;
        _nSelectedCountOnTime = 0;

        //箭头
        _objArrow = _foreground.transform.Find("arrow").gameObject;
        _objArrow.SetActive(false);

        // Clear per-round state left from a previous round.
        for (int i = 0; i < MAX_BALLOON_NUM; ++i)
        {
            _bIsBang[i] = false;
        }
        for (int i = 0; i < 4; ++i)
        {
            _vnCollectNum[i] = 0;
        }

        for (int i = 0; i < 4; i++)
        {
            //分数
            _vScore[i] = GameObject.Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
            _vScore[i].transform.parent = _middle.transform;
            _nScore[i] = _bonusRewardValentine.GetItemScore(_bonusRewardValentine.GetItemType(i));
			
            ShowScore(_vScore[i], _nScore[i]);
            if (GameConfig.DEBUG)
                Debug.Log("_nScore " + i + " : " + _nScore[i]);
			
            SetScoreColorByStr(_vScore[i], "purple");
            _vScore[i].transform.position = _middle.transform.Find("icon").Find("icon" + ((i + 1).ToString())).position;
            _vScore[i].transform.Translate(-9, -46, -2);
            _vScore[i].transform.localScale = new Vector3(0.85f, 0.85f, 1);
            // Shifts wider numbers right so they line up with the icon; for example 250 fails the
            // > 1000 test and passes > 100, so it moves 50 units right.
            if (_nScore[i] > 1000)
                _vScore[i].transform.localPosition += new Vector3(75, 0, 0);
            else if (_nScore[i] > 100)
                _vScore[i].transform.localPosition += new Vector3(50, 0, 0);
            else if (_nScore[i] > 10)
                _vScore[i].transform.localPosition += new Vector3(25, 0, 0);
        }


        // Big items are stored under their 1-based type, so the loop runs i = 1..5 and reads
        // IconName2[i - 1].
        for (int i = 1; i < 1 + 5; ++i)
        {
            string temp1 = string.Empty;

            temp1 = IconName2[i - 1];
            _objBigItem[i] = _middle.transform.Find("big").Find(temp1).gameObject;
        }
		
		_objTip = _foreground.transform.Find("NGUI_Tip").gameObject;

		 _nShowBalloonNum = _bonusRewardValentine.GetBalloonNum();
        InitPosition();

        InitBalloon();

        if (!_isCreate)
        {
            Create();
        }
		
    }

    /// <summary>
    /// For each of the four slots, the item type picks which icon object is used, and that icon is
    /// moved onto the slot's "iconN" anchor. Its blink sprite starts transparent, and the blink
    /// sequence is left for DriftComplete to restart.
    /// </summary>
    private void InitPosition()
    {

        for(int i = 0; i < 4; i++){
			int itemType = _bonusRewardValentine.GetItemType(i);
			string temp1 = string.Empty;
			temp1 = IconName1[itemType - 1];
			_objUpIcon[i] = _middle.transform.Find(temp1).gameObject;
			psUpIcon[i] = _objUpIcon[i].transform.Find("back").gameObject.GetComponent<PackedSprite>();
			psUpIcon[i].Color = new Color(psUpIcon[i].color.r,psUpIcon[i].color.g,psUpIcon[i].color.b,0);
			
			_middle.transform.Find(temp1).position = _middle.transform.Find("icon").Find("icon" + (i + 1).ToString()).position;

            seqUpIcon[i] = new Sequence(new SequenceParms().Loops(-1));

            seqUpIcon[i].Append(
				HOTween.To(psUpIcon[i], 0.5f, new TweenParms().Ease(EaseType.Linear).
				                                     Prop("Color", new Color(psUpIcon[i].color.r,psUpIcon[i].color.g,psUpIcon[i].color.b,1)))
			                );

			seqUpIcon[i].Append(
				HOTween.To(psUpIcon[i], 0.5f, new TweenParms().Ease(EaseType.Linear).
				                                     Prop("Color", new Color(psUpIcon[i].color.r,psUpIcon[i].color.g,psUpIcon[i].color.b,0)))
			                );
		}
    }

    private void InitBalloon()
    {
        Debug.Log("InitBalloon!");
        // Balloons are looked up by name "Balloon1".."Balloon17"; TouchAction parses the same
        // naming back into an index.
        for (int i = 0; i < MAX_BALLOON_NUM; ++i)
        {
            _listBalloon[i] = _foreground.transform.Find("Balloon" + (i + 1).ToString()).gameObject;

            if (i >= _nShowBalloonNum)
                _listBalloon[i].SetActive(false);
        }
    }

    IEnumerator RandomDelay(Sequence seq)
    {
        // The sum of two ranges gives a 0.2-1.0s delay.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f) + UnityEngine.Random.Range(0.1f, 0.5f));
        seq.Play();
    }

    public override void Play()
    {
        _isStart = true;
        Debug.Log("play");
    }

    /// <summary>
    /// Ignores touches once the round is over or before Play. On a Down, it marks the balloon,
    /// fires an arrow, schedules the pop and asks the reward object whether this pop ends the
    /// round.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        if (_bIsEnd)
            return;

        GameObject go = Param._gameObject.transform.parent.gameObject;
        // The touch box is a child of the balloon, so the parent name is parsed: "Balloon12" gives
        // 12, then 11 after the subtraction.
        int index = int.Parse(go.name.Substring("Balloon".Length, go.name.Length - "Balloon".Length));
        index = index - 1;

        if (!_isStart)
        {
            return;
        }
		
        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
                if (_bIsBang[index])
                    return;
                _bIsBang[index] = true;
			
			if(_objTip.activeSelf)
				_objTip.SetActive(false);
			
                ++_nSelectedCountOnTime;

                // The 246 offset is the same one BangDelay uses for the item spawn, so the arrow
                // and the item meet at one point.
                Vector3 vec = go.transform.position + new Vector3(0, 246, 0);
                GameObject arrow = GameObject.Instantiate(_objArrow) as GameObject;
                // The arrow starts below and to the right at (+360, -180) and flies to (-40, +160)
                // while shrinking to half scale; ArrowComplete destroys the clone when this first
                // tween ends.
                arrow.transform.position = new Vector3(vec.x + 360, vec.y - 180, vec.z - 5);

                Sequence seqArrow = new Sequence(new SequenceParms().Loops(1));

                seqArrow.Append(
				    HOTween.To(arrow.transform, 0.4f, new TweenParms().Ease(EaseType.Linear).
					                                Prop("position", new Vector3(vec.x - 40, vec.y + 160, vec.z + 0.1f)).OnComplete(ArrowComplete, arrow).Prop("localScale", new Vector3(0.5f, 0.5f, 1)))
			                );

                PackedSprite ps = arrow.GetComponent<PackedSprite>();

                // A separate tween run alongside the flight that fades the arrow to 0.4 alpha.
                HOTween.To(ps, 0.4f, new TweenParms().Ease(EaseType.Linear).Prop("Color", new Color(ps.color.r,ps.color.g,ps.color.b, 0.4f)));
                seqArrow.Append(
                    HOTween.To(arrow.transform, 0.5f, new TweenParms().Ease(EaseType.Linear).Prop("position", arrow.transform.position).Delay(0.5f)));

                seqArrow.Play();


                arrow.SetActive(true);

                PackedSprite pSprite = go.GetComponent<PackedSprite>();
                // Hides the balloon once its pop animation finishes.
                pSprite.SetAnimCompleteDelegate(AnimFinished);

                StartCoroutine(BangDelay(pSprite, go));

                // Uses the touch-time count, so a second tap during the 0.4s BangDelay wait is
                // still measured against the right total.
                _bIsEnd = _bonusRewardValentine.IsFinish(_nSelectedCountOnTime);

                break;
            case "Up":
                break;
        }
    }

    /// <summary>
    /// Waits 0.1s, plays the pop and its sound, and waits 0.3s more before showing the item. The
    /// item type comes from reveal order (_nSelectedCount), not from which balloon was hit.
    /// </summary>
    IEnumerator BangDelay(PackedSprite pkBalloon, GameObject objCollider)
    {
        yield return new WaitForSeconds(0.1f);
        pkBalloon.PlayAnim(0);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);

        yield return new WaitForSeconds(0.3f);

        GameObject objTemp = null;
        Vector3 vecTemp = Vector3.zero;
        int nShowIndex = 0;

        int nShowItemType = _bonusRewardValentine.GetBalloonItem(_nSelectedCount);
        GameObject objBig = _objBigItem[nShowItemType];
        objTemp = _middle.transform.Find(IconName1[nShowItemType - 1] + "_solid").gameObject;
		// Maps the 1-based item type to the slot (0-3) that collects it.
		nShowIndex = _bonusRewardValentine.GetShowIndexByIconType(nShowItemType);
		
        Debug.Log(IconName1[nShowItemType - 1] + " " + IconName2[nShowItemType - 1]);
        // The target is the next free numbered child of the slot's icon; it is read before the
        // count is incremented.
        vecTemp = _middle.transform.Find(IconName1[nShowItemType - 1]).Find(IconName2[nShowItemType - 1] + (_vnCollectNum[nShowIndex] + 1).ToString()).position;
        ++_vnCollectNum[nShowIndex];
        ++_nSelectedCount;
        GameObject objItem = GameObject.Instantiate(objBig) as GameObject;
        objItem.transform.parent = _foreground.transform;
        objItem.transform.position = objCollider.transform.position + new Vector3(0, 246, 0);
        objItem.transform.Translate(0, 70, -5);

        // The steps chain: pop up 50 units, elastic drop back with a shine (DropComplete), then a
        // 0.6s hold whose end starts Drift. Last comes a 0.6s shrink to 0.3 that runs at the same
        // time as Drift's 0.6s path and ends in DriftComplete.
        Sequence seq = new Sequence(new SequenceParms().Loops(1));

        seq.Append(
				HOTween.To(objItem.transform, 0.2f, new TweenParms().Ease(EaseType.EaseOutExpo).
					                             Prop("localPosition", new Vector3(objItem.transform.localPosition.x,objItem.transform.localPosition.y + 50, objItem.transform.localPosition.z))
					       ));
        // The target is the spawn position, captured before the sequence runs, so this step drops
        // the item back down after the rise.
        seq.Append(
				HOTween.To(objItem.transform, 0.4f, new TweenParms().Ease(EaseType.EaseOutElastic).
                           Prop("localPosition", new Vector3(objItem.transform.localPosition.x, objItem.transform.localPosition.y, objItem.transform.localPosition.z)).OnComplete(DropComplete, objItem).Delay(0)));
        seq.Append(
				HOTween.To(objItem.transform, 0.6f, new TweenParms().Ease(EaseType.EaseOutElastic).
				           Prop("localPosition", new Vector3(objItem.transform.localPosition.x,objItem.transform.localPosition.y,objItem.transform.localPosition.z)).OnComplete(Drift, objItem, vecTemp).Delay(0)));

        seq.Append(
				HOTween.To(objItem.transform, 0.6f, new TweenParms().Ease(EaseType.EaseInOutQuart).
				           Prop("localScale", new Vector3(0.3f, 0.3f, 1)).OnComplete(DriftComplete, objTemp, vecTemp, _objUpIcon[nShowIndex],nShowIndex ,_vnCollectNum[nShowIndex]).Delay(0)));

		seq.Play();

    }

    private void AnimFinished(SpriteBase sp)
    {
        sp.gameObject.SetActive(false);
    }

	private void ArrowComplete(TweenEvent e)
	{
		GameObject obj = (GameObject)((object[])e.parms)[0];
		obj.SetActive(false);
		
		UnityEngine.GameObject.Destroy(obj);
	}
	
    /// <summary>
    /// Plays a one-shot shine clone at the item's landing spot; AnimFinished hides it when the
    /// animation ends.
    /// </summary>
    private void DropComplete(TweenEvent e)
    {
        GameObject obj = (GameObject)((object[])e.parms)[0];
		
		GameObject objShine = _middle.transform.Find("big").Find("shine").gameObject;
		GameObject objNameClone = GameObject.Instantiate(objShine) as GameObject;
		
		objNameClone.transform.parent = obj.transform.parent; 
		objNameClone.transform.position = obj.transform.position;
		
		PackedSprite sp = objNameClone.GetComponent<PackedSprite>();
		sp.SetAnimCompleteDelegate(AnimFinished);
		sp.PlayAnim(0);
		
		
    }

    /// <summary>
    /// Moves the item along a quadratic Bezier curve from its current position to the slot target.
    /// The control point is 200-300 units from the midpoint at a random angle, so each flight
    /// curves differently. The 20 steps of 0.03s add up to 0.6s, and the last step hides the item.
    /// </summary>
    private void Drift(TweenEvent e)
    {
		GameObject objItem = (GameObject)((object[])e.parms)[0];
		Vector3 vec = (Vector3)((object[])e.parms)[1];
		
		Vector2 vec2 = new Vector2(objItem.transform.position.x,objItem.transform.position.y);
		Vector2 vec3 = new Vector2((vec2.x + vec.x) / 2,(vec2.y + vec.y) / 2);
		
		Vector2 newVec = cs_BonusGameBase.GetPointInCircle(vec3, Random.Range(200, 300), Random.Range(0f, 360f));

		Sequence seq = new Sequence();
		
        for (int i = 1; i <= 20; i++)
        {
            Vector2 bezier = cs_BonusGameBase.getBezier2(vec2, newVec, vec, i * 0.05f);
            TweenParms param = new TweenParms();
			if(i == 20)
				param.OnComplete (TweenComplete,objItem);
			
                
            param.Prop("position", new Vector3(bezier.x, bezier.y, objItem.transform.position.z));

            Tweener t = HOTween.To(objItem.transform, 0.03f, param);
            seq.Append(t);
        }
        seq.Play ();

    }

    private void TweenComplete(TweenEvent e)
    {
        GameObject obj = ((object[])e.parms)[0] as GameObject;
        obj.SetActive(false);
    }

    /// <summary>
    /// Parameters come in the order of the OnComplete call in BangDelay: 0 is the solid icon, 1 is
    /// the target, 3 is the slot and 4 is the count after collection. A solid icon clone is placed
    /// at the target, slightly in front (z - 2), to show the filled position.
    /// </summary>
    private void DriftComplete(TweenEvent e)
    {
		GameObject objItem = (GameObject)((object[])e.parms)[0];
		Vector3 vec = (Vector3)((object[])e.parms)[1];
		int nIndex = (int)((object[])e.parms)[3];
		int nNum = (int)((object[])e.parms)[4];
		
		GameObject objTemp = GameObject.Instantiate(objItem) as GameObject;
		objTemp.transform.parent = objItem.transform.parent;
		objTemp.transform.position = new Vector3(vec.x, vec.y, vec.z - 2);

		int nTempIndex = _bonusRewardValentine.GetItemType(nIndex);
		int nIconNum = _bonusRewardValentine.GetItemNumByType(nTempIndex); 
		// With one item still needed, for example 2 of 3 collected, the slot icon starts blinking.
		if (nIconNum - 1 == nNum)
		{
			seqUpIcon[nIndex].Restart();
		}
		
		// Only a full slot in a finished round awards its score and starts the end sequence, so
		// this branch is meant to run once per round.
		if (_bIsEnd)
			if (nIconNum == nNum)
			{
				SetScoreColorByStr(_vScore[nIndex], "yellow");
				
				HOTween.From(_vScore[nIndex].transform, 1.5f, new TweenParms().Ease(EaseType.EaseOutElastic).Prop("position", new Vector3(_vScore[nIndex].transform.position.x, _vScore[nIndex].transform.position.y + 50, _vScore[nIndex].transform.position.z)));

                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);

                _bonusRewardValentine.AddPlayerGotScore(_nScore[nIndex]);
				
				StartCoroutine(EndDelay());
			}
    }

    /// <summary>
    /// After 1.5s, each unpopped balloon gets the item it would have revealed, continuing the
    /// reveal order from _nSelectedCount. The items fade in to 0.7 alpha as children of the
    /// balloon. After a further 2.5s the round ends.
    /// </summary>
    IEnumerator EndDelay()
    {
        yield return new WaitForSeconds(1.5f);

        int nStep = 0;
        for (int i = 0; i < MAX_BALLOON_NUM; ++i)
        {
            if (!_bIsBang[i])
            {
                GameObject obj = null;
				
				int nShowItemType = _bonusRewardValentine.GetBalloonItem(_nSelectedCount + nStep++);
		        obj = _objBigItem[nShowItemType];
                if (obj == null)
                    continue;
				
			    GameObject objItem = GameObject.Instantiate(obj) as GameObject;
				
				
			    objItem.transform.parent = _listBalloon[i].transform;
                PackedSprite ps = objItem.GetComponent<PackedSprite>();
                ps.Color = new Color(ps.color.r,ps.color.g,ps.color.b, 0);
				
			    objItem.transform.position = new Vector3(_listBalloon[i].transform.position.x,_listBalloon[i].transform.position.y + 90,_listBalloon[i].transform.position.z) + new Vector3(0, 246,0);

                HOTween.To(ps, 1.0f, "Color", new Color(ps.color.r,ps.color.g,ps.color.b,0.7f));
            }
        }
        yield return new WaitForSeconds(2.5f);

        End();
    }

    /// <summary>
    /// Shows the result panel, reports the total to the server and clears the start and end flags.
    /// It then starts the base class's CheckSkipEnd coroutine by name.
    /// </summary>
    public override void End()
    {

        _bonusGame_info.SetEndInfo(_bonusRewardValentine.GetPlayerGotScore(), _bonusRewardValentine.GetLineBet());
        _bonusGame_info.visible = true;
        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardValentine.GetPlayerNowTotalReward());
        _isStart = false;
        _bIsEnd = false;
        StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Reset runs before the reward object is released, because the leave message still reads the
    /// total from it.
    /// </summary>
    public override void Close()
    {
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardValentine.GetPlayerNowTotalReward());
        _bonusRewardValentine = null;
        //显示slot界面
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Relies on Init having run, since it uses the balloon list and the blink sequences. Every
    /// spawned object is a clone whose name ends in "(Clone)", so deleting by that suffix clears
    /// arrows, items, shines and scores from the three places they are parented.
    /// </summary>
    public override void Reset()
    {
        _bonusGame_info.SetStartInfo();
        
        GameObject temp;
        for (int i = _foreground.transform.childCount - 1; i >= 0; i--)
        {
            temp = _foreground.transform.GetChild(i).gameObject;
            if (temp.name.EndsWith("(Clone)"))
            {
                GameObject.Destroy(temp);
            }
        }

        for (int i = _middle.transform.childCount - 1; i >= 0; i--)
        {
            temp = _middle.transform.GetChild(i).gameObject;
            if (temp.name.EndsWith("(Clone)"))
            {
                GameObject.Destroy(temp);
            }
        }

        for (int i = 0; i < _listBalloon.Length; ++i)
        {
			_listBalloon[i].SetActive(true);
			_listBalloon[i].GetComponent<PackedSprite>().RevertToStatic();
		
			for (int j = _listBalloon[i].transform.childCount - 1; j >= 0; j--)
	        {
	            temp = _listBalloon[i].transform.GetChild(j).gameObject;
	            if (temp.name.EndsWith("(Clone)"))
	            {
	                GameObject.Destroy(temp);
	            }
        	}
		}

        // Parks every slot icon off screen; InitPosition moves the four in use back to their
        // anchors.
        for (int i = 0; i < IconName1.Length; i++)
        {
            _middle.transform.Find(IconName1[i]).gameObject.transform.position = new Vector3(-800,600,-26.25424f);
        }
		
		for (int i = 0; i < seqUpIcon.Length; i++)
		{
            seqUpIcon[i].Kill();
			psUpIcon[i].Color = new Color(psUpIcon[i].color.r,psUpIcon[i].color.g,psUpIcon[i].color.b,0);
		}
    }

    public override void SetAutoEndScore()
    {
        _bonusRewardValentine.SetPlayerAutoScore();
    }
}
