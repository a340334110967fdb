/*
 * Girl and NPCMan wrap the child sprites of the diner characters and switch their animations by
 * index. Girl chains animations through the sprite's completion delegate. GirlGetFood plays the
 * grab, then GirlHappy, whose end calls CheckFinishEvent; GirlSad also calls it when it ends.
 * GirlReady clears that delegate and restores the facing and the effect position, so it must run
 * before the next pick. NPCMan shows a man eating a sushi the girl failed on, and picks a random
 * hair style.
 */
using UnityEngine;

public partial class cs_BonusGameKaitensushi : cs_AbstractBonusGameBase
{
	public class Girl
	{
		public GameObject GirlObject;
		GameObject m_GirlMainObject;
		PackedSprite m_GirlSprite;
		PackedSprite m_GetFoodEffectSprite;
		Vector3 m_FoodEffectPosition;
		/// <summary>
		/// World x split for the girl: a sushi taken at an x above 30 turns her 180 degrees about Y
		/// to face it.
		/// </summary>
		static int GIRL_POSITION_X = 30;
		/// <summary>
		/// Holds the delegate value passed in at construction; delegates are immutable, so handlers
		/// added to the source field afterwards do not reach this copy.
		/// </summary>
		public SushiEvent CheckFinishEvent;

		public Girl(GameObject AssignObject, SushiEvent SushiEvent)
		{
			if(GirlObject == null)
			{
				m_GirlMainObject = AssignObject;
				_Initial();
			}
			CheckFinishEvent = SushiEvent;
		}
		void _Initial()
		{
			// Needs children named Girl and GetFoodEffect; if one is missing, Find returns null
			// and .gameObject throws.
			GirlObject = m_GirlMainObject.transform.Find("Girl").gameObject;
			GameObject GetFoodEffect = m_GirlMainObject.transform.Find("GetFoodEffect").gameObject;
			m_GirlSprite = GirlObject.GetComponent<PackedSprite>();
			m_GetFoodEffectSprite = GetFoodEffect.GetComponent<PackedSprite>();
			m_FoodEffectPosition = m_GetFoodEffectSprite.transform.localPosition;
		}
		public void GirlReady(SpriteBase del)
		{
			m_GirlMainObject.transform.rotation = Quaternion.Euler(Vector3.zero);
			m_GirlSprite.PlayAnim(0);
			m_GetFoodEffectSprite.Hide(true);
			m_GetFoodEffectSprite.StopAnim();
			m_GetFoodEffectSprite.transform.localPosition = m_FoodEffectPosition;
			// Clearing the delegate stops a pending GirlHappy or CheckSushiFinish from firing
			// again.
			m_GirlSprite.SetAnimCompleteDelegate(null);
		}
		public void GirlHappy(SpriteBase del)
		{
			m_GirlMainObject.transform.rotation = Quaternion.Euler(Vector3.zero);
			m_GirlSprite.PlayAnim(1);
			m_GirlSprite.SetAnimCompleteDelegate(CheckSushiFinish);
		}
		public void GirlSad()
		{
			m_GirlMainObject.transform.rotation = Quaternion.Euler(Vector3.zero);
			m_GirlSprite.PlayAnim(2);
			m_GirlSprite.SetAnimCompleteDelegate(CheckSushiFinish);
		}
		public void GirlGetFood(float PositionX)
		{
			if(PositionX > GIRL_POSITION_X)
			{
				m_GirlMainObject.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
				// The 180 degree turn negates local z in world space, so negating the effect's z
				// keeps its world depth unchanged.
				m_GetFoodEffectSprite.transform.localPosition = new Vector3(m_FoodEffectPosition.x, m_FoodEffectPosition.y, -m_FoodEffectPosition.z);
			}
			m_GirlSprite.PlayAnim(3);
			m_GetFoodEffectSprite.Hide(false);
			m_GetFoodEffectSprite.PlayAnim(0);
			m_GirlSprite.SetAnimCompleteDelegate(GirlHappy);
		}
		public void GirlSuccess()
		{
			m_GirlSprite.PlayAnim(4);
		}
		public void GirlFailed()
		{
			m_GirlSprite.PlayAnim(5);
		}
		void CheckSushiFinish(SpriteBase del)
		{
			CheckFinishEvent.Invoke();
		}
	}
	public class NPCMan
	{
		GameObject m_NPCManObject;
		PackedSprite m_ManHairSprite;
		PackedSprite m_ManBodySprite;
		PackedSprite m_GetFoodEffectSprite;
		public NPCMan(GameObject AssignObject)
		{
			if(m_NPCManObject == null)
			{
				m_NPCManObject = AssignObject;
				_Initial();
			}
		}
		void _Initial()
		{
			GameObject ManHairObject = m_NPCManObject.transform.Find("Hair").gameObject;
			GameObject ManBodyObject = m_NPCManObject.transform.Find("Body").gameObject;
			GameObject GetFoodEffect = m_NPCManObject.transform.Find("GetFoodEffect").gameObject;
			m_ManHairSprite = ManHairObject.GetComponent<PackedSprite>();
			m_ManBodySprite = ManBodyObject.GetComponent<PackedSprite>();
			m_GetFoodEffectSprite = GetFoodEffect.GetComponent<PackedSprite>();
			
			ResetHair();
		}
		public void ManReady()
		{
			m_ManBodySprite.PlayAnim(0);
			m_GetFoodEffectSprite.Hide(false);
			m_GetFoodEffectSprite.StopAnim();
		}
		public void ManGetFood()
		{
			m_ManBodySprite.PlayAnim(1);
			m_GetFoodEffectSprite.Hide(false);
			m_GetFoodEffectSprite.PlayAnim(0);
		}
		public void ResetHair()
		{
			// Integer Random.Range excludes the upper bound, so this picks hair animation 0 to 3.
			m_ManHairSprite.PlayAnim(Random.Range(0, 4));
		}
	}
}
