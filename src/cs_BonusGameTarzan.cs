/*
 * Runs a three-turn vine-swinging bonus round. Play starts a chain of ChangeStep coroutines. None
 * shows the tips and sets the ape's mood. Choose waits for TouchAction to pick one of three grip
 * heights. Swing animates the jump, swing and landing while TriggerAction scores the bananas hit,
 * and MoveBg advances to the next turn or to Result. When the turn index reaches the stop turn
 * from cs_BonusRewardTarzan, the swing instead ends in a fish attack and a fall, and Gameover then
 * calls End. The nested Vine, Water, Fish and BananaGrop classes are built once in Create and
 * restored by their reset methods; turn state is cleared only by Reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

/// <summary>
/// Bonus Game Tarzan.
/// </summary>
public class cs_BonusGameTarzan : cs_AbstractBonusGameBase 
{
	#region
	/// <summary>
	/// Swing types double as indices. They index each Vine's per-type sequence arrays and the
	/// BananaGrop rows, where TOP is row 0, the highest row. Plus one, they pick the vine node the
	/// hero grabs. SWING_TYPE_COUTNT sizes the per-type arrays.
	/// </summary>
	private const int SWING_TYPE_BOTTOM = 2;
	private const int SWING_TYPE_MIDDLE = 1;
	private const int SWING_TYPE_TOP = 0;
	private const int SWING_TYPE_COUTNT = 3;
	#endregion

	#region
	/// <summary>
	/// Phases of the round, stored in _status by ChangeStep. TouchAction reacts only in Choose, and
	/// TriggerAction only in Swing.
	/// </summary>
	private enum Status
	{
		None = 0,
		Choose = 1,
		Swing = 2,
		MoveBg = 3,
		Result = 4,
		Gameover = 5
	};
	
	/// <summary>
	/// One vine made of four nested nodes: node0 is the parent of node1, and so on down. A rotation
	/// on a higher node therefore carries every node below it. create builds every swing sequence
	/// once, and playSwing replays them.
	/// </summary>
	public class Vine
	{
		/// <summary>
		/// Sizes _vineNode and _normal. create looks up exactly four nodes by name, so this must
		/// stay 4.
		/// </summary>
		public static int NodeCount = 4;

		private GameObject _go;
		private GameObject[] _vineNode = new GameObject[NodeCount];
		private Vector3 _goOriPos;
		/// <summary>
		/// Read by ChangeStep as the wait between the hero reaching the vine and his release. It is
		/// a fixed value, not computed from the sequence lengths below.
		/// </summary>
		private float _swingDownTime = 2.05f;
		
		/// <summary>
		/// Whole-vine sideways moves for the middle and top swings; the bottom swing has none.
		/// </summary>
		private Sequence _seqMove_M;
		private Sequence _seqMove_T;
		/// <summary>
		/// Per-node rotation sequences indexed by swing type. Each node has its own sequence, so
		/// the four run in parallel when restarted together.
		/// </summary>
		private Sequence[] _seqNode0 = new Sequence[SWING_TYPE_COUTNT];
		private Sequence[] _seqNode1 = new Sequence[SWING_TYPE_COUTNT];
		private Sequence[] _seqNode2 = new Sequence[SWING_TYPE_COUTNT];
		private Sequence[] _seqNode3 = new Sequence[SWING_TYPE_COUTNT];		
		/// <summary>
		/// Idle sway tweens from swing_normal, kept so init can kill them before a swing or on
		/// reset.
		/// </summary>
		private Tweener[] _normal = new Tweener[NodeCount];
		
		public GameObject[] vineNode
		{
			get
			{
				return _vineNode;
			}
		}
		
		public float swingDownTime
		{
			get
			{
				return _swingDownTime;
			}
		}
		
		public Vector3 goOriPos
		{
			get
			{
				return _goOriPos;
			}
		}
		
		/// <summary>
		/// Go needs a child named node0, with node1 to node3 each nested under the previous one; a
		/// missing name makes the .gameObject access fail. The vine's local position is captured
		/// first, before any move sequence shifts it, and is later read through goOriPos to offset
		/// the landing path.
		/// </summary>
		public void create(GameObject Go)
		{
			_go = Go;
			_goOriPos = _go.transform.localPosition;
			
			_vineNode[0] = _go.transform.Find("node0").gameObject;
			_vineNode[1] = _vineNode[0].transform.Find("node1").gameObject;
			_vineNode[2] = _vineNode[1].transform.Find("node2").gameObject;
			_vineNode[3] = _vineNode[2].transform.Find("node3").gameObject;
			
			setSwing_Bottom();
			setSwing_Middle();
			setSwing_Top();
			
			init();
		}
		
		/// <summary>
		/// Stops the idle sway and zeroes each node's rotation. The swing sequences are left alive,
		/// so they can be restarted on the next turn.
		/// </summary>
		private void init()
		{
			for(int i = 0; i < _vineNode.Length; i++)
			{
				if(_normal[i] != null)
					HOTween.Kill(_normal[i]);
				
				_vineNode[i].transform.localEulerAngles = Vector3.zero;
			}
		}
		
		/// <summary>
		/// Idle sway. Nodes 0 and 2 rock toward +3 degrees and nodes 1 and 3 toward -3, each in an
		/// endless 1-second yoyo, so neighbouring nodes bend in opposite directions. Each
		/// TweenParms object is shared by the two tweens that use it.
		/// </summary>
		public void swing_normal()
		{
			TweenParms plusTween = new TweenParms();
			plusTween.Prop("localEulerAngles", new Vector3(0, 0, 3));
			plusTween.Ease(EaseType.EaseOutQuad);
			plusTween.Loops(-1, LoopType.YoyoInverse);
			
			TweenParms minusTween = new TweenParms();
			minusTween.Prop("localEulerAngles", new Vector3(0, 0, -3));
			minusTween.Ease(EaseType.EaseOutQuad);
			minusTween.Loops(-1, LoopType.YoyoInverse);
			
			for(int i = 0; i < _vineNode.Length; i++)
			{
				if(i == 0 || i == 2)
					_normal[i] = HOTween.To(_vineNode[i].transform, 1f, plusTween);
				else
					_normal[i] = HOTween.To(_vineNode[i].transform, 1f, minusTween);
			}
		}

		/// <summary>
		/// swingIndex must be 0, 1 or 2 (a SWING_TYPE value). reset first kills the idle sway so it
		/// does not fight the swing, then all four node sequences restart from their first tween.
		/// Only the middle and top swings also move the whole vine.
		/// </summary>
		public void playSwing(int swingIndex)
		{
			reset();

			_seqNode0[swingIndex].Restart();
			_seqNode1[swingIndex].Restart();
			_seqNode2[swingIndex].Restart();
			_seqNode3[swingIndex].Restart();

			if(swingIndex == SWING_TYPE_MIDDLE)
				_seqMove_M.Restart();
			else if(swingIndex == SWING_TYPE_TOP)
				_seqMove_T.Restart();
		}

		#region
		/// <summary>
		/// Bottom swing: five steps per node (wind-up, back swing, over the top, overshoot, then
		/// settle to 0 with EaseOutBack), totalling 0.55+0.75+0.75+0.3+0.75 = 3.1 s on node0.
		/// AutoKill(false) keeps each sequence after it ends, so playSwing can restart it on later
		/// turns. Targets above 360, such as 405, describe the same pose as 45.
		/// </summary>
		private void setSwing_Bottom()
		{
			_seqNode0[2] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode0[2].Append(HOTween.To(_vineNode[0].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 30)).Ease(EaseType.EaseOutQuad)));
			_seqNode0[2].Append(HOTween.To(_vineNode[0].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -30)).Ease(EaseType.EaseOutCubic)));
			_seqNode0[2].Append(HOTween.To(_vineNode[0].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 405)).Ease(EaseType.Linear)));
			_seqNode0[2].Append(HOTween.To(_vineNode[0].transform, 0.3f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 30)).Ease(EaseType.EaseOutCirc)));
			_seqNode0[2].Append(HOTween.To(_vineNode[0].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqNode1[2] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode1[2].Append(HOTween.To(_vineNode[1].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutQuad)));
			_seqNode1[2].Append(HOTween.To(_vineNode[1].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutCubic)));
			_seqNode1[2].Append(HOTween.To(_vineNode[1].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 5)).Ease(EaseType.Linear)));
			_seqNode1[2].Append(HOTween.To(_vineNode[1].transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 25)).Ease(EaseType.EaseOutCirc)));
			_seqNode1[2].Append(HOTween.To(_vineNode[1].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqNode2[2] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode2[2].Append(HOTween.To(_vineNode[2].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -10)).Ease(EaseType.EaseOutQuad)));
			_seqNode2[2].Append(HOTween.To(_vineNode[2].transform, 0.6f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 370)).Ease(EaseType.EaseOutCubic)));
			_seqNode2[2].Append(HOTween.To(_vineNode[2].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -10)).Ease(EaseType.Linear)));
			_seqNode2[2].Append(HOTween.To(_vineNode[2].transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 385)).Ease(EaseType.EaseOutCirc)));
			_seqNode2[2].Append(HOTween.To(_vineNode[2].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqNode3[2] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode3[2].Append(HOTween.To(_vineNode[3].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -30)).Ease(EaseType.EaseOutQuad)));
			_seqNode3[2].Append(HOTween.To(_vineNode[3].transform, 0.5f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 380)).Ease(EaseType.EaseOutCubic)));
			_seqNode3[2].Append(HOTween.To(_vineNode[3].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -20)).Ease(EaseType.Linear)));
			_seqNode3[2].Append(HOTween.To(_vineNode[3].transform, 0.3f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 390)).Ease(EaseType.EaseOutCirc)));
			_seqNode3[2].Append(HOTween.To(_vineNode[3].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
		}

		/// <summary>
		/// Same five-step shape as the bottom swing, with wider angles (±35 on node0). _seqMove_M
		/// shifts the whole vine with relative moves (the true argument to Prop) of +100, -200,
		/// +200 and -100. These sum to 0, so the vine ends where it started after
		/// 0.55+0.75+0.75+0.75 = 2.8 s.
		/// </summary>
		private void setSwing_Middle()
		{
			_seqNode0[1] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode0[1].Append(HOTween.To(_vineNode[0].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 35)).Ease(EaseType.EaseOutQuad)));
			_seqNode0[1].Append(HOTween.To(_vineNode[0].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -35)).Ease(EaseType.EaseOutCubic)));
			_seqNode0[1].Append(HOTween.To(_vineNode[0].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 410)).Ease(EaseType.Linear)));
			_seqNode0[1].Append(HOTween.To(_vineNode[0].transform, 0.3f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 25)).Ease(EaseType.EaseOutCirc)));
			_seqNode0[1].Append(HOTween.To(_vineNode[0].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqNode1[1] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode1[1].Append(HOTween.To(_vineNode[1].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutQuad)));
			_seqNode1[1].Append(HOTween.To(_vineNode[1].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutCubic)));
			_seqNode1[1].Append(HOTween.To(_vineNode[1].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 5)).Ease(EaseType.Linear)));
			_seqNode1[1].Append(HOTween.To(_vineNode[1].transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 30)).Ease(EaseType.EaseOutCirc)));
			_seqNode1[1].Append(HOTween.To(_vineNode[1].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqNode2[1] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode2[1].Append(HOTween.To(_vineNode[2].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -15)).Ease(EaseType.EaseOutQuad)));
			_seqNode2[1].Append(HOTween.To(_vineNode[2].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 375)).Ease(EaseType.EaseOutCubic)));
			_seqNode2[1].Append(HOTween.To(_vineNode[2].transform, 0.65f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -15)).Ease(EaseType.Linear)));
			_seqNode2[1].Append(HOTween.To(_vineNode[2].transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 390)).Ease(EaseType.EaseOutCirc)));
			_seqNode2[1].Append(HOTween.To(_vineNode[2].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqNode3[1] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode3[1].Append(HOTween.To(_vineNode[3].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -35)).Ease(EaseType.EaseOutQuad)));
			_seqNode3[1].Append(HOTween.To(_vineNode[3].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 385)).Ease(EaseType.EaseOutCubic)));
			_seqNode3[1].Append(HOTween.To(_vineNode[3].transform, 0.5f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -25)).Ease(EaseType.Linear)));
			_seqNode3[1].Append(HOTween.To(_vineNode[3].transform, 0.3f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 395)).Ease(EaseType.EaseOutCirc)));
			_seqNode3[1].Append(HOTween.To(_vineNode[3].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
		
			_seqMove_M = new Sequence(new SequenceParms().AutoKill(false));
			_seqMove_M.Append(HOTween.To(_go.transform, 0.55f, new TweenParms().Prop("localPosition", new Vector3(100, 0, 0), true).Ease(EaseType.EaseOutQuad)));
			_seqMove_M.Append(HOTween.To(_go.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(-200, 0, 0), true).Ease(EaseType.EaseOutQuart)));
			_seqMove_M.Append(HOTween.To(_go.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(200, 0, 0), true).Ease(EaseType.EaseOutQuart)));
			_seqMove_M.Append(HOTween.To(_go.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(-100, 0, 0), true).Ease(EaseType.EaseOutQuart)));
		}

		/// <summary>
		/// Top swing: seven steps per node, totalling 0.5+0.25+0.55+0.2+0.55+0.3+0.75 = 3.1 s.
		/// _seqMove_T moves the vine +200, -400, +400 and -200, which also nets zero, over
		/// 0.5+0.75+0.75+1.05 = 3.05 s.
		/// </summary>
		private void setSwing_Top()
		{
			_seqNode0[0] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode0[0].Append(HOTween.To(_vineNode[0].transform, 0.5f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 20)).Ease(EaseType.EaseOutQuad)));
			_seqNode0[0].Append(HOTween.To(_vineNode[0].transform, 0.25f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 15)).Ease(EaseType.EaseOutCubic)));
			_seqNode0[0].Append(HOTween.To(_vineNode[0].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -34)).Ease(EaseType.Linear)));
			_seqNode0[0].Append(HOTween.To(_vineNode[0].transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 320)).Ease(EaseType.EaseOutCubic)));
			_seqNode0[0].Append(HOTween.To(_vineNode[0].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 410.4f)).Ease(EaseType.Linear)));
			_seqNode0[0].Append(HOTween.To(_vineNode[0].transform, 0.3f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 40)).Ease(EaseType.EaseOutCirc)));
			_seqNode0[0].Append(HOTween.To(_vineNode[0].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqNode1[0] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode1[0].Append(HOTween.To(_vineNode[1].transform, 0.5f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -10)).Ease(EaseType.EaseOutQuad)));
			_seqNode1[0].Append(HOTween.To(_vineNode[1].transform, 0.25f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 365)).Ease(EaseType.EaseOutCubic)));
			_seqNode1[0].Append(HOTween.To(_vineNode[1].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 7.7f)).Ease(EaseType.Linear)));
			_seqNode1[0].Append(HOTween.To(_vineNode[1].transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -12.8f)).Ease(EaseType.EaseOutCubic)));
			_seqNode1[0].Append(HOTween.To(_vineNode[1].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 368.8f)).Ease(EaseType.Linear)));
			_seqNode1[0].Append(HOTween.To(_vineNode[1].transform, 0.3f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 18.5f)).Ease(EaseType.EaseOutCirc)));
			_seqNode1[0].Append(HOTween.To(_vineNode[1].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqNode2[0] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode2[0].Append(HOTween.To(_vineNode[2].transform, 0.5f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -20)).Ease(EaseType.EaseOutQuad)));
			_seqNode2[0].Append(HOTween.To(_vineNode[2].transform, 0.25f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 384.5f)).Ease(EaseType.EaseOutCubic)));
			_seqNode2[0].Append(HOTween.To(_vineNode[2].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 28.3f)).Ease(EaseType.Linear)));
			_seqNode2[0].Append(HOTween.To(_vineNode[2].transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -19)).Ease(EaseType.EaseOutCubic)));
			_seqNode2[0].Append(HOTween.To(_vineNode[2].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 351)).Ease(EaseType.Linear)));
			_seqNode2[0].Append(HOTween.To(_vineNode[2].transform, 0.3f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 382.2f)).Ease(EaseType.EaseOutCirc)));
			_seqNode2[0].Append(HOTween.To(_vineNode[2].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqNode3[0] = new Sequence(new SequenceParms().AutoKill(false));
			_seqNode3[0].Append(HOTween.To(_vineNode[3].transform, 0.5f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -30)).Ease(EaseType.EaseOutQuad)));
			_seqNode3[0].Append(HOTween.To(_vineNode[3].transform, 0.25f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 394)).Ease(EaseType.EaseOutCubic)));
			_seqNode3[0].Append(HOTween.To(_vineNode[3].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 12.2f)).Ease(EaseType.Linear)));
			_seqNode3[0].Append(HOTween.To(_vineNode[3].transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, -25)).Ease(EaseType.EaseOutCubic)));
			_seqNode3[0].Append(HOTween.To(_vineNode[3].transform, 0.55f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 347)).Ease(EaseType.Linear)));
			_seqNode3[0].Append(HOTween.To(_vineNode[3].transform, 0.3f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 379.6f)).Ease(EaseType.EaseOutCirc)));
			_seqNode3[0].Append(HOTween.To(_vineNode[3].transform, 0.75f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutBack)));
			
			_seqMove_T = new Sequence(new SequenceParms().AutoKill(false));
			_seqMove_T.Append(HOTween.To(_go.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(200, 0, 0), true).Ease(EaseType.EaseOutQuad)));
			_seqMove_T.Append(HOTween.To(_go.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(-400, 0, 0), true).Ease(EaseType.EaseOutQuart)));
			_seqMove_T.Append(HOTween.To(_go.transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(400, 0, 0), true).Ease(EaseType.Linear)));
			_seqMove_T.Append(HOTween.To(_go.transform, 1.05f, new TweenParms().Prop("localPosition", new Vector3(-200, 0, 0), true).Ease(EaseType.EaseInOutCubic)));
		}
		#endregion
		
		/// <summary>
		/// Called by cs_BonusGameTarzan.Reset and by playSwing; it only runs init.
		/// </summary>
		public void reset()
		{
			init();
		}
	};
	
	/// <summary>
	/// Splash built from two PackedSprite children, water and wave, which stay invisible (alpha 0)
	/// between effects.
	/// </summary>
	public class Water
	{
		private GameObject _water;
		private GameObject _wave;
		private PackedSprite _waterScript;
		private PackedSprite _waveScript;
		
		public void create(GameObject Go)
		{
			_water = Go.transform.Find("water").gameObject;
			_wave = Go.transform.Find("wave").gameObject;
			
			_waterScript = _water.transform.GetComponent<PackedSprite>();
			_waveScript = _wave.transform.GetComponent<PackedSprite>();
			
			init();
		}
		
		private void init()
		{
			// Hidden start pose: the water is squashed to half height, the wave is shrunk to 0.8,
			// and both are transparent.
			_water.transform.localScale = new Vector3(0.85f, 0.5f, 0);
			_waterScript.Color = new Color(1f, 1f, 1f, 0);
			
			_wave.transform.localScale = new Vector3(0.8f, 0.8f, 0);
			_waveScript.Color = new Color(1f, 1f, 1f, 0);
		}
		
		/// <summary>
		/// Phase one. Over 0.15 s the water stretches from half to full height and the wave grows
		/// to full size while both fade in. Completion of the wave's colour tween starts phase two.
		/// </summary>
		public void showWaterEffect()
		{
			HOTween.To(_water.transform, 0.15f, new TweenParms().Prop("localScale", new Vector3(0.85f, 1f, 0)).Ease(EaseType.EaseInOutQuart));
			HOTween.To(_waterScript, 0.15f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)).Ease(EaseType.EaseInOutQuart));
			
			HOTween.To(_wave.transform, 0.15f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 0)).Ease(EaseType.EaseInOutQuart));
			HOTween.To(_waveScript, 0.15f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)).Ease(EaseType.EaseInOutQuart).OnComplete(showWaterEffectCallBack));
		}
		
		/// <summary>
		/// Phase two. The water widens to 1.2 and fades out over 0.2 s, while the wave spreads to
		/// 1.5 wide and fades out over 0.3 s.
		/// </summary>
		private void showWaterEffectCallBack()
		{
			HOTween.To(_water.transform, 0.2f, new TweenParms().Prop("localScale", new Vector3(1.2f, 0.75f, 0)).Ease(EaseType.EaseInQuad));
			HOTween.To(_waterScript, 0.2f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0)).Ease(EaseType.EaseInQuad));
			
			HOTween.To(_wave.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.5f, 1f, 0)).Ease(EaseType.Linear));
			HOTween.To(_waveScript, 0.3f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0)).Ease(EaseType.Linear).OnComplete(showWaterEffectCallBack).OnComplete(reset));
		
		}

		public void reset()
		{
			init();
		}
	};	

	/// <summary>
	/// A fish that leaps out of the water to the hero's grip height, plus a ripple that keeps
	/// looping after the leap until reset.
	/// </summary>
	public class Fish
	{
		private GameObject _fish;
		private GameObject _wave;
		private PackedSprite _fishScript;
		private PackedSprite _waveScript;		
		
		/// <summary>
		/// Leap phases in seconds: rise, spin at the top, and drop.
		/// </summary>
		private float _fishJumpUpTime = 0.3f;
		private float _fishJumpTurnTime = 0.2f;
		private float _fishJumpDownTime = 0.3f;		
	
		public float fishJumpUpTime
		{
			get
			{
				return _fishJumpUpTime;
			}
		}
		
		/// <summary>
		/// Time from the top of the leap to the end of the drop: 0.2 + 0.3 = 0.5 s.
		/// </summary>
		public float fishJumpDownFinTime
		{
			get
			{
				return _fishJumpTurnTime + _fishJumpDownTime;
			}
		}
		
		public void create(GameObject Go)
		{
			_fish = Go.transform.Find("fish").gameObject;
			_wave = Go.transform.Find("wave").gameObject;
			
			_fishScript = _fish.transform.GetComponent<PackedSprite>();
			_waveScript = _wave.transform.GetComponent<PackedSprite>();
			
			init();
		}
	
		/// <summary>
		/// Start pose: tilted -55 degrees, below the water at (-170, -320) and invisible; the
		/// ripple is shrunk to 0.7 and transparent.
		/// </summary>
		private void init()
		{
			_fish.transform.localEulerAngles = new Vector3(0, 0, -55);
			_fish.transform.localPosition = new Vector3(-170, -320, 0);
			_fishScript.Color = new Color(1f, 1f, 1f, 0);
			
			_wave.transform.localScale = new Vector3(0.7f, 0.7f, 0);
            _waveScript.Color = new Color(1f, 1f, 1f, 0);	
		}
		
		/// <summary>
		/// atkAtX is the local y the fish leaps to: 190 for top, 80 for middle and -50 for bottom,
		/// while any other type leaves 0. reset runs first, so the leap starts from the init pose
		/// and the previous ripple loop is killed.
		/// </summary>
		public void attack(int atkType)
		{
			float atkAtX = 0;
			
			if(atkType == SWING_TYPE_TOP)
				atkAtX = 190;
			else if(atkType == SWING_TYPE_MIDDLE)
				atkAtX = 80;
			else if(atkType == SWING_TYPE_BOTTOM)
				atkAtX = -50;
			
			reset();
			
			_fishScript.PlayAnim(3);
			
			// Timeline: fade in 0.1 s, rise 0.3 s, spin to 440 degrees 0.2 s, drop to y -300 0.3
			// s, fade out 0.1 s (1.0 s in all). Two seconds later afterAttack runs and animation 1
			// plays, then animation 2 follows 0.3 s after that. AutoKill(true) discards the
			// sequence when done, so each attack builds a new one.
			Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
			seq.Append(HOTween.To(_fishScript, 0.1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f))));
			// x and z are read now, at build time, from the pose reset just set, so the leap is
			// purely vertical.
			seq.Append(HOTween.To(_fish.transform, _fishJumpUpTime, new TweenParms().Prop("localPosition", new Vector3(_fish.transform.localPosition.x, atkAtX, _fish.transform.localPosition.z)).Ease(EaseType.EaseOutQuad)));
			seq.Append(HOTween.To(_fish.transform, _fishJumpTurnTime, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 440)).Ease(EaseType.Linear)));
			seq.Append(HOTween.To(_fish.transform, _fishJumpDownTime, new TweenParms().Prop("localPosition", new Vector3(_fish.transform.localPosition.x, -300, _fish.transform.localPosition.z)).Ease(EaseType.Linear)));
			seq.Append(HOTween.To(_fishScript, 0.1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f))));
			seq.AppendInterval(2);
			seq.AppendCallback(afterAttack);
			seq.AppendCallback(palyFishAnim, 1);
			seq.AppendInterval(0.3f);
			seq.AppendCallback(palyFishAnim, 2);
			seq.Play();
		}
		
		/// <summary>
		/// Called by the sequence with the extra argument given to AppendCallback. The first
		/// parameter is cast to int as the animation index, so it must be a boxed int. The sprite
		/// is made opaque again because the leap ended with it faded out.
		/// </summary>
		private void palyFishAnim(TweenEvent data)
		{
			_fishScript.Color = new Color(1f, 1f, 1f, 1f);
			
			int fishAnimIndex = (int)((object[])data.parms)[0];
			_fishScript.PlayAnim(fishAnimIndex);
		}
		
		/// <summary>
		/// Puts the fish back at its start position with no tilt, unlike init's -55. It then starts
		/// two endless 0.8 s restart loops on the ripple, one fading it in and one growing it to
		/// full size, which run until reset kills them.
		/// </summary>
		private void afterAttack()
		{
			_fish.transform.localEulerAngles = new Vector3(0, 0, 0);
			_fish.transform.localPosition = new Vector3(-170, -320, 0);
            HOTween.To(_waveScript, 0.8f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f)).Loops(-1, LoopType.Restart));
            HOTween.To(_wave.transform, 0.8f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 0)).Ease(EaseType.Linear).Loops(-1, LoopType.Restart));
		}
		
		/// <summary>
		/// Kills tweens by target, which stops the endless ripple loops that afterAttack started.
		/// </summary>
		public void reset()
		{
			init();
			
			_fishScript.StopAnim();
			
			HOTween.Kill(_waveScript);
			HOTween.Kill(_wave.transform);
		}
	};
	#endregion
	
	#region
	private cs_BonusRewardTarzan _bonusRewardTarzan;
	/// <summary>
	/// One Vine and one BananaGrop per turn, indexed by _chooseTurn.
	/// </summary>
	private Vine[] _allVine = new Vine[3];
	private BananaGrop[] _allBananaGroup = new BananaGrop[3];
	/// <summary>
	/// Four stones, one more than the number of turns. _allStonePos holds each stone's start
	/// position, which Reset restores.
	/// </summary>
	private GameObject[] _allStone = new GameObject[4];

	private const int MAX_CHOOSE_TURN = 3;
	/// <summary>
	/// Turn index at which the swing fails. Reset sets it to -1, and ChangeStep's None step
	/// replaces that with the reward object's value before any swing. Example: a stop turn of 1
	/// lets turn 0 pass and fails turn 1, while 3 or more never fails and leads to Result.
	/// </summary>
	private int _stopTurn = MAX_CHOOSE_TURN;
	private int _curChooseType = -1;
	/// <summary>
	/// Scroll target x of all three background layers for each turn. After a successful swing, the
	/// layers ease a further 300 to the left (see moveBackBackground).
	/// </summary>
	private int[] _bgMoveTargetX = new int[] { -1280, - 2860, -4350 };
	private Vector3[] _allStonePos = new Vector3[]{
		new Vector3(-350, -250, 0),
		new Vector3(1315, -268, 0),
		new Vector3(2820, -250, 0),
		new Vector3(4680, 0, 0)
	};
	
	private GameObject _moveBg_F;
	private GameObject _moveBg_M;
	private GameObject _moveBg_B;
	private GameObject _tipsWord;
	private GameObject _tipsArrows;
	private GameObject _man;
	private GameObject _manEffect;
	private GameObject _ape;
	private GameObject _banana;
	private GameObject _boardScore;
	private GameObject _boardCount;
	
	private PackedSprite _manScript;
	private PackedSprite _manEffectScript;
	private PackedSprite _apeScript;
	
	private Water _water;
	private Fish _fish;
	private Status _status;
	
	// 已點擊松緊的次數
	private int _chooseTurn;
	/// <summary>
	/// Banana count of the chosen row for each turn, taken from the reward object.
	/// </summary>
	private int[] _eachTurnBanana;
	private bool _isLose;
	
	// TweenMove動畫用     
	private float _timeJumpStartUp = 0.25f;	
	private float _timeJumpStartDown = 0.25f;	
	
	// 背景位移用
	private float _bgMoveX;
	/// <summary>
	/// Running sum of every ScoreJump payout shown on the score board.
	/// </summary>
	private int _totalScore;
	/// <summary>
	/// Bananas hit so far in this round, capped by the reward object in TriggerAction.
	/// </summary>
	private int _getBananaNum = 0;
	#endregion

	/// <summary>
	/// Runs only when nothing has called Init yet. It starts the game with fixed test parameters
	/// and a random gamePlay from 1 to 5, because the int overload of Random.Range excludes 6.
	/// </summary>
	void Start()
	{ 
		if(!_isCreate)
		{
			int gameLevel = 1;
			int[] rewardParams = new int[]{800, 4, 100, 8};
			int containerNum = 10;
			
			Init(gameLevel, UnityEngine.Random.Range(1, 6), rewardParams, containerNum);
		}
	}
	
	/// <summary>
	/// Builds the scene wrappers once; _isCreate stops Init and Start from building twice. Every
	/// object is found by a fixed path under the _foreground, _middle and _background roots, so
	/// renaming a scene object breaks this method.
	/// </summary>
	public override void Create()
	{
		_isStart = false;
		_isCreate = true;
		
		HOTween.Init(true, true, true);
		
		// MAX_CHOOSE_TURN must match the Vine0..Vine2 and BananaAnchor0..BananaAnchor2 scene
		// objects and the three-slot arrays.
		for(int i = 0; i < MAX_CHOOSE_TURN; i++)
		{
			_allVine[i] = new Vine();
			_allVine[i].create((_middle.transform.Find("MoveObj/Vine" + i.ToString())).gameObject);
		}
		
		for(int i = 0; i < MAX_CHOOSE_TURN; i++)
		{
			_allBananaGroup[i] = new BananaGrop();
			// Each banana group clones the single Banana template into its own anchor.
			_allBananaGroup[i].create((_middle.transform.Find("MoveObj/BananaAnchor" + i.ToString())).gameObject,
				(_middle.transform.Find("Banana")).gameObject);
		}
		
		_water = new Water();
		_water.create((_middle.transform.Find("Water")).gameObject);
		
		_fish = new Fish();
		_fish.create((_middle.transform.Find("Fish")).gameObject);

		// 前景和中景的移動物背景                                
		_moveBg_F = _foreground.transform.Find("MoveBg").gameObject;
		_moveBg_M = _middle.transform.Find("MoveObj").gameObject;
		_moveBg_B = _background.transform.Find("MoveBg").gameObject;	
		
		for(int i = 0; i < _allStone.Length; i++)
			_allStone[i] = _moveBg_B.transform.Find("Stone/Stone" + i.ToString()).gameObject;

		_man = _middle.transform.Find("MoveObj/Man").gameObject;
		_manEffect = _man.transform.Find("effect").gameObject;
		
		_ape = _middle.transform.Find("MoveObj/Ape").gameObject;		
		_banana = _middle.transform.Find("Banana").gameObject;

		_tipsArrows = _foreground.transform.Find("TipsArrows").gameObject;
		_tipsWord = _foreground.transform.Find("TipsWord").gameObject;
		
		_tipsWord.transform.localPosition = Vector3.zero;
		
		_moveBg_F.transform.localPosition = Vector3.zero;
		_moveBg_M.transform.localPosition = Vector3.zero;
		_moveBg_B.transform.localPosition = Vector3.zero;
		
		_man.transform.localPosition = new Vector3(-300f, -80f, -10f);
	
		_manEffect.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		_manEffect.transform.localPosition = new Vector3(-20, 25, 10);
	
		_manScript = _man.GetComponent<PackedSprite>();
		_apeScript = _ape.GetComponent<PackedSprite>();
		_manEffectScript = _manEffect.GetComponent<PackedSprite>();
		_manEffectScript.Color = new Color(1f, 1f, 1f, 0);
		
		_ape.SetActive(false);
		_tipsArrows.SetActive(false);
		showTips(false);
		
		GameObject scoreBoard = _foreground.transform.Find("ScoreBoard/AnchorTotalScore").gameObject;
		// Two copies of the _score template are made: one for the running total and one for the
		// banana count.
		_boardScore = GameObject.Instantiate(_score) as GameObject;
		_boardScore.transform.parent = scoreBoard.transform;
		_boardScore.transform.localPosition = Vector3.zero;
		_boardScore.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
		
		ShowScore(_boardScore, 0);
		
		GameObject countBord = _foreground.transform.Find("ScoreBoard/AnchorBananaCount").gameObject;
		_boardCount = GameObject.Instantiate(_score) as GameObject;
		_boardCount.transform.parent = countBord.transform;
		_boardCount.transform.localPosition = Vector3.zero;
		_boardCount.transform.localScale = Vector3.one;
		
		ShowScore(_boardCount, 0);
	}
	
	/// <summary>
	/// Creates the scene on first use, then a fresh reward object for this round, before the base
	/// Init runs.
	/// </summary>
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		if(!_isCreate)
		{
			Create();
		}
		
		_bonusRewardTarzan = new cs_BonusRewardTarzan(gameLevel, gamePlay, rewardParams, maxContainerNum);
		
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
	}
	
	/// <summary>
	/// Only a Down touch in Choose does anything. The touched object's name must hold an integer
	/// from its seventh character on, expected to be 0 to 2, and that integer becomes
	/// _curChooseType. The current turn's bananas are laid out before the Swing step starts.
	/// </summary>
	public override void TouchAction(cs_TouchBoxParam Param)
	{
		if(_status != Status.Choose)
			return;
		
		switch (Param._mouseMode)
		{
		case "Drag":
			break;
			
		case "Down":
			_curChooseType = int.Parse(Param._gameObject.name.Substring(6));
			_allBananaGroup[_chooseTurn].showBanana(_curChooseType, _eachTurnBanana[_chooseTurn]);	
			// StartCoroutine runs ChangeStep up to its first yield at once. _status therefore
			// becomes Swing before this returns, and further taps are ignored.
			StartCoroutine(ChangeStep(Status.Swing));	
			break;
			
		case "Up":
			break;
		}
	}
	
	/// <summary>
	/// Counts bananas hit during a swing, capped at the reward object's GetBananaNum. Only Enter
	/// events count, and only on objects whose first six characters are "banana"; every trigger
	/// object reaching this point needs a name at least six characters long.
	/// </summary>
	public override void TriggerAction(cs_TriggerBoxParam param)
	{
		if(_status != Status.Swing)
			return;

		if(_getBananaNum >= _bonusRewardTarzan.GetBananaNum())
			return;
		
		if(param._triggerMode.Equals("Enter"))
		{
			if(param._gameObject.name.Substring(0, 6) == "banana")
			{
				if(GameConfig.DEBUG)
					Debug.Log("被撞到!!! 目前香蕉數量 = " + _getBananaNum);
				
				// The banana is hidden so it cannot be counted twice. ScoreJump reads
				// _getBananaNum before the increment, so the first banana scores GetScore(0) while
				// the count board shows 1.
				param._gameObject.SetActive(false);
				ScoreJump(false);
				_getBananaNum++;
			}
		}
	}
	
	/// <summary>
	/// Entry point of a round. It starts the coroutine chain at None, which reads the stop turn and
	/// banana counts.
	/// </summary>
	public override void Play()
	{
		_isStart = true;
		_status = Status.None;
		
		StartCoroutine(ChangeStep(_status));
	}
	
	/// <summary>
	/// Shows the final score and line bet, sends the collected total, and then starts the
	/// CheckSkipEnd coroutine by name.
	/// </summary>
	public override void End()
	{
		_bonusGame_info.SetEndInfo(_bonusRewardTarzan.GetPlayerGotScore(), _bonusRewardTarzan.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardTarzan.GetPlayerNowTotalReward());
		
		_isStart = false;
		StartCoroutine("CheckSkipEnd");
	}

	/// <summary>
	/// Reset runs before the reward object is released. The leave message still reads the object's
	/// total, so the null assignment has to stay after the send.
	/// </summary>
	public override void Close()
	{
		Reset();

		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardTarzan.GetPlayerNowTotalReward());
		
		_bonusRewardTarzan = null;
		cs_slot_main.getInstance.ShowSlot();
	}
	
	/// <summary>
	/// Returns every moving part and counter to its start. StopAllCoroutines runs first, so no
	/// pending ChangeStep step can act on the cleared state.
	/// </summary>
	public override void Reset()
	{
		StopAllCoroutines();
		
		_moveBg_F.transform.localPosition = Vector3.zero;
		_moveBg_M.transform.localPosition = Vector3.zero;
		_moveBg_B.transform.localPosition = Vector3.zero;
		
		_man.transform.localPosition = new Vector3(-300f, -80f, -10f);
		_man.transform.localEulerAngles = Vector3.zero;

		_manEffect.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		_manEffect.transform.localPosition = new Vector3(-20, 25, 10);
		
		_ape.SetActive(false);
		_ape.transform.Find("effect").gameObject.SetActive(false);
		
		_manScript.Color = new Color(1f, 1f, 1f, 1);
		_manEffectScript.Color = new Color(1f, 1f, 1f, 0);
		
		_manScript.StopAnim();
		_apeScript.StopAnim();
		
		for(int i = 0; i < 3; i++)
		{
			_allVine[i].reset();
		}
		
		for(int i = 0; i < 3; i++)
		{
			_allBananaGroup[i].reset();
		}
		
		for(int i = 0; i < _allStone.Length; i++)
			_allStone[i].transform.localPosition = _allStonePos[i];
		
		showTips(false);	
		
		_water.reset();
		_fish.reset();

		_chooseTurn = 0;
		_stopTurn = -1;
		_isLose = false;
		_curChooseType = -1;
		
		_bgMoveX = 0;
		_totalScore = 0;
		_getBananaNum = 0;
		
		ShowScore(_boardScore, 0);
		ShowScore(_boardCount, 0);
		
		_bonusGame_info.SetStartInfo();
	}
	
	public override void SetAutoEndScore()
	{
		_bonusRewardTarzan.SetPlayerAutoScore();
	}
	
	
	#region private
	/// <summary>
	/// State machine for the round. Each step sets _status first, then does its work, then starts
	/// the next step as a new coroutine instead of returning to a caller.
	/// </summary>
	private IEnumerator ChangeStep(Status stu)
	{
		_status = stu;
		switch(stu)
		{
		case Status.None:
			_manScript.PlayAnim("stay");
			
			for(int i = 0; i < MAX_CHOOSE_TURN; i++)
			{
				_allVine[i].swing_normal();
			}
			
			// Read once per round. _stopTurn and _eachTurnBanana must be set here, before the
			// first Choose uses them.
			_stopTurn = _bonusRewardTarzan.GetStopTurn();
			_eachTurnBanana = _bonusRewardTarzan.GetEachTurnBanana();
			
			// The ape appears only for story IDs 4 and 5, but its mood animation below is set for
			// every story.
			if(_bonusRewardTarzan.GetGameStoryID() == 4)
			{
				_ape.SetActive(true);
            }
			else if(_bonusRewardTarzan.GetGameStoryID() == 5)
			{
				_ape.SetActive(true);
            }
			
			// 香蕉數量少於15時顯示生氣動畫
			if(_bonusRewardTarzan.GetBananaNum() < 15)
			{               
				playApeAction(false);
            }
			// 反之顯示快樂
			else
			{
                playApeAction(true);
            }
			
			showTips(true);
			
			// The tips stay fully visible for 0.5 s, then fade over 1 s before Choose begins.
			yield return new WaitForSeconds(0.5f);
			
			showTips(false, 1f);
			yield return new WaitForSeconds(1f);
			
			StartCoroutine(ChangeStep(Status.Choose));
			break;
			
		case Status.Choose:
			_tipsArrows.SetActive(true);
			break;
			
		case Status.Swing:
			// No choice recorded (-1) sends the flow back to Choose without swinging.
			if(_curChooseType == -1)
			{
				StartCoroutine(ChangeStep(Status.Choose));
			}

			else
			{
				_tipsArrows.SetActive(false);
				
				// Example: with a stop turn of 2, turns 0 and 1 succeed and turn 2 sets _isLose.
				if(_chooseTurn >= _stopTurn)
				{
					_isLose = true;
				}
				
				// Timing: the jump takes 0.25 + 0.25 s, then the wait is swingDownTime (2.05 s)
				// while the hero is on the vine. tarzanJumpFinish and moveBackground then start
				// together, and both last 2 s.
				tarzanJumpStart();
				yield return new WaitForSeconds(_timeJumpStartUp + _timeJumpStartDown);
				
				yield return new WaitForSeconds(_allVine[_chooseTurn].swingDownTime);
				
				tarzanJumpFinish();
				moveBackground();
				
				if(!_isLose)
				{
					// Waits for the 2 s landing path and scroll plus 0.25 s, then takes the 0.5 s
					// step back before the next turn.
					yield return new WaitForSeconds(2.25f);
					
					moveBackBackground();
					yield return new WaitForSeconds(0.5f);
					
					StartCoroutine(ChangeStep(Status.MoveBg));
				}
				else
				{
					// Failure path: the next stone shifts 100 to the right, then the fish, splash
					// and fall are staged with fixed waits. The fall sequence itself spans about
					// 1.2 s.
					moveNextStone();
					yield return new WaitForSeconds(1f);
					
					callFishAttack();
					callWaterEffect();
					yield return new WaitForSeconds(0.3f);
					
					tarzanBeforeFall();
					tarzanFall();
					yield return new WaitForSeconds(0.6f);
					
					callWaterEffect();
					yield return new WaitForSeconds(0.1f);
					callWaterEffect();
					
					yield return new WaitForSeconds(3f);
					
					StartCoroutine(ChangeStep(Status.Gameover));
				}
			}
			
			break;
			
		case Status.MoveBg:
			// Advances the turn. After the third turn the round goes to Result, which pays the
			// pass score.
			_chooseTurn++;
			
			if(_chooseTurn < MAX_CHOOSE_TURN)
			{
				StartCoroutine(ChangeStep(Status.Choose));
			}
			else
			{
				StartCoroutine(ChangeStep(Status.Result));
			}
			
			break;
			
		case Status.Result:
			// The pass score is added on top of the banana scores.
			ScoreJump(true);

			if(_bonusRewardTarzan.GetBananaNum() < 15)   
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
			}
			else
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);				
			}
			
			yield return new WaitForSeconds(2f);
			
			StartCoroutine(ChangeStep(Status.Gameover));			
			break;
			
		case Status.Gameover:
			yield return new WaitForSeconds(1f);
			End();
			break;
		}
		
		yield return new WaitForSeconds(0.2f);
	}
	
	/// <summary>
	/// Fades the tip text to alpha 1 or 0 over time seconds. With the default of 0 the change takes
	/// effect at once.
	/// </summary>
	private void showTips(bool isShow, float time = 0)
	{
		int alpha = isShow == true? 1 : 0;
		PackedSprite ps = _tipsWord.GetComponent<PackedSprite>();
        HOTween.To(ps, time, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, alpha)).Ease(EaseType.Linear));	
	}
	
	/// <summary>
	/// Pays one score pop. With isPassScore false it scores the banana at index _getBananaNum; with
	/// true it pays the round's pass score. Either way the amount is added to _totalScore and to
	/// the reward object and the total board is refreshed, but only banana pops update the count
	/// board.
	/// </summary>
	private void ScoreJump(bool isPassScore = false)
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 4), false);		
		
		int getScore;
		if(!isPassScore)
        {
			getScore = _bonusRewardTarzan.GetScore(_getBananaNum);
        }
        else
		{
			getScore = _bonusRewardTarzan.GetPassScore();
		}
		
		GameObject jumpScoreAnchor = _foreground.transform.Find("ScoreBoard/AnchorJumpScore").gameObject;	
		GameObject scroeObj = (GameObject)Instantiate(_score);
		scroeObj.transform.parent = jumpScoreAnchor.transform;
		scroeObj.transform.localScale = Vector3.one;
		scroeObj.transform.localPosition = Vector3.one;
		SetScoreColor(scroeObj, 0);
		
		ShowScore(scroeObj, getScore, "WestEffectPop");
		
		if(!isPassScore)
        {
			ShowScore(_boardCount, _getBananaNum+1);
        }

		_totalScore += getScore;		
		_bonusRewardTarzan.AddPlayerGotScore(getScore);
		ShowScore(_boardScore, _totalScore);
	}
	
	
	/// <summary>
	/// Jump height depends on the grip: 250 for top, 125 for middle, 0 for bottom. Adding _bgMoveX
	/// cancels the MoveObj scroll: after turn 0, _bgMoveX is 1580 and MoveObj sits at -1580, so
	/// -135 + 1580 brings the hero back to -135 on screen. The sequence reaches cb_callVineSwing
	/// after 0.25 + 0.25 + 0.1 = 0.6 s.
	/// </summary>
	private void tarzanJumpStart()
	{
		_manScript.PlayAnim("jump");
	
		float jumpPos = 0;

		// 跳躍位置
		if(_curChooseType == SWING_TYPE_TOP)
		{
			jumpPos = 250;
        }
		else if(_curChooseType == SWING_TYPE_MIDDLE)
		{
			jumpPos = 125;
		}
		else if(_curChooseType == SWING_TYPE_BOTTOM)
		{
			jumpPos = 0;
        }
		
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		seq.Append(HOTween.To(_man.transform, _timeJumpStartUp, new TweenParms().Prop("localPosition", new Vector3(-135 + _bgMoveX, jumpPos, _man.transform.localPosition.z)).Ease(EaseType.Linear)));
		seq.Append(HOTween.To(_man.transform, _timeJumpStartDown, new TweenParms().Prop("localPosition", new Vector3(-30 + _bgMoveX, jumpPos - 50, _man.transform.localPosition.z)).Ease(EaseType.Linear)));		
		seq.AppendInterval(0.1f);
		seq.AppendCallback(cb_callVineSwing);
		seq.Play();
	}
	
	/// <summary>
	/// Parents the hero to node _curChooseType + 1 (node1 for top, node2 for middle, node3 for
	/// bottom) so he rides the swing. The local pose is the same for all three grips.
	/// </summary>
	private void cb_callVineSwing()
	{
		_manScript.PlayAnim("jumpDown");
		
		int y = -100;

		// 抓藤蔓位置
		if(_curChooseType == SWING_TYPE_TOP)
        {
			y = -70;
        }
		else if(_curChooseType == SWING_TYPE_BOTTOM)
        {
			y = -120;
        }

		_man.transform.parent = _allVine[_chooseTurn].vineNode[_curChooseType + 1].transform;
		_man.transform.localPosition = new Vector3(-58f, -55f, 0);
		_man.transform.localEulerAngles = new Vector3(0, 0, 30);
		
		_allVine[_chooseTurn].playSwing(_curChooseType);
	}
	
	/// <summary>
	/// Moves the hero back under MoveObj and flies him along a curved three-point path over 2 s.
	/// Every path ends at (1280 + add, -80), and higher grips take higher arcs. add is the current
	/// vine's original local x, so the path follows whichever vine was used. Any type other than
	/// top or middle takes the bottom path.
	/// </summary>
	private void tarzanJumpFinish()
	{
		_manScript.PlayAnim("jumpFinish");
		_man.transform.parent = _middle.transform.Find("MoveObj").gameObject.transform;
		float add = _allVine[_chooseTurn].goOriPos.x;

		Vector3[] pathTop = new Vector3[3];
		pathTop[0] = new Vector3(610 + add, 300, -10);
		pathTop[1] = new Vector3(976 + add, 277, -10);
		pathTop[2] = new Vector3(1280 + add, -80, -10);

		Vector3[] pathMiddle = new Vector3[3];
		pathMiddle[0] = new Vector3(610 + add, 150, -10);
		pathMiddle[1] = new Vector3(1034 + add, 115, -10);
		pathMiddle[2] = new Vector3(1280 + add, -80, -10);

		Vector3[] pathBottom = new Vector3[3];
		pathBottom[0] = new Vector3(610 + add, 50, -10);
		pathBottom[1] = new Vector3(879 + add, 17, -10);
		pathBottom[2] = new Vector3(1280 + add, -80, -10);

		Vector3[] path;
		if(_curChooseType == SWING_TYPE_TOP)
        {
			path = pathTop;
        }
		else if(_curChooseType == SWING_TYPE_MIDDLE)
        {
			path = pathMiddle;
        }
		else
		{
			path = pathBottom;
		}

		// The rotation eases back to 0 along with the path; on completion the stay animation
		// plays.
		HOTween.To(_man.transform, 2f, new TweenParms().Prop("localPosition", new PlugVector3Path(path, PathType.Curved)).Ease(EaseType.Linear).Prop("localEulerAngles", new Vector3(0, 0, 0)).OnComplete(cb_jumpFinishCallBack));
	}

	private void cb_jumpFinishCallBack()
	{
		_manScript.PlayAnim("stay");
	}
	
	/// <summary>
	/// Kills the landing path and the scroll mid-flight so the hero stops in the air. It then
	/// pushes him to 230 beyond the distance the back layer has scrolled.
	/// </summary>
	private void tarzanBeforeFall()
	{
		_man.transform.parent = _middle.transform.Find("MoveObj").gameObject.transform;
		HOTween.Kill(_man.transform);
		HOTween.Kill(_moveBg_F.transform);
		HOTween.Kill(_moveBg_M.transform);
		HOTween.Kill(_moveBg_B.transform);
		
		float x = Mathf.Abs(_moveBg_B.transform.localPosition.x);
		HOTween.To(_man.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(230 + x, _man.transform.localPosition.y, -10)).Ease(EaseType.EaseOutQuart));
	}

	/// <summary>
	/// Sequence: shows the bite effect instantly through a zero-duration tween and plays bitten,
	/// waits 0.5 s, hides the effect and starts the fall. After 0.6 s more it fades the hero out
	/// over 0.1 s and splashes.
	/// </summary>
	private void tarzanFall()
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 3), false);
		
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		seq.Append(HOTween.To(_manEffectScript, 0f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 1f))));
		seq.AppendCallback(playBittenAnim);		
		seq.AppendInterval(0.5f);
		
		seq.Append(HOTween.To(_manEffectScript, 0f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0))));
		seq.AppendCallback(fallingToWater);
		seq.AppendInterval(0.6f);

		seq.Append(HOTween.To(_manScript, 0.1f, new TweenParms().Prop("Color", new Color(1f, 1f, 1f, 0f))));
		seq.AppendCallback(callWaterEffect);
		
		seq.Play();
	}
	
	/// <summary>
	/// Nudges the next stone 100 to the right of its start; the guard returns once _chooseTurn is 3
	/// or more. Example: on turn 0, stone 1 moves from x 1315 to 1415.
	/// </summary>
	private void moveNextStone()
	{
		if(_chooseTurn >= (_allStone.Length - 1))
        {
			return;
        }

		int curStoneIndex = _chooseTurn + 1;
        _allStone[curStoneIndex].transform.localPosition = new Vector3(_allStonePos[curStoneIndex].x + 100, _allStonePos[curStoneIndex].y, _allStonePos[curStoneIndex].z);	
	}

	/// <summary>
	/// Plays the bitten animation, eases the hero's rotation back to 0 over 0.5 s and grows the
	/// bite effect to full size.
	/// </summary>
	private void playBittenAnim()
	{
		_manScript.PlayAnim("bitten");

		float x = Mathf.Abs(_moveBg_B.transform.localPosition.x);
		HOTween.To(_man.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(_man.transform.localPosition.x, _man.transform.localPosition.y, -10)).Ease(EaseType.EaseOutQuart));		
		HOTween.To(_man.transform, 0.5f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 0)).Ease(EaseType.EaseOutQuart));
		
		HOTween.To(_manEffect.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)));
	}
	
	/// <summary>
	/// Over 0.8 s the hero turns upside down (180 degrees) and drops to y -280, keeping his x.
	/// </summary>
	private void fallingToWater()
	{
		HOTween.To(_man.transform, 0.8f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 180)).Ease(EaseType.Linear));
		HOTween.To(_man.transform, 0.8f, new TweenParms().Prop("localPosition", new Vector3(_man.transform.localPosition.x, -280, -10)).Ease(EaseType.Linear));

	}

	/// <summary>
	/// All three layers tween to the same target over 2 s, so they scroll in lockstep. Turn 0 goes
	/// to x -1280, turn 1 to -2860 and turn 2 to -4350.
	/// </summary>
	private void moveBackground()
	{
		TweenParms plus = new TweenParms();
		plus.Prop("localPosition", new Vector3(_bgMoveTargetX[_chooseTurn], 0, 5));
		plus.Ease(EaseType.Linear);

		float timeLevel = 2f;

		HOTween.To(_moveBg_F.transform, timeLevel, plus);
		HOTween.To(_moveBg_M.transform, timeLevel, plus);
		HOTween.To(_moveBg_B.transform, timeLevel, plus);
	}
	
	/// <summary>
	/// After a successful swing, the layers ease a further 300 to the left over 0.5 s, and _bgMoveX
	/// records the absolute offset used by the next jump. Example: turn 1 ends at -3160, which
	/// gives 3160. Turn 2 is skipped because no jump follows it.
	/// </summary>
	private void moveBackBackground()
	{
		if(_chooseTurn == 2)
			return;
		
		TweenParms plus = new TweenParms();
		plus.Prop("localPosition", new Vector3(_bgMoveTargetX[_chooseTurn] - 300, 0, 5));
		plus.Ease(EaseType.Linear);
		
		float timeLevel = 0.5f;
		
		HOTween.To(_moveBg_F.transform, timeLevel, plus);
		HOTween.To(_moveBg_M.transform, timeLevel, plus);
		HOTween.To(_moveBg_B.transform, timeLevel, plus);
		
		_bgMoveX = Mathf.Abs(_bgMoveTargetX[_chooseTurn] - 300);
	}
	
	private void callWaterEffect()
	{
		_water.showWaterEffect();
	}
	
	private void callFishAttack()
	{
		_fish.attack(_curChooseType);
	}
	
	/// <summary>
	/// True shows the effect child and the happy animation; false hides the effect and plays angry.
	/// </summary>
	private void playApeAction(bool isWin)
	{
		if(isWin)
		{
			_ape.transform.Find("effect").gameObject.SetActive(true);
			_apeScript.PlayAnim("happy");
        }
        else
        {
			_ape.transform.Find("effect").gameObject.SetActive(false);
			_apeScript.PlayAnim("angry");
        }
	}
	#endregion
	
	/// <summary>
	/// Fifteen banana clones in three rows of five at fixed positions, with row 0 the highest. Each
	/// turn shows a random subset in every row.
	/// </summary>
	public class BananaGrop
	{
		private const int MAX_ROW_NUM = 3;
		private const int MAX_BNANANA_AROW = 5;
		private GameObject[,] _allBanana = new GameObject[MAX_ROW_NUM, MAX_BNANANA_AROW];
		private const int Z_BANANA = -25;
		
		private Vector3[] _rowPos0 = new Vector3[]{
			new Vector3(708, 280, -25),
			new Vector3(800, 290, -25),
			new Vector3(875, 280, -25),
			new Vector3(942, 269, -25),
			new Vector3(1013, 246, -25)
		};
		
		private Vector3[] _rowPos1 = new Vector3[]{
			new Vector3(706, 175, -25),
			new Vector3(777, 167, -25),
			new Vector3(852, 162, -25),
			new Vector3(922, 148, -25),
			new Vector3(985, 125, -25)
		};
		
		private Vector3[] _rowPos2 = new Vector3[]{
			new Vector3(706, 30, -25),
			new Vector3(777, 31, -25),
			new Vector3(848, 17, -25),
			new Vector3(919, -2, -25),
			new Vector3(985, -19, -25)
		};
		
		/// <summary>
		/// Clones are named banana_row_col, which TriggerAction's "banana" prefix check matches,
		/// and they start hidden.
		/// </summary>
		public void create(GameObject anchor, GameObject bananaBase)
		{
			List<Vector3[]> allPos = new List<Vector3[]>();
			allPos.Add(_rowPos0);
			allPos.Add(_rowPos1);
			allPos.Add(_rowPos2);
			
			for(int i = 0; i < MAX_ROW_NUM; i++)
			{
				for(int j = 0; j < MAX_BNANANA_AROW; j++)
				{
					GameObject bananaClone = GameObject.Instantiate(bananaBase) as GameObject;
					bananaClone.transform.parent = anchor.transform;
					bananaClone.transform.localScale = Vector3.one;
					bananaClone.transform.localEulerAngles = Vector3.zero;
					bananaClone.name = "banana_" + i + "_" + j;
					
					Vector3[] posArray = allPos[i];
					Vector3 newPos = posArray[j];
					bananaClone.transform.localPosition = newPos;
					
					bananaClone.SetActive(false);
					_allBanana[i, j] = bananaClone;
				}
			}
		}
		
		/// <summary>
		/// The chosen row gets exactly num bananas and the other rows get other counts. Each row is
		/// fully hidden before its chosen slots are shown, so a new call replaces the previous
		/// layout.
		/// </summary>
		public void showBanana(int rowIndex, int num)
		{
			int[] eachRowNum = getEachRowNum(rowIndex, num);
			
			for(int i = 0; i < MAX_ROW_NUM; i++)
			{
				int[] targetIndex = getShowIndex(eachRowNum[i]);
				
				for(int j = 0; j < MAX_BNANANA_AROW; j++)
				{
					_allBanana[i, j].SetActive(false);
				}
				
				for(int j = 0; j < targetIndex.Length; j++)
				{
					_allBanana[i, targetIndex[j]].SetActive(true);
				}
			}
		}
		
		/// <summary>
		/// Draws the other rows' counts from 1 to 5 without repeats. targetNum is removed from the
		/// pool first, so when it lies in 1 to 5 all three rows get different counts. Example: with
		/// rowIndex 1 and target 3, rows 0 and 2 draw from {1, 2, 4, 5}, for instance 5 and 2,
		/// giving {5, 3, 2}.
		/// </summary>
		private int[] getEachRowNum(int rowIndex, int targetNum)
		{
			int[] randomNum = new int[3];
			
			List<int> numPool = new List<int>(){1, 2, 3, 4, 5};
			numPool.Remove(targetNum);
			
			string t = string.Empty;
			
			for(int i = 0; i < 3; i++)
			{
				if(i == rowIndex)
				{
					randomNum[i] = targetNum;
				}
				
				else
				{
					int randomIndex = UnityEngine.Random.Range(0, numPool.Count);
					
					randomNum[i] = numPool[randomIndex];
					numPool.Remove(randomNum[i]);
				}
				
				t += "  香蕉第" + i + "行，數量 = " + randomNum[i] + "。 ";
			}
			
			return randomNum;
		}
		
		/// <summary>
		/// Shuffles the five slot indices with five random swaps and returns the first num of them.
		/// num must be between 0 and 5, or the copy loop runs past the pool.
		/// </summary>
		private int[] getShowIndex(int num)
		{
			int[] pool = new int[]{0, 1, 2, 3, 4};

			for(int i = 0; i < pool.Length; i++)
			{
				int r1 = UnityEngine.Random.Range(0, 5);
				int r2 = UnityEngine.Random.Range(0, 5);
				
				int t = pool[r1];
				pool[r1] = pool[r2];
				pool[r2] = t;
			}

			string s = string.Empty;
			int[] returnIndex = new int[num]; 
			
			for(int i = 0; i < num; i++)
			{
				returnIndex[i] =  pool[i];
				s += "  香蕉第" + i + "個，索引 = " + returnIndex[i] + "。 ";
			}

			return returnIndex;
		}
		
		/// <summary>
		/// Hides all fifteen clones; showBanana lays out the next group.
		/// </summary>
		public void reset()
		{
			for(int i = 0; i < MAX_ROW_NUM; i++)
			{
				for(int j = 0; j < MAX_BNANANA_AROW; j++)
				{
					_allBanana[i, j].SetActive(false);
				}
			}
		}
	};
}
