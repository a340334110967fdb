using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Respin reel: tiles can be parked above the board, swept off and dropped back, and the off reels
/// can land on a fake icon.
/// </summary>
public class cs_slot_plate_italiancuisine : cs_slot_plate
{
    public bool isback;
    public int _final_plate_fake;
    public Vector3 _temp_position;


    // Use this for initialization
    void Start()
    {
        //부모 객체를 저장
        _slot_manager = gameObject.transform.parent.gameObject;
        _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();

        //초기 타일의 포지션값을 저장함
        _original_position = gameObject.transform.localPosition;

        //스핀을 하는 최종포지션을 구한다.
        _final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0);
        //스핀을 하기위한 준비포지션을 구한다.
        _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0);
        // Parking spot 200 units above the ready Y, out of view, used to hide the tile between
        // respins.
        _temp_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y + 200 , 0);

        //원래의 포지션과 최종포지션의 거리를 구한다.
        _oTof = Vector3.Distance(_original_position, _final_position);
        //준비포지션과 원래의 포지션의 거리를 구한다.
        _rToo = Vector3.Distance(_ready_position, _original_position);
        //이미지를 변경하기 위해 pac node를 받아둠
        _cs_PackedSprite = gameObject.GetComponent<PackedSprite>();

        _final_plate= -1;
        _final_plate_first=-1;
        _final_plate_fake=-1;
        _vipMode=-1;

        /// 아이콘 위치 초기화용
        if(isback)
        {
            Transform _trans = gameObject.transform;
            _trans.localPosition = _temp_position;
        }
    }

    /// <summary>
    /// 스핀 연출에 인첸트 효과를 넣기 위해 아이콘을 일괄 클리어하고 동
    /// 시에 인첸트 아이콘을 토스워 올리는 함수
    /// </summary>
    /// <param name="isFastSpin"></param>
    public void Clearplane(bool isFastSpin)
    {
        // Sweeps the tile down and parks it out of view; there is no callback, so no stop is
        // reported.
        float _time = ( isFastSpin == true ) ? TIMER_FAST : TIMER;


        Sequence _seq = new Sequence( new SequenceParms());

        Transform _trans = gameObject.transform;

        _seq.Append(
            HOTween.To(_trans, _oTof*_time, new TweenParms()
                .Prop("localPosition", _final_position)
                .Ease(EaseType.EaseInCubic)
            )
        );

        _seq.Append(
            HOTween.To(_trans, 0.0f, new TweenParms()
                .Prop("localPosition", _temp_position)
                .Ease(EaseType.Linear)
            )
        );

        _seq.Play();
    }

    public void Respin()
    {
        float _time =  TIMER;

        Sequence _seq = new Sequence( new SequenceParms());

        Transform _trans = gameObject.transform;

        _seq.Append(
            HOTween.To(_trans, _oTof*_time, new TweenParms()
                .Prop("localPosition", _final_position)
                .Ease(EaseType.EaseInCubic)
            )
        );
        // Three wraps always at normal speed; only the third one lands on the result.
        for(int i =0; i<3;++i)
        {
            if(i == 2)
            {
                _seq.Append(
                    HOTween.To(_trans, 0.0f, new TweenParms()
                        .Prop("localPosition", _ready_position)
                        .Ease(EaseType.Linear)
                        .OnStepComplete( changeFirstEndPlate )
                    )
                );

                _seq.Append(
                    HOTween.To(_trans, _rToo*_time, new TweenParms()
                        .Prop("localPosition", _original_position)
                        .Ease(EaseType.Linear)
                    )
                );
            }
            else
            {
                _seq.Append(
                    HOTween.To(_trans, 0.0f, new TweenParms()
                        .Prop("localPosition", _ready_position)
                        .Ease(EaseType.Linear)
                        .OnStepComplete(changePlate)
                    )
                );

                // A fall from ready to final covers the ready-to-rest and rest-to-final distances
                // together, so it gets their combined time.
                _seq.Append(
                    HOTween.To(_trans, (_oTof + _rToo)*_time, new TweenParms()
                        .Prop("localPosition", _final_position)
                        .Ease(EaseType.Linear)
                    )
                );
            }
        }
        _seq.Play();
    }



    /// <summary>
    /// 스핀연출시 호출되는 함수
    /// </summary>
    public override void Spin( bool isFastSpin, bool specialIcon = false )
    {
        /// 이탈리안 퀴진은 1릴이 꺼진 뒤에 꺼진 시퀀스  돌기 마련

        float _time = 0;

        /// 빠른 스핀의 경우 스핀 속도가 조정된다.
        if( isFastSpin == true ){
            _time = TIMER_FAST;
        }
        else{
            _time = TIMER;
        }

        Sequence _seq = new Sequence(
            new SequenceParms()
        );

        Transform _trans = gameObject.transform;

        //tweening을 한 후
        if(_final_plate_fake == -1)
        {
            // A 0.2 s hold in place, then the icon swap; the tile drops from wherever it was, such
            // as the parking spot, to rest.
            _seq.Append(
                HOTween.To(_trans, 0.2f, new TweenParms()
                    .Prop("localPosition", _trans.localPosition)
                    .Ease(EaseType.Linear)
                    .OnStepComplete( changeFirstEndPlate )      // 릴이 다 돌고 멈출때 함수 호출
                )
            );
        }
        else
        {
            // When a fake frame was set, it is shown instead of the server result.
            _seq.Append(
                HOTween.To(_trans, 0.2f, new TweenParms()
                    .Prop("localPosition", _trans.localPosition)
                    .Ease(EaseType.Linear)
                    .OnStepComplete( changeFakePlate )  /// off 릴에서 사용되는 함수 이탈릭 퀴진에서만 처리됨
                )
            );
        }

        // The stop is reported as this last tween ends, with no extra hold.
        _seq.Append(
            HOTween.To(_trans, _rToo*_time, new TweenParms()
                .Prop("localPosition", _original_position)
                .Ease(EaseType.EaseOutCubic)
                .OnStepComplete(spinFinish)     // 릴이 끝났을 때 함수 호출
            )
        );

        _seq.Play();
    }

    /// <summary>
    /// off 릴에서 연출이 끝난 후 이탈리안 퀴진의 하나파밍을 위해 처리하는 함수
    /// </summary>
    public void changeFakePlate()
    {
        _cs_PackedSprite.SetFrame("slot", _final_plate_fake);
    }

    /// <summary>
    /// The fake frame is cleared as well, so it is used for one spin only.
    /// </summary>
    protected override void spinFinish()
    {
        _vipMode=-1;
        _final_plate_first=-1;
        _final_plate_fake =-1;
        gameObject.transform.localPosition = _original_position;
        cs_slot_manager _script = _slot_manager.GetComponent<cs_slot_manager>();

        _script.stop( gameObject );

        /// 슬롯머신의 경우 릴 스핀의 연출의 스피드가 정지되거나 완료 될 때 마다 심볼이 보여지게 해준다.
        if(cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
        {
            _script.showReelStopShow(
                gameObject
                );
        }
    }
}
