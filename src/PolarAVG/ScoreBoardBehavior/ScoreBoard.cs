namespace PolarAVG.ScoreBoardBehavior {
	using UnityEngine;
	using PolarAVG.ScoreMoveBehavior;

	/// <summary>
	/// The board at the top of the picture with the round's total score, shown at its anchor.
	/// </summary>
	public sealed class ScoreBoard {

		//---分數位數上限 (隱藏全部位數)
		private const int MAX_DIGITS = 10;

		private GameObject _scoreBoard;
		private GameObject _score;
		private ScoreMove.HideScoreDelegate _hideScoreDel;
		private ScoreMove.ShowScoreDelegate _showScoreDel;

		#region Constructor
		public ScoreBoard(GameObject scoreBoard, GameObject anchor, GameObject score, Vector3 pos, ScoreMove.HideScoreDelegate hideScoreDel, ScoreMove.ShowScoreDelegate showScoreDel) {
			_scoreBoard = scoreBoard;
			_score = score;
			_hideScoreDel = hideScoreDel;
			_showScoreDel = showScoreDel;

			_scoreBoard.transform.localPosition = pos;
			_score.transform.parent = anchor.transform;
			_score.transform.localPosition = Vector3.zero;
			_hideScoreDel(_score, MAX_DIGITS);
		}
		#endregion

		#region ScoreBoard Behavior
		public void SetScore(int score) {
			_showScoreDel(_score, score);
		}

		/// <summary>
		/// A new round starts from 0.
		/// </summary>
		public void Reset() {
			_hideScoreDel(_score, MAX_DIGITS);
			_showScoreDel(_score, 0);
		}
		#endregion
	}
}
