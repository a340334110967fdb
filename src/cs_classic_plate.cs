/*
 * Animates one reel cell. Spin builds a HOTween sequence that, once per cycle, moves the sprite to
 * FINAL_Y, jumps it to READY_Y with a new frame and slides it back. It then bounces and reports to
 * the parent manager's stop. The manager sets the animation names, frame range, extra cycles and
 * _final_plate before the cell spins.
 */
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
public class cs_classic_plate : MonoBehaviour
{
	protected int CYCLE;

	/// <summary>
	/// Seconds per unit of distance, so step time grows with travel: 400 units at TIMER takes 0.18
	/// s.
	/// </summary>
	protected const float TIMER = 0.00045f;

	protected const float TIMER_FAST = 0.00035f;

	public GameObject _slot_manager;

	protected cs_classic_manager _cs_classic_manager;

	protected Vector3 _original_position;

	protected Vector3 _final_position;

	protected Vector3 _ready_position;

	[HideInInspector]
	public int _final_plate;

	public string _turnType = "slot";

	public string _finishType = "slot";

	protected int CYCLE_NORMAL = 2;

	protected int CYCLE_FASTSPIN = 2;

	/// <summary>
	/// Read from the machine config when the component is created; initPlate overrides it with 10
	/// or 8.
	/// </summary>
	public int random_count = cs_main.getInstance.getCsClassic.getMachineConfig.symbol_type_num;

	/// <summary>
	/// These two distances, original to final and ready to original, are measured once in Start and
	/// multiplied by the timer to give tween durations.
	/// </summary>
	protected float _oTof;

	protected float _rToo;

	protected PackedSprite _cs_PackedSprite;

	private void Start()
	{
		_slot_manager = base.gameObject.transform.parent.gameObject;
		_cs_classic_manager = _slot_manager.GetComponent<cs_classic_manager>();
		_original_position = base.gameObject.transform.localPosition;
		_final_position = new Vector3(_original_position.x, _cs_classic_manager.FINAL_Y, 0f);
		_ready_position = new Vector3(_original_position.x, _cs_classic_manager.READY_Y, 0f);
		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);
		_cs_PackedSprite = base.gameObject.GetComponent<PackedSprite>();
		// -1 means no result yet, so changeFinalEndPlate falls back to a random frame.
		_final_plate = -1;
	}

	public void addCycleNum(int num)
	{
		// Only the normal count grows; fast spins use CYCLE_FASTSPIN, so all columns stop
		// together.
		CYCLE_NORMAL += num;
	}

	public void setTurnType(string type)
	{
		_turnType = type;
	}

	public void setFinishType(string type)
	{
		_finishType = type;
	}

	public void Spin(bool isFastSpin, bool specialIcon = false)
	{
		CYCLE = ((!isFastSpin) ? CYCLE_NORMAL : CYCLE_FASTSPIN);
		float num = (!isFastSpin) ? 0.00045f : 0.00035f;
		Sequence sequence = new Sequence(new SequenceParms());
		for (int i = 0; i < CYCLE; i++)
		{
			sequence.Append(HOTween.To(base.gameObject.transform, _oTof * num, new TweenParms().Prop("localPosition", _final_position).Ease(EaseType.Linear)));
			// The zero-length jump to the ready position is where the frame changes; on the last
			// cycle it shows the result frame instead of a random one.
			if (i == CYCLE - 1)
			{
				sequence.Append(HOTween.To(base.gameObject.transform, 0f, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
			}
			else if (specialIcon)
			{
				sequence.Append(HOTween.To(base.gameObject.transform, 0f, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWithSpecialIcon)));
			}
			else
			{
				sequence.Append(HOTween.To(base.gameObject.transform, 0f, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate)));
			}
			sequence.Append(HOTween.To(base.gameObject.transform, _rToo * num, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		}
		// After the cycles the cell dips 60 units below its rest position and returns, 0.1 s each
		// way, before spinFinish runs.
		sequence.Append(HOTween.To(base.gameObject.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(base.gameObject.transform.localPosition.x, _original_position.y - 60f, 0f)).Ease(EaseType.Linear)));
		sequence.Append(HOTween.To(base.gameObject.transform, 0.1f, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		sequence.AppendCallback(spinFinish);
		sequence.Play();
	}

	protected void changePlate()
	{
		int max = random_count;
		// Integer Range excludes max, so random_count 8 gives frames 0 to 7.
		int frameNumber = UnityEngine.Random.Range(0, max);
		_cs_PackedSprite.SetFrame(_turnType, frameNumber);
	}

	protected void changePlateWithSpecialIcon()
	{
		// One frame wider than changePlate, drawn from the slot animation.
		int max = random_count + 1;
		int frameNumber = UnityEngine.Random.Range(0, max);
		_cs_PackedSprite.SetFrame("slot", frameNumber);
	}

	public void changeFirstEndPlate()
	{
		changeFinalEndPlate();
	}

	public void changeFinalEndPlate()
	{
		int num;
		if (_final_plate == -1)
		{
			num = UnityEngine.Random.Range(0, random_count);
		}
		else
		{
			num = _final_plate;
		}
		_cs_PackedSprite.SetFrame(_finishType, num);
	}

	public void changePlateIcon(int id)
	{
		_cs_PackedSprite.SetFrame(_finishType, id);
	}

	protected void spinFinish()
	{
		// Snaps to the exact rest position, then reports to the manager so it can count stopped
		// plates.
		base.gameObject.transform.localPosition = _original_position;
		cs_classic_manager component = _slot_manager.GetComponent<cs_classic_manager>();
		component.stop(base.gameObject);
	}
}
