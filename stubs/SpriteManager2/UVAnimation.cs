// Stand-in for SpriteManager 2 (UVAnimation, CSpriteFrame, TextureAnim): an animation's frames, framerate, loop count and the frame it is on.
using System;
using UnityEngine;

[Serializable]
public class UVAnimation
{
	const float BLANK_FRAMERATE = 15f;

	public string name;
	public int loopCycles;          // times it plays again after the first; -1: for ever
	public float framerate = BLANK_FRAMERATE;
	[SerializeField] internal CSpriteFrame[] m_frames = new CSpriteFrame[0];
	[SerializeField] internal bool m_blank;   // stands for an animation the project doesn't ship
	[NonSerialized] internal int m_curFrame;
	[NonSerialized] internal int m_dir = 1;
	[NonSerialized] internal int m_cycles;

	internal static UVAnimation Blank(string name)
	{
		return new UVAnimation { name = name, m_frames = new[] { new CSpriteFrame() }, m_blank = true };
	}

	public int GetFrameCount() { return m_frames.Length; }
	public int GetCurPosition() { return m_curFrame; }

	// Seconds one pass through the frames takes.
	public float GetLength() { return framerate > 0f ? m_frames.Length / framerate : 0f; }

	// A blank animation takes on any frame it is set to, so the frame the game set is the frame it reads back.
	internal void SetCurFrame(int frame)
	{
		if (frame < 0) frame = 0;
		if (m_blank && frame >= m_frames.Length)
		{
			int n = m_frames.Length;
			Array.Resize(ref m_frames, frame + 1);
			for (int i = n; i <= frame; i++) m_frames[i] = new CSpriteFrame();
		}
		m_curFrame = Math.Min(frame, Math.Max(0, m_frames.Length - 1));
	}

	// Moves on one frame; false when the last frame has been shown and no loop is left.
	internal bool Step()
	{
		int next = m_curFrame + m_dir;
		if (next >= 0 && next < m_frames.Length) { m_curFrame = next; return true; }
		if (loopCycles >= 0 && m_cycles >= loopCycles) return false;
		m_cycles++;
		m_curFrame = m_dir > 0 ? 0 : m_frames.Length - 1;
		return true;
	}
}

[Serializable]
public class CSpriteFrame
{
	public Rect uvs;
}

[Serializable]
public class TextureAnim
{
	public string name;
	public float framerate = 15f;
	public CSpriteFrame[] spriteFrames = new CSpriteFrame[0];
}
