/*
 * Conveyor runs one belt of five sushi slots, each made of a sushi sprite, a disappear effect, an
 * arrow and the sushi's BoxCollider. SushiReset rerolls every slot, hiding it for type 0 or
 * showing its type's animation, and the game calls it each time the belt wraps. While the belt
 * moves, CheckSushiClickActive enables colliders by world x and shows an arrow on each sushi whose
 * collider just turned on. CheckGetSushi hides a touched sushi and plays its disappear effect.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class cs_BonusGameKaitensushi : cs_AbstractBonusGameBase
{
	public class Conveyor
	{
		static int SUSHI_NUMBER = 5;
		static int LEFT_THREASHOLD = -400;
		static int RIGHT_THREASHOLD = 400;
		public GameObject ConveyorObject;
		List<PackedSprite> m_SushiList = new List<PackedSprite>();
		List<PackedSprite> m_DisappearEffectList = new List<PackedSprite>();
		List<PackedSprite> m_ArrowList = new List<PackedSprite>();
		List<BoxCollider> m_SushiColliderList = new List<BoxCollider>();
		/// <summary>
		/// Per slot, 0 leaves the slot empty and 1 to 9 plays the sushi animation numbered type
		/// minus one.
		/// </summary>
		int[] m_SushiType = new int[SUSHI_NUMBER];
        /*
		 * 1-鮭魚
		 * 2-紅喉魚
		 * 3-炸蝦王
		 * 4-魷魚
		 * 5-花枝丸
		 * 6-單炸蝦
		 * 7-抓皮
		 * 8-深海
		 * 9-磯貝
        */
		public Conveyor(GameObject AssignObject)
		{
			if(ConveyorObject == null)
			{
				ConveyorObject = AssignObject;
				_Initial();
			} 
		}
		void _Initial()
		{
			// Children must come in sprite, effect, arrow order, at least fifteen of them; slot 2,
			// for example, takes indices 6, 7 and 8.
			PackedSprite[] SpriteObjectArray = ConveyorObject.GetComponentsInChildren<PackedSprite>();
			for(int i = 0; i < SUSHI_NUMBER; i++)
			{
				m_SushiList.Add(SpriteObjectArray[i * 3]);
				m_DisappearEffectList.Add(SpriteObjectArray[i * 3 + 1]);
				m_ArrowList.Add(SpriteObjectArray[i * 3 + 2]);
				m_SushiColliderList.Add(m_SushiList[i].GetComponent<BoxCollider>());
			}
			SushiReset(false);
		}
		void _RandomSushiType()
		{
			for(int i = 0; i < SUSHI_NUMBER; i++)
			{
				// Yields 0 to 9, so each slot is empty about one time in ten.
				m_SushiType[i] = Random.Range(0, 10);
			}
		}
		public void SushiReset(bool IsColliderActive)
		{
			_RandomSushiType();
			for(int i = 0; i < SUSHI_NUMBER; i++)
			{
				//Check if Sushi Active
				if(m_SushiType[i] == 0)
				{
					//Sushi Off
					m_SushiList[i].gameObject.SetActive(false);
					m_SushiList[i].PauseAnim();
					m_SushiList[i].Hide(true);
					m_DisappearEffectList[i].PauseAnim();
					m_DisappearEffectList[i].Hide(true);
					m_SushiColliderList[i].enabled = false;
					m_ArrowList[i].Hide(true);
					m_ArrowList[i].StopAnim();
				}
				else
				{
					//Sushi On
					m_SushiList[i].gameObject.SetActive(true);
					m_SushiList[i].PlayAnim(m_SushiType[i] - 1);
					m_SushiList[i].Hide(false);
					m_DisappearEffectList[i].PauseAnim();
					m_DisappearEffectList[i].Hide(true);
					// With colliders off the arrow is stopped and hidden, so after a reset the
					// arrow shows exactly when the sushi is clickable.
					m_SushiColliderList[i].enabled = IsColliderActive;
					if(IsColliderActive)
					{//Close Sushi Info
						m_ArrowList[i].Hide(false);
						m_ArrowList[i].PlayAnim(0);
					}
					else
					{
						m_ArrowList[i].StopAnim();
						m_ArrowList[i].Hide(true);
					}
				}
			}
		}
		public bool CheckGetSushi(GameObject TouchObject)
		{
			bool IsGetSushi = false;
			for(int i = 0; i < SUSHI_NUMBER; i++)
			{
				// Matches by object reference, so only this belt's sushi count.
				if(TouchObject == m_SushiList[i].gameObject)
				{
					SushiDisappear(i);
					IsGetSushi = true;
				}
			}
			return IsGetSushi;
		}
		void SushiDisappear(int SushiNumber)
		{
			m_SushiList[SushiNumber].StopAnim();
			m_SushiList[SushiNumber].Hide(true);
			m_SushiList[SushiNumber].gameObject.SetActive(false);
			m_DisappearEffectList[SushiNumber].Hide(false);
			m_DisappearEffectList[SushiNumber].PlayAnim(0);
		}
		public void CheckSushiClickActive(bool InRangeColliderActive, bool OutRangeColliderDisable)
		{
			for(int i = 0; i < SUSHI_NUMBER; i++)
			{
				// Arrows change only when the enabled state changes, so a sushi that stays in
				// range keeps its arrow animation running instead of restarting it each frame.
				bool OldState = m_SushiColliderList[i].enabled;
				if(m_SushiList[i].transform.position.x > LEFT_THREASHOLD 
				   && m_SushiList[i].transform.position.x < RIGHT_THREASHOLD)
				{
					m_SushiColliderList[i].enabled = InRangeColliderActive;
				}
				else
				{
					// Outside the -400 to 400 band, passing true disables the collider and passing
					// false enables it.
					m_SushiColliderList[i].enabled = !OutRangeColliderDisable;
				}

				//Check if Collider state is changed 

				if(OldState != m_SushiColliderList[i].enabled)
				{
					if(m_SushiColliderList[i].enabled)
					{//Close Sushi Info
						m_ArrowList[i].Hide(false);
						m_ArrowList[i].PlayAnim(0);
					}
					else
					{
						m_ArrowList[i].Hide(true);
						m_ArrowList[i].StopAnim();
					}
				}
			}
		}
	}
}
