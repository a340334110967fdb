// Stand-in for SpriteManager 2 (SpriteBase, AutoSpriteBase, PackedSprite): plays a sprite's animations frame by frame over the engine's time.
using System;
using UnityEngine;

public abstract class SpriteBase : SpriteRoot
{
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	[NonSerialized] internal UVAnimation m_curAnim;
	[NonSerialized] int m_curAnimIndex = -1;
	[NonSerialized] bool m_animating;
	[NonSerialized] float m_timeAcc;
	[NonSerialized] AnimCompleteDelegate m_animCompleteDelegate;

	public int CurAnimIndex { get { return m_curAnimIndex; } }

	// The named or indexed animation; one the project doesn't ship is made blank (one frame) so that it still plays and completes.
	internal abstract UVAnimation AnimNamed(string name, out int index);
	internal abstract UVAnimation AnimAt(int index);

	// Plays the current animation again (the first one if none was played).
	public void PlayAnim() { PlayAnim(m_curAnimIndex >= 0 ? m_curAnimIndex : 0, 0); }
	public void PlayAnim(int index) { PlayAnim(index, 0); }
	public void PlayAnim(string name) { PlayAnim(name, 0); }
	public void PlayAnim(int index, int frame) { Play(AnimAt(index), index, frame, 1); }
	public void PlayAnim(string name, int frame) { int i; UVAnimation a = AnimNamed(name, out i); Play(a, i, frame, 1); }

	public void PlayAnimInReverse(int index) { UVAnimation a = AnimAt(index); Play(a, index, a.GetFrameCount() - 1, -1); }
	public void PlayAnimInReverse(string name) { int i; UVAnimation a = AnimNamed(name, out i); Play(a, i, a.GetFrameCount() - 1, -1); }

	// Shows a frame of an animation without playing it.
	public void SetFrame(int index, int frame) { Show(AnimAt(index), index, frame); }
	public void SetFrame(string name, int frame) { int i; UVAnimation a = AnimNamed(name, out i); Show(a, i, frame); }

	// Stops and goes back to the animation's first frame.
	public void StopAnim()
	{
		m_animating = false;
		if (m_curAnim != null) m_curAnim.SetCurFrame(0);
	}

	// Stops where it is; PlayAnim starts again.
	public void PauseAnim() { m_animating = false; }

	// Back to the still sprite: stopped on the first frame.
	public void RevertToStatic() { StopAnim(); }

	public bool IsAnimating() { return m_animating; }

	public void SetFramerate(float fps)
	{
		if (m_curAnim != null) m_curAnim.framerate = fps;
	}

	// Called each time an animation that doesn't loop for ever reaches its end.
	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { m_animCompleteDelegate = del; }

	void Play(UVAnimation anim, int index, int frame, int dir)
	{
		Show(anim, index, frame);
		anim.m_dir = dir;
		anim.m_cycles = 0;
		m_animating = true;
	}

	void Show(UVAnimation anim, int index, int frame)
	{
		m_curAnim = anim;
		m_curAnimIndex = index;
		m_animating = false;
		m_timeAcc = 0f;
		anim.SetCurFrame(frame);
	}

	// One frame of the engine: the animation moves on by as many frames as its framerate gives.
	void Update()
	{
		UVAnimation anim = m_curAnim;
		if (!m_animating || anim == null || anim.framerate <= 0f) return;
		m_timeAcc += Time.deltaTime;
		float frameTime = 1f / anim.framerate;
		while (m_animating && m_curAnim == anim && m_timeAcc >= frameTime)
		{
			m_timeAcc -= frameTime;
			if (anim.Step()) continue;
			m_animating = false;
			if (m_animCompleteDelegate != null) m_animCompleteDelegate(this);
		}
	}
}

public abstract class AutoSpriteBase : SpriteBase
{
	public TextureAnim[] textureAnimations = new TextureAnim[0];
	public UVAnimation[] animations = new UVAnimation[0];
	[SerializeField] CSpriteFrame defaultFrame = new CSpriteFrame();

	public CSpriteFrame DefaultFrame { get { return defaultFrame; } }

	public UVAnimation GetAnim(string name) { int i; return AnimNamed(name, out i); }
	public UVAnimation GetCurAnim() { return m_curAnim; }

	public void SetCurFrame(int index)
	{
		if (m_curAnim != null) m_curAnim.SetCurFrame(index);
	}

	internal override UVAnimation AnimNamed(string name, out int index)
	{
		for (index = 0; index < animations.Length; index++)
			if (animations[index] != null && animations[index].name == name) return animations[index];
		index = animations.Length;
		return Add(UVAnimation.Blank(name));
	}

	internal override UVAnimation AnimAt(int index)
	{
		if (index < 0) index = 0;
		while (animations.Length <= index) Add(UVAnimation.Blank(""));
		if (animations[index] == null) animations[index] = UVAnimation.Blank("");
		return animations[index];
	}

	UVAnimation Add(UVAnimation anim)
	{
		Array.Resize(ref animations, animations.Length + 1);
		animations[animations.Length - 1] = anim;
		return anim;
	}
}

public class PackedSprite : AutoSpriteBase
{
}
