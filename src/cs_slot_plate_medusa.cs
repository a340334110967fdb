/*
 * Sets up a tile's spin path from its own READY_Y and a FINAL_Y pushed further along by the tile's
 * column; turnPlate repeats that setup from wherever the tile now sits and sets CYCLE_NORMAL to 2.
 */
using UnityEngine;

public class cs_slot_plate_medusa : cs_slot_plate
{
    public int _col;       //어떤 열인지 확인
    public float FINAL_Y;   // 스핀하는 최종 위치?
    public float READY_Y;   // 스핀할 준비 위치?

    // Use this for initialization
    void Start()
    {
        _slot_manager = gameObject.transform.parent.gameObject;
        _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();

        // Each column moves the final height one OFF_Y further, e.g. READY_Y 100, OFF_Y 40, _col 3
        // gives FINAL_Y 220; column 0 makes final and ready heights equal.
        FINAL_Y = READY_Y + _cs_slot_manager.OFF_Y * _col;

        _original_position = gameObject.transform.localPosition;

        _final_position = new Vector3( _original_position.x, FINAL_Y, _original_position.z );
        _ready_position = new Vector3( _original_position.x, READY_Y, _original_position.z );

        _oTof = Vector3.Distance( _original_position, _final_position );
        _rToo = Vector3.Distance( _ready_position, _original_position );

        _cs_PackedSprite = gameObject.GetComponent<PackedSprite>();

        _final_plate= -1;
        _final_plate_first=-1;
        _vipMode=-1;
    }

    public void turnPlate()
    {
        CYCLE_NORMAL = 2;

        FINAL_Y = READY_Y + _cs_slot_manager.OFF_Y * _col;

        // The tile's current spot becomes its new home, so later spins return here.
        _original_position = gameObject.transform.localPosition;    // 처음 위치 지정

        _final_position = new Vector3( _original_position.x, FINAL_Y, _original_position.z );
        _ready_position = new Vector3( _original_position.x, READY_Y, _original_position.z );

        _oTof = Vector3.Distance( _original_position, _final_position );
        _rToo = Vector3.Distance( _ready_position, _original_position );

    }
}
