/*
 * Drives a character sprite and a set of overlay effects (expanding circles, flying stars,
 * rotating light groups, falling paper) on child objects of this GameObject. Awake finds the child
 * sprites, hides the background and calls each effect's Init method, which caches children and
 * hides the effect's root; the Play methods require that step first. PlayMarioAnim chains sprite
 * clips through the sprite's completion delegate, with lastAnim recording the clip most recently
 * started. PlayEffectAnim starts an effect only when its lock flag is clear; the effect's last
 * HOTween completion callback hides its root and clears the lock. Paper groups are staggered by a
 * self-restarting 0.4 s sequence.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_mario_char_ctrl : MonoBehaviour
{
	private PackedSprite MarioPS;
	private PackedSprite _bgPS;
	
	private string lastAnim = string.Empty;
	
	// Use this for initialization
	void Awake ()
	{
		MarioPS = gameObject.transform.Find("marioChar").GetComponent<PackedSprite>();
		_bgPS = gameObject.transform.Find("bg").GetComponent<PackedSprite>();
		// The background starts fully transparent; nothing in this class changes its color again.
		_bgPS.Color = new Color(1,1,1,0);
		InitCircleAnim();
		InitStarAnim();
		InitLightAnim();
		InitPaperAnim();
	}
	
	public void PlayMarioAnim(string anim)
	{
		// Clearing the delegate first stops a chain begun by an earlier call (for example Jump0 →
		// Jump1) from firing into the new clip.
		MarioPS.SetAnimCompleteDelegate(null);
		
		switch(anim)
		{
		case "Idle":
			
			// Re-requesting Idle while idle is ignored so the loop is not restarted.
			if(lastAnim == "Idle")
				return;
			
			MarioPS.PlayAnim("Idle");
			break;
			
			
		case "Awake":
			
			// One-shot clips hand back to Idle through ReturnIdle when they complete.
			MarioPS.SetAnimCompleteDelegate(ReturnIdle);
			MarioPS.PlayAnim("Awake");
			
			break;
			
		case "NormalRun":
			MarioPS.StopAnim();
			MarioPS.SetAnimCompleteDelegate(ReturnIdle);
			MarioPS.PlayAnim("NormalRun");
			break;
			
		case "ScatterRun":
			MarioPS.StopAnim();
			MarioPS.SetAnimCompleteDelegate(ReturnIdle);
			MarioPS.PlayAnim("ScatterRun");
			break;
			
			
		case "Wait":
			// Wait plays Wait0 and then Wait1 from Wait0Finished, so lastAnim becomes "Wait1"
			// rather than "Wait".
			MarioPS.SetAnimCompleteDelegate(Wait0Finished);
			MarioPS.PlayAnim("Wait0");
			break;
			
		case "Jump":
			MarioPS.StopAnim();
			MarioPS.SetAnimCompleteDelegate(Jump0Finished);
			MarioPS.PlayAnim("Jump0");

			break;
			
		// Unknown names return before lastAnim is updated, but the completion delegate has already
		// been cleared.
		default:
			return;
		}

		lastAnim = anim;
	}

	/// <summary>
	/// Each effect has its own lock, so different effects can overlap while a repeat of a running
	/// one is ignored.
	/// </summary>
	public void PlayEffectAnim(string anim)
	{
		switch(anim)
		{
		case "Paper":
			// Paper sets its own lock here and resets the group index to 0; the lock is cleared
			// only when PlayPaperGroupAnim has run through all groups.
			if(animeLockPaper)
				return;
			animeLockPaper = true;
			_nowPaperGroupSeqIndex = 0;
			
			PlayPaperGroupAnim();
			
			break;
		case "Circle":
			if(animeLockCircle)
				return;
			
			PlayCirceAnim();
			
			break;
			
		case "Star":
			if(animeLockStar)
				return;
			PlayStarAnim();
			
			break;

		case "Light":
			if(animeLockLight)
				return;
			
			PlayLightGroupAnim();
			
			break;

		case "Blue":
			if(animeLockBlue)
				return;
			break;
		}
	}
	
	/// <summary>
	/// Completion callback for Wait0; only lastAnim is updated, no new delegate is set.
	/// </summary>
	private void Wait0Finished(SpriteBase sp)
	{
		MarioPS.PlayAnim("Wait1");
		
		lastAnim = "Wait1";
	}
	
	/// <summary>
	/// Second stage of the jump: Jump0 → Jump1 → Idle.
	/// </summary>
	private void Jump0Finished(SpriteBase sp)
	{
		MarioPS.SetAnimCompleteDelegate(ReturnIdle);
		MarioPS.PlayAnim("Jump1");
		
		lastAnim = "Jump1";
	}
	
	private void ReturnIdle(SpriteBase sp)
	{
		MarioPS.SetAnimCompleteDelegate(null);
		
		MarioPS.PlayAnim("Idle");
		
		lastAnim = "Idle";
	}
	
#region  CIRCLE
	
	private bool animeLockStar;
	
	private bool animeLockCircle;
	private const int CIRCLE_NUM = 2;
	
	private GameObject _circleRoot;
	private GameObject[] _circle;
	private PackedSprite[] _circlePS;
	
	/// <summary>
	/// Expects children named "circle/circle0" and "circle/circle1".
	/// </summary>
	public void InitCircleAnim()
	{
		_circleRoot = gameObject.transform.Find("circle").gameObject;
		_circle = new GameObject[CIRCLE_NUM];
		_circlePS = new PackedSprite[CIRCLE_NUM];
		
		for(int i=0; i<CIRCLE_NUM; i++)
		{
			_circle[i] = gameObject.transform.Find("circle/circle"+i).gameObject;
			_circlePS[i] = _circle[i].GetComponent<PackedSprite>();
		}
		
		_circleRoot.SetActive(false);
	}
	
	/// <summary>
	/// Both rings start at full alpha and unit scale, then fade and grow to about 3.5x; ring 0
	/// takes 2 s, ring 1 takes 1 s.
	/// </summary>
	public void PlayCirceAnim()
	{
		animeLockCircle = true;
		_circleRoot.SetActive(true);
		
		_circlePS[0].Color = new Color(1,1,1,1);
		HOTween.To(_circlePS[0], 2.0f, new TweenParms().Prop("Color",new Color(1,1,1,0)).Ease(EaseType.Linear));
		_circlePS[1].Color = new Color(1,1,1,1);
		HOTween.To(_circlePS[1], 1.0f, new TweenParms().Prop("Color",new Color(1,1,1,0)).Ease(EaseType.Linear));
		
		
		_circle[0].transform.localScale = Vector3.one;
		HOTween.To(_circle[0].transform, 2.0f, new TweenParms().Prop("localScale", new Vector3(3.499484f, 3.499484f, 1)).Ease(EaseType.Linear));
		_circle[1].transform.localScale = Vector3.one;
		// Only the 1 s ring carries the completion callback, so EndCirceAnim runs after 1 s and
		// hides the root while ring 0's 2 s tweens are still running.
		HOTween.To(_circle[1].transform, 1.0f, new TweenParms().Prop("localScale", new Vector3(3.499484f, 3.499484f, 1)).Ease(EaseType.Linear).OnComplete(EndCirceAnim));
		
	}
	
	public void EndCirceAnim()
	{
		_circleRoot.SetActive(false);
		animeLockCircle = false;
	}
	
#endregion	
	
	
	
	
#region  Star
	private bool animeLockLight;
	private bool animeLockPaper;
	private bool animeLockBlue;
	
	private const int STAR_NUM = 9;
	
	private GameObject _starRoot;
	private GameObject[] _star;
	private PackedSprite[] _starPS;
	
	/// <summary>
	/// Target local positions, one per star index; z is kept distinct per star.
	/// </summary>
	private Vector3[] _starEndPos = 
	{
		new Vector3( 256.0783f, 161.6808f, -0.899996f),
		new Vector3( 191.8077f, 323.3617f, -0.799992f),
		new Vector3( -16.06767f , 304.2813f, -0.70008f),		
		new Vector3( -176.7443f , -257.0826f, -0.6004f),		
		new Vector3( -289.2179f , 124.5244f, -0.5f),		
		new Vector3( -301.2687f , -81.34255f, -0.3996f),		
		new Vector3( -162.6851f , 254.0699f, -0.29992f),
		new Vector3( 280.1798f , 289.2179f, -0.200008f),
		new Vector3( 352.4843f , 95.40176f, -0.100004f)
	};
	/// <summary>
	/// Only indices 5–8 grow to 1.5x, which are exactly the stars whose _starParmType is 2 or 3.
	/// </summary>
	private Vector3[] _starEndScale = 
	{
		Vector3.one,
		Vector3.one,
		Vector3.one,		
		Vector3.one,		
		Vector3.one,		
		new Vector3(1.5f, 1.5f, 1f),
		new Vector3(1.5f, 1.5f, 1f),
		new Vector3(1.5f, 1.5f, 1f),
		new Vector3(1.5f, 1.5f, 1f)
	};
	
	/// <summary>
	/// Per-star extra effect: 0 = fade out, 1 = none, 2 = scale, 3 = scale and end the whole
	/// effect. Index 8 is the only 3, so it alone calls EndStarAnim.
	/// </summary>
	int[] _starParmType = {0,0,0,1,1,2,2,2,3};
	
	public void InitStarAnim()
	{
		_starRoot = gameObject.transform.Find("star").gameObject;
		_star = new GameObject[STAR_NUM];
		_starPS = new PackedSprite[STAR_NUM];
		
		for(int i=0; i<STAR_NUM; i++)
		{
			_star[i] = gameObject.transform.Find("star/star"+i).gameObject; 
			_starPS[i] = _star[i].GetComponent<PackedSprite>();
			_star[i].transform.localPosition = new Vector3(0, 0, _star[i].transform.localPosition.z);
			_star[i].transform.localPosition = Vector3.one;
		}
		
		_starRoot.SetActive(false);
	}
	
	/// <summary>
	/// Every star restarts at the origin (keeping its z), then moves to its end position while
	/// spinning 540° over 2 s with EaseOutSine.
	/// </summary>
	public void PlayStarAnim()
	{
		animeLockStar = true;
		_starRoot.SetActive(true);
		
		for(int i=0; i<STAR_NUM; i++)
		{
			_star[i].transform.localPosition = new Vector3(0, 0, _star[i].transform.localPosition.z);
			
			HOTween.To(_star[i].transform, 2.0f, new TweenParms().Prop("localPosition",_starEndPos[i]).Ease(EaseType.EaseOutSine));
			
			_star[i].transform.localEulerAngles = Vector3.zero;
			HOTween.To(_star[i].transform, 2.0f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, _star[i].transform.localEulerAngles.z + 540.0f)).Ease(EaseType.EaseOutSine));
			
			switch(_starParmType[i])
			{
				// alpha : 1.0 => 0.0  (1.0 sec after, 1.0 sec moving)
				case 0:
					_starPS[i].Color = new Color(_starPS[i].Color.r, _starPS[i].Color.g, _starPS[i].Color.b, 1);
					// Fade waits 1 s and then lasts 1 s, so it finishes together with the 2 s
					// move.
					HOTween.To(_starPS[i], 1.0f, new TweenParms().Prop("Color", new Color(_starPS[i].Color.r, _starPS[i].Color.g, _starPS[i].Color.b,0)).Ease(EaseType.Linear).Delay(1.0f));
					
					break;
					
				// none
				case 1:
					break;
				
				//scale :  * 1 = * 1.5 , (2.0 sec)
				case 2:
					_star[i].transform.localScale = Vector3.one;
					HOTween.To(_star[i].transform, 2.0f, new TweenParms().Prop("localScale",_starEndScale[i]).Ease(EaseType.Linear));
					
					break;
					
				//scale :  * 1 = * 1.5 , (2.0 sec)
				case 3:
					_star[i].transform.localScale = Vector3.one;
					// This scale tween's completion, at 2 s, hides the star root and clears the
					// lock.
					HOTween.To(_star[i].transform, 2.0f, new TweenParms().Prop("localScale", _starEndScale[i]).Ease(EaseType.Linear).OnComplete(EndStarAnim));
				
					break;
			}
			
		}
		
	}
	
	public void EndStarAnim()
	{
		_starRoot.SetActive(false);
		animeLockStar = false;
	}
	
#endregion	
	
#region  LightAnim
	private const int LIGHT_GROUP = 2;
	
	private GameObject _lightRoot;
	
	[HideInInspector]
	
	public GameObject[] _lightGroup;
	
	
	public LIGHT[] _light;
	
	
	/// <summary>
	/// One light group of four sprites whose shared alpha is driven as a single tweenable property.
	/// </summary>
	public class LIGHT
	{
		private static int LIGHT_NUM = 4;
		
		private float alpha;
		
		
		private GameObject[] light;
		private PackedSprite[] _lightPS;
		
		public void Init(GameObject parent, int index)
		{
			light = new GameObject[LIGHT_NUM];
			_lightPS = new PackedSprite[LIGHT_NUM];
			
			for(int i=0; i<LIGHT_NUM; i++)
			{
				light[i] = parent.transform.Find("light/group"+index+"/light"+i).gameObject;
				_lightPS[i] = light[i].GetComponent<PackedSprite>();
			}
		}
		/// <summary>
		/// Alpha is on a 0–255 scale; the setter divides by 255 for each sprite's Color, e.g. 127.5
		/// gives 0.5.
		/// </summary>
		public float Alpha
		{
			get
			{
				return alpha;
			}
			set
			{
				alpha = value;
				
				for(int i=0; i<LIGHT_NUM; i++)
				{
					_lightPS[i].Color = new Color(1,1,1,alpha/255);
				}
			}
		}
	}
	
	public void InitLightAnim()
	{
		_lightRoot		= gameObject.transform.Find("light").gameObject;
		
		_lightGroup = new GameObject[LIGHT_GROUP];
		for(int i=0; i<LIGHT_GROUP; i++)
		{
			_lightGroup[i] = gameObject.transform.Find("light/group"+i).gameObject;
		}
		
		// Built only when not already set, so a second call keeps the existing LIGHT objects.
		if(_light == null)
		{
			_light = new LIGHT[LIGHT_GROUP];
			for(int i=0; i<LIGHT_GROUP; i++)
			{
				_light[i] = new LIGHT();
				_light[i].Init(gameObject, i);
			}
		}
		
		_lightRoot.SetActive(false);
	}
	

	public void PlayLightGroupAnim()
	{
		animeLockLight = true;
		_lightRoot.SetActive(true);
		
		// Group 0 turns +360° and group 1 −360°; only group 1's tween ends the effect, and both
		// last 12 s.
		TweenParms[] rotate = {
			new TweenParms().Prop("localEulerAngles", new Vector3(0,0,360)).Ease(EaseType.Linear), 
			new TweenParms().Prop("localEulerAngles", new Vector3(0,0,-360)).Ease(EaseType.Linear).OnComplete(EndLightGroupAnim) }; 

		for(int i=0; i<LIGHT_GROUP; i++)
		{
			_light[i].Alpha = 255.0f;
			
			// Lights stay fully visible for 9 s, then fade over 3 s, reaching 0 exactly when the
			// 12 s rotation ends.
			HOTween.To(_light[i], 3.0f, new TweenParms().Prop("Alpha", 0).Delay(9.0f));
			
			_lightGroup[i].transform.localEulerAngles = Vector3.zero;
			HOTween.To(_lightGroup[i].transform, 12.0f, rotate[i]);
		}
	}
	
	public void EndLightGroupAnim()
	{
		_lightRoot.SetActive(false);
		animeLockLight = false;
	}
	

#endregion

	
#region paperAnim
	
	private const int PAPER_GROUP = 3;
	
	public Sequence[] _paperGroupSeq;
	private int _nowPaperGroupSeqIndex;
	
	
	public PAPER[] _paper;
	
	/// <summary>
	/// Twelve paper pieces in one group, each with a reusable three-step sequence: fly out, fall,
	/// fade.
	/// </summary>
	public class PAPER
	{
		public static int PAPER_NUM = 12;
		
		public GameObject[] paper;
		public PackedSprite[] _paperPS;
		public Color[] paperColor;
		public Sequence[] paperSeq;
		public int nowPaperSeqIndex;
		
		public Vector3[] paperOrgPos;
		
		public Vector2[] paperStep1Pos = {	new Vector2( 35.3f,130.4f),
			 							new Vector2(-58.4f,433.9f),
			 							new Vector2(516.4f,364.4f),
			 							new Vector2( 22.4f,-107.5f),
			 							new Vector2( 527.8f,17.5f),
			 							new Vector2( 619.8f,193.1f),
										new Vector2( 360.9f,-117.9f),
										new Vector2(-165.4f,242.4f),
										new Vector2( 295.2f,493.9f),
										new Vector2(-170.4f,17.5f),
										new Vector2( 190.9f,291.4f),
										new Vector2( 372.3f,124.4f)
			 		};
		public Vector2[] paperStep2Pos = {	new Vector2( 60f ,390.9f),
			 							new Vector2(-33.6f,694.4f),
			 							new Vector2(491.6f,624.9f),
			 							new Vector2( 47.2f,153f),
			 							new Vector2( 552.8f,280f),
			 							new Vector2( 644.8f,455.6f),
										new Vector2( 355.9f,144.6f),
										new Vector2(-190.4f,504.9f),
										new Vector2( 270.2f,756.4f),
										new Vector2(-195.4f,280f),
										new Vector2( 215.9f,553.9f),
										new Vector2( 347.3f,386.9f)
			 		};
		
		public int fadeinTime = 16;
		public int[] fallTime = {98,87,110,100,101,114,93,121,107,94,86,105};
		public int fadeoutTime = 8;
		
		
		public void Init(GameObject parent, int index)
		{
			paper = new GameObject[PAPER_NUM];
			_paperPS = new PackedSprite[PAPER_NUM];
			paperColor = new Color[PAPER_NUM];
			paperOrgPos = new Vector3[PAPER_NUM];
			
			paperSeq = new Sequence[PAPER_NUM];
			
			for(int i=0; i<PAPER_NUM; i++)
			{
				paper[i] = parent.transform.Find("paper/group"+index+"/paper"+i).gameObject;
				_paperPS[i] = paper[i].GetComponent<PackedSprite>();
				paperColor[i] = _paperPS[i].Color;
				// The original color is saved so its RGB can be restored with full alpha later,
				// while the piece starts invisible.
				_paperPS[i].Color = new Color(paperColor[i].r, paperColor[i].g, paperColor[i].b, 0);
				
				paperOrgPos[i] = paper[i].transform.localPosition;
					
				paperSeq[i] = new Sequence(new SequenceParms().AutoKill(false));
				
				// The duration is integer division, so it is a whole number of seconds: for i = 0,
				// (16 − 0) / 10 = 1. Step positions are scaled by 0.35 and y is negated.
				paperSeq[i].Append(HOTween.To(paper[i].transform, (fadeinTime-i)/10, new TweenParms().Prop("localPosition",new Vector3(paperStep1Pos[i].x * 0.35f,paperStep1Pos[i].y * -0.35f,paper[i].transform.localPosition.z)).Ease(EaseType.Linear).
								Prop("localEulerAngles", new Vector3((fadeinTime-i)*270 ,(fadeinTime-i)*90 ,(fadeinTime-i)*180 ))));

				
				// Fall duration is also integer division: fallTime[0] = 98 gives 98 / 20 = 4 s.
				paperSeq[i].Append(HOTween.To(paper[i].transform, fallTime[i]/20, new TweenParms().Prop("localPosition",new Vector3(paperStep2Pos[i].x * 0.35f,paperStep2Pos[i].y * -0.55f ,paper[i].transform.localPosition.z)).Ease(EaseType.Linear).
							Prop("localEulerAngles", new Vector3(fallTime[i]*135,fallTime[i]*45,fallTime[i]*90))));
								
				paperSeq[i].Append(HOTween.To(_paperPS[i], fadeoutTime / 10, new TweenParms().Prop("Color", new Color(paperColor[i].r, paperColor[i].g, paperColor[i].b, 0)).Ease(EaseType.Linear)));
			}
			
			// −1 means no piece started yet, so the first tweened value 0 counts as a change.
			nowPaperSeqIndex = -1;
		}
		
		public int PaperAnim
		{
			get
			{
				return nowPaperSeqIndex;
			}
			// Tweening this int from −1 to 12 starts pieces one after another: each new value from
			// 0 to 11 shows that piece at full alpha and restarts its sequence, while −1 and 12
			// only record the index.
			set
			{
				if(value == nowPaperSeqIndex)
					return;
				
				nowPaperSeqIndex = value;
				
				if(nowPaperSeqIndex < 0 || nowPaperSeqIndex >= PAPER_NUM)
					return;
				
				_paperPS[nowPaperSeqIndex].Color = new Color(paperColor[nowPaperSeqIndex].r, paperColor[nowPaperSeqIndex].g, paperColor[nowPaperSeqIndex].b, 1);
				
				paperSeq[nowPaperSeqIndex].Restart();
				
			}
		}
		
	}
	
	public void InitPaperAnim()
	{
		if(_paper == null)
		{
			_paper = new PAPER[PAPER_GROUP];
			for(int i=0; i<PAPER_GROUP; i++)
			{
				_paper[i] = new PAPER();
				_paper[i].Init(gameObject, i);
			}
		}
		
		if(_paperGroupSeq == null)
		{
			_paperGroupSeq = new Sequence[PAPER_GROUP];
			for(int i=0; i<PAPER_GROUP; i++)
			{
				// AutoKill(false) keeps each sequence alive for Restart; its completion calls
				// PlayPaperGroupAnim, so each group starts the next 0.4 s later.
				_paperGroupSeq[i] = new Sequence(new SequenceParms().AutoKill(false).OnComplete(PlayPaperGroupAnim));
				// Tweens fakeTween to its own current value, which makes the sequence a plain 0.4
				// s timer.
				_paperGroupSeq[i].Append(HOTween.To(this, 0.4f, new TweenParms().Prop("fakeTween", fakeTween).Ease(EaseType.Linear)));
			}
		}
	}
	
	[HideInInspector]
	public int fakeTween;
	
	/// <summary>
	/// Called once from PlayEffectAnim and then by each group sequence's completion; after group 2
	/// the index is 3 and the call releases the lock.
	/// </summary>
	public void PlayPaperGroupAnim()
	{
		if(_nowPaperGroupSeqIndex == PAPER_GROUP)
		{
			animeLockPaper = false;
			return;
		}
		
		_paper[_nowPaperGroupSeqIndex].PaperAnim = -1;
		// PAPER_NUM / 10 is integer division, 12 / 10 = 1, so one group's twelve pieces start
		// within 1 s.
		HOTween.To(_paper[_nowPaperGroupSeqIndex], PAPER.PAPER_NUM / 10, new TweenParms().Prop("PaperAnim", PAPER.PAPER_NUM).Ease(EaseType.Linear));
		
		
		_paperGroupSeq[_nowPaperGroupSeqIndex].Restart();
		
		// Incremented after the restart; the next completion callback reads the new index.
		_nowPaperGroupSeqIndex++;

	}
#endregion
}
