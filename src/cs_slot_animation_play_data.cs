/*
 * Plain record of one character animation to play: name, reward type, priority, sound id and
 * delay, loop count and loop gap.
 */
using UnityEngine;

/// <summary>
/// 角色動畫記錄
/// </summary>
public class cs_slot_animation_play_data {

    /// <summary>
    /// Defaults to an empty string rather than null.
    /// </summary>
    public string animation_name    = string.Empty;
    public int reward_type;
    public int animation_priority;
    public int animation_sound_name;
    public float animation_sound_delay;
    public int animation_loop_count;
    public float animation_loop_gap;

    public cs_slot_animation_play_data() { }
}
