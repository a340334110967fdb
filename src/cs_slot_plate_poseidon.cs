/*
 * Animates one reel tile with a HOTween sequence that repeatedly drops it to the final height,
 * snaps it to the ready height while swapping its symbol, and slides it back home. After the last
 * pass it dips and bounces back, then spinFinish clears per-spin state and reports to the slot
 * manager. changeFinalEndPlate shows the result symbol and can hide the tile until spinFinish
 * shows it again.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_poseidon : cs_slot_plate
{
    public int _col;       //어떤 열인지 확인
    /// <summary>
    /// Tween durations are distance times this per-unit time, e.g. a 500-unit drop takes 0.1 s on a
    /// fast spin.
    /// </summary>
    protected const float TIMER_FAST = 0.0002f;

    private void Start()
    {
        _slot_manager = gameObject.transform.parent.gameObject;
        _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();

        _original_position = gameObject.transform.localPosition;
        _final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, _original_position.z);

        // Columns 1 to 3 restart 65 units above READY_Y; columns 0 and 4 use the manager's
        // READY_Y, so _rToo differs between them.
        if( _col > 0 && _col < 4 )
        {
            _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y + 65f, _original_position.z);
        }
        else
        {
            _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, _original_position.z);
        }
        

        _oTof = Vector3.Distance(_original_position, _final_position);
        _rToo = Vector3.Distance(_ready_position, _original_position);

        _cs_PackedSprite = gameObject.GetComponent<PackedSprite>();

        _final_plate = -1;
        _final_plate_first = -1;
        _vipMode = -1;
    }

    public override void Spin( bool isFastSpin, bool specialIcon = false )
    {
        CYCLE = (isFastSpin == true) ? CYCLE_FASTSPIN : CYCLE_NORMAL;
        float _time = (isFastSpin == true) ? TIMER_FAST : TIMER;

        // A tile that isn't flagged hideicon is made active before the spin; hidden tiles are only
        // turned back on in spinFinish.
        if(!this.hideicon)
        {
            this.gameObject.SetActive(true);
        }

        Sequence _seq = new Sequence(
            new SequenceParms()
        );

        Transform _trans = gameObject.transform;

        for(int i =0; i<CYCLE; ++i)
        {
            _seq.Append(
                HOTween.To(_trans, _oTof*_time, new TweenParms()
                    .Prop("localPosition", _final_position)
                    .Ease(EaseType.Linear)
                )
            );

            // Only the last pass swaps to the result; with CYCLE 3, passes 0 and 1 call
            // changePlate (or the special-icon swap) and pass 2 calls changeFirstEndPlate.
            if(i == CYCLE-1)
            {
                _seq.Append(
                    HOTween.To(_trans, 0.0f, new TweenParms()
                        .Prop("localPosition", _ready_position)
                        .Ease(EaseType.Linear)
                        .OnStepComplete( changeFirstEndPlate )
                    )
                );
            }
            else
            {
                if( specialIcon == true )
                {
                    _seq.Append(
                        HOTween.To(_trans, 0.0f, new TweenParms()
                            .Prop("localPosition", _ready_position)
                            .Ease(EaseType.Linear)
                            .OnStepComplete( changePlateWithSpecialIcon )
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
                }

            }

            _seq.Append(
                HOTween.To(_trans, _rToo*_time, new TweenParms()
                    .Prop("localPosition", _original_position)
                    .Ease(EaseType.Linear)
                )
            );
        }

        // Adds a 0.1 s dip 60 units below home before the final settle; x is read when the
        // sequence is built and z is forced to 0.
        _seq.Append(
            HOTween.To(_trans, 0.1f, new TweenParms()
                .Prop("localPosition", new Vector3(_trans.localPosition.x,_original_position.y - 60.0f,0.0f))
                .Ease(EaseType.Linear)
            )
        );

        _seq.Append(
            HOTween.To(_trans, 0.1f, new TweenParms()
                .Prop("localPosition", _original_position)
                .Ease(EaseType.Linear)
                .OnStepComplete(spinFinish)
            )
        );

        _seq.Play();
    }

    public override void changeFinalEndPlate()
    {
        int _index;

        // -1 means no result was assigned, so a random symbol from 0 up to, but not including,
        // symbol_type_num is shown.
        if(_final_plate == -1)        //최종 타일이 따로 지정되지 않았을 경우 0 ~ 15 중에 하나가 나옴
        {
            _index = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
        }
        else        // 릴의 심볼을 변경하여 결과값을 새롭게 뿌려줄 경우는 _final_plte를 이용
        {
            _index = _final_plate;
        }

        _cs_PackedSprite.SetFrame("slot", _index);

        // The result frame is set first, then the tile is hidden, so it reappears with the right
        // symbol.
        if(hideicon){
            gameObject.SetActive(false);
        }
    }

    protected override void spinFinish()
    {
        // Resetting these makes the next spin start with no leftover first-landing frame or mode.
        _vipMode=-1;
        _final_plate_first=-1;
        gameObject.transform.localPosition = _original_position;
        cs_slot_manager _script = _slot_manager.GetComponent<cs_slot_manager>();

        // The manager is told this tile stopped before any early symbol display runs.
        _script.stop( gameObject );

        if(hideicon){
            gameObject.SetActive(true);
        }

        /// 슬롯머신의 경우 릴 스핀의 연출의 스피드가 정지되거나 완료 될 때 마다 심볼이 보여지게 해준다.
        if(cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
        {
            _script.showReelStopShow(
                gameObject
                );
        }
    }
}
