/*
 * ObjectShowScore pops a number over a point in the scene. Construction adds a score object under
 * the parent, holding a BonusGameNumeric built from the template and starting hidden at 0.
 * SetScore moves it 100 units above the given position, shows the value and plays its jump.
 * InitialScore hides it again at 0.
 */
using UnityEngine;

public partial class cs_BonusGameKaitensushi : cs_AbstractBonusGameBase
{
	public class ObjectShowScore
	{
		public GameObject ScoreObject;
		BonusGameNumeric m_ScoreNumber;
		GameObject m_ParentObject;
		Vector3 m_ScorePosition;

		/// <summary>
		/// For example, a sushi at (200, -50, 0) shows its score at (200, 50, 0).
		/// </summary>
		Vector3 m_SushiPositionOffset = new Vector3(0, 100, 0);

		public ObjectShowScore(GameObject AssignObject, GameObject ParentObject, Vector3 ScorePosition)
		{
			if(m_ScoreNumber == null)
			{
				ScoreObject = AssignObject;
				Initial(ParentObject, ScorePosition);
			}
		}

		void Initial(GameObject ParentObject, Vector3 ScorePosition)
		{
			m_ParentObject = ParentObject;
			m_ScorePosition = ScorePosition;

			CreateBallScore();
		}
		
		public void CreateBallScore()
		{
			GameObject score_go = new GameObject("score");
			score_go.transform.parent = m_ParentObject.transform;  //置入通用的父類
			score_go.transform.localPosition = m_ScorePosition;
			score_go.transform.localScale = Vector3.one;
			m_ScoreNumber = new BonusGameNumeric(score_go, ScoreObject, 0u);
			m_ScoreNumber.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
			m_ScoreNumber.SetVisible(false);
		}
		public void SetScore(int Score, Vector3 SushiScorePosition)
		{
			m_ScorePosition = SushiScorePosition + m_SushiPositionOffset;
			m_ScoreNumber.GPos = m_ScorePosition;
			m_ScoreNumber.SetVisible(true);
			m_ScoreNumber.SetValue(Score);
			m_ScoreNumber.PlayJump(2.5f);
		}
		public void InitialScore()
		{
			m_ScoreNumber.SetVisible(true);
			m_ScoreNumber.SetValue(0);
			m_ScoreNumber.SetVisible(false);
		}
	}
}
