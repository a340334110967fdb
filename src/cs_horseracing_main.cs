/*
 * Runs the race scene. Awake instantiates the background model and race-course prefabs from the
 * asset-bundle buffer, applies the course's fog and lightmap settings and loads the music patch.
 * It then builds the racing panel, a hidden settlement panel and the news panel. FixedUpdate ticks
 * the settlement panel only while it is visible and drives the same news timer as the betting
 * scene. OnDestroy restores the time scale, resets the player state, destroys the panels and
 * instantiated objects and kills all tweens. Most public methods hand race events to the racing
 * panel, starting its coroutines on this component.
 */
using UnityEngine;
using Holoville.HOTween;
using Game.Core.Data;
using Game.Core.Scene;
using Game.Core.Common;

public class cs_horseracing_main : cs_proc_base 
{
    private static cs_horseracing_main _instance = null;

    cs_ngui_horseracing_racing _Panelracing;
    cs_ngui_horseracing_settle _Panelsettle;

    cs_ngui_news _cs_ngui_news;

    GameObject _raceCourseObj;

    GameObject _horseracingMod = null;

    SceneRenderSettingConfig _sceneRenderSettingConfig;

    public cs_ngui_horseracing_racing getPanelracing
    {
        get { return _Panelracing; }
    }

    public cs_ngui_horseracing_settle getPanelsettle
    {
        get { return _Panelsettle; }
    }

    public cs_ngui_news getNguiNews
    {
        get { return _cs_ngui_news; }
    }

    public static cs_horseracing_main getInstance
    {
        get
        {
            // Unlike the betting scene, the missing-instance error is logged only in debug builds.
            if (_instance == null 
                && cs_main.getInstance.getPM.scene_name == "_InGameHorseRacing" 
                && GameConfig.DEBUG)
            {
                Debug.LogError("instance == null");
            }
            return _instance;
        }
    }

	private void Awake()
	{
        LoadPatchData();

		_Panelracing = new cs_ngui_horseracing_racing();
        _Panelracing.create(DefNguiNameID.HORSERACING_RACING,true);

        _Panelsettle = new cs_ngui_horseracing_settle();
		_Panelsettle.create(DefNguiNameID.HORSERACING_SETTLE,true);
        // Starts hidden; FixedUpdate skips it, and saveJPSerialno forwards data to the racing
        // panel only while it stays hidden.
        _Panelsettle.visible = false;

        _cs_ngui_news = new cs_ngui_news("horseracing_main");
        _cs_ngui_news.create(DefNguiNameID.NEWS, true);

		// getInstance returns null until this line, after the panels have been created.
		_instance = gameObject.GetComponent<cs_horseracing_main>();
        // Cleared on every entry to the race scene; the controller's init sets it back to true.
        cs_main.getInstance.getCsHorseRacing.IsFromLobby = false;
	}

    private void LoadPatchData()
    {
        cs_g_assetbundle_manager _ab_manager = cs_main.getInstance.getCsAM;

        if (_ab_manager != null)
        {
            //background 3D物件
            GameObject _p_mod = _ab_manager.data_buffer.getHorseRacingMod;
            if(_p_mod != null)
            {
                // The instantiated copies belong to this scene and are destroyed in OnDestroy.
                _horseracingMod = Instantiate(_p_mod) as GameObject;
            }
            else
            {
                Debug.LogError("missing prefab: HorseRacingMod");
            }

            //賽道場景
            GameObject _p_style = _ab_manager.data_buffer.getHorseRacingStyle;
            if (_p_style != null)
            {
                _raceCourseObj = Instantiate(_p_style) as GameObject;

                //render setting
                _sceneRenderSettingConfig = _raceCourseObj.GetComponent<SceneRenderSettingConfig>();
                // Fog and lightmaps come from the config component on the course prefab.
                SetRenderSettingAndLightMap(_sceneRenderSettingConfig);
            }
            else
            {
                Debug.LogError("missing prefab: HorseRacingStyle");
            }

            //音樂patch
            GameObject _p_music_patch = _ab_manager.data_buffer.getMusicPatch;
            if (_p_music_patch != null)
            {
                cs_main.getInstance.getCsAudioM.loadPatchData_horseracing(_p_music_patch);
            }
            else
            {
                Debug.LogError("missing prefab: HorseRacingMusicPatch");
            }

            // The buffer is cleared whether or not each prefab was found.
            _ab_manager.clearBuffer();
        }
    }

	private void OnDestroy()
	{
        // Only values outside 1 to 1.1 are reset: 0.5 becomes 1, while 1.05 is kept.
        if (Time.timeScale < 1f || Time.timeScale > 1.1f)
        {
            Time.timeScale = 1;
        }

        // Resetting the state to 0 lets the betting scene's plus and minus buttons, which ignore
        // input while the state is 2, respond again.
        cs_player_self_data.getInstance.playerState = 0;
		_Panelracing.destroy();
        _Panelsettle.destroy();
        _cs_ngui_news.destroy();

        DataContainerManager dataContainerManager = SingletonBase<DataContainerManager>.Instance;
        dataContainerManager.GetRacingSound().UnLoad();
        

        cs_main.getInstance.getCsAudioM.unloadPatchDataImmediate();
        cs_main.getInstance.getCsMM.checkClearMessage();

        if (_raceCourseObj != null)
        {
            GameObject.Destroy(_raceCourseObj);
            _raceCourseObj = null;
        }

        if (_horseracingMod != null)
        {
            GameObject.Destroy(_horseracingMod);
            _horseracingMod = null;
        }

		_instance = null;
        // Pauses and kills every HOTween tween globally, as the betting scene does on exit.
        HOTween.Pause();
        HOTween.Kill();

		if(GameConfig.DEBUG)
            Debug.Log("horseracing in game was destroyed");
	}

	private void Update()
	{
		
	}

	private void FixedUpdate()
	{
        if(_Panelsettle.visible)
        _Panelsettle.fixedUpdate();

        // Same timer as the betting scene: 2000 steps in state 1 before FrameOut, and 250 in state
        // 2 before the next item.
        switch (_cs_ngui_news.State)
        {
            case 0:
                break;
            case 1:
                if (_cs_ngui_news.ShowFrame < 2000)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= 2000)
                    {
                        _cs_ngui_news.FrameOut();
                    }
                }
                break;
            case 2:
                if (_cs_ngui_news.ShowFrame < 250)
                {
                    _cs_ngui_news.ShowFrame++;
                    if (_cs_ngui_news.ShowFrame >= 250)
                    {
                        _cs_ngui_news.ShowNextNews();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 將Scene render setting應用於Game
    /// </summary>
    public void SetRenderSettingAndLightMap(SceneRenderSettingConfig config)
    {
        RenderSettings.fog = config.Fog;
        RenderSettings.fogColor = config.FogColor;
        RenderSettings.fogMode = config.FogMode;
        RenderSettings.fogDensity = config.FogDensity;
        RenderSettings.fogStartDistance = config.FogStartDistance;
        RenderSettings.fogEndDistance = config.FogEndDistance;

        // With an empty texture list the fog is still applied, but the current lightmaps and
        // lightmap mode are left unchanged.
        if (config.Textures.Length != 0)
        {

            //Mode
            LightmapSettings.lightmapsMode = config.Mode;

            LightmapData[] lightmaps = new LightmapData[config.Textures.Length];
            for (int i = 0; i < config.Textures.Length; i++)
            {
                LightmapTexture lightmapTexture = config.Textures[i];
                LightmapData data = new LightmapData();

                // Far becomes the colour lightmap and Near the directional one, one LightmapData
                // per entry, kept in config order.
                data.lightmapColor = lightmapTexture.Far;
                data.lightmapDir = lightmapTexture.Near;
                lightmaps[i] = data;
            }

            LightmapSettings.lightmaps = lightmaps;
        }
    }

    public void RankingPrint()
    {
        _Panelracing.RankingPrint();
    }

    public void CountDownOnStartCtrl()
    {
        // The countdown coroutine runs on this component, so it ends if the scene object is
        // destroyed.
        StartCoroutine(_Panelracing.CountDownOnStartCtrl());
    }


    public void BoxOfBottomBetsCtrlForDoubleLine()
    {
        
    }

    public void WaitReplay(int _time, RacingMgr.ReplayReady cb_ready)
    {
        // The replay coroutine receives the ready callback and also runs on this component.
        StartCoroutine(_Panelracing.ReplayText(_time, cb_ready));
    }

    public void FinalRankPrint(int _horseID)
    {
        _Panelracing.FinalRankPrint(_horseID);
    }

    public void StartRacing()
    {
        _Panelracing.InitPanel();
        _Panelracing.visible = true;
    }

    public void saveJPSerialno(System.Collections.Generic.List<int> _data)
    {
        // Goes through the static instance rather than this object; once the settlement panel is
        // shown, the serial numbers are not passed on.
        if(!getInstance.getPanelsettle.visible)
            _Panelracing.saveJPSerialno(_data);
    }

    public void showDoubleOddsBanner()
    {
        _Panelracing.showDoubleOddsBanner();
    }

    public void checkTicketJPAni(UISprite _target, UITweener _tween_target)
    {
        // Touches only the given sprite and tween, not the panels: the rotation goes back to
        // identity, and the tween is rewound and disabled.
        _target.transform.localRotation = Quaternion.identity;
        _tween_target.ResetToBeginning();
        _tween_target.enabled = false;
    }
}
