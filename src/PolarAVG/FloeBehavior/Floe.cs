/*
 * Wraps one ice-floe GameObject and its PackedSprite. It keeps the floe's start position and name,
 * switches the sprite between animations 0, 1 and 2, tints the floe and toggles its collider. It
 * also asks GameDataMgr for neighbouring floes, so cracks and collider shutdowns spread to them.
 * Handlers are added with the Register methods and fired with RunEventHandler and RunJumpOffFloe.
 * Player.DelegateRun, Scroll.DelegateRun and this class's DelegateRun fit FloeDelegate, and
 * Scroll's JumpOffDelegate and SetScrollDis fit the jump-off and scroll delegates. Each animation
 * switch calls ModifyAnimPos before PlayAnim, because the offset depends on the animation that is
 * still playing.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using PolarAVG.GameBehavior;
using PolarAVG.PlayerBehavior;
using PolarAVG.FloatingPlateBehavior;
using PolarAVG.ShoresideBehavior;

namespace PolarAVG.FloeBehavior
{
    /// <summary>
    /// There is one instance per floe object; it holds no list of floes and reaches its neighbours
    /// only by name, through GameDataMgr.GetFloe.
    /// </summary>
    public sealed class Floe
    {
        /// <summary>
        /// 此為協成所需要代理類別
        /// </summary>
        public delegate Coroutine CoroutineDelegate(IEnumerator routine);

        /// <summary>
        /// 此為事件所需要的代理類別
        /// </summary>
        public delegate void FloeDelegate(Floe floe);

        /// <summary>
        /// 此為走路事件所需要的代理類別
        /// </summary>
        public delegate void JumpOffFloeDelegate();

        /// <summary>
        /// 此為浮動平台卡片行走偏移所需要的代理類別
        /// </summary>
        public delegate void ScrollDelegate(float dis);

        /// <summary>
        /// 此為取得浮冰獎勵值所需要的代理類別
        /// </summary>
        public delegate int RewardDelegate();

        /// <summary>
        /// Receives the distance worked out in CalFloe2PlateScrollDis, so it must be set before
        /// that method runs.
        /// </summary>
        private ScrollDelegate _scrollDisDel = null;

        /// <summary>
        /// Supplies the value GetFloeReward returns; the floe computes no reward itself.
        /// </summary>
        private RewardDelegate _rewardDel = null;

        private GameDataMgr DataMgr = GameDataMgr.Instance;

        private GameObject _floe = null;

        private GameObject _scoreAnchor = null;

        private GameObject _parent = null;

        /// <summary>
        /// Sprite on the floe object; the constructor needs it at once, because Play(0) runs on it.
        /// </summary>
        private PackedSprite _ps = null;

        private bool _screllEnable = false;

        private CoroutineDelegate _coroutineDel = null;

        public Floe(GameObject obj, Vector3 pos, bool scrollEnable, CoroutineDelegate coroutineDel, ScrollDelegate scrDel, GameObject parent, RewardDelegate rewardDel)
        {
            // obj must carry a PackedSprite and a child named anchor, or Find returns null and the
            // constructor throws. pos is only stored here; Init is what moves the floe there.
            _floe = obj;
            _ps = _floe.GetComponent<PackedSprite>();

            Name = _floe.name;
            Pos = pos;
            _screllEnable = scrollEnable;
            _scrollDisDel = scrDel;
            _parent = parent;
            _rewardDel = rewardDel;

            _scoreAnchor = _floe.transform.Find("anchor").gameObject;
            // Puts the score anchor at (55, -30, -1) relative to the floe, so scores appear beside
            // it and one unit in front of it on z.
            _scoreAnchor.transform.localPosition = new Vector3(55.0f, -30.0f, -1.0f);

            Play(0);

        }

        /// <summary>
        /// 有碎裂
        /// </summary>
        public bool Crack
        {
            // Read by Player.LandingDoneCb: true turns the landing into a tumble that ends the
            // game, false makes it a safe landing.
            get; set;
        }

       
        /// <summary>
        /// 事件
        /// </summary>
        public event FloeDelegate _floeEvent;


        /// <summary>
        /// 傳入目標時,產生離開浮冰事件
        /// </summary>
        public event JumpOffFloeDelegate _jumpOffEvent;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Moves the floe back to Pos, unhides it after a crack animation hid it, and restarts
            // idle animation 0. Reset, by contrast, changes only the tint and the collider.
            _floe.transform.localPosition = Pos;
            _ps.Hide(false);
            Play(0);
        }

        /// <summary>
        /// 取得浮冰於父物件中的位置
        /// </summary>
        public Vector3 GetParLocalPos
        {
            get
            {
                // Position of the parent object, not of the floe; Player adds LocalPos to it to
                // find the landing spot on a floe that does not scroll.
                return _parent.transform.localPosition;
            }
            private set
            {
            }
        }

        /// <summary>
        /// 回傳浮冰名稱
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        public Vector3 Pos
        {
            get;
            private set;
        }

        /// <summary>
        /// 回傳浮冰於父物件中位置
        /// </summary>
        public Vector3 LocalPos
        {
            // Live transform position, which moves away from Pos whenever ModifyAnimPos shifts the
            // sprite.
            get { return _floe.transform.localPosition; }
            private set { }
        }

        /// <summary>
        /// 取的浮冰錨點
        /// </summary>
        public GameObject ScoreAnchor
        {
            get
            {
                return _scoreAnchor;
            }
            private set
            {
            }
        }

        /// <summary>
        /// 浮冰可捲動
        /// </summary>
        public bool ScrollEnable
        {
            get { return _screllEnable; }
            private set { }
        }


        /// <summary>
        /// 播放浮冰動畫
        /// </summary>
        public void Play(int animate)
        {
            _ps.PlayAnim(animate);
        }

        /// <summary>
        /// 註冊事件處理
        /// </summary>
        public void RegisterEventHandler(FloeDelegate handler)
        {
            _floeEvent += handler;
        }

        /// <summary>
        /// 移除事件處理
        /// </summary>
        public void RemovedEventHandler(FloeDelegate handler)
        {
            _floeEvent -= handler;
        }

        /// <summary>
        /// 註冊離開浮冰事件處理
        /// </summary>
        public void RegisterJumpOffEventHandler(JumpOffFloeDelegate handler)
        {
            _jumpOffEvent += handler;
        }

        /// <summary>
        /// 移除離開浮冰事件處理
        /// </summary>
        public void RemovedJumpOffEventHandler(JumpOffFloeDelegate handler)
        {
            _jumpOffEvent -= handler;
        }

        /// <summary>
        /// 執行事件
        /// </summary>
        public void RunEventHandler()
        {
            if (_floeEvent != null)
                _floeEvent(this);
        }

        /// <summary>
        /// 執行離開浮冰事件
        /// </summary>
        public void RunJumpOffFloe()
        {
            if (_jumpOffEvent != null)
                _jumpOffEvent();
        }

        /// <summary>
        /// 設定浮冰顏色啟動狀態
        /// </summary>
        public void SetFloeColorActive(bool flag)
        {
            // Full white shows the floe at normal colour and 0.58 grey dims it. Reset applies the
            // grey, and Player's ActiveFloeStatus restores white for floes near a plate.
            if (flag)
                _ps.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
            else
                _ps.SetColor(new Color(0.58f, 0.58f, 0.58f, 1.0f));
        }

        /// <summary>
        /// 設定浮冰碰撞器
        /// </summary>
        public void SetColliderAct(bool flag)
        {
            // Writes enabled only when it differs from flag; the object must have a Collider
            // component.
            if (!_floe.transform.GetComponent<Collider>().enabled.Equals(flag))
                _floe.transform.GetComponent<Collider>().enabled = flag;
        }

        /// <summary>
        /// 播放浮冰搖晃動畫
        /// </summary>
        public void PlayShakeAnim()
        {
            // Registers the completion callback before starting animation 1, so
            // FloeAnimCompleteDelegate returns the floe to idle when the shake ends.
            _ps.SetAnimCompleteDelegate(FloeAnimCompleteDelegate);
            ModifyAnimPos(1);
            _ps.PlayAnim(1);
        }

        /// <summary>
        /// 浮冰動畫結束
        /// </summary>
        private void FloeAnimCompleteDelegate(SpriteBase sprt)
        {
            // Branches on the animation that just finished. After the shake (1) it unregisters
            // itself, undoes the shake offset and plays idle. After the crack (2) it unregisters
            // itself and hides the sprite until Init. Any other index leaves the callback
            // registered.
            switch (_ps.CurAnimIndex)
            {
                case 1:
                    _ps.SetAnimCompleteDelegate(null);
                    ModifyAnimPos(0);
                    _ps.PlayAnim(0);
                    break;

                case 2:
                    _ps.SetAnimCompleteDelegate(null);
                    _ps.Hide(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 播放浮冰碎裂動畫
        /// </summary>
        public void PlayCrackAnim()
        {
            _ps.SetAnimCompleteDelegate(FloeAnimCompleteDelegate);
            ModifyAnimPos(2);
            _ps.PlayAnim(2);
            // Sound 3 plays only for the floe that cracks first; the neighbours cracked below stay
            // silent.
            DataMgr.MusicPlay(3);
            string[] floes = DataMgr.GetFloeNearby(Name);
            // Returns a pair: element 0 is a bool saying whether neighbours crack, element 1 an
            // int count. The casts throw if the element types differ.
            object[] isCrack = DataMgr.GetFloeNearbyShake(Name);
            if ((bool)isCrack[0])
            {
                int crackNum = (int)isCrack[1];
                // Cracks the first crackNum names in order, so the count must not exceed the
                // number of neighbours. For example, three neighbours and a count of 2 crack
                // floes[0] and floes[1].
                for (int i = 0; i < crackNum; i++)
                {
                    Floe floe = DataMgr.GetFloe(floes[i]);
                    floe.PlayNearbyCrackAnim();
                }
            }
        }

        /// <summary>
        /// 播放附近浮冰碎裂動畫
        /// </summary>
        public void PlayNearbyCrackAnim()
        {
            // Same crack as PlayCrackAnim but without the sound or the spread, so a crack reaches
            // only direct neighbours and never chains further.
            _ps.SetAnimCompleteDelegate(FloeAnimCompleteDelegate);
            ModifyAnimPos(2);
            _ps.PlayAnim(2);
        }

        /// <summary>
        /// 修正動畫位置
        /// </summary>
        private void ModifyAnimPos(int destAnim)
        {
            // Shifts the floe so frames of different animations line up. It reads CurAnimIndex, so
            // it must run before PlayAnim changes the animation. Example: an idle floe at x=300,
            // y=100 moves to x=280, y=105 for the shake (1), and going from 1 back to 0 reverses
            // this. A floe already in animation 2, or any pair not listed, is not moved.
            Vector3 pos = _floe.transform.localPosition;

            switch (_ps.CurAnimIndex)
            {
                case 0:
                    switch (destAnim)
                    {
                        case 1:
                            _floe.transform.localPosition = new Vector3(pos.x - 20.0f, pos.y + 5.0f, pos.z);
                            break;
                        case 2:
                            _floe.transform.localPosition = new Vector3(pos.x - 50.0f, pos.y + 20.0f, pos.z);
                            break;
                    }

                    break;
                case 1:
                    switch (destAnim)
                    {
                        case 0:
                            _floe.transform.localPosition = new Vector3(pos.x + 20.0f, pos.y - 5.0f, pos.z);
                            break;
                        case 2:
                            _floe.transform.localPosition = new Vector3(pos.x - 35.0f, pos.y + 20.0f, pos.z);
                            break;
                    }

                    break;
            }

        }

        /// <summary>
        /// 實作浮冰代理
        /// </summary>
        public void DelegateRun(Floe floe)
        {
            // Disables the collider of the given floe and of each neighbour. Player's
            // ActiveFloeStatus later turns colliders back on for the floes beside a plate.
            floe.SetColliderAct(false);

            foreach (var floeName in DataMgr.GetFloeNearby(floe.Name))
            {
                Floe f = DataMgr.GetFloe(floeName);
                f.SetColliderAct(false);
            }

        }

        /// <summary>
        /// 計算浮冰到浮動平台移動距離
        /// </summary>
        public void CalFloe2PlateScrollDis(Floe fe, FloatingPlate fp)
        {
            Vector3 pfp = fp.LocalPos;
            Vector3 ffe = fe.LocalPos;

            // Sends the horizontal gap between plate and floe, minus the configured offset,
            // through the scroll delegate. For example, plate x=800, floe x=300 and offset 100
            // give 400. It uses fe's position, not this floe's.
            _scrollDisDel(Mathf.Abs(pfp.x - ffe.x) - DataMgr.floe2floatingPlateOffset);
        }

        /// <summary>
        /// 此為取得浮冰獎勵
        /// </summary>
        public int GetFloeReward()
        {
            return _rewardDel();
        }

        /// <summary>
        /// 顯示浮冰分數
        /// </summary>
        public void ShowFloeScore(bool isTumble)
        {
            // The bonus score animates from ScoreAnchor before any neighbour cracks, and the
            // scoreboard is shown last.
            int floeScore = DataMgr.GetBonusRewardFloeScore();
            DataMgr.ScoreMove(ScoreAnchor, floeScore);

            // Passing true for isTumble skips cracking the neighbours; Player passes false after a
            // safe landing.
            if (!isTumble)
            {
                string[] floes = DataMgr.GetFloeNearby(Name);
                object[] isCrack = DataMgr.GetFloeNearbyShake(Name);
                if ((bool)isCrack[0])
                {
                    int crackNum = (int)isCrack[1];
                    if (crackNum == 1)
                    {
                        // With int arguments Unity's Random.Range excludes the upper bound, so
                        // Range(0, 1) yields 0 and floes[0] is the floe that cracks.
                        string randomFloe = floes[Random.Range(0, 1)];
                        Floe floe = DataMgr.GetFloe(randomFloe);
                        floe.PlayNearbyCrackAnim();
                    }
                    else
                    {
                        // A count above one cracks the first crackNum neighbours in order, as
                        // PlayCrackAnim does.
                        for (int i = 0; i < crackNum; i++)
                        {
                            string fname = floes[i];
                            Floe floe = DataMgr.GetFloe(fname);
                            floe.PlayNearbyCrackAnim();
                        }
                    }
                }
            }

            DataMgr.ScoreBoardShow();
        }

        /// <summary>
        /// 此為重置浮冰
        /// </summary>
        public void Reset()
        {
            // Greys the floe and disables its collider without moving, unhiding or re-animating
            // it; Init handles those steps.
            SetFloeColorActive(false);
            SetColliderAct(false);
        }

    }
}
