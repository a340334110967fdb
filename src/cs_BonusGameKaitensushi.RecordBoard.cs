/*
 * RecordBoard tallies picks on a row of child sprites. The first N stop at construction,
 * RecordResult plays animation 1 on one slot, and ObjectReset plays animation 0 on all N.
 */
using UnityEngine;

public partial class cs_BonusGameKaitensushi : cs_AbstractBonusGameBase
{
	public class RecordBoard
	{
		public GameObject RecordBoardObject;
		public PackedSprite[] RecordObjectArray; 
		int TotalObjectNumber;

		public RecordBoard(GameObject AssignObject, int RecordBoardNumber)
		{
			RecordBoardObject = AssignObject;
			Initial(RecordBoardNumber);
		}
		void Initial(int RecordBoardNumber)
		{
			// Needs at least RecordBoardNumber PackedSprite children, or the loops index past the
			// array.
			RecordObjectArray = RecordBoardObject.GetComponentsInChildren<PackedSprite>();
			TotalObjectNumber = RecordBoardNumber;
			ObjectReady();
		}
		/// <summary>
		/// The index is the caller's count before it increments, so the third pick of a kind marks
		/// slot 2.
		/// </summary>
		public void RecordResult(int RecoedObjectNumber, int GetScore)
		{
			if(GetScore == 0)
			{
				ObjectFailed(RecoedObjectNumber);
			}
			else
			{
				ObjectSuccess(RecoedObjectNumber);
			}
		}
		public void ObjectReady()
		{
			for(int i = 0; i < TotalObjectNumber; i++)
			{
				RecordObjectArray[i].StopAnim();
			}
		}
		public void ObjectFailed(int ShootBallNumber)
		{
			RecordObjectArray[ShootBallNumber].PlayAnim(1);
		}
		public void ObjectSuccess(int ShootBallNumber)
		{
			RecordObjectArray[ShootBallNumber].PlayAnim(1);
		}
		public void ObjectReset()
		{
			for(int i = 0;i < TotalObjectNumber;i++)
			{
				RecordObjectArray[i].PlayAnim(0);
			}
		}
	}
}
