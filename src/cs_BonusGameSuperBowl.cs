/*
 * Runs a five-lane football bonus round. Create finds the scene objects and builds five ENEMY and
 * five PLAYER wrappers. Play starts the ChangeStep coroutine, which chains itself from start
 * through repeated run rounds. It ends in win, or in lose after two tackles of the ball carrier,
 * then moves to gameover and End. Each run round asks cs_BonusRewardSuperBowl whether it succeeds,
 * places enemies to match, and moves players so that only front-line teammates can be tapped to
 * receive a pass. TouchAction and TriggerAction act only while _state is run, passing the ball and
 * turning enemy contacts into blocks, shields or a pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_BonusGameSuperBowl : cs_AbstractBonusGameBase
{
	/// <summary>
	/// Decides whether each round succeeds and what each round and the touchdown are worth. It is
	/// replaced on every Init and set to null by Close, so Init must run again before the next
	/// Play.
	/// </summary>
	private cs_BonusRewardSuperBowl	_bonusRewardSuperBowl;

	/// <summary>
	/// Current step of ChangeStep. TouchAction and TriggerAction ignore all input unless it is run.
	/// </summary>
	private proc					_state			= proc.start;
	private GameObject				_map;
	private GameObject				_ball;
	private GameObject				_effectStar;
	private GameObject				_touchdown_img;
	private GameObject				_touchdown_word;
	private GameObject				_life_1;
	private GameObject				_life_2;
	/// <summary>
	/// One enemy and one player per lane, indexed 0 to 4 from the left. Lane i sits at x = -512 +
	/// 256*i, so lane 0 is at -512, lane 2 at 0 and lane 4 at 512.
	/// </summary>
	private ENEMY[]					_enemy			= new ENEMY[5];
	private PLAYER[]				_player			= new PLAYER[5];
	private GameObject				_boardScore;
	/// <summary>
	/// The start step scores round 0 and leaves this at 1. Each run step uses the current value,
	/// then increments it, and a run step that finds 6 or more goes to win, so rounds 1 to 5 are
	/// played.
	/// </summary>
	private int						_round;
	/// <summary>
	/// Tackles of the carrier so far; the second one ends the game.
	/// </summary>
	private int						_loseTimes;
	/// <summary>
	/// Only feeds the on-screen board; the reward object keeps its own total through
	/// AddPlayerGotScore.
	/// </summary>
	private int						_totalScore		= 0;
	/// <summary>
	/// Lane of the player holding the ball. It starts and resets to 2, the middle lane, and changes
	/// only in TouchAction when a pass is made.
	/// </summary>
	private int						_ballHandlerIndex = 2;
	private int						_touchIndex		= -1;
	/// <summary>
	/// Lane of the teammate sent to shield the carrier in the current round, or -1 for none.
	/// TriggerAction clears it once the shield lands.
	/// </summary>
	private int						_protectID		= -1;
	/// <summary>
	/// Real time at which the latest run step began; the pause step uses it to work out _timeDis.
	/// </summary>
	private float					_pauseKeepTime	= 0.0f;
	private float					_timeDis		= 0.0f;
	/// <summary>
	/// Set by the map scroll's OnComplete; the run step for round 6 waits on it before going to
	/// win.
	/// </summary>
	private bool					_mapMoveOver	= false;

	private enum proc
	{
		start,
		run,
		pause,
		lose,
		win,
		gameover
	};

	/// <summary>
	/// Shared by ENEMY and PLAYER. PLAYER only ever stores idle or gameover in _act, and gameover
	/// makes most of its movement calls return at once.
	/// </summary>
	private enum action
	{
		idle,
		run,
		pause,
		block,
		block_ballhandler,
		protect,
		gameover
	};

	// Effect sounds, played as "bonus_{n}"; numbered from 1 like the other bonus games' sounds.
	private enum audio
	{
		start = 1,
		tackle,
		touchdown,
		passBall,
		/// <summary>
		/// count (5) is itself played, as bonus_5, by ScoreJump whenever a nonzero score pops up.
		/// </summary>
		count
	};

	/// <summary>
	/// Wraps one enemy sprite. It rests at its start position above the field and runs down to y
	/// -500 when told. Any finished run, block or shield fade returns it to its start via reset.
	/// </summary>
	private class ENEMY
	{
		public GameObject	_enemy;
		private Vector3		_startPos		= new Vector3();
		private PackedSprite _enemyScript;
		private GameObject	_effect_1;
		private PackedSprite _effectScript_1;
		private GameObject	_effect_2;
		private PackedSprite _effectScript_2;
		private GameObject	_effect_2_copy1;
		private GameObject	_effect_2_copy2;
		private action		_act;
		private bool		_canCollision		= true;

		public	GameObject	getGO
		{
			get	{	return	_enemy;	}
		}

		public	action		getAction
		{
			get	{	return	_act;	}
		}

		public	bool		canCollistion
		{
			get	{	return	_canCollision;	}
		}
		
		/// <summary>
		/// Needs children effect_block1 and effect_block2; a missing PackedSprite is added rather
		/// than failing. effect_block2 is cloned twice under the same parent so block can fire
		/// three staggered bursts.
		/// </summary>
		public void create(GameObject Go, Vector3 pos)
		{
			_startPos	= pos;
			_enemy		= Go;
			_enemyScript = _enemy.GetComponent<PackedSprite>();
			if(_enemyScript == null)
			{
				Debug.Log("could not find the PackedSprite__enemyScript");
				_enemyScript = _enemy.AddComponent<PackedSprite>();
			}
			
			_effect_1 = _enemy.transform.Find("effect_block1").gameObject;
			_effectScript_1 = _effect_1.GetComponent<PackedSprite>();
			if(_effectScript_1 == null)
			{
				Debug.Log("could not find the PackedSprite__effect_1");
				_effectScript_1 = _effect_1.AddComponent<PackedSprite>();
			}
			
			_effect_2 = _enemy.transform.Find("effect_block2").gameObject;
			_effectScript_2 = _effect_2.GetComponent<PackedSprite>();
			if(_effectScript_2 == null)
			{
				Debug.Log("could not find the PackedSprite__effect_2");
				_effectScript_2 = _effect_2.AddComponent<PackedSprite>();
			}

			_effect_2_copy1 = MonoBehaviour.Instantiate(_effect_2) as GameObject;
			_effect_2_copy1.transform.parent = _effect_2.transform.parent;
			_effect_2_copy2 = MonoBehaviour.Instantiate(_effect_2) as GameObject;
			_effect_2_copy2.transform.parent = _effect_2.transform.parent;
			init();
		}

		/// <summary>
		/// Restores the resting look: opaque sprite (the zero-length tween sets the colour at
		/// once), burst copies shrunk to 0.3 and hidden, flash fully transparent, and the idle
		/// pose.
		/// </summary>
		private void init()
		{
			_canCollision = true;
			_enemy.transform.localPosition	= _startPos;
			HOTween.To(_enemyScript, 0.0f, new TweenParms().Prop("Color", new Color(1.0f,1.0f,1.0f,1.0f)));

			_effect_2.transform.localScale		= new Vector3(0.3f, 0.3f, 0.3f);
			_effect_2.transform.localPosition	= new Vector3(0.0f, 50.0f, 1.0f);
			_effect_2_copy1.transform.localScale		= new Vector3(0.3f, 0.3f, 0.3f);
			_effect_2_copy1.transform.localPosition	= new Vector3(0.0f, 50.0f, 1.0f);
			_effect_2_copy2.transform.localScale		= new Vector3(0.3f, 0.3f, 0.3f);
			_effect_2_copy2.transform.localPosition	= new Vector3(0.0f, 50.0f, 1.0f);
			_effectScript_1.Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			_effect_2.SetActive(false);
			_effect_2_copy1.SetActive(false);
			_effect_2_copy2.SetActive(false);
			playAction(action.idle);
		}

		public void playAction(action type)
		{
			_act = type;
			switch(type)
			{
				// Selecting run and stopping it straight away leaves the sprite still on that
				// animation.
				case action.idle:
					_enemyScript.PlayAnim("run");
					_enemyScript.StopAnim();
					break;
				
				case action.run:
					_enemyScript.PlayAnim("run");
					enemyRun();
				break;
				
				case action.block:
					_enemyScript.PlayAnim("block");
					block(0.5f);
					break;

				case action.block_ballhandler:
					_enemyScript.PlayAnim("block");
					block(0.7f);
					break;

				case action.protect:
					_enemyScript.PlayAnim("block");
					block_byProtecter();
					break;

				case action.pause:
					stopAction();
					break;

				case action.gameover:
					break;
			}
		}

		/// <summary>
		/// Runs from wherever it is to y -500 in 3.5 s. From the start y of 550 that is 1050 units;
		/// reset then puts it back at the top.
		/// </summary>
		private void enemyRun()
		{
			if(_act != action.gameover)
			{
				HOTween.To(_enemy.transform, 3.5f, new TweenParms().Prop("localPosition", new Vector3(_enemy.transform.localPosition.x, -500.0f, _enemy.transform.localPosition.z)).OnComplete(reset));
			}
		}

		/// <summary>
		/// Replaces the run with a faster fall to y -500 that ends in reset: 0.5 s for a teammate
		/// hit, 0.7 s for the carrier. The three bursts grow from 0.3 to 1.2 while rising to y 200,
		/// with delays of 0.15 and 0.3 set on the copies. After 0.4 s, effect_block1 flashes
		/// through 30 yoyo loops of 0.05 s.
		/// </summary>
		private void block(float time)
		{
			HOTween.Kill(_enemy.transform);
			HOTween.To(_enemy.transform, time, new TweenParms().Prop("localPosition", new Vector3(_enemy.transform.localPosition.x, -500.0f, _enemy.transform.localPosition.z)).OnComplete(reset));

			_effect_2.SetActive(true);
			_effect_2_copy1.SetActive(true);
			_effect_2_copy2.SetActive(true);
			TweenParms parms = new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Prop("localPosition", new Vector3(0.0f, 200.0f, 0.0f)).Ease(EaseType.EaseInQuad);
			HOTween.To(_effect_2.transform, 0.3f, parms.OnComplete(effect2_over, _effect_2));
			HOTween.To(_effect_2_copy1.transform, 0.3f, parms.Delay(0.15f).OnComplete(effect2_over, _effect_2_copy1));
			HOTween.To(_effect_2_copy2.transform, 0.3f, parms.Delay(0.3f).OnComplete(effect2_over, _effect_2_copy2));
			HOTween.To(_effectScript_1, 0.0f, new TweenParms().Prop("Color", new Color(1.0f, 1.0f, 1.0f, 1.0f)).Delay(0.4f));
			HOTween.To(_effectScript_1, 0.05f, new TweenParms().Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f)).Loops(30, LoopType.YoyoInverse).OnComplete(block_over).Delay(0.4f));
		}

		/// <summary>
		/// The finished burst object arrives as the first element of data.parms, which is the value
		/// block passed to OnComplete. It is hidden and shrunk back to 0.3.
		/// </summary>
		private void effect2_over(TweenEvent data)
		{
			if(data.parms != null)
			{
				object[] parms = (object[])data.parms;
				GameObject go = (GameObject)parms[0];
				go.SetActive(false);
				go.transform.localScale		= new Vector3(0.3f, 0.3f, 0.3f);
				go.transform.localPosition	= new Vector3(0.0f, 0.0f, 1.0f);
			}
		}

		private void block_over(TweenEvent data)
		{
			_effectScript_1.Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			playAction(action.run);
		}

		/// <summary>
		/// Used when a teammate shields the carrier. Collisions are turned off so the carrier is
		/// not tackled, and the sprite fades out over 1.5 s before reset restores it. That reset
		/// also cuts short the 2.0 s fall toward -500.
		/// </summary>
		private void block_byProtecter()
		{
			_canCollision = false;
			HOTween.Kill(_enemy.transform);
			HOTween.To(_enemyScript, 1.5f, new TweenParms().Prop("Color", new Color(1.0f,1.0f,1.0f,0.0f)).OnComplete(reset));
			HOTween.To(_enemy.transform, 2.0f, new TweenParms().Prop("localPosition", new Vector3(_enemy.transform.localPosition.x, -500.0f, _enemy.transform.localPosition.z)));
		}
		
		/// <summary>
		/// Freezes the enemy where it is by killing every movement, burst and flash tween. Used for
		/// pause and as the first half of reset.
		/// </summary>
		private void stopAction()
		{
			_enemyScript.StopAnim();
			HOTween.Kill(_enemy.transform);
			HOTween.Kill(_effect_2.transform);
			HOTween.Kill(_effect_2_copy1.transform);
			HOTween.Kill(_effect_2_copy2.transform);
			HOTween.Kill(_effectScript_1);
			_effectScript_1.Color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}

		/// <summary>
		/// Also the OnComplete target of the run, block and fade tweens, so each finished descent
		/// sends the enemy back to its start and to idle.
		/// </summary>
		public void reset()
		{
			stopAction();
			init();
		}
	}

	/// <summary>
	/// Wraps one teammate sprite and its four effects. effect_self marks the carrier, and
	/// effect_partner (held as _effect_touch) marks a player that can be tapped to receive a pass.
	/// effect_ballGet and effect_ballPass flash on a catch and a throw.
	/// </summary>
	private class PLAYER
	{
		private int			_playerID		= -1;
		private GameObject	_player;
		private Vector3		_startPos		= new Vector3();
		private PackedSprite _playerScript;
		private GameObject	_effect_self;
		private PackedSprite _effectScript_self;
		private GameObject	_effect_touch;
		private PackedSprite _effectScript_touch;
		private GameObject	_effect_ballGet;
		private PackedSprite _effectScript_ballGet;
		private GameObject	_effect_ballPass;
		private PackedSprite _effectScript_ballPass;
		private action		_act;
		private bool		_isBallHandler	= false;
		private bool		_canCollision	= true;
		/// <summary>
		/// Y targets by index. 0 is the front line at -100, where the carrier runs and teammates
		/// become tappable. 1 and 2 are rows at -200 and -300, 3 is off screen at -500, and 4 is
		/// the touchdown spot at 250.
		/// </summary>
		private float[]		_pos			= new float[]{-100.0f, -200.0f, -300.0f, -500.0f, 250.0f};

		public int playerID
		{
			get	{ return	_playerID;	}
		}

		public GameObject getGO
		{
			get	{ return	_player;	}
		}

		/// <summary>
		/// Setting true shows the carrier ring and hides the tap marker. Setting false does the
		/// reverse, so a player who loses the ball shows the marker until a later move hides it.
		/// </summary>
		public bool isBallHandler
		{
			get	{ return	_isBallHandler;	}
			set
			{
				_isBallHandler	= value;
				if(_isBallHandler)
				{
					_effect_self.SetActive(true);
					_effect_touch.SetActive(false);
				}
				else
				{
					_effect_self.SetActive(false);
					_effect_touch.SetActive(true);
				}
			}
		}

		public bool canCollistion
		{
			get	{	return	_canCollision;	}
		}

		/// <summary>
		/// Needs children effect_self, effect_partner, effect_ballGet and effect_ballPass; missing
		/// PackedSprite components are added.
		/// </summary>
		public void create(GameObject Go, Vector3 pos, int id)
		{
			_playerID	= id;
			_startPos	= pos;
			_player		= Go;
			_playerScript = _player.GetComponent<PackedSprite>();
			if(_playerScript == null)
			{
				Debug.Log("could not find the PackedSprite__playerScript");
				_playerScript = _player.AddComponent<PackedSprite>();
			}
				
			_effect_self = _player.transform.Find("effect_self").gameObject;
			_effectScript_self = _effect_self.GetComponent<PackedSprite>();
			if(_effectScript_self == null)
			{
				Debug.Log("could not find the PackedSprite__effectScript_self");
				_effectScript_self = _effect_self.AddComponent<PackedSprite>();
			}
				
			_effect_touch = _player.transform.Find("effect_partner").gameObject;
			_effectScript_touch = _effect_touch.GetComponent<PackedSprite>();
			if(_effectScript_touch == null)
			{
				Debug.Log("could not find the PackedSprite__effectScript_touch");
				_effectScript_touch = _effect_touch.AddComponent<PackedSprite>();
			}
				
			_effect_ballGet = _player.transform.Find("effect_ballGet").gameObject;
			_effectScript_ballGet = _effect_ballGet.GetComponent<PackedSprite>();
			if(_effectScript_ballGet == null)
			{
				Debug.Log("could not find the PackedSprite__effectScript_ballGet");
				_effectScript_ballGet = _effect_ballGet.AddComponent<PackedSprite>();
			}
				
			_effect_ballPass = _player.transform.Find("effect_ballPass").gameObject;
			_effectScript_ballPass = _effect_ballPass.GetComponent<PackedSprite>();
			if(_effectScript_ballPass == null)
			{
				Debug.Log("could not find the PackedSprite__effectScript_ballPass");
				_effectScript_ballPass = _effect_ballPass.AddComponent<PackedSprite>();
			}
			init();
		}

		/// <summary>
		/// Sets the field rather than the isBallHandler property, so no marker is switched on. The
		/// ring spins once every 2 s and the tap marker pulses toward a scale of 0.8; both loop
		/// forever while merely hidden.
		/// </summary>
		private void init()
		{
			_canCollision	= true;
			_isBallHandler	= false;
			HOTween.To(_playerScript, 0.0f, new TweenParms().Prop("Color", new Color(1.0f,1.0f,1.0f,1.0f)));
			HOTween.To(_effect_self.transform, 2.0f, new TweenParms().Prop("eulerAngles", new Vector3(0.0f,0.0f,-360.0f),true).Ease(EaseType.Linear).Loops(-1));
			HOTween.To(_effect_touch.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(0.8f,0.8f,0.0f)).Loops(-1, LoopType.YoyoInverse));
			_player.transform.localPosition = _startPos;
			_effect_self.SetActive(false);
			_effect_touch.SetActive(false);
			_effect_ballPass.SetActive(false);
			_effect_ballGet.SetActive(false);

			_act = action.idle;
			_playerScript.PlayAnim("run");
			_playerScript.StopAnim();
		}

		/// <summary>
		/// Common first step of every move. It cancels the current movement tween and hides both
		/// markers, then re-shows the ring and the run-with-ball animation only for the carrier.
		/// </summary>
		private void playerMoveUI()
		{
			HOTween.Kill(_player.transform);
			_effect_touch.SetActive(false);
			_effect_self.SetActive(false);
			if(_isBallHandler)
			{
				_effect_self.SetActive(true);
				_playerScript.PlayAnim("runWithBall");
			}
		}

		/// <summary>
		/// A time of -1 means a random 0.7 to 1.2 s. Without outScreen the carrier stays put and
		/// others run back to -300. With outScreen, anyone is knocked to -500 with the hit
		/// animation.
		/// </summary>
		public void playerMove_back(float time, bool outScreen = false)
		{
			if(_act == action.gameover)
			{
				return;
			}

			playerMoveUI();
			if(_isBallHandler && !outScreen)
			{
				return;
			}

			if(!outScreen)
			{
				_playerScript.PlayAnim("run");
			}
			else
			{
				_playerScript.PlayAnim("beHit");
			}
			
			float moveTime	= UnityEngine.Random.Range(0.7f,1.2f);
			float beHitTime	= UnityEngine.Random.Range(0.8f,1.0f);
			if(time != -1.0f)
			{
				moveTime = time;
			}
			
			float yValue	= _pos[2];
			if(outScreen)
			{
				yValue = _pos[3];
			}

			HOTween.To(_player.transform, moveTime, new TweenParms().Prop("localPosition", new Vector3(_player.transform.localPosition.x, yValue, _player.transform.localPosition.z)));
			// Each callback fires after Delay plus moveTime. A teammate knocked with time 0.4 and
			// a beHitTime of 0.9 calls playerMove after 0.4 + 0.9 + 0.4 = 1.7 s. The carrier
			// knocked with time 0.5 calls call_ballHandler_ahead after 0.5 + 0.5 = 1.0 s.
			if(!_isBallHandler)
			{
				HOTween.To(_player.transform, moveTime, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Delay(moveTime + beHitTime).OnComplete(callPlayerMove));
			}
			else
			{
				HOTween.To(_player.transform, moveTime, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Delay(0.5f).OnComplete(call_ballHandler_ahead));
			}
		}
		
		/// <summary>
		/// Turns collisions off while the shield runs into place; action_protect turns them back
		/// on. The argument is used as a lane: lane 2 gives x = -512 + 256*2 = 0, at y 100, ahead
		/// of the carrier's -100.
		/// </summary>
		public void playerMove_protect(int protectID)
		{
			if(_act == action.gameover)
			{
				return;
			}
			_canCollision = false;
			playerMoveUI();
			float newPosX = (-512 + (256 * protectID));
			HOTween.To (_player.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(newPosX, 100.0f, _player.transform.localPosition.z)).OnComplete(action_protect));
		}

		private void call_ballHandler_ahead()
		{
			ballHandler_ahead();
			if(GameConfig.DEBUG)
				Debug.LogError("call_ballHandler_ahead!!!!!!!!");
		}
		
		/// <summary>
		/// Has no gameover check, so the win step can still drive the carrier after every other
		/// player is frozen. With ifWin it runs to y 250 in 0.7 s and then plays the touchdown
		/// pose.
		/// </summary>
		public void ballHandler_ahead(bool ifWin = false)
		{
			playerMoveUI();
			if(!ifWin)
			{
				HOTween.To(_player.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(_player.transform.localPosition.x, _pos[0], _player.transform.localPosition.z)));
			}
			else
			{
				if(GameConfig.DEBUG)
					Debug.LogError("ballHandler_ahead_____true!!!!!!!!,  _playerID = "+_playerID);
				HOTween.To(_player.transform, 0.7f, new TweenParms().Prop("localPosition", new Vector3(_player.transform.localPosition.x, _pos[4], _player.transform.localPosition.z)).OnComplete(action_win));
			}
		}
		
		/// <summary>
		/// Brings a non-carrier to the front line and only then shows the tap marker, so a teammate
		/// can receive a pass only after arriving.
		/// </summary>
		public void playerMove_ahead()
		{
			if(_act == action.gameover)
			{
				return;
			}
			playerMoveUI();
			if(_isBallHandler)
			{
				return;
			}
			_playerScript.PlayAnim("run");
			HOTween.To(_player.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(_player.transform.localPosition.x, _pos[0], _player.transform.localPosition.z)).OnComplete(showTouchEffect));
		}

		private void showTouchEffect()
		{
			_effect_touch.SetActive(true);
		}

		/// <summary>
		/// The marker appears only at an exact y of -100, which a move tween reaches when it
		/// targets index 0. Players ending at -200 or -300 stay untappable.
		/// </summary>
		public void checkShowTouchEffect()
		{
			if(_isBallHandler)
			{
				_effect_touch.SetActive(false);
				return;
			}
			if(_player.transform.localPosition.y == _pos[0])
			{
				showTouchEffect();
			}
		}
		
		private void callPlayerMove()
		{
			playerMove();
		}

		/// <summary>
		/// A posIndex of -1, or 3 and above, becomes a random 1 or 2 (Range's upper bound is
		/// exclusive), so only an explicit 0 sends a player to the front line. Duration is 0.00375
		/// s per unit of distance: from -100 to -300 takes 200 * 0.00375 = 0.75 s.
		/// </summary>
		public void playerMove(int posIndex = -1)
		{
			if(_act == action.gameover)
			{
				return;
			}
			playerMoveUI();
			if(_isBallHandler)
			{
				return;
			}
			_playerScript.PlayAnim("run");
			int index	= posIndex;
			if(index == -1 || index >= 3)
			{
				index	= UnityEngine.Random.Range(1,3);
			}
			HOTween.To(_player.transform, moveSpeed(_pos[index]), new TweenParms().Prop("localPosition", new Vector3(_player.transform.localPosition.x, _pos[index], _player.transform.localPosition.z)).OnComplete(checkShowTouchEffect));
		}
		
		/// <summary>
		/// Tap eligibility is simply whether the tap marker is currently shown.
		/// </summary>
		public bool canBeTouched()
		{
			return _effect_touch.activeSelf;
		}
		
		/// <summary>
		/// fromID reaches action_getBall through OnComplete so the catch animation can face the
		/// passer. If the receiver is already at -100, the run takes zero time.
		/// </summary>
		public void touched_pass(int fromID)
		{
			if(_act == action.gameover)
			{
				return;
			}
			_effect_touch.SetActive(false);
			HOTween.Kill(_player.transform);
			HOTween.To(_player.transform, moveSpeed(_pos[0]), new TweenParms().Prop("localPosition", new Vector3(_player.transform.localPosition.x, _pos[0], _player.transform.localPosition.z)).OnComplete(action_getBall, fromID));
		}
		
		public void action_startGetBall()
		{
			if(_act == action.gameover)
			{
				return;
			}
			_playerScript.PlayAnim("bePassedBall");
		}
		
		/// <summary>
		/// A lower lane index means the other player is to the left, which selects the _left
		/// variant. The run set inside playAnim_passBall is replaced at once.
		/// </summary>
		public void action_passBall(int toID)
		{
			if(_act == action.gameover)
			{
				return;
			}
			playAnim_passBall();
			if(toID < playerID)
			{
				_playerScript.PlayAnim("passOrCatchBall_left");
			}
			else
			{
				_playerScript.PlayAnim("passOrCatchBall");
			}
		}
		
		public void action_getBall(TweenEvent data)
		{
			if(_act == action.gameover)
			{
				return;
			}
			// fromID arrives as the first element of data.parms, as touched_pass passed it.
			object[] parms = (object[])data.parms;
			int fromID = (int)parms[0];
			playAnim_getBall();
			if(fromID < playerID)
			{
				_playerScript.PlayAnim("passOrCatchBall_left");
			}
			else
			{
				_playerScript.PlayAnim("passOrCatchBall");
			}
		}
		
		public void playAnim_passBall()
		{
			if(_act == action.gameover)
			{
				return;
			}
			_playerScript.PlayAnim("run");
			_effect_ballPass.SetActive(true);

			// Throw flash: alpha goes from 0 to 1 in 0.2 s and back to 0 in 0.1 s, while the flash
			// grows from 0.5 to 1.2 in 0.3 s. The scale sequence's callback ends the throw.
			Sequence seq = new Sequence(new SequenceParms());
			seq.Append(HOTween.To(_effectScript_ballPass, 0.0f, new TweenParms().Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f))));
			seq.Append(HOTween.To(_effectScript_ballPass, 0.2f, new TweenParms().Prop("Color", new Color(1.0f, 1.0f, 1.0f, 1.0f))));
			seq.Append(HOTween.To(_effectScript_ballPass, 0.1f, new TweenParms().Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f))));
			Sequence seq2 = new Sequence(new SequenceParms());
			seq2.Append(HOTween.To(_effect_ballPass.transform, 0.0f, new TweenParms().Prop("localScale", new Vector3(0.5f, 0.5f, 0.5f)).Ease(EaseType.EaseOutCubic)));
			seq2.Append(HOTween.To(_effect_ballPass.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f))));
			seq.Play();
			seq2.Play();
			seq2.AppendCallback(animOver_passBall);
		}

		/// <summary>
		/// By the time this runs, TouchAction has already cleared this player's carrier flag.
		/// playerMove_back therefore sends the player back to -300 over 1.0 s instead of returning
		/// early.
		/// </summary>
		private void animOver_passBall()
		{
			_effect_self.SetActive(false);
			_playerScript.PlayAnim("run");
			playerMove_back(1.0f);
		}

		private void playAnim_getBall()
		{
			HOTween.Kill(_effectScript_ballGet);
			_effect_ballGet.SetActive(true);
			
			Sequence seq = new Sequence(new SequenceParms());
			seq.Append(HOTween.To(_effectScript_ballGet, 0.0f, new TweenParms().Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f))));
			seq.Append(HOTween.To(_effectScript_ballGet, 0.2f, new TweenParms().Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.8f))));
			seq.Append(HOTween.To(_effectScript_ballGet, 0.1f, new TweenParms().Prop("Color", new Color(1.0f, 1.0f, 1.0f, 0.0f))));
			Sequence seq2 = new Sequence(new SequenceParms());
			seq2.Append(HOTween.To(_effect_ballGet.transform, 0.0f, new TweenParms().Prop("localScale", new Vector3(0.0f, 0.0f, 0.0f)).Ease(EaseType.EaseOutCubic)));
			seq2.Append(HOTween.To(_effect_ballGet.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f))));
			seq.Play();
			seq2.Play();
			seq2.AppendCallback(animOver_getBall);
		}
		
		/// <summary>
		/// Shows the carrier ring once the catch flash ends.
		/// </summary>
		private void animOver_getBall()
		{
			_effect_self.SetActive(true);
			_playerScript.PlayAnim("runWithBall");
		}
		
		/// <summary>
		/// Snaps the shield to the carrier's x, fades it out over 1.5 s and slides it toward -500.
		/// Collisions stay off until block_Protecter_over.
		/// </summary>
		public void block_Protecter(float x)
		{
			_canCollision = false;
			HOTween.Kill(_player.transform);
			_player.transform.localPosition = new Vector3(x, _player.transform.localPosition.y, _player.transform.localPosition.z);
			HOTween.To(_playerScript, 1.5f, new TweenParms().Prop("Color", new Color(1.0f,1.0f,1.0f,0.0f)).OnComplete(block_Protecter_over));
			HOTween.To(_player.transform, 1.75f, new TweenParms().Prop("localPosition", new Vector3(x, -500.0f, _player.transform.localPosition.z)));
		}

		/// <summary>
		/// Restores full opacity and restarts the player off screen at -500 in its own lane, then
		/// runs it to a random row. From -500 to -200 that takes 300 * 0.00375 = 1.125 s.
		/// </summary>
		private void block_Protecter_over()
		{
			_canCollision = true;
			HOTween.Kill(_playerScript);
			HOTween.To(_playerScript, 0.0f, new TweenParms().Prop("Color", new Color(1.0f,1.0f,1.0f,1.0f)));
			_player.transform.localPosition = new Vector3(_startPos.x, _pos[3], _startPos.z);
			playerMove(UnityEngine.Random.Range(1,3));
		}

		private void action_protect()
		{
			_canCollision = true;
			_playerScript.StopAnim();
			_playerScript.PlayAnim("blockBeHit");
		}

		private void action_win()
		{
			_playerScript.PlayAnim("touchdown");
		}

		/// <summary>
		/// Returns a duration, not a speed: 0.00375 s per unit of vertical distance from the
		/// current y.
		/// </summary>
		private float moveSpeed(float y)
		{
			return Mathf.Abs(y - _player.transform.localPosition.y)*0.00375f;
		}

		/// <summary>
		/// Freezes the player and kills its movement and effect tweens, including the looping ring
		/// and marker tweens that init starts; reset restarts them.
		/// </summary>
		public void stopAction()
		{
			playerMoveUI();
			_playerScript.PlayAnim(0);
			_playerScript. StopAnim();
			HOTween.Kill(_player.transform);
			HOTween.Kill(_effectScript_ballPass);
			HOTween.Kill(_effect_ballPass.transform);
			HOTween.Kill(_effectScript_ballGet);
			HOTween.Kill(_effect_ballGet.transform);
			HOTween.Kill(_effect_self.transform);
			HOTween.Kill(_effect_touch.transform);
		}

		/// <summary>
		/// Afterwards most move and pass methods return at once; init, called through reset, sets
		/// _act back to idle.
		/// </summary>
		public void gameover()
		{
			_act = action.gameover;
			stopAction();
		}

		public void reset()
		{
			stopAction();
			init();
		}
	}

	/// <summary>
	/// If nothing called Init first, this initialises the game with fixed level, play and reward
	/// values.
	/// </summary>
	private void Start()
	{
		if( _isCreate == false )
		{
			int[] rewardParams = new int[] { 800, 4, 3, 8 };
			Init(1, 3, rewardParams, 10);
		}
	}

	/// <summary>
	/// Each step starts the next step as a new coroutine before finishing, so StopAllCoroutines
	/// ends the whole chain. TriggerAction uses that to break into a round when the carrier is
	/// tackled.
	/// </summary>
	private IEnumerator ChangeStep( proc step )
	{
		_state		= step;
		switch( step )
		{
			case proc.start:
				if(GameConfig.DEBUG)
					Debug.Log("start");
				// Opening play: the ball flies from its parked spot to the carrier in 0.5 s, and
				// the catch pose starts 0.1 s in. After 0.7 s in total, the map begins a 30 s
				// linear scroll to y -7985.
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)audio.start), false);
				yield return new WaitForSeconds(0.2f);
				passBall(_ball.transform.localPosition, _player[_ballHandlerIndex].getGO.transform.localPosition, 0.5f);
				yield return new WaitForSeconds(0.1f);
				_player[_ballHandlerIndex].action_startGetBall();
				yield return new WaitForSeconds(0.4f);
				HOTween.To(_map.transform, 30.0f, new TweenParms().Prop("localPosition", new Vector3(_map.transform.localPosition.x, -7985.0f, _map.transform.localPosition.z)).Ease(EaseType.Linear).OnComplete(moveMapOver));
				// Round 0 is scored here, both on the board and in the reward object.
				ScoreJump(_round);
				_bonusRewardSuperBowl.AddPlayerGotScore(_bonusRewardSuperBowl.GetScore(_round));
				++_round;
				StartCoroutine(ChangeStep(proc.run));
				break;
			
			case proc.run:
				if(GameConfig.DEBUG)
					Debug.Log("時間差 = "+(Time.realtimeSinceStartup-_pauseKeepTime)+ " 次數 = "+_round);
				// Each run step lasts 1.5 + 0.5 + 0.4n + 1.0 + (3.0 - 0.4n) = 6.0 s for n enemies,
				// so rounds 1 to 5 take 30 s, the length of the map scroll.
				_pauseKeepTime	= Time.realtimeSinceStartup;
				if(_round >= 6)
				{
					while(!_mapMoveOver)
					{
						yield return new WaitForSeconds(0.2f);
					}
					StartCoroutine(ChangeStep(proc.win));
					yield break;
				}
				// A result of 1 spreads enemies freely and sends a shield when one lands in the
				// carrier's lane. A result of 0 always puts an enemy in the carrier's lane, and
				// checkBallHandlerEnemy keeps it on the carrier after a pass.
				int	result		= _bonusRewardSuperBowl.IsSuccess(_round);
				++_round;
				int[]	enemyPos= createEnemy(result);

				// Every collidable player first moves to -100 or -200. 1.5 s later,
				// playerGoByEnemy sorts them by which lanes have enemies.
				playerMove_random();
				// The carrier at the start of the round, kept so enemyAppear can tell whether a
				// pass has happened since.
				int tempBallHandler	= _ballHandlerIndex;
				yield return new WaitForSeconds(1.5f);
				playerGoByEnemy(result, enemyPos);
				yield return new WaitForSeconds(0.5f);
				for(int i=0;i<enemyPos.Length;++i)
				{
					if(GameConfig.DEBUG)
						Debug.Log("proc.run----> tempBallHandler = "+tempBallHandler+",  _ballHandlerIndex = "+_ballHandlerIndex);
					yield return new WaitForSeconds(0.4f);
					// Re-checked before every enemy launch, because the carrier can change lanes
					// between launches. Example: carrier 2, result 0, enemies [2,4]. A pass to
					// lane 0 before the first launch turns the list into [2,0], so enemyAppear
					// skips the lane-2 enemy and the lane-0 enemy runs at the new carrier.
					enemyPos = checkBallHandlerEnemy(result, enemyPos);
					enemyAppear(enemyPos[i], tempBallHandler);
					// On a successful round with an enemy in the carrier's lane, a neighbouring
					// teammate becomes the shield. Lane 0 gets lane 1, lane 4 gets lane 3, and
					// other lanes get a random side. The shield runs in front of the carrier, and
					// all others drop back to -200 or -300, which hides their tap markers.
					if(result == 1 && enemyPos[i] == _ballHandlerIndex)
					{
						if(enemyPos[i] == 0)
						{
							_protectID = 1;
						}
						else if(enemyPos[i] == 4)
						{
							_protectID = 3;
						}
						else
						{
							int side = UnityEngine.Random.Range(0,2);
							if(side == 0)
							{
								_protectID = enemyPos[i] - 1;
							}
							else
							{
								_protectID = enemyPos[i] + 1;
							}
						}
						for(int j=0;j<_player.Length;++j)
						{
							if(j == _protectID)
							{
								_player[_protectID].playerMove_protect(enemyPos[i]);
							}
							else
							{
								_player[j].playerMove(UnityEngine.Random.Range(1,3));
							}
						}
					}
				}
				yield return new WaitForSeconds(1.0f);
				// The success score is for the round just played, which is _round - 1 after the
				// increment above.
				if(result == 1)
				{
					int rr  = _round-1;
					ScoreJump(rr);
					_bonusRewardSuperBowl.AddPlayerGotScore(_bonusRewardSuperBowl.GetScore(rr));
				}
				yield return new WaitForSeconds(3.0f - (0.4f * enemyPos.Length));
				StartCoroutine(ChangeStep(proc.run));
				break;
				
			case proc.pause:
				if(GameConfig.DEBUG)
					Debug.Log("pause");
				// Entered from TriggerAction after the run chain was stopped. The map scroll is
				// paused, not killed, so HOTween.Play later resumes it from where it stood.
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)audio.tackle), false);
				HOTween.Pause(_map.transform);
				++_loseTimes;
				// The first tackle greys the first life icon; the second greys the other and
				// starts lose.
				if(_loseTimes == 1)
				{
					_life_1.GetComponent<PackedSprite>().Color = Color.gray;
				}
				else if(_loseTimes >= 2)
				{
					_life_2.GetComponent<PackedSprite>().Color = Color.gray;
					StartCoroutine(ChangeStep(proc.lose));
				}
				yield return new WaitForSeconds(1.0f);
				// Waits for the knocked carrier to come back to exactly -100.
				// call_ballHandler_ahead starts that run 1.0 s after the hit, and it lasts 0.5 s.
				while(_player[_ballHandlerIndex].getGO.transform.localPosition.y != -100.0f)
				{
					yield return new WaitForSeconds(0.1f);
				}
				// Then every enemy goes back to its start and every player to a random row before
				// play resumes.
				for(int i=0;i<_enemy.Length;++i)
				{
					_enemy[i].reset();
				}
				for(int i=0;i<_player.Length;++i)
				{
					_player[i].playerMove(-1);
				}
				HOTween.Play(_map.transform);
				// _timeDis is the time already spent in the interrupted round plus 1.5 s. A tackle
				// 2.0 s into a round gives 3.5, and so a wait of 3.5 s before the next run step.
				yield return new WaitForSeconds(7.0f - _timeDis);
				StartCoroutine(ChangeStep(proc.run));
				break;

			case proc.win:
				if(GameConfig.DEBUG)
					Debug.Log("win");
				// The touchdown bonus is scored on the board and in the reward object; the round
				// argument is ignored when isTouchDown is set.
				ScoreJump(0, true);
				_bonusRewardSuperBowl.AddPlayerGotScore(_bonusRewardSuperBowl.GetTouchDownScore());

				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)audio.touchdown), false);
				// Every other player is frozen with gameover so later movement calls cannot move
				// them; only the carrier runs to the touchdown spot.
				for(int i=0;i<_player.Length;++i)
				{
					if(i != _ballHandlerIndex)
					{
						_player[i].gameover();
					}
					else
					{
						_player[i].ballHandler_ahead(true);
					}
				}
				yield return new WaitForSeconds(1.5f);
				HOTween.To(_touchdown_img.transform, 0.8f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.EaseOutBack));
				yield return new WaitForSeconds(0.5f);
				HOTween.To(_touchdown_word.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.0f, 1.0f, 1.0f)).Ease(EaseType.EaseOutBack));
				StartCoroutine(ChangeStep(proc.gameover));
				break;

			case proc.lose:
				// Every running step is stopped before gameover starts, so the stop cannot reach
				// the new gameover coroutine.
				StopAllCoroutines();
				StartCoroutine(ChangeStep(proc.gameover));
				break;
				
			case proc.gameover:
				// Leaves 2 s for the end animations before End reports the result.
				yield return new WaitForSeconds(2.0f);
				End();
				break;
		}
	}

	/// <summary>
	/// Players whose collisions are off, such as a fading shield, are left alone.
	/// </summary>
	private void playerMove_random()
	{
		for(int i=0;i<_player.Length;++i)
		{
			if(_player[i].canCollistion)
			{
				_player[i].playerMove(UnityEngine.Random.Range(0,2));
			}
		}
	}

	/// <summary>
	/// On success, teammates in enemy lanes retreat to -200 or -300, and the rest move up to -100
	/// and become tappable, so every open lane is a pass target. On failure, every lane without an
	/// enemy retreats. The carrier's lane always has an enemy then, so the carrier is not among
	/// them.
	/// </summary>
	private void playerGoByEnemy(int result, int[] enemyPos)
	{
		if(result == 1)
		{
			for(int i=0;i<5;++i)
			{
				if(i != _ballHandlerIndex)
				{
					if(checkIfHaveEnemy(i, enemyPos))
					{
						_player[i].playerMove(UnityEngine.Random.Range(1,3));
					}
					else
					{
						_player[i].playerMove_ahead();
					}
				}
			}
		}
		else
		{
			// Starts from all five lanes and removes one entry per enemy lane.
			List<int> outScreenList	= new List<int>(){0,1,2,3,4};
			for(int i=0;i<enemyPos.Length;++i)
			{
				for(int j=0;j<outScreenList.Count;++j)
				{
					int id		= outScreenList[j];
					if(id == enemyPos[i])
					{
						outScreenList.RemoveAt(j);
						break;
					}
				}
			}
			
			for(int i=0;i<outScreenList.Count;++i)
			{
				_player[outScreenList[i]].playerMove_back(-1.0f,false);
			}
		}
	}

	private bool checkIfHaveEnemy(int index, int[] enemyPos)
	{
		bool result	= false;
		for(int j=0;j<enemyPos.Length;++j)
		{
			if(enemyPos[j] == index)
			{
				result = true;
			}
		}
		return	result;
	}
	
	/// <summary>
	/// Success gives 2 or 3 enemies, and failure 2 to 4 (Range(1,4) plus one). Lanes are drawn at
	/// random, and duplicates are discarded until the count is reached. On failure the first lane
	/// is always the carrier's.
	/// </summary>
	private int[] createEnemy(int result)
	{
		int total;
		List<int>	enemyPos= new List<int>();
		if(result == 1)
		{
			total = UnityEngine.Random.Range(2, 4);
		}
		else
		{
			total = UnityEngine.Random.Range(1,4);
			total ++;
		}
		while(enemyPos.Count < total)
		{
			int	index	= UnityEngine.Random.Range(0, 5);
			bool add	= true;
			if(enemyPos.Count > 0)
			{
				for(int i=0;i<enemyPos.Count;++i)
				{
					int eP	= enemyPos[i];
					if(index == eP)
					{
						add	= false;
					}
				}
				if(add)
				{
					if(result == 1)
					{
						enemyPos.Add(index);
					}
					else
					{
						enemyPos.Add(index);
					}
				}
			}
			else
			{
				if(result == 1)
				{
					enemyPos.Add(index);
				}
				else
				{
					enemyPos.Add(_ballHandlerIndex);
				}
			}
		}
		return	enemyPos.ToArray();
	}

	/// <summary>
	/// Acts only on failure. If no entry matches the current carrier, the last entry is overwritten
	/// with the carrier's lane, so the count never changes. The array passed in is changed in
	/// place.
	/// </summary>
	private int[] checkBallHandlerEnemy(int result, int[] enemyPos)
	{
		if(result == 0)
		{
			if(!checkIfHaveEnemy(_ballHandlerIndex, enemyPos))
			{
				enemyPos[enemyPos.Length-1] = _ballHandlerIndex;
				if(GameConfig.DEBUG)
					Debug.LogError("enemyPos[enemyPos.Length-1] = _ballHandlerIndex = "+_ballHandlerIndex);
			}
		}
		return	enemyPos;
	}

	/// <summary>
	/// If a pass has happened this round, the enemy in the old carrier's lane is not launched;
	/// otherwise the enemy in lane index runs.
	/// </summary>
	private void enemyAppear(int index, int tempBallHandler)
	{
		if(tempBallHandler != _ballHandlerIndex)
		{
			if(index == tempBallHandler)
			{
				return;
			}
		}
		_enemy[index].playAction(action.run);
	}

	/// <summary>
	/// Places the ball at startPos, flies it to targetPos in time seconds and hides it on arrival.
	/// Positions are read at call time, so the ball does not follow a moving receiver.
	/// </summary>
	private void passBall(Vector3 startPos, Vector3 targetPos, float time)
	{
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)audio.passBall), false);
		_ball.transform.localPosition = startPos;
		_ball.SetActive(true);
		HOTween.To(_ball.transform, time, new TweenParms().Prop("localPosition", targetPos).OnComplete(hideBall));
	}

	private void hideBall()
	{
		_ball.SetActive(false);
	}

	/// <summary>
	/// Each collision makes a new copy of the star template at double scale, under the same parent.
	/// </summary>
	private void showStarEffect(Vector3 pos)
	{
		GameObject	starE	= Instantiate(_effectStar) as GameObject;
		starE.transform.parent = _effectStar.transform.parent;
		starE.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
		starE.transform.localScale = new Vector3(2.0f,2.0f,2.0f);
		starE.GetComponent<PackedSprite>().PlayAnim(0);
	}
	
	private void moveMapOver()
	{
		_mapMoveOver = true;
	}
	
	/// <summary>
	/// A zero score shows nothing and plays no sound. Otherwise a copy of _score pops up at the
	/// jump anchor, _totalScore grows by the score and the board is redrawn. The reward object is
	/// not updated here, so callers add the same amount through AddPlayerGotScore.
	/// </summary>
	private void ScoreJump(int round, bool isTouchDown = false)
	{
		int	score = 0;
		if(isTouchDown)
		{
			score = _bonusRewardSuperBowl.GetTouchDownScore();
		}
		else
		{
			score = _bonusRewardSuperBowl.GetScore(round);
		}
		if(GameConfig.DEBUG)
			Debug.LogError("ScoreJump__round = "+round+",  score = "+score);
		
		if (score != 0)
		{
			GameObject anchorJumpScore	= _foreground.transform.Find("ScoreBoard/AnchorJumpScore").gameObject;
			GameObject	go				= Instantiate(_score) as GameObject;
			go.transform.parent=anchorJumpScore.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			
			SetScoreColor(go, 0);
			ShowScore(go, score, "WestEffectPop");
			_totalScore += score;
			ShowScore(_boardScore, _totalScore);
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", (int)audio.count), false);
		}
	}

	/// <summary>
	/// Guarded by _isCreate in Start and Init. It needs children Bg, Star, Ball, touchdown_img,
	/// touchdown_word, Life01, Life02, and the Enemys and Players groups numbered 0 to 4. A Find
	/// that returns null makes the gameObject access throw.
	/// </summary>
	override public void Create()
	{
		_isStart= false;
		_isCreate = true;

		HOTween.Init(true, true, true);
		HideScore(_score, 10);
		_map			= _background.transform.Find("Bg").gameObject;
		_effectStar		= _middle.transform.Find("Star").gameObject;
		_ball			= _middle.transform.Find("Ball").gameObject;
		_touchdown_img	= _foreground.transform.Find("touchdown_img").gameObject;
		_touchdown_word	= _foreground.transform.Find("touchdown_word").gameObject;
		_life_1			= _foreground.transform.Find("Life01").gameObject;
		_life_2			= _foreground.transform.Find("Life02").gameObject;
		_ball.transform.localPosition = new Vector3(500.0f, -500.0f, _ball.transform.localPosition.z);
		// The ball spins a full turn every 0.25 s for as long as this tween lives.
		HOTween.To(_ball.transform, 0.25f, new TweenParms().Prop("eulerAngles", new Vector3(0.0f,0.0f,-360.0f),true).Ease(EaseType.Linear).Loops(-1));

		GameObject enemyGO;
		GameObject playerGO;
		for(int i=0;i<5;++i)
		{
			enemyGO			= _middle.transform.Find("Enemys/Enemy"+i).gameObject;
			_enemy[i]		= new ENEMY();
			// Enemies start above the field at y 550 and players on the front line at -100, each
			// in lane i.
			_enemy[i].create(enemyGO, new Vector3(-512 + (256*i),550.0f,0.0f));

			playerGO		= _middle.transform.Find("Players/Player"+i).gameObject;
			_player[i]		= new PLAYER();
			_player[i].create(playerGO, new Vector3(-512 + (256*i),-100.0f,0.0f), i);
		}
		// Lane 2 starts with the ball, matching the initial _ballHandlerIndex.
		_player[_ballHandlerIndex].isBallHandler = true;

		GameObject	boardScore	= _foreground.transform.Find("ScoreBoard/AnchorTotalScore").gameObject;
		_boardScore	= Instantiate(_score) as GameObject;
		_boardScore.transform.parent = boardScore.transform;
		_boardScore.transform.localPosition = Vector3.zero;
		_boardScore.transform.localScale = Vector3.one;
		ShowScore(_boardScore, 0);
	}

	/// <summary>
	/// Builds the scene only the first time, but makes a new reward object on every call before
	/// handing on to the base class.
	/// </summary>
	override public void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		if( _isCreate == false )
		{
			Create();
		}

		//獎勵概念初始化
		_bonusRewardSuperBowl = new cs_BonusRewardSuperBowl( gameLevel, gamePlay, rewardParams, maxContainerNum );

		base.Init( gameLevel, gamePlay, rewardParams, maxContainerNum );
	}

	/// <summary>
	/// Only a Down tap during a run step does anything.
	/// </summary>
	override public void TouchAction(cs_TouchBoxParam Param)
	{
		if(_state != proc.run)
		{
			return;
		}
		GameObject	Go		= Param._gameObject;

		switch( Param._mouseMode )
		{
		case "Drag":
			break;
			
		case "Down":
			// The lane is parsed from the object's name after its sixth character; for Player3, as
			// named in Create, that gives 3.
			_touchIndex	= int.Parse(Go.name.Substring(6));
			if(_touchIndex == _ballHandlerIndex || _state != proc.run)
			{
				return;
			}
			// The order matters. The old carrier plays the throw, and touched_pass gets the old
			// index before the flags swap and _ballHandlerIndex moves to the receiver. In a pass
			// from lane 2 to lane 3, the thrower plays passOrCatchBall and the catcher plays
			// passOrCatchBall_left.
			if(_player[_touchIndex].canBeTouched())
			{
				_player[_ballHandlerIndex].action_passBall(_touchIndex);
				passBall(_player[_ballHandlerIndex].getGO.transform.localPosition, _player[_touchIndex].getGO.transform.localPosition, 0.5f);
				_player[_touchIndex].touched_pass(_ballHandlerIndex);
				_player[_touchIndex].isBallHandler		= true;
				_player[_ballHandlerIndex].isBallHandler= false;
				_ballHandlerIndex = _touchIndex;
				_touchIndex = -1;
			}
			break;
			
		case "Up":
			break;
		}
	}
	
	/// <summary>
	/// Contacts count only on Enter during a run step, and only for players whose collisions are
	/// on. The lane comes from the name, as in TouchAction.
	/// </summary>
	override public void TriggerAction(cs_TriggerBoxParam param)
	{
		if(_state != proc.run)
		{
			return;
		}

		if( param._triggerMode.Equals("Enter") )
		{
			int	index	= int.Parse(param._gameObject.name.Substring(6));
			if(_player[index].canCollistion == false)
			{
				return;
			}
			showStarEffect(_player[index].getGO.transform.localPosition);
			if(index == _ballHandlerIndex)
			{
				// No tackle if the enemy in the carrier's lane is being shielded or has its
				// collisions off.
				if(_enemy[_ballHandlerIndex].getAction == action.protect || !_enemy[_ballHandlerIndex].canCollistion)
				{
					return;
				}
				// On a tackle, the running step chain stops at once and the hitting enemy falls
				// away. The other enemies and players freeze, the carrier is knocked to -500, and
				// the pause step takes over.
				StopAllCoroutines();

				_timeDis	= Time.realtimeSinceStartup - _pauseKeepTime + 1.5f;
				if(GameConfig.DEBUG)
					Debug.Log("持球者被撞到啦啦啦!!! _timeDis = "+_timeDis);
				_enemy[index].playAction(action.block_ballhandler);
				for(int i=0;i<_enemy.Length;++i)
				{
					if(i != index)
					{
						_enemy[i].playAction(action.pause);
					}
				}
				for(int i=0;i<_player.Length;++i)
				{
					if(i != index)
					{
						_player[i].stopAction();
					}
					else
					{
						_player[index].playerMove_back(0.5f, true);
					}
				}
				StartCoroutine(ChangeStep(proc.pause));
			}
			else if(index == _protectID)
			{
				// The shield lands only when the enemy in the carrier's lane is less than 80 above
				// the shield's y. The shield then moves to the carrier's x and fades, the enemy
				// fades without colliding, and _protectID is cleared so this happens once.
				if((_enemy[_ballHandlerIndex].getGO.transform.localPosition.y - _player[_protectID].getGO.transform.localPosition.y)<80.0f)
				{
					_player[_protectID].block_Protecter(_player[_ballHandlerIndex].getGO.transform.localPosition.x);
					_enemy[_ballHandlerIndex].playAction(action.protect);
					_protectID	= -1;
				}
			}
			else
			{
				// Any other teammate hit blocks that enemy and knocks the teammate off screen for
				// a while, which also hides its tap marker.
				_enemy[index].playAction(action.block);
				_player[index].playerMove_back(0.4f, true);
			}
		}
	}

	/// <summary>
	/// Starts the chain at the start step; TouchAction and TriggerAction stay inert until it
	/// reaches run.
	/// </summary>
	override public void Play()
	{
		_isStart= true;
		_state	= proc.start;
		StartCoroutine(ChangeStep(_state));
	}
	
	/// <summary>
	/// Shows the end panel with the reward object's score and line bet and reports the total
	/// reward. It then starts the base class's CheckSkipEnd coroutine by name.
	/// </summary>
	override public void End()
	{
		_bonusGame_info.SetEndInfo( _bonusRewardSuperBowl.GetPlayerGotScore(), _bonusRewardSuperBowl.GetLineBet() );
		_bonusGame_info.visible = true;
		
		cs_net_sender_slots.getInstance.sendCollectBonusGame( _bonusRewardSuperBowl.GetPlayerNowTotalReward() );

		_isStart = false;

		StartCoroutine("CheckSkipEnd");
	}

	/// <summary>
	/// Resets the scene before reporting, then drops the reward object, so Init has to run again
	/// before the next Play.
	/// </summary>
	override public void Close()
	{
		//結束後清除場景
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame( _bonusRewardSuperBowl.GetPlayerNowTotalReward() );

		_bonusRewardSuperBowl = null;
		cs_slot_main.getInstance.ShowSlot();
	}

	/// <summary>
	/// Kills every ball tween, then returns enemies, players, counters, lives, map and score board
	/// to their starting state.
	/// </summary>
	override public void Reset()
	{
		HOTween.Kill(_ball.transform);
		for(int i=0;i<_enemy.Length;++i)
		{
			_enemy[i].reset();
		}
		for(int i=0;i<_player.Length;++i)
		{
			_player[i].reset();
		}
		_ballHandlerIndex	= 2;
		_player[_ballHandlerIndex].isBallHandler = true;
		_state			= proc.start;
		_map.transform.localPosition = Vector3.zero;
		_totalScore		= 0;
		_touchIndex		= -1;
		_protectID		= -1;
		_round			= 0;
		_loseTimes		= 0;
		_mapMoveOver	= false;
		_pauseKeepTime	= 0.0f;
		_timeDis		= 0.0f;
		_life_1.GetComponent<PackedSprite>().Color = Color.white;
		_life_2.GetComponent<PackedSprite>().Color = Color.white;
		_ball.transform.localPosition = new Vector3(500.0f, -500.0f, _ball.transform.localPosition.z);
		// The touchdown art is hidden at scale 0 so the win step can grow it back to 1.
		_touchdown_img.transform.localScale	= Vector3.zero;
		_touchdown_word.transform.localScale= Vector3.zero;
		ShowScore(_boardScore, 0);
		_bonusGame_info.SetStartInfo();
	}

	/// <summary>
	/// Passes straight to the reward object, so Init must have run since the last Close.
	/// </summary>
	override public void SetAutoEndScore()
	{
		_bonusRewardSuperBowl.SetPlayerAutoScore();
	}
}
