/*
 * Builds and runs a Unity bonus mini-game in which the player taps ice floes on a water scene that
 * scrolls in two layers. Scene children under _background, _middle and _foreground are wrapped in
 * helper objects and stored in the shared GameDataMgr singleton, which later looks floes and their
 * terminal platforms up by name. Init creates a new reward object, builds the scene once through
 * Create, then hands the round's objects to DataMgr and decides which floes crack. Tapping a floe
 * runs its registered handlers, which move the scroll layers and the player. End reports the score
 * to the info panel and the network sender, and Close resets everything and returns to the slot
 * screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Holoville.HOTween;

using PolarAVG.GameBehavior;
using PolarAVG.PointBehavior;
using PolarAVG.RippleBehavior;
using PolarAVG.FloeBehavior;
using PolarAVG.ScoreBoardBehavior;
using PolarAVG.ScrollBehavior;
using PolarAVG.ScoreMoveBehavior;
using PolarAVG.PlayerBehavior;
using PolarAVG.SplashBehavior;
using PolarAVG.SnowflakeBehavior;
using PolarAVG.FloatingPlateBehavior;
using PolarAVG.GlacierBehavior;
using PolarAVG.ShoresideBehavior;


/// <summary>
/// Create runs at most once per instance, guarded by the inherited _isCreate flag; every later Init
/// only rebuilds the reward object and resets per-round state.
/// </summary>
public class cs_BonusGamePolarAVG:cs_AbstractBonusGameBase
{
    /// <summary>
    /// Set to null in Close and rebuilt in the next Init.
    /// </summary>
    private cs_BonusRewardPolarAVG _cs_BonusRewardPolarAVG;

    //物件綁定
    private Point _point;
    private Ripple _ripple;
    private ScoreBoard _scoreBoard;
    /// <summary>
    /// Moves the "bg" sprite under _background.
    /// </summary>
    private Scroll _bgScroll;
    /// <summary>
    /// Moves the waterLevel layer, which holds all floes, floating plates and shoresides.
    /// </summary>
    private Scroll _gameScroll;
    private ScoreMove _scoreMove;
    private Player _player;
    private Splash _splash;
    private Snowflake _snowflake;
    private GameObject music;

    /// <summary>
    /// Captured once when the field is initialised; the floe, plate and shoreside maps filled in
    /// Create live in this singleton.
    /// </summary>
    private GameDataMgr DataMgr = GameDataMgr.Instance;


    public cs_BonusGamePolarAVG()
    {

    }

    private void CreatePoint()
    {
        _point = new Point(_background.transform.Find("point").gameObject);
    }

    private void CreatRipple()
    {
        // Passes this behaviour's StartCoroutine so the Ripple object can run coroutines hosted by
        // this component.
        _ripple = new Ripple(_middle.transform.Find(GObjName.waterLevel).gameObject, this.StartCoroutine);
    }

    private void CreateSplash()
    {
        _splash = new Splash(_middle.transform.Find(GObjName.waterLevel).gameObject);
    }

    private void CreateSnowflake()
    {
        GameObject bg = _background.transform.Find("bg").gameObject;
        PackedSprite rect = bg.GetComponent<PackedSprite>();

        // The snow area is sized from the background PackedSprite, so it covers the same width and
        // height as "bg".
        _snowflake = new Snowflake(_foreground, rect.width, rect.height);
    }

    private void CreateFloe()
    {
        // Four columns 500 apart (x = -270, 230, 730, 1230) by three rows 150 apart (y = 55, -95,
        // -245); entry i-1 belongs to floe_i, so floe_1..3 form the leftmost column.
        List<Vector3> floePosList = new List<Vector3>
        {
            new Vector3(-270, 55, 0),
            new Vector3(-270, -95, 0),
            new Vector3(-270, -245, 0),

            new Vector3(230, 55, 0),
            new Vector3(230, -95, 0),
            new Vector3(230, -245, 0),

            new Vector3(730, 55, 0),
            new Vector3(730, -95, 0),
            new Vector3(730, -245, 0),

            new Vector3(1230, 55, 0),
            new Vector3(1230, -95, 0),
            new Vector3(1230, -245, 0)
        };

        // True for floe_4 to floe_9, the two middle columns; the same flag also decides below
        // which floes drive the game scroll.
        bool[] otherFadeOutErray = new bool[]
        {
            false, false, false, 
            true, true, true,  
            true, true, true,  
            false, false, false
        };


        // Runs 1 to 12 inclusive to match the names floe_1 to floe_12; both lists are read at i-1.
        for (int i = 1; i <= 12; ++i)
        {
            string objName = string.Format("floe_{0}", i);
            GameObject obj = _middle.transform.Find(GObjName.waterLevel).Find(objName).gameObject;
            GameObject waterLevel = _middle.transform.Find(GObjName.waterLevel).gameObject;
            // Each floe gets _gameScroll.SetScrollDis so it can set how far the water layer moves.
            Floe floe = new Floe(obj, floePosList[i-1], otherFadeOutErray[i-1], this.StartCoroutine, _gameScroll.SetScrollDis, waterLevel, () => _cs_BonusRewardPolarAVG.GetFloeRewardScore());
            // FloeParamInitial and TouchAction later fetch floes from this map by name.
            DataMgr.SetFloeMap(floe.Name, floe);
            floe.SetFloeColorActive(false);

            // Handlers are registered in this order: background scroll, player, then the floe's
            // own handler.
            floe.RegisterEventHandler(_bgScroll.DelegateRun);
            floe.RegisterEventHandler(_player.DelegateRun);
            floe.RegisterEventHandler(floe.DelegateRun);
            floe.RegisterJumpOffEventHandler(_bgScroll.JumpOffDelegate);

            // Only the middle columns also move the water layer; tapping a floe in the outer
            // columns scrolls just the background and the player.
            if (otherFadeOutErray[i - 1])
            {
                floe.RegisterEventHandler(_gameScroll.DelegateRun);
                floe.RegisterJumpOffEventHandler(_gameScroll.JumpOffDelegate);
            }
        }
    }

    private void CreateScroll()
    {
        // Relative (true) linear move of -10 in x for the background, with 0.5 as the second
        // Scroll argument against 1 for the water layer.
        TweenParms bgParms = new TweenParms().Prop("localPosition", new Vector3(-10, 0, 0), true).Ease(EaseType.Linear);

        _bgScroll = new Scroll(_background.transform.Find("bg").gameObject, 0.5f, bgParms);

        // A zero relative offset; the real distance comes from SetScrollDis calls made by floes
        // and floating plates.
        TweenParms waterLevelParms = new TweenParms().Prop("localPosition", new Vector3(0, 0, 0), true).Ease(EaseType.Linear);

        _gameScroll = new Scroll(_middle.transform.Find(GObjName.waterLevel).gameObject, 1, waterLevelParms);
    }

    private void CreateScoreBoard()
    {
        // The score board gets its own instantiated copy of the _score prefab, while ScoreMove
        // below uses _score itself.
        _scoreBoard = new ScoreBoard(_foreground.transform.Find("scoreBoard").gameObject, 
            _foreground.transform.Find("scoreBoard").Find("anchor").gameObject, GameObject.Instantiate<GameObject>(_score), new Vector3(-600, 385, -1), HideScore, ShowScore);
    }

    private void CreateFloeScore()
    {
        _scoreMove = new ScoreMove(_score, ShowScore, HideScore, this.StartCoroutine);
    }

    private void CreateFloatingPlate()
    {
        Vector3[] localPositionArray = new Vector3[] { new Vector3(50, -150, 0), new Vector3(550, -150, 0), new Vector3(1050, -150, 0) };
        Vector3[] rotationArray = new Vector3[] { new Vector3(0, 0, 3), new Vector3(0, 0, 3), new Vector3(0, 0, 3) };

        // Each plate yoyos forever between its start pose (z rotation 3) and this target (z
        // rotation -3), so it rocks.
        TweenParms[] floatingPlatePlayParms = new TweenParms[] 
        {
            new TweenParms().Prop("localPosition", new Vector3(50, -160, 0)).Prop("rotation", new Vector3(0, 0, -3)).Loops(-1, LoopType.Yoyo),
            new TweenParms().Prop("localPosition", new Vector3(555, -155, 0)).Prop("rotation", new Vector3(0, 0, -3)).Loops(-1, LoopType.Yoyo),
            new TweenParms().Prop("localPosition", new Vector3(1055, -155, 0)).Prop("rotation", new Vector3(0, 0, -3)).Loops(-1, LoopType.Yoyo)
        };

        // Periods of 1.4, 1.5 and 1.6 differ so the three plates rock out of step.
        float[] floatingPlatePlayTimeArray = new float[] { 1.4f, 1.5f, 1.6f };


        Vector3[] localPositionArray2 = new Vector3[] { new Vector3(0, -23, 0), new Vector3(0, -23, 0), new Vector3(0, -23, 0) };
        Vector3[] rotationArray2 = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0) };

        // Absolute localPosition targets: each glacier bobs between y -23 and y -33.
        TweenParms[] glacierPlayParms = new TweenParms[]
        {
            new TweenParms().Prop("localPosition", new Vector3(0, -33, 0)).Loops(-1, LoopType.Yoyo),
            new TweenParms().Prop("localPosition", new Vector3(0, -33, 0)).Loops(-1, LoopType.Yoyo),
            new TweenParms().Prop("localPosition", new Vector3(0, -33, 0)).Loops(-1, LoopType.Yoyo)
        };

        float[] glacierPlayTimeArray = new float[] { 1.4f, 1.5f, 1.6f };
        

        // Row i-1 lists the floes whose terminal is floatingPlate_i, so plate i covers floe_(3i-2)
        // to floe_3i.
        string[,] terimalListsArray = new string[,]
        {
            {"floe_1", "floe_2", "floe_3"},
            {"floe_4", "floe_5", "floe_6"},
            {"floe_7", "floe_8", "floe_9"}
        };


        for (int i = 1; i <= localPositionArray.Length; ++i)
        {
            string objName = string.Format("floatingPlate_{0}", i);
            GameObject obj = _middle.transform.Find(GObjName.waterLevel).Find(objName).gameObject;

            FloatingPlate floatingPlate = new FloatingPlate(obj, localPositionArray[i - 1],
                                        rotationArray[i - 1], floatingPlatePlayTimeArray[i - 1],
                                        floatingPlatePlayParms[i - 1], _gameScroll.SetScrollDis);


            string objName2 = string.Format("glacier_{0}", i);
            // The glacier is a child of the plate, found at waterLevel/floatingPlate_i/glacier_i.
            obj = _middle.transform.Find(GObjName.waterLevel).Find(objName).Find(objName2).gameObject;
            Glacier glacier = new Glacier(obj, localPositionArray2[i - 1], rotationArray2[i - 1]);
            floatingPlate.SetGlacierChild(glacier);
            
            floatingPlate.PlayGlacier(glacierPlayTimeArray[i - 1], glacierPlayParms[i - 1]);

            DataMgr.SetFloatingPlateMap(objName, floatingPlate);

            // GetLength(1) is 3, the column count; for i = 2 this maps floe_4, floe_5 and floe_6
            // to the second plate.
            for (int j = 0; j < terimalListsArray.GetLength(1); ++j)
            {
                string objName3 = terimalListsArray[i - 1, j];
                DataMgr.SetTerimal(objName3, floatingPlate);
            }
        }
    }

    private void CreateShoreside()
    {
        Vector3[] localPositionArray = new Vector3[] { new Vector3(-520, -110, 1), new Vector3(1535, -110, 1) };
        // The second shoreside is turned 180 degrees about y so it mirrors the first on the far
        // right.
        Vector3[] rotationArray = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 180, 0) };

        Vector3[] localPositionArray2 = new Vector3[] { new Vector3(67, 20, -1), new Vector3(60, 20, 1) };
        Vector3[] rotationArray2 = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 360, 0) };

        TweenParms[] glacierPlayParms = new TweenParms[] 
        {
            new TweenParms().Prop("localPosition", new Vector3(0, 10, 0), true).Loops(-1, LoopType.Yoyo),
            new TweenParms().Prop("localPosition", new Vector3(0, 10, 0), true).Loops(-1, LoopType.Yoyo)
        };

        float[] glacierPlayTimeArray = new float[] { 1.4f, 1.4f };

        string[] terimalListsArray = new string[]
        {
            "floe_10", "floe_11", "floe_12"
        };


        GameObject waterLevel = _middle.transform.Find(GObjName.waterLevel).gameObject;

        for(int i = 1; i <= localPositionArray.Length; ++i)
        {
            string objName = string.Format("shoreside_{0}", i);
            GameObject gameObj = _middle.transform.Find(GObjName.waterLevel).Find(objName).gameObject;

            Shoreside shoreside = new Shoreside(waterLevel, gameObj, localPositionArray[i-1],
                                                rotationArray[i-1], () => _cs_BonusRewardPolarAVG.GetFloeRewardScore());


            string objName2 = string.Format("glacier_{0}", i);
            gameObj = _middle.transform.Find(GObjName.waterLevel).Find(objName).Find(objName2).gameObject;
            Glacier glacier = new Glacier(gameObj, localPositionArray2[i-1], rotationArray2[i-1]);
            shoreside.SetGlacierChild(glacier);

            shoreside.PlayGlacier(glacierPlayTimeArray[i - 1], glacierPlayParms[i - 1]);

            // Only shoreside_2 at x 1535 becomes a terminal, for the last column floe_10 to
            // floe_12; shoreside_1 gets none.
            if (i == 2)
            {
                foreach(string item in terimalListsArray)
                {
                    DataMgr.SetTerimal(item, shoreside);
                }
            }
        }
    }

    private void CreatePlayer()
    {
        // End is passed as a callback, so the Player object can finish the round itself.
        _player = new Player(_middle.transform.Find("player").gameObject,
            new Vector3(-590, 150, 0), this.StartCoroutine, _ripple, End);
    }

    private void FloeParamInitial()
    {
        // The reward result counts whole columns of floes. For example a result of 2 gives 6, so
        // floe_1 to floe_6 stay intact and floe_7 to floe_12 crack; 4 gives 12, leaving every floe
        // intact.
        int reachRewardAtLeastNum = DataMgr.GetBonusRewardScriptResult() * 3;

        //編輯器調整遊戲時有可能value為null的情況發生
        var floeMap = DataMgr.GetFloeMap();
        // Every floe is first marked to crack and re-initialised, so no value is left over from an
        // earlier round.
        foreach (KeyValuePair<string, Floe> item in floeMap)
        {
            Floe floe = item.Value;
            if (floe == null)
            {
                Debug.LogError(string.Format("floe is null, name{0}", item.Key));
                continue;
            }
            floe.Crack = true;
            floe.Init();
        }

        // Runs after the reset loop so its Crack = false wins; a count above 12 asks for names
        // that are not in the map, and those are logged and skipped.
        for (int i = 1; i <= reachRewardAtLeastNum; ++i)
        {
            string name = string.Format("floe_{0}", i);
            Floe floe = DataMgr.GetFloe(name);
            if (floe == null)
            {
                Debug.LogError(string.Format("floe is null, name{0}", name));
                continue;
            }
            floe.Crack = false;
        }
    }

    void Start()
    {
        if (!_isCreate)
        {
            // Fallback for running the scene directly: if nothing called Init before Start, it
            // initialises with fixed level, play and reward values.
            int[] para = { 480, 1, 5000, 30 };
            Init(1, 1, para, 30);
        }
    }



    public override void Create()
    {
        // Sets up HOTween before any Scroll, FloatingPlate or Glacier tween is built.
        HOTween.Init(true, true, true);

        CreatePoint();
        CreateSnowflake();
        CreateSplash();
        CreatRipple();
        CreateScroll();
        CreateScoreBoard();
        CreateFloeScore();
        CreateFloatingPlate();
        CreateShoreside();
        CreatePlayer();
        // Floes are created last because each one binds to _gameScroll, _bgScroll and _player, so
        // those must already exist. CreatePlayer likewise needs _ripple from CreatRipple.
        CreateFloe();

        _isCreate = true;

        Debug.Log("[PolarAVG] Create");
    }


    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        // A new reward object is built on every Init, before Create. Floes and shoresides get a
        // delegate that reads this field on each call, so they use the object of the latest Init.
        _cs_BonusRewardPolarAVG = new cs_BonusRewardPolarAVG(gameLevel, gamePlay, rewardParams, maxContainerNum);

        if (!_isCreate)
        {
            Debug.Log("[PolarAVG] Init");
            // DataMgr.OnInit runs before Create because Create fills the DataMgr floe, plate and
            // terminal maps.
            DataMgr.OnInit();
            Create();
        }

        _scoreMove.Init();
        DataMgr.Init(_cs_BonusRewardPolarAVG, _scoreMove, _scoreBoard, _splash, _point);
        // Runs after DataMgr.Init has received the new reward object, because it reads the bonus
        // result from DataMgr.
        FloeParamInitial();

        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

    }

    public override void Play()
    {
        Debug.Log("[PolarAVG] Play");
        _snowflake.Play();
        // Play starts only the snowfall and DataMgr; floe taps arrive later through TouchAction.
        DataMgr.Play();
    }

    public override void End()
    {
        Debug.Log("[PolarAVG] End");
        _bonusGame_info.SetEndInfo(_cs_BonusRewardPolarAVG.GetPlayerGotScore(), _cs_BonusRewardPolarAVG.GetLineBet());
        _bonusGame_info.visible = true;

        // The collected total is sent while the reward object still exists; Close nulls it later.
        cs_net_sender_slots.getInstance.sendCollectBonusGame(_cs_BonusRewardPolarAVG.GetPlayerNowTotalReward());
        _isStart = false;

        // Started by its string name, so renaming CheckSkipEnd breaks this call without a compile
        // error.
        base.StartCoroutine("CheckSkipEnd");
    }

    public override void Reset()
    {
        // Restores the start info and puts the snow, both scroll layers, the player and the score
        // board back to their initial state before clearing DataMgr.
        _bonusGame_info.SetStartInfo();
        _snowflake.Reset();
        _bgScroll.Reset();
        _gameScroll.Reset();
        _player.Reset();
        _scoreBoard.Reset();
        DataMgr.Reset();
    }

    public override void Close()
    {
        // Reset runs first so the scene is back at its initial state before the slot screen is
        // shown.
        Reset();
        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_cs_BonusRewardPolarAVG.GetPlayerNowTotalReward());
        // Cleared only after sendLeaveBonusGame has read the total reward.
        _cs_BonusRewardPolarAVG = null;
        cs_slot_main.getInstance.ShowSlot();
    }


    public override void SetAutoEndScore()
    {
        // The auto-end score is handled entirely by the reward object.
        _cs_BonusRewardPolarAVG.SetPlayerAutoScore();
    }

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        // The tapped object's name is used as the key into the floe map filled in CreateFloe.
        Floe floe = DataMgr.GetFloe(Param._gameObject.name);
        switch (Param._mouseMode)
        {
            // Only releasing a touch acts: it fires every handler registered on that floe, then
            // hides the point marker; Down and Drag do nothing.
            case "Up":
                floe.RunEventHandler();
                DataMgr.HidePoint();
                break;

            case "Down":

                break;

            case "Drag":

                break;
        }
    }


    /// <summary>
    /// Child names shared by the Create methods.
    /// </summary>
    private class GObjName
    {
        public const string waterLevel = "waterLevel";
        public const string point = "point";
    }
}
