namespace PolarAVG.ScoreMoveBehavior {
	using System.Collections;
	using UnityEngine;
	using Holoville.HOTween;

	/// <summary>
	/// The score that pops up where a landing scored: the score digits appear at the anchor, rise
	/// and vanish.
	/// </summary>
	public sealed class ScoreMove {

		public delegate void ShowScoreDelegate(GameObject scoreGObj, int score);

		public delegate void HideScoreDelegate(GameObject scoreGObj, int howManyDigits);

		public delegate Coroutine CoroutineDelegate(IEnumerator routine);

		//---分數上升距離與時間
		private const float RISE_DIS = 80.0f;
		private const float RISE_TIME = 0.8f;
		//---上升後停留時間
		private const float STAY_TIME = 0.4f;
		//---分數位數上限 (隱藏全部位數)
		private const int MAX_DIGITS = 10;

		private GameObject _score;
		private ShowScoreDelegate _showScoreDel;
		private HideScoreDelegate _hideScoreDel;
		private CoroutineDelegate _coroutineDel;

		#region Constructor
		public ScoreMove(GameObject score, ShowScoreDelegate showScoreDel, HideScoreDelegate hideScoreDel, CoroutineDelegate coroutineDel) {
			_score = score;
			_showScoreDel = showScoreDel;
			_hideScoreDel = hideScoreDel;
			_coroutineDel = coroutineDel;
		}
		#endregion

		#region ScoreMove Behavior
		/// <summary>
		/// Hides the score until the next landing.
		/// </summary>
		public void Init() {
			_hideScoreDel(_score, MAX_DIGITS);
		}

		public void Play(GameObject anchor, int score) {
			_score.transform.position = anchor.transform.position;
			_showScoreDel(_score, score);
			HOTween.To(_score.transform, RISE_TIME, new TweenParms().Prop("localPosition", new Vector3(0.0f, RISE_DIS, 0.0f), true).Ease(EaseType.EaseOutQuad));
			_coroutineDel(HideLater(RISE_TIME + STAY_TIME));
		}

		private IEnumerator HideLater(float sec) {
			yield return new WaitForSeconds(sec);
			_hideScoreDel(_score, MAX_DIGITS);
		}
		#endregion
	}
}
