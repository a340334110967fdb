/*
 * Runs a bonus mini-game in which a rabbit hops rightward over a scrolling background, collecting
 * items, before one of three endings plays and the result is reported. Init builds the scene
 * wrappers once through Create and makes a fresh reward object each round. Play enters the start
 * state, which lays out random jump, apex and item positions and reads the ending. A touch release
 * starts the jump state, where RabbitJump chains one tweened hop per stored jump while FixedUpdate
 * scrolls the scene left. Triggers award scores in collection order, ChangeStep runs goal, end
 * score and game over, and Reset and Close clear per-round state.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_BonusGameHappyeaster : cs_AbstractBonusGameBase
{
  /// <summary>
  /// Game states set by ChangeStep; non is the resting value before Play and after resetObject, and
  /// FixedUpdate only scrolls while the state is rabbitjump or reachgoal.
  /// </summary>
  private enum action : int {
        idle = 0,
        start,
        rabbitjump,
        reachgoal,
        gameover = 11,
        non = 99,
    }
    
/// <summary>
/// Ending chosen by getStory from the reward object; ChangeStep's reachgoal case and TriggerAction
/// branch on it.
/// </summary>
private enum endState : int {
    normalEnd = 0,
    happyEnd,
    hitEnd,
}

/// <summary>
/// The numeric values become sound names in playSound, so ATTACK (2) plays "bonus_2".
/// </summary>
private enum soundType : int {
    JUMP = 1,
    ATTACK,
    FALL,
}

// 角色
NPC _rabbit;

// 背景
BACKGROUND _bg;

private action m_state = action.non;

// 壓
PRESSHOLD _presshold;

// 飛鳥
NORMALOBJECT _bird;

// 道具清單
NORMALOBJECT _itemList;

ScoreBoard _scoreBoard;


//============hint============//
PackedSprite Hint;

/// <summary>
/// Scroll speed in units per second; FixedUpdate multiplies it by the step time, so a 0.02 s fixed
/// step scrolls 5 units.
/// </summary>
float  SPEED = 250f;

UnityEngine.GameObject _effect;

UnityEngine.GameObject _totalScore;

UnityEngine.GameObject _endScore;

/// <summary>
/// Set when the last boxed item is collected in a hitEnd round; FixedUpdate waits until the rabbit
/// is rising before turning it into a hit and launching the bird.
/// </summary>
bool isHitTime = false;
bool birdFly = false;

int totalScore = 0;

UnityEngine.GameObject music;

/// <summary>
/// Even keys hold apex points (random height) and odd keys the landing point that follows at y -90,
/// in scene x that grows by twice the jump step each pair.
/// </summary>
Dictionary<int, float[]> paths =  new Dictionary<int, float[]>();   // 存放forground的路徑    
/// <summary>
/// Same keys as paths; each entry is a random point on the segment ending at that path point, used
/// as a slot for boxed items.
/// </summary>
Dictionary<int, float[]> itemPositions =  new Dictionary<int, float[]>();   // 存放forground的路徑    
/// <summary>
/// Extra item spots for unboxed pickups; the final jump pair adds no entry here.
/// </summary>
Dictionary<int, float[]> itemNoBoxPositions =  new Dictionary<int, float[]>();   // 存放forground的路徑    
/// <summary>
/// Keyed by jump number, each holding the horizontal width and apex height passed to
/// NPC.rabbitJump.
/// </summary>
Dictionary<int, float[]> jumpPositions =  new Dictionary<int, float[]>();   // 存放forground的路徑    

/// <summary>
/// Index into jumpPositions of the next jump RabbitJump will perform.
/// </summary>
int   step = 0;  //  播到第幾個step

/// <summary>
/// Count of collected items; it also indexes indexofScore, so scores are handed out in pickup
/// order, not by item type.
/// </summary>
int GetItemNum = 0;

int AllItemNum = 0;

endState ending;

UnityEngine.Vector2 goal;

UnityEngine.Vector3 itemListPosition;

/// <summary>
/// Per-round lists from the reward object: indexofItem gives one type code per boxed item,
/// indexofScore one score per collected item.
/// </summary>
List<int> indexofScore;
List<int> indexofItem;

cs_BonusRewardHappyeaster _bonusRewardHappyeaster;

/// <summary>
/// Lets the game run on its own when no caller has initialised it, using fixed default arguments.
/// </summary>
void Start(){
    if (!_isCreate)
    {
        int[] param = { 300, 1, 5000, 30 };
		Init(1, 2, param, 10);
    }
}

/// <summary>
/// StartCoroutine runs ChangeStep up to its first yield, and the start case has none, so paths and
/// the ending are ready before the press hint starts.
/// </summary>
public override void Play()
{
    HOTween.Init(true, true, true);
	StartCoroutine(ChangeStep(action.start));
    _isStart = true; 
	_presshold.setActive(true);
    _presshold.init();  
}

/// <summary>
/// Scene objects are created only once, but a new reward object is built on every call, so each
/// round gets fresh item, score and ending data.
/// </summary>
public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
{    
	if (!_isCreate)
	{		
		Create();
	}
	if (GameConfig.DEBUG) Debug.Log("Play : "+gamePlay);
	_bonusRewardHappyeaster = new cs_BonusRewardHappyeaster(gameLevel, gamePlay, rewardParams, maxContainerNum);
	
	base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
   }

/// <summary>
/// Every lookup is by child name under the middle, background and foreground roots, and each fails
/// if that child is missing.
/// </summary>
public override void Create()
{
    HOTween.Init(true, true, true);
   
    // 創造角色
    _rabbit = new NPC();
    _rabbit.create(_middle.transform.Find("rabbit").gameObject,
                   _middle.transform.Find("rabbit/happySing").GetComponent<PackedSprite>());

    _bg = new BACKGROUND();
    _bg.create(_background.transform.Find("BG"), _background.transform.Find("BGEnd"));

    _presshold = new PRESSHOLD();
    _presshold.create(_foreground.transform.Find("presshold").gameObject);

    _bird = new NORMALOBJECT();
    _bird.create(_middle.transform.Find("bird").gameObject);
    _bird.getTransform().GetComponent<PackedSprite>().PlayAnim("fly");

    _effect = _middle.transform.Find("effect").gameObject;

    _itemList = new NORMALOBJECT();
    _itemList.create(_middle.transform.Find("itemList").gameObject);

    _scoreBoard = new ScoreBoard();
    _scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);

    // Needs _scoreBoard created first, since the total score display is parented to its total
    // anchor.
    _totalScore = Instantiate(_score) as GameObject;
    _totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
    _totalScore.transform.localPosition = Vector3.zero;
    _totalScore.transform.localScale = Vector3.one;

    _endScore = _foreground.transform.Find("EndScore").gameObject;

    ShowScore(_totalScore, 0);
   
    Hint = _foreground.transform.Find("hint").gameObject.GetComponent<PackedSprite>();
  
    _isCreate = true;

   
}

/// <summary>
/// Builds every dictionary for one round, then places items. Example: rabbit at x 0, step 250,
/// height 220 gives jump {250,220}, apex (250,220) and landing (500,-90). Pairs repeat until x
/// reaches 1800, then one last pair is sized to land exactly at 2596.
/// </summary>
void randPaths()
{
    int num = 0;

    indexofItem = _bonusRewardHappyeaster.GetItem();
    indexofScore = _bonusRewardHappyeaster.GetNumScore();

    AllItemNum = indexofItem.Count;

    // Random first step width of 200 to 300 and apex height roughly between 200 and 234.
    float x = Convert.ToSingle(UnityEngine.Random.Range(200,301));
    float y = Convert.ToSingle(UnityEngine.Random.Range(234, 200));

    float posX = _rabbit.getPosition().x + x;
    // Dictionary.Add throws on a duplicate key, so resetObject must clear these before the next
    // round.
    jumpPositions.Add(num, new float[2]{x, y});
    paths.Add(num, new float[2]{posX, y});
    float[] tmp = linearEq(new float[2]{_rabbit.getPosition().x, _rabbit.getPosition().y}, paths[num]);
    itemPositions.Add(num, tmp);  // 道具的路徑寫在這裡
    // Unboxed item height between -60 and -20, placed 30 to the right of the apex.
    float _posY = UnityEngine.Random.Range(-20f, -60f);
    itemNoBoxPositions.Add(num, new float[2]{posX + 30f, _posY});

    posX += x;
    paths.Add(num+1, new float[2]{posX, -90f});
    tmp =  linearEq(paths[num], paths[num+1]);
    itemPositions.Add(num+1, tmp);  // 道具的路徑寫在這裡
    // Asks for a point at height 160 to 200 on the falling segment, then shifts it 150 right.
    tmp = linearEq(paths[num], paths[num+1], true);
    itemNoBoxPositions.Add(num+1, new float[2]{tmp[0]+150f, tmp[1]});

    num = 2;
    int jumpcount = 1;
    // Each pass advances x by two step widths (apex, then landing), so about three to four extra
    // jumps fit before x passes 1800.
    while(posX < 1800f)
    {
        // 生成點
        x = Convert.ToSingle(UnityEngine.Random.Range(200,280));
        y = Convert.ToSingle(UnityEngine.Random.Range(234, 150));
        posX += x;

        jumpPositions.Add(jumpcount, new float[2]{x, y});
        paths.Add(num, new float[2]{posX, y});
        tmp =  linearEq(paths[num-1], paths[num]);
        itemPositions.Add(num, tmp);  // 道具的路徑寫在這裡

        _posY = UnityEngine.Random.Range(-20f, -60f);
        itemNoBoxPositions.Add(num, new float[2]{posX + 50, _posY});

        // 生成落地點
        posX += x;
        paths.Add(num+1, new float[2]{posX, -90f});
        tmp = linearEq(paths[num], paths[num+1]);
        itemPositions.Add(num+1, tmp);  // 拿取道具的落地點存取位置

        tmp =  linearEq(paths[num], paths[num+1], true);
        itemNoBoxPositions.Add(num+1, new float[2]{tmp[0]+170f, tmp[1]});

        num += 2;
        jumpcount++;
    }
    // Halves the remaining distance so the last landing sits at 2596. Example: posX 1900 gives x
    // 348, apex at 2248, landing at 2596.
    x = (2596f - posX)/2;
    y = Convert.ToSingle(UnityEngine.Random.Range(234, 150));

    posX += x;

    // The final jump width is the full remaining distance less 100, with the apex raised 10.
    jumpPositions.Add(jumpcount, new float[2]{x*2-100, y+10});
    paths.Add(num, new float[2]{posX, y});
    tmp = linearEq(paths[num-1], paths[num]);
    itemPositions.Add(num, tmp);  // 道具的路徑寫在這裡

    posX += x;
    paths.Add(num+1, new float[2]{posX, -90f});
    tmp = linearEq(paths[num], paths[num+1]);
    itemPositions.Add(num+1, tmp);  // 拿取道具的落地點存取

    setItem();
}

/// <summary>
/// Picks a random point on the line through P1 and P2. By default x is drawn between P1.x+50 and
/// P2.x-50 and y is interpolated; with isHighLimit y is drawn from 160 to 200 and x solved.
/// Example: P1 (250,220), P2 (500,-90) gives slope -1.24, so y 180 yields x about 282. Callers
/// always pass points with different x.
/// </summary>
float[] linearEq(float[] P1, float[] P2, bool isHighLimit = false)
{
    float track_X;
    float track_Y;
    float m;
    if (isHighLimit)
    {
        track_Y = UnityEngine.Random.Range(160f, 200f);
        m = (P1[1] - P2[1]) / (P1[0] - P2[0]);
        track_X = (track_Y - P1[1]) /m + P1[0];
    }
    else
    {
        track_X = UnityEngine.Random.Range(P1[0] + 50f, P2[0] - 50f);
        m = (P1[1] - P2[1]) / (P1[0] - P2[0]);
        track_Y = m*(track_X - P1[0]) + P1[1];
    }
    return new float[2]{track_X, track_Y};
}

/// <summary>
/// Places one boxed item per indexofItem entry in ascending item slots, then fills other slots and
/// every unboxed spot with random unboxed pickups, all parented to the item container so they
/// scroll together.
/// </summary>
void setItem()
{
    string itemName = string.Empty;
   
	int num = 0;
    int iTmp;
    int positionId = 0;
    int tmpCount = itemPositions.Count;

    List<int> getPosition = new List<int>();

    for (int i = 0; i < AllItemNum; i++)
    {
        iTmp = indexofItem[i];
        // Type code 0 gives a carrot or coin, 1 a blue or pink egg, 2 a basket.
        if (iTmp == 0)
	    {
	        num = UnityEngine.Random.Range(0, 2);
	        if(num == 1)
	        {
	            itemName = "carrot";
	        }
	        else
	        {
	            itemName = "coin";
	        }
	    }
	    else if (iTmp == 1)
	    {
	        num = UnityEngine.Random.Range(0, 2);
	        if(num == 1)
	        {
	            itemName = "eggblue";
	        }
	        else
	        {
	            itemName = "eggpink";
	        }
	    }
	    else if (iTmp == 2)
	    {
	        itemName = "basket";
	    }
	    // The exclusive upper bound leaves a slot for each remaining item and positionId grows
	    // past each pick, so slots are distinct and ascending. Example: 10 slots, 3 items: pick
	    // from 0..6, say 4, then 5..7, say 6, then 7..8.
	    positionId = UnityEngine.Random.Range(positionId, tmpCount - AllItemNum + i);
	    getPosition.Add(positionId);
	    // Clones the named template at its own world position; setting parent keeps that world
	    // position until localPosition is set.
	    GameObject Object = Instantiate(_middle.transform.Find(itemName).gameObject, _middle.transform.Find(itemName).gameObject.transform.position, transform.rotation) as GameObject;
	    Object.transform.parent = _itemList.getTransform();
	    Object.transform.localPosition = new Vector3(itemPositions[positionId][0] +50f, itemPositions[positionId][1], 0f);
	    positionId++;
    }

    // Skips slots taken by boxed items and the last slot; only even (apex) slots get a set
    // position, so odd ones stay at the template's world position.
    for (int i = 0; i < itemPositions.Count-1; i++)
    {
        if (getPosition.Contains(i)) continue;
        num = UnityEngine.Random.Range(0, 4);
        switch (num)
        {
            case 0:
                itemName = "carrotNoBox";
                break;
            case 1:
                itemName = "coinNoBox";
                break;
            case 2:
                itemName = "eggblueNoBox";
                break;
            default:
                itemName = "eggpinkNoBox";
                break;
        }
        GameObject Object = Instantiate(_middle.transform.Find(itemName).gameObject, _middle.transform.Find(itemName).gameObject.transform.position, transform.rotation) as GameObject;
        Object.transform.parent = _itemList.getTransform();
        if (i % 2 == 0)
        {
            Object.transform.localPosition = new Vector3(itemPositions[i][0] -40f, itemPositions[i][1] + 30, 0f);
        }
    }

    // Every unboxed spot except the last gets a random pickup.
    for (int i = 0; i < itemNoBoxPositions.Count-1; i++)
    {
        num = UnityEngine.Random.Range(0, 4);
        switch (num)
        {
        case 0:
            itemName = "carrotNoBox";
            break;
        case 1:
            itemName = "coinNoBox";
            break;
        case 2:
            itemName = "eggblueNoBox";
            break;
        default:
            itemName = "eggpinkNoBox";
            break;
        }
        GameObject Object = Instantiate(_middle.transform.Find(itemName).gameObject, _middle.transform.Find(itemName).gameObject.transform.position, transform.rotation) as GameObject;
        Object.transform.parent = _itemList.getTransform();
        Object.transform.localPosition = new Vector3(itemNoBoxPositions[i][0], itemNoBoxPositions[i][1], 0f);
    }
}

/// <summary>
/// Clones the effect onto the item, plays "get", starts a one-second fade after one second, and
/// destroys the item, and with it the parented effect clone, after 1.5 s.
/// </summary>
IEnumerator showEffect(GameObject item)
{
    GameObject effectObj = _middle.transform.Find("effect").gameObject;

    GameObject tmpObj2 = Instantiate(effectObj, item.transform.position, transform.rotation) as GameObject;
    tmpObj2.transform.parent = item.transform;

    PackedSprite effectPs = tmpObj2.GetComponent<PackedSprite>();
    effectPs.Color = new Color(1f, 1f, 1f, 1f);
    effectPs.PlayAnim("get");

    TweenParms parm = new TweenParms();
    parm.Prop("Color", new Color(1f, 1f, 1f, 0f)).Delay(1f);
    HOTween.To(effectPs, 1f, parm);

    yield return new WaitForSeconds(1.5f);
        
    Destroy(item);
}

/// <summary>
/// Grows the item to full scale over 0.3 s, then shrinks it to 0.6 while fading it out, both
/// starting at 0.3 s, before the sparkle effect removes it.
/// </summary>
void showGetEffect(GameObject item)
{
    TweenParms parm = new TweenParms();
    TweenParms parms = new TweenParms();
    parm.Prop("localScale", new Vector3(1f, 1f, 1f));
	parms.Prop("Color", new Color(1f, 1f, 1f, 0f)).Delay(0.3f);
	PackedSprite pTmp = item.GetComponent<PackedSprite>();
	HOTween.To(pTmp, 0.5f, parms);
	HOTween.To(pTmp.transform, 0.3f, parm);
	parm = new TweenParms();
    parm.Prop("localScale", new Vector3(0.6f, 0.6f, 0.6f)).Delay(0.3f);
    HOTween.To(pTmp.transform, 0.3f, parm);
    StartCoroutine(showEffect(item));
}
    
void FixedUpdate()
{  
    // Scenery and items move only while jumping or at goal, and stop once the background reports
    // the goal or the rabbit is hit.
    if(m_state == action.rabbitjump || m_state == action.reachgoal)
	{
		if(_bg.isGoal == false && _rabbit.isHit == false)
		{
	    	float val = SPEED * Time.deltaTime;
	    	_bg.BGMove(-val);
			_itemList.Move(-val);
            // The grounded rabbit is shifted with the scenery; while it is airborne its own tweens
            // set its position.
            if (!_rabbit.isUp && !_rabbit.isDown)
            {
                _rabbit.rabbitMove(-val);
            }
		}
	}
    if (isHitTime)
    {
        // The hit waits for the rising phase, so the bird is launched while the rabbit is in the
        // air.
        if (_rabbit.isUp)
        {
            _rabbit.isHit = true;
            birdFly = true;
            isHitTime = false;
        }
    }
    if (birdFly)
    {
        // Moves the bird 25 units left on each fixed step until a bird collision clears birdFly.
        _bird.Move(-25f);
    }
}

/// <summary>
/// Performs one jump, then schedules the next. The wait X/500*2 matches the rise plus fall in
/// rabbitJump: width 250 takes 0.5 s up and 0.5 s down. After the last jump it enters reachgoal;
/// otherwise it waits the same time again and restarts. A hit stops the chain at its next start.
/// </summary>
IEnumerator RabbitJump()
{
    if (!_rabbit.isHit)
    {
        float X = jumpPositions[step][0];

        // No jump sound for the first jump.
        if (step != 0)
        {
            playSound(soundType.JUMP);
        }
        _rabbit.rabbitJump(X, jumpPositions[step][1]);
        yield return new WaitForSeconds(X/500f * 2);
        
        step++;
        if (step > 0 &&  step == jumpPositions.Count)
        {
            if (m_state != action.reachgoal)
            {
                StartCoroutine(ChangeStep(action.reachgoal));
            }
        }
        else if (step < jumpPositions.Count)
        {
            yield return new WaitForSeconds(X/500f * 2);
            StartCoroutine("RabbitJump");
        }
    }
}

public override void TouchAction(cs_TouchBoxParam param)
{
    // A press on the sunnyDay object during start disables its collider so it fires once per round
    // (BACKGROUND.init turns it back on) and starts the looping jump sound.
    if (param._mouseMode.Equals("Down"))
    {
        if (m_state == action.start)
        {
            if (param._gameObject.name == "sunnyDay")
            {
                param._gameObject.GetComponent<BoxCollider>().enabled = false;
                _rabbit.setAni("normal");
                StartCoroutine("normalJumpSound");
            }
        }
    }
    else
    {
        if (m_state == action.start)
	    {
	        // Any release during start begins the run, whether or not sunnyDay was pressed first;
	        // it stops the press hint and fades the hint sprite.
	        if(param._mouseMode.Equals("Up"))
	        {
	            _presshold.needStop = true;
	            _presshold.setActive(false);
	            StartCoroutine(ChangeStep(action.rabbitjump));
                TweenParms parm = new TweenParms();
                parm.Prop("Color", new Color(1f, 1f, 1f, 0f));
                HOTween.To(Hint, 1f, parm);
                     
	        }
	    }   
    }
}

/// <summary>
/// Repeats the jump sound every second during start and every 0.8 s at goal or game over; the loop
/// ends at the first call made in any other state, such as rabbitjump.
/// </summary>
IEnumerator normalJumpSound ()
{
    if (m_state == action.start)
    {
        playSound(soundType.JUMP);
        yield return new WaitForSeconds(1f);
        StartCoroutine("normalJumpSound");
    }
    else if (m_state == action.reachgoal || m_state == action.gameover)
    {
        playSound(soundType.JUMP);
        yield return new WaitForSeconds(0.8f);
        StartCoroutine("normalJumpSound");
    }
    
}

public override void TriggerAction(cs_TriggerBoxParam Param)
{
    switch (Param._triggerMode)
	{
	 	case "Enter":
            // Any object other than the rabbit or bird is treated as a collected item; removing
            // its BoxCollider keeps it from scoring twice.
            if (Param._gameObject.name != "rabbit" && Param._gameObject.name != "bird")
	 		{
                showGetEffect(Param._gameObject);
                Destroy(Param._gameObject.GetComponent<BoxCollider>());
                 int score = indexofScore[GetItemNum];
                 totalScore += score;

                showScore2(score, totalScore, Param._gameObject);

                GetItemNum++;
                // Collecting the final item in a hitEnd round arms the bird attack.
                if (GetItemNum == AllItemNum)
                {
                    if (ending == endState.hitEnd)
                    {
                        isHitTime = true;
                    }
                }
            }
            if (Param._gameObject.name == "bird")
            {
                
                // The bird only hits during the jump state: it marks the rabbit hit, which stops
                // RabbitJump and scrolling, moves to reachgoal, plays the knock-down and halts the
                // bird.
                if (m_state == action.rabbitjump)
                {
                    isHitTime = false;
                    _rabbit.isHit = true;
                    StartCoroutine(ChangeStep(action.reachgoal));
                    playSound(soundType.ATTACK);
                    _rabbit.hitted();

                    StartCoroutine(birdhit());
                    birdFly = false;                    
                }
            }
		 break;	
		case "Stay":
		break;
		case "Exit":
		break;
	}
}

/// <summary>
/// Sets reachgoal directly, flings the bird to a fixed spot over 0.2 s, then plays the fall sound.
/// </summary>
IEnumerator birdhit()
{
    m_state = action.reachgoal;
    TweenParms parm = new TweenParms();
    parm.Prop("localPosition", new Vector3(783f, 584f, -20f));
    HOTween.To(_bird.getTransform(), 0.2f, parm);
    yield return new WaitForSeconds(0.2f);
    playSound(soundType.FALL);
}

/// <summary>
/// Maps the reward's ending code: 1 to 3 is a normal end, 4 or 5 a hit end, 6 a happy end. Any
/// other code leaves ending as it was, which is normalEnd before the first round and otherwise the
/// previous round's value, since resetObject does not clear it.
/// </summary>
void getStory()
{
    int Eding = _bonusRewardHappyeaster.getEnd();
    if (Eding == 1 || Eding == 2 || Eding == 3)
    {
        ending = endState.normalEnd;
    }
    else if (Eding == 4 || Eding == 5)
    {
        ending = endState.hitEnd;
        
    }
    else if (Eding == 6)
    {
        ending = endState.happyEnd;
    }

}

/// <summary>
/// Pops the item's score above the collected object, plays the coin sound and refreshes the running
/// total display with scTmp2.
/// </summary>
void showScore2(int scTmp, int scTmp2, GameObject targetGObj, int setcolor = 0)
{
    int score = scTmp;
    int score2 = scTmp2;

    GameObject socreObj = Instantiate(_score) as GameObject;
    socreObj.transform.parent = targetGObj.transform;
    socreObj.transform.localPosition = new Vector3(10f, 30f, -6f);
    socreObj.transform.localScale = Vector3.one;
    ShowScore(socreObj, score, "WestEffectPop");

    SetScoreColor(socreObj, setcolor);
    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
    ShowScore(_totalScore, score2);
}

/// <summary>
/// Same display as showScore2, but the pop-up is parented to the end-score anchor.
/// </summary>
void showEndScore(int scTmp, int scTmp2, int setcolor = 0)
{
    int score = scTmp;
    int score2 = scTmp2;

    GameObject socreObj = Instantiate(_score) as GameObject;
    socreObj.transform.parent = _endScore.transform;
    socreObj.transform.localPosition = new Vector3(10f, 30f, -6f);
    socreObj.transform.localScale = Vector3.one;
    ShowScore(socreObj, score, "WestEffectPop");

    SetScoreColor(socreObj, setcolor);
    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
    ShowScore(_totalScore, score2);
}

void playSound(soundType soundId)
{
    int id = (int)soundId;
    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",id), false);
}

/// <summary>
/// Stores the new state before switching, so other code sees it during the waits below.
/// </summary>
IEnumerator ChangeStep(action status)
{
    m_state = status;
    switch (m_state)
	{
	    case action.start:
            // Clearing isInit lets NPC.success run; NPC.Init sets it back, which also ends
            // success's self-repeating loop.
            _rabbit.isInit = false;
		    randPaths();
            getStory();
		    break;
	    case action.rabbitjump:
		    StartCoroutine("RabbitJump");
		    break;
        case action.reachgoal:
            
            // A happy end snaps the rabbit to the ground 65 units ahead and loops its singing and
            // jump sound; a normal end makes it hop away; a hit end plays neither.
            if (ending == endState.happyEnd)
            {
                yield return new WaitForSeconds(0.5f);
                Vector3 rPos = _rabbit.getPosition();
                _rabbit.G_obj.transform.localPosition = new Vector3(rPos.x + 65f, -90f, rPos.z);
                _rabbit.success();
                StartCoroutine("normalJumpSound");
            }
            else if (ending == endState.normalEnd)
            {
                yield return new WaitForSeconds(1f);
                playSound(soundType.JUMP);
                _rabbit.jumpOut();
            }
            // After two seconds the end score is added and shown, then one second later game over
            // begins.
            yield return new WaitForSeconds(2f);
            int score = _bonusRewardHappyeaster.GetEndScore();
            totalScore += score;
            showEndScore(score, totalScore);

            yield return new WaitForSeconds(1f);

            StartCoroutine(ChangeStep(action.gameover));
            break;
	    case action.gameover:
            // Waits two seconds, sends the score through the reward object, then ends the game.
            yield return new WaitForSeconds(2f);
            _bonusRewardHappyeaster.sendScore();
            End();
            break;
	  }
}

/// <summary>
/// Shows the result panel from the reward object's values, reports the collected reward, marks the
/// game stopped and starts the base skip check by name.
/// </summary>
public override void End()
{
	_bonusGame_info.SetEndInfo(_bonusRewardHappyeaster.GetPlayerGotScore(), _bonusRewardHappyeaster.GetLineBet());
	_bonusGame_info.visible = true;

	cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardHappyeaster.GetPlayerNowTotalReward());

	_isStart = false;
// 啟動 CheckSkipEnd 功能
	StartCoroutine("CheckSkipEnd");
}

public override void Close()
{

	// The leave message reads the reward object before it is set to null, so Reset and the send
	// must come first.
	Reset();
	cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardHappyeaster.GetPlayerNowTotalReward());	
	_bonusRewardHappyeaster = null;
	cs_slot_main.getInstance.ShowSlot();
}

void resetObject()
{   
    // Clearing these lets randPaths Add the same keys on the next round.
    paths.Clear();
    itemPositions.Clear();
    itemNoBoxPositions.Clear();
    jumpPositions.Clear();

    _itemList.init();
    _bird.init();
    _rabbit.Init();
    _bg.init();

    Hint.Color = new Color(1f, 1f, 1f, 1f);

    m_state = action.non;

    isHitTime = false;
    birdFly = false;

    ShowScore(_totalScore, 0);

    step = 0;
    GetItemNum = 0;
    AllItemNum = 0;
    totalScore = 0;
    // Item clones are destroyed at the end of the frame; the item container itself was already
    // moved back by init.
    foreach (Transform item in _itemList.getTransform())
    {
        Destroy(item.gameObject);
    }
}

public override void Reset()
{	
    resetObject();
	_bonusGame_info.SetStartInfo();
}

public override void SetAutoEndScore()
{
	_bonusRewardHappyeaster.SetPlayerAutoScore();
}

/// <summary>
/// Looks up two named anchors under the score board; the total score display is parented to the
/// total anchor.
/// </summary>
private class ScoreBoard
{
    GameObject _Gobj;
    GameObject _anchorJumpScore;
    GameObject _anchorTotalScore;

    public GameObject anchorJumpScore
    {
        get { return _anchorJumpScore; }
    }

    public GameObject anchorTotalScore
    {
        get { return _anchorTotalScore; }
    }

    public void Create(GameObject scoreboard)
    {
        _Gobj = scoreboard;
        _anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
        _anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;
        Reset();
    }

    public void Reset()
    {
    }
}

// 角色的
private class NPC
{
    /// <summary>
    /// ps_obj is the PackedSprite on G_obj, so its transform is the same one G_obj moves.
    /// </summary>
    public GameObject G_obj;
    public PackedSprite ps_obj;
    public PackedSprite Mps_obj;
    Vector3 OrigPosition;
    Vector3 MOrigPosition;
            
    public bool isUp;
    public bool isDown;
    public bool isHit;
    public bool isInit = true;

    /// <summary>
    /// Restores the recorded position and rotation, hides the singing sprite and clears all flags.
    /// </summary>
    public void Init()
    {
        G_obj.transform.localPosition = OrigPosition;
        G_obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        ps_obj.StopAnim();

        Mps_obj.Hide(true);
        isUp = false;
        isDown = false;
        isHit = false;
        isInit = true;
    }

    /// <summary>
    /// Records the starting positions before Init, which restores them.
    /// </summary>
    public void create(GameObject _obj, PackedSprite s_obj)
    {
        G_obj = _obj;
        ps_obj = G_obj.GetComponent<PackedSprite>();

        Mps_obj = s_obj;

        OrigPosition = G_obj.transform.localPosition;
        MOrigPosition = Mps_obj.transform.localPosition;
       
        Init();
    }

    /// <summary>
    /// "Stop" is a special name that stops the current animation instead of playing one.
    /// </summary>
    public void setAni(string active)
    {
        if (active == "Stop")
        {
            ps_obj.StopAnim();
            return;
        }
        ps_obj.PlayAnim(active);
    }

    public Vector3 getPosition()
    {
        return G_obj.transform.localPosition;
    }

    void jumpUp()
    {
        setAni("Stop");
        setAni("up");
        isUp = true;
        isDown = false;
    }

    void fall()
    {
        setAni("Stop");  
        setAni("fall");
        isDown = true;
        isUp = false;
    }

    /// <summary>
    /// The first OnComplete argument is a bool: rabbitJump passes false, jumpOut passes true, so
    /// each jump-out landing starts another jump-out.
    /// </summary>
    void down(TweenEvent data){
        setAni("Stop");  
        setAni("down"); 
        isDown = false;
        isUp = false;
        if ((bool)((object[])data.parms)[0]){
            jumpOut();
        }
    }

    public void rabbitMove(float move_x)
    {
        Vector3 vTmp = new Vector3(move_x, 0f, 0f);
        G_obj.transform.localPosition += vTmp;
    }

    /// <summary>
    /// Three tweens on one transform: rise to X/2 and height Y in X/500 s, fall to X and y -120
    /// over the same time, then snap to -130 after twice that delay and call down. Example: X 250
    /// rises 0.5 s to +125, then falls 0.5 s to +250.
    /// </summary>
    public void rabbitJump(float X, float Y)
    {
        TweenParms parm;

        Vector3 _rpos = getPosition();

        float delayVal = X / 500f;

        parm = new TweenParms();    //上升
        parm.Prop("localPosition",  new Vector3 (_rpos.x  + X/2, Y, _rpos.z))
            .OnStart(jumpUp)
            .Ease(EaseType.EaseOutQuad);
        HOTween.To(ps_obj.transform, delayVal, parm);

        parm = new TweenParms();    //下降
        parm.Prop("localPosition",  new Vector3 (_rpos.x + X, -120f, _rpos.z))
            .Delay(delayVal)
            .OnStart(fall)
            .Ease(EaseType.EaseInCubic);
        HOTween.To(ps_obj.transform, delayVal, parm);

        parm = new TweenParms();    //落地
        parm.Prop("localPosition",  new Vector3 (_rpos.x + X, -130f, _rpos.z))
            .Delay(delayVal*2)
            .OnComplete(down, false)
            .Ease(EaseType.EaseInCubic);
        HOTween.To(ps_obj.transform, 0.01f, parm);
    }

    /// <summary>
    /// Shows the singing sprite from its start pose and floats it 40 up and right while shrinking
    /// to 0.2 and fading over 0.8 s; the fade's OnComplete calls success again, so it loops until
    /// isInit becomes true.
    /// </summary>
    public void success()
	{
        if (!isInit)
        {
            Mps_obj.Hide(false);
            setAni("normal");
            TweenParms parm = new TweenParms();
            Mps_obj.transform.localPosition = MOrigPosition;
            Mps_obj.transform.localScale = new Vector3(1f, 1f, 1f);
            Mps_obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            Mps_obj.Color = new Color(1f, 1f, 1f, 1f);
            parm.Prop("localPosition", new Vector3(MOrigPosition.x + 40f, MOrigPosition.y + 40f, MOrigPosition.z));
            parm.Prop("localScale", new Vector3(0.2f, 0.2f, 0.2f));
            HOTween.To(Mps_obj.transform, 0.8f, parm);
            parm = new TweenParms();
            parm.Prop("Color", new Color(1f, 1f, 1f, 0f)).OnComplete(success);
            HOTween.To(Mps_obj, 0.8f, parm);

            parm = new TweenParms();
            parm.Prop("localRotation", Quaternion.Euler(0f, 0f, -20f)).Delay(0.3f);
            HOTween.To(Mps_obj.transform, 0.1f, parm);

        }
	}

    /// <summary>
    /// Called when the knock-down ends: rights the rabbit and plays the fail animation.
    /// </summary>
    public void changeRotation()
    {
        ps_obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        setAni("fail");
    }

    /// <summary>
    /// HOTween.Kill with no arguments stops every running tween, including jump and hint tweens,
    /// before the knock-down sequence: back 100 and down to -210 rotated 90, bounce up to -170,
    /// down to -210 again.
    /// </summary>
    public void hitted()
    {
        isHit = true;
        setAni("Stop");
        HOTween.Kill();
        Sequence hitSq = new Sequence();
        
        TweenParms parm = new TweenParms();
        Vector3 gObj = getPosition();
        parm.Prop("localPosition", new Vector3(gObj.x - 100f, -210f, gObj.z));
        parm.Prop("localRotation", Quaternion.Euler (0f, 0f, 90f));
        
        hitSq.Append(HOTween.To(G_obj.transform, 0.3f, parm)); 
        
        parm = new TweenParms();
        parm.Prop("localPosition", new Vector3(gObj.x - 110f, -170f, gObj.z)).Delay(0.03f);
        hitSq.Append(HOTween.To(G_obj.transform, 0.1f, parm));
        
        parm = new TweenParms();
        parm.Prop("localPosition",new Vector3(gObj.x - 120f, -210f, gObj.z)).OnComplete(changeRotation);
        hitSq.Append(HOTween.To(G_obj.transform, 0.1f, parm));
        hitSq.Play();
        
    }

    /// <summary>
    /// Hops 240 forward to y 149 in 0.7 s and lands 480 ahead at 1.4 s; down(true) repeats this
    /// until x reaches 611. Example: from x 0 it lands at 480, hops again to 960, then stops.
    /// </summary>
    public void jumpOut()
    {
        Vector3 _rpos = getPosition();
        if (_rpos.x < 611f)
        {
            TweenParms parm;

            parm = new TweenParms();    //上升
            parm.Prop("localPosition",  new Vector3 (_rpos.x + 240, 149f, -20f))
            .OnStart(jumpUp)
            .Ease(EaseType.EaseOutQuad);
            HOTween.To(ps_obj.transform, 0.7f, parm);
            
            parm = new TweenParms();    //下降
            parm.Prop("localPosition",  new Vector3 (_rpos.x + 480, -120f, -20f))
            .Delay(0.7f)
            .OnStart(fall)
            .Ease(EaseType.EaseInCubic);
            HOTween.To(ps_obj.transform, 0.7f, parm);
            
            parm = new TweenParms();    //落地
            parm.Prop("localPosition",  new Vector3 (_rpos.x + 480, -130f, -20f))
                .Delay(1.4f)
                .OnComplete(down, true)
                .Ease(EaseType.EaseInCubic);
            HOTween.To(ps_obj.transform, 0.1f, parm);
        }
    }
}


/// <summary>
/// Scrolls the main background and end piece together, and owns the sunnyDay touch target that
/// starts the run.
/// </summary>
private class BACKGROUND
{
    Transform BG;
    Transform BGEnd;
    GameObject sunnyDay;
    Vector3 BG1Position;
    Vector3 BGEndPosition;
    public bool isGoal;

    public void init(){
        BG.localPosition = BG1Position;
        BGEnd.localPosition = BGEndPosition;
        isGoal = false;
        setCollider(true);
    }

    public void create(Transform bg1, Transform bgEnd)
    {
        BG = bg1;
        BGEnd = bgEnd;
        sunnyDay = bg1.transform.Find("sunnyDay").gameObject;
        BG1Position = bg1.localPosition;
        BGEndPosition = bgEnd.localPosition;
    }

    /// <summary>
    /// Both pieces move until the end piece passes -2450; the check comes before the move, so it
    /// can overshoot by one step before isGoal stops FixedUpdate's scrolling.
    /// </summary>
    public void BGMove(float move_x)
    {
        if (BGEnd.localPosition.x > -2450f)
        {
            Vector3 vTmp = new Vector3(move_x, 0f, 0f);
            BG.localPosition += vTmp;
            BGEnd.localPosition += vTmp;
        }
        else
        {
            isGoal = true;
        }
    }

    public void setCollider(bool isActive)
    {
        sunnyDay.GetComponent<BoxCollider>().enabled = isActive;
    }
}

//壓的
private class PRESSHOLD
{
    GameObject Allpressitem;
    PackedSprite wave;
    PackedSprite hand;
    PackedSprite pause;
    TweenParms parms = new TweenParms();
    TweenParms parms1 = new TweenParms();
    TweenParms parms2 = new TweenParms();
    TweenParms parms3 = new TweenParms();
    
    public bool needStop;
    /// <summary>
    /// Play calls this after showing the hint; it resets the hand and wave and starts the loop.
    /// </summary>
    public void init()
    {
        setActive(true);
        hand.StopAnim();
        wave.Color = new Color(1f, 1f, 1f, 0f);

        needStop = false;

        PressAction();
    }
    
    public void create(GameObject Allpress)
    {
        Allpressitem = Allpress;
        
        wave = Allpressitem.transform.Find("wave").gameObject.GetComponent<PackedSprite>();
        hand = Allpressitem.transform.Find("hand").gameObject.GetComponent<PackedSprite>();
        pause = Allpressitem.transform.Find("pause").gameObject.GetComponent<PackedSprite>();
    }
    
    public void setActive(bool active)
    {
        Allpressitem.SetActive(active);
    }

    /// <summary>
    /// Runs as the wave appears, setting the wave's and pause's starting scales before they grow to
    /// 1.5 and 1.3.
    /// </summary>
    void changeScale()
    {
        wave.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        pause.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }
    
    /// <summary>
    /// Each cycle shows the wave and pause at 0.5 s, then grows and fades them from 1 s; the last
    /// tween's OnStart calls PressAction again, so a new cycle begins about every second until
    /// needStop is seen.
    /// </summary>
    void PressAction()
    {
    
        if (!needStop)
        {
            hand.StopAnim();
            wave.Color = new Color(1f, 1f, 1f, 0f);
            hand.PlayAnim("press");
            
            parms = new TweenParms();
            parms.Prop("Color",  new Color(1f, 1f, 1f, 1f))
                .Delay(0.5f)
                .OnStart(changeScale);
            HOTween.To(wave, 0.01f, parms);
            
            parms1.Prop("Color", new Color(1f, 1f, 1f, 1f)).Delay(0.5f);
            HOTween.To(pause, 0.01f, parms1);
            

                    
            parms = new TweenParms();
            parms1 = new TweenParms();
            parms.Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f)).Ease(EaseType.EaseOutQuart).Delay(1f);
            parms1.Prop("Color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseOutQuart).Delay(1f);
            HOTween.To(wave.transform, 0.5f, parms);
            HOTween.To(wave, 0.5f, parms1);
                    
            parms2.Prop("localScale",  new Vector3(1.3f, 1.3f, 1.3f)).Ease(EaseType.EaseOutQuart).Delay(1f);
            HOTween.To(pause.transform, 0.5f, parms2);
            parms3.Prop("Color", new Color(1f, 1f, 1f, 0f)).Ease(EaseType.EaseOutQuart).Delay(1f).OnStart(PressAction);
            HOTween.To(pause, 0.5f, parms3);
        }
    }
}

/// <summary>
/// Wraps a GameObject with its starting local position; init restores it and Move shifts it along
/// x. Used for the bird and the item container, whose move carries all item clones.
/// </summary>
private class NORMALOBJECT
{
    GameObject G_obj;
    Vector3 OriPosition;
    
    public void init()
    {
        G_obj.transform.localPosition = OriPosition;
    }

    public void create(GameObject obj)
    {
        G_obj = obj;
        OriPosition = G_obj.transform.localPosition;
    }

    public void Move(float move_x)
    {
        Vector3 vTmp = new Vector3(move_x, 0f, 0f);
        G_obj.transform.localPosition += vTmp;
    }

    public Transform getTransform()
    {
        return G_obj.transform;
    }
}
}
