/*
 * Runs a three-row pick game in which the player taps one bubble per row: a mermaid throws a cast
 * bubble at the tapped bubble's group, the reward object supplies the score, and bubble-breaking
 * effects and score labels play before the next row opens. Create looks up scene objects by child
 * name and builds Row → Group → TouchBubble trees, and Init calls it once. Init also builds the
 * reward object, so it must run before Play or TouchAction. _playRowNum is the shared cursor that
 * every coroutine step indexes, and a zero score or the last row calls End. Score label objects
 * are lent to groups during a row and returned to a storage point by UnityAnimCompleted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_BonusGameOcean : cs_BonusGameBase {
	//每行
	public Dictionary<int , Row> _rows;

	/// <summary>
	/// The scene must have this many children named Row0, Row1, and so on under _middle.
	/// GameAnimationPerformances compares the row index with a literal 3, so the two values must
	/// agree.
	/// </summary>
	private int _rowsMax = 3;

	//紀錄目前pick的層數
	private int _playRowNum;

	private PackedSprite _mermaid;	

	/// <summary>
	/// The bubble from the last Down touch. Its parent's name is the Group key used by every Row
	/// lookup.
	/// </summary>
	private GameObject _playerTouchBub;	

	private CastBubble _castBubble;

	private BrokenEffectInfoController _BEffectController;

	private cs_BonusRewardOcean _bonusRewardOcean;

	private GameObject _boardScore;	
	private GameObject _scoreStoragePoint;	
	/// <summary>
	/// Slot 0 always goes to the player's chosen group. The other slots go to the remaining groups
	/// of the row.
	/// </summary>
	private GameObject[] _scoreContainer;

	private GameObject Explanation;
	private PackedSprite ExplanationScript;
	private GameObject[] HelpText;

	public cs_BonusGameOcean() {
	}

	public override void Create() {
		HOTween.Init(true, true, true);

		_playRowNum = 0;
		int i = 0;

		_rows = new Dictionary<int , Row>();
		for (i = 0; i < _rowsMax; i++) {
            Row row = new Row();
			// Find returns null for a missing RowN child, so reading .gameObject on it throws.
			row.Init(_middle.transform.Find("Row" + i).gameObject);
			_rows.Add(i, row);

			// All rows start untouchable. Play opens only the current one.
			_rows[i].TouchEnabled(false, false);
		}

        _mermaid = _foreground.transform.Find("Mermaid").GetComponentInChildren<PackedSprite>();
        _castBubble = new CastBubble();
        _castBubble.Init(_foreground.transform.Find("CastBubble").gameObject);

        _BEffectController = new BrokenEffectInfoController();
        _BEffectController.Init(transform.Find("BrokenEffects").gameObject);

        _scoreStoragePoint = transform.Find("ScoreStoragePoint").gameObject;
        _scoreContainer = new GameObject[_scoreStoragePoint.transform.childCount];
        for (i = 0; i < _scoreStoragePoint.transform.childCount; i++) {
        	// The storage children must be named Score0 to ScoreN-1 with no gaps. Otherwise Find
        	// returns null and the lookup throws.
        	_scoreContainer[i] = _scoreStoragePoint.transform.Find("Score" + i).gameObject;
        	HideScore(_scoreContainer[i], 10);
        }
        // The running total is drawn on a copy of _score parented to the foreground, and the
        // original _score is hidden.
        _boardScore = Instantiate(_score, _score.transform.position, _score.transform.rotation) as GameObject;
		_boardScore.transform.parent = _foreground.transform;
        ShowScore(_boardScore, 0);
        _boardScore.transform.position = _score.transform.position;
        HideScore(_score, 10);

        Explanation = _foreground.transform.Find("Explanation").gameObject;
        ExplanationScript = Explanation.GetComponent<PackedSprite>();
        // One help text per row, named HelpText0 to HelpText2, all hidden at start.
        HelpText = new GameObject[3];
        for (i = 0; i < HelpText.Length; i++) {
        	HelpText[i] = _foreground.transform.Find("HelpText" + i).gameObject;
        	HelpText[i].GetComponent<Renderer>().enabled = false;
        }
    
        _isCreate = true;
	}
	
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) {
		if (!_isCreate)
			Create();

		if (GameConfig.DEBUG)
			    Debug.Log("Play : " + gamePlay);
		// A fresh reward object is made on each Init, before base.Init runs.
		_bonusRewardOcean = new cs_BonusRewardOcean(gameLevel, gamePlay, rewardParams, maxContainerNum);
		
		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
	}

	public override void Play() {
		setHelp(0);
		// Passing current = false also sets this row's bubbles to full alpha.
		_rows[_playRowNum].TouchEnabled(true, false);
	}

	public override void TouchAction(cs_TouchBoxParam param) {
		// Only press-down events start a throw.
		if (param._mouseMode != "Down")
			return;
		_playerTouchBub = param._gameObject;
		// Closes this row's colliders but keeps the bubbles' alpha (current = true), so nothing
		// more can be tapped during the animation.
		_rows[_playRowNum].TouchEnabled(false, true);
		
		closeHelp();

		StartCoroutine("GameAnimationPerformances");
	}

	private Vector3 SearchCollisionPoint() {
		return _rows[_playRowNum].SearchCollisionPoint(_playerTouchBub);
	}

	/// <summary>
	/// Timeline: the throw lasts about 0.65 s, then a 1 s wait, a 0.5 s reveal, a 1 s break, 1 s
	/// for each score step, and a 1 s fade before the next row or End.
	/// </summary>
	private IEnumerator GameAnimationPerformances() {
		Vector3 TargetPos = SearchCollisionPoint();

		// 丟泡泡動畫
        if (_playerTouchBub.transform.position.x >= 5) {
            _mermaid.PlayAnim("RightThrow");
            yield return new WaitForSeconds(.15f);
            _castBubble.PlayAnim();
            HOTween.To(_castBubble.GObj.transform, .15f, "localPosition", new Vector3(100, -250, _castBubble.GObj.transform.localPosition.z));
            yield return new WaitForSeconds(.5f);
            HOTween.To(_castBubble.GObj.transform, .5f, "localPosition", new Vector3(TargetPos.x, TargetPos.y, _castBubble.GObj.transform.localPosition.z));
        } else {
            _mermaid.PlayAnim("LeftThrow");
            yield return new WaitForSeconds(.15f);
            _castBubble.PlayAnim();
            HOTween.To(_castBubble.GObj.transform, .15f, "localPosition", new Vector3(100, -250, _castBubble.GObj.transform.localPosition.z));
            yield return new WaitForSeconds(.5f);
            HOTween.To(_castBubble.GObj.transform, .5f, "localPosition", new Vector3(TargetPos.x, TargetPos.y, _castBubble.GObj.transform.localPosition.z));
        }
        yield return new WaitForSeconds(1f);

        // 得分
        int playerGetScore = _bonusRewardOcean.GetShowScore(_playRowNum, 0);
        _bonusRewardOcean.AddPlayerGotScore(playerGetScore);

        string imageName;
        bool gameType;
		if (playerGetScore > 0) {
		    // Drops the last character of the bubble name, so "Dolphin2" becomes "Dolphin". A
		    // two-digit index such as "Dolphin12" becomes "Dolphin1", which matches no case in
		    // SetShowImage.
		    imageName = _playerTouchBub.name.Remove(_playerTouchBub.name.Length - 1);
		    gameType = true;
		} else {
		    // A zero score shows the urchin and clears gameType, which ends the game after this
		    // row.
		    imageName = "SeaUrchin";
                gameType = false;
		}

        _castBubble.SetShowImage(imageName);
		yield return new WaitForSeconds(.5f);
		BubbleBroken(gameType);

		yield return new WaitForSeconds(1f);

		// Score objects must be parented to groups before ShowScore("player") and
		// ShowScore("Other") display them.
		_rows[_playRowNum].SetShowScoreObj(_scoreContainer, _playerTouchBub);
		ShowScore("player");
		ShowScore(_boardScore, _bonusRewardOcean.GetPlayerGotScore());
		_boardScore.transform.position = _score.transform.position;
		yield return new WaitForSeconds(1f);
		ShowScore("Other");

		_rows[_playRowNum].AllFade();
		_castBubble.Reset();
		yield return new WaitForSeconds(1f);

        // Example: a scoring pick on row 0 opens row 1 and help 1. Any pick on row 2 raises the
        // index to 3 and calls End.
        _playRowNum++;
        if (_playRowNum < 3 && gameType) {
            _rows[_playRowNum].TouchEnabled(true, false);
            setHelp(_playRowNum);
        } else {
            End();
        }
	}

	#region 劇情活動

	/// <summary>
	/// 打泡泡效果
	/// </summary>
	/// <param name="successOrFailure">是否打到泡泡</param>
	private void BubbleBroken(bool successOrFailure) {
		// The cast bubble takes the last effect. The touched group's bubbles then take effects by
		// bubble index.
		_castBubble.SetBrokenEffect(_BEffectController.GetCastBubbleBrokenEffect());
		_rows[_playRowNum].SetBrokenEffect(_BEffectController, _playerTouchBub, successOrFailure);

		// Success plays sound "bonus_1" and failure plays "bonus_2". The effect animation index is
		// chosen the same way.
		if (successOrFailure) {
			_BEffectController.ShowBrokenEffect(true);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
		} else {
			_BEffectController.ShowBrokenEffect(false);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
		}
	}

	#endregion

	
	#region 分數

	/// <summary>
	/// 顯示表演分數
	/// </summary>
	private void ShowScore(string playerOrOther) {
		// "player" fills slot 0. Any other string fills slots 1 up to the row's group count minus
		// one with reward indices that match the slot, so _scoreContainer must have at least as
		// many slots as the row has groups.
		if (playerOrOther == "player")
			ShowScore(_scoreContainer[0], _bonusRewardOcean.GetShowScore(_playRowNum, 0), "Pop");
		else {
			for (int i = 1; i < _rows[_playRowNum].GetGroupNum(); i++) {
				ShowScore(_scoreContainer[i], _bonusRewardOcean.GetShowScore(_playRowNum, i), "Pop");
				SetScoreColorByStr(_scoreContainer[i], "purple");
			}
		}
	}
    
	#endregion

	private void setHelp(int layer) {
        // The explanation sprite is placed one unit behind the layer's help text on z and plays
        // the animation frame for that layer. Only that layer's text is then made visible.
        Explanation.transform.position = HelpText[layer].transform.position + new Vector3(0, 0, 1);
        Explanation.GetComponent<Renderer>().enabled = true;
        ExplanationScript.PlayAnim(0, layer);
        for (int i = 0; i < HelpText.Length; i++) {
        	if (i != layer)
        		HelpText[i].GetComponent<Renderer>().enabled = false;
        	else
        		HelpText[i].GetComponent<Renderer>().enabled = true;
        }
    }

    /// <summary>
    /// Called on every tap, so help stays hidden while the throw plays.
    /// </summary>
    private void closeHelp() {
        Explanation.GetComponent<Renderer>().enabled = false;
        for (int i = 0; i < HelpText.Length; i++) {
            HelpText[i].GetComponent<Renderer>().enabled = false;
        }
    }
	#region 回調

	public void ResetScoreObj(int index) {
		// Stops the score animation, hides the label, and puts it back under the storage point at
		// the origin so the next row can reuse it.
		_scoreContainer[index].transform.Find("Anchor").GetComponentInChildren<PackedSprite>().StopAnim();
		HideScore(_scoreContainer[index], 10);
		_scoreContainer[index].transform.parent = _scoreStoragePoint.transform;
		_scoreContainer[index].transform.localPosition = Vector3.zero;
	}
	
	#endregion

	public override void End() {
        // Shows the final score and line bet, sends the total reward to the server, clears
        // _isStart, and starts CheckSkipEnd.
        _bonusGame_info.SetEndInfo(_bonusRewardOcean.GetPlayerGotScore(), _bonusRewardOcean.GetLineBet());
        _bonusGame_info.visible = true;

		cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardOcean.GetPlayerNowTotalReward());

        _isStart = false;

		StartCoroutine("CheckSkipEnd");
	}

	public override void Reset() {
		_bonusGame_info.SetStartInfo();

		// AllReset first sets every bubble to white (alpha 1). TouchEnabled(false, false) then
		// lowers the alpha to 0.5, so the order matters.
		for (int i = 0; i < _rowsMax; i++) {
			_rows[i].AllReset();
			_rows[i].TouchEnabled(false, false);
		}

        _playRowNum = 0;

        ShowScore(_boardScore, 0);
        _boardScore.transform.position = _score.transform.position;
	}

	public override void Close() {
		// Reset runs while the reward object still exists. The reward is sent before it is nulled,
		// and a new Init is required before the next Play.
		Reset();

		cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardOcean.GetPlayerNowTotalReward());
		_bonusRewardOcean = null;

        cs_slot_main.getInstance.ShowSlot();
	}

    public override void SetAutoEndScore() {
        _bonusRewardOcean.SetPlayerAutoScore();
    }

	public override void UnityAnimCompleted(GameObject GObj) {
		// The last character of the parent's name is the slot index, for example "Score3" gives 3.
		// This works only for single-digit slots, and int.Parse throws on a non-digit.
		string str = GObj.transform.parent.name;
		string num = str.Substring(str.Length - 1);
		ResetScoreObj(int.Parse(num));
	}
    #region 自訂類別

	public class TouchBubble {

		// 全部
        private GameObject _Gobj;       
		private PackedSprite _packedSprite;
		private BoxCollider _boxCollider;

        public TouchBubble() {
        }

		public void Init(GameObject tBGObj) {
			_Gobj = tBGObj;
			_packedSprite = _Gobj.GetComponentInChildren<PackedSprite>();
			_boxCollider = _Gobj.GetComponentInChildren<BoxCollider>();
		}

		public void SetBrokenEffect(GameObject effectGObj, bool successOrFailure) {
			// The effect is moved onto this bubble at its center. A hit fades the bubble; a miss
			// shakes it and then hides it.
			effectGObj.transform.parent = _Gobj.transform;
			effectGObj.transform.localPosition = Vector3.zero;
		
			if (successOrFailure)
				Fade();
			else
				Shake();
		}

		#region 特效

		public void Fade() {
			// Skips bubbles that are already invisible, so faded ones get no new tween.
			if (_packedSprite.Color.a == 0)
				return;
			
			HOTween.To(_packedSprite, .5f, "Color", new Color(_packedSprite.color.r, _packedSprite.color.g, _packedSprite.color.b, 0));
		}

		public void Shake() {
			if (_packedSprite.Color.a == 0)
				return;

			// Moves 5 units left in 0.05 s, to 5 units right in 0.1 s, back in 0.05 s, then fades
			// in 0.1 s, about 0.3 s in all. The sequence is auto-killed when it finishes.
			Vector3 origPos = _Gobj.transform.localPosition;

			Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
			mySequence.Append(HOTween.To(_Gobj.transform, .05f, new TweenParms().Prop("localPosition", new Vector3(origPos.x - 5, origPos.y, origPos.z)).Ease(EaseType.Linear)));
			mySequence.Append(HOTween.To(_Gobj.transform, .1f, new TweenParms().Prop("localPosition", new Vector3(origPos.x +  5, origPos.y, origPos.z)).Ease(EaseType.Linear)));
			mySequence.Append(HOTween.To(_Gobj.transform, .05f, new TweenParms().Prop("localPosition", new Vector3(origPos.x, origPos.y, origPos.z)).Ease(EaseType.Linear)));
		
			mySequence.Append(HOTween.To(_packedSprite, .1f, new TweenParms().Prop("Color", new Color(_packedSprite.color.r, _packedSprite.color.g, _packedSprite.color.b, 0)).Ease(EaseType.Linear)));
			mySequence.Play();
		}

		#endregion

		public void Reset() {
			_packedSprite.Color = Color.white;
		}

		/// <summary>
		/// The else belongs to the inner if. With current = true only the collider changes. With
		/// current = false, an enabled collider gives alpha 1 and a disabled one gives alpha 0.5.
		/// </summary>
		public void TouchEnabled(bool bol, bool current) {
			_boxCollider.enabled = bol;
			if (!current)
			if (_boxCollider.enabled)
				_packedSprite.Color = new Color(_packedSprite.color.r, _packedSprite.color.g, _packedSprite.color.b, 1);
			else
				_packedSprite.Color = new Color(_packedSprite.color.r, _packedSprite.color.g, _packedSprite.color.b, .5f);
		}
	}
	
	public class Group {

		// 全部
        private GameObject _GObj;

		private Vector3 _collisionPoint;

		//每個層級的Dictionary
		private Dictionary<string, TouchBubble> _touchBubbles;
		private string[] _allFishName;
		private string _touchfishName;

        public Group() {
        }

		public void Init(GameObject geoupGobj) {
			_GObj = geoupGobj;
			int i = 0;

			// init names
			
			_allFishName = new string[5] {"Clownfish", "Starfish", "Dolphin", "Hippocampus", "SeaTurtle"};
			_touchBubbles = new Dictionary<string, TouchBubble>();

			for (i = 0; i < _allFishName.Length; i++) {
				if (_GObj.transform.Find(_allFishName[i] + "0")) {
					_touchfishName = _allFishName[i];
					break;
				}
			}
			
			// The last child index is reserved for CollisionPoint. For example, 4 children give
			// bubbles name0 to name2 plus the collision point. Bubble names must have no gaps.
			int count = _GObj.transform.childCount;
			for (i = 0; i < count; i++) {
				if (i == count - 1) {
					_collisionPoint = _GObj.transform.Find("CollisionPoint").position;
					break;
				}

				GameObject gObj = _GObj.transform.Find(_touchfishName + i).gameObject;
				TouchBubble tBub = new TouchBubble();
				tBub.Init(gObj);
				
				_touchBubbles.Add(gObj.name, tBub);
			}
		}

		public Vector3 GetCollisionPoint() {
			return _collisionPoint;
		}

		#region 特效

		public void SetBrokenEffect(BrokenEffectInfoController BEController, bool successOrFailure) {
			// Bubble i takes effect i. GetBrokenEffect returns null past the last effect, so a
			// group needs no more bubbles than there are effects.
			for (int i = 0; i < _touchBubbles.Count; i++) {
				_touchBubbles[_touchfishName + i].SetBrokenEffect(BEController.GetBrokenEffect(i), successOrFailure);
			}
		}

		public void AllFade() {
			foreach (var item in _touchBubbles.Values) {
				item.Fade();
			}
		}

		public void TouchEnabled(bool bol, bool current) {
			foreach (var item in _touchBubbles.Values) {
				item.TouchEnabled(bol, current);
			}
		}
		
		#endregion

		#region 顯示分數

		public void SetShowScoreObj(GameObject scoreObj) {
			// The label is parented to the group at local z = -5.
			scoreObj.transform.parent = _GObj.transform;
			scoreObj.transform.localPosition = new Vector3(0, 0, -5);
			if (GameConfig.DEBUG)
				Debug.Log("localPosition : " + _GObj.transform.localPosition);
			if (GameConfig.DEBUG)
				Debug.Log("Position : " + _GObj.transform.position);
		}
		
		#endregion

		#region 回調

		// 全部重設
		public void AllReset() {
			foreach (var item in _touchBubbles.Values) {
				item.Reset();
			}
		}
		
		#endregion
	}

	public class Row {
        private GameObject _GObj;
        
		//每個群組的Dictionary
		private Dictionary<string, Group> _groups;
		public Row() {
		}

		public void Init(GameObject rowGObj) {
			_GObj = rowGObj;
			int count = _GObj.transform.childCount;

			// init group
			_groups = new Dictionary<string, Group>();
			// Every child of a row must be named Group0 to GroupN-1. The key is the object name,
			// which matches the touched bubble's parent name.
			for (int i = 0; i < count; i++) {
				GameObject gObj = rowGObj.transform.Find("Group" + i).gameObject;
				Group group = new Group();
				group.Init(gObj);
				_groups.Add(gObj.name, group);
			}
		}

		public Vector3 SearchCollisionPoint(GameObject touchBub) {
			// The touched bubble must be a direct child of its Group object, or the dictionary
			// lookup throws.
			return _groups[touchBub.transform.parent.name].GetCollisionPoint();
		}

		#region 特效

		public void SetBrokenEffect(BrokenEffectInfoController BEController, GameObject touchBub, bool successOrFailure) {
			_groups[touchBub.transform.parent.name].SetBrokenEffect(BEController, successOrFailure);
		}

		#endregion

		#region 顯示分數

		public void SetShowScoreObj(GameObject[] scoreContainer, GameObject touchBub) {
			int i = 0;
			// score for player
			_groups[touchBub.transform.parent.name].SetShowScoreObj(scoreContainer[i++]);

			// score for others
			foreach (var item in _groups) {
				if (item.Key.Equals(touchBub.transform.parent.name))
					continue;
					
				item.Value.SetShowScoreObj(scoreContainer[i++]);
			}
		}
		
		#endregion

		#region 特效
	
		public void AllFade() {
			foreach (var item in _groups.Values) {
				item.AllFade();
			}
		}

		public void TouchEnabled(bool bol, bool current) {
			foreach (var item in _groups.Values) {
				item.TouchEnabled(bol, current);
			}
		}

		#endregion

		public int GetGroupNum() {
			// Equals the group count, because Init registers every child as a group.
			return _GObj.transform.childCount;
		}
		
		#region 回調
		// group reset
		public void AllReset() {
			foreach (var item in _groups.Values) {
				item.AllReset();
			}
		}
		#endregion

	}

	public class CastBubble {
		private GameObject _GObj;
        public GameObject GObj {
            get { return _GObj; }
        }

		private PackedSprite _packedSprite;
        public PackedSprite PSprite {
            get { return _packedSprite; }
        }

		private Vector3 _OrigPos;
        public Vector3 OrigPos {
            get { return _OrigPos; }
        }

        public CastBubble() {
        }

        public void Init(GameObject castBubbleGObj) {
			_GObj = castBubbleGObj;
			// Keeps the starting local position so Reset can bring the bubble back after a throw.
			_OrigPos = _GObj.transform.localPosition;
			_packedSprite = _GObj.GetComponentInChildren<PackedSprite>();
		}

		/// <summary>
		/// Unhides the bubble and loops the AllFish animation at 8 frames per second while it
		/// flies.
		/// </summary>
		public void PlayAnim() {
			if (_packedSprite.IsAnimating())
				_packedSprite.StopAnim();

            _packedSprite.Hide(false);
			_packedSprite.GetAnim("AllFish").loopCycles = -1;
			_packedSprite.GetAnim("AllFish").framerate = 8;
			_packedSprite.PlayAnim("AllFish");
		}
		//SetShowImage
		public void SetShowImage(string imageName) {
			if (_packedSprite.IsAnimating())
				_packedSprite.StopAnim();

			// Zero loops and zero frame rate make the picked frame stay still. A name with no case
			// leaves the animation stopped.
			_packedSprite.GetAnim("AllFish").loopCycles = 0;
			_packedSprite.GetAnim("AllFish").framerate = 0;
			
			switch (imageName) {
				case "Clownfish":
					_packedSprite.PlayAnim("AllFish", 2);
					break;
				case "Starfish":
					_packedSprite.PlayAnim("AllFish", 5);
					break;
				case "Dolphin":
					_packedSprite.PlayAnim("AllFish", 1);
					break;
				case "Hippocampus":
					_packedSprite.PlayAnim("AllFish", 3);
					break;
					case "SeaTurtle":
						_packedSprite.PlayAnim("AllFish", 4);
					break;
				case "SeaUrchin":
					_packedSprite.PlayAnim("AllFish", 0);
					break;
			}
		}
		
		#region 特效
		
		public void SetBrokenEffect(GameObject effectGObj) {
			// The effect follows the cast bubble, and the bubble fades out over 0.5 s.
			effectGObj.transform.parent = _GObj.transform;
			effectGObj.transform.localPosition = Vector3.zero;

			HOTween.To(_packedSprite, .5f, "Color", new Color(_packedSprite.color.r, _packedSprite.color.g, _packedSprite.color.b, 0));
		}
		#endregion

		public void Reset() {
			// Restores position and alpha, then hides the bubble until the next PlayAnim unhides
			// it.
			_GObj.transform.localPosition = _OrigPos;
			_packedSprite.Color = new Color(_packedSprite.color.r, _packedSprite.color.g, _packedSprite.color.b, 1);
			_packedSprite.Hide(true);
		}
	}

	public class BrokenEffectInfoController {
		private GameObject _GObj;
        private int _BEffectsChildCount;
		private GameObject[] _BEffects;
		private PackedSprite[] _BEffectsPSprite;

        public BrokenEffectInfoController() {
        }

		//init BEGObj is BrokenEffects
		public void Init(GameObject BEGObj) {
			// Children must be named BrokenEffect0 to BrokenEffectN-1. The last one is reserved
			// for the cast bubble.
			_GObj = BEGObj;
			_BEffectsChildCount = _GObj.transform.childCount;
			_BEffects = new GameObject[_BEffectsChildCount];
			_BEffectsPSprite = new PackedSprite[_BEffectsChildCount];
			for (int i = 0; i < _BEffectsChildCount; i++) {
				_BEffects[i] = _GObj.transform.Find("BrokenEffect" + i).gameObject;
				_BEffectsPSprite[i] = _GObj.transform.Find("BrokenEffect" + i).GetComponentInChildren<PackedSprite>();
			}
		}

		#region 特效

		public GameObject GetCastBubbleBrokenEffect() {
			return _BEffects[_BEffectsChildCount - 1];
		}

		public GameObject GetBrokenEffect(int num) {
			// Returns null for indices past the last effect. Negative indices are not checked
			// here.
			if (num > _BEffectsChildCount - 1) { 
				if (GameConfig.DEBUG)
					Debug.Log("Value is too large");
				return null;
			}
			return _BEffects[num];
		}

		public void ShowBrokenEffect(bool successOrFailure) {
			int animNum;
			if (successOrFailure)
				animNum = 0;
			else
				animNum = 1;

			// Every effect is unhidden and played, and each one's completion calls Reset.
			for (int i = 0; i < _BEffectsChildCount; i++) {
				_BEffectsPSprite[i].Hide(false);
				_BEffectsPSprite[i].SetAnimCompleteDelegate(Reset);
				_BEffectsPSprite[i].PlayAnim(animNum);
			}
		}
		#endregion

		#region 回掉
		private void Reset(SpriteBase SB) {
			// Completion callback that moves the finished sprite back under BrokenEffects at the
			// origin, ready for the next throw.
			SB.transform.parent = _GObj.transform;
			SB.transform.localPosition = Vector3.zero;
		}
		#endregion
	}
	#endregion
}
