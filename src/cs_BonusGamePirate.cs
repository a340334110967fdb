/*
 * Runs a three-stage pirate bonus round on top of cs_BonusGameBase: the player fires a cannon at
 * one of five sails, picks one of five ropes to swing across, then opens boxes until the quota
 * from the reward object is used up. Each piece of the scene is a nested helper class that binds
 * to named scene objects in Init, mostly animates through HOTween tween callbacks, and puts back
 * fixed transforms in reInit. TouchAction accepts a press only when nowSence and the helpers'
 * isAniLock flags allow it, then starts GameAnimationPerformances. That coroutine waits out each
 * helper's reported durations and calls NextSence to advance the shared scene counter. Scores come
 * from cs_BonusRewardPirate and appear as clones of _score on the foreground, which Reset destroys
 * before rewinding every helper.
 */
using UnityEngine;
using System.Collections;

public class cs_BonusGamePirate : cs_BonusGameBase
{
    /// <summary>
    /// Created anew in every Init and set to null at the end of Close; it supplies every score
    /// shown and the total passed to the net sender, so it must exist from Init until Close has
    /// sent its message.
    /// </summary>
    private cs_BonusRewardPirate _bonusRewardPirate;

    private CANNON Cannon;
    private PIRATE Pirate;
    /// <summary>
    /// Sets how many CLOUD helpers Create builds; it must stay within the five entries of CLOUD's
    /// position and scale tables, because Reset calls reInit(i) with each cloud's index.
    /// </summary>
    private int CLOUD_NUM = 5;
    private CLOUD[] Cloud;
    private BOAT Boat;
    private WALL[] Wall;
    private LAND Land;
    private ROPE Rope;
    private WATER Water;
    private INBOAT InBoat;
    private EFFECT Effect;

    /// <summary>
    /// Overwritten in Init with the inverse of GetJumpFail. True sends the pirate from the rope
    /// onto the boat and on to the box stage; false drops him in the water and ends the round right
    /// after the jump score.
    /// </summary>
    private bool storySuccess = true;
    /// <summary>
    /// Overwritten in Init from GetBoxOpenNum: boxes opened while openNum is below this value get
    /// the money effect, and the box opened when openNum equals it is the last one and ends the
    /// round.
    /// </summary>
    private int successNum = 3;
    /// <summary>
    /// One flag per box, indexed by the digit at the end of the touched BoxOpen object's name; it
    /// blocks a second open of the same box and lets ShowAllScore pick out the unopened ones. Reset
    /// replaces it with a fresh all-false array.
    /// </summary>
    private bool[] isOpen = new bool[5];
    /// <summary>
    /// Number of money boxes opened so far; it doubles as the GetBoxScore index for the box being
    /// opened, so TouchAction increments it only after ShowTargetScore has read it.
    /// </summary>
    private int openNum = 0;

    private GameObject TextAreaBottom;
    /// <summary>
    /// The BoxOpen object touched last; ShowTargetScore places the box popup 60 units above it, and
    /// Reset clears it.
    /// </summary>
    private GameObject OpenBox;

    /// <summary>
    /// Clone of _score kept on the foreground to show the player's running total; its name ends in
    /// (Clone), so Reset destroys it together with the popups and Init makes a new one.
    /// </summary>
    private GameObject boardScore;

    /// <summary>
    /// Scene counter read by TouchAction, ShowTargetScore, ShowAllScore and the coroutine: 1
    /// cannon, 2 rope, 3 jump with no touch case, 4 boxes. NextSence and the end of the rope
    /// sequence increment it; Reset puts it back to 1.
    /// </summary>
    private int nowSence = 1;
    /// <summary>
    /// Duration passed to every helper's NextSence; the coroutine waits this long, or 0.9 of it
    /// before the jump, so its next step lines up with the transition tweens.
    /// </summary>
    private float nextSenceTime = 1.5f;
    /// <summary>
    /// Set when the final box is opened, so further box presses return early while the end sequence
    /// runs.
    /// </summary>
    private bool isEnd = false;

    /// <summary>
    /// Three hint objects, one per touchable scene: 0 for the sails, 1 for the ropes, 2 for the
    /// boxes; the coroutine shows the one for the coming scene and hides the others.
    /// </summary>
    private GameObject[] HelpText;

    /// <summary>
    /// Builds every helper and binds it to its named child of _middle, _background or _foreground,
    /// so each of those names must exist in the scene for Find to succeed. Clouds and the boat
    /// start their idle drift here, water starts hidden and only hint 0 is visible. _isStart stays
    /// false so TouchAction ignores input until Play.
    /// </summary>
    public override void Create()
    {
        if(GameConfig.DEBUG) Debug.Log("Start");
        // HOTween is set up before any helper below creates its first tween; every animation in
        // this class runs through it except the named Animation clips and sprite clips.
        Holoville.HOTween.HOTween.Init(true, true, true);
        _isStart = false;
        //########################################
        Cannon = new CANNON();
        Cannon.Init(_middle.transform.Find("AllCannon").gameObject, _middle.transform.Find("SmokeBlack").gameObject);
        Pirate = new PIRATE();
        Pirate.Init(_middle.transform.Find("AllPirate").gameObject);
        Cloud = new CLOUD[CLOUD_NUM];
        for (int i = 0; i < Cloud.Length; i++)
        {
            Cloud[i] = new CLOUD();
            // Clouds are looked up as Cloud0 to Cloud4 under _background, matching the loop index
            // that reInit later uses for the start tables.
            Cloud[i].Init(_background.transform.Find("Cloud" + i).gameObject);
            Cloud[i].FloatLoop();
        }
        Boat = new BOAT();
        // The boat gets both the full ship, whose SailsShoot0 to SailsShoot4 children become the
        // scene-1 targets, and the separate HalfBoat piece that slides in during a successful
        // jump.
        Boat.Init(_middle.transform.Find("AllBoat").gameObject, _middle.transform.Find("HalfBoat").gameObject);
        Boat.FloatLoop();
        // Two wall groups, AllWall0 and AllWall1; Reset passes the same index to reInit, which
        // reads WallPosX with it.
        Wall = new WALL[2];
        for (int i = 0; i < Wall.Length; i++)
        {
            Wall[i] = new WALL();
            Wall[i].Init(_background.transform.Find("AllWall" + i).gameObject);
        }
        Land = new LAND();
        Land.Init(_background.transform.Find("AllLand").gameObject);
        Rope = new ROPE();
        Rope.Init(_middle.transform.Find("AllRope").gameObject);
        Water = new WATER();
        Water.Init(_middle.transform.Find("WaterAll").gameObject);
        // Water stays hidden until a failed jump; the fail branch of the coroutine shows the small
        // sea first and then all of it.
        Water.SetAllRenderer(false);
        InBoat = new INBOAT();
        InBoat.Init(_background.transform.Find("AllInBoat").gameObject);
        Effect = new EFFECT();
        Effect.Init(_foreground.transform.Find("EffEmptyBox").gameObject, _foreground.transform.Find("EffMoneyBox").gameObject);

        TextAreaBottom = _foreground.transform.Find("TextAreaBottom").gameObject;
        HelpText = new GameObject[3];
        for (int i = 0; i < HelpText.Length; i++)
        {
            HelpText[i] = _foreground.transform.Find("HelpText" + i).gameObject;
            // Every hint is hidden first, then hint 0 is turned back on below for the cannon
            // scene.
            HelpText[i].GetComponent<Renderer>().enabled = false;
        }
        HelpText[0].GetComponent<Renderer>().enabled = true;
        

        //########################################
        _isCreate = true;
    }

    /// <summary>
    /// Calls Create on first use, then builds the reward object before base.Init and before any
    /// score is shown. boardScore is cloned from _score at the template's position and starts at 0.
    /// The story outcome and the box quota are copied out of the reward object here, which is why
    /// Reset leaves those two fields alone.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!_isCreate)
        {
            Create();
        }

        if(GameConfig.DEBUG) Debug.Log("Init : " + gamePlay);
        _bonusRewardPirate = new cs_BonusRewardPirate(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

        boardScore = GameObject.Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
        boardScore.transform.parent = _foreground.transform;
        ShowScore(boardScore,0);
        boardScore.transform.position = _score.transform.position;
        HideScore(_score,10);
        // Read once per round; TouchAction and the coroutine use only these copies, not the reward
        // object, to choose the jump outcome and the last box.
        storySuccess = !_bonusRewardPirate.GetJumpFail();
        successNum = _bonusRewardPirate.GetBoxOpenNum();
    }

    /// <summary>
    /// Enables touches and starts the cannon rising. Cannon's isAniLock stays true until that
    /// one-second rise completes, so sail presses made before then are dropped by TouchAction.
    /// </summary>
    public override void Play()
    {
        if(GameConfig.DEBUG) Debug.Log("Play");
        _isStart = true;
        Cannon.RiseUpCannon();
        Pirate.aniPlay("FadeIn");
    }

    /// <summary>
    /// Makes one popup for the score just won in the current scene, adds that score to the player's
    /// total through the reward object, and redraws boardScore with the new total. Scene 1 uses
    /// sail score index 0, scene 3 the jump score and scene 4 the box score at openNum. For any
    /// other scene value score stays 0, the total is unchanged and ShowScore is not called on the
    /// popup.
    /// </summary>
    private void ShowTargetScore()
    {
        int score = 0;
        
        // Each clone is parented to _foreground and keeps the (Clone) name suffix that Reset
        // relies on to find and destroy it.
        GameObject tempScore = GameObject.Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
        tempScore.transform.parent = _foreground.transform;
        switch (nowSence)
        {
            case 1:
                score = _bonusRewardPirate.GetSailsScore(0);
                ShowScore(tempScore, score, "Pop");
                // The popup sits on the hit sail, offset 40 units toward negative z from it.
                tempScore.transform.position = Cannon.GetShootTarget().transform.position + new Vector3(0, 0, -40);
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
                break;
            case 3:
                score = _bonusRewardPirate.GetJumpScore();
                ShowScore(tempScore, score, "Pop");
                if (storySuccess)
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
                    // The z part cancels the pirate's own z: with the pirate at z 20 the sum is 20
                    // + (-20 - 141.5) = -141.5, whatever the pirate's z is. The next line then
                    // replaces the local z with -1.
                    tempScore.transform.position = Pirate.GetPirateOrg().transform.position + new Vector3(0, 200, -Pirate.GetPirateOrg().transform.position.z - 141.5f);
                    tempScore.transform.localPosition = new Vector3(tempScore.transform.localPosition.x, tempScore.transform.localPosition.y, -1f);
                }
                else
                {
                    // On a failed jump the popup goes to the origin of _foreground and a different
                    // sound plays, since the pirate has dropped into the water.
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}",2), false);
                    tempScore.transform.localPosition = new Vector3(0f,0f,0f);
                    tempScore.transform.localPosition = new Vector3(tempScore.transform.localPosition.x, tempScore.transform.localPosition.y, -1f);
                }
                break;
            case 4:
                // openNum still holds this box's index here, because TouchAction increments it
                // only after this call returns; for the last box it is not incremented at all.
                score = _bonusRewardPirate.GetBoxScore(openNum);
                ShowScore(tempScore, score, "Pop");
                tempScore.transform.position = OpenBox.transform.position + new Vector3(0, 60, 0);
                tempScore.transform.localPosition = new Vector3(tempScore.transform.localPosition.x, tempScore.transform.localPosition.y, -1f);
                // A box score of 0 gets its own sound and colour 2, the same colour ShowAllScore
                // gives the scores the player did not win.
                if (score == 0)
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);
                    SetScoreColor(tempScore, 2);
                }
                else
                {
                    cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
                }
                
                break;
        }
        // Runs for every scene value, so the total grows once per ShowTargetScore call: once in
        // scene 1, once in scene 3 and once for each opened box.
        _bonusRewardPirate.AddPlayerGotScore(score);
        ShowScore(boardScore, _bonusRewardPirate.GetPlayerGotScore());
        // boardScore is put back at _score's position after every redraw, the same step Init takes
        // after its first ShowScore.
        boardScore.transform.position = _score.transform.position;
    }
    /// <summary>
    /// Reveals in colour 2 the scores the player did not take: in scene 1 one popup on every sail
    /// except the one shot, in scene 4 one on every box not opened. Nothing is added to the total,
    /// and other scene values show nothing.
    /// </summary>
    private void ShowAllScore()
    {
        // Printed on every call, outside the GameConfig.DEBUG check used elsewhere in this class.
        print("is _score work? " + _score.ToString());
        switch (nowSence)
        {
            case 1:
                // Sail score indices from 1 upward go to the sails that were not shot, in sail
                // order, because index 0 went to the hit. Shooting SailsShoot2 gives sails 0, 1, 3
                // and 4 the scores at indices 1, 2, 3 and 4.
                int counter = 1;
                for (int i = 0; i < Boat.GetSailsNum(); i++)
                {
                    // Compares against the cannon's stored target, which is the touched SailsShoot
                    // object itself, so the boat's sail array and the touch targets must be the
                    // same objects.
                    if (Boat.GetSails(i).Equals(Cannon.GetShootTarget()))
                    {
                        continue;
                    }
                    GameObject tempScore = GameObject.Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
                    tempScore.transform.parent = _foreground.transform;
                    ShowScore(tempScore, _bonusRewardPirate.GetSailsScore(counter), "Pop");
                    counter++;
                    tempScore.transform.position = Boat.GetSails(i).transform.position + new Vector3(0, 0, -40);
                    SetScoreColor(tempScore, 2);
                }
                break;
            case 4:
                // Unopened boxes take box scores from index openNum + 1 onward, after the indices
                // used by the opened boxes, one for each box that was not opened.
                int counter2 = openNum + 1;
                for (int i = 0; i < isOpen.Length; i++)
                {
                    if (isOpen[i])
                    {
                        continue;
                    }
                    GameObject tempScore = GameObject.Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
                    tempScore.transform.parent = _foreground.transform;
                    ShowScore(tempScore, _bonusRewardPirate.GetBoxScore(counter2), "Pop");
                    counter2++;
                    // The position comes from the BoxOpen child with the same index inside the
                    // in-boat group, nudged 1 unit toward negative z.
                    tempScore.transform.position = InBoat.GetPosition(i) + new Vector3(0, 0, -1);
                    SetScoreColor(tempScore, 2);
                }
                break;
        }
    }

    /// <summary>
    /// Tells the pirate, clouds, boat, walls, land and rope to play their transition for the scene
    /// being left, each over nextSenceTime, then advances nowSence. Each helper reacts only to the
    /// scene numbers in its own switch, for example the pirate only to 1 and the rope only to 2;
    /// the cannon, water, boxes and effects are not advanced here.
    /// </summary>
    private void NextSence()
    {
        Pirate.NextSence(nowSence, nextSenceTime);
        for (int i = 0; i < Cloud.Length; i++)
        {
            Cloud[i].NextSence(nowSence, nextSenceTime);
        }
        Boat.NextSence(nowSence, nextSenceTime);
        for (int i = 0; i < Wall.Length; i++)
        {
            Wall[i].NextSence(nowSence, nextSenceTime);
        }
        Land.NextSence(nowSence, nextSenceTime);
        Rope.NextSence(nowSence, nextSenceTime);
        // Incremented after the calls so every helper receives the number of the scene being left
        // rather than the one being entered.
        nowSence++;
    }

    /// <summary>
    /// Handles only Down presses while _isStart is set; Drag and Up fall through. Each scene
    /// accepts a press only when its helper locks are clear and the touched object's name starts
    /// with that scene's prefix. Scene 3 has no case, so presses during the jump are ignored. An
    /// accepted press starts the animation and, for the sail, the rope and the last box, the
    /// coroutine that carries the round on.
    /// </summary>
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        if (!_isStart)
        {
            return;
        }
        switch (Param._mouseMode)
        {
            case "Drag":
                break;
            case "Down":
				if(GameConfig.DEBUG) print(Param._gameObject.name + " -> nowSence : " + nowSence + " -> " + Rope.getIsAniLock());
                switch (nowSence)
                {
                    case 1:
                        // The cannon lock is cleared only by the finished rise and set again by
                        // Rotation, so one shot is accepted per rise.
                        if (Cannon.getIsAniLock()) return;
                        // Only objects whose name begins with SailsShoot, the boat's sail
                        // children, are accepted as targets.
                        if (!Param._gameObject.name.Substring(0, "SailsShoot".Length).Equals("SailsShoot")) return;

                        // The bottom text and hint 0 go away once a sail is chosen; the coroutine
                        // shows hint 1 when the ropes are in place.
                        TextAreaBottom.GetComponent<Renderer>().enabled = false;
                        HelpText[0].GetComponent<Renderer>().enabled = false;
                        Cannon.Rotation(Param._gameObject);
                        Pirate.PlayAnime(1);
                        // Stops the boat and cloud drifts; each stops after its current leg,
                        // because FloatLoop checks the flag before starting another leg.
                        Boat.SetIsLoop(false);
                        for (int i = 0; i < Cloud.Length; i++)
                        {
                            Cloud[i].SetIsLoop(false);
                        }
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
                        // Started while nowSence is still 1, so the coroutine's copy of the scene
                        // selects the cannon sequence.
                        StartCoroutine("GameAnimationPerformances");
                        break;
                    case 2:
                        // The rope lock is cleared when the last rope's slide-in sequence finishes
                        // and set again here, so one rope is picked per round.
                        if (Rope.getIsAniLock()) return;
                        if (!Param._gameObject.name.Substring(0, "Rope".Length).Equals("Rope")) return;

                        TextAreaBottom.GetComponent<Renderer>().enabled = false;
                        HelpText[1].GetComponent<Renderer>().enabled = false;
                        Rope.setIsAniLockTrue();
                        for (int i = 0; i < Wall.Length; i++)
                        {
                            
                            // Both walls move to z -25 for the rope swing; the coroutine sets
                            // Wall[1] back to -5 later and reInit restores both.
                            Wall[i].SetLocalPositionZ(-25);
                        }
                        // The rope index is the last character of the name, so Rope3 yields 3 and
                        // only single-digit indices parse.
                        int index = int.Parse(Param._gameObject.name.Substring((Param._gameObject.name.Length - 1), 1));
                        // Choose hangs the pirate on this rope and stores the index, which the
                        // coroutine later passes to Rope.Choose0.
                        Pirate.Choose(Param._gameObject, index);
                        Boat.SetIsLoop(false);
                        for (int i = 0; i < Cloud.Length; i++)
                        {
                            Cloud[i].SetIsLoop(false);
                        }
                        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
                        StartCoroutine("GameAnimationPerformances");
                        break;
                    case 4:
                        // Box presses wait for both the boxes' slide-in, whose completion clears
                        // InBoat's lock, and the previous box effect, which holds Effect's lock
                        // for its whole animation.
                        if (InBoat.getIsAniLock() || Effect.getIsAniLock()) return;
                        if (!Param._gameObject.name.Substring(0, "BoxOpen".Length).Equals("BoxOpen")) return;
                        if (isEnd) return;

                        index = int.Parse(Param._gameObject.name.Substring((Param._gameObject.name.Length - 1), 1));
                        // The index again comes from the last character of the name, for example
                        // BoxOpen4 gives 4; a box already opened is ignored.
                        if (isOpen[index]) return;
                        if (openNum > successNum) return;
                        isOpen[index] = true;
                        OpenBox = Param._gameObject;
                        // The sprite is the Box child with the same digit under the touched
                        // BoxOpen; frame 1 is set for a money box and frame 2 for the last box,
                        // and InBoat.reInit puts frame 0 back.
                        PackedSprite SailsScript = OpenBox.transform.Find("Box" + index).gameObject.GetComponent<PackedSprite>();
                        // Called before openNum is incremented so GetBoxScore reads this box's
                        // index.
                        ShowTargetScore();
                        // With successNum 3, presses at openNum 0, 1 and 2 take this branch and
                        // raise openNum to 3; the next press takes the else branch, so four boxes
                        // open in total and ShowAllScore later covers the fifth.
                        if (openNum < successNum)
                        {
                            SailsScript.SetFrame(0, 1);
                            Pirate.PlayAnime(1);
                            Effect.showEffect(OpenBox.transform.position, 0);
                        }
                        else
                        {
                            isEnd = true;
                            SailsScript.SetFrame(0, 2);
                            // Clip 7 is outside PlayAnime's switch, so the eye renderer keeps
                            // whatever state it had before this call.
                            Pirate.PlayAnime(7);
                            Effect.showEffect(OpenBox.transform.position, 1);
                            // Runs case 4 of the coroutine: two seconds for the effect, then the
                            // unopened scores, then End one second later.
                            StartCoroutine("GameAnimationPerformances");
                            // The ending box leaves openNum unchanged, so the ShowAllScore call
                            // that follows reads GetBoxScore from index openNum + 1 for the
                            // unopened boxes.
                            break;

                        }
                        openNum++;
                        break;
                }
                break;
            case "Up":
                break;
        }
    }

    /// <summary>
    /// Plays the scripted sequence for the scene that started it, waiting on each helper's reported
    /// durations so sounds, popups and the next step line up with tweens that are already running.
    /// Scene 1 ends with the ropes ready, scene 2 either ends the round or brings in the boxes, and
    /// scene 4 finishes the round.
    /// </summary>
    private IEnumerator GameAnimationPerformances()
    {
      
            // The copy is needed because NextSence increments nowSence part way through;
            // Pirate.GetDelayTime(caseSence) must still see the starting scene, so scene 1 gives
            // the 0.85 s jump time.
            int caseSence = nowSence;
            switch (caseSence)
            {
                case 1:
                    // Waits 1.0 s, rotation 0.5 plus scale 0.5, which is when Cannon.Shoot starts,
                    // so sound 4 plays with the shot.
                    yield return new WaitForSeconds(Cannon.GetDelayTime_1());

					cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);

                    // Then 0.75 s, the bomb's flight time, so sound 5 plays as Break runs.
                    yield return new WaitForSeconds(Cannon.GetDelayTime_2());

                cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 5), false);

                    // Then 1.32 s, two burn-loop cycles of 0.66, before the hit score appears.
                    yield return new WaitForSeconds(Cannon.GetDelayTime_3());

                    ShowTargetScore();

                    yield return new WaitForSeconds(1f);

                    // The scores of the other four sails appear one second after the hit score,
                    // and the cannon drops away at the same moment.
                    ShowAllScore();

                    Cannon.PackUp();

                    Pirate.aniPlay("FadeOut");

                    // Scene 1 has taken 1.0 + 0.75 + 1.32 + 1 + 2 = 6.07 s up to here; NextSence
                    // then moves everything into the rope scene and nowSence becomes 2.
                    yield return new WaitForSeconds(2f);

                    NextSence();

                    yield return new WaitForSeconds(nextSenceTime);
                    // Waits for the 1.5 s transition before the pirate jumps up.
                    Pirate.JumpUp();

                    yield return new WaitForSeconds(Pirate.GetDelayTime(caseSence));
                    // The ropes slide in only after the jump of 0.5 up plus 0.35 down; their
                    // restarted sequences later clear Rope's lock.
                    Rope.SlideIn();

                    yield return new WaitForSeconds(Rope.GetDelayTime(0));
                // After the 1 s slide the bottom text and hint 1 appear; from the sail press to
                // here the scene-1 sequence takes about 9.42 s.
                TextAreaBottom.GetComponent<Renderer>().enabled = true;
                HelpText[0].GetComponent<Renderer>().enabled = false;
                HelpText[1].GetComponent<Renderer>().enabled = true;
                HelpText[2].GetComponent<Renderer>().enabled = false;
                    break;
                case 2:
                // Waits 0.5 s for Pirate.Choose's jump onto the rope before the chosen rope starts
                // to swing.
                yield return new WaitForSeconds(Pirate.GetDelayTime(caseSence));
                    Rope.Choose0(Pirate.GetChooseIndex());

                    // Waits chooseTime0 + chooseTime1 = 1.5 s for the first two swing stages, then
                    // moves the land away and brings the boat and clouds closer over 0.75 s.
                    yield return new WaitForSeconds(Rope.GetDelayTime(1));
                    Land.Out();
                    Boat.Near(Rope.GetDelayTime(2));
                    for (int i = 0; i < Cloud.Length; i++)
                    {
                        Cloud[i].Approach(Rope.GetDelayTime(2));
                    }

                    yield return new WaitForSeconds(Rope.GetDelayTime(2));
                    // Wall 0 is placed at the x that wall 1 starts from, ready for the slide that
                    // NextSence starts next.
                    Wall[0].SetLocalPositionX(1277.947f);
                    // Leaving scene 2 makes nowSence 3, so the ShowTargetScore calls below read
                    // the jump score.
                    NextSence();

                    // Waits only 0.9 of the 1.5 s transition, 1.35 s, so the jump starts while the
                    // transition tweens are finishing.
                    yield return new WaitForSeconds(nextSenceTime * 0.9f);
                    Pirate.LeaveParent();
                    // Both outcomes fly to the same point; only the tween callback differs,
                    // sending the pirate on to the boat or down into the water.
                    Pirate.JumpSyk(storySuccess);
                    Rope.Out();
                    // On a failure only the small sea shows during the jump; the rest of the water
                    // appears after the 0.5 s jump wait below.
                    if(!storySuccess) Water.SetSeaRenderer(true);
                    // No wait on success, because the boat timing below is counted from the start
                    // of the jump.
                    yield return new WaitForSeconds((storySuccess) ? 0f : Pirate.GetJumpSykTime());
                    if (storySuccess)
                    {
                        ////通過 Boat In 動畫
                        yield return new WaitForSeconds(Pirate.GetJumpSuccessTime() * 1f / 4f);
                        // Starts 0.25 s in, a quarter of jumpSuccessTime, and lasts 0.75 s, so the
                        // half boat arrives at the 1 s mark.
                        Boat.In(Pirate.GetJumpSuccessTime() * 3f / 4f);

                        yield return new WaitForSeconds(Pirate.GetJumpSuccessTime() * 3f / 4f);
                        Boat.Out();
                        // The pirate and the half boat start together and move for the same 1.3 s
                        // by the same offset, so they leave as one.
                        Pirate.Out(Boat.GetOutTime(), Boat.GetOutDirect());

                        ShowTargetScore();

                        for (int i = 0; i < Cloud.Length; i++)
                        {
                            Cloud[i].SlowApproach();
                        }
                    }
                    else
                    {
                        Water.SetAllRenderer(true);

                        ShowTargetScore();

                        yield return new WaitForSeconds(2f);
                        // Ends the round two seconds after the jump score; yield break skips the
                        // box stage.
                        End();
                        yield break;
                    }

                    yield return new WaitForSeconds(Boat.GetOutTime());
                    // Wall 1 is placed at the start x and its z goes back to -5 before both walls
                    // get their scene-3 slide.
                    Wall[1].SetLocalPositionX(1277.947f);
                    Wall[1].SetLocalPositionZ(-5f);

                    // The boxes slide in over the same 1.5 s as the wait below, and InBoat's lock
                    // clears when they land, which enables box presses.
                    InBoat.In(nextSenceTime);
                    for (int i = 0; i < Cloud.Length; i++)
                    {
                        // Clouds and walls receive scene 3 here directly, because NextSence is not
                        // called for scene 3.
                        Cloud[i].NextSence(nowSence, nextSenceTime);
                    }
                    for (int i = 0; i < Wall.Length; i++)
                    {
                        Wall[i].NextSence(nowSence, nextSenceTime);
                    }

                    yield return new WaitForSeconds(nextSenceTime);
                    // Resets the pirate to its start pose before fading it in for the box scene.
                    Pirate.reInit();
                Pirate.aniPlay("FadeIn");
                TextAreaBottom.GetComponent<Renderer>().enabled = true;
                HelpText[0].GetComponent<Renderer>().enabled = false;
                HelpText[1].GetComponent<Renderer>().enabled = false;
                HelpText[2].GetComponent<Renderer>().enabled = true;

                // Moves straight from 3 to 4 without NextSence; no helper gets a transition for
                // leaving scene 3.
                nowSence++;
                    break;
                case 4:
                    // Lets the last box's empty effect play out before the remaining scores
                    // appear.
                    yield return new WaitForSeconds(2f);
                    ShowAllScore();

                    yield return new WaitForSeconds(1f);
                    End();
                    break;
            }
        
    }

    /// <summary>
    /// Sprite animation completion has no action in this game.
    /// </summary>
    private void AnimFinished(SpriteBase sp)
    {
    }

    /// <summary>
    /// Overrides the base hook with an empty body, so Unity animation completions trigger nothing
    /// here.
    /// </summary>
    public override void UnityAnimCompleted(GameObject GObj)
    {
    }

    /// <summary>
    /// Shows the end panel with the total score and line bet, reports the total reward through the
    /// slots net sender and stops touch handling before starting CheckSkipEnd by name.
    /// </summary>
    public override void End()
    {
        _bonusGame_info.SetEndInfo(_bonusRewardPirate.GetPlayerGotScore(), _bonusRewardPirate.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardPirate.GetPlayerNowTotalReward());
        _isStart = false;
        StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Reset runs first, and the leave message is sent before _bonusRewardPirate is cleared,
    /// because the message reads the reward total from it; the slot screen is shown again
    /// afterwards.
    /// </summary>
    public override void Close()
    {
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardPirate.GetPlayerNowTotalReward());

        _bonusRewardPirate = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Returns every helper and flag to its start state so that Init and Play can run another
    /// round. storySuccess and successNum are left alone because Init sets them from the next
    /// reward object.
    /// </summary>
    public override void Reset()
    {
        _bonusGame_info.SetStartInfo();

        TextAreaBottom.GetComponent<Renderer>().enabled = true;
        HelpText[0].GetComponent<Renderer>().enabled = true;
        HelpText[1].GetComponent<Renderer>().enabled = false;
        HelpText[2].GetComponent<Renderer>().enabled = false;

        Cannon.reInit();
        Pirate.reInit();
        for(int i=0; i<Cloud.Length; i++)
        {
            Cloud[i].reInit(i);
        }
        Boat.reInit();
        for(int i=0; i<Wall.Length; i++)
        {
            Wall[i].reInit(i);
        }
        Land.reInit();
        Rope.reInit();
        Water.reInit();
        InBoat.reInit();
        Effect.reInit();
        openNum = 0;
        isOpen = new bool[5];
        OpenBox = null;

        GameObject tempGO;
        // Removes every foreground child whose name ends in (Clone), the suffix Unity gives
        // instantiated copies: boardScore and all score popups. The loop walks the children from
        // the last index down.
        for (int i = _foreground.transform.childCount - 1; i >= 0; i--)
        {
            tempGO = _foreground.transform.GetChild(i).gameObject;
            if (tempGO.name.EndsWith("(Clone)"))
            {
                GameObject.Destroy(tempGO);
            }
        }

        nowSence = 1;
        isEnd = false;
    }

    /// <summary>
    /// Delegates to the reward object, so it must be called between Init and Close while
    /// _bonusRewardPirate exists.
    /// </summary>
    public override void SetAutoEndScore()
    {
        _bonusRewardPirate.SetPlayerAutoScore();
    }

    /// <summary>
    /// Runs the cannon in scene 1: rise, turn toward the touched sail, stretch the barrel to the
    /// distance, fire a bomb, then loop a smoke burn on the hit sail until reInit. Each stage
    /// starts the next from its tween's OnComplete, so after Rotation the chain of Scale, Shoot,
    /// Break and BurnLoop runs with no further calls from outside.
    /// </summary>
    public class CANNON
    {
        GameObject AllCannon;       // 整体游戏物件GameObject
        GameObject Bomb;            // 炸弹GameObject
        GameObject CannonRotation;  // 旋转砲台
        GameObject CannonTopScale;  // 缩放砲台
        GameObject CannonBottomScale; // 缩放砲台
        GameObject SmokeWhite0;     // 砲台火焰GameObject
        GameObject SmokeWhite1;     // 砲台火焰GameObject
        GameObject SmokeBlack;      // 炸弹爆炸火焰
        GameObject Boom;            // 炸弹爆炸碎片

        PackedSprite SmokeWhite0Script;  // 砲台火焰GameObject-GetComponet
        PackedSprite SmokeWhite1Script;  // 砲台火焰GameObject-GetComponet
        PackedSprite SmokeBlackScript;   // 炸弹爆炸火焰-GetComponet
        PackedSprite BoomScript;         // 炸弹爆炸碎片-GetComponet

        GameObject ShootTarget;    // 目标船帆
        PackedSprite ShootTargetScript; // 目标船帆-GetComponet

        /// <summary>
        /// Starts true and is cleared only by RiseUpCannon's completion; Rotation sets it again and
        /// reInit restores true.
        /// </summary>
        bool isAniLock = true;

        /// <summary>
        /// These durations feed both the tweens and the GetDelayTime methods, so changing one also
        /// changes the coroutine's waits.
        /// </summary>
        float riseUpTime = 1f;
        float rotationTime = 0.5f;
        float scaleTime = 0.5f;
        float shootTime = 0.75f;
        float burnLoopTime = 0.66f;
        float packupTime = 1f;

        /// <summary>
        /// Finds the parts under the cannon root; the black smoke is a separate object passed as
        /// Go2. All effect sprites start hidden until Shoot and Break show them.
        /// </summary>
        public void Init(GameObject Go, GameObject Go2)
        {
            AllCannon = Go;
            CannonRotation = AllCannon.transform.Find("CannonRotation").gameObject;
            Bomb = CannonRotation.transform.Find("Bomb").gameObject;
            CannonTopScale = CannonRotation.transform.Find("CannonTopScale").gameObject;
            CannonBottomScale = CannonRotation.transform.Find("CannonBottomScale").gameObject;
            SmokeWhite0 = CannonRotation.transform.Find("SmokeWhite0").gameObject;
            SmokeWhite1 = CannonRotation.transform.Find("SmokeWhite1").gameObject;
            SmokeWhite0Script = SmokeWhite0.GetComponent<PackedSprite>();
            SmokeWhite1Script = SmokeWhite1.GetComponent<PackedSprite>();
            SmokeBlack = Go2;
            SmokeBlackScript = SmokeBlack.GetComponent<PackedSprite>();
            Boom = AllCannon.transform.Find("Boom").gameObject;
            BoomScript = Boom.GetComponent<PackedSprite>();

            Bomb.GetComponent<Renderer>().enabled = false;
            SmokeWhite0.GetComponent<Renderer>().enabled = false;
            SmokeWhite1.GetComponent<Renderer>().enabled = false;
            SmokeBlack.GetComponent<Renderer>().enabled = false;
            Boom.GetComponent<Renderer>().enabled = false;
        }

        // 动画-砲台上升动画
        public void RiseUpCannon()
        {
            print("Cannon Anime is Start!!!");
            // The lock is set before the rise and released only in the tween's completion
            // callback.
            setIsAniLockTrue();
            Holoville.HOTween.TweenParms Tp = new Holoville.HOTween.TweenParms();
            // Rise target; reInit places the cannon about 101.5 units lower, at y -346.1098, and
            // PackUp sends it down to -710.
            Tp = Tp.Prop("localPosition", new Vector3(4.227224f, -244.5954f, 16f));
            Tp = Tp.OnComplete(setIsAniLockFalse);
            print(Tp.ToString());
            Holoville.HOTween.HOTween.To(AllCannon.transform, riseUpTime, Tp);
        }

        private void setIsAniLockTrue()
        {
            isAniLock = true;
        }

        private void setIsAniLockFalse()
        {
            print("Cannon Anime is Over!!!");
            isAniLock = false;
        }

        public bool getIsAniLock()
        {
            return isAniLock;
        }

        // 动画-选择目标后,砲台旋转及船帆播放动画
        public void Rotation(GameObject shootTarget)
        {
            // The target and its Sails child sprite are stored for Scale, Break and BurnLoop, and
            // ShowAllScore compares sails against it.
            ShootTarget = shootTarget;
            ShootTargetScript = ShootTarget.transform.Find("Sails").gameObject.GetComponent<PackedSprite>();
            setIsAniLockTrue();

            // The barrel points along +y at zero rotation, hence the -90: a target straight to the
            // right gives atan2 of 0, so -90 degrees.
            float targetRotationZ = -90 + Mathf.Atan2(ShootTarget.transform.position.y - CannonRotation.transform.position.y,
                                                          ShootTarget.transform.position.x - CannonRotation.transform.position.x) * 180 / Mathf.PI;
            // Unity reads localEulerAngles back in 0 to 360, so the goal is rebuilt as current
            // plus the shortest signed difference. At 350 with goal -90, DeltaAngle gives -80 and
            // the tween goes to 270 instead of turning the long way round.
            targetRotationZ = CannonRotation.transform.localEulerAngles.z + Mathf.DeltaAngle(CannonRotation.transform.localEulerAngles.z, targetRotationZ);
			Holoville.HOTween.HOTween.To(CannonRotation.transform, rotationTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, targetRotationZ))
                                                                                                         .OnComplete(Scale));
        }

        /// <summary>
        /// Turns the distance from the barrel tip to the sail into a stretch amount dist: the top
        /// part is scaled by 1 + dist, the bottom by 1 - dist, and the bomb and white smokes are
        /// pushed out along the barrel by the factor dist + 1. Shoot runs when the bottom tween
        /// completes.
        /// </summary>
        private void Scale()
        {
            float dist = Vector2.Distance(new Vector2(CannonTopScale.transform.position.x, CannonTopScale.transform.position.y), new Vector2(ShootTarget.transform.position.x, ShootTarget.transform.position.y));
            // Linear in distance: 268.0068 gives 0 and no stretch, 268.0068 + 124.23419 gives 0.1,
            // so top 1.1 and bottom 0.9; shorter distances give negative values and shorten the
            // top.
            dist = (dist - 268.0068f) / 124.23419f * 0.1f;
			Holoville.HOTween.HOTween.To(CannonTopScale.transform, scaleTime, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1f, 1f + dist, 1f)));
            Holoville.HOTween.HOTween.To(CannonBottomScale.transform, scaleTime, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1f, 1f - dist, 1f))
                                                                                                             .OnComplete(Shoot));
            // Scales the bomb's offset from the pivot by dist + 1, then fixes z at 2 for the bomb
            // and both smokes.
            Bomb.transform.position = CannonRotation.transform.position + (Bomb.transform.position - CannonRotation.transform.position) * (dist + 1);
            Bomb.transform.localPosition = new Vector3(Bomb.transform.localPosition.x, Bomb.transform.localPosition.y, 2.0f);
            SmokeWhite0.transform.localPosition = new Vector3(Bomb.transform.localPosition.x, Bomb.transform.localPosition.y, 2.0f);
            SmokeWhite1.transform.localPosition = new Vector3(Bomb.transform.localPosition.x, Bomb.transform.localPosition.y, 2.0f);
        }

        /// <summary>
        /// Shows the bomb and muzzle smokes, kicks both barrel parts 30 units down and back in two
        /// yoyo loops of 0.075 s, flies the bomb to the sail while shrinking it to 0.15 with an
        /// ease-in, and fades the two smokes over 0.5 and 1 s. Break runs when the bomb arrives.
        /// </summary>
        private void Shoot()
        {
            //播放炸弹开始动画
            Bomb.GetComponent<Renderer>().enabled = true;
            SmokeWhite0.GetComponent<Renderer>().enabled = true;
            SmokeWhite1.GetComponent<Renderer>().enabled = true;
            Holoville.HOTween.HOTween.To(CannonTopScale.transform, 0.075f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(CannonTopScale.transform.localPosition.x, CannonTopScale.transform.localPosition.y - 30f, CannonTopScale.transform.localPosition.z)).Loops(2, Holoville.HOTween.LoopType.Yoyo));
            Holoville.HOTween.HOTween.To(CannonBottomScale.transform, 0.075f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(CannonBottomScale.transform.localPosition.x, CannonBottomScale.transform.localPosition.y - 30f, CannonBottomScale.transform.localPosition.z)).Loops(2, Holoville.HOTween.LoopType.Yoyo));

			Holoville.HOTween.HOTween.To(Bomb.transform, shootTime, new Holoville.HOTween.TweenParms().Prop("position", ShootTarget.transform.position));
			Holoville.HOTween.HOTween.To(Bomb.transform, shootTime, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(0.15f, 0.15f, 1f))
                                                                                                .Ease(Holoville.HOTween.EaseType.EaseInQuad)
                                                                                                .OnComplete(Break));
            Holoville.HOTween.HOTween.To(SmokeWhite0.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.3f, 1.3f, 1f)));
            Holoville.HOTween.HOTween.To(SmokeWhite0Script, 0.5f, "Color", new Color(SmokeWhite0Script.color.r, SmokeWhite0Script.color.g, SmokeWhite0Script.color.b, 0));
            Holoville.HOTween.HOTween.To(SmokeWhite1.transform, 1f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.3f, 1.3f, 1f)));
            Holoville.HOTween.HOTween.To(SmokeWhite1Script, 1f, "Color", new Color(SmokeWhite1Script.color.r, SmokeWhite1Script.color.g, SmokeWhite1Script.color.b, 0));
        }

        /// <summary>
        /// Swaps the bomb for the explosion at the sail, 1 unit toward negative z, switches the
        /// sail sprite to frame 1 and starts the burn loop.
        /// </summary>
        private void Break()
        {
            Bomb.GetComponent<Renderer>().enabled = false;
            SmokeBlack.transform.position = ShootTarget.transform.position - new Vector3(0, 0, 1);
            SmokeBlack.GetComponent<Renderer>().enabled = true;
            Boom.transform.position = ShootTarget.transform.position - new Vector3(0, 0, 1);
            Boom.GetComponent<Renderer>().enabled = true;
            BoomScript.PlayAnim(0);
            ShootTargetScript.SetFrame(0, 1);
            BurnLoop();
        }

        /// <summary>
        /// Repeats while the black smoke renderer is enabled; reInit disables it, which ends the
        /// loop at the next callback. Each cycle snaps the smoke back onto the sail with
        /// zero-length tweens, then drifts it 120 units in a random direction between 75 and 105
        /// degrees while spinning one full turn and fading out over 0.66 s.
        /// </summary>
        private void BurnLoop()
        {
            if (!SmokeBlack.GetComponent<Renderer>().enabled)
            {
                return;
            }
            //播放炸弹持續
            float randomAngle = (Random.value * 30 + 75) * Mathf.PI / 180;
            float r = 120f;
            Vector3 offset = new Vector3(Mathf.Cos(randomAngle) * r, Mathf.Sin(randomAngle) * r, 0);
            Holoville.HOTween.HOTween.To(SmokeBlack.transform, 0, new Holoville.HOTween.TweenParms().Prop("position", ShootTarget.transform.position));
            Holoville.HOTween.HOTween.To(SmokeBlack.transform, 0, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)));
            Holoville.HOTween.HOTween.To(SmokeBlackScript, 0, new Holoville.HOTween.TweenParms().Prop("Color", new Color(SmokeBlackScript.color.r, SmokeBlackScript.color.g, SmokeBlackScript.color.b, 1)));
            Holoville.HOTween.HOTween.To(SmokeBlack.transform, burnLoopTime, new Holoville.HOTween.TweenParms().Prop("position", ShootTarget.transform.position + offset));
            Holoville.HOTween.HOTween.To(SmokeBlack.transform, burnLoopTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360)));
            Holoville.HOTween.HOTween.To(SmokeBlackScript, burnLoopTime, new Holoville.HOTween.TweenParms().Prop("Color", new Color(SmokeBlackScript.color.r, SmokeBlackScript.color.g, SmokeBlackScript.color.b, 0))
                                                                                                       .OnComplete(BurnLoop));
        }

        // 动画-砲台收起
        public void PackUp()
        {
            // Picks the nearer upright value: from 270 it turns +90 to 360 rather than -270 to 0,
            // and from 90 it goes back to 0.
            if (CannonRotation.transform.localEulerAngles.z > 180)
            {
                Holoville.HOTween.HOTween.To(CannonRotation.transform, packupTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360)));
            }
            else
            {
                Holoville.HOTween.HOTween.To(CannonRotation.transform, packupTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)));
            }
            Holoville.HOTween.HOTween.To(AllCannon.transform, packupTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(4.227224f, -710f, 16f)));
            Holoville.HOTween.HOTween.To(CannonTopScale.transform, packupTime, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)));
            Holoville.HOTween.HOTween.To(CannonBottomScale.transform, packupTime, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)));
        }

        // 获取延迟动画时间-砲台旋转时间
        public float GetDelayTime_1()
        {
            // 0.5 + 0.5 = 1.0 s, the time from Rotation until Shoot starts.
            return rotationTime + scaleTime;
        }
        // 获取延迟动画时间-砲台射击时间
        public float GetDelayTime_2()
        {
            return shootTime;
        }
        // 获取延迟动画时间-炸弹爆炸时间
        public float GetDelayTime_3()
        {
            // Two burn-loop cycles, 1.32 s.
            return burnLoopTime * 2;
        }
        // 获取延迟动画时间
        public float GetDelayTime()
        {
            // 1.0 + 0.75 + 1.32 = 3.07 s from Rotation.
            return GetDelayTime_1() + GetDelayTime_2() + GetDelayTime_3();
        }
        // 获取砲台射击的目标
        public GameObject GetShootTarget()
        {
            return ShootTarget;
        }
        // 重置
        public void reInit()
        {
            // Restores fixed start transforms, full opacity and hidden effects, stops the boom and
            // sail sprites and forgets the target, so the next round starts with the lock set
            // until RiseUpCannon completes.
            AllCannon.transform.localPosition = new Vector3(4.227224f, -346.1098f, 16f);
            AllCannon.transform.localEulerAngles = Vector3.zero;
            AllCannon.transform.localScale = Vector3.one;

            Bomb.transform.localPosition = new Vector3(0.3294168f, 262.634f, 2f);
            Bomb.transform.localEulerAngles = Vector3.zero;
            Bomb.transform.localScale = new Vector3(1.35f, 1.35f, 1.0f);

            CannonRotation.transform.localPosition = new Vector3(0f, 1.525879f, 0f);
            CannonRotation.transform.localEulerAngles = Vector3.zero;
            CannonRotation.transform.localScale = Vector3.one;

            CannonTopScale.transform.localPosition = new Vector3(-4.227224f, 49.28151f, 0.5f);
            CannonTopScale.transform.localEulerAngles = Vector3.zero;
            CannonTopScale.transform.localScale = Vector3.one;

            CannonBottomScale.transform.localPosition = new Vector3(-4.227224f, 49.28151f, 0f);
            CannonBottomScale.transform.localEulerAngles = Vector3.zero;
            CannonBottomScale.transform.localScale = Vector3.one;

            SmokeWhite0.transform.localPosition = new Vector3(0.3294168f, 262.634f, 2f);
            SmokeWhite0.transform.localEulerAngles = Vector3.zero;
            SmokeWhite0.transform.localScale = new Vector3(0.3f, 0.3f, 1.0f);

            SmokeWhite1.transform.localPosition = new Vector3(0.3294168f, 262.634f, 2f);
            SmokeWhite1.transform.localEulerAngles = Vector3.zero;
            SmokeWhite1.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);

            SmokeBlack.transform.localPosition = new Vector3(177.6328f, 178.819f, 15f);
            SmokeBlack.transform.localEulerAngles = Vector3.zero;
            SmokeBlack.transform.localScale = Vector3.one;

            Boom.transform.localPosition = new Vector3(157.3271f, 479.3782f, 0f);
            Boom.transform.localEulerAngles = Vector3.zero;
            Boom.transform.localScale = Vector3.one;

            SmokeWhite0Script.Color = new Color(1, 1, 1, 1);
            SmokeWhite1Script.Color = new Color(1, 1, 1, 1);
            SmokeBlackScript.Color = new Color(1, 1, 1, 1);
            BoomScript.StopAnim();
            BoomScript.Color = new Color(1, 1, 1, 1);

            if (ShootTargetScript != null)
            {
                ShootTargetScript.StopAnim();
                ShootTargetScript.Color = new Color(1, 1, 1, 1);
            }

            Bomb.GetComponent<Renderer>().enabled = false;
            SmokeWhite0.GetComponent<Renderer>().enabled = false;
            SmokeWhite1.GetComponent<Renderer>().enabled = false;
            SmokeBlack.GetComponent<Renderer>().enabled = false;
            Boom.GetComponent<Renderer>().enabled = false;
            
            isAniLock = true;
            ShootTarget = null;
            ShootTargetScript = null;
        }
    }

    /// <summary>
    /// Drives the pirate sprite group: a body, eyes and a part named Coner under one root. The eyes
    /// blink on a random timer from Init onward. Jumps are chained tween callbacks that switch
    /// sprite clips through PlayAnime, and the coroutine waits on the matching durations from
    /// GetDelayTime, GetJumpSykTime and GetJumpSuccessTime.
    /// </summary>
    public class PIRATE
    {
        GameObject AllPirate;    // 整体海盗GameObject
        GameObject PirateOrg;    // 海盗GameObject
        GameObject PirateEyes;   // 眼睛GameObject
        GameObject Coner;        // 耳朵GameObject

        PackedSprite PirateScript;    // 海盗GameObject-GetComponet
        PackedSprite PirateEyesScript;    // 眼睛GameObject-GetComponet
        PackedSprite ConerScript;    // 耳朵-GetComponet

        /// <summary>
        /// Rope picked in scene 2, kept so the coroutine can pass it on to Rope.Choose0.
        /// </summary>
        int chooseIndex;

        /// <summary>
        /// These durations serve both the tweens and the delay getters, so changing one moves the
        /// coroutine's timing with it.
        /// </summary>
        float winkTime = 0.03f;
        float jumpUpTime = 0.5f;
        float jumpDownTime = 0.35f;
        float jumpRopeTime = 0.5f;
        float jumpSkyTime = 0.5f;
        float jumpFailTime = 0.3f;
        float jumpSuccessTime = 1f;

        /// <summary>
        /// Binds to the Pirate, PirateEyes and Coner children, starts in normal rather than tall
        /// mode and starts the blink loop, which keeps running through every Reset.
        /// </summary>
        public void Init(GameObject Go)
        {
            AllPirate = Go;
            PirateOrg = AllPirate.transform.Find("Pirate").gameObject;
            PirateEyes = AllPirate.transform.Find("PirateEyes").gameObject;
            Coner = AllPirate.transform.Find("Coner").gameObject;
            
            PirateScript = PirateOrg.GetComponent<PackedSprite>();
            PirateEyesScript = PirateEyes.GetComponent<PackedSprite>();
            ConerScript = Coner.GetComponent<PackedSprite>();

            SetTallMode(false);
            EyesLoop();
        }

        // 动画-眼睛方方向Loop
        private void EyesLoop()
        {
            // The next blink comes 0.06 to 5.06 s later. The second tween targets the eyes'
            // current angle, so it changes nothing and only serves as a timer whose completion
            // restarts the loop.
            float randomTime = (winkTime * 2) + Random.value * 5;
            Holoville.HOTween.HOTween.To(PirateEyes.transform, winkTime, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.0f, 0.2f, 1.0f)).Loops(2, Holoville.HOTween.LoopType.Yoyo));
            Holoville.HOTween.HOTween.To(PirateEyes.transform, randomTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", PirateEyes.transform.localEulerAngles)
                                                                                                     .OnComplete(EyesLoop));
        }

        public void SetEyesRenderer(bool isShow)
        {
            PirateEyes.GetComponent<Renderer>().enabled = isShow;
        }

        // 播放动画
        // 0 fail -> loop
        // 1 fail -> jump
        // 2 success -> loop
        // 3 success -> jump
        // 4 success -> fall
        // 5 success -> choose
        // 6 fail -> fall
        public void PlayAnime(int index)
        {
            // Clips 0 and 2 show the eyes, clips 1 and 3 to 6 hide them, and any other index, such
            // as the 7 used for the last box, leaves the eyes as they were.
            PirateScript.PlayAnim(index);
            switch (index)
            {
                case 0:
                case 2:
                    SetEyesRenderer(true);
                    break;
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                    SetEyesRenderer(false);
                    break;
            }
            
        }

        /// <summary>
        /// Plays the same named Unity Animation clip on all three parts, so each of them must carry
        /// an Animation component.
        /// </summary>
        public void aniPlay(string aniName)
        {
            Coner.GetComponent<Animation>().Play(aniName);
            PirateOrg.GetComponent<Animation>().Play(aniName);
            PirateEyes.GetComponent<Animation>().Play(aniName);
        }

        /// <summary>
        /// Keeps the sign of each scale axis, so a mirrored pirate stays mirrored, and sets the x
        /// magnitude to 1 and y to 1.28089 when tall or 1 otherwise. The eyes move with it:
        /// 21.67128 above the body's origin when tall, 28.9 below when not.
        /// </summary>
        private void SetTallMode(bool isTall)
        {
            if (isTall)
            {
                PirateOrg.transform.localScale = new Vector3(Mathf.Sign(PirateOrg.transform.localScale.x),
                                         1.28089F * Mathf.Sign(PirateOrg.transform.localScale.y),
                                         PirateOrg.transform.localScale.z);
                PirateEyes.transform.localPosition = PirateOrg.transform.localPosition + new Vector3(-3.7f, 21.67128f, -1);
            }
            else
            {
                PirateOrg.transform.localScale = new Vector3(Mathf.Sign(PirateOrg.transform.localScale.x),
                                         Mathf.Sign(PirateOrg.transform.localScale.y),
                                         PirateOrg.transform.localScale.z);
                PirateEyes.transform.localPosition = PirateOrg.transform.localPosition + new Vector3(-3.7f, -28.9f, -1);
            }
        }

        /// <summary>
        /// Acts only when leaving scene 1: mirrors the whole pirate by negating its world x and its
        /// x scale, switches to tall mode and clip 2 and plays FadeIn again.
        /// </summary>
        public void NextSence(int senceIndex, float time)
        {
            switch (senceIndex)
            {
                case 1:
                    SetTallMode(true);
                    PlayAnime(2);
                    AllPirate.transform.position = new Vector3(-AllPirate.transform.position.x, AllPirate.transform.position.y, AllPirate.transform.position.z);
                    AllPirate.transform.localScale = new Vector3(-AllPirate.transform.localScale.x, AllPirate.transform.localScale.y, AllPirate.transform.localScale.z);
                    aniPlay("FadeIn");
                    break;
            }
        }

        // 主线动画-跳起
        public void JumpUp()
        {
            // Two full backward turns while rising, then JumpDown lands at y 167.9418; together
            // they take 0.5 + 0.35 s, the value GetDelayTime(1) returns.
            PlayAnime(3);
            Coner.GetComponent<Animation>().Play("FadeOut");
            Holoville.HOTween.HOTween.To(PirateOrg.transform, jumpUpTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-129.3977f, 353.7563f, PirateOrg.transform.localPosition.z)));
            Holoville.HOTween.HOTween.To(PirateOrg.transform, jumpUpTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, PirateOrg.transform.localEulerAngles.z - 720))
                                                                                                            .OnComplete(JumpDown));
        }

        private void JumpDown()
        {
            PlayAnime(4);
            Holoville.HOTween.HOTween.To(PirateOrg.transform, jumpDownTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(PirateOrg.transform.localPosition.x, 167.9418f, PirateOrg.transform.localPosition.z))
                                                                                                            .OnComplete(JumpFinish));
        }

        private void JumpFinish()
        {
            SetTallMode(true);
            PlayAnime(2);
        }

        // 获取延迟动画时间-海盗跳起
        public float GetDelayTime(int senceIndex)
        {
            // Scene 1 gives the up-and-down jump of 0.85 s, scene 2 the rope jump of 0.5 s, and
            // any other value 0.
            switch (senceIndex)
            {
                case 1:
                    return jumpUpTime + jumpDownTime;
                case 2:
                    return jumpRopeTime;
                default:
                    return 0;
            }
        }

        // 主线动画-选择
        public void Choose(GameObject Go, int index)
        {
            // Parents the body under the rope's Cut0 so it swings with the rope, then spins two
            // turns and flies to a point offset from Cut1's world position as it is at this call.
            // ChooseFinish is the completion callback of both tweens.
            GameObject Temp = Go.transform.Find("Cut0").gameObject;
            PirateOrg.transform.parent = Temp.transform;
            GameObject Temp2 = Temp.transform.Find("Cut1").gameObject;
            chooseIndex = index;

            PlayAnime(3);
            Holoville.HOTween.HOTween.To(PirateOrg.transform, jumpRopeTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", PirateOrg.transform.localEulerAngles + new Vector3(0, 0, -720))
                                                                                                         .OnComplete(ChooseFinish));
            Holoville.HOTween.HOTween.To(PirateOrg.transform, jumpRopeTime, new Holoville.HOTween.TweenParms().Prop("position", new Vector3(Temp2.transform.position.x - 91.799f
                                                                                                                                           , Temp2.transform.position.y - 10.871f
                                                                                                                                           , PirateOrg.transform.position.z))
                                                                                                         .OnComplete(ChooseFinish));
        }

        private void ChooseFinish()
        {
            // Mirrors the body's x scale; SetTallMode then keeps that sign while setting the tall
            // height.
            PirateOrg.transform.localScale = new Vector3(-PirateOrg.transform.localScale.x, PirateOrg.transform.localScale.y, PirateOrg.transform.localScale.z);
            SetTallMode(true);
            PlayAnime(5);
        }

        // 获取绳子编号
        public int GetChooseIndex()
        {
            return chooseIndex;
        }

        // 解除绳子
        public void LeaveParent()
        {
            // Detaches the body from the rope: the root moves to the body's world x and y, keeping
            // its own z, takes the body's local rotation, and the body goes back under the root.
            // It must run before JumpSyk, which tweens the root.
            PirateOrg.transform.position = new Vector3(PirateOrg.transform.position.x, PirateOrg.transform.position.y, AllPirate.transform.position.z);
            AllPirate.transform.position = new Vector3(PirateOrg.transform.position.x, PirateOrg.transform.position.y, AllPirate.transform.position.z);
            AllPirate.transform.localEulerAngles = PirateOrg.transform.localEulerAngles;
            // Assigning transform.parent keeps the world position, so the body stays where it hung
            // on the rope.
            PirateOrg.transform.parent = AllPirate.transform;
            SetTallMode(true);
        }

        // 主线动画-天空
        public void JumpSyk(bool success)
        {
            // Spins the root 2.5 turns and the body to 180 degrees while flying to (-160, 140)
            // over 0.5 s; success then lands on the boat in 1 s, failure drops into the water in
            // 0.3 s.
            PlayAnime(3);
            Holoville.HOTween.HOTween.To(AllPirate.transform, jumpSkyTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", AllPirate.transform.localEulerAngles + new Vector3(0, 0, -900)));
            Holoville.HOTween.HOTween.To(PirateOrg.transform, jumpSkyTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 180)));
            if (success)
            {
                Holoville.HOTween.HOTween.To(AllPirate.transform, jumpSkyTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-160f, 140f, AllPirate.transform.localPosition.z))
                                                                                                         .OnComplete(JumpSuccess));
            }
            else
            {
                Holoville.HOTween.HOTween.To(AllPirate.transform, jumpSkyTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-160f, 140f, AllPirate.transform.localPosition.z))
                                                                                                         .OnComplete(JumpFail));
            }
        }

        private void JumpSuccess()
        {
            PlayAnime(4);
            // Lands at (394, -147) over jumpSuccessTime, after which GoBoat switches to clip 2.
            Holoville.HOTween.HOTween.To(AllPirate.transform, jumpSuccessTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(394f, -147f, AllPirate.transform.localPosition.z))
                                                                                                          .OnComplete(GoBoat));
        }

        private void GoBoat()
        {
            PlayAnime(2);
        }

        private void JumpFail()
        {
            PlayAnime(4);
            // Drops to (0, -100) in 0.3 s, after which Swim returns to normal scale and clip 6.
            Holoville.HOTween.HOTween.To(AllPirate.transform, jumpFailTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0f, -100f, AllPirate.transform.localPosition.z))
                                                                                                      .OnComplete(Swim));
        }

        private void Swim()
        {
            SetTallMode(false);
            PlayAnime(6);
        }

        // 获取天空动画时
        public float GetJumpSykTime()
        {
            return jumpSkyTime;
        }

        // 获取动画时间-成功
        public float GetJumpSuccessTime()
        {
            return jumpSuccessTime;
        }

        // 动画-离开
        public void Out(float time, Vector3 direct)
        {
            // A relative move: direct is added to the current local position, so the boat's out
            // vector carries the pirate along with the half boat.
            Holoville.HOTween.HOTween.To(AllPirate.transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", AllPirate.transform.localPosition + direct));
        }

        public GameObject GetPirateOrg()
        {
            return PirateOrg;
        }

        // 重置
        public void reInit()
        {
            // Makes all three sprites fully transparent while keeping their colours, returns the
            // body to normal mode and clip 0, and sets every transform to its fixed start values;
            // the root's scale of one also undoes the mirroring done in NextSence.
            PirateScript.Color = new Color(PirateScript.color.r, PirateScript.color.g, PirateScript.color.b, 0);
            PirateEyesScript.Color = new Color(PirateEyesScript.color.r, PirateEyesScript.color.g, PirateEyesScript.color.b, 0);
            ConerScript.Color = new Color(ConerScript.color.r, ConerScript.color.g, ConerScript.color.b, 0);
            SetTallMode(false);
            PlayAnime(0);

            AllPirate.transform.localPosition = new Vector3(444.447f, -221.4172f, 0f);
            AllPirate.transform.localEulerAngles = Vector3.zero;
            AllPirate.transform.localScale = Vector3.one;

            PirateOrg.transform.localPosition = Vector3.zero;
            PirateOrg.transform.localEulerAngles = Vector3.zero;
            PirateOrg.transform.localScale = Vector3.one;

            PirateEyes.transform.localPosition = new Vector3(-3.683014f, -28.92648f, -1f);
            PirateEyes.transform.localEulerAngles = Vector3.zero;
            PirateEyes.transform.localScale = Vector3.one;

            Coner.transform.localPosition = new Vector3(0.7289124f, -81.31564f, 10f);
            Coner.transform.localEulerAngles = Vector3.zero;
            Coner.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Moves one background cloud: an idle drift around a small triangle, a leftward scroll at
    /// scene changes, and for the rope scene a wrap-around fly-by that respawns the cloud on the
    /// right until the transition time runs out.
    /// </summary>
    public class CLOUD
    {
        /// <summary>
        /// Start positions and scales per cloud index, read by reInit; five entries to match
        /// CLOUD_NUM.
        /// </summary>
        private static float[] CloudPosX = new float[] { -380.7368f, 475.9868f, -252.6861f, 389.1679f, 715.0171f };
        private static float[] CloudPosY = new float[] { 124.2014f, -23.17711f, 317.0331f, 182.0509f, 245.3399f };
        private static float[] CloudScaleX = new float[] { 1.175f, 1.175f, 0.985625f, 0.985625f, 1.175f };
        private static float[] CloudScaleY = new float[] { 1.425f, 1.425f, 0.610156f, 0.610156f, 1.425f };

        GameObject CloudOrg;  // 雲GameObject
        /// <summary>
        /// Advanced before every drift leg; the leg's direction is 120 degrees times this count.
        /// </summary>
        int floatTargetIndex = 0;
        float floatTime = 3.5f;
        float floatDistance = 10f;
        bool isLoop = true;//飄動

        /// <summary>
        /// Time left in the scene-2 fly-by; each pass subtracts its own duration.
        /// </summary>
        float surplusTime = 0f;
        float slowApproachTime = 2f;

        public void Init(GameObject Go)
        {
            CloudOrg = Go;
        }

        /// <summary>
        /// Each leg moves 10 units over 3.5 s at angle 2π/3 times the index, cycling through 120,
        /// 240 and 360 degrees. Those three vectors sum to zero, so every three legs the cloud is
        /// back where it started. When isLoop is false the index still advances but no leg starts,
        /// which ends the chain.
        /// </summary>
        public void FloatLoop()
        {
            floatTargetIndex++;
            if (isLoop)
            {
                Holoville.HOTween.HOTween.To(CloudOrg.transform, floatTime, new Holoville.HOTween.TweenParms().Prop("localPosition", CloudOrg.transform.localPosition + new Vector3(Mathf.Cos(2 * Mathf.PI / 3 * floatTargetIndex) * floatDistance, Mathf.Sin(2 * Mathf.PI / 3 * floatTargetIndex) * floatDistance, 0))
                                                                                                          .OnComplete(FloatLoop));
            }
        }

        // 获取雲的物件
        public GameObject GetCloud()
        {
            return CloudOrg;
        }

        // 動畫-大海出現
        public void NextSence(int senceIndex, float time)
        {
            // Scenes 1 and 3 re-enable drifting, scroll 820 to the left and drift again on
            // completion; scene 2 starts the fly-by instead.
            switch (senceIndex)
            {
                case 1:
                case 3:
                    SetIsLoop(true);
                    Holoville.HOTween.HOTween.To(CloudOrg.transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", CloudOrg.transform.localPosition + new Vector3(-820f, 0f, 0f))
                                                                                                             .OnComplete(FloatLoop));
                    break;
                case 2:
                    surplusTime = time;
                    ///分成兩段飄動
                    if (CloudOrg.transform.position.x < -820f)
                    {
                        // A cloud left of world x -820 is moved right in steps of 2555.894 until
                        // it reaches 820 or more, so it comes back in from the right.
                        while (CloudOrg.transform.position.x < 820f)
                        {
                            CloudOrg.transform.position += new Vector3(2555.894f, 0, 0);
                        }
                    }
                    // Time to reach local x -820 at 3000 units per second: a cloud at local x 380
                    // needs (380 + 820) / 3000 = 0.4 s, leaving 1.1 s of a 1.5 s budget.
                    float distForMin = (CloudOrg.transform.localPosition.x - -820f) / 3000;

                    surplusTime -= distForMin;
                    Holoville.HOTween.HOTween.To(CloudOrg.transform, distForMin, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-820f, CloudOrg.transform.localPosition.y, CloudOrg.transform.localPosition.z))
                                                                                                           .OnComplete(FlyLoop));
                    break;
            }
        }

        public void SetIsLoop(bool loop)
        {
            isLoop = loop;
        }

        // 動畫-靠近(大海)
        public void Approach(float time)
        {
            // A relative nudge of 40 to the left; the coroutine passes Rope.GetDelayTime(2) so it
            // runs alongside the boat's approach.
            Holoville.HOTween.HOTween.To(CloudOrg.transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", CloudOrg.transform.localPosition + new Vector3(-40f, 0, 0)));
        }

        // 動畫-飛出
        public void FlyLoop()
        {
            // Each pass respawns the cloud 0 to 200 units past world x 820 before measuring its
            // run to -820.
            CloudOrg.transform.position = new Vector3(820f + Random.value * 200, CloudOrg.transform.position.y, CloudOrg.transform.position.z);
            float distForMin = (CloudOrg.transform.localPosition.x - -820f) / 3000;

            // Continuing the example, a pass whose local x reads 920 needs 1740 / 3000 = 0.58 s,
            // leaving 0.52. On the next such pass 0.52 is less than 0.58, so the last tween runs
            // 1.04 s and moves 3120 left at the same speed, with no further callback.
            if (surplusTime - distForMin < 0)
            {
                Holoville.HOTween.HOTween.To(CloudOrg.transform, surplusTime * 2, new Holoville.HOTween.TweenParms().Prop("localPosition", CloudOrg.transform.localPosition - new Vector3(surplusTime * 3000f * 2, 0, 0)));
            }
            else
            {
                surplusTime -= distForMin;
                Holoville.HOTween.HOTween.To(CloudOrg.transform, distForMin, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-820f, CloudOrg.transform.localPosition.y, CloudOrg.transform.localPosition.z))
                                                                                                           .OnComplete(FlyLoop));
            }
        }

        // 動畫-一下子靠近(大海)
        public void SlowApproach()
        {
            // A relative move of 100 to the left over 2 s, started when the pirate reaches the
            // half boat.
            Holoville.HOTween.HOTween.To(CloudOrg.transform, slowApproachTime, new Holoville.HOTween.TweenParms().Prop("localPosition", CloudOrg.transform.localPosition + new Vector3(-100, 0, 0)));
        }

        // 重置
        public void reInit(int index)
        {
            // index selects the table entries, so it must be 0 to 4; z is fixed at 0.5.
            CloudOrg.transform.localPosition = new Vector3(CloudPosX[index], CloudPosY[index], 0.5f);
            CloudOrg.transform.localEulerAngles = Vector3.zero;
            CloudOrg.transform.localScale = new Vector3(CloudScaleX[index], CloudScaleY[index], 1f);
        }
    }

    /// <summary>
    /// Moves the ship that carries the sails: an idle up-and-down bob, its approach across the
    /// scene changes, and the separate HalfBoat piece that carries the pirate away after a
    /// successful jump.
    /// </summary>
    public class BOAT
    {
        GameObject AllBoat;      // 整体船GameObject
        GameObject HalfBoat;    // 半船
        int SAILS_NUM = 5;
        GameObject[] Sails;      // 船帆GameObject
        int floatTargetIndex = 0;
        float floatTime = 3f;
        float floatDistance = 10f;
        bool isLoop = true; //飄動
        float outTime = 1.3f;
        /// <summary>
        /// Offset used in Pirate.Out. It equals HalfBoat's travel from In's x 320, y -19.61099 to
        /// Out's x 880.6884, y -21.77515: 880.6884 - 320 = 560.6884 and -21.77515 + 19.61099 =
        /// -2.16416.
        /// </summary>
        Vector3 outV3 = new Vector3(560.6884f, -2.16416f, 0f);

        public void Init(GameObject Go, GameObject Go2)
        {
            AllBoat = Go;
            Sails = new GameObject[SAILS_NUM];
            for (int i = 0; i < Sails.Length; i++)
            {
                Sails[i] = AllBoat.transform.Find("SailsShoot" + i).gameObject;
            }
            HalfBoat = Go2;
        }

        /// <summary>
        /// cos(π × index) alternates between -1 and +1, so legs go 10 down, then 10 up, 3 s each,
        /// and the boat is back at its height every two legs. Unlike the cloud drift, this one
        /// tweens world position.
        /// </summary>
        public void FloatLoop()
        {
            floatTargetIndex++;
            if (isLoop)
            {
                Holoville.HOTween.HOTween.To(AllBoat.transform, floatTime, new Holoville.HOTween.TweenParms().Prop("position", AllBoat.transform.position + new Vector3(0, Mathf.Cos(Mathf.PI * floatTargetIndex) * floatDistance, 0))
                                                                                                      .OnComplete(FloatLoop));
            }
        }

        public GameObject GetSails(int index)
        {
            return Sails[index];
        }

        public int GetSailsNum()
        {
            return SAILS_NUM;
        }

        // 動畫-大海出現
        public void NextSence(int senceIndex, float time)
        {
            // Scene 1 re-enables bobbing, moves to a fixed world point and widens x to 1.1, then
            // bobs again on completion; scene 2 scales to 2.2 and moves to a fixed local point.
            switch (senceIndex)
            {
                case 1:
                    SetIsLoop(true);
                    Holoville.HOTween.HOTween.To(AllBoat.transform, time, new Holoville.HOTween.TweenParms().Prop("position", new Vector3(200.1648f, 83.4257f, AllBoat.transform.position.z)));
                    Holoville.HOTween.HOTween.To(AllBoat.transform, time, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.1f, 1f, 1f))
                                                                                                            .OnComplete(FloatLoop));
                    break;
                case 2:
                    Holoville.HOTween.HOTween.To(AllBoat.transform, time, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(2.2f, 2.2f, 1f)));
                    Holoville.HOTween.HOTween.To(AllBoat.transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(1252.697f, -258.0618f, 20)));
                    break;
            }
        }

        public void SetIsLoop(bool loop)
        {
            isLoop = loop;
        }

        // 動畫-靠近(有船的那塊)
        public void Near(float time)
        {
            // Scales to 1.2 and moves to a fixed local point during the rope's carry time, before
            // scene 2's transition enlarges the boat further.
            Holoville.HOTween.HOTween.To(AllBoat.transform, time, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1f)));
            Holoville.HOTween.HOTween.To(AllBoat.transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(316.2896f, 90.79577f, 20f)));
        }

        // 動畫-後半部進場
        public void In(float time)
        {
            // Slides HalfBoat from its reInit x of 880.6884 to 320 over the given time.
            Holoville.HOTween.HOTween.To(HalfBoat.transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(320f, -19.61099f, HalfBoat.transform.localPosition.z)));
        }

        // 動畫-脫離
        public void Out()
        {
            // Sends HalfBoat back to its reInit position over the 1.3 s outTime, the same time
            // Pirate.Out uses.
            Holoville.HOTween.HOTween.To(HalfBoat.transform, outTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(880.6884f, -21.77515f, HalfBoat.transform.localPosition.z)));
        }

        // 獲得脫離時間
        public float GetOutTime()
        {
            return outTime;
        }

        public Vector3 GetOutDirect()
        {
            return outV3;
        }

        //重置
        public void reInit()
        {
            AllBoat.transform.localPosition = new Vector3(-40.92661f, 47.89968f, 20f);
            AllBoat.transform.localEulerAngles = Vector3.zero;
            AllBoat.transform.localScale = Vector3.one;

            HalfBoat.transform.localPosition = new Vector3(880.6884f, -21.77515f, 20f);
            HalfBoat.transform.localEulerAngles = Vector3.zero;
            HalfBoat.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Scrolls a wall group left by 1277.947 at each of scenes 1 to 3. WallPosX gives wall 0 x 0
    /// and wall 1 x 1277.947, and the coroutine moves groups to 1277.947 so they can slide in
    /// again.
    /// </summary>
    public class WALL
    {
        private static float[] WallPosX = new float[] {0f, 1277.947f};
        GameObject AllWall;  // 整體牆壁GameObject
        /// <summary>
        /// Holds four Wall children found in Init; only their parent group is moved afterward.
        /// </summary>
        GameObject[] AWall = new GameObject[4];  // 牆壁物件

        public void Init(GameObject Go)
        {
            AllWall = Go;
            for (int i = 0; i < AWall.Length; i++)
            {
                AWall[i] = AllWall.transform.Find("Wall" + i).gameObject;
                SetLocalPositionZ(-5);
            }
        }

        // 动画-牆壁
        public void NextSence(int senceIndex, float time)
        {
            switch (senceIndex)
            {
                case 1:
                case 2:
                case 3:
                    Holoville.HOTween.HOTween.To(AllWall.transform, time, new Holoville.HOTween.TweenParms().Prop("position", AllWall.transform.position - new Vector3(1277.947f, 0, 0)));
                    break;
            }
        }

        public void SetLocalPositionX(float x)
        {
            AllWall.transform.localPosition = new Vector3(x, AllWall.transform.localPosition.y, AllWall.transform.localPosition.z);
        }

        public void SetLocalPositionZ(float z)
        {
            AllWall.transform.localPosition = new Vector3(AllWall.transform.localPosition.x, AllWall.transform.localPosition.y, z);
        }

        /// <summary>
        /// Restores x from the table by index, 0 or 1, with y 0 and z -5, which undoes the -25 set
        /// during the rope scene.
        /// </summary>
        public void reInit(int index)
        {
            AllWall.transform.localPosition = new Vector3(WallPosX[index], 0f, -5f);
        }
    }

    /// <summary>
    /// Foreground land and two rocks, enlarged in the scene-1 transition and moved away during the
    /// rope swing.
    /// </summary>
    public class LAND
    {
        /// <summary>
        /// Start x of the two rocks, used by reInit.
        /// </summary>
        private static float[] RockPsX = new float[] {370.7567f, -357.2079f};
        GameObject AllLand;  // 整体陆地GameObject
        GameObject LandOrg;  // 陆地GameObject
        GameObject[] Rock;   // 石头GameObject
        float outTime = 2f;
        public void Init(GameObject Go)
        {
            AllLand = Go;
            LandOrg = AllLand.transform.Find("Land").gameObject;
            Rock = new GameObject[2];
            for(int i=0; i<Rock.Length; i++)
            {
                Rock[i] = AllLand.transform.Find("Rock" + i).gameObject;
            }
        }

        // 动画-陆地放大
        public void NextSence(int senceIndex, float time)
        {
            // Only scene 1 acts: the rocks and land scale to 1.273 and move to fixed spots over
            // the transition time.
            switch (senceIndex)
            {
                case 1:
                    for (int i = 0; i < Rock.Length; i++)
                    {
                        Holoville.HOTween.HOTween.To(Rock[i].transform, time, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.273f, 1.273f, 1f)));
                    }
                    Holoville.HOTween.HOTween.To(Rock[0].transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(446.2322f, 280.8262f, Rock[0].transform.localPosition.z)));
                    Holoville.HOTween.HOTween.To(Rock[1].transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-637.845f, 280.8262f, Rock[1].transform.localPosition.z)));
                    Holoville.HOTween.HOTween.To(LandOrg.transform, time, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.273f, 1.273f, 1f)));
                    Holoville.HOTween.HOTween.To(LandOrg.transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-90.96698f, -40.64429f, LandOrg.transform.localPosition.z)));
                    break;
            }
        }

        // 动画-出去
        public void Out()
        {
            // Moves the land group -30 in x and -500 in y from where it is, over the 2 s outTime.
            Holoville.HOTween.HOTween.To(AllLand.transform, outTime, new Holoville.HOTween.TweenParms().Prop("localPosition", AllLand.transform.localPosition + new Vector3(-30f, -500, AllLand.transform.localPosition.z)));
        }

        // 获取延迟动画时间
        public float GetDelayTime()
        {
            return outTime;
        }

        public void reInit()
        {
            AllLand.transform.localPosition = new Vector3(-8f, -428.0676f, -3f);
            AllLand.transform.localEulerAngles = Vector3.zero;
            AllLand.transform.localScale = Vector3.one;

            LandOrg.transform.localPosition = Vector3.zero;
            LandOrg.transform.localEulerAngles = Vector3.zero;
            LandOrg.transform.localScale = Vector3.one;

            for (int i = 0; i < Rock.Length; i++)
            {
                Rock[i].transform.localPosition = new Vector3(RockPsX[i], 249.86f, 1f);
                Rock[i].transform.localEulerAngles = Vector3.zero;
                Rock[i].transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Five ropes, each a chain Rope, Cut0, Cut1, Cut2 whose joint angles are tweened to make the
    /// rope sway. Init builds reusable slide-in and sway sequences that SlideIn restarts each
    /// round. After a pick, Choose0 to Choose2 swing the chosen rope and carry it right, and
    /// NextSence and Out take it away with the pirate.
    /// </summary>
    public class ROPE
    {
        /// <summary>
        /// Start x of each rope, 165 apart, and the local y of each joint link, restored by reInit.
        /// </summary>
        private static float[] ROPE_POS_X = new float[] { -98.03638f, 66.96362f, 231.9637f, 396.9637f, 561.9636f};
        private static float[] CUT_POS_Y = new float[] {0f, -217.667f, -123.8689f };
		int ROPE_NUM = 5;
        int CUT_NUM = 3;
        GameObject AllRope;
        GameObject[] RopeOrg;
        GameObject[,] Cut;

		/// <summary>
		/// One sequence per rope for the slide and one for each joint; AutoKill(false) keeps them
		/// after they finish so SlideIn can Restart them in later rounds.
		/// </summary>
		Holoville.HOTween.Sequence[] ropeSeq;
		Holoville.HOTween.Sequence[] cut0Seq;
		Holoville.HOTween.Sequence[] cut1Seq;
		Holoville.HOTween.Sequence[] cut2Seq;

        int chooseIndex = 0;
        float slideInTime = 1f;
        float slideInDelayTime = 0.15f;
        float cut0ShakeTime0 = 0.3f;
        float cut0ShakeTime1 = 0.8f;
        float cut0ShakeTime2 = 0.7f;
        float cut0ShakeTime3 = 0.6f;
        float cut1ShakeTime0 = 0.5f;
        float cut1ShakeTime1 = 0.6f;
        float cut1ShakeTime2 = 0.5f;
        float cut1ShakeTime3 = 0.4f;
        float cut2ShakeTime0 = 0.55f;
        float cut2ShakeTime1 = 0.4f;
        float cut2ShakeTime2 = 0.3f;
        float cut2ShakeTime3 = 0.2f;
        float chooseTime0 = 0.75f;
        float chooseTime1 = 0.75f;
        float chooseTime2 = 0.75f;
        float chooseTime2Delta = 0.1f;
        float outTime = 0.75f;

        /// <summary>
        /// Starts true; cleared when the last rope's Cut2 sequence completes after SlideIn, and set
        /// by TouchAction once a rope is picked.
        /// </summary>
        bool isAniLock = true;

        public void Init(GameObject Go)
        {
            AllRope = Go;
            RopeOrg = new GameObject[ROPE_NUM];
            Cut = new GameObject[ROPE_NUM, CUT_NUM];

            for (int i = 0; i < ROPE_NUM; i++)
            {
                RopeOrg[i] = AllRope.transform.Find("Rope" + i).gameObject;

                Cut[i, 0] = RopeOrg[i].transform.Find("Cut" + 0).gameObject;
                // Starting sway angles; the first step of each joint's sequence below tweens to
                // these same angles, so it holds still and only delays the swing.
                Cut[i, 0].transform.localEulerAngles = new Vector3(0, 0, 4.905472f);

                Cut[i, 1] = Cut[i, 0].transform.Find("Cut" + 1).gameObject;
                Cut[i, 1].transform.localEulerAngles = new Vector3(0, 0, 2.321014f);

                Cut[i, 2] = Cut[i, 1].transform.Find("Cut" + 2).gameObject;
                Cut[i, 2].transform.localEulerAngles = new Vector3(0, 0, 3.222839f);
            }

			ropeSeq = new Holoville.HOTween.Sequence[ROPE_NUM];
			cut0Seq = new Holoville.HOTween.Sequence[ROPE_NUM];
			cut1Seq = new Holoville.HOTween.Sequence[ROPE_NUM];
			cut2Seq = new Holoville.HOTween.Sequence[ROPE_NUM];

			for (int i = 0; i < ROPE_NUM; i++)
			{
				ropeSeq[i] = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
				// Rope i slides for 1 + 0.15 × i s and ends 30 × i further left than where Init
				// found it, so rope 4 takes 1.6 s and shifts 120.
				ropeSeq[i].Append(Holoville.HOTween.HOTween.To(RopeOrg[i].transform, slideInTime + slideInDelayTime * i, new Holoville.HOTween.TweenParms().Prop("localPosition", RopeOrg[i].transform.localPosition - new Vector3(30 * i, 0, 0))
				                           .Ease(Holoville.HOTween.EaseType.EaseInQuad)));

				cut0Seq[i] = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
				// Each joint holds for its first time plus 0.15 × i, so ropes further along start
				// swinging later.
				cut0Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 0].transform, cut0ShakeTime0 + slideInDelayTime * i, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", Cut[i, 0].transform.localEulerAngles)));
				cut0Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 0].transform, cut0ShakeTime1, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -3.452735f))
				                           .Ease(Holoville.HOTween.EaseType.EaseInQuad)));
				// Targets like 360 + 2.22638 follow a negative angle because Unity reads that
				// angle back in 0 to 360: -3.452735 comes back as 356.547265, and the tween then
				// moves about 5.68 degrees forward instead of nearly a full turn back.
				cut0Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 0].transform, cut0ShakeTime2, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360 + 2.22638f))
				                           .Ease(Holoville.HOTween.EaseType.EaseInQuad)));
				cut0Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 0].transform, cut0ShakeTime3, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0f, 0f, 0f))
				                           .Ease(Holoville.HOTween.EaseType.EaseInQuad)));

				cut1Seq[i] = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
				cut1Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 1].transform, cut1ShakeTime0 + slideInDelayTime * i, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", Cut[i, 1].transform.localEulerAngles)));
				cut1Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 1].transform, cut1ShakeTime1, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -2.160507f))
				                           .Ease(Holoville.HOTween.EaseType.EaseInQuad)));
				cut1Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 1].transform, cut1ShakeTime2, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360 + 1.58026f))
				                           .Ease(Holoville.HOTween.EaseType.EaseInQuad)));
				cut1Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 1].transform, cut1ShakeTime3, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0))
				                           .Ease(Holoville.HOTween.EaseType.EaseInQuad)));

				cut2Seq[i] = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(false));
				cut2Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 2].transform, cut2ShakeTime0 + slideInDelayTime * i, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", Cut[i, 2].transform.localEulerAngles)));
				cut2Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 2].transform, cut2ShakeTime1, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0f, 0f, -2.6114194f))));
				cut2Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 2].transform, cut2ShakeTime2, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360 + 1.8057f))));
			}

			for (int i = 0; i < ROPE_NUM - 1; i++)
			{
				// The last Cut2 step is appended in two loops so that only the last rope's step
				// carries the unlock callback.
				cut2Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 2].transform, cut2ShakeTime3, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0f, 0f, 0f))));
			}
			for (int i = ROPE_NUM - 1; i < ROPE_NUM; i++)
			{
				// For rope 4 this sequence lasts 0.55 + 0.6 + 0.4 + 0.3 + 0.2 = 2.05 s, so rope
				// presses are accepted from 2.05 s after SlideIn.
				cut2Seq[i].Append(Holoville.HOTween.HOTween.To(Cut[i, 2].transform, cut2ShakeTime3, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0f, 0f, 0f))
				                           .OnComplete(setIsAniLockFalse)));
			}
        }

        // 动画-绳子出现
        public void SlideIn()
        {
            // Scrolls the whole rope group in by 1277.947 from its reInit x, then restarts every
            // rope and joint sequence.
            Holoville.HOTween.HOTween.To(AllRope.transform, slideInTime, new Holoville.HOTween.TweenParms().Prop("position", AllRope.transform.position - new Vector3(1277.947f, 0, 0)));
            for (int i = 0; i < ROPE_NUM; i++)
            {
				ropeSeq[i].Restart();
				cut0Seq[i].Restart();
				cut1Seq[i].Restart();
				cut2Seq[i].Restart();
            }
        }

        public void setIsAniLockTrue()
        {
            isAniLock = true;
        }

        private void setIsAniLockFalse()
        {
            isAniLock = false;
        }

        public bool getIsAniLock()
        {
            return isAniLock;
        }

        // 动画-选择一
        public void Choose0(int index)
        {
            chooseIndex = index;
            // The picked rope moves 0.1 toward negative z, apart from the others, before it
            // swings.
            RopeOrg[chooseIndex].transform.localPosition = RopeOrg[index].transform.localPosition + new Vector3(0f, 0f, -0.1f);
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 0].transform, chooseTime0, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 40.58139f))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad));
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 1].transform, chooseTime0, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -34.05902f))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad));
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 2].transform, chooseTime0, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -36.66357f))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad)
                                                                                                      .OnComplete(Choose1));
        }

        private void Choose1()
        {
            
            // Second swing stage of 0.75 s; the 360 + values keep each joint turning the short way
            // from the angles Choose0 left, then Choose2 runs.
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 0].transform, chooseTime1, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -51.96406f))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad));
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 1].transform, chooseTime1, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360 + 55.6282f))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad));
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 2].transform, chooseTime1, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360 + 13.2712f))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad)
                                                                                                      .OnComplete(Choose2));
        }

        private void Choose2()
        {
            // Carries the picked rope to world x 685 over 0.75 + (4 - index) × 0.1 s, so rope 0
            // takes 1.15 s and rope 4 takes 0.75 s.
            Holoville.HOTween.HOTween.To(RopeOrg[chooseIndex].transform, chooseTime2 + (4 - chooseIndex) * chooseTime2Delta, new Holoville.HOTween.TweenParms().Prop("position", new Vector3(685, RopeOrg[chooseIndex].transform.position.y, RopeOrg[chooseIndex].transform.position.z))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad));
            
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 0].transform, chooseTime2 + (4 - chooseIndex) * chooseTime2Delta, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360 + 29.1256f))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad));
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 1].transform, chooseTime2 + (4 - chooseIndex) * chooseTime2Delta, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -23.6997f))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad));
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 2].transform, chooseTime2 + (4 - chooseIndex) * chooseTime2Delta, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -19.428170f))
                                                                                                      .Ease(Holoville.HOTween.EaseType.EaseInQuad));
        }

        /// <summary>
        /// Index 0 gives the 1 s slide-in, 1 the first two swing stages of 1.5 s, 2 the 0.75 s
        /// carry base, and any other value 0.
        /// </summary>
        public float GetDelayTime(int index)
        {
            switch (index)
            {
                case 0:
                    return slideInTime;
                case 1:
                    return chooseTime0 + chooseTime1;
                case 2:
                    return chooseTime2;
            }
            return 0;
        }

        /// <summary>
        /// Leaving scene 2, the other ropes scroll 1277.947 left and the picked one 1230 left, its
        /// joints set to a hanging pose over the transition time.
        /// </summary>
        public void NextSence(int senceIndex, float time)
        {
            switch (senceIndex)
            {
                case 2:
                    for (int i = 0; i < ROPE_NUM; i++)
                    {
                        if (i != chooseIndex)
                        {
                            Holoville.HOTween.HOTween.To(RopeOrg[i].transform, time, new Holoville.HOTween.TweenParms().Prop("position", RopeOrg[i].transform.position - new Vector3(1277.947f, 0, 0)));
                        }
                    }
                    Holoville.HOTween.HOTween.To(RopeOrg[chooseIndex].transform, time, new Holoville.HOTween.TweenParms().Prop("position", RopeOrg[chooseIndex].transform.position - new Vector3(1230, 0, 0)));
                    Holoville.HOTween.HOTween.To(Cut[chooseIndex, 0].transform, time, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 56.18893f))
                                                                                                    .Ease(Holoville.HOTween.EaseType.EaseInQuad));
                    Holoville.HOTween.HOTween.To(Cut[chooseIndex, 1].transform, time, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 331.7286f))
                                                                                                    .Ease(Holoville.HOTween.EaseType.EaseInQuad));
                    Holoville.HOTween.HOTween.To(Cut[chooseIndex, 2].transform, time, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 295.1677f))
                                                                                                    .Ease(Holoville.HOTween.EaseType.EaseInQuad));
                    break;
            }
        }

        /// <summary>
        /// Takes the picked rope a further 1230 left in 0.75 s as the pirate lets go.
        /// </summary>
        public void Out()
        {
            Holoville.HOTween.HOTween.To(RopeOrg[chooseIndex].transform, outTime, new Holoville.HOTween.TweenParms().Prop("position", RopeOrg[chooseIndex].transform.position - new Vector3(1230, 0, 0)));

            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 0].transform, outTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 43.40015f))
                                                                                                  .Ease(Holoville.HOTween.EaseType.EaseInQuad));
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 1].transform, outTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360 + 4.7298f))
                                                                                                  .Ease(Holoville.HOTween.EaseType.EaseInQuad));
            Holoville.HOTween.HOTween.To(Cut[chooseIndex, 2].transform, outTime, new Holoville.HOTween.TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360 + 7.5386f))
                                                                                                  .Ease(Holoville.HOTween.EaseType.EaseInQuad));
        }

        /// <summary>
        /// Restores positions and zero joint angles; isAniLock is not changed here and is cleared
        /// again by SlideIn's sequence.
        /// </summary>
        public void reInit()
        {
            AllRope.transform.localPosition = new Vector3(1277.947f, 0f, 16f);
            AllRope.transform.localEulerAngles = Vector3.zero;
            AllRope.transform.localScale = Vector3.one;

            for (int i = 0; i < ROPE_NUM; i++)
            {
                RopeOrg[i].transform.localPosition = new Vector3(ROPE_POS_X[i], 349.4454f, 0f);
                RopeOrg[i].transform.localEulerAngles = Vector3.zero;
                RopeOrg[i].transform.localScale = Vector3.one;
                for (int j = 0; j < CUT_NUM; j++)
                {
                    Cut[i, j].transform.localPosition = new Vector3(0f, CUT_POS_Y[j], 0f);
                    Cut[i, j].transform.localEulerAngles = Vector3.zero;
                    Cut[i, j].transform.localScale = Vector3.one;
                }
            }
        }
    }

    /// <summary>
    /// Water layers for a failed jump: the small sea alone during the fall, then both animated
    /// water sprites.
    /// </summary>
    public class WATER
    {
        GameObject WaterAll;
        GameObject SmallSea;
        GameObject Water1;
        GameObject Water2;
        PackedSprite Water1Script;
        PackedSprite Water2Script;

        public void Init(GameObject Go)
        {
            WaterAll = Go;
            SmallSea = WaterAll.transform.Find("SmallSea").gameObject;
            Water1 = WaterAll.transform.Find("Water1").gameObject;
            Water2 = WaterAll.transform.Find("Water2").gameObject;
            Water1Script = Water1.GetComponent<PackedSprite>();
            Water2Script = Water2.GetComponent<PackedSprite>();
        }

        /// <summary>
        /// Plays clip 0 on both water sprites even when hiding them; reInit calls this first and
        /// stops them afterward.
        /// </summary>
        public void SetAllRenderer(bool isVisible)
        {
            SmallSea.GetComponent<Renderer>().enabled = isVisible;
            Water1.GetComponent<Renderer>().enabled = isVisible;
            Water2.GetComponent<Renderer>().enabled = isVisible;
            Water1Script.PlayAnim(0);
            Water2Script.PlayAnim(0);
        }

        public void SetSeaRenderer(bool isVisible)
        {
            SmallSea.GetComponent<Renderer>().enabled = isVisible;
        }
        // 重置
        public void reInit()
        {
            // SetAllRenderer starts both animations, so the StopAnim calls below must come after
            // it.
            SetAllRenderer(false);
            WaterAll.transform.localPosition = Vector3.zero;
            WaterAll.transform.localEulerAngles = Vector3.zero;
            WaterAll.transform.localScale = Vector3.one;

            SmallSea.transform.localPosition = new Vector3 (0f, -245f, 0f);
            SmallSea.transform.localEulerAngles = Vector3.zero;
            SmallSea.transform.localScale = Vector3.one;
            Water1.transform.localPosition = new Vector3 (0f, 14.6f, -0.09999847f);
            Water2.transform.localPosition = new Vector3(0f, -128f, -0.09999847f);
            Water1Script.StopAnim();
            Water1Script.Color = new Color(1, 1, 1, 1);
            Water2Script.StopAnim();
            Water2Script.Color = new Color(1, 1, 1, 1);
        }
        
    }
    /// <summary>
    /// Group holding the five BoxOpen objects; it slides in for the box scene and gates box presses
    /// with its lock, which only In's completion clears.
    /// </summary>
    public class INBOAT
    {
        GameObject AllInBoat;
        /// <summary>
        /// Starts true so no box can be pressed before In completes.
        /// </summary>
        bool isAniLock = true;
        int BOX_NUM = 5;
        public void Init(GameObject Go)
        {
            AllInBoat = Go;
        }

        public void In(float time)
        {
            Holoville.HOTween.HOTween.To(AllInBoat.transform, time, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3 (0f,0f,0f))
                                                                               .OnComplete(setIsAniLockFalse));
        }

        public void setIsAniLockTrue()
        {
            isAniLock = true;
        }

        private void setIsAniLockFalse()
        {
            isAniLock = false;
        }

        public bool getIsAniLock()
        {
            return isAniLock;
        }

        /// <summary>
        /// World position of BoxOpen followed by the index, used for the popups of unopened boxes.
        /// </summary>
        public Vector3 GetPosition(int index)
        {
            return AllInBoat.transform.Find("BoxOpen" + index).gameObject.transform.position;
        }

        /// <summary>
        /// Parks the group at x 1270 and sets every box sprite, found as BoxOpen then Box with the
        /// same digit, back to frame 0; the lock is not reset here.
        /// </summary>
        public void reInit()
        {
            AllInBoat.transform.localPosition = new Vector3(1270f, 0f, 0f);
            AllInBoat.transform.localEulerAngles = Vector3.zero;
            AllInBoat.transform.localScale = Vector3.one;
            for (int i = 0; i < BOX_NUM; i++)
            {
                PackedSprite BoxScript = AllInBoat.transform.Find("BoxOpen" + i).gameObject.transform.Find("Box" + i).gameObject.GetComponent<PackedSprite>();
                BoxScript.SetFrame(0, 0);
            }
        }
    }
    /// <summary>
    /// Two one-shot box-opening effects placed at a box: a money rise for type 0 and an empty-box
    /// ghost for type 1. Each holds isAniLock until its last tween completes, which TouchAction
    /// checks before accepting the next box.
    /// </summary>
    public class EFFECT
    {
        GameObject EffEmptyBox;     // EmptyBox
        GameObject Ghost;           // Effect EmptyBox
        GameObject LightBlue0;      // Effect EmptyBox
        GameObject LightBlue1;      // Effect EmptyBox
        PackedSprite GhostScript;   // Effect EmptyBox
        PackedSprite LightBlueScript0;  // Effect EmptyBox
        PackedSprite LightBlueScript1;  // Effect EmptyBox

        GameObject EffMoneyBox;     // MoneyBox
        GameObject LightCross;      // Effect MoneyBox
        GameObject LightYellow;     // Effect MoneyBox
        GameObject Money;           // Effect MoneyBox
        PackedSprite LightYellowScript;  // Effect MoneyBox
        PackedSprite MoneyScript;        // Effect MoneyBox

        /// <summary>
        /// Starts false, unlike the other helpers' locks, because no effect is running before the
        /// first box.
        /// </summary>
        bool isAniLock = false;

        float effectTime = 0.6f;
        float endEffectTime = 0.2f;

        public void Init(GameObject Go, GameObject Go1)
        {
            EffEmptyBox = Go;
            Ghost = EffEmptyBox.transform.Find("Ghost").gameObject;
            LightBlue0 = EffEmptyBox.transform.Find("LightBlue0").gameObject;
            LightBlue1 = EffEmptyBox.transform.Find("LightBlue1").gameObject;
            GhostScript = Ghost.GetComponent<PackedSprite>();
            LightBlueScript0 = LightBlue0.GetComponent<PackedSprite>();
            LightBlueScript1 = LightBlue1.GetComponent<PackedSprite>();

            EffMoneyBox = Go1;
            LightCross = EffMoneyBox.transform.Find("LightCross").gameObject;
            LightYellow = EffMoneyBox.transform.Find("LightYellow").gameObject;
            Money = EffMoneyBox.transform.Find("Money").gameObject;
            LightYellowScript = LightYellow.GetComponent<PackedSprite>();
            MoneyScript = Money.GetComponent<PackedSprite>();
        }

        /// <summary>
        /// Only types 0 and 1 start an animation, and the lock is cleared by their closing tweens.
        /// </summary>
        public void showEffect(Vector3 pos, int type)
        {
            setIsAniLockTrue();
            if (type == 0)
            {
                showMoney(pos);
            }
            else if (type == 1)
            {
                showEmpty(pos);
            }
        }

        private void showMoney(Vector3 pos)
        {
            // Takes only x and y from pos; the effect keeps its own z.
            EffMoneyBox.transform.position = new Vector3(pos.x, pos.y, EffMoneyBox.transform.position.z);
            LightCross.transform.localPosition = new Vector3(30f, 20f, 0f);
            LightCross.transform.localScale = Vector3.zero;
            LightYellow.transform.localPosition = Vector3.zero;
            LightYellow.transform.localScale = Vector3.one;
            LightYellowScript.Color = new Color(1f, 1f, 1f, 1f);
            Money.transform.localPosition = Vector3.zero;
            MoneyScript.Color = new Color(1f, 1f, 1f, 1f);

            // The money rises 60 over 0.6 s, then endShowMoney fades it in 0.2 s and clears the
            // lock, 0.8 s in all; the cross flash grows from 0 to 1 and shrinks back.
            Holoville.HOTween.HOTween.To(Money.transform, effectTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0f, 60f, 0f))
                                                                                            .OnComplete(endShowMoney));
            Holoville.HOTween.HOTween.To(LightYellow.transform, effectTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0f, 60f, 0f)));
            Holoville.HOTween.HOTween.To(LightYellow.transform, effectTime, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(0f, 60f, 0f)));
            Holoville.HOTween.HOTween.To(LightYellowScript, effectTime, new Holoville.HOTween.TweenParms().Prop("Color", new Color(LightYellowScript.color.r, LightYellowScript.color.g, LightYellowScript.color.b, 0f)));
            Holoville.HOTween.HOTween.To(LightCross.transform, effectTime, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.one));
        }

        private void endShowMoney()
        {
            Holoville.HOTween.HOTween.To(MoneyScript, endEffectTime, new Holoville.HOTween.TweenParms().Prop("Color", new Color(MoneyScript.color.r, MoneyScript.color.g, MoneyScript.color.b, 0f))
                                                                                            .OnComplete(setIsAniLockFalse));
            Holoville.HOTween.HOTween.To(LightCross.transform, endEffectTime, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.zero));
        }

        private void showEmpty(Vector3 pos)
        {
            EffEmptyBox.transform.position = new Vector3(pos.x, pos.y, EffEmptyBox.transform.position.z);
            Ghost.transform.localPosition = Vector3.zero;
            Ghost.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            GhostScript.Color = new Color(1f, 1f, 1f, 1f);
            LightBlue0.transform.localPosition = Vector3.zero;
            LightBlue0.transform.localScale = Vector3.zero;
            LightBlueScript0.Color = new Color(1f, 1f, 1f, 1f);
            LightBlue1.transform.localPosition = Vector3.zero;
            LightBlue1.transform.localScale = Vector3.one;
            LightBlueScript1.Color = new Color(1f, 1f, 1f, 0.5f);

            // The ghost stretches for 0.6 s, then endShowEmpty squashes it in two 0.1 s yoyo loops
            // and clears the lock at 0.8 s; its 0.6 s fade carries on past that.
            Holoville.HOTween.HOTween.To(Ghost.transform, effectTime, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(0.95f, 1.05f, 1f))
                                                                                         .OnComplete(endShowEmpty));
            Holoville.HOTween.HOTween.To(GhostScript, effectTime, new Holoville.HOTween.TweenParms().Prop("Color", new Color(GhostScript.color.r, GhostScript.color.g, GhostScript.color.b, 1f)));
            Holoville.HOTween.HOTween.To(LightBlue0.transform, effectTime, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(2f, 2f, 2f)));
            Holoville.HOTween.HOTween.To(LightBlueScript0, effectTime, new Holoville.HOTween.TweenParms().Prop("Color", new Color(LightBlueScript0.color.r, LightBlueScript0.color.g, LightBlueScript0.color.b, 0f)));
            // The second ring grows and fades in half the time, 0.3 s.
            Holoville.HOTween.HOTween.To(LightBlue1.transform, effectTime / 2, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(2f, 2f, 2f)));
            Holoville.HOTween.HOTween.To(LightBlueScript1, effectTime / 2, new Holoville.HOTween.TweenParms().Prop("Color", new Color(LightBlueScript1.color.r, LightBlueScript1.color.g, LightBlueScript1.color.b, 0f)));
        }

        private void endShowEmpty()
        {
            Holoville.HOTween.HOTween.To(Ghost.transform, endEffectTime / 2, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.05f, 0.95f, 1f))
                                                                                                .Loops(2, Holoville.HOTween.LoopType.Yoyo)
                                                                                                .OnComplete(setIsAniLockFalse));
            Holoville.HOTween.HOTween.To(GhostScript, effectTime, new Holoville.HOTween.TweenParms().Prop("Color", new Color(GhostScript.color.r, GhostScript.color.g, GhostScript.color.b, 0f)));

        }

        public void setIsAniLockTrue()
        {
            isAniLock = true;
        }

        private void setIsAniLockFalse()
        {
            isAniLock = false;
        }

        public bool getIsAniLock()
        {
            return isAniLock;
        }

        public void reInit()
        {
            // Parks both effects at the same fixed local position until the next showEffect moves
            // them to a box.
            EffEmptyBox.transform.localPosition = new Vector3(1120f, 624f, 0f);
            EffMoneyBox.transform.localPosition = new Vector3(1120f, 624f, 0f);
        }
    }
}
