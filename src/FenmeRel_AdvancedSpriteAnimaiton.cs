using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Sprite Animation
/// 
/// New Features -> 
/// 	FPS is editable on the fly
/// 	Sorting sprites is optional.
///		Custom Ordering of frames, Order is one based.
///		Lets you select a prefix for the sprites and the particular UIAtlas to animate without explicitly selecting sprites.
/// 		
///		Snap will snap the UISprite to Pixel Perfect size if true. You can toggle this at runtime.
///		Additional mods (besides Snap) can be custom coded in the virutal functions.
///		
///		Disables the looping tweeners of the bound game objects when the animation is disabled.
///		
/// 	Allows Skipping Frames as a chain of frames for unlimited FPS up to an infinite potency.
/// 	Will loop infinitely by default.
/// 	
/// 	Optionally can DisableOnFinish if you dont want it to loop or use it with mods (like snap)
/// </summary>

[RequireComponent(typeof(UISprite))]
public class FenmeRel_AdvancedSpriteAnimaiton : MonoBehaviour
{
	public int FPS = 24;
	public string Prefix = string.Empty;
	public bool Loop = true;
	public bool DisableOnFinish = false;
	public bool MOD_Snap = true;
	public float MOD_Scale = 1.0f;
	public Vector3 MOD_Offset = Vector3.zero;
	protected int[] mOriginalWH;
	protected float[] mOriginalScale;
	protected Vector3 mOriginalPosition;
	public bool AllowSkipFrame = true;
	public int Repeat = 0;
	public bool CustomOrder;
	public int[] Order;
	protected int mSpriteFrameCount = 0;
	protected UISprite mSprite;
	protected float mDelta = 0;
	protected int mIndex = 0;
	protected int	mSkipping = 0;
	protected int mRepeatCount;
	
	
	// List of all tweeners that should be disabled when the animation ends.
	public List<GameObject> BindDisableLoopTweeners;
	
	[HideInInspector]
	public List<UITweener> LoopTweeners;
	
	protected Vector3 mTweenScale = Vector3.one;
	
	[HideInInspector]
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[HideInInspector]
	public List<EventDelegate> onDisable = new List<EventDelegate>();
	// for chain animation
	public FenmeRel_AdvancedSpriteAnimaiton NextAnimation;
	
	[HideInInspector]
	public Vector3 TweenScale {
		get {
			return mTweenScale;
		}
		set {
			mTweenScale = value;
		}
	}
	
	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();
	private List<EventDelegate> mTemp = null;
	
	protected virtual void Awake()
	{
		RebuildSpriteList();
		
		mRepeatCount = Repeat;
	}
	
	// Update is called once per frame
	protected virtual void Update()
	{
		// mDelta collects real time and does not depend on time scale.
		if(mActive && mSpriteNames.Count >= 1 && Application.isPlaying && FPS>0)
		{
			
			mDelta += RealTime.deltaTime;
			float fps = 1f / FPS;
			if(fps < mDelta)
			{
				if(AllowSkipFrame)
				{
					// Advances several frames at once after a long gap. At 24 fps, a gap of 0.1 s
					// advances 2 frames and leaves about 0.0167 s.
					mSkipping = FPS > 0 ? (int)(mDelta / fps) : 0;
					mDelta = FPS > 0 ? (  mDelta % fps ) : 0;
					int mNewIndex = mIndex + mSkipping;
					if(mNewIndex >= mSpriteFrameCount)
					{
						// Without looping, the index wraps around; with looping it restarts at 0.
						// Without looping, the animation stays active until the Repeat count runs
						// out.
						mIndex = AllowSkipFrame && !Loop ? mNewIndex % mSpriteFrameCount : 0;
						mActive = Loop || --mRepeatCount > 0; // if Loop always true else !mIndex the loop counter = 0.
					}
					else mIndex = mNewIndex;
				}
				else
				{
					mDelta = FPS>0?( mDelta - fps ):0;
					if(++mIndex >= mSpriteFrameCount)
					{
						mIndex = 0;
						mActive = Loop;
					}
				}
				
				if(mActive)
				{
					mSprite.spriteName = mSpriteNames[Order[mIndex]];
					if(MOD_Snap)
					{
						mSprite.MakePixelPerfect();
					}
					transform.localScale = new Vector3(MOD_Scale * mTweenScale.x, MOD_Scale * mTweenScale.y, 1f);
				}
				else if(!mActive)
				{
					if(onFinished != null && mSprite.enabled)
					{ 
						// Swaps in a fresh list before running the delegates, so one-shot
						// delegates drop off and delegates added during the callbacks are kept.
						// Persistent ones are added back afterwards.
						mTemp = this.onFinished;this.onFinished = new List<EventDelegate>();
						EventDelegate.Execute(mTemp);
						
						for (int i = 0; i < mTemp.Count; ++i)
						{
							EventDelegate ed = mTemp[i];
							if (ed != null && !ed.oneShot) EventDelegate.Add(this.onFinished, ed, ed.oneShot);
						}
						mTemp = null;
					}
					
					// When chaining, the mods are undone before the next animation starts, so that
					// animation records clean original values.
					if(NextAnimation != null)
					{
						UndoMods();
						
						if(NextAnimation.enabled)
							NextAnimation.ResetToBeginning();
						else
							NextAnimation.enabled = true;
					}
					else if(DisableOnFinish)
					{
						enabled = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Must run while the sprite has its atlas; the frame list is built only in Awake.
	/// </summary>
	protected void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		
		mSpriteNames.Clear();
		
		if(mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> sprites = mSprite.atlas.spriteList;
			
			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];
				if(string.IsNullOrEmpty(Prefix) || sprite.name.StartsWith(Prefix))
					mSpriteNames.Add(sprite.name);
			}
			mSpriteNames.Sort();
		}
		// Custom order indices outside the name list are reset to 0 with a warning rather than
		// failing later.
		if(CustomOrder && Order.Length >0 ) // Using Custom Order
		{
			mSpriteFrameCount = Order.Length;
			for( int j = mSpriteFrameCount - 1 ; j >=0; --j)
			{
				if(Order[j] >= mSpriteNames.Count || Order[j] < 0)
				{
					Order[j] = 0;
					Debug.LogWarning("[FenmeRel Advanced Sprite Animation] Invalid Order index in " + gameObject.name);
				}
			}
		}
		else
		{
			mSpriteFrameCount = mSpriteNames.Count;
			Order = new int[mSpriteFrameCount];
			for(int j =0 ; j < mSpriteFrameCount; ++j)
			{
				Order[j] = j;
			}
		}
		
		// Only looping tweeners are collected, because Once tweeners finish on their own.
		LoopTweeners = new List<UITweener>();
		
		if(BindDisableLoopTweeners == null)
		{
			BindDisableLoopTweeners = new List<GameObject>();
		}
		
		for(int i=0;i<BindDisableLoopTweeners.Count;++i)
		{
			UITweener[] utweeners = BindDisableLoopTweeners[i].GetComponents<UITweener>();
			for(int j=0;j<utweeners.Length;++j)
			{
				if(utweeners[j].style != UITweener.Style.Once)
				{
					LoopTweeners.Add(utweeners[j]);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Play the animation.
	/// </summary>
	
	protected void Play()
	{
		mActive = true;
	}
	/// <summary>
	/// Pause the animation.
	/// </summary>
	
	protected void Pause()
	{
		mActive = false;
	}
	
	/// <summary>
	/// Reset the animation to its first frame.
	/// </summary>
	
	protected void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		
		mRepeatCount = Repeat;
		
		// The original position and scale are saved here for UndoMods. Any undo before the first
		// enable finds them unset.
		mOriginalPosition = transform.localPosition;
		transform.localPosition = mOriginalPosition + MOD_Offset;
		
		mOriginalScale = new float[2]{transform.localScale.x, transform.localScale.y};
		transform.localScale = new Vector3(MOD_Scale * mTweenScale.x, MOD_Scale * mTweenScale.x, 1f);
		
		if (mSprite != null && mSpriteNames.Count > 0 && Order != null)
		{
			mSprite.enabled = true;
			mSprite.spriteName = mSpriteNames[Order [mIndex]];
			
			// The size is recorded before the snap, so UndoMods can restore it.
			mOriginalWH = new int[2]{mSprite.width, mSprite.height};
			if(MOD_Snap)
			{
				mSprite.MakePixelPerfect();
			}
			transform.localScale = new Vector3(MOD_Scale * mTweenScale.x, MOD_Scale * mTweenScale.y, 1f);
		}
	}
	
	protected void OnEnable() {ResetToBeginning();}
	/// <summary>
	/// When a running chained animation exists, it is disabled and this sprite is left visible;
	/// otherwise this sprite is hidden.
	/// </summary>
	protected void OnDisable() 
	{
		UndoMods(); 
		CallOnDisableDels();
		DisableBinded();
		if (NextAnimation != null && NextAnimation.enabled)
		{
			NextAnimation.enabled = false;
		}
		else
		{
			mSprite.enabled = false;
		}
	}
	
	protected void UndoMods()
	{
		transform.localPosition = mOriginalPosition;
		if(MOD_Snap)
		{
			mSprite.width = mOriginalWH[0];
			mSprite.height = mOriginalWH[1];
		}
		transform.localScale = new Vector3(mOriginalScale[0], mOriginalScale[1], 1f);
	}
	
	protected void DisableBinded()
	{
		if(LoopTweeners != null && LoopTweeners.Count >0)
		{
			for(int i=0;i<LoopTweeners.Count;++i)
			{
				LoopTweeners[i].enabled = false;
			}
		}
	}
	
	protected void CallOnDisableDels()
	{
		if (onDisable != null)
		{
			mTemp = this.onDisable;
			this.onDisable = new List<EventDelegate>();
			EventDelegate.Execute(mTemp);
			
			for (int i = 0; i < mTemp.Count; ++i)
			{
				EventDelegate ed = mTemp[i];
				if (ed != null && !ed.oneShot) EventDelegate.Add(this.onDisable, ed, ed.oneShot);
			}
			mTemp = null;
		}
	}
	
	public void EnableAndPlay()
	{
		this.enabled = true;
		this.Play();
	}
	
	public void Disable()
	{
		this.enabled = false;
	}
}
