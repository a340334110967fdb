/*
 * Runs a shooting bonus round over ten box targets with five bullets. Create looks up the scene
 * children once and hides the templates, and Init builds the reward object before the base Init.
 * Play spawns a scale effect on every box, and the first finished "WestEffectScale" animation
 * enables all box colliders. Each accepted touch on a box runs the Process coroutine, which fires
 * one bullet, takes that shot's score from the reward object and, after the fifth shot, reveals
 * the unhit boxes and calls End. End reports the collected reward, and Close resets the round and
 * reports leaving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_BonusGameWest : cs_BonusGameBase {
    PackedSprite _player;

    GameObject[] _allBox;
    GameObject[] _allBullet;
    GameObject _effectGObj;
    GameObject _scoreGobj;
    GameObject _kanbanScoreGobj;

    cs_BonusRewardWest _bonusRewardWest;

    /// <summary>
    /// Number of shots taken so far. It indexes both _allBullet and the reward object's GetScore.
    /// After the fifth shot it keeps counting up from 5 so that each unhit box gets its own score
    /// index.
    /// </summary>
    int _fireBulletNum = 0;

    /// <summary>
    /// True while a shot's Process runs, from the touch until after its 0.3-second wait, so touches
    /// during that time are ignored.
    /// </summary>
    bool isPlayAnim = false;

    /// <summary>
    /// Runs a default Init only when nothing created the game beforehand.
    /// </summary>
    void Start() {
        if (!_isCreate) {
            int[] bonus_info = new int[] { 200, 1, 0, 0 };
            Init(1, 5, bonus_info, 10);
        }
    }
   
    // Init
    public override void Create() {
        _player = _foreground.transform.Find("Player").GetComponent<PackedSprite>();

        _allBox = new GameObject[10];
        for (int i = 0; i < _allBox.Length; i++) {
            _allBox[i] = _middle.transform.Find("Box" + i).gameObject;
            // Boxes start untouchable; UnityAnimCompleted enables the colliders once the opening
            // effect finishes.
            _allBox[i].GetComponent<BoxCollider>().enabled = false;
        }

        _allBullet = new GameObject[5];
        for (int i = 0; i < _allBullet.Length; i++) {
            _allBullet[i] = _foreground.transform.Find("Bullet" + i).gameObject;

        }

        _kanbanScoreGobj = _foreground.transform.Find("KanbanScore/Score").gameObject;
        HideScore(_kanbanScoreGobj, 3);

        _effectGObj = transform.Find("Effect").gameObject;
        SetCloneSuffix(_effectGObj);
        // The template stays hidden; ShowEffect unhides each clone made from it.
        _effectGObj.GetComponentInChildren<PackedSprite>().Hide(true);

        SetCloneSuffix(_score);
        HideScore(_score, 10);

        _isCreate = true;
    }

    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum) {
        if (!_isCreate) Create();

        if (GameConfig.DEBUG) Debug.Log("Play : " + gamePlay);

        _bonusRewardWest = new cs_BonusRewardWest(gameLevel, gamePlay, rewardParams, maxContainerNum);
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
    }

    public override void Play() {
        PlayOpeningAnimation();
    }

    private void PlayOpeningAnimation() {
        for (int i = 0; i < _allBox.Length; i++) {
            ShowEffect(_allBox[i], 2, "WestEffectScale");
        }
    }

    private void ShowEffect(GameObject targetGObj, int effectImageNum, string animName) {
        GameObject obj = GameObject.Instantiate(_effectGObj) as GameObject;
        obj.transform.parent = targetGObj.transform;
        obj.transform.localPosition = new Vector3(10, -20, -5);
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<PackedSprite>().PlayAnim("EffectImage", effectImageNum);
        obj.GetComponent<PackedSprite>().Hide(false);
        // Passing "Null" shows the effect frame without playing an Animation clip.
        if (!animName.Equals("Null")) obj.GetComponent<Animation>().Play(animName);
    }

    private void ShowMoney(GameObject targetGObj, int money, int setColor = 0) {
        GameObject obj = GameObject.Instantiate(_score) as GameObject;
        obj.transform.parent = targetGObj.transform;
        obj.transform.localPosition = new Vector3(10, -20, -6);
        obj.transform.localScale = Vector3.one;

        if (GameConfig.DEBUG) Debug.Log("Money : " + money.ToString());
        ShowScore(obj, money, "WestEffectPop");
        SetScoreColor(obj, setColor);

    }

    public override void TouchAction(cs_TouchBoxParam param) {

        // Only press events start a shot, and only when no other shot is still in progress.
        if (param._mouseMode.Equals("Down") && !isPlayAnim) {
            isPlayAnim = true;
            if (GameConfig.DEBUG) Debug.Log("!!!!!!!!!!!!!!!!!!!!Down~~~");

            // A disabled collider marks the box as already shot. The end-of-round sweep in Process
            // treats boxes whose collider is still enabled as never hit.
            param._gameObject.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine("Process", param._gameObject);
        }
    }

    private void PlayBoxAnim(GameObject targetGObj, int money) {
        // Frame 0 is the winning box look and frame 1 the empty one.
        if (money > 0)
            targetGObj.GetComponent<PackedSprite>().PlayAnim(0);
        else
            targetGObj.GetComponent<PackedSprite>().PlayAnim(1);

    }

    private void PlayBoxEffectAndMoney(GameObject targetGObj, int money, int setColor = 0) {
        if (money > 0) {
            // Only real shots (index below 5) add to the player's score and play the coin sound.
            // The reveal pass, which starts at index 5, only shows the amount, in the colour
            // passed by Process.
            if (_fireBulletNum < 5) {
                ShowEffect(targetGObj, 0, "WestEffectScale");
                _bonusRewardWest.AddPlayerGotScore(money);
                cs_main.getInstance.getCsAudioM.playEffectSound("bonus_get_monay", false);
            }
            ShowMoney(targetGObj, money, setColor);
        } else {
            ShowEffect(targetGObj, 1, "WestEffectScale");
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
        }
    }

    private void PlayPlayerAnim() {
        // Chooses the animation by the quadrant of the corrected click. Clicks above the x axis
        // play "FireUp" and clicks below play "Fire". Clicks right of the y axis use CCW winding
        // and clicks left use CW to face that side. A point lying exactly on an axis matches no
        // branch.
        Vector3 mousePos = ClickPositionCorrection(Input.mousePosition);
        if (mousePos.x > 0f && mousePos.y > 0f) {
            _player.SetWindingOrder(SpriteRoot.WINDING_ORDER.CCW);
            _player.PlayAnim("FireUp");
        }
        if (mousePos.x < 0f && mousePos.y > 0f) {
            _player.SetWindingOrder(SpriteRoot.WINDING_ORDER.CW);
            _player.PlayAnim("FireUp");
        }
        if (mousePos.x < 0f && mousePos.y < 0f) {
            _player.SetWindingOrder(SpriteRoot.WINDING_ORDER.CW);
            _player.PlayAnim("Fire");
        }
        if (mousePos.x > 0f && mousePos.y < 0f) {
            _player.SetWindingOrder(SpriteRoot.WINDING_ORDER.CCW);
            _player.PlayAnim("Fire");
        }
    }

    IEnumerator Process(GameObject targetGObj) {
        PlayPlayerAnim();

        if (_fireBulletNum < 5) {
            // Switches this bullet slot to frame 1 to show it as spent.
            _allBullet[_fireBulletNum].GetComponent<PackedSprite>().PlayAnim("BulletImage", 1);
        }
        // The score depends on the shot index, not on which box was hit.
        int money = _bonusRewardWest.GetScore(_fireBulletNum);
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 2), false);
        PlayBoxAnim(targetGObj, money);

        // Gives the box animation time to play before the effect and money popup appear.
        yield return new WaitForSeconds(0.3f);
        PlayBoxEffectAndMoney(targetGObj, money);

        _fireBulletNum++;

        isPlayAnim = false;
        ShowScore(_kanbanScoreGobj, _bonusRewardWest.GetPlayerGotScore());


        // After the last shot, every box still enabled was never hit and is disabled so no more
        // touches arrive. For example, with 10 boxes and 5 shot, 5 remain and are revealed with
        // score indices 5 to 9.
        if (_fireBulletNum == 5) {
            List<GameObject> NoExplosionBox = new List<GameObject>();
            for (int i = 0; i < _allBox.Length; i++) {
                if (_allBox[i].GetComponent<BoxCollider>().enabled) {
                    _allBox[i].GetComponent<BoxCollider>().enabled = false;
                    NoExplosionBox.Add(_allBox[i]);
                }
            }
            // Together with the next wait, this pauses for 2.3 seconds before the reveal.
            yield return new WaitForSeconds(2f);
            yield return new WaitForSeconds(0.3f);

            _fireBulletNum = 5;
            for (int i = 0; i < NoExplosionBox.Count; i++) {
                PlayBoxEffectAndMoney(NoExplosionBox[i], _bonusRewardWest.GetScore(_fireBulletNum), 2);
                _fireBulletNum++;
            }
            // Leaves the revealed amounts visible for 2 seconds before ending.
            yield return new WaitForSeconds(2f);
            End();
        }
    }

    // Override Method
    public override void UnityAnimCompleted(GameObject GObj) {

        // The completed clip is taken as the last enabled state on the object's Animation.
        string anim = string.Empty;
        foreach (AnimationState state in GObj.GetComponent<Animation>()) {
            if (state.enabled) anim = state.name;
        }
        if (anim.Equals("WestEffectScale")) {
            // Only the first finished scale effect, which comes from the opening, enables the
            // colliders. Setting _isStart keeps later hit effects from re-enabling boxes that were
            // already shot.
            if (!_isStart) {
                for (int i = 0; i < _allBox.Length; i++) {
                    _allBox[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
            _isStart = true;
        }
        base.UnityAnimCompleted(GObj);
    }

    public override void End() {
        // Shows the result panel with the score won and the line bet, then sends the collect
        // request with the total reward. Clearing _isStart lets the next opening effect enable the
        // boxes again.
        _bonusGame_info.SetEndInfo(_bonusRewardWest.GetPlayerGotScore(), _bonusRewardWest.GetLineBet());
        _bonusGame_info.visible = true;

        cs_net_sender_slots.getInstance.sendCollectBonusGame(_bonusRewardWest.GetPlayerNowTotalReward());

        _isStart = false;



        StartCoroutine("CheckSkipEnd");
    }

    /// <summary>
    /// Returns the player, bullet and box sprites to their static look, restarts the shot count and
    /// zeroes the board score.
    /// </summary>
    public override void Reset() {
        _bonusGame_info.SetStartInfo();

        int i = 0;

        _player.SetWindingOrder(SpriteRoot.WINDING_ORDER.CW);
        _player.RevertToStatic();

        for (i = 0; i < _allBullet.Length; i++) {
            _allBullet[i].GetComponent<PackedSprite>().RevertToStatic();
        }

        for (i = 0; i < _allBox.Length; i++) {
            _allBox[i].GetComponent<PackedSprite>().RevertToStatic();
        }

        _fireBulletNum = 0;

        ShowScore(_kanbanScoreGobj, 0);
    }

    /// <summary>
    /// After this, _bonusRewardWest is null, so another Init is needed before playing again.
    /// </summary>
    public override void Close() {
        Reset();

        cs_net_sender_slots.getInstance.sendLeaveBonusGame(_bonusRewardWest.GetPlayerNowTotalReward());
        _bonusRewardWest = null;

        cs_slot_main.getInstance.ShowSlot();
    }

    public override void SetAutoEndScore() {
        _bonusRewardWest.SetPlayerAutoScore();
    }
}
