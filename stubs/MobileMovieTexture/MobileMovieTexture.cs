// Stand-in for the MobileMovieTexture plugin (MMT.MobileMovieTexture): no movie is decoded or shown; a played movie, whose length is unknown here and so taken as 0 s, reports finished once its passes have run out (LoopCount -1 never ends).
using UnityEngine;

namespace MMT
{
	public class MobileMovieTexture : MonoBehaviour
	{
		public delegate void OnFinished(MobileMovieTexture sender);

		public event OnFinished onFinished;

		public string Path;
		public bool AbsolutePath;

		// How many times the movie plays through: -1 for ever, otherwise at least once.
		public int LoopCount = -1;

		bool m_playing;
		int m_passes;
		float m_elapsed;

		// The movie's length in seconds. No movie is decoded, so none is known.
		public double Duration { get { return 0.0; } }

		public void Play()
		{
			m_playing = true;
			m_passes = 0;
			m_elapsed = 0f;
		}

		public void Stop()
		{
			m_playing = false;
		}

		void Update()
		{
			if (!m_playing) return;
			m_elapsed += Time.deltaTime;
			if (m_elapsed < Duration) return;
			m_elapsed = 0f;
			++m_passes;
			if (LoopCount < 0 || m_passes < LoopCount) return;
			m_playing = false;
			if (onFinished != null) onFinished(this);
		}
	}
}
