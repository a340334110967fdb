/*
 * Plays prioritized animations on a slot object's Animation component, returning to an idle clip
 * after each. init records the idle clip and starts it. Play accepts a request when nothing plays,
 * idle plays, or the priority is higher. PlayAnimationLoop then crossfades the clip, queues idle
 * after it, schedules the sound and may reschedule itself through Invoke. ResetToIdle drops the
 * priority back to 0.
 */
using System;
using UnityEngine;

public class cs_slot_animation_object : MonoBehaviour {
	
	public string IdetifyName {
		get { return _identify_name; }
	}

	public int SoundName {
		get { return _current_sound_name; }
	}

    protected string              _identify_name = null;
    protected string              _idle_action = null;
    protected int                 _current_priority = 0;
    protected string              _current_animation_name = null;
    protected int                   _current_sound_name = 0;
    protected float               _current_sound_delay = 0.0f;
    protected int           _anim_loop_count = 0;
    protected float         _anim_loop_gap = 0.0f;

    protected Animation   _animation;
    
    public virtual void init(string idle_action)
    {
		// A name set earlier is kept; otherwise the GameObject name identifies this object in
		// logs.
		if(string.IsNullOrEmpty(_identify_name))
		{
			_identify_name = gameObject.name;
		}
		
        _current_priority        = 0;
        _current_animation_name  = idle_action;
        _idle_action             = idle_action;

        _animation = GetComponent<Animation>();
        if(_animation)
        {
            AnimationClip idle_anim_clip = _animation.GetClip(idle_action);
            if(idle_anim_clip)
            {
                _animation.Play(idle_action);
            }
            else
            {
                Debug.LogError("Slot Animation Object " + _identify_name + " No Such Idle Action " + idle_action);
            }
        }
        else
        {
            Debug.LogError("Slot Animation Object Not Found Animation Component!!!");
        }
    }

    public virtual void Play(string animation_name, int priority, int sound_name, float sound_delay, int loop_count, float loop_gap)
    {
        if(!_animation)
        {
            return;
        }

        // Equal priority does not interrupt a running clip: current 2 against request 2 is
        // ignored, 3 is accepted. Priority stays raised until ResetToIdle, but once the queued
        // idle resumes any request passes.
        if(_animation.isPlaying == false || _animation.IsPlaying(_idle_action) || priority > _current_priority)
        {
            if(_animation.GetClip(animation_name))
            {
                _current_priority       = priority;
                _current_animation_name = animation_name;
                _current_sound_name     = sound_name;
                _current_sound_delay    = sound_delay;
                _anim_loop_count        = loop_count;
                _anim_loop_gap          = loop_gap;
                
                PlayAnimationLoop();
            }
            else
            {
                Debug.LogError("animation: " + animation_name + " is null!");
            }
        }
    }


    public virtual void ResetToIdle()
    {
        _current_priority       = 0;
        _current_animation_name = _idle_action;

        if(_animation)
        {
            if(_animation.IsPlaying(_idle_action))
            {
                return;
            }

            _animation.CrossFadeQueued(_idle_action, 0.1f, QueueMode.PlayNow);
        }
    }

    private void PlayAnimationSound()
    {
        // Zero or negative sound numbers mean no sound; otherwise e.g. 12 plays slot_anim_12.
        if(_current_sound_name <= 0)
        {
            return;
        }

        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", _current_sound_name), false);
    }

    public void PlayAnimationLoop()
    {
        _animation.CrossFadeQueued(_current_animation_name, 0.1f, QueueMode.PlayNow);
        _animation.PlayQueued(_idle_action);

        // Invoke looks methods up by name, so renaming PlayAnimationSound or PlayAnimationLoop
        // breaks the scheduling.
        Invoke("PlayAnimationSound", _current_sound_delay);

        _anim_loop_count--;
        // Repeats only while loops remain and the gap exceeds 1 second: loop_count 3, gap 2 and a
        // 1.5 s clip play at 0, 3.5 and 7 s; a gap of 1 or less plays once.
        if(_animation && _anim_loop_count > 0 && _anim_loop_gap > 1.0f)
        {
            float anim_length = _animation.GetClip(_current_animation_name).length;
            Invoke("PlayAnimationLoop", anim_length + _anim_loop_gap);
        }
    }
}
