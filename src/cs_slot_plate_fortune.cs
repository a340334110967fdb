using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Reel tile for the gold-bar stacking machine: on top of the base spin it places fake gold bars on
/// reels flagged by the manager and turns a stock-flagged result into a real one.
/// </summary>
public class cs_slot_plate_fortune : cs_slot_plate
{
    // Use this for initialization
    void Start()
    {
        // The tile must sit directly under the slot manager, because every position and flag below
        // is read from it.
        _slot_manager = gameObject.transform.parent.gameObject;
        _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();

        // The resting position is captured once here; every spin ends by snapping back to it.
        _original_position = gameObject.transform.localPosition;

        //스핀을 하는 최종포지션을 구한다.
        _final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0);
        //스핀을 하기위한 준비포지션을 구한다.
        _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0);

        //원래의 포지션과 최종포지션의 거리를 구한다.
        _oTof = Vector3.Distance(_original_position, _final_position);
        //준비포지션과 원래의 포지션의 거리를 구한다.
        _rToo = Vector3.Distance(_ready_position, _original_position);
        // -1 in the three fields below means "no server result yet"; spinFinish resets two of them
        // so the next spin starts clean.
        _cs_PackedSprite = gameObject.GetComponent<PackedSprite>();
        _final_plate= -1;
        _final_plate_first=-1;
        _vipMode=-1;
    }


    /// <summary>
    /// 스핀연출시 호출되는 함수
    /// </summary>
    public override void Spin( bool isFastSpin, bool specialIcon = false )
    {
        //스핀의 반복횟수를 구한다.
        CYCLE = ( isFastSpin == true ) ? CYCLE_FASTSPIN : CYCLE_NORMAL;
        // Each tween lasts distance times this value, so the speed per unit stays constant
        // whatever the travel.
        float _time = 0;

        /// 빠른 스핀의 경우 스핀 속도가 조정된다.
        if( isFastSpin == true ){
            _time = TIMER_FAST;
        }
        else{
            _time = TIMER;
        }

        /// 스핀의 막타 전, 스토핵 일반 체인지 될 꺼면 일부 막는다.
        switch(gameObject.name)
        {
        // Bottom-row tiles take the icon remembered from the last spin for their column, if there
        // is one, before the first drop.
        case "plate_15":
            getRandomIconID(0);
            break;

        case "plate_16":
            getRandomIconID(1);
            break;

        case "plate_17":
            getRandomIconID(2);
            break;

        case "plate_18":
            getRandomIconID(3);
            break;

        case "plate_19":
            getRandomIconID(4);
            break;

        }

        // One cycle is: fall to the final Y, jump straight to the ready Y with a zero-length tween
        // that swaps the icon, then fall back to rest.
        Sequence _seq = new Sequence( new SequenceParms());

        Transform _trans = gameObject.transform;

        for(int i = 0; i < CYCLE; ++i )        // 스핀 연출을 하는 실제 횟수는 CYCLE 의 두배이다.
        {
            _seq.Append(
                HOTween.To(_trans, _oTof*_time, new TweenParms()
                    .Prop("localPosition", _final_position)
                    .Ease(EaseType.Linear)
                )
            );

            // With CYCLE of 2 the first wrap is also the one just before the last, so it takes the
            // stacking swap rather than the plain one.
            if( i == 0 )
            {
                if(CYCLE == 2)
                {
                    _seq.Append(
                        HOTween.To(_trans, 0.0f, new TweenParms()
                            .Prop("localPosition", _ready_position)
                            .Ease(EaseType.Linear)
                            .OnStepComplete(changeLastPlateForStack)
                        )
                    );
                }
                else
                {
                    _seq.Append(
                        HOTween.To(_trans, 0.0f, new TweenParms()
                            .Prop("localPosition", _ready_position)
                            .Ease(EaseType.Linear)
                            .OnStepComplete(changePlateToStockIcon)
                        )
                    );
                }
            }
            else if( i == CYCLE - 2 )       // 막타바로 전 스핀
            {
                // This check is only reached once i is past zero, so a CYCLE of 1 never does the
                // stacking swap here.
                if(i > 0)
                {
                    _seq.Append(
                        HOTween.To(_trans, 0.0f, new TweenParms()
                            .Prop("localPosition", _ready_position)
                            .Ease(EaseType.Linear)
                            .OnStepComplete(changeLastPlateForStack)
                        )
                    );
                }
            }
            else if( i == CYCLE - 1 )               // 막타
            {
                // The last wrap shows the server result, so the tile lands on it as it drops back
                // to rest.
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
                /// 스페셜 리스폰스가 날라온 경우 특정 아이콘으로
                /// 슬롯 도중에 체인징한다.
                if( specialIcon == true )
                {
                    _seq.Append(
                        HOTween.To(_trans, 0.0f, new TweenParms()
                            .Prop("localPosition", _ready_position)
                            .Ease(EaseType.Linear)
                            .OnStepComplete(changePlateWithSpecialIcon)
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

        // A short extra tween to rest adds a 0.1 s hold before the stop is reported.
        _seq.Append(
            HOTween.To(_trans, 0.1f, new TweenParms()
                .Prop("localPosition", _original_position)
                .Ease(EaseType.Linear)
            )
        );
        // spinFinish runs only after every tween, so the manager hears of the stop once the tile
        // has settled.
        _seq.AppendCallback(spinFinish);

        _seq.Play();
    }

    /// <summary>
    /// 스핀이 돌기 직전에 호출되는 함수.
    /// 스페셜 매직 심볼은 res의 "SlotSymbol"배열에 있는 아이콘을 가져와 표시.
    /// </summary>
    protected virtual void changeLastPlateForStack()
    {
        /// 스핀의 마지막에 체인지 되는 아이콘을 미리 체크하여
        /// 보너스 아이콘이 출연하는 릴 라인을 매칭하여 미리
        /// 생성 시킨다.

        switch((int)gameObject.transform.localPosition.x)
        {
        // Columns are picked by the tile's x, rounded down to an int, so tiles must rest at
        // exactly -384, -192, 0, 192 or 384; any other x gets no fake bar.
        case -384:
            // stack_icon is read at indices 2, 5, 8, 11 and 14, one per column, so it needs at
            // least 15 entries.
            if(_cs_slot_manager.stack_icon [2] == 1)
            {
                CreateFakeGoldBullion();

            }
            break;

        case -192:
            if(_cs_slot_manager.stack_icon [5] == 1)
            {
                CreateFakeGoldBullion();

            }
            break;

        case 0:
            if(_cs_slot_manager.stack_icon [8] == 1)
            {
                CreateFakeGoldBullion();

            }

            break;
        case 192:
            if(_cs_slot_manager.stack_icon [11] == 1)
            {
                CreateFakeGoldBullion();

            }

            break;
        case 384:
            if(_cs_slot_manager.stack_icon [14] == 1)
            {
                CreateFakeGoldBullion();
            }
            break;

        }
        // The icon swap still happens whether or not a bar was added.
        changePlateToStockIcon();
    }


    protected virtual void changePlateToStockIcon( )
    {
        // Top-row tiles take the remembered icon for their column once, then clear it, so later
        // wraps show random icons.
        switch(gameObject.name)
        {
        case "plate_2":
            getRandomIconID(0);
            _cs_slot_manager.last_spin_icon[0] = 0;
            break;

        case "plate_5":
            getRandomIconID(1);
            _cs_slot_manager.last_spin_icon[1] = 0;
            break;

        case "plate_8":
            getRandomIconID(2);
            _cs_slot_manager.last_spin_icon[2] = 0;
            break;

        case  "plate_11":
            getRandomIconID(3);
            _cs_slot_manager.last_spin_icon[3] = 0;
            break;

        case "plate_14":
            getRandomIconID(4);
            _cs_slot_manager.last_spin_icon[4] = 0;
            break;
        default:
            // symbolList holds ids starting at 1, so 1 is subtracted to get the sprite frame.
            int _max = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
            int _rand = UnityEngine.Random.Range ( 0 , _max);
            _cs_PackedSprite.SetFrame("slot", cs_main.getInstance.getCsGc.getMachineConfig.symbolList [_rand] - 1);
            break;
        }

        /// 보너스 아이콘 보여지는 방식에는 몇가지가 있다.
        /// 리스폰스에 몇개의 보너스 아이콘 ( 보통 3 ) 이 나타나야 진짜로 라인에 펼쳐지는 것
        /// 등이 있는데 하나파밍 방식의 경우 도중에 ( 보통 두개가 리소스에서 나오면 )
        /// 중간부터 계속 보너스 아이콘으로 나오게 처리한다.

        GenerateFakeBullion();


    }


    /// <summary>
    /// An entry of 0 in last_spin_icon means nothing is remembered, and a random symbol is shown
    /// instead.
    /// </summary>
    protected virtual void getRandomIconID(int iconIndex)
    {
        if(_cs_slot_manager.last_spin_icon[iconIndex] != 0 )
        {
            _cs_PackedSprite.SetFrame("slot", _cs_slot_manager.last_spin_icon[iconIndex] - 1);
        }
        else
        {
            int _max = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
            int _rand = UnityEngine.Random.Range ( 0 , _max);
            _cs_PackedSprite.SetFrame("slot", cs_main.getInstance.getCsGc.getMachineConfig.symbolList [_rand] - 1);
        }
    }

    /// <summary>
    /// 스핀하는 도중에 호출되는 함수.
    /// </summary>
    protected override void changePlate()
    {
        /// 스핀의 최종 결과에 따라 중간 연출을 다르게 표시한다.
        /// 올인의 경우 모두 다른 아이콘이 하나도 없게 나오고,
        /// 부분 당첨의 경우 일부 3개까지 동일하게 출력 될 수 있다.
        cs_player_self_data _data = cs_player_self_data.getInstance;
        uint _data_betid = _data.table_Info.getBetID();
        int _data_slotID = cs_xml_data.getInstance.getSlotID( (int)_data_betid );
        // The stacking preview runs only for slot id 84; every other machine just gets a random
        // icon.
        if(_data_slotID == 84)
        {

            string _object_name = gameObject.name;

            // Range(0,10) gives 0 to 9, so a value above 7 flags the column about 2 times in 10.
            int _rand_lines = UnityEngine.Random.Range(0,10);

            // Only the top-row tiles roll the flag; the other tiles in the column then read what
            // the top tile stored.
            if(_cs_slot_manager.stack_icon!=null)
            {
                switch(_object_name)
                {
                case "plate_2":
                    /// 직전 결과에 항상 최종 결과처럼 보너스 아이콘이
                    /// 출현하는 선부터는 보너스 아이콘이 나오게 하고
                    /// 나머지는 일부 랜덤으로 출력한다.
                    if(_rand_lines > 7 )
                    {
                        _cs_slot_manager.stack_line [0] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line [0] = 0;
                    }
                    break;

                case "plate_5":
                    if(_rand_lines > 7 )
                    {
                        _cs_slot_manager.stack_line [1] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line [1] = 0;
                    }
                    break;

                case  "plate_8":
                    if(_rand_lines > 7 )
                    {
                        _cs_slot_manager.stack_line [2] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line [2] = 0;
                    }
                    break;

                case "plate_11":
                    if(_rand_lines > 7 )
                    {
                        _cs_slot_manager.stack_line [3] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line [3] = 0;
                    }
                    break;

                case "plate_14":
                    if(_rand_lines > 7 )
                    {
                        _cs_slot_manager.stack_line [4] = 1;
                    }
                    else
                    {
                        _cs_slot_manager.stack_line [4] = 0;
                    }
                    break;
                }
            }

            /// 스핀의 최종 막타전에 해당 아이콘이 있을 경우 미리
            /// 생성시키고 리졸트 체인지가 되면 생성했던 아이콘을
            /// 지우고 다시 생성시키게 처리.
            switch((int)gameObject.transform.localPosition.x)
            {
            case -384:
                if(_cs_slot_manager.stack_line [0] == 1)
                {
                    CreateFakeGoldBullion();

                }
                break;

            case -192:
                if(_cs_slot_manager.stack_line [1] == 1)
                {
                    CreateFakeGoldBullion();

                }
                break;

            case 0:
                if(_cs_slot_manager.stack_line [2] == 1)
                {
                    CreateFakeGoldBullion();

                }

                break;
            case 192:
                if(_cs_slot_manager.stack_line [3] == 1)
                {
                    CreateFakeGoldBullion();

                }

                break;
            case 384:
                if(_cs_slot_manager.stack_line [4] == 1)
                {
                    CreateFakeGoldBullion();
                }
                break;

            }
        }

        // The random icon is set after any fake bar, so the bar overlays the new icon and does not
        // replace it.
        int _max = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
        int _rand = UnityEngine.Random.Range ( 0 , _max);
        int _index = cs_main.getInstance.getCsGc.getMachineConfig.symbolList [_rand] - 1;
        _cs_PackedSprite.SetFrame("slot", _index);
    }



    /// <summary>
    /// 릴의 스핀속도가 모두 같을 경우
    /// 최종 연출(checkAllPlateSpin) 연출 함수로 넘어가기 때문에
    /// 아이콘이 변하는 함수
    /// </summary>
    public override void changeFirstEndPlate()
    {
        //최종 체크 하는 마지막 아이콘이 들어있는 스트립이 굴러가면
        //슬롯머신을 멈추기 위해 계속 true 값을 반환하는 함수를 호출
        if(_final_plate_first == -1)
        {
            // On the first landing, bottom-row tiles drop every child, which clears the fake bars
            // that were added during the spin, before the result below can add the real one.
            if(gameObject.transform.childCount > 0)
            {
                for(int i=0; i<gameObject.transform.childCount; ++i)
                {
                    if(gameObject.name=="plate_15" || gameObject.name == "plate_16" ||
                        gameObject.name == "plate_17" || gameObject.name =="plate_18"||
                        gameObject.name == "plate_19")
                    {
                        GameObject.Destroy( gameObject.transform.GetChild( i ).gameObject );
                    }
                }
            }

            //최종 타일 이미지를 변경하기 위해 함수 호출
            changeFinalEndPlate();
        }
        else
        {
            /// 연속기 상품일 경우
            /// Fever3의 경우 Wild 심볼의 ID는 110인데
            /// 각 릴에서 나올 심볼이 50 이상의 경우 Sprite 의 Atlas가 초과되므로
            /// 리스폰스에 따라 적절한 Wild 심볼로 바꿔준다.
            if(_vipMode == 2)
            {
                // Under mode 2, a result whose id is 110 is moved to frame symbol_type_num so it
                // stays inside the sprite atlas.
                if( _final_plate_first+1 == 110)
                {
                    _final_plate_first = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num;
                }
            }


            //이미지를 변경하기 위해 함수 호출
            _cs_PackedSprite.SetFrame("slot", _final_plate_first);
        }
    }

    /// <summary>
    /// 릴 스핀이 끝난 후 심볼이 출력되는게 최종 결과를 뿌릴 때 호출 되는 함수
    /// </summary>
    public override void changeFinalEndPlate()
    {
        int _index ;
        // With no server result, a random frame from 0 to symbol_type_num - 1 is shown, and
        // nothing is set on the sprite until later.
        if( _final_plate == -1)        //최종 타일이 따로 지정되지 않았을 경우 0 ~ 15 중에 하나가 나옴
        {
            _index = UnityEngine.Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
        }
        else        // 릴의 심볼을 변경하여 결과값을 새롭게 뿌려줄 경우는 _final_plte를 이용
        {
            _index = _final_plate;

            _cs_PackedSprite.SetFrame("slot", _index);

            /// 최종 릴의 라인 바로 앞에 스핀하는 도중에 보너스 심볼
            /// 이 나타나면 보너스 심볼이 표시되는 무늬를 넣는다.´

            // 최종 릴의 경우 checkAllPlateSpin 함수가 먼저 처리되므로
            // 이와 같은 작업이 먼저 이루어지는데 이 때 보너스 심볼 모양
            // 을 보여줊으로써 바로 전 아이콘이 보너스 아이콘으로 표시됨
            // 같은 위치의 plate에 있는 보너스 마크를 삭제 하지 않는다.
            if(gameObject.transform.childCount > 0)
            {
                // Destroy only takes effect at the end of the frame, so childCount does not change
                // while this loop runs.
                for(int i=0; i<gameObject.transform.childCount; ++i)
                {
                    GameObject.Destroy( gameObject.transform.GetChild( i ).gameObject );
                }
            }


            // stock_icon is consumed here: it makes one real bar and is cleared, so the next
            // landing will not repeat it.
            if(stock_icon)      /// 이를 스톡 보너스로 판단함.
            {
                GameObject _general_plate = gameObject;      // slot_manager 생성
                cs_g_assetbundle_manager _cs_AM = cs_main.getInstance.getCsAM;

                // feverObject must hold a child named "gold_bullion"; if Find returns null,
                // Instantiate fails.
                GameObject _gold_bullion = GameObject.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("gold_bullion" ).gameObject) as GameObject;
                _gold_bullion.transform.name = "gold_bullion";
                _gold_bullion.transform.parent = _general_plate.transform;
                // A z of -10 draws the bar in front of the tile's own icon.
                _gold_bullion.transform.localPosition = new Vector3(0, 0, -10);
                _gold_bullion.transform.localScale = new Vector3 (1, 1, 1 );

                stock_icon = false;
            }
        }
    }

    /// <summary>
    /// Only the mode and first-result fields are reset; _final_plate stays set until someone else
    /// changes it.
    /// </summary>
    protected override void spinFinish()
    {
        _vipMode=-1;
        _final_plate_first=-1;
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

    /// <summary>
    /// 플레이트가 마지막 최종 결과로 나올 때 가짜로 금괴를 추가하여 생성시킴
    /// </summary>
    void CreateFakeGoldBullion()
    {
        GameObject _general_plate = gameObject;      // slot_manager 생성
        cs_g_assetbundle_manager _cs_AM = cs_main.getInstance.getCsAM;

        GameObject _gold_bullion = GameObject.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("gold_bullion" ).gameObject) as GameObject;
        // The "(fake)" name sets these apart from the real bar made in changeFinalEndPlate.
        _gold_bullion.transform.name = "gold_bullion(fake)";
        _gold_bullion.transform.parent = _general_plate.transform;
        _gold_bullion.transform.localPosition = new Vector3(0, 0, -10);
        _gold_bullion.transform.localScale = new Vector3 (1, 1, 1 );
    }

    /// <summary>
    /// 스핀 연출 최종 체인지시 가짜 보너스 심볼을 생성시킨다.
    /// </summary>
    public void GenerateFakeBullion()
    {
        string _object_name = gameObject.name;

        // The same 2-in-10 roll as changePlate, but here it runs for every slot id.
        int _rand_lines = UnityEngine.Random.Range(0,10);

        if(_cs_slot_manager.stack_icon!=null)
        {
            switch(_object_name)
            {
            case "plate_2":
                /// 직전 결과에 항상 최종 결과처럼 보너스 아이콘이
                /// 출현하는 선부터는 보너스 아이콘이 나오게 하고
                /// 나머지는 일부 랜덤으로 출력한다.
                if(_rand_lines > 7 )
                {
                    _cs_slot_manager.stack_line [0] = 1;
                }
                else
                {
                    _cs_slot_manager.stack_line [0] = 0;
                }
                break;

            case "plate_5":
                if(_rand_lines > 7 )
                {
                    _cs_slot_manager.stack_line [1] = 1;
                }
                else
                {
                    _cs_slot_manager.stack_line [1] = 0;
                }
                break;

            case  "plate_8":
                if(_rand_lines > 7 )
                {
                    _cs_slot_manager.stack_line [2] = 1;
                }
                else
                {
                    _cs_slot_manager.stack_line [2] = 0;
                }
                break;

            case "plate_11":
                if(_rand_lines > 7 )
                {
                    _cs_slot_manager.stack_line [3] = 1;
                }
                else
                {
                    _cs_slot_manager.stack_line [3] = 0;
                }
                break;

            case "plate_14":
                if(_rand_lines > 7 )
                {
                    _cs_slot_manager.stack_line [4] = 1;
                }
                else
                {
                    _cs_slot_manager.stack_line [4] = 0;
                }
                break;
            }
        }

        /// 가짜 보너서싱볼 크리에이트하기
        switch((int)gameObject.transform.localPosition.x)
        {
        case -384:
            if(_cs_slot_manager.stack_line [0] == 1)
            {
                CreateFakeGoldBullion();

            }
            break;

        case -192:
            if(_cs_slot_manager.stack_line [1] == 1)
            {
                CreateFakeGoldBullion();

            }
            break;

        case 0:
            if(_cs_slot_manager.stack_line [2] == 1)
            {
                CreateFakeGoldBullion();

            }

            break;
        case 192:
            if(_cs_slot_manager.stack_line [3] == 1)
            {
                CreateFakeGoldBullion();

            }

            break;
        case 384:
            if(_cs_slot_manager.stack_line [4] == 1)
            {
                CreateFakeGoldBullion();
            }
            break;

        }
    }
}
