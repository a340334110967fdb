/*
 * Runs a catching mini-game. Once Play sets _isStart and enables the touch box, Update drops a
 * fruit from a random x every half second. Dragging slides the actor along x, and each trigger
 * "Enter" asks the reward object for the score of the next catch: zero counts as a spider,
 * anything else as a fruit. The third spider disables touch, and once the spider's animation
 * reports completion, drops stop and End runs 1.5 s later. End reports the total and Close sends
 * the leave message, with Reset restoring the counters and the actor's position in between.
 */
using System.Collections;
using UnityEngine;

public class cs_BonusGameFruit : cs_BonusGameBase
{
	#region Wave : Create objects 

	/// <summary>
	/// Caches the actor's GameObject together with its PackedSprite, so touch and collision code
	/// can move it and switch its animation.
	/// </summary>
	private struct Actor
	{
		public GameObject	GObj;
		public PackedSprite PSprite;
	};

	private cs_BonusRewardFruit _bonusRewardFruit;
	private Actor				_actor;
	private GameObject			_effectGObj;
	private GameObject			_spiderGObj;
	private GameObject			_fruitGObj;

	private GameObject _kanbanScoreGObj;
	private GameObject _spiderNumGObj;
	private GameObject _fruitNumGObj;
	
	private BoxCollider _touchBox;

	/// <summary>
	/// Zero-based count of catches, used as the index into the reward sequence. It is not advanced
	/// on the third spider, because no further catch is scored after that.
	/// </summary>
	private int _collideNum;
	private int _spiderNum;
	private int _fruitNum;
	
	/// <summary>
	/// Seconds accumulated since the last drop.
	/// </summary>
	private float _intervalTime;
	
	public cs_BonusGameFruit() {}

	public override void Create()
	{
		_actor.GObj = _middle.transform.Find("Actor").gameObject;
		_actor.PSprite = _middle.transform.Find("Actor").GetComponentInChildren<PackedSprite>();

		// The fruit, spider and effect objects are hidden templates that are cloned with
		// Instantiate each time one is needed.
		_fruitGObj = transform.Find("Anchor_Fruit").gameObject;
		SetCloneSuffix(_fruitGObj);
		_fruitGObj.GetComponentInChildren<PackedSprite>().Hide(true);

		_spiderGObj	= transform.Find("Anchor_Spider").gameObject;
		SetCloneSuffix(_spiderGObj);
		_spiderGObj.GetComponentInChildren<PackedSprite>().Hide(true);

		_kanbanScoreGObj = _foreground.transform.Find("Kanban_Score/Score").gameObject;
		HideScore(_kanbanScoreGObj, 4);
		_fruitNumGObj = _foreground.transform.Find("Kanban_Icon/FruitsNum/Score").gameObject;
		HideScore(_fruitNumGObj, 1);
		_spiderNumGObj = _foreground.transform.Find("Kanban_Icon/SpidersNum/Score").gameObject;

		_touchBox = _middle.transform.Find("TouchBox").GetComponent<BoxCollider>();
		_touchBox.enabled = false;
		
		_effectGObj	= transform.Find("Effect").gameObject;
		SetCloneSuffix(_effectGObj);
		_effectGObj.GetComponentInChildren<PackedSprite>().Hide(true);

		HideScore(_score, 10);
		
		_isCreate = true;
	}
	#endregion

	#region Wave : Update 
	
	private void Update()
	{
		if (_isStart)
		{
			_intervalTime += Time.deltaTime;
			// Resets to zero rather than subtracting 0.5, so any overshoot past the half second is
			// dropped and the spacing is at least 0.5 s.
			if (_intervalTime >= 0.5f)
			{
				RandomDropFruit();
				_intervalTime = 0;
			}
		}
	}
	#endregion

	#region Wave : Init

	public override void Init(int gameLevel, int gamePlay, int[] rewardParams,int maxContainerNum)
	{
		// Create runs lazily, so a first Init on an uncreated game still finds all of its objects.
		if (!_isCreate)
		{
			Create();
		}

		if(GameConfig.DEBUG)
			Debug.Log("Play : " + gamePlay);
		_bonusRewardFruit = new cs_BonusRewardFruit(gameLevel, gamePlay, rewardParams,maxContainerNum);
		base.Init(gameLevel, gamePlay, rewardParams,maxContainerNum);
	}
	#endregion

	#region Wave : Touch
	
	public override void TouchAction(cs_TouchBoxParam param)
	{
		// Input is ignored until Play enables the box, and again after the third spider disables
		// it.
		if (_touchBox.enabled)
		{
			if (param._mouseMode.Equals("Drag"))
			{
				float	clickPosX = ClickPositionCorrection(Input.mousePosition).x;

				// While the "Startle" animation is playing, the actor cannot be moved.
				if (_actor.PSprite.IsAnimating() && _actor.PSprite.GetCurAnim().name == "Startle")
					return;

				// The range is exclusive. A drag to x = 700 leaves the actor where it was rather
				// than clamping it to 640.
				if (clickPosX > -640 && clickPosX < 640)
				{
					_actor.GObj.transform.localPosition = new Vector3(clickPosX, _actor.GObj.transform.localPosition.y, _actor.GObj.transform.localPosition.z);
				}
				if (_actor.PSprite.IsAnimating() == false)
				{
					_actor.PSprite.PlayAnim(0);
				}
			}
		}
	}
	#endregion

	#region Wave : Trigger
	
	public override void TriggerAction(cs_TriggerBoxParam param)
	{
		// Collisions after the third spider are ignored.
		if (param._triggerMode.Equals("Enter") && _spiderNum < 3)
		{
			// The reward sequence decides the outcome by catch index, not by the object hit: a
			// score of 0 counts as a spider and any positive value as a fruit.
			int score = _bonusRewardFruit.GetScore(_collideNum);
			if (score == 0)
			{
				_spiderNum++;
			}
			else
			{
				_fruitNum++;
			}
			GameObject popScore = (GameObject)Instantiate(_score);
			popScore.transform.parent = _middle.transform;
			popScore.transform.localScale = _score.transform.localScale;

			if (score > 0)
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
				ShowScore(popScore, score, "Pop");
				// The pop is placed at the caught object's parent x plus the clone's own local x
				// offset, at the parent's height.
				popScore.transform.localPosition = new Vector3(param._gameObject.transform.parent.transform.localPosition.x + popScore.transform.localPosition.x, param._gameObject.transform.parent.transform.localPosition.y, 0);
			}
			else
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("bonus_" + 1, false);
			}

			ShowCollisionEffects(param._gameObject, score);
			_bonusRewardFruit.AddPlayerGotScore(score);

			UpdateKanbanInfo();

			// On the third spider, the override of UnityAnimCompleted ends the game only for an
			// object whose name starts with "Spider".
			if (_spiderNum == 3)
			{
				_touchBox.enabled = false;
				UnityAnimCompleted(param._gameObject);
			}
			else
			{
				_collideNum++;
				UnityAnimCompleted(param._gameObject);
			}
		}
	}
	#endregion

	#region Wave : Kanban

	protected override void UpdateKanbanInfo()
	{
		int score = 0;
		
		// Reads the reward total only once something has been caught. Because of this, Reset can
		// call it after its counters are zeroed without touching the reward object.
		if (_spiderNum != 0 || _fruitNum != 0)
			score = _bonusRewardFruit.GetPlayerGotScore();
		ShowScore(_kanbanScoreGObj, score);
		
		_kanbanScoreGObj.transform.localPosition = new Vector3(136, 10, -10);
		ShowScore(_fruitNumGObj, _fruitNum);
		ShowScore(_spiderNumGObj, _spiderNum);
	}
	#endregion

	#region Wave : SHOW
	
	private void ShowCollisionEffects(GameObject gObj, int score)
	{
		GameObject effectIns = (GameObject)Instantiate(_effectGObj);
		effectIns.transform.parent = _middle.transform;
		effectIns.transform.localScale = _effectGObj.transform.localScale;
		// Effects appear at the position of the collided object's parent, which is the dropped
		// clone's anchor.
		effectIns.transform.localPosition = gObj.transform.parent.transform.localPosition;
		effectIns.GetComponentInChildren<PackedSprite>().PlayAnim("PetalEffect");
		effectIns.GetComponentInChildren<PackedSprite>().Hide(false);

		// A spider hit spawns a spider clone, swaps the petal effect for the stun effect and
		// restarts the actor on animation 1.
		if (score == 0)
		{
			GameObject spider = (GameObject)Instantiate(_spiderGObj);
			spider.transform.parent = _middle.transform;
			spider.transform.localPosition = gObj.transform.parent.transform.localPosition;
			spider.transform.Find("Spider(Clone)").GetComponentInChildren<PackedSprite>().Hide(false);
			spider.transform.Find("Spider(Clone)").GetComponent<Animation>().Play();
			effectIns.GetComponentInChildren<PackedSprite>().PlayAnim("StunEffect");
			_actor.PSprite.StopAnim();
			_actor.PSprite.PlayAnim(1);
		}
	}

	private void RandomDropFruit()
	{
		GameObject fruit = (GameObject) Instantiate(_fruitGObj);
		fruit.transform.parent = _middle.transform;
		fruit.transform.localScale = _fruitGObj.transform.localScale;
		// Random.Range with float arguments gives x in [-550, 550], which lies inside the ±640
		// band the actor can reach.
		fruit.transform.localPosition = new Vector3(Random.Range(-550f, 550f), _fruitGObj.transform.localPosition.y, _fruitGObj.transform.localPosition.z);
		
		PackedSprite	Sprite = fruit.transform.Find("Fruit(Clone)").GetComponentInChildren<PackedSprite>();
		// The integer Range has an exclusive upper bound, so the frame index is 0 to 9.
		Sprite.PlayAnim("AllFruit", Random.Range(0,10));
		fruit.transform.Find("Fruit(Clone)").GetComponent<Animation>().Play();
		Sprite.Hide(false);

	}
	#endregion

	#region Wave : End

	public override void End()
	{
		// The summary is filled from the reward object, the collected total is sent, and the base
		// coroutine "CheckSkipEnd" takes over from there.
		_bonusGame_info.SetEndInfo(_bonusRewardFruit.GetPlayerGotScore(),
			                          _bonusRewardFruit.GetLineBet());
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardFruit.GetPlayerNowTotalReward());
		StartCoroutine("CheckSkipEnd");
	}

	#endregion
	
	#region Wave : Destroy
	
	public override void Close()
	{
		// Reset runs before the reward object is nulled, and its kanban update skips the reward
		// object because the counters are zero.
		Reset();

		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardFruit.GetPlayerNowTotalReward());

		_bonusRewardFruit = null;
		cs_slot_main.getInstance.ShowSlot();
	}
	#endregion

	#region Wave : Delegate

	public override void UnityAnimCompleted(GameObject GObj)
	{
		// Ends only when the third spider's own animation completes; every other completion is
		// simply forwarded to the base class.
		if (_spiderNum == 3 && GObj.name.StartsWith("Spider"))
		{
			base.UnityAnimCompleted(GObj);

			_isStart = false;
			StartCoroutine("DelayEnd");
		}
		else
		{
			base.UnityAnimCompleted(GObj);
		}
	}

	private IEnumerator DelayEnd()
	{
		// Gives the last spider animation 1.5 s to be seen before the summary appears.
		yield return new WaitForSeconds(1.5f);
		End();
	}
	#endregion

	#region Wave : Etc

	public override void Play()
	{
		_isStart = true;
		_touchBox.enabled = true;
	}
	
	public override void Reset()
	{
		_bonusGame_info.SetStartInfo();
		
		_collideNum = 0;
		_spiderNum = 0;
		_fruitNum = 0;
		
		_actor.GObj.transform.localPosition = new Vector3(0, _actor.GObj.transform.localPosition.y, _actor.GObj.transform.localPosition.z);
		UpdateKanbanInfo();
	}

	public override void SetAutoEndScore()
	{
		_bonusRewardFruit.SetPlayerAutoScore();
	}
	#endregion
}
