/*
 * Runs a side-scrolling bonus round: a pig moves between three lanes by touch, collects bags that
 * scroll past, then a house is built and the round reports its reward. Play starts the ChangeStep
 * coroutine, which chains the states story, run, waitMap, build and gameover by starting the next
 * state's coroutine. TouchAction steers the pig, TriggerAction opens the bag it touches, and
 * updateItemBoard counts pickups until the reward object's item number is reached. FixedUpdate
 * destroys finished bags. Every score and item choice comes from the cs_BonusRewardThreeLittlePigs
 * created in Init, so Init must run before Play.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

//3小猪
public class cs_BonusGameThreeLittlePigs : cs_AbstractBonusGameBase
{
    /// <summary>
    /// Phases of the round; TouchAction and TriggerAction only act in run (and, for touch,
    /// waitMap), and FixedUpdate does nothing in story and gameover.
    /// </summary>
    private enum proc
    {
        story,
        run,
        waitMap,
        build,
        gameover
    }

    /// <summary>
    /// Made fresh by each Init and set to null by Close, so score, item and house queries only work
    /// between those calls.
    /// </summary>
    private cs_BonusRewardThreeLittlePigs _bonusRewardThreeLittlePigs = null;

    /// <summary>
    /// Two background pieces that loopMap scrolls side by side to fake endless running.
    /// </summary>
    private GameObject _map = null;
    private GameObject _map1 = null;
    private GameObject _story = null;
    private GameObject _pig = null;
    private GameObject _buildAni = null;

    private GameObject _boardScore;

    /// <summary>
    /// One object per house type; the index is the value returned by GetHouse in showHouse.
    /// </summary>
    private GameObject[] _aryHouse = new GameObject[3];
    private GameObject _tipsWord;
    private ItemBoard[] _aryItemBaord = new ItemBoard[3];

    private proc _state = proc.story;
    private int _bagID = 0;
    /// <summary>
    /// Bags on screen; each is added by createBag and removed by FixedUpdate once its isOver flag
    /// is set.
    /// </summary>
    private System.Collections.Generic.List<Bag> _listBag = new System.Collections.Generic.List<Bag>();

    /// <summary>
    /// Spawn points of the three bag lanes, all at x 750 so bags enter from the right.
    /// </summary>
    private Vector3[] _bagPos = new Vector3[3]{new Vector3(750.0f, 140.0f, 0.0f),
                                               new Vector3(750.0f, -30.0f, 0.0f),
                                               new Vector3(750.0f, -210.0f, 0.0f)};

    private int _houseType = 0;
    /// <summary>
    /// Bags collected so far this round; also the pickup index passed to GetScore and GetItem
    /// before it is incremented.
    /// </summary>
    private int _getBagNum = 0;
    private int _totalScore = 0;

    /// <summary>
    /// Cleared by TriggerAction when a bag opens and set again by updateItemBoard.
    /// </summary>
    private bool _canGetNextItem = true;
    
    void Update () 
    {
    }

    void Start()
    {
        // When nothing has called Init before Start, the round sets itself up with level 1, a
        // gamePlay value from 1 to 6 (Random.Range with int bounds excludes 7) and fixed reward
        // parameters.
        if (!_isCreate)
        {
            int [] rewardParams = new int[]{
                800,4,100,8
            };

            Init(1,UnityEngine.Random.Range(1,7),rewardParams,10);
        }
    }

    void FixedUpdate ()
    {
        if (_state == proc.story || _state == proc.gameover){
			return;

		}
  
        // Bags whose move or open sequence has finished are destroyed and dropped from the list.
        for (int i = 0; i < _listBag.Count; i++){
            Bag tmpBag = _listBag[i];
            if(tmpBag.isOver){
                tmpBag.clean();
                _listBag.Remove(tmpBag);
            }
        }
    }

    IEnumerator ChangeStep(proc step)
    {
        // The state is set before any wait, so the run loop and the touch and trigger guards see
        // the new phase at once.
        _state = step;
        switch(step)
        {
            case proc.story:
                // Intro takes 0.2 + 2 + 0.5 + 1 + 0.5 = 4.2 s: story panel, tip fade in then out,
                // pig slides in, map starts scrolling, then run begins.
                yield return new WaitForSeconds(0.2f);
                playSotry(0);
                yield return new WaitForSeconds(2.0f);
                _story.SetActive(false);
                showTips(true,0.0f);
                yield return new WaitForSeconds(0.5f);
                showTips(false,1.0f);
                yield return new WaitForSeconds(1.0f);
                pigReady();
                yield return new WaitForSeconds(0.5f);
                loopMap();
                StartCoroutine(ChangeStep(proc.run));
                break;

            case proc.run:
                // Spawns one or two bags every 1.5 s until the state leaves run or updateItemBoard
                // stops every coroutine.
                while(_state == proc.run)
                {  
                    createBag();
                    yield return new WaitForSeconds(1.5f);
                }
                break;

            case proc.waitMap:
                // Two seconds for bags still on screen to finish before building.
                yield return new WaitForSeconds(2.0f);
                StartCoroutine(ChangeStep(proc.build));
                break;

            case proc.build:
                // Stops the infinite scrolling tweens so the house stands on a still background.
                HOTween.Kill(_map.transform);
                HOTween.Kill(_map1.transform);
                // building's tween completes after 1.0 s and calls showHouse, so _houseType is
                // already set when playSotry reads it 2.5 s later.
                building();
                yield return new WaitForSeconds(1.5f);

                // Stops the sound started in building.
                cs_main.getInstance.getCsAudioM.stopEffectSound("bonus_" + 2);
                pigGoHome();
                yield return new WaitForSeconds(1.5f);

                // Story frames 1 to 3 match house types 0 to 2; frame 0 is the intro.
                playSotry(_houseType + 1);

                // House type 2 plays one ending sound and the other types share another.
                if (_houseType == 2){
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 3, false);
                
                }else{
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 4, false);

                }

                yield return new WaitForSeconds(2.0f);

                StartCoroutine(ChangeStep(proc.gameover));
                break;

            case proc.gameover:
                    End();
                    break;
        }
    }

    IEnumerator updateItemBoard(int itemID)
    {
        // StartCoroutine runs this body at once up to yield break, so the count, board and pickup
        // flag are updated in the same frame as the trigger.
        _getBagNum ++;
        _aryItemBaord[itemID].getItem();
        _canGetNextItem= true;

        // Reaching the reward's item number ends collecting: StopAllCoroutines also ends the run
        // spawn loop, then waitMap leads to build.
        if ( _getBagNum >= _bonusRewardThreeLittlePigs.GetItemNumber()){
            StopAllCoroutines ();
            StartCoroutine(ChangeStep(proc.waitMap));
        }

        yield break;
    }

    private void ScoreJump(bool isHouseScore = false)
    {
        // A bag pickup scores by pickup index; the house score comes from GetHouseScore and plays
        // its own sound.
        int value = 0;
        if (!isHouseScore){
            value = _bonusRewardThreeLittlePigs.GetScore(_getBagNum);

        }else{
            value = _bonusRewardThreeLittlePigs.GetHouseScore();
            cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 5, false);

        }

        // A popup copy of the _score prefab is placed relative to the pig, so it appears beside
        // the pig wherever it is.
        GameObject score = (GameObject)Instantiate(_score);
        score.transform.parent = _pig.transform;
        score.transform.localScale = Vector3.one;
                
        score.transform.localPosition = new Vector3(100.0f,120.0f,-5.0f);
               
        SetScoreColor(score,0);
        ShowScore(score,value,"WestEffectPop");

        // The running total both feeds the score board and is reported to the reward object, which
        // End later reads back.
        _totalScore += value;
        _bonusRewardThreeLittlePigs.AddPlayerGotScore(value);
        ShowScore(_boardScore,_totalScore);
    }

    private void showTips(bool isShow, float time = 0.0f)
    {
        // Tweens only the alpha to 1 or 0 over time seconds; with time 0 the change lands at once.
        int value = (isShow ? 1: 0);
        PackedSprite ps = _tipsWord.GetComponent<PackedSprite>();
        TweenParms parms = new TweenParms();
        parms.Prop("Color",new Color(1.0f,1.0f,1.0f,value));
        parms.Ease(EaseType.Linear);
        
        HOTween.To(ps,time,parms);
    }

    private void playSotry(int index)
    {
        _story.SetActive(true);
        // Shows frame index of the story animation, then drops the panel from double size to
        // normal with a 0.7 s bounce.
        _story.transform.GetComponent<PackedSprite>().PlayAnim("story",index);

        _story.transform.localScale = new Vector3(2.0f,2.0f,2.0f);
        _story.SetActive(true);
        
        TweenParms parms = new TweenParms();
        parms.Prop("localScale",Vector3.one);
        parms.Ease(EaseType.EaseOutBounce);
        
        HOTween.To(_story.transform,0.7f,parms);
    }

    void pigReady()
    {
        // Pig starts off screen at x -800 and slides to x -250 in the middle lane over 0.5 s.
        _pig.transform.localPosition = new Vector3(-800.0f,0.0f,-10.0f);

        TweenParms parms = new TweenParms();
        parms.Prop("localPosition",new Vector3(-250.0f,0.0f,-10.0f));
        parms.Ease(EaseType.Linear);
        
        HOTween.To(_pig.transform,0.5f,parms);    
    }

    private void loopMap()
    {
        TweenParms parms0 = new TweenParms();
        TweenParms parms1 = new TweenParms();

        // Bg0 moves from 0 to -1280 while Bg1 moves from its start to 0, both in 1.5 s and
        // restarting forever, so one piece always fills the view.
        parms0.Prop("localPosition",new Vector3(-1280.0f,0.0f,0.0f)).Loops(-1,LoopType.Restart);
        parms0.Ease(EaseType.Linear);
        
        parms1.Prop("localPosition",new Vector3(0.0f,0.0f,0.0f)).Loops(-1,LoopType.Restart);
        parms1.Ease(EaseType.Linear);

        HOTween.To(_map.transform,1.5f,parms0);
        HOTween.To(_map1.transform,1.5f,parms1);
    }

    private void createBag()
    {
        // Random.Range with ints excludes the upper bound, so one or two bags spawn.
        int count  = UnityEngine.Random.Range(1,3);

        // Three random swaps shuffle the lane indices; taking the first count entries keeps two
        // bags of one spawn out of the same lane.
        int[] ary = new int[3]{0,1,2};
        for (int i = 0; i < ary.Length; i++)
        {
            int j = UnityEngine.Random.Range(0,3);
            int k = UnityEngine.Random.Range(0,3);

            int tmp = ary[j];
            ary[j] = ary[k];
            ary[k] = tmp;
        }

        for (int i = 0; i < count; i++)
        {
            Bag newBag = new Bag();
            // The BagGroup object is the template Bag clones; the anchor argument is passed but
            // not used by Bag.create.
            newBag.create(_middle.transform.Find("BagGroup").gameObject, 
                        _background.transform.Find("MoveBg/Bg0").gameObject,
                        _bagID,
                        _bagPos[ary[i]]);   

            newBag.moveingBag();
            _listBag.Add(newBag);

            // IDs only grow within a round and become the "Bag_N" object names that TriggerAction
            // parses.
            _bagID ++;
        }

    }

    private void building()
    {
        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 2, false);

        _buildAni.SetActive(true);
        // The build effect rises from y -300 to 300 in 1.0 s and then calls showHouse.
        _buildAni.transform.localPosition = new Vector3(470.0f,-300.0f,-20.0f);
        _buildAni.transform.GetComponent<PackedSprite>().PlayAnim(0);

        TweenParms parms = new TweenParms();
        parms.Prop("localPosition",new Vector3(470.0f,300.0f,-20.0f));
        parms.Ease(EaseType.Linear);
        parms.OnComplete(showHouse);
        
        HOTween.To(_buildAni.transform,1.0f,parms);  
    }

    private void showHouse()
    {
        // The house score popup and total are updated before the house appears.
        ScoreJump(true);
        _buildAni.SetActive(false);
        _houseType = _bonusRewardThreeLittlePigs.GetHouse();
        _aryHouse[_houseType].SetActive(true);
    }

    private void pigGoHome()
    {
        TweenParms parms = new TweenParms();
        // Pig walks to the house door in 0.75 s; closeDoor plays when it arrives.
        parms.Prop("localPosition",new Vector3(650.0f,-45.0f,-5.0f));
        parms.Ease(EaseType.Linear);
        parms.OnComplete(closeDoor);
        
        HOTween.To(_pig.transform,0.75f,parms); 
    }

    private void closeDoor()
    {
        // Assumes each house object has a child named "door" with a PackedSprite.
        GameObject doorGo = _aryHouse[_houseType].transform.Find("door").gameObject;
        doorGo.transform.GetComponent<PackedSprite>().PlayAnim(0);
    }
    
    //创建
    public override void Create()
    {
        // Finds every scene part once, sets starting positions and visibility, and builds the item
        // boards, houses and total score board; Init runs this only when _isCreate is still false.
        _isStart = false;
        _isCreate = true;
        HOTween.Init(true, true, true);
        HideScore(_score,10);

        _map = _background.transform.Find("MoveBg/Bg0").gameObject;
        _map1 = _background.transform.Find("MoveBg/Bg1").gameObject;
        _map.transform.localPosition = Vector3.zero;
        _map1.transform.localPosition = new Vector3(1275.0f,0.0f,0.0f);

        _story = _foreground.transform.Find("Story").gameObject;
        _story.SetActive(false);

        _pig = _middle.transform.Find("Pig").gameObject;
        _pig.transform.localPosition = new Vector3(-790.0f,-180.0f,-5.0f);
    
        _buildAni = _middle.transform.Find("BuildEffect").gameObject;
        _buildAni.SetActive(false);

        _tipsWord = _foreground.transform.Find("TipsWord").gameObject;
        // The tip starts fully transparent so showTips can fade it in.
        _tipsWord.transform.GetComponent<PackedSprite>().Color = new Color(1.0f,1.0f,1.0f,0.0f);
        _tipsWord.transform.localPosition = Vector3.zero;
        showTips(false,0.0f);

        //道具板子
        for (int i = 0; i < 3; i++)
        {
            ItemBoard tmpItem = new ItemBoard();
            // Board children are named item1 to item3, matching item ids 0 to 2.
            tmpItem.create(_foreground.transform.Find("ItemBoard/item" + (i + 1).ToString()).gameObject);
            _aryItemBaord[i] = tmpItem;
        }

        //房子
        for (int i = 0; i < 3; i++)
        {
            GameObject tmpHouse = _middle.transform.Find("House" + (i+ 1).ToString()).gameObject;
            tmpHouse.SetActive(false);
            _aryHouse[i] = tmpHouse;
        }
        
        //总分板子
        GameObject boardAnchor = _foreground.transform.Find("ScoreBoard/AnchorTotalScore").gameObject;
        // The total score board is another copy of the _score prefab, placed on the score board
        // anchor.
        _boardScore = (GameObject)Instantiate(_score);
        _boardScore.transform.parent = boardAnchor.transform;
        _boardScore.transform.localPosition = Vector3.zero;
        _boardScore.transform.localScale = Vector3.one;
        ShowScore(_boardScore,0);
    }




    //信息初始化
    public override void Init(int gameLevel,int gamePlay,int[] rewardParams, int maxContainerNum){
        
        if (!_isCreate){
            Create();
            
        }

        // A new reward object is made for every round, even when Create has already run.
        _bonusRewardThreeLittlePigs = new cs_BonusRewardThreeLittlePigs(gameLevel,gamePlay,rewardParams,maxContainerNum);
        base.Init(gameLevel,gamePlay,rewardParams,maxContainerNum);
    }

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        // Steering is allowed while collecting and during the 2 s waitMap pause, not during the
        // intro or build.
        if (_state != proc.run && _state != proc.waitMap){
            return;
		}

        switch (Param._mouseMode)
        {
            case "Drag":
                break;

            case "Down":
              Vector3 position = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0.0f);
              // The touch's world y picks a lane: y >= -10 goes to 160, -200 <= y < -10 goes to 0,
              // lower goes to -180. A touch at world y -50 sends the pig to 0.
              float targetY = Camera.main.ScreenToWorldPoint (position).y;

              float y = 0.0f;

              if (targetY >=-10.0f){
                  y = 160.0f; //160

              }else if (targetY >= -200.0f){
                  y = 0.0f;   //0

              }else{
                  y = -180.0f;   //-180

              }

              // Killing the current tween lets a new touch override a move in progress.
              HOTween.Kill(_pig.transform);
              TweenParms parms = new TweenParms();
              parms.Prop("localPosition",new Vector3(_pig.transform.localPosition.x,y,_pig.transform.localPosition.z));
              parms.Ease(EaseType.Linear);
              // Travel time scales with distance at 0.002 s per unit, so moving from -180 to 160
              // takes 340 * 0.002 = 0.68 s; touching the current lane gives 0 s.
              float time = Mathf.Abs(_pig.transform.localPosition.y - y) *0.002f;                  
              HOTween.To(_pig.transform,time,parms);
       
              break;
            
            case "Up":
                break;
        }
    }

    public override void TriggerAction(cs_TriggerBoxParam param)
    {
        GameObject go = param._gameObject;
        // Bag touches count only while running, not during the waitMap pause.
        if (_state != proc.run){ 
            return;
        }

        if (param._triggerMode.Equals("Enter") && _canGetNextItem ){

            // Bag names are "Bag_" plus the ID, so skipping four characters leaves the number;
            // "Bag_12" gives 12.
            int a = int.Parse(go.name.Substring(4));

            // No more pickups once the reward's item number is reached.
            if (_getBagNum >= _bonusRewardThreeLittlePigs.GetItemNumber()){
                return;
            }

            // The item shown is decided by the reward object for this pickup index, not by which
            // bag was touched.
            int itemID = _bonusRewardThreeLittlePigs.GetItem(_getBagNum);
          
            for (int i = 0; i < _listBag.Count; i++){
                Bag tmpBag = _listBag[i];
                if (tmpBag.getID == a){
                    // ScoreJump runs before updateItemBoard increments _getBagNum, so it scores
                    // the current pickup index.
                    ScoreJump();
                    tmpBag.openBag(itemID);
                    _canGetNextItem = false;
                    break;
                }
            }

            
            StartCoroutine(updateItemBoard(itemID));
        }
    }

    //游戏的一些Setting
    public override void Play(){
        _isStart = true;

        _state = proc.story;
        // Starts the intro; each later state starts the next one's coroutine.
        StartCoroutine(ChangeStep(_state));
    }

    //bonusgame结束
    public override void End()
    {
        // Ending info uses the score collected by the reward object and its line bet.
        _bonusGame_info.SetEndInfo(_bonusRewardThreeLittlePigs.GetPlayerGotScore(),_bonusRewardThreeLittlePigs.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardThreeLittlePigs.GetPlayerNowTotalReward());
        _isStart = false;
        // Started by name, so the coroutine must exist on this class or its base with that exact
        // name.
        StartCoroutine("CheckSkipEnd");
    }

    //bonusgame close
    public override void Close()
    {
        // Reset runs first, then the leave message still reads the reward before it is dropped.
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardThreeLittlePigs.GetPlayerNowTotalReward());
        _bonusRewardThreeLittlePigs = null;

        cs_slot_main.getInstance.ShowSlot();

    }

    /// <summary>
    /// Puts pig, maps, counters, boards and houses back to their start state for the next round and
    /// refreshes the start info.
    /// </summary>
    public override void Reset()
    {
        _story.SetActive(false);
        _pig.transform.localPosition = new Vector3(-790.0f,-180.0f,-5.0f);
        _map.transform.localPosition = Vector3.zero;
        _map1.transform.localPosition = new Vector3(1275.0f,0.0f,0.0f);

        _bagID = 0;

        _houseType = 0;
        _getBagNum = 0;
        _totalScore = 0;
        _canGetNextItem = true;

        showTips(false,0.0f);

        for (int i = 0; i < _aryItemBaord.Length; i++){
            _aryItemBaord[i].reset();
        }

        for (int i = 0; i < _aryHouse.Length; i++)
        {
            GameObject doorGo = _aryHouse[i].transform.Find("door").gameObject;
            // Door animations are stopped so a closed door does not carry over to the next round.
            doorGo.transform.GetComponent<PackedSprite>().StopAnim();
            _aryHouse[i].SetActive(false);    
        }

        ShowScore(_boardScore,0);
        _bonusGame_info.SetStartInfo();
    }

    public override void SetAutoEndScore()
    { 
        // Hands automatic scoring to the reward object; it needs a current reward object.
        _bonusRewardThreeLittlePigs.SetPlayerAutoScore();
    }



    /// <summary>
    /// One bag object: a clone of the BagGroup template that scrolls across its lane and, when
    /// touched, opens to show an item. isOver tells FixedUpdate it can be destroyed.
    /// </summary>
    private class Bag
    {
        private GameObject _go = null;
        private GameObject _bag = null;
        private PackedSprite _bagScript = null;

        private GameObject _effect = null;
        private PackedSprite _effectScript = null;

        private GameObject _symbol = null;
        private PackedSprite _symbolScript = null;

        private GameObject[] _aryItem = new GameObject[3];

        private int _ID = 0;
        private bool _isOver = false;

        public Bag()
        {}

        public int getID
        {
            get{ return _ID;}
        }

        public bool isOver
        {
            get{ return _isOver;}
        }

        public void create(GameObject Go,GameObject anchor,int ID,Vector3 pos)
        {
            _ID = ID;
            // The clone is parented beside the template and named so TriggerAction can read its ID
            // back.
            _go = (GameObject)Instantiate(Go);
            _go.name = "Bag_" + ID.ToString();
            _go.transform.parent = Go.transform.parent.transform;
            _go.transform.localScale = Vector3.one;
            _go.transform.localPosition = pos;

            _bag = _go.transform.Find("Bag").gameObject;
            _bagScript = _bag.GetComponent<PackedSprite>();

            _effect = _go.transform.Find("effect").gameObject;
            _effectScript = _effect.GetComponent<PackedSprite>();
            _effect.SetActive(false);

            _symbol = _go.transform.Find("symbol").gameObject;
            _symbolScript = _symbol.GetComponent<PackedSprite>();

            TweenParms parms = new TweenParms();
            // The symbol's alpha yo-yos between full and 0 every 0.5 s forever, making it blink
            // until open hides it.
            parms.Prop("Color",new Color(1.0f,1.0f,1.0f,0.0f));
            parms.Ease(EaseType.Linear);
            parms.Loops(-1,LoopType.Yoyo);

            HOTween.To(_symbolScript,0.5f,parms);

            for (int i = 0; i < 3; i++)
            {
                // All three item children start hidden; dropItem shows the one picked by item ID.
                GameObject tmpGo = _go.transform.Find("item" + (i + 1).ToString()).gameObject;
                tmpGo.SetActive(false);
                _aryItem[i] = tmpGo;
            }
         }

        public void moveingBag()
        {
            TweenParms parms = new TweenParms();
            // Bag crosses from x 750 to -750 in 1.75 s, keeping its lane y; arriving marks it
            // over.
            parms.Prop("localPosition",new Vector3(-750.0f,_go.transform.localPosition.y,_go.transform.localPosition.z));
            parms.Ease(EaseType.Linear);
            parms.OnComplete(actionOver);
            HOTween.To(_go.transform,1.75f,parms);
        }

        public void openBag(int itemID)
        {
            Sequence tween = null;
            // Timeline: open at 0 s, burst effect at 0.1 s, bag hidden and item dropped at 0.4 s,
            // marked over at 0.9 s.
            tween = new Sequence(new SequenceParms().AutoKill(true));
            tween.id = "open" + _ID;
            tween.AppendCallback(open);
            tween.AppendInterval(0.1f);
            tween.AppendCallback(bagEffect);
            tween.AppendInterval(0.3f);
            tween.AppendCallback(hide);
            // itemID travels through the callback's parameters and is read back in dropItem.
            tween.AppendCallback(dropItem,itemID);
            tween.AppendInterval(0.5f);
            tween.AppendCallback(actionOver);
            tween.Play();
        }
        
        private void open()
        {
            _symbol.SetActive(false);
            _bagScript.PlayAnim(0);
            cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 1, false);
        }

        private void bagEffect()
        {
            _effect.SetActive(true);
            _effectScript.PlayAnim(0);
        }

        private void hide()
        {
            _bag.SetActive(false);
            _effect.SetActive(false);
        }

        private void dropItem(TweenEvent data)
        {
            // The first callback parameter is the item ID given to openBag, which indexes _aryItem
            // and must be 0 to 2.
            int itemID = (int)((object[])data.parms)[0];
            GameObject tmpItemGo = _aryItem[itemID];
            tmpItemGo.SetActive(true);

            TweenParms parms = new TweenParms();
            // Relative move of 80 upward, repeated twice incrementally, so the item rises 160
            // units over 0.3 s.
            parms.Prop("localPosition",new Vector3(0.0f,80.0f,0.0f),true);
            parms.Loops(2,LoopType.Incremental);
            parms.Ease(EaseType.EaseOutQuart);
            HOTween.To(tmpItemGo.transform,0.15f,parms);
        }

        private void actionOver()
        {
            _isOver = true;
        }

        public void stopRun()
        {
           HOTween.Kill(_go.transform);
        }

        /// <summary>
        /// Tweens are killed before destroying so none keep driving a destroyed transform.
        /// </summary>
        public void clean()
        {
            HOTween.Kill(_go.transform);
            Destroy(_go);
        }
    }

    /// <summary>
    /// Counter of one item type: three balls light up in turn as that item is collected.
    /// </summary>
    private class ItemBoard
    {
        private GameObject _icon = null;
        private int _getNum = 0;

        private GameObject[] _aryBall = new GameObject[3];

        public ItemBoard(){}

        public void create(GameObject Go)
        {
           _icon = Go.transform.Find("icon").gameObject;

            for (int i = 0; i < 3; i++)
            {
                GameObject tmpGo = Go.transform.Find("ball" + (i + 1).ToString()).gameObject;
                _aryBall[i] = tmpGo;
            }
        }

        public void getItem()
        {
            // At most three balls light; further pickups of that item change nothing here.
            if (_getNum >= 3){
                return;
            }

            addBall();

            // Resetting scale before the pulse keeps repeated pickups from stacking growth.
            HOTween.Kill(_icon.transform);
            _icon.transform.localScale = Vector3.one;

            TweenParms parms = new TweenParms();
            parms.Prop("localScale",new Vector3(2.0f,2.0f,2.0f));
            parms.Loops(2,LoopType.Incremental);
            parms.Ease(EaseType.EaseOutQuart);
            HOTween.To(_icon.transform,0.1f,parms);
        }

        private void addBall()
        {
            // Plays animation 0 from frame 1 on the next unlit ball, then moves the index on.
            _aryBall[_getNum].GetComponent<PackedSprite>().PlayAnim(0,1);
            _getNum ++;
        }

        public void reset()
        {
            _getNum = 0;
            for (int i = 0; i < _aryBall.Length; i++)
            {
                // Plays animation 0 from frame 0 on every ball, returning them to unlit.
                _aryBall[i].GetComponent<PackedSprite>().PlayAnim(0,0);
            }
        }
    }
}
