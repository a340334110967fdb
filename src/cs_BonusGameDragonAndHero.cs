/*
 * Runs a scripted bonus fight in which three heroes and a dragon trade attacks, with each turn's
 * outcome taken from data that Init copies from cs_BonusRewardDragonAndHero. Play enters the start
 * state. A touch release spins three reels, the right reel's last cycle starts showAni, and
 * showAni queues one HOTween Sequence of attacks, shakes, bar drains and scores that ends by
 * calling changeMode with start or gameover. These steps share m_state, gameTurn, the running
 * damage sums and the bar targets, and FixedUpdate drains the bars toward those targets. Gameover
 * shows the win or lose title and calls End to report the score; Close resets and leaves.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

/// <summary>
/// Uses the inherited members _middle, _foreground, _score, _isCreate, _isStart and _bonusGame_info
/// from cs_AbstractBonusGameBase. Init must run, directly or through Start, before Play, because
/// the slot step indexes the damage list that Init copies in.
/// </summary>
public class cs_BonusGameDragonAndHero : cs_AbstractBonusGameBase
{
    /// <summary>
    /// States of the round. ChangeStep switches on them, and TouchAction reacts only in start. non
    /// is the value after construction and after resetOther, so touches do nothing until Play moves
    /// the state to start.
    /// </summary>
    private enum action
    {
        idle,
        start,
        slot,
        showAni,
        gameover = 11,
        non = 99
    }

    /// <summary>
    /// What the current turn shows: one hero attacking, all three heroes together (FIREBIRD), or
    /// the dragon alone (DRAGON). The first four values equal the int constants below. NON is the
    /// value before the first slot step.
    /// </summary>
    private enum atkType
    {
        SWORD,
        ARROW,
        MAGIC,
        DRAGON,
        FIREBIRD,
        NON = 99
    }

    /// <summary>
    /// Shared indices: _roleFactory uses 0 to 2, the Effect and EffectAtk position arrays use 0 to
    /// 3, and the reel sprites use the same numbers as animation frames. An icon id, a hero slot
    /// and an effect slot therefore line up, and changing one value here moves all three.
    /// </summary>
    private const int SWORD = 0;
    private const int ARROW = 1;
    private const int MAGIC = 2;
    private const int DRAGON = 3;

    /// <summary>
    /// playSound builds the clip name from the numeric value, so SPIN plays "bonus_1" and FAIL
    /// plays "bonus_9"; renumbering these members changes which clip each one plays.
    /// </summary>
    private enum soundType
    {
        SPIN = 1,
        TRANSFORM,
        SWORDSOUND,
        ARROWSOUND,
        MAGICSOUND,
        SUPERSKILL,
        DRAGONSOUND,
        SUCCESS,
        FAIL
    }

    /// <summary>
    /// Set in the slot step from this turn's entry in _enemyLoseHp. An entry that matches no case
    /// leaves the previous turn's value in place, and before the first turn the value is NON.
    /// </summary>
    private atkType m_AtkType = atkType.NON;

    private action m_state = action.non;

    /// <summary>
    /// Holds the two anchor objects of the score board. Floating per-turn scores are parented under
    /// anchorJumpScore and the running total under anchorTotalScore. Because _scoreBoard is a field
    /// and not a property, calling Create on it updates the stored struct in place.
    /// </summary>
    private struct ScoreBoard
    {
        private GameObject _Gobj;
        private GameObject _anchorJumpScore;
        private GameObject _anchorTotalScore;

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

            // Looks up both anchors by child name under the board object; Transform.Find returns
            // null for a missing child, so a renamed anchor throws here when .gameObject is read.
            _anchorJumpScore = _Gobj.transform.Find("AnchorJumpScore").gameObject;
            _anchorTotalScore = _Gobj.transform.Find("AnchorTotalScore").gameObject;

            Reset();
        }

        public void Reset()
        {
        }
    }

    /// <summary>
    /// Rebuilt in every Init and set to null in Close. It supplies the per-turn damages, the final
    /// reward and the per-turn scores, and it keeps the totals that End and Close send to the
    /// server.
    /// </summary>
    private cs_BonusRewardDragonAndHero _bonusRewardDragonAndHero;

    private ScoreBoard _scoreBoard;


    private GameObject music;
    private GameObject _totalScore;

    /// <summary>
    /// Enemy damage for each turn, indexed by gameTurn, in hundredths of the bar. The slot step
    /// reads 100, 50, 30, 20 and 1 as attack types; an entry of 1 counts as no enemy damage and
    /// doubles the hero damage for that turn.
    /// </summary>
    private System.Collections.Generic.List<int> _enemyLoseHp; //0怪物扣血的數量

    /// <summary>
    /// The three hero roles, stored at the SWORD, ARROW and MAGIC indices by Create.
    /// </summary>
    private Role[] _roleFactory = new Role[3];
    private Role _role;

    private Dragon _dragon;

    private Effect _effectSelf;

    private EffectAtk _effectAtk;

    private BoomEffect _boomEffect;

    private SlotEffect _slotEffect;

    /// <summary>
    /// Health bars; each shows its ratio as the x scale of a bar object.
    /// </summary>
    private BloodSystem _heroHP;

    private BloodSystem _enemyHP;

    /// <summary>
    /// Ratios the bars currently show. FixedUpdate lowers them by offsetX per step while a drain
    /// runs, and resetOther puts them back to 1.
    /// </summary>
    private float heroHpTmp = 1f;
    private float enemyHpTmp = 1f;

    /// <summary>
    /// Total fraction lost so far. Each showBloodAni call adds that hit's fraction, and the bar
    /// drains until it reaches 1 minus this value. Example: enemy hits of 0.2 and then 0.3 give
    /// 0.5, so the second drain runs from about 0.8 down to about 0.5.
    /// </summary>
    private float heroBloodLimit = 0;
    private float enemyBloodLimit = 0;

    /// <summary>
    /// Drain per FixedUpdate step, so a 0.3 hit takes about 30 steps to show.
    /// </summary>
    private float offsetX = 0.01f;

    /// <summary>
    /// Drain switches: showBloodAni turns them on, and FixedUpdate turns them off when the bar
    /// reaches its target.
    /// </summary>
    private bool showHeroBlood = false;
    private bool showEnemyBlood = false;


    /// <summary>
    /// Hero damage per dragon strike, in hundredths of the bar; copied from the reward object in
    /// Init.
    /// </summary>
    private int _heroAvgLoseHp;
    private int _rewardFinal; //最後獲得獎勵

    /// <summary>
    /// Running damage totals kept by checkIsHeroEnd and checkIsEnemyEnd; a side ends when its total
    /// comes within 5 of 100.
    /// </summary>
    private int sumHeroP; //自己的總傷害
    private int sumEnemyP; //怪物的總傷害
    /// <summary>
    /// Sum of every score shown so far; the total display is set to this after each pop-up.
    /// </summary>
    private int totalScore; //目前總共分數


    /// <summary>
    /// The two parts of the lever, moved down by slotBarAni and back up by finishSlotUp.
    /// </summary>
    private Transform _slotBall; //拉霸機構件
    private Transform _slotStick; //拉霸機構件

    /// <summary>
    /// Stays -1 until the first pull. TouchAction raises it before each slot step, so the first
    /// turn reads _enemyLoseHp[0].
    /// </summary>
    private int gameTurn = -1; //遊戲第幾輪了

    /// <summary>
    /// Five flash sprites played one after another during the FIREBIRD attack, with indices 0 to 4.
    /// </summary>
    private Transform[] _transfKillEffect = new Transform[5];

    private PackedSprite[] _psKillEffect = new PackedSprite[5];

    /// <summary>
    /// Reel containers. Each holds three icon sprites and is moved down in 175-unit steps while it
    /// spins.
    /// </summary>
    private Transform _slotIconLeft; //拉霸機左
    private Transform _slotIconMiddle; //拉霸機中
    private Transform _slotIconRight; //拉霸機右

    /// <summary>
    /// Icon sprites of each reel, found as children named 0, 1 and 2; the animation frame each
    /// shows is an icon id.
    /// </summary>
    private PackedSprite[] IconLeft = new PackedSprite[3];
    private PackedSprite[] IconMiddle = new PackedSprite[3];
    private PackedSprite[] IconRight = new PackedSprite[3];

    /// <summary>
    /// Icon each reel must stop on, set by setSlotIconL, setSlotIconM and setSlotIconR.
    /// showSlotIcons holds the current turn's icons and is read again later for the light and star
    /// colours.
    /// </summary>
    private int[] slotFinalIcon = new int[3];
    private int[] showSlotIcons;

    /// <summary>
    /// Per reel: remaining spin cycles and the duration of one 175-unit drop. Example:
    /// setSlotIconL(id, 1f, 6f) gives 1 / 6 / 3, about 0.056 s per drop; a cycle has two drops, so
    /// six cycles last about 0.67 s.
    /// </summary>
    private float[] cycleTmp = new float[3];
    private float[] avgOneCilpTime = new float[3];

    /// <summary>
    /// The PlayerObject group. delayFireBall sets its z to 0 when the fireball fires, and
    /// enemyPlayIdol sets it back to -25.
    /// </summary>
    private Transform _playerTarget;

    /// <summary>
    /// Win or lose title and text. resetOther flattens the title and hides the text at 3x scale, so
    /// showRewardWin and showRewardLose can pop them in.
    /// </summary>
    private Transform _transfTitle;
    private PackedSprite _spTitle;

    private Transform _transfWords;
    private PackedSprite _spWords;

    /// <summary>
    /// Hint arrow that bounces while the game waits for a touch.
    /// </summary>
    private Transform _transArrow;
    private PackedSprite _spArrow;

    /// <summary>
    /// Common title, shown at 0.8 alpha before the first pull and hidden when that pull happens.
    /// </summary>
    private PackedSprite _spTitleCom;
    /// <summary>
    /// Sequence of the current showAni turn; AutoKill lets it remove itself once it finishes.
    /// </summary>
    private Sequence _mainOpenSeq;

    /// <summary>
    /// Starts a round with a fixed parameter set when nothing has created the scene yet. When Init
    /// was already called, _isCreate is true and nothing happens.
    /// </summary>
    void Start()
    {
        if (!_isCreate)
        {
            int[] rewardParamsTmp = {300, 1, 5000, 30};
            Init(1, 3, rewardParamsTmp, 30);
        }
    }


    /// <summary>
    /// Drains each bar by offsetX per fixed step while its switch is on. The step that reaches 1
    /// minus the limit only turns the switch off and draws nothing. Example: with a limit of 0.3
    /// the hero bar shows 0.99, 0.98 and so on down to about 0.71, and the drain stops when the
    /// value reaches about 0.7.
    /// </summary>
    void FixedUpdate()
    {
        if (showHeroBlood)
        {
            heroHpTmp -= offsetX;

            if (heroHpTmp <= (1f - heroBloodLimit))
            {
                showHeroBlood = false;
            }
            else
            {
                // Any value below 0.06 is drawn as 0, so a nearly empty bar shows empty.
                if (heroHpTmp < 0.06)
                {
                    heroHpTmp = 0;
                }

                _heroHP.SetBarByRatio(heroHpTmp);
            }
        }

        if (showEnemyBlood)
        {
            enemyHpTmp -= offsetX;

            if (enemyHpTmp <= (1f - enemyBloodLimit))
            {
                showEnemyBlood = false;
            }
            else
            {
                if (enemyHpTmp < 0.06)
                {
                    enemyHpTmp = 0;
                }


                _enemyHP.SetBarByRatio(enemyHpTmp);
            }
        }
    }

    /// <summary>
    /// Coroutine that stores the step in m_state and runs it; steps with waits yield, so callers
    /// start it with StartCoroutine. The slot and showAni steps do not chain on by themselves: the
    /// right reel's last cycle starts showAni, and showAni's sequence calls changeMode with start
    /// or gameover.
    /// </summary>
    private IEnumerator ChangeStep(action step)
    {
        m_state = step;
        switch (m_state)
        {
            case action.start:
                // gameTurn is still -1 only before the first pull, so the common title shows just
                // that once.
                if (gameTurn == -1)
                {
                    _spTitleCom.Color = new Color(1f, 1f, 1f, 0.8f);
                }

                showArrowAni();

                // All three heroes and the dragon go back to idle at every start, whichever of
                // them attacked last turn.
                _roleFactory[0].playIdle();
                _roleFactory[1].playIdle();
                _roleFactory[2].playIdle();
                _dragon.playIdol();

                break;
            case action.idle:
                break;
            case action.slot:
                // Maps this turn's enemy damage to an attack. Example: 30 gives ARROW, three arrow
                // icons and an arrow volley. 1 gives DRAGON, a turn where the heroes do not attack
                // and the dragon strikes twice. Any other value keeps the previous m_AtkType, and
                // the list must hold an entry for gameTurn.
                switch (_enemyLoseHp[gameTurn])
                {
                    case 100:
                        m_AtkType = atkType.FIREBIRD;
                        break;


                    case 50:
                        m_AtkType = atkType.MAGIC;
                        break;


                    case 30:
                        m_AtkType = atkType.ARROW;
                        break;

                    case 20:
                        m_AtkType = atkType.SWORD;
                        break;

                    case 1:
                        m_AtkType = atkType.DRAGON;
                        break;
                }

                // Chosen before the reels start, because setSlotIconL, setSlotIconM and
                // setSlotIconR read these ids as their stopping icons.
                showSlotIcons = setSlotIcons();

                playSound(soundType.SPIN);

                // Reels start 0.3 s apart, and each runs six cycles with the same timing. The
                // right reel starts last and so finishes last, and only its chain moves the game
                // on to showAni.
                yield return new WaitForSeconds(0.3f);
                setSlotIconL(showSlotIcons[0], 1f, 6f);
                runSlotOneL();

                yield return new WaitForSeconds(0.3f);
                setSlotIconM(showSlotIcons[1], 1f, 6f);
                runSlotOneM();

                yield return new WaitForSeconds(0.3f);
                setSlotIconR(showSlotIcons[2], 1f, 6f);
                runSlotOneR();
                break;
            case action.showAni:
                // Pops the reels, then sends lights and stars from each reel toward the icon
                // targets; the fight starts about 0.8 s after this step begins.
                playSound(soundType.TRANSFORM);

                runSlotTransfAni();

                yield return new WaitForSeconds(0.1f);
                _slotEffect.playShowLight(showSlotIcons);

                yield return new WaitForSeconds(0.2f);
                _slotEffect.playMove(showSlotIcons);


                yield return new WaitForSeconds(0.5f);


                //雙方傷害的更新
                bool isAtk = isHeroAtk();
                // checkIsEnemyEnd and checkIsHeroEnd add this turn's damage to the running sums,
                // so each must run exactly once per turn. Their results are fixed here before the
                // sequence is built, even though the bars only change later as the sequence plays.
                bool isEnemyEnd = checkIsEnemyEnd();
                bool isHeroEnd = checkIsHeroEnd();

                // Bar fractions for one hit. Example: an enemy entry of 30 gives 0.3 and a hero
                // damage of 25 gives 0.25. An entry of 1 gives 0.01, but it is never drained
                // because the hero branch is skipped on DRAGON turns.
                float bloodEnemy = (float) (_enemyLoseHp[gameTurn]/100f);
                float bloodHero = (float) (_heroAvgLoseHp/100f);


                // Score for this turn from the reward object, shown after the enemy bar starts
                // draining; showScoreAni ignores values of 0 or less.
                int addScore = _bonusRewardDragonAndHero.getTurnSocre(_enemyLoseHp[gameTurn]);

                // All of the turn's timing lives in this one sequence. Callbacks given extra
                // arguments receive them in TweenEvent.parms as an object array, which is how
                // changeMode, destoryAni, showBloodAni and showScoreAni read theirs.
                _mainOpenSeq = new Sequence(new SequenceParms().AutoKill(true));


                // Hero branch, run for SWORD, ARROW, MAGIC and FIREBIRD: attack pose, projectile
                // 0.5 s later, back to idle, dragon shake, enemy bar drain, then the score pop-up.
                // MAGIC waits 0.2 s more and FIREBIRD 0.4 s more before the shake.
                if (isAtk)
                {
                    _mainOpenSeq.AppendCallback(heroShowTurn);
                    _mainOpenSeq.AppendInterval(0.5f);
                    _mainOpenSeq.AppendCallback(showAtkEffect);
                    _mainOpenSeq.AppendInterval(0.2f);

                    _mainOpenSeq.AppendCallback(heroPlayIdol);
                    if (m_AtkType == atkType.MAGIC)
                    {
                        _mainOpenSeq.AppendInterval(0.2f);
                    }
                    else if (m_AtkType == atkType.FIREBIRD)
                    {
                        _mainOpenSeq.AppendInterval(0.4f);
                    }


                    _mainOpenSeq.AppendCallback(showEnemyByDamage);
                    _mainOpenSeq.AppendInterval(0.2f);
                    _mainOpenSeq.AppendCallback(showBloodAni, false, bloodEnemy);
                    _mainOpenSeq.AppendInterval(0.6f);
                    _mainOpenSeq.AppendCallback(showScoreAni, addScore);
                    _mainOpenSeq.AppendInterval(0.5f);

                    // Story id 7 adds a further 1.5 s pause after the score.
                    if (_bonusRewardDragonAndHero.GetGameStoryID() == 7)
                    {
                        _mainOpenSeq.AppendInterval(1.5f);
                    }


                    // The enemy ends when its sum comes within 5 of 100. The dragon then fades,
                    // and after 1 s the round goes to gameover without a counterattack.
                    if (isEnemyEnd)
                    {
                        _mainOpenSeq.AppendCallback(destoryAni, false);
                        _mainOpenSeq.AppendInterval(1f);
                        _mainOpenSeq.AppendCallback(changeMode, action.gameover);
                    }
                }

                // Counterattack branch. The dragon charges, enemyShowTurn fires the fireball 1.75
                // s later, and the heroes shake at 1.8 s, just after the shot. The branch also
                // runs when the hero did not attack, and the block below adds a second strike in
                // that case.
                if (!isEnemyEnd)
                {
                    _mainOpenSeq.AppendCallback(enemyShowTurn);

                    _mainOpenSeq.AppendInterval(1.8f);
                    _mainOpenSeq.AppendCallback(showHeroByDamage);
                    _mainOpenSeq.AppendInterval(0.5f);
                    _mainOpenSeq.AppendCallback(showBloodAni, true, bloodHero);
                    _mainOpenSeq.AppendInterval(0.4f);
                    _mainOpenSeq.AppendCallback(enemyPlayIdol);

                    _mainOpenSeq.AppendInterval(0.5f);


                    // On a turn without a hero attack the dragon strikes twice. For an entry of 1
                    // (DRAGON), checkIsHeroEnd doubles the hero damage to match, and each strike
                    // adds bloodHero to the hero bar's target.
                    if (!isAtk)
                    {
                        _mainOpenSeq.AppendCallback(enemyShowTurn);

                        _mainOpenSeq.AppendInterval(1.8f);
                        _mainOpenSeq.AppendCallback(showHeroByDamage);
                        _mainOpenSeq.AppendInterval(0.5f);
                        _mainOpenSeq.AppendCallback(showBloodAni, true, bloodHero);
                        _mainOpenSeq.AppendInterval(0.4f);
                        _mainOpenSeq.AppendCallback(enemyPlayIdol);

                        _mainOpenSeq.AppendInterval(0.5f);
                    }


                    // A hero defeat fades all three heroes and ends the round. Otherwise the round
                    // returns to start and waits for the next touch.
                    if (isHeroEnd)
                    {
                        _mainOpenSeq.AppendCallback(destoryAni, true);
                        _mainOpenSeq.AppendInterval(1f);
                        _mainOpenSeq.AppendCallback(changeMode, action.gameover);
                    }
                    else
                    {
                        _mainOpenSeq.AppendCallback(changeMode, action.start);
                    }
                }


                _mainOpenSeq.Play();


                break;

            case action.gameover:
                // A positive final reward adds it as one more score pop-up and shows the win
                // title; otherwise the lose title shows. End runs 1.5 s later in both cases.
                if (_rewardFinal > 0)
                {
                    playSound(soundType.SUCCESS);
                    showScoreAni(_rewardFinal);
                    showRewardWin();
                }
                else
                {
                    playSound(soundType.FAIL);
                    showRewardLose();
                }


                yield return new WaitForSeconds(1.5f);
                End();
                break;
        }
    }


    /// <summary>
    /// Plays animation 0 on the title and the words and makes the words visible. The words tween
    /// from the 3x scale set in resetOther down to 1, while the title grows from flat to 1.2 in
    /// height and finishReward settles it at 1.
    /// </summary>
    private void showRewardWin()
    {
        _spTitle.PlayAnim("play", 0);
        _spWords.PlayAnim("play", 0);
        _spWords.Color = new Color(1, 1, 1, 1);
        TweenParms parms = new TweenParms();
        TweenParms parms2 = new TweenParms();
        parms.Prop("localScale", new Vector3(1.0f, 1.2f, 1.0f));
        parms.OnComplete(finishReward);

        parms2.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f));

        HOTween.To(_transfTitle, 0.3f, parms);
        HOTween.To(_transfWords, 0.3f, parms2);
    }

    /// <summary>
    /// Second half of the title pop: brings the height from 1.2 back to 1 in 0.2 s.
    /// </summary>
    private void finishReward()
    {
        TweenParms parms = new TweenParms();

        parms.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f));
        HOTween.To(_transfTitle, 0.2f, parms);
    }

    /// <summary>
    /// Same pop-in as showRewardWin, with animation 1 on the title and the words.
    /// </summary>
    private void showRewardLose()
    {
        _spTitle.PlayAnim("play", 1);
        _spWords.PlayAnim("play", 1);
        _spWords.Color = new Color(1, 1, 1, 1);
        TweenParms parms = new TweenParms();
        TweenParms parms2 = new TweenParms();
        parms.Prop("localScale", new Vector3(1.0f, 1.2f, 1.0f));
        parms.OnComplete(finishReward);

        parms2.Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f));

        HOTween.To(_transfTitle, 0.3f, parms);
        HOTween.To(_transfWords, 0.3f, parms2);
    }

    /**
		拉霸圖示設定
		*/

    private int[] setSlotIcons()
    {
        // Single attacks show three equal icons. FIREBIRD picks one of three rotations of the hero
        // icons, so the reels show sword, arrow and magic once each and no dragon: 0 gives SWORD,
        // MAGIC, ARROW; 1 gives ARROW, SWORD, MAGIC; 2 gives MAGIC, ARROW, SWORD. NON gives
        // DRAGON, DRAGON, SWORD.
        int[] idIcon = new int[3];
        switch (m_AtkType)
        {
            case atkType.SWORD:
                idIcon[0] = SWORD;
                idIcon[1] = SWORD;
                idIcon[2] = SWORD;
                break;

            case atkType.ARROW:
                idIcon[0] = ARROW;
                idIcon[1] = ARROW;
                idIcon[2] = ARROW;
                break;

            case atkType.MAGIC:
                idIcon[0] = MAGIC;
                idIcon[1] = MAGIC;
                idIcon[2] = MAGIC;
                break;

            case atkType.DRAGON:
                idIcon[0] = DRAGON;
                idIcon[1] = DRAGON;
                idIcon[2] = DRAGON;
                break;

            case atkType.FIREBIRD:
                // The int overload of Random.Range excludes its upper bound, so this yields 0, 1
                // or 2.
                idIcon[0] = UnityEngine.Random.Range(0, 3);
                if (idIcon[0] == 0)
                {
                    idIcon[1] = MAGIC;
                    idIcon[2] = ARROW;
                }
                else if (idIcon[0] == 1)
                {
                    idIcon[1] = SWORD;
                    idIcon[2] = MAGIC;
                }
                else if (idIcon[0] == 2)
                {
                    idIcon[1] = ARROW;
                    idIcon[2] = SWORD;
                }

                break;

            case atkType.NON:
                idIcon[0] = DRAGON;
                idIcon[1] = DRAGON;
                idIcon[2] = SWORD;
                break;

            default:
                break;
        }

        return idIcon;
    }

    /// <summary>
    /// True for the four attack types in which at least one hero strikes. DRAGON and NON return
    /// false, which makes showAni skip the hero branch and have the dragon strike twice.
    /// </summary>
    private bool isHeroAtk()
    {
        bool isAtk = false;

        if (m_AtkType == atkType.ARROW || m_AtkType == atkType.SWORD || m_AtkType == atkType.MAGIC ||
            m_AtkType == atkType.FIREBIRD)
        {
            isAtk = true;
        }

        return isAtk;
    }


    /// <summary>
    /// Puts the attacker into its attack animation and spawns its charge effect at the role's
    /// stored position. The position must be set before the show call, because Effect.Create reads
    /// it. The wizard's effect sits 55 right and 60 up from the role, and FIREBIRD runs all three
    /// heroes.
    /// </summary>
    private void heroShowTurn()
    {
        if (m_AtkType == atkType.SWORD)
        {
            Vector3 pos = _roleFactory[SWORD].getPosition();
            GameObject goParent = _roleFactory[SWORD].getGobj();
            _roleFactory[SWORD].playAttack();
            _effectSelf.setPosition(SWORD, pos);
            _effectSelf.showSwordEffect(goParent);
        }
        else if (m_AtkType == atkType.ARROW)
        {
            Vector3 pos = _roleFactory[ARROW].getPosition();
            GameObject goParent = _roleFactory[ARROW].getGobj();
            _roleFactory[ARROW].playAttack();
            _effectSelf.setPosition(ARROW, pos);
            _effectSelf.showArrowEffect(goParent);
        }
        else if (m_AtkType == atkType.MAGIC)
        {
            Vector3 pos = _roleFactory[MAGIC].getPosition();

            Vector3 offset = new Vector3(pos.x + 55f, pos.y + 60f, pos.z);
            GameObject goParent = _roleFactory[MAGIC].getGobj();
            _roleFactory[MAGIC].playAttack();
            _effectSelf.setPosition(MAGIC, offset);
            _effectSelf.showMagicEffect(goParent);
        }
        else if (m_AtkType == atkType.FIREBIRD)
        {
            Vector3 pos = _roleFactory[SWORD].getPosition();
            GameObject goParent = _roleFactory[SWORD].getGobj();
            _roleFactory[SWORD].playAttack();
            _effectSelf.setPosition(SWORD, pos);
            _effectSelf.showSwordEffect(goParent);

            Vector3 pos2 = _roleFactory[ARROW].getPosition();
            GameObject goParent2 = _roleFactory[ARROW].getGobj();
            _roleFactory[ARROW].playAttack();
            _effectSelf.setPosition(ARROW, pos2);
            _effectSelf.showArrowEffect(goParent2);

            Vector3 pos3 = _roleFactory[MAGIC].getPosition();

            Vector3 offset3 = new Vector3(pos3.x + 55f, pos3.y + 60f, pos3.z);
            GameObject goParent3 = _roleFactory[MAGIC].getGobj();
            _roleFactory[MAGIC].playAttack();
            _effectSelf.setPosition(MAGIC, offset3);
            _effectSelf.showMagicEffect(goParent3);
        }
    }


    /// <summary>
    /// Starts the dragon's attack and its charge effect at the head position plus (90, 110) with z
    /// -15, then schedules the fireball 1.75 s later. The 1.8 s interval in showAni depends on this
    /// delay.
    /// </summary>
    private void enemyShowTurn()
    {
        Vector3 pos = _dragon.getHeadPos();
        Vector3 offset = new Vector3(pos.x + 90f, pos.y + 110f, -15f);
        GameObject goParent = _dragon.getHeadGo();
        _dragon.playAttack();
        _effectSelf.setPosition(DRAGON, offset);
        _effectSelf.showDragonEffect(goParent);
        StartCoroutine(delayFireBall(1.75f));
    }

    /// <summary>
    /// Fireballs start 90 right of and 60 above the head, and showDragonEffect chains ten of them.
    /// The player group's z goes to 0 here and back to -25 in enemyPlayIdol.
    /// </summary>
    private IEnumerator delayFireBall(float _time)
    {
        yield return new WaitForSeconds(_time);
        playSound(soundType.DRAGONSOUND);
        Vector3 pos = _dragon.getHeadPos();
        Vector3 offset = new Vector3(pos.x + 90f, pos.y + 60f, 1f);
        GameObject goParent = _dragon.getHeadGo();
        _effectAtk.setPosition(DRAGON, offset);
        _effectAtk.showDragonEffect(goParent);
        _effectAtk.showFireBallLight(goParent);

        _playerTarget.localPosition = new Vector3(_playerTarget.localPosition.x, _playerTarget.localPosition.y, 0);
    }

    /// <summary>
    /// Sequence callback whose first argument is the next action; it restarts ChangeStep with that
    /// action.
    /// </summary>
    private void changeMode(TweenEvent data)
    {
        m_state = (action) ((object[]) data.parms)[0];
        StartCoroutine(ChangeStep(m_state));
    }

    /// <summary>
    /// Sets the losing side's bar straight to 0, whatever value the drain reached, and fades that
    /// side out over 1 s.
    /// </summary>
    private void destoryAni(TweenEvent data)
    {
        bool isPlayer = (bool) ((object[]) data.parms)[0];

        if (isPlayer)
        {
            _heroHP.SetBarByRatio(0f);
            _roleFactory[SWORD].destory();
            _roleFactory[ARROW].destory();
            _roleFactory[MAGIC].destory();
        }
        else

        {
            _enemyHP.SetBarByRatio(0f);
            _dragon.destory();
        }
    }

    /// <summary>
    /// Adds this turn's enemy damage, counting an entry of 1 (DRAGON) as 0, and reports an end when
    /// the sum is between 95 and 105. Example: 20, then 30, then 50 gives 100 on the third turn.
    /// </summary>
    private bool checkIsEnemyEnd()
    {
        bool isEnd = false;

        int nowHit = _enemyLoseHp[gameTurn];

        if (_enemyLoseHp[gameTurn] == 1)
        {
            nowHit = 0;
        }


        sumEnemyP += nowHit;

        if (Mathf.Abs(100 - sumEnemyP) <= 5)
        {
            isEnd = true;
        }


        return isEnd;
    }

    /// <summary>
    /// Adds _heroAvgLoseHp, doubled on an entry of 1 because the dragon strikes twice that turn,
    /// and reports an end when the sum is between 95 and 105. Example: with 25, two normal turns
    /// and one DRAGON turn give 25 + 25 + 50 = 100. The sum also grows on the turn the enemy ends.
    /// </summary>
    private bool checkIsHeroEnd()
    {
        bool isEnd = false;

        int nowHit = _heroAvgLoseHp;


        if (_enemyLoseHp[gameTurn] == 1)
        {
            nowHit += nowHit;
        }

        sumHeroP += nowHit;

        if (Mathf.Abs(100 - sumHeroP) <= 5)
        {
            isEnd = true;
        }

        return isEnd;
    }


    /// <summary>
    /// Returns the attacking hero or heroes to idle; DRAGON and NON leave every role as it is.
    /// </summary>
    private void heroPlayIdol()
    {
        if (m_AtkType == atkType.SWORD)
        {
            _roleFactory[SWORD].playIdle();
        }
        else if (m_AtkType == atkType.ARROW)
        {
            _roleFactory[ARROW].playIdle();
        }
        else if (m_AtkType == atkType.MAGIC)
        {
            _roleFactory[MAGIC].playIdle();
        }
        else if (m_AtkType == atkType.FIREBIRD)
        {
            _roleFactory[SWORD].playIdle();
            _roleFactory[ARROW].playIdle();
            _roleFactory[MAGIC].playIdle();
        }
    }

    /// <summary>
    /// Plays the attack sound and launches the projectile from EffectAtk. Sword and arrow hits land
    /// 0.1 s later through BoomEffect, and magic bolts make their own hits on arrival. FIREBIRD
    /// starts the bird from x -800, flashes the five kill effects 0.2 s apart and shows the hits at
    /// 0.6 s.
    /// </summary>
    private void showAtkEffect()
    {
        if (m_AtkType == atkType.SWORD)
        {
            playSound(soundType.SWORDSOUND);
            Vector3 pos = _roleFactory[SWORD].getPosition();
            GameObject goParent = _roleFactory[SWORD].getGobj();
            _effectAtk.setPosition(SWORD, pos);
            _effectAtk.showSwordEffect(goParent);
            StartCoroutine(delayShowBoomEffect(0.1f));
        }
        else if (m_AtkType == atkType.ARROW)
        {
            playSound(soundType.ARROWSOUND);
            Vector3 pos = _roleFactory[ARROW].getPosition();
            GameObject goParent = _roleFactory[ARROW].getGobj();


            _effectAtk.setPosition(ARROW, pos);
            _effectAtk.showArrowEffect(goParent);
            StartCoroutine(delayShowBoomEffect(0.1f));
        }
        else if (m_AtkType == atkType.MAGIC)
        {
            playSound(soundType.MAGICSOUND);
            // Magic bolts start from the fixed point (10, 550) at the wizard's depth, not from the
            // role.
            Vector3 pos = new Vector3(10f, 550f, _roleFactory[MAGIC].getPosition().z);

            GameObject goParent = _roleFactory[MAGIC].getGobj();
            _effectAtk.setPosition(MAGIC, pos);
            _effectAtk.showMagicEffect(goParent);
        }
        else if (m_AtkType == atkType.FIREBIRD)
        {
            playSound(soundType.SUPERSKILL);
            Vector3 pos = new Vector3(-800f, 0f, _roleFactory[MAGIC].getPosition().z);

            GameObject goParent = _roleFactory[MAGIC].getGobj();
            _effectAtk.setPosition(MAGIC, pos);
            _effectAtk.showFireBirdEffect(goParent);

            showFireBirdLigth(0);
            StartCoroutine(delayFireBirdLigth(0.2f, 1));
            StartCoroutine(delayFireBirdLigth(0.4f, 2));
            StartCoroutine(delayFireBirdLigth(0.6f, 3));
            StartCoroutine(delayFireBirdLigth(0.8f, 4));
           
            
            
            StartCoroutine(delayShowBoomEffect(0.6f));
        }
    }

    /// <summary>
    /// Makes flash _index opaque, then grows it to 3x while fading it to half alpha over 0.3 s.
    /// finishFireBirdLigth then restores scale 1 and alpha 0, so the flash can play again on a
    /// later turn. Valid indices are 0 to 4.
    /// </summary>
    private void showFireBirdLigth(int _index)
    {
        _psKillEffect[_index].Color = new Color(1f, 1f, 1f, 1f);

        TweenParms parms = new TweenParms();


        parms.Prop("localScale", new Vector3(3f, 3f, 1f));

        parms.Prop("Color", new Color(1f, 1f, 1f, 0.5f));

        parms.OnComplete(finishFireBirdLigth, _index);

        HOTween.To(_transfKillEffect[_index], 0.3f, parms);
        HOTween.To(_psKillEffect[_index], 0.3f, parms);
    }

    private void finishFireBirdLigth(TweenEvent data)
    {
        int _index = (int) ((object[]) data.parms)[0];

        _transfKillEffect[_index].localScale = Vector3.one;
        _psKillEffect[_index].Color = new Color(1f, 1f, 1f, 0f);
    }

    private IEnumerator delayFireBirdLigth(float _delay, int _index)
    {
        yield return new WaitForSeconds(_delay);
        showFireBirdLigth(_index);
    }

    /// <summary>
    /// Delays the three hits on the dragon's side; used by sword, arrow and FIREBIRD.
    /// </summary>
    private IEnumerator delayShowBoomEffect(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        _boomEffect.showSwordEffect();
    }


    /// <summary>
    /// Delays the six hits on the heroes' side.
    /// </summary>
    private IEnumerator delayShowDragonBoomEffect(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        _boomEffect.showDragonEffect();
    }


    /// <summary>
    /// Shakes the heroes in turn, starting at 0.2, 0.3 and 0.4 s, after the hero-side hits that
    /// start at 0.1 s.
    /// </summary>
    private void showHeroByDamage()
    {
        _roleFactory[SWORD].playByDamage(0.2f);
        _roleFactory[MAGIC].playByDamage(0.3f);
        _roleFactory[ARROW].playByDamage(0.4f);
        StartCoroutine(delayShowDragonBoomEffect(0.1f));
    }


    /// <summary>
    /// 0.07 s per swing over four swings, about 0.28 s in total.
    /// </summary>
    private void showEnemyByDamage()
    {
        _dragon.playByDamage(0.07f);
    }

    /// <summary>
    /// Puts the player group back at z -25 after delayFireBall moved it to 0, and returns the
    /// dragon to idle.
    /// </summary>
    private void enemyPlayIdol()
    {
        _playerTarget.localPosition = new Vector3(_playerTarget.localPosition.x, _playerTarget.localPosition.y,
            -25);
        _dragon.playIdol();
    }

    /// <summary>
    /// Prepares the left reel: the cycles to run, the time of one drop (_timer / _cycleTotal / 3)
    /// and the stopping icon. It must run before runSlotOneL, which reads the drop time. The middle
    /// and right versions work the same way on indices 1 and 2.
    /// </summary>
    private void setSlotIconL(int _idIcon, float _timer, float _cycleTotal)
    {
        cycleTmp[0] = _cycleTotal;
        var avgTimer = (_timer/cycleTmp[0]);

        avgOneCilpTime[0] = avgTimer/3f;


        slotFinalIcon[0] = _idIcon;
    }

    /// <summary>
    /// First drop of a cycle, 175 units down from the current position. runSlotTwoL drops another
    /// 175 from there, and runSlotThreeL then snaps the reel back.
    /// </summary>
    private void runSlotOneL()
    {
        Vector3 endPos = new Vector3(_slotIconLeft.localPosition.x, _slotIconLeft.localPosition.y - 175,
            _slotIconLeft.localPosition.z);

        TweenParms parms = new TweenParms();

        parms.Prop("localPosition", endPos);

        parms.OnComplete(runSlotTwoL);

        HOTween.To(_slotIconLeft, avgOneCilpTime[0], parms);
    }

    private void runSlotTwoL()
    {
        Vector3 endPos = new Vector3(_slotIconLeft.localPosition.x, _slotIconLeft.localPosition.y - 175,
            _slotIconLeft.localPosition.z);

        TweenParms parms = new TweenParms();

        parms.Prop("localPosition", endPos);

        parms.OnComplete(runSlotThreeL);
        HOTween.To(_slotIconLeft, avgOneCilpTime[0], parms);
    }

    /// <summary>
    /// Ends one cycle. The frame shown by icon 2 is copied to icon 0 before the reel jumps back to
    /// y -275, then icons 1 and 2 get the next two frames of the loop 0, 1, 2, 3. Example: icon 2
    /// on 3 gives 3, 0, 1. With one cycle left, icon 2 gets the stopping icon instead, so the final
    /// reset copies it into icon 0.
    /// </summary>
    private void runSlotThreeL()
    {
        cycleTmp[0]--;

        int frameStart = IconLeft[2].GetAnim("Icon").GetCurPosition();

        IconLeft[0].SetFrame("Icon", frameStart);


        Vector3 resetPos = new Vector3(_slotIconLeft.localPosition.x, -275f, _slotIconLeft.localPosition.z);

        _slotIconLeft.localPosition = resetPos;


        int _id = IconLeft[0].GetAnim("Icon").GetCurPosition();

        // These four blocks give icon 1 the frame after icon 0's and icon 2 the frame after that,
        // wrapping from 3 to 0.
        if (_id == 3)
        {
            IconLeft[1].SetFrame("Icon", 0);

            if (cycleTmp[0] == 1)
            {
                IconLeft[2].SetFrame("Icon", slotFinalIcon[0]);
            }
            else
            {
                IconLeft[2].SetFrame("Icon", 1);
            }
        }

        if (_id == 2)
        {
            IconLeft[1].SetFrame("Icon", 3);

            if (cycleTmp[0] == 1)
            {
                IconLeft[2].SetFrame("Icon", slotFinalIcon[0]);
            }
            else
            {
                IconLeft[2].SetFrame("Icon", 0);
            }
        }

        if (_id == 1)
        {
            IconLeft[1].SetFrame("Icon", 2);

            if (cycleTmp[0] == 1)
            {
                IconLeft[2].SetFrame("Icon", slotFinalIcon[0]);
            }
            else
            {
                IconLeft[2].SetFrame("Icon", 3);
            }
        }

        if (_id == 0)
        {
            IconLeft[1].SetFrame("Icon", 1);

            if (cycleTmp[0] == 1)
            {
                IconLeft[2].SetFrame("Icon", slotFinalIcon[0]);
            }
            else
            {
                IconLeft[2].SetFrame("Icon", 2);
            }
        }


        // The left and middle reels just stop at 0; only the right reel moves the game on.
        if (cycleTmp[0] != 0)
        {
            runSlotOneL();
        }
    }

    /// <summary>
    /// Same as setSlotIconL, for the middle reel at index 1.
    /// </summary>
    private void setSlotIconM(int _idIcon, float _timer, float _cycleTotal)
    {
        cycleTmp[1] = _cycleTotal;
        var avgTimer = (_timer/cycleTmp[1]);

        avgOneCilpTime[1] = avgTimer/3f;

        slotFinalIcon[1] = _idIcon;
    }

    /// <summary>
    /// Middle-reel drop; works like runSlotOneL.
    /// </summary>
    private void runSlotOneM()
    {
        Vector3 endPos = new Vector3(_slotIconMiddle.localPosition.x, _slotIconMiddle.localPosition.y - 175,
            _slotIconMiddle.localPosition.z);

        TweenParms parms = new TweenParms();

        parms.Prop("localPosition", endPos);

        parms.OnComplete(runSlotTwoM);

        HOTween.To(_slotIconMiddle, avgOneCilpTime[1], parms);
    }

    private void runSlotTwoM()
    {
        Vector3 endPos = new Vector3(_slotIconMiddle.localPosition.x, _slotIconMiddle.localPosition.y - 175,
            _slotIconMiddle.localPosition.z);

        TweenParms parms = new TweenParms();

        parms.Prop("localPosition", endPos);

        parms.OnComplete(runSlotThreeM);
        HOTween.To(_slotIconMiddle, avgOneCilpTime[1], parms);
    }

    /// <summary>
    /// Same cycle logic as runSlotThreeL, on the middle reel.
    /// </summary>
    private void runSlotThreeM()
    {
        cycleTmp[1]--;

        int frameStart = IconMiddle[2].GetAnim("Icon").GetCurPosition();

        IconMiddle[0].SetFrame("Icon", frameStart);


        Vector3 resetPos = new Vector3(_slotIconMiddle.localPosition.x, -275f, _slotIconMiddle.localPosition.z);

        _slotIconMiddle.localPosition = resetPos;

        int _id = IconMiddle[0].GetAnim("Icon").GetCurPosition();

        if (_id == 3)
        {
            IconMiddle[1].SetFrame("Icon", 0);

            if (cycleTmp[1] == 1)
            {
                IconMiddle[2].SetFrame("Icon", slotFinalIcon[1]);
            }
            else
            {
                IconMiddle[2].SetFrame("Icon", 1);
            }
        }

        if (_id == 2)
        {
            IconMiddle[1].SetFrame("Icon", 3);

            if (cycleTmp[1] == 1)
            {
                IconMiddle[2].SetFrame("Icon", slotFinalIcon[1]);
            }
            else
            {
                IconMiddle[2].SetFrame("Icon", 0);
            }
        }

        if (_id == 1)
        {
            IconMiddle[1].SetFrame("Icon", 2);

            if (cycleTmp[1] == 1)
            {
                IconMiddle[2].SetFrame("Icon", slotFinalIcon[1]);
            }
            else
            {
                IconMiddle[2].SetFrame("Icon", 3);
            }
        }

        if (_id == 0)
        {
            IconMiddle[1].SetFrame("Icon", 1);

            if (cycleTmp[1] == 1)
            {
                IconMiddle[2].SetFrame("Icon", slotFinalIcon[1]);
            }
            else
            {
                IconMiddle[2].SetFrame("Icon", 2);
            }
        }


        if (cycleTmp[1] != 0)
        {
            runSlotOneM();
        }
    }

    /// <summary>
    /// Same as setSlotIconL, for the right reel at index 2.
    /// </summary>
    private void setSlotIconR(int _idIcon, float _timer, float _cycleTotal)
    {
        cycleTmp[2] = _cycleTotal;
        var avgTimer = (_timer/cycleTmp[2]);

        avgOneCilpTime[2] = avgTimer/3f;

        slotFinalIcon[2] = _idIcon;
    }

    /// <summary>
    /// Right-reel drop; works like runSlotOneL.
    /// </summary>
    private void runSlotOneR()
    {
        Vector3 endPos = new Vector3(_slotIconRight.localPosition.x, _slotIconRight.localPosition.y - 175,
            _slotIconRight.localPosition.z);

        TweenParms parms = new TweenParms();

        parms.Prop("localPosition", endPos);

        parms.OnComplete(runSlotTwoR);

        HOTween.To(_slotIconRight, avgOneCilpTime[2], parms);
    }

    private void runSlotTwoR()
    {
        Vector3 endPos = new Vector3(_slotIconRight.localPosition.x, _slotIconRight.localPosition.y - 175,
            _slotIconRight.localPosition.z);

        TweenParms parms = new TweenParms();

        parms.Prop("localPosition", endPos);

        parms.OnComplete(runSlotThreeR);
        HOTween.To(_slotIconRight, avgOneCilpTime[2], parms);
    }

    /// <summary>
    /// Same cycle logic as runSlotThreeL, except that reaching 0 switches the game to showAni. The
    /// right reel starts 0.6 s after the left with the same timing, so it ends last.
    /// </summary>
    private void runSlotThreeR()
    {
        cycleTmp[2]--;

        int frameStart = IconRight[2].GetAnim("Icon").GetCurPosition();

        IconRight[0].SetFrame("Icon", frameStart);


        Vector3 resetPos = new Vector3(_slotIconRight.localPosition.x, -275f, _slotIconRight.localPosition.z);

        _slotIconRight.localPosition = resetPos;


        int _id = IconRight[0].GetAnim("Icon").GetCurPosition();

        if (_id == 3)
        {
            IconRight[1].SetFrame("Icon", 0);

            if (cycleTmp[2] == 1)
            {
                IconRight[2].SetFrame("Icon", slotFinalIcon[2]);
            }
            else
            {
                IconRight[2].SetFrame("Icon", 1);
            }
        }

        if (_id == 2)
        {
            IconRight[1].SetFrame("Icon", 3);

            if (cycleTmp[2] == 1)
            {
                IconRight[2].SetFrame("Icon", slotFinalIcon[2]);
            }
            else
            {
                IconRight[2].SetFrame("Icon", 0);
            }
        }

        if (_id == 1)
        {
            IconRight[1].SetFrame("Icon", 2);

            if (cycleTmp[2] == 1)
            {
                IconRight[2].SetFrame("Icon", slotFinalIcon[2]);
            }
            else
            {
                IconRight[2].SetFrame("Icon", 3);
            }
        }

        if (_id == 0)
        {
            IconRight[1].SetFrame("Icon", 1);

            if (cycleTmp[2] == 1)
            {
                IconRight[2].SetFrame("Icon", slotFinalIcon[2]);
            }
            else
            {
                IconRight[2].SetFrame("Icon", 2);
            }
        }


        // The state changes here and not after a fixed wait, so changing the right reel's timing
        // also changes when the fight starts.
        if (cycleTmp[2] == 0)
        {
            m_state = action.showAni;
            StartCoroutine(ChangeStep(m_state));
        }
        else
        {
            runSlotOneR();
        }
    }

    /// <summary>
    /// Scales all three reels to 1.2 over 0.2 s; runSlotTransfAniFinish then takes them to 0.8 over
    /// 0.1 s.
    /// </summary>
    private void runSlotTransfAni()
    {
        TweenParms parms = new TweenParms();

        parms.Prop("localScale", new Vector3(1.2f, 1.2f, 1f));
        parms.OnComplete(runSlotTransfAniFinish);

        HOTween.To(_slotIconMiddle.transform, 0.2f, parms);
        HOTween.To(_slotIconLeft.transform, 0.2f, parms);
        HOTween.To(_slotIconRight.transform, 0.2f, parms);
    }


    private void runSlotTransfAniFinish()
    {
        TweenParms parms = new TweenParms();

        parms.Prop("localScale", new Vector3(0.8f, 0.8f, 0.8f));


        HOTween.To(_slotIconMiddle.transform, 0.1f, parms);
        HOTween.To(_slotIconLeft.transform, 0.1f, parms);
        HOTween.To(_slotIconRight.transform, 0.1f, parms);
    }


    /// <summary>
    /// Pulls the lever: the ball goes to y -35 and the stick to y -27 in 0.3 s, then finishSlotUp
    /// sends them to 78 and 35 in 0.1 s.
    /// </summary>
    private void slotBarAni()
    {
        Vector3 pos1 = new Vector3(_slotBall.localPosition.x, -35f, _slotBall.localPosition.z);

        Vector3 pos2 = new Vector3(_slotStick.localPosition.x, -27f, _slotStick.localPosition.z);


        TweenParms parms = new TweenParms();
        TweenParms parms2 = new TweenParms();

        parms.Prop("localPosition", pos1);

        parms.OnComplete(finishSlotUp);

        parms2.Prop("localPosition", pos2);

        HOTween.To(_slotBall, 0.3f, parms);
        HOTween.To(_slotStick, 0.3f, parms2);
    }


    private void finishSlotUp()
    {
        Vector3 pos1 = new Vector3(_slotBall.localPosition.x, 78f, _slotBall.localPosition.z);
        Vector3 pos2 = new Vector3(_slotStick.localPosition.x, 35f, _slotStick.localPosition.z);
        TweenParms parms = new TweenParms();
        TweenParms parms2 = new TweenParms();


        parms.Prop("localPosition", pos1);

        parms2.Prop("localPosition", pos2);

        HOTween.To(_slotBall, 0.1f, parms);
        HOTween.To(_slotStick, 0.1f, parms2);
    }


    /// <summary>
    /// Sequence callback with the arguments (isPlayer, fraction). It adds the fraction to that
    /// side's total and starts the drain. Because the total keeps growing, each call raises the
    /// target, and the drain continues from the ratio the bar shows now.
    /// </summary>
    private void showBloodAni(TweenEvent data)
    {
        bool isPlayer = (bool) ((object[]) data.parms)[0];
        float _limit = (float) ((object[]) data.parms)[1];
        if (isPlayer)
        {
            heroBloodLimit += _limit;
            showHeroBlood = true;
        }
        else
        {
            enemyBloodLimit += _limit;
            showEnemyBlood = true;
        }
    }

    private void setBloodLimit(bool _isPlayer, float _limit)
    {
        if (_isPlayer)
        {
            heroBloodLimit += _limit;
        }
        else
        {
            enemyBloodLimit += _limit;
        }
    }


    private IEnumerator switchHpFlag(bool _isPlayer, float _delay)
    {
        yield return new WaitForSeconds(_delay);
        if (_isPlayer)
        {
            showHeroBlood = true;
        }
        else
        {
            showEnemyBlood = true;
        }
    }


    /// <summary>
    /// Used by gameover for the final reward. It adds the score to the reward object's collected
    /// score and to totalScore, then shows both; a value of 0 or less does nothing.
    /// </summary>
    private void showScoreAni(int _socre)
    {
        int score_tmp = _socre;

        if (score_tmp > 0)
        {
            _bonusRewardDragonAndHero.AddPlayerGotScore(score_tmp);

            totalScore += score_tmp;

            showScore2(score_tmp, totalScore, true);
        }
    }

    /// <summary>
    /// Sequence version of the method above; the score is the first callback argument.
    /// </summary>
    private void showScoreAni(TweenEvent data)
    {
        int score_tmp = (int) ((object[]) data.parms)[0];

        if (score_tmp > 0)
        {
            _bonusRewardDragonAndHero.AddPlayerGotScore(score_tmp);

            totalScore += score_tmp;

            showScore2(score_tmp, totalScore, true);
        }
    }


    /// <summary>
    /// Spawns a floating copy of _score under the jump anchor, yellow when flag is true and purple
    /// otherwise. It plays the copy with WestEffectPop and the money sound, then writes scTmp2 into
    /// the total display. Example: a turn worth 200 after a total of 300 shows 200 floating and 500
    /// on the total.
    /// </summary>
    private void showScore2(int scTmp, int scTmp2, bool flag)
    {
        int score1 = scTmp;
        int score2 = scTmp2;
        GameObject a1 = (GameObject) Instantiate(_score);
        a1.transform.parent = _scoreBoard.anchorJumpScore.transform;
        a1.transform.localPosition = Vector3.zero;
        a1.transform.localScale = Vector3.one;
        if (flag)
        {
            SetScoreColorByStr(a1, "yellow");
        }
        else
        {
            SetScoreColorByStr(a1, "purple");
        }

        ShowScore(a1, score1, "WestEffectPop");
        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);


        ShowScore(_totalScore, score2);
    }


    /// <summary>
    /// Bounces the hint arrow between its current position and (580, -75) with endless yoyo loops,
    /// so stopArrowAni must kill the tween. It runs at every start step.
    /// </summary>
    private void showArrowAni()
    {
        _spArrow.Color = new Color(1f, 1f, 1f, 1f);

        TweenParms parms = new TweenParms();

        parms.Prop("localPosition", new Vector3(580, -75, 0));

        parms.Loops(-1, LoopType.YoyoInverse);
        HOTween.To(_transArrow, 0.3f, parms);
    }

    /// <summary>
    /// Kills the bounce loop, hides the arrow and puts it back at (580, -50).
    /// </summary>
    private void stopArrowAni()
    {
        HOTween.Kill(_transArrow);

        _spArrow.Color = new Color(1f, 1f, 1f, 0f);

        _transArrow.localPosition = new Vector3(580, -50, 0);
    }

    /// <summary>
    /// Static so that the nested effect classes can hand it to SetAnimCompleteDelegate; it destroys
    /// the clone when its animation ends.
    /// </summary>
    private static void destroyOnAnimEnd(SpriteBase sprite)
    {
        Destroy(sprite.gameObject);
    }

    /// <summary>
    /// The clip name is "bonus_" plus the enum number; for example, SPIN gives "bonus_1".
    /// </summary>
    private void playSound(soundType soundId)
    {
        int tmp_id = (int) soundId;
        cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + tmp_id, false);
    }

    /// <summary>
    /// Returns all round state to its values before Init: bars full, sums and scores at 0, gameTurn
    /// at -1, titles hidden and the state set to non. It clears and drops the damage list, so Init
    /// must have run before this and must run again before the next round.
    /// </summary>
    private void resetOther()
    {
        heroHpTmp = 1f;
        enemyHpTmp = 1f;
        heroBloodLimit = 0;
        enemyBloodLimit = 0;
        showHeroBlood = false;
        showEnemyBlood = false;

        _heroAvgLoseHp = 0; //英雄扣血的數量
        _rewardFinal = 0; //最後獲得獎勵
        sumHeroP = 0; //自己的總傷害
        sumEnemyP = 0; //怪物的總傷害
        gameTurn = -1; //遊戲第幾輪了
        totalScore = 0; //目前總共分數


        _enemyLoseHp.Clear(); //0怪物扣血的數量
        _enemyLoseHp = null;

        for (int i = 0; i < 3; i++)
        {
            slotFinalIcon[i] = 0;
            cycleTmp[i] = 0f;
            avgOneCilpTime[i] = 0f;
        }

        _heroHP.SetBarByRatio(1f);
        _enemyHP.SetBarByRatio(1f);

        // Restores full opacity on the heroes and the dragon after a defeat fade; the dragon also
        // returns to its starting position.
        _roleFactory[0].reset();
        _roleFactory[1].reset();
        _roleFactory[2].reset();
        _dragon.reset();

        // Preloads the pop-in: a flat title, and hidden words at 3x scale.
        _transfTitle.localScale = new Vector3(1f, 0, 1f);

        _spWords.Color = new Color(1, 1, 1, 0);
        _transfWords.localScale = new Vector3(3, 3f, 1f);

        _spArrow.Color = new Color(1f, 1f, 1f, 0f);

        _spTitleCom.Color = new Color(1f, 1f, 1f, 0f);
        m_state = action.non;
    }








    //Touch Action
    public override void TouchAction(cs_TouchBoxParam Param)
    {
        // Touches count only in start. m_state becomes slot at once, so further touches are
        // ignored until the sequence returns to start.
        if (m_state == action.start)
        {
            switch (Param._mouseMode)
            {
                case "Drag":
                    break;
                case "Down":
                    break;
                case "Up":

                    if (gameTurn == -1)
                    {
                        _spTitleCom.Color = new Color(1f, 1f, 1f, 0f);
                    }
                    // Advances to the next entry of _enemyLoseHp before the slot step reads it.
                    gameTurn++;

                    stopArrowAni();

                    slotBarAni();
                    m_state = action.slot;
                    StartCoroutine(ChangeStep(m_state));
                    break;
            }
        }
    }

    /// <summary>
    /// Creates the scene objects once, builds a fresh reward object, lets the base class
    /// initialise, and copies the turn data. initGameRule must run before the three copies below,
    /// which read its results.
    /// </summary>
    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        if (!_isCreate) Create();

        _bonusRewardDragonAndHero = new cs_BonusRewardDragonAndHero(gameLevel, gamePlay, rewardParams, maxContainerNum);


        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

        _bonusRewardDragonAndHero.initGameRule();

        _enemyLoseHp = _bonusRewardDragonAndHero.enemyLoseHp;
        _heroAvgLoseHp = _bonusRewardDragonAndHero.heroAvgLoseHp;
        _rewardFinal = _bonusRewardDragonAndHero.rewardFinal;
        int rewardUser = _bonusRewardDragonAndHero.getTurnSocre(_heroAvgLoseHp);
    }


    /// <summary>
    /// Starts HOTween, then finds every scene object by path under _middle and _foreground. It
    /// wires the heroes by name to the SWORD, ARROW and MAGIC slots, sets each reel's icons 0, 1
    /// and 2 to frames 0, 1 and 2, and clones _score as the total display. _isCreate is set last,
    /// so Init and Start skip this on later calls.
    /// </summary>
    public override void Create()
    {
        _isStart = false;
        HOTween.Init(true, true, true);

        //set score font mc state
        HideScore(_score, 10);


        _role = new Role();
        _role.Init(_middle.transform.Find("PlayerObject/Archer").gameObject);
        _roleFactory[ARROW] = _role;

        _role = new Role();
        _role.Init(_middle.transform.Find("PlayerObject/Wizard").gameObject);
        _roleFactory[MAGIC] = _role;

        _role = new Role();
        _role.Init(_middle.transform.Find("PlayerObject/Yusha").gameObject);
        _roleFactory[SWORD] = _role;


        _dragon = new Dragon();
        _dragon.Init(_middle.transform.Find("Dragon").gameObject);


        _effectSelf = new Effect();
        _effectSelf.Init(_foreground.transform.Find("Effect").gameObject);


        _effectAtk = new EffectAtk();
        _effectAtk.Init(_foreground.transform.Find("Effect").gameObject);

        _boomEffect = new BoomEffect();
        _boomEffect.Init(_foreground.transform.Find("Effect").gameObject);

        _slotEffect = new SlotEffect();
        _slotEffect.Init(_foreground.transform.Find("Effect").gameObject);


        _heroHP = new BloodSystem();
        _heroHP.Init(_foreground.transform.Find("HeroBlood/BloodMiddle").gameObject);
        _heroHP.SetBarByRatio(1f);


        _enemyHP = new BloodSystem();
        _enemyHP.Init(_foreground.transform.Find("EnemyBlood/BloodMiddle").gameObject);
        _enemyHP.SetBarByRatio(1f);


        _slotIconLeft = _middle.transform.Find("SlotIconLeft").GetComponent<Transform>();
        _slotIconMiddle = _middle.transform.Find("SlotIconMiddle").GetComponent<Transform>();
        _slotIconRight = _middle.transform.Find("SlotIconRight").GetComponent<Transform>();

        // Each reel's children are named "0" to "2", and all three icon arrays have length 3.
        for (int i = 0; i < IconLeft.Length; i++)
        {
            IconLeft[i] = _middle.transform.Find("SlotIconLeft/" + i).GetComponent<PackedSprite>();

            IconLeft[i].SetFrame("Icon", i);

            IconMiddle[i] = _middle.transform.Find("SlotIconMiddle/" + i).GetComponent<PackedSprite>();

            IconMiddle[i].SetFrame("Icon", i);

            IconRight[i] = _middle.transform.Find("SlotIconRight/" + i).GetComponent<PackedSprite>();
            IconRight[i].SetFrame("Icon", i);
        }


        for (int i = 0; i < _transfKillEffect.Length; i++)
        {
            _transfKillEffect[i] = _middle.transform.Find("PlayerObject/KillEffect" + i).GetComponent<Transform>();
            _psKillEffect[i] = _middle.transform.Find("PlayerObject/KillEffect" + i).GetComponent<PackedSprite>();
        }

        _slotBall = _foreground.transform.Find("SlotBox/SlotBall1").GetComponent<Transform>();
        _slotStick = _foreground.transform.Find("SlotBox/SlotBall2").GetComponent<Transform>();
        _playerTarget = _middle.transform.Find("PlayerObject").GetComponent<Transform>();

        _transfTitle = _foreground.transform.Find("Title").GetComponent<Transform>();
        _spTitle = _foreground.transform.Find("Title").GetComponent<PackedSprite>();


        _transfWords = _foreground.transform.Find("Words").GetComponent<Transform>();
        _spWords = _foreground.transform.Find("Words").GetComponent<PackedSprite>();


        _transArrow = _foreground.transform.Find("Arrow").GetComponent<Transform>();
        _spArrow = _foreground.transform.Find("Arrow").GetComponent<PackedSprite>();


        _spTitleCom = _foreground.transform.Find("TitleCommon").GetComponent<PackedSprite>();

        //find score board
        _scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);
        _totalScore = (GameObject) Instantiate(_score);
        _totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
        _totalScore.transform.localPosition = Vector3.zero;
        _totalScore.transform.localScale = Vector3.one;
        ShowScore(_totalScore, 0);
        _isCreate = true;
    }

    /// <summary>
    /// Enters start, which shows the arrow, the idle poses and, on the first turn, the common
    /// title; the round then waits for TouchAction.
    /// </summary>
    public override void Play()
    {
        _isStart = true;
        m_state = action.start;
        StartCoroutine(ChangeStep(m_state));
    }

    /// <summary>
    /// Shows the result panel with the collected score and the line bet, sends the collect request
    /// with the reward object's total, and starts the CheckSkipEnd coroutine by name.
    /// </summary>
    public override void End()
    {
        _bonusGame_info.SetEndInfo(_bonusRewardDragonAndHero.GetPlayerGotScore(), _bonusRewardDragonAndHero.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardDragonAndHero.GetPlayerNowTotalReward());
        _isStart = false;
        StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Resets the scene and sends the leave request while the reward object still exists, then
    /// resets and drops that object and shows the slot machine again. Init is needed before another
    /// round.
    /// </summary>
    public override void Close()
    {
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardDragonAndHero.GetPlayerNowTotalReward());
        _bonusRewardDragonAndHero.reset();
        _bonusRewardDragonAndHero = null;
        cs_slot_main.getInstance.ShowSlot();
    }

    /// <summary>
    /// Runs resetOther, sets the total display to zero and puts the start info on the panel.
    /// </summary>
    public override void Reset()
    {
        resetOther();
        ShowScore(_totalScore, 0);
        _bonusGame_info.SetStartInfo();
    }

    /// <summary>
    /// Passes the request on to the reward object.
    /// </summary>
    public override void SetAutoEndScore()
    {
        _bonusRewardDragonAndHero.SetPlayerAutoScore();
    }


    //受影響的角色
    class Role
    {
        /// <summary>
        /// Wraps one hero: its object, its transform, the local position captured in Init (the rest
        /// point for shakes) and its PackedSprite.
        /// </summary>
        private GameObject _Gobj = null;

        private Transform _transformGo;

        private Vector3 _goPos;

        private PackedSprite _goSp;


        /// <summary>
        /// Effect and EffectAtk parent their clones to this object's parent.
        /// </summary>
        public GameObject getGobj()
        {
            return _Gobj;
        }

        public void Init(GameObject _go)
        {
            _Gobj = _go;

            _transformGo = _Gobj.transform;

            _goPos = _Gobj.transform.localPosition;

            _goSp = _Gobj.transform.GetComponent<PackedSprite>();
        }


        public void runSence()
        {
            TweenParms parms = new TweenParms();

            parms.Prop("Color", new Color(0.5f, 0.5f, 0.5f, 1f));
            parms.Ease(EaseType.Linear);
            HOTween.To(_goSp, 0.7f, parms);
        }

        public void setRartion(float _rartion)
        {
            _transformGo.localRotation = Quaternion.Euler(0, _rartion, 0);
        }

        public void setPosition(Vector3 _pos)
        {
            _goSp.Color = new Color(0.5f, 0.5f, 0.5f, 0f);
            _transformGo.localPosition = _pos;

            _goPos = _pos;
        }

        /// <summary>
        /// Returns the rest position captured in Init; effects for this hero spawn there.
        /// </summary>
        public Vector3 getPosition()
        {
            return _goPos;
        }

        public void playIdle()
        {
            _goSp.PlayAnim("Idol");
        }

        public void playAttack()
        {
            _goSp.PlayAnim("Attack");
        }

        /// <summary>
        /// After _delay, runs a four-step shake of 0.05 s per step: 15 left and 10 down with a grey
        /// tint, back to rest in white, 15 left and 10 up with grey, then back again. Colour tweens
        /// run beside the position tweens, and the chain advances when each position tween
        /// completes.
        /// </summary>
        public void playByDamage(float _delay)
        {
            HOTween.Kill(_Gobj);
            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();

            parms.Prop("Color", new Color(0.7f, 0.7f, 0.7f, 1f));
            parms2.Prop("localPosition", new Vector3(_goPos.x - 15f, _goPos.y - 10f, _goPos.z));
            parms.Delay(_delay);
            parms2.Delay(_delay);
            parms2.OnComplete(playByDamageOrange);

            HOTween.To(_transformGo, 0.05f, parms2);

            HOTween.To(_goSp, 0.05f, parms);
        }

        private void playByDamageOrange()
        {
            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();

            parms.Prop("Color", new Color(1f, 1f, 1f, 1f));
            parms2.Prop("localPosition", _goPos);
            parms2.OnComplete(playByDamage2);
            HOTween.To(_transformGo, 0.05f, parms2);

            HOTween.To(_goSp, 0.05f, parms);
        }

        private void playByDamage2()
        {
            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();

            parms.Prop("Color", new Color(0.7f, 0.7f, 0.7f, 1));
            parms2.Prop("localPosition", new Vector3(_goPos.x - 15f, _goPos.y + 10f, _goPos.z));
            parms2.OnComplete(playByDamageOrange2);
            HOTween.To(_transformGo, 0.05f, parms2);

            HOTween.To(_goSp, 0.05f, parms);
        }

        private void playByDamageOrange2()
        {
            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();

            parms.Prop("Color", new Color(1f, 1f, 1f, 1));
            parms2.Prop("localPosition", _goPos);
            HOTween.To(_transformGo, 0.05f, parms2);

            HOTween.To(_goSp, 0.05f, parms);
        }

        public void move(bool _isPlayer)
        {
            HOTween.Pause(_transformGo);
            TweenParms parms = new TweenParms();
            Vector3 posFinal = Vector3.one;

            if (_isPlayer)
            {
                posFinal = new Vector3(_goPos.x - 100, _goPos.y, _goPos.z);
            }
            else
            {
                posFinal = new Vector3(_goPos.x + 100, _goPos.y, _goPos.z);
            }

            parms.Prop("localPosition", posFinal);
            parms.Ease(EaseType.EaseOutQuart);
            parms.OnComplete(move2);
            HOTween.To(_transformGo, 0.3f, parms);
        }

        private void move2()
        {
            TweenParms parms = new TweenParms();

            parms.Prop("localPosition", _goPos);

            parms.Delay(1f);
            parms.OnComplete(finishMove);
            HOTween.To(_transformGo, 0.5f, parms);
        }

        private void finishMove()
        {
            HOTween.Play();
        }

        private GameObject Create(GameObject _go)
        {
            GameObject tmpBat = null;

            Vector3 pos = _go.transform.position;
            tmpBat = (GameObject) Instantiate(_go, pos, Quaternion.identity);
            tmpBat.name = "Role_" + _go.name;
            tmpBat.transform.parent = _go.transform.parent;
            tmpBat.transform.localScale = Vector3.one;
            tmpBat.transform.localRotation = Quaternion.Euler(0, 0, 0);

            return tmpBat;
        }

        /// <summary>
        /// Fades the sprite to alpha 0 over 1 s; reset sets alpha back to 1.
        /// </summary>
        public void destory()
        {
            TweenParms parms = new TweenParms();

            parms.Prop("Color", new Color(1f, 1f, 1f, 0f));

            HOTween.To(_goSp, 1.0f, parms);
        }

        public void reset()
        {
            _goSp.Color = new Color(1f, 1f, 1f, 1f);
        }
    }

    //受影響的角色
    class Dragon
    {
        /// <summary>
        /// Wraps the dragon. Its body parts are child sprites, collected in Init so they fade and
        /// reset together.
        /// </summary>
        private GameObject _Gobj = null;

        private Transform _transformGo;

        private Vector3 _goPos;

        private List<PackedSprite> _goSp = new List<PackedSprite>();

        /// <summary>
        /// Looks up the chin on every call; effects spawn under the chin's parent.
        /// </summary>
        public GameObject getHeadGo()
        {
            return _Gobj.transform.Find("Abdoman/Head/Chin").gameObject;
        }

        /// <summary>
        /// Local position of the head relative to Abdoman, used as the base for the charge and
        /// fireball offsets.
        /// </summary>
        public Vector3 getHeadPos()
        {
            return _Gobj.transform.Find("Abdoman/Head").localPosition;
        }


        public void Init(GameObject _go)
        {
            _Gobj = _go;

            _transformGo = _Gobj.transform;

            _goPos = _Gobj.transform.localPosition;

            // Collects the direct children first, then the deeper parts listed below; every one of
            // them must carry a PackedSprite.
            for (int i = 0; i < _Gobj.transform.childCount; i++)
            {
                _goSp.Add(_Gobj.transform.GetChild(i).GetComponent<PackedSprite>());
            }

            _goSp.Add(_Gobj.transform.Find("Abdoman/Head").GetComponent<PackedSprite>());
            _goSp.Add(_Gobj.transform.Find("Abdoman/Head/Chin").GetComponent<PackedSprite>());
            _goSp.Add(_Gobj.transform.Find("Abdoman/LeftArm1").GetComponent<PackedSprite>());
            _goSp.Add(_Gobj.transform.Find("Abdoman/LeftArm1/Foot").GetComponent<PackedSprite>());
            _goSp.Add(_Gobj.transform.Find("Abdoman/Neck1").GetComponent<PackedSprite>());
            _goSp.Add(_Gobj.transform.Find("Abdoman/Neck2").GetComponent<PackedSprite>());
            _goSp.Add(_Gobj.transform.Find("Abdoman/RightArm1").GetComponent<PackedSprite>());
            _goSp.Add(_Gobj.transform.Find("Abdoman/RightArm1/RightArm2").GetComponent<PackedSprite>());
            _goSp.Add(_Gobj.transform.Find("Abdoman/RightArm1/RightArm2/Foot").GetComponent<PackedSprite>());
        }

        /// <summary>
        /// Cross-fades the legacy Animation clip on Abdoman; playAttack does the same with the
        /// attack clip.
        /// </summary>
        public void playIdol()
        {
            _transformGo.Find("Abdoman").gameObject.GetComponent<Animation>().CrossFade("DragonIdolAnimation");
        }

        public void playAttack()
        {
            _transformGo.Find("Abdoman").gameObject.GetComponent<Animation>().CrossFade("DragonAtkAnimation");
        }

        /// <summary>
        /// Moves 20 right and back with four yoyo loops of _delay each, and an even loop count ends
        /// at the start point. Example: 0.07 gives about 0.28 s.
        /// </summary>
        public void playByDamage(float _delay)
        {
            TweenParms parms = new TweenParms();

            Vector3 pos = new Vector3(_transformGo.localPosition.x + 20f, _transformGo.transform.localPosition.y,
                _transformGo.localPosition.z);
            parms.Prop("localPosition", pos);
            parms.Loops(4, LoopType.YoyoInverse);
            HOTween.To(_transformGo, _delay, parms);
        }

        /// <summary>
        /// One TweenParms is reused for every part, fading all of them to alpha 0 over 1 s.
        /// </summary>
        public void destory()
        {
            TweenParms parms = new TweenParms();

            parms.Prop("Color", new Color(1f, 1f, 1f, 0f));

            for (int i = 0; i < _goSp.Count; i++)
            {
                HOTween.To(_goSp[i], 1.0f, parms);
            }
        }

        /// <summary>
        /// Restores the position captured in Init and full opacity on every part.
        /// </summary>
        public void reset()
        {
            _transformGo.localPosition = _goPos;

            for (int i = 0; i < _goSp.Count; i++)
            {
                _goSp[i].Color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }


    /// <summary>
    /// Charge effects drawn at the attacker. Four templates are indexed like the SWORD to DRAGON
    /// constants, and each is cloned at a spawn position that callers set with setPosition.
    /// </summary>
    class Effect
    {
        private GameObject[] _Gobj = new GameObject[4];

        private Transform[] _transformGo = new Transform[4];

        private Vector3[] _goPos = new Vector3[4];

        public void Init(GameObject _go)
        {
            _Gobj[0] = _go.transform.Find("YushaEffect").gameObject;
            _Gobj[1] = _go.transform.Find("ArcherEffectLight").gameObject;
            _Gobj[2] = _go.transform.Find("WizadEffectLight").gameObject;
            _Gobj[3] = _go.transform.Find("DragonParticle").gameObject;


            for (int i = 0; i < _Gobj.Length; i++)
            {
                _transformGo[i] = _Gobj[i].transform;
                _goPos[i] = _transformGo[i].localPosition;
            }
        }

        /// <summary>
        /// Must be called before a show call; the stored value becomes the clone's local position.
        /// </summary>
        public void setPosition(int _heroId, Vector3 _pos)
        {
            _goPos[_heroId] = _pos;
        }


        /// <summary>
        /// Spins a 0.7x clone through -120, -240 and -360 degrees with three tweens started at 0,
        /// 0.15 and 0.35 s. The clone is destroyed when the last tween ends, about 0.5 s in.
        /// </summary>
        public void showSwordEffect(GameObject _parent)
        {
            GameObject _go = Create(_Gobj[0], 0, _parent);

            _go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();
            TweenParms parms3 = new TweenParms();

            parms.Prop("localRotation", Quaternion.Euler(0f, 0f, -120f));
            parms2.Prop("localRotation", Quaternion.Euler(0f, 0f, -240));
            parms2.Delay(0.15f);
            parms3.Prop("localRotation", Quaternion.Euler(0f, 0f, -360));
            parms3.Delay(0.35f);
            parms3.OnComplete(effectFinish, _go);


            HOTween.To(_go.transform, 0.2f, parms);
            HOTween.To(_go.transform, 0.2f, parms2);
            HOTween.To(_go.transform, 0.15f, parms3);
        }

        private void swordEffectOne(TweenEvent data)
        {
            GameObject _go = (GameObject) ((object[]) data.parms)[0];

            TweenParms parms = new TweenParms();


            parms.Prop("localRotation", Quaternion.Euler(0f, 0f, -240)); //reset roate
            parms.OnComplete(swordEffectTwo, _go);

            HOTween.To(_go.transform, 0.2f, parms);
        }


        private void swordEffectTwo(TweenEvent data)
        {
            GameObject _go = (GameObject) ((object[]) data.parms)[0];

            TweenParms parms = new TweenParms();

            parms.Prop("localRotation", Quaternion.Euler(0f, 0f, -360)); //reset roate
            parms.OnComplete(effectFinish, _go);

            HOTween.To(_go.transform, 0.2f, parms);
        }

        /// <summary>
        /// Shrinks the clone to 0.3 scale and fades it over 0.6 s, then destroys it.
        /// </summary>
        public void showArrowEffect(GameObject _parent)
        {
            GameObject _go = Create(_Gobj[1], 1, _parent);

            PackedSprite _sp = _go.transform.GetComponent<PackedSprite>();

            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();

            parms.Prop("localScale", new Vector3(0.3f, 0.3f, 0.3f));
            parms.OnComplete(effectFinish, _go);

            parms2.Prop("Color", new Color(1f, 1f, 1f, 0));


            HOTween.To(_go.transform, 0.6f, parms);
            HOTween.To(_sp, 0.6f, parms2);
        }

        /// <summary>
        /// Plays the clone's own animation.
        /// </summary>
        public void showMagicEffect(GameObject _parent)
        {

            GameObject _go = Create(_Gobj[2], 2, _parent);
            PackedSprite _sp = _go.transform.GetComponent<PackedSprite>();

            _sp.PlayAnim("play");
        }


        /// <summary>
        /// Starts the clone transparent and fades it to 0.7 alpha over 1.5 s, then destroys it; the
        /// DragonParticle2 child plays its animation meanwhile.
        /// </summary>
        public void showDragonEffect(GameObject _parent)
        {
            GameObject _go = Create(_Gobj[3], 3, _parent);

            PackedSprite _sp = _go.transform.GetComponent<PackedSprite>();

            PackedSprite _sp2 = _go.transform.Find("DragonParticle2").GetComponent<PackedSprite>();

            _sp.Color = new Color(1, 1, 1, 0);


            TweenParms parms = new TweenParms();


            parms.Prop("Color", new Color(1f, 1f, 1f, 0.7f));
            parms.OnComplete(effectFinish, _go);

            HOTween.To(_sp, 1.5f, parms);


            _sp2.PlayAnim("play");
        }


        /// <summary>
        /// Completion callback whose first argument is the clone to destroy.
        /// </summary>
        private void effectFinish(TweenEvent data)
        {
            GameObject _go = (GameObject) ((object[]) data.parms)[0];

            effectDestroy(_go);
        }


        /// <summary>
        /// Clones the template and places it under _goParent's parent, beside the role or the head.
        /// Its local position is then set to the stored spawn point, with scale 1 and no rotation;
        /// setting localPosition after the parent change makes that point local to the new parent.
        /// </summary>
        private GameObject Create(GameObject _go, int _index, GameObject _goParent)
        {
            GameObject tmpBat = null;

            Vector3 pos = _goPos[_index];
            tmpBat = (GameObject) Instantiate(_go, pos, Quaternion.identity);
            tmpBat.name = "EffectBySelf_" + _go.name;
            tmpBat.transform.parent = _goParent.transform.parent;
            tmpBat.transform.localPosition = _goPos[_index];
            tmpBat.transform.localScale = Vector3.one;
            tmpBat.transform.localRotation = Quaternion.Euler(0, 0, 0);

            return tmpBat;
        }

        private void effectDestroy(GameObject _go)
        {
            Destroy(_go);
        }

        public void reset()
        {
        }
    }

    /// <summary>
    /// Projectile effects. It uses the same index layout as Effect but with the flying templates,
    /// plus the hit, firebird, fireball and fireball-glow templates.
    /// </summary>
    class EffectAtk
    {
        private GameObject[] _Gobj = new GameObject[4];

        private Transform[] _transformGo = new Transform[4];

        private Vector3[] _goPos = new Vector3[4];

        private PackedSprite _spHit = null;

        private GameObject _goBird = null;

        private GameObject _goFireBall = null;

        private GameObject _goFireBallLight = null;

        public void Init(GameObject _go)
        {
            _Gobj[0] = _go.transform.Find("YushaEffect").gameObject;
            _Gobj[1] = _go.transform.Find("ArcherEffect").gameObject;
            _Gobj[2] = _go.transform.Find("WizadEffect").gameObject;
            _Gobj[3] = _go.transform.Find("DragonParticle").gameObject;

            // Hides the archer template at scale zero; Create gives every clone scale 1.
            _Gobj[1].transform.localScale = Vector3.zero;

            _spHit = _go.transform.Find("HitEffect").GetComponent<PackedSprite>();

            _goBird = _go.transform.Find("TogtherEffect").gameObject;

            _goFireBall = _go.transform.Find("FireBall").gameObject;

            _goFireBallLight = _go.transform.Find("DragonEffectLight").gameObject;

            for (int i = 0; i < _Gobj.Length; i++)
            {
                _transformGo[i] = _Gobj[i].transform;
                _goPos[i] = _transformGo[i].localPosition;
            }
        }

        public void setPosition(int _heroId, Vector3 _pos)
        {
            _goPos[_heroId] = _pos;
        }


        /// <summary>
        /// Sends a slash 1000 units right in 0.7 s while it grows from 0.7 to 1; the clone is
        /// destroyed when the scale tween ends.
        /// </summary>
        public void showSwordEffect(GameObject _parent)
        {
            GameObject _go = Create(_Gobj[0], 0, _parent);
            _go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            Vector3 posFinal = new Vector3(_go.transform.localPosition.x + 1000f,
                _go.transform.localPosition.y,
                _go.transform.localPosition.z);


            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();
            TweenParms parms3 = new TweenParms();

            parms.Prop("localPosition", posFinal);
            parms.Ease(EaseType.Linear);
            parms2.Prop("localScale", Vector3.one);
            parms2.OnComplete(effectFinish, _go);
            HOTween.To(_go.transform, 0.7f, parms);
            HOTween.To(_go.transform, 0.7f, parms2);
        }

        /// <summary>
        /// Three arrows from the same point fly 1000 right in 0.7 s: one straight, one 300 up and
        /// one 300 down. Each arrow destroys itself on arrival.
        /// </summary>
        public void showArrowEffect(GameObject _parent)
        {
            GameObject _go = Create(_Gobj[1], 1, _parent);

            GameObject _go2 = Create(_Gobj[1], 1, _parent);
            GameObject _go3 = Create(_Gobj[1], 1, _parent);

            Vector3 posFinal = new Vector3(_go.transform.localPosition.x + 1000f,
                _go.transform.localPosition.y,
                _go.transform.localPosition.z);


            Vector3 posFinal2 = new Vector3(_go2.transform.localPosition.x + 1000f,
                _go2.transform.localPosition.y + 300f,
                _go2.transform.localPosition.z);


            Vector3 posFinal3 = new Vector3(_go3.transform.localPosition.x + 1000f,
                _go3.transform.localPosition.y - 300f,
                _go3.transform.localPosition.z);

            PackedSprite _sp = _go.GetComponent<PackedSprite>();
            PackedSprite _sp2 = _go2.GetComponent<PackedSprite>();
            PackedSprite _sp3 = _go3.GetComponent<PackedSprite>();
            _sp.PlayAnim("play");
            _sp2.PlayAnim("play");
            _sp3.PlayAnim("play");

            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();
            TweenParms parms3 = new TweenParms();
            TweenParms parms4 = new TweenParms();

            parms.Prop("localScale", new Vector3(1f, 1f, 1f));
            parms2.Prop("localPosition", posFinal);
            parms2.OnComplete(effectFinish, _go);

            parms3.Prop("localPosition", posFinal2);
            parms3.OnComplete(effectFinish, _go2);

            parms4.Prop("localPosition", posFinal3);
            parms4.OnComplete(effectFinish, _go3);
            HOTween.To(_go.transform, 0.2f, parms);
            HOTween.To(_go.transform, 0.7f, parms2);
            HOTween.To(_go2.transform, 0.7f, parms3);
            HOTween.To(_go3.transform, 0.7f, parms4);
        }

        /// <summary>
        /// Three bolts fly to the fixed points (125, 100), (350, 150) and (450, 200) in 0.3 s,
        /// starting 0, 0.1 and 0.2 s apart. Each bolt carries a spare bolt clone and a hit clone
        /// (the fourth to ninth objects), which effectFinish2 brings into play on arrival.
        /// </summary>
        public void showMagicEffect(GameObject _parent)
        {
            GameObject _go = Create(_Gobj[2], 2, _parent);
            GameObject _go2 = Create(_Gobj[2], 2, _parent);
            GameObject _go3 = Create(_Gobj[2], 2, _parent);

            GameObject _go4 = Create(_Gobj[2], 2, _parent);
            GameObject _go5 = Create(_Gobj[2], 2, _parent);
            GameObject _go6 = Create(_Gobj[2], 2, _parent);

            GameObject _go7 = Create(_spHit.gameObject, 2, _parent);
            GameObject _go8 = Create(_spHit.gameObject, 2, _parent);

            GameObject _go9 = Create(_spHit.gameObject, 2, _parent);

            Vector3 posFinal = new Vector3(125f, 100f, _go.transform.localPosition.z);

            Vector3 posFinal2 = new Vector3(350f, 150f, _go2.transform.localPosition.z);

            Vector3 posFinal3 = new Vector3(450f, 200f, _go3.transform.localPosition.z);

            _go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            _go3.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

            PackedSprite _sp = _go.GetComponent<PackedSprite>();
            PackedSprite _sp2 = _go2.GetComponent<PackedSprite>();
            PackedSprite _sp3 = _go3.GetComponent<PackedSprite>();

            PackedSprite _sp7 = _go7.GetComponent<PackedSprite>();
            PackedSprite _sp8 = _go8.GetComponent<PackedSprite>();
            PackedSprite _sp9 = _go9.GetComponent<PackedSprite>();


            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();
            TweenParms parms3 = new TweenParms();


            parms.Prop("localPosition", posFinal);
            parms.Ease(EaseType.Linear);
            parms.OnComplete(effectFinish2, _sp, _sp7, _go4);

            parms2.Prop("localPosition", posFinal2);
            parms2.Ease(EaseType.Linear);
            parms2.Delay(0.1f);

            parms2.OnComplete(effectFinish2, _sp2, _sp8, _go5);
            parms3.Prop("localPosition", posFinal3);
            parms3.Ease(EaseType.Linear);
            parms3.Delay(0.2f);

            parms3.OnComplete(effectFinish2, _sp3, _sp9, _go6);

            HOTween.To(_go.transform, 0.3f, parms);
            HOTween.To(_go2.transform, 0.3f, parms2);
            HOTween.To(_go3.transform, 0.3f, parms3);
        }

        /// <summary>
        /// Uses spawn index 2, which showAtkEffect sets to x -800, and flies 1800 right in 1.3 s;
        /// the scale pulses to 1.2 ten times at 0.15 s per pulse.
        /// </summary>
        public void showFireBirdEffect(GameObject _parent)
        {
            GameObject _go = Create(_goBird, 2, _parent);

            Vector3 posFinal = new Vector3(_go.transform.localPosition.x + 1800f,
                _go.transform.localPosition.y,
                _go.transform.localPosition.z);


            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();

            parms.Prop("localPosition", posFinal);
            parms.Ease(EaseType.Linear);
            parms.OnComplete(effectFinish, _go);


            parms2.Prop("localScale", new Vector3(1.2f, 1.2f, 1f));
            parms2.Loops(10, LoopType.Restart);

            HOTween.To(_go.transform, 1.3f, parms);
            HOTween.To(_go.transform, 0.15f, parms2);
        }

        /// <summary>
        /// Fireballs left in the current burst; set back to 10 when a burst ends.
        /// </summary>
        private int maxFireBall = 10;

        /// <summary>
        /// One fireball: rotated 10 degrees, it flies to x -1100 in 0.4 s, grows to 2x in 0.2 s and
        /// is destroyed on arrival. Its 0.05 s colour tween triggers cycleDragonFireBall, which
        /// spawns the next fireball.
        /// </summary>
        public void showDragonEffect(GameObject _parent)
        {
            GameObject _go = Create(_goFireBall, 3, _parent);

            PackedSprite _sp = _go.transform.GetComponent<PackedSprite>();

            _go.transform.localRotation = Quaternion.Euler(0f, 0f, 10f);

            _sp.PlayAnim("play");


            Vector3 posFinal = new Vector3(-1100,
                _go.transform.localPosition.y,
                _go.transform.localPosition.z);


            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();
            TweenParms parms3 = new TweenParms();

            parms.Prop("localPosition", posFinal);
            parms2.Prop("Color", new Color(1f, 1f, 1f, 1f));


            parms2.OnComplete(cycleDragonFireBall, _parent);


            parms.OnComplete(effectFinish, _go);

            parms3.Prop("localScale", new Vector3(2, 2, 1f));


            HOTween.To(_go.transform, 0.4f, parms);
            HOTween.To(_sp, 0.05f, parms2);
            HOTween.To(_go.transform, 0.2f, parms3);
        }


        /// <summary>
        /// Counts down the burst. Trace from 10: the first completion gives 9 and spawns the second
        /// ball; the ninth gives 1 and spawns the tenth; the tenth gives 0, resets to 10 and stops.
        /// Each burst therefore has ten fireballs about 0.05 s apart.
        /// </summary>
        private void cycleDragonFireBall(TweenEvent data)
        {
            maxFireBall--;

            if (maxFireBall <= 0)
            {
                maxFireBall = 10;
                return;
            }

            GameObject _go = (GameObject) ((object[]) data.parms)[0];

            showDragonEffect(_go);
        }

        /// <summary>
        /// Two glows at the fireball spawn point, rotated 3 degrees. The full-size glow squashes to
        /// 0.7 height from 0.3 s to 0.5 s, and the half-size glow squashes to 0.6 height over 0.6
        /// s; each is destroyed when its squash ends.
        /// </summary>
        public void showFireBallLight(GameObject _parent)
        {
            GameObject _go = Create(_goFireBallLight, 3, _parent);
            GameObject _go2 = Create(_goFireBallLight, 3, _parent);

            _go2.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

            _go.transform.localRotation = Quaternion.Euler(0f, 0f, 3f);
            _go2.transform.localRotation = Quaternion.Euler(0f, 0f, 3f);


            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();
            TweenParms parms3 = new TweenParms();

            parms.Prop("localScale", new Vector3(1, 1, 1f));

            parms2.Prop("localScale", new Vector3(1, 0.7f, 1f));
            parms2.Delay(0.3f);
            parms2.OnComplete(effectFinish, _go);


            parms3.Prop("localScale", new Vector3(1, 0.6f, 1f));
            parms3.OnComplete(effectFinish, _go2);

            HOTween.To(_go.transform, 0.3f, parms);

            HOTween.To(_go.transform, 0.2f, parms2);
            HOTween.To(_go2.transform, 0.6f, parms3);
        }


        private void effectFinish(TweenEvent data)
        {
            GameObject _go = (GameObject) ((object[]) data.parms)[0];

            effectDestroy(_go);
        }


        /// <summary>
        /// Runs when a magic bolt arrives, with the arguments (bolt sprite, hit sprite, spare
        /// clone). The bolt slides 50 right and 100 down while fading and is destroyed after 0.3 s.
        /// The spare clone and the hit clone move to the arrival point, play their animations and
        /// destroy themselves when those end.
        /// </summary>
        private void effectFinish2(TweenEvent data)
        {
            PackedSprite _sp = (PackedSprite) ((object[]) data.parms)[0];

            PackedSprite _sp7 = (PackedSprite) ((object[]) data.parms)[1];

            GameObject _go = (GameObject) ((object[]) data.parms)[2];


            PackedSprite _sp8 = _go.transform.GetComponent<PackedSprite>();

            Transform tranform = _sp.gameObject.transform;

            Transform tranform2 = _sp8.gameObject.transform;

            Transform tranform3 = _sp7.gameObject.transform;

            TweenParms parms = new TweenParms();

            TweenParms parms2 = new TweenParms();


            Vector3 posFinal = new Vector3(tranform.localPosition.x + 50f,
                tranform.localPosition.y - 100f, tranform.localPosition.z);

            Vector3 posFinal2 = new Vector3(tranform.localPosition.x,
                tranform.localPosition.y, tranform.localPosition.z);


            _sp.Color = new Color(1f, 1f, 1f, 0.5f);

            _sp8.Color = new Color(1f, 1f, 1f, 0.7f);

            tranform2.localPosition = posFinal2;

            parms.Prop("localPosition", posFinal);

            parms2.Prop("Color", new Color(1f, 1f, 1f, 0f));


            HOTween.To(tranform, 0.2f, parms);
            HOTween.To(_sp, 0.2f, parms2);

            HOTween.To(tranform2, 0.1f, parms);

            Destroy(tranform.gameObject, 0.3f);

            tranform3.localPosition = posFinal2;

            _sp8.SetAnimCompleteDelegate(destroyOnAnimEnd);
            _sp7.SetAnimCompleteDelegate(destroyOnAnimEnd);

            _sp8.PlayAnim("play");

            _sp7.PlayAnim("play");
        }

        /// <summary>
        /// Works like Effect.Create, with clone names prefixed EffectByAtk_.
        /// </summary>
        private GameObject Create(GameObject _go, int _index, GameObject _goParent)
        {
            GameObject tmpBat = null;

            Vector3 pos = _goPos[_index];
            tmpBat = (GameObject) Instantiate(_go, pos, Quaternion.identity);
            tmpBat.name = "EffectByAtk_" + _go.name;
            tmpBat.transform.parent = _goParent.transform.parent;
            tmpBat.transform.localPosition = _goPos[_index];
            tmpBat.transform.localScale = Vector3.one;
            tmpBat.transform.localRotation = Quaternion.Euler(0, 0, 0);

            return tmpBat;
        }

        private void effectDestroy(GameObject _go)
        {
            Destroy(_go);
        }

        public void reset()
        {
        }
    }


    /// <summary>
    /// Hit bursts cloned from HitEffect at fixed points and played in a staggered sequence; each
    /// clone destroys itself when its animation ends.
    /// </summary>
    private class BoomEffect
    {
        private GameObject _Gobj;

        private Transform _transformGo;

        private Vector3 _goPos;

        public void Init(GameObject _go)
        {
            _Gobj = _go.transform.Find("HitEffect").gameObject;

            _transformGo = _Gobj.transform;

            _goPos = _transformGo.localPosition;
        }

        public void setPosition(Vector3 _pos)
        {
            _goPos = _pos;
        }


        /// <summary>
        /// Three hits at (1175, 0), (1350, 65) and (1480, 20), played 0.1 s apart.
        /// </summary>
        public void showSwordEffect()
        {
            GameObject boom1 = Create(_Gobj);
            GameObject boom2 = Create(_Gobj);
            GameObject boom3 = Create(_Gobj);

            PackedSprite sp1 = boom1.GetComponent<PackedSprite>();
            PackedSprite sp2 = boom2.GetComponent<PackedSprite>();
            PackedSprite sp3 = boom3.GetComponent<PackedSprite>();

            sp1.SetAnimCompleteDelegate(destroyOnAnimEnd);
            sp2.SetAnimCompleteDelegate(destroyOnAnimEnd);
            sp3.SetAnimCompleteDelegate(destroyOnAnimEnd);

            Vector3 pos1 = new Vector3(1175, 0, -10);
            Vector3 pos2 = new Vector3(1350, 65, -10);
            Vector3 pos3 = new Vector3(1480, 20, -10);

            boom1.transform.localPosition = pos1;
            boom2.transform.localPosition = pos2;
            boom3.transform.localPosition = pos3;


            Sequence mainOpenSeq = new Sequence(new SequenceParms().AutoKill(true));


            mainOpenSeq.AppendCallback(playBoom, sp1);
            mainOpenSeq.AppendInterval(0.1f);
            mainOpenSeq.AppendCallback(playBoom, sp2);
            mainOpenSeq.AppendInterval(0.1f);
            mainOpenSeq.AppendCallback(playBoom, sp3);

            mainOpenSeq.Play();
        }


        private void playBoom(TweenEvent data)
        {
            PackedSprite _sp = (PackedSprite) ((object[]) data.parms)[0];

            _sp.PlayAnim("play");
        }

        public void showArrowEffect()
        {
        }

        public void showMagicEffect()
        {
        }

        /// <summary>
        /// Six hits, two at each of (850, -30), (760, 200) and (550, 100), the same points
        /// SlotEffect sends the SWORD, ARROW and MAGIC stars to. The first three play 0.05 s apart,
        /// the rest at 0.1 s gaps.
        /// </summary>
        public void showDragonEffect()
        {
            GameObject boom1 = Create(_Gobj);
            GameObject boom2 = Create(_Gobj);
            GameObject boom3 = Create(_Gobj);

            GameObject boom4 = Create(_Gobj);
            GameObject boom5 = Create(_Gobj);
            GameObject boom6 = Create(_Gobj);


            PackedSprite sp1 = boom1.GetComponent<PackedSprite>();
            PackedSprite sp2 = boom2.GetComponent<PackedSprite>();
            PackedSprite sp3 = boom3.GetComponent<PackedSprite>();

            PackedSprite sp4 = boom4.GetComponent<PackedSprite>();
            PackedSprite sp5 = boom5.GetComponent<PackedSprite>();
            PackedSprite sp6 = boom6.GetComponent<PackedSprite>();

            sp1.SetAnimCompleteDelegate(destroyOnAnimEnd);
            sp2.SetAnimCompleteDelegate(destroyOnAnimEnd);
            sp3.SetAnimCompleteDelegate(destroyOnAnimEnd);
            sp4.SetAnimCompleteDelegate(destroyOnAnimEnd);
            sp5.SetAnimCompleteDelegate(destroyOnAnimEnd);
            sp6.SetAnimCompleteDelegate(destroyOnAnimEnd);

            Vector3 pos1 = new Vector3(850, -30, -10);
            Vector3 pos2 = new Vector3(760, 200, -10);
            Vector3 pos3 = new Vector3(550, 100, -10);

            boom1.transform.localPosition = pos1;
            boom2.transform.localPosition = pos2;
            boom3.transform.localPosition = pos3;

            boom4.transform.localPosition = pos1;
            boom5.transform.localPosition = pos2;
            boom6.transform.localPosition = pos3;


            Sequence mainOpenSeq = new Sequence(new SequenceParms().AutoKill(true));

            mainOpenSeq.AppendCallback(playBoom, sp1);
            mainOpenSeq.AppendInterval(0.05f);
            mainOpenSeq.AppendCallback(playBoom, sp2);
            mainOpenSeq.AppendInterval(0.05f);
            mainOpenSeq.AppendCallback(playBoom, sp3);

            mainOpenSeq.AppendInterval(0.1f);
            mainOpenSeq.AppendCallback(playBoom, sp4);
            mainOpenSeq.AppendInterval(0.1f);
            mainOpenSeq.AppendCallback(playBoom, sp5);
            mainOpenSeq.AppendInterval(0.1f);
            mainOpenSeq.AppendCallback(playBoom, sp6);

            mainOpenSeq.Play();
        }


        private void effectFinish(TweenEvent data)
        {
            GameObject _go = (GameObject) ((object[]) data.parms)[0];

            effectDestroy(_go);
        }

        /// <summary>
        /// Clones beside the template at the template's own local position; callers then move the
        /// clone.
        /// </summary>
        private GameObject Create(GameObject _go)
        {
            GameObject tmpBat = null;

            Vector3 pos = _goPos;
            tmpBat = (GameObject) Instantiate(_go, pos, Quaternion.identity);
            tmpBat.name = "EffectBoom_" + _go.name;
            tmpBat.transform.parent = _go.transform.parent;
            tmpBat.transform.localPosition = _goPos;
            tmpBat.transform.localScale = Vector3.one;
            tmpBat.transform.localRotation = Quaternion.Euler(0, 0, 0);

            return tmpBat;
        }

        private void effectDestroy(GameObject _go)
        {
            Destroy(_go);
        }

        public void reset()
        {
        }
    }


    /// <summary>
    /// Reel feedback: a light over each reel, and a star that flies from each reel to the target of
    /// its icon.
    /// </summary>
    private class SlotEffect
    {
        private GameObject _GoLightbj;

        private GameObject _GoStarbj;

        private Transform _transformGo;

        private Vector3 _goPos;

        public void Init(GameObject _go)
        {
            _GoLightbj = _go.transform.Find("SlotLight").gameObject;

            _GoStarbj = _go.transform.Find("SlotStar").gameObject;

            _transformGo = _GoLightbj.transform;

            _goPos = _transformGo.localPosition;
        }

        public void setPosition(Vector3 _pos)
        {
            _goPos = _pos;
        }

        /**
		移動時灑出來的特效
		*/

        public void playMove(int[] _whatKinds)
        {
            // Stars start at the three reel positions (x 1085, 1262 and 1436, y -275) and fly in
            // 0.3 s to the point for their icon: 0 yellow to (850, -30), 1 green to (760, 200), 2
            // blue to (550, 100), 3 red to (1400, 50). An id outside 0 to 3 keeps the template
            // colour and flies to the origin.
            GameObject star1 = Create(_GoStarbj);
            GameObject star2 = Create(_GoStarbj);
            GameObject star3 = Create(_GoStarbj);

            PackedSprite sp1 = star1.GetComponent<PackedSprite>();
            PackedSprite sp2 = star2.GetComponent<PackedSprite>();
            PackedSprite sp3 = star3.GetComponent<PackedSprite>();


            Vector3 pos1 = Vector3.zero;
            Vector3 pos2 = Vector3.zero;
            Vector3 pos3 = Vector3.zero;

            if (_whatKinds[0] == 0)
            {
                sp1.Color = Color.yellow;
                pos1 = new Vector3(850, -30, -5);
            }
            else if (_whatKinds[0] == 1)
            {
                sp1.Color = Color.green;
                pos1 = new Vector3(760, 200, -5);
            }
            else if (_whatKinds[0] == 2)
            {
                sp1.Color = Color.blue;
                pos1 = new Vector3(550, 100, -5);
            }
            else if (_whatKinds[0] == 3)
            {
                sp1.Color = Color.red;
                pos1 = new Vector3(1400, 50, -5);
            }

            if (_whatKinds[1] == 0)
            {
                sp2.Color = Color.yellow;
                pos2 = new Vector3(850, -30, -5);
            }
            else if (_whatKinds[1] == 1)
            {
                sp2.Color = Color.green;
                pos2 = new Vector3(760, 200, -5);
            }
            else if (_whatKinds[1] == 2)
            {
                sp2.Color = Color.blue;
                pos2 = new Vector3(550, 100, -5);
            }
            else if (_whatKinds[1] == 3)
            {
                sp2.Color = Color.red;
                pos2 = new Vector3(1400, 50, -5);
            }


            if (_whatKinds[2] == 0)
            {
                sp3.Color = Color.yellow;
                pos3 = new Vector3(850, -30, -5);
            }
            else if (_whatKinds[2] == 1)
            {
                sp3.Color = Color.green;
                pos3 = new Vector3(760, 200, -5);
            }
            else if (_whatKinds[2] == 2)
            {
                sp3.Color = Color.blue;
                pos3 = new Vector3(550, 100, -5);
            }
            else if (_whatKinds[2] == 3)
            {
                sp3.Color = Color.red;
                pos3 = new Vector3(1400, 50, -5);
            }


            Vector3 ori1 = new Vector3(1085, -275, -5);

            Vector3 ori2 = new Vector3(1262, -275, -5);

            Vector3 ori3 = new Vector3(1436, -275, -5);


            star1.transform.localPosition = ori1;
            star2.transform.localPosition = ori2;
            star3.transform.localPosition = ori3;


            sp1.PlayAnim("play");
            sp2.PlayAnim("play");
            sp3.PlayAnim("play");


            TweenParms parms = new TweenParms();
            TweenParms parms2 = new TweenParms();
            TweenParms parms3 = new TweenParms();

            parms.Prop("localPosition", pos1);
            parms.OnComplete(effectFinish3, star1, pos1);


            parms2.Prop("localPosition", pos2);

            parms2.OnComplete(effectFinish3, star2, pos2);


            parms3.Prop("localPosition", pos3);
            parms3.OnComplete(effectFinish3, star3, pos3);


            HOTween.To(star1.transform, 0.3f, parms);
            HOTween.To(star2.transform, 0.3f, parms2);
            HOTween.To(star3.transform, 0.3f, parms3);
        }


        /**
		亮燈灑出來的特效
		*/

        public void playShowLight(int[] _whatKinds)
        {
            // Lights appear at the three reel positions, coloured by icon as in playMove, then
            // scale to 1 and fade over 0.3 s; all three are destroyed when the first light's scale
            // tween completes.
            GameObject star1 = Create(_GoLightbj);
            GameObject star2 = Create(_GoLightbj);
            GameObject star3 = Create(_GoLightbj);

            PackedSprite sp1 = star1.GetComponent<PackedSprite>();
            PackedSprite sp2 = star2.GetComponent<PackedSprite>();
            PackedSprite sp3 = star3.GetComponent<PackedSprite>();


            if (_whatKinds[0] == 0)
            {
                sp1.Color = Color.yellow;
            }
            else if (_whatKinds[0] == 1)
            {
                sp1.Color = Color.green;
            }
            else if (_whatKinds[0] == 2)
            {
                sp1.Color = Color.blue;
            }
            else if (_whatKinds[0] == 3)
            {
                sp1.Color = Color.red;
            }

            if (_whatKinds[1] == 0)
            {
                sp2.Color = Color.yellow;
            }
            else if (_whatKinds[1] == 1)
            {
                sp2.Color = Color.green;
            }
            else if (_whatKinds[1] == 2)
            {
                sp2.Color = Color.blue;
            }
            else if (_whatKinds[1] == 3)
            {
                sp2.Color = Color.red;
            }


            if (_whatKinds[2] == 0)
            {
                sp3.Color = Color.yellow;
            }
            else if (_whatKinds[2] == 1)
            {
                sp3.Color = Color.green;
            }
            else if (_whatKinds[2] == 2)
            {
                sp3.Color = Color.blue;
            }
            else if (_whatKinds[2] == 3)
            {
                sp3.Color = Color.red;
            }


            Vector3 ori1 = new Vector3(1085, -275, -5);

            Vector3 ori2 = new Vector3(1262, -275, -5);

            Vector3 ori3 = new Vector3(1436, -275, -5);


            star1.transform.localPosition = ori1;
            star2.transform.localPosition = ori2;
            star3.transform.localPosition = ori3;


            TweenParms parms = new TweenParms();
            TweenParms parm2 = new TweenParms();

            parms.Prop("localScale", Vector3.one);

            parms.OnComplete(effectFinish2, star1, star2, star3);

            Color colorTmp = new Color(sp1.Color.r, sp1.Color.g, sp1.Color.b, 0);

            parm2.Prop("Color", colorTmp);

            HOTween.To(star1.transform, 0.3f, parms);
            HOTween.To(star2.transform, 0.3f, parms);
            HOTween.To(star3.transform, 0.3f, parms);

            HOTween.To(sp1, 0.3f, parm2);
            HOTween.To(sp2, 0.3f, parm2);
            HOTween.To(sp3, 0.3f, parm2);
        }


        private void effectFinish(TweenEvent data)
        {
            GameObject _go = (GameObject) ((object[]) data.parms)[0];

            effectDestroy(_go);
        }

        private void effectFinish2(TweenEvent data)
        {
            GameObject _go = (GameObject) ((object[]) data.parms)[0];
            GameObject _go2 = (GameObject) ((object[]) data.parms)[1];
            GameObject _go3 = (GameObject) ((object[]) data.parms)[2];

            effectDestroy(_go);
            effectDestroy(_go2);
            effectDestroy(_go3);
        }


        /// <summary>
        /// On a star's arrival, destroys the star and spawns a light of the same colour at its
        /// target; the light scales to 1 and fades in 0.2 s before it is destroyed.
        /// </summary>
        private void effectFinish3(TweenEvent data)
        {
            GameObject _go = (GameObject) ((object[]) data.parms)[0];


            Vector3 endPos = (Vector3) ((object[]) data.parms)[1];


            GameObject star1 = Create(_GoLightbj);
            PackedSprite spTmp = star1.GetComponent<PackedSprite>();
            spTmp.Color = _go.GetComponent<PackedSprite>().Color;

            Color colorTmp = new Color(spTmp.Color.r, spTmp.Color.g, spTmp.Color.b, 0);

            star1.transform.localPosition = endPos;

            effectDestroy(_go);


            TweenParms parms = new TweenParms();
            TweenParms parm2 = new TweenParms();

            parms.Prop("localScale", Vector3.one);

            parms.OnComplete(effectFinish, star1);

            parm2.Prop("Color", colorTmp);

            HOTween.To(star1.transform, 0.2f, parms);
            HOTween.To(spTmp, 0.2f, parm2);
        }

        /// <summary>
        /// Unlike the other Create methods this keeps the template's scale, so the tweens to
        /// Vector3.one start from that scale.
        /// </summary>
        private GameObject Create(GameObject _go)
        {
            GameObject tmpBat = null;

            Vector3 pos = _goPos;
            tmpBat = (GameObject) Instantiate(_go, pos, Quaternion.identity);
            tmpBat.name = "EffectBoom_" + _go.name;
            tmpBat.transform.parent = _go.transform.parent;
            tmpBat.transform.localPosition = _goPos;
            tmpBat.transform.localRotation = Quaternion.Euler(0, 0, 0);

            return tmpBat;
        }

        private void effectDestroy(GameObject _go)
        {
            Destroy(_go);
        }

        public void reset()
        {
        }
    }


    //血條
    private class BloodSystem
    {
        /// <summary>
        /// The bar object; its x scale is the ratio it shows.
        /// </summary>
        private GameObject movingbar;

        public void setVisible(bool _bShow)
        {
            movingbar.transform.parent.transform.gameObject.SetActive(_bShow);
        }


        public void Init(GameObject go)
        {
            movingbar = go;
        }


        /// <summary>
        /// The height scale stays fixed at 0.3 whatever the ratio.
        /// </summary>
        public void SetBarByRatio(float ratio)
        {
            movingbar.transform.localScale = new Vector3(ratio, 0.3f, 1);
        }

        public void reset()
        {
            movingbar.transform.parent.transform.gameObject.SetActive(false);
        }
    }
}
