using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// <매치 쓰리 게임>
/// 타일(Plate) 파괴
/// </summary>
public class cs_slot_plate_match3 : cs_slot_plate
{
    // Use this for initialization
    void Start()
    {
        //부모 객체를 저장
        _slot_manager = gameObject.transform.parent.transform.parent.gameObject;
        // These tiles sit one level deeper, under a column object, so the manager is the
        // grandparent.
        _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();

        //초기 타일의 포지션값을 저장함
        _original_position = gameObject.transform.localPosition;

        //스핀을 하는 최종포지션을 구한다.
        _final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0);
        //스핀을 하기위한 준비포지션을 구한다.
        _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0);

        //원래의 포지션과 최종포지션의 거리를 구한다.
        _oTof = Vector3.Distance(_original_position, _final_position);
        //준비포지션과 원래의 포지션의 거리를 구한다.
        _rToo = Vector3.Distance(_ready_position, _original_position);
        //이미지를 변경하기 위해 pac node를 받아둠
        _cs_PackedSprite = gameObject.GetComponent<PackedSprite>();

        _final_plate= -1;
        _final_plate_first=-1;
        _vipMode=-1;
    }

    //최종 릴 이펙트
    public void moveDown(float offY, float time){
      TweenParms parms = new TweenParms();
      // Relative move: offY is added to the current position, not set as the target.
      parms.Prop("localPosition", new Vector3(0, offY, 0),true);
      parms.Ease(EaseType.EaseInQuart);

      HOTween.To(gameObject.transform, time, parms);
    }
    //최종 릴 이펙트
    public void moveDown(Vector3 newPos, float time){
      TweenParms parms = new TweenParms();
      parms.Prop("localPosition", newPos);
      parms.Ease(EaseType.EaseInQuart);

      // This random value is never used; the given time alone sets the speed.
      float temp = Random.Range(0.5f,0.6f);
      HOTween.To(gameObject.transform, time, parms);
    }
    public void scaleToZero(float time){
      TweenParms parms = new TweenParms();
      parms.Prop("localScale", Vector3.zero);
      parms.Ease(EaseType.EaseInQuart);
      // The tile is turned off after it shrinks and stays off until something turns it back on.
      parms.OnComplete(cbHideSelf);

      HOTween.To(gameObject.transform, time, parms);
    }
    void cbHideSelf(){
      gameObject.SetActive(false);
    }
}
