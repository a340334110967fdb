/*
 * ScoreBoard finds the jump and total score anchors under its object and owns the total score
 * number built on the total anchor. CreateTotalScore must run before Init, which zeroes that
 * number.
 */
using UnityEngine;

public partial class cs_BonusGameKaitensushi : cs_AbstractBonusGameBase {
    private class ScoreBoard : BonusGameObject
    {
        UnityEngine.GameObject _Gobj = null;

        UnityEngine.GameObject _anchorJumpScore = null;

        BonusGameNumeric _TotalScore = null;
        UnityEngine.GameObject _anchorTotalScore = null;

        public ScoreBoard(UnityEngine.GameObject assign_go , params object[] param) : base(assign_go , param)
        {
            _anchorJumpScore = GetChild("AnchorJumpScore");
            // 主分數
            _anchorTotalScore = GetChild("AnchorTotalScore");
            Visible = true;
        }

        public BonusGameNumeric TotalScore
        {
            get { return _TotalScore; }
        }
        public UnityEngine.GameObject anchorJumpScore
        {
            get { return _anchorJumpScore; }
        }

        public UnityEngine.GameObject anchorTotalScore
        {
            get { return _anchorTotalScore; }
        }

        //初始化
        public override void Init(params object[] param)
        {
            // _TotalScore is null until CreateTotalScore runs, so calling Init first throws.
            _TotalScore.SetValue(0);
        }

        public void CreateTotalScore(GameObject template)
        {
            // The number is placed under the AnchorTotalScore child found in the constructor.
            _TotalScore = new BonusGameNumeric(_anchorTotalScore, template, 0u);
            _TotalScore.SetTextColor(BonusGameNumeric.SCORE_COLOR.MIN);
        }
    }
}
