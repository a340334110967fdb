/*
 * Places and drives the slot's reward animation object. init reads the slot's setting data and
 * finds the named object under the 2D or 3D root according to the animation type. It applies the
 * configured transform, starts the object on its idle clip and keeps it as the active object, then
 * loads the reward-to-animation table. PlayByReward looks up a reward type in that table and
 * forwards clip, priority, sound, delay and loop settings to the active object. ResetToIdle
 * returns it to idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_slot_animation_manager : MonoBehaviour {

    /// <summary>
    /// Values of settingData.getAnimType that select the anim2d_main or anim3d_main root.
    /// </summary>
    public const int ANIMATION_2D = 2;
    public const int ANIMATION_3D = 3;

    GameObject _background2d;
    GameObject _background3d;
    GameObject _animation2d_main;
    GameObject _animation3d_main;

    int _slot_id;
    /// <summary>
    /// Active animation object; PlayByReward and ResetToIdle act only when it is set.
    /// </summary>
    cs_slot_animation_object _animation_object;
    /// <summary>
    /// Registered objects keyed by IdetifyName; a repeated name overwrites the earlier entry.
    /// </summary>
    Dictionary<string, cs_slot_animation_object> _animation_objects = new Dictionary<string, cs_slot_animation_object>();
    /// <summary>
    /// Play settings keyed by reward type; empty until init replaces it with the slot's table.
    /// </summary>
    Dictionary<int, cs_slot_animation_play_data> _mapAnimationPlay = new Dictionary<int, cs_slot_animation_play_data>();
    /// <summary>
    /// Must run before the play methods; the four child paths must exist, since .gameObject is read
    /// on each Find result.
    /// </summary>
    public void init(int slot_id)
    {
        _slot_id = slot_id;
        _background2d = base.gameObject.transform.Find("anim2d_main/background").gameObject;
        _background3d = base.gameObject.transform.Find("anim3d_main/background").gameObject;
        _animation2d_main = base.gameObject.transform.Find("anim2d_main").gameObject;
        _animation3d_main = base.gameObject.transform.Find("anim3d_main").gameObject;
        cs_slot_animation_setting_data_xml settingData = cs_xml_data.getInstance.getSlotAnimationSettingData(slot_id);
        if (settingData != null)
        {
            switch (settingData.getAnimType)
            {
                case ANIMATION_2D:
                    // Unity's bool conversion skips a missing root, child or component without
                    // error, leaving _animation_object unset.
                    if (_animation2d_main)
                    {
                        Transform object2d = _animation2d_main.transform.Find(settingData.getName);
                        if (object2d)
                        {

                            object2d.localPosition = settingData.getPos;
                            object2d.localEulerAngles = settingData.getRotation;
                            object2d.localScale = settingData.getScale;
                            cs_slot_animation_object obj = object2d.GetComponent<cs_slot_animation_object>();
                            if (obj)
                            {
                                obj.init(settingData.getIdleName);
                                _animation_objects[obj.IdetifyName] = obj;
                                _animation_object = obj;
                            }
                        }
                    }
                    break;
                case ANIMATION_3D:
                    if (_animation3d_main)
                    {
                        Transform object3d = _animation3d_main.transform.Find(settingData.getName);
                        if (object3d)
                        {
                            object3d.localPosition = settingData.getPos;
                            object3d.localEulerAngles = settingData.getRotation;
                            object3d.localScale = settingData.getScale;
                            cs_slot_animation_object obj = object3d.GetComponent<cs_slot_animation_object>();
                            if (obj)
                            {
                                obj.init(settingData.getIdleName);
                                _animation_objects[obj.IdetifyName] = obj;
                                _animation_object = obj;
                            }
                        }
                    }
                    break;
                // Any other type only logs, and the play table is still loaded below.
                default :
                    Debug.LogError("Unknown AnimType");
                    break;
            }
        }
        else
        {
        }
        _mapAnimationPlay = cs_xml_data.getInstance.getSlotAnimationPlayData(slot_id);
    }

    public void PlayByReward(int reward_type)
    {
        if(GameConfig.DEBUG)
        {
            Debug.Log("Slot Animation PlayByReward:" + reward_type);
        }
        cs_slot_animation_play_data play_data = null;
        // Both a table entry and an active object are needed; otherwise the call does nothing.
        if(_mapAnimationPlay.TryGetValue(reward_type, out play_data) && _animation_object)
        {
                _animation_object.Play(
                    play_data.animation_name
                    , play_data.animation_priority
                    , play_data.animation_sound_name
                    , play_data.animation_sound_delay
                    , play_data.animation_loop_count
                    , play_data.animation_loop_gap
                    );
        }
    }

    /// <summary>
    /// Only logs when GameConfig.DEBUG is set; slot results trigger no animation here.
    /// </summary>
    public void PlayBySlotResult(cs_slots_result_data result)
    {
        if(GameConfig.DEBUG)
        {
            Debug.Log("PlayBySlotResult");
        }
    }

    public void ResetToIdle()
    {
        if(GameConfig.DEBUG)
        {
            Debug.Log("ResetToIdle");
        }
        if(_animation_object)
        {
            _animation_object.ResetToIdle();
        }
    }
}
