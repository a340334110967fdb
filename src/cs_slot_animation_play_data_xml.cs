/*
 * Holds one animation play entry tied to a slot and a reward number, with sound timing and loop
 * values, all fixed at construction and exposed only through getters.
 */
using UnityEngine;

public class cs_slot_animation_play_data_xml
{
    int _id;
    int _slot_id;
	int _reward_no;
	int _priority;

    string _anim_name;					// 애니메이션 이름
	/// <summary>
	/// Stored as an int despite the name, and handed back as an int by getAnimaionSoundName.
	/// </summary>
	int _anim_sound_name;				// 사운드 이름
	float _anim_sound_delay;			// 사운드 재생 타임 딜레이
	int _anim_loop_count;				// 에니메이션 반복 횟수
	float _anim_loop_gap;				// 에니메이션 반복 사이의 딜레이

	public cs_slot_animation_play_data_xml(int id, int slot_id, int reward_no, int priority, string anim_name, int anim_sound_name, float anim_sound_delay, int anim_loop_count, float anim_loop_gap)
	{
		_id = id;
		_slot_id = slot_id;
		_reward_no = reward_no;
		_priority = priority;
		_anim_name = anim_name;
		_anim_sound_name = anim_sound_name;
		_anim_sound_delay = anim_sound_delay;
		_anim_loop_count = anim_loop_count;
		_anim_loop_gap = anim_loop_gap;
	}

    public int getId { get { return _id; } }
	public int getSlotID { get { return _slot_id; } }
	/// <summary>
	/// Exposes _reward_no under a different name, with no conversion between the two.
	/// </summary>
	public int getRewardType { get { return _reward_no; } }
	public int getPriority { get { return _priority; } }
	public string getAnimaionName { get { return _anim_name; } }
	public int getAnimaionSoundName { get { return _anim_sound_name; } }
	public float getAnimaionSoundDelay { get { return _anim_sound_delay; } }
	public int getAnimaionLoopCount { get { return _anim_loop_count; } }
	public float getAnimaionLoopGap { get { return _anim_loop_gap; } }
}
