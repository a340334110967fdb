/*
 * Drives a character with three alternative poses under one root: a general pose whose sprite
 * plays named animations, a flying pose made of three part sprites, and a stunned pose. PlayAnime
 * switches between them, showing one pose and stopping the others, and most motion methods call it
 * before tweening. Facing is stored in the general pose's x scale, which TurnRound sets and
 * GetTurn and Dizzy read. NinjaFly moves the root itself, so reInit zeroes every position
 * afterwards.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class NINJA
{
    #region Delegate
    #endregion

    #region Member
    private GameObject AllNinja;                    //忍者

    private GameObject ElseNinja;                   //攻擊
    private GameObject FlyNinja;                    //飄走
    private GameObject StunNinja;                   //暈倒

    private PackedSprite ElseNinjaPS;
    private PackedSprite[] FlyNinjaPS;
    private PackedSprite StunNinjaPS;
    private PackedSprite FlyNininScripte;
    #endregion

    #region Get/Set
    #endregion

    #region Function
    /// <summary>
    /// Children are found by exact name: ElseNinja, FlyNinja with bangs, horsetail and scarf
    /// inside, and StunNinja, each carrying a PackedSprite.
    /// </summary>
    public NINJA(GameObject Go)
    {
        AllNinja = Go;

        ElseNinja = AllNinja.transform.Find("ElseNinja").gameObject;
        FlyNinja = AllNinja.transform.Find("FlyNinja").gameObject;
        StunNinja = AllNinja.transform.Find("StunNinja").gameObject;

        ElseNinjaPS = ElseNinja.GetComponent<PackedSprite>();
        FlyNinjaPS = new PackedSprite[3];
        FlyNinjaPS[0] = FlyNinja.transform.Find("bangs").gameObject.GetComponent<PackedSprite>();
        FlyNinjaPS[1] = FlyNinja.transform.Find("horsetail").gameObject.GetComponent<PackedSprite>();
        FlyNinjaPS[2] = FlyNinja.transform.Find("scarf").gameObject.GetComponent<PackedSprite>();
        StunNinjaPS = StunNinja.GetComponent<PackedSprite>();

        // The flying pose's own sprite is only faded in NinjaFly; its three parts are what
        // PlayAnime animates.
        FlyNininScripte = FlyNinja.GetComponent<PackedSprite>();
    }
    public void Init()
    {
        // Hides all three poses; nothing shows until PlayAnime activates one.
        ElseNinja.SetActive(false);
        FlyNinja.SetActive(false);
        StunNinja.SetActive(false);
    }

    public void SetVisible(bool active)
    {
        AllNinja.SetActive(active);
    }

    public void Appear()
    {
        PlayAnime("JumpDown");
        ElseNinjaPS.Color = new Color(1, 1, 1, 0);
        ElseNinja.transform.localScale = new Vector3(1, 1, 1);
        ElseNinja.transform.localPosition = new Vector3(700, 300, 0);
        // Starts transparent at y 300 and drops 550 units to y -250 while fading in over the same
        // 0.3 s.
        HOTween.To(ElseNinja.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(700, -250, -2f)));
        HOTween.To(ElseNinjaPS, 0.3f, new TweenParms().Prop("Color", new Color(1, 1, 1, 1)));
    }

    public void Dash(Vector3 newPos, float alpha, float time)
    {
        PlayAnime("Forward");
        HOTween.To(ElseNinja.transform, time, new TweenParms().Prop("localPosition", newPos));
        HOTween.To(ElseNinjaPS, time, new TweenParms().Prop("Color", new Color(1, 1, 1, alpha)));
    }

    public void Jumping()
    {
        PlayAnime("JumpUp");
        HOTween.To(ElseNinja.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(ElseNinja.transform.localPosition.x, 300, -2f)));
        HOTween.To(ElseNinjaPS, 0.3f, new TweenParms().Prop("Color", new Color(1, 1, 1, -2)));
    }

    public void Slash(Vector3 start, Vector3 end)
    {
        // Snaps to start fully transparent so the slash fades in along its path to end.
        ElseNinjaPS.Color = new Color(1, 1, 1, 0);
        ElseNinja.transform.localPosition = start;

        HOTween.To(ElseNinja.transform, 0.5f, new TweenParms().Prop("localPosition", end));
        HOTween.To(ElseNinjaPS, 0.5f, new TweenParms().Prop("Color", new Color(1, 1, 1, 1)));

        PlayAnime("Attack");
    }

    public void TurnRound(float turn)
    {
        // turn serves as both mirror sign and direction: with turn -1 at x 700 the sprite mirrors
        // and moves to x 250; turn 1 from x 250 goes back to 700.
        ElseNinja.transform.localScale = new Vector3(turn, 1, 1);
        ElseNinja.transform.localPosition = new Vector3(ElseNinja.transform.localPosition.x + 450f * turn, ElseNinja.transform.localPosition.y, ElseNinja.transform.localPosition.z);
    }

    public void Dizzy()
    {
        // Placed from the general pose's position before PlayAnime hides that pose; with turn 1
        // and the general pose at (700, -250), the stun pose lands at (200, -450, 0).
        StunNinja.transform.localScale = new Vector3(GetTurn(), 1, 1);
        StunNinja.transform.localPosition = new Vector3(ElseNinja.transform.localPosition.x - 500f * GetTurn(), ElseNinja.transform.localPosition.y - 200f, 0);

        PlayAnime("Stun");
    }

    public void NiNinJA()
    {
        PlayAnime("Cast");
        // The fade waits 0.2 s so the cast animation shows before the sprite vanishes.
        HOTween.To(ElseNinjaPS, 0.1f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)).Delay(0.2f));
    }

    public void NinjaFly()
    {
        float time = 3f;
        int turn = 4;
        FlyNininScripte.Color = new Color(1, 1, 1, 0);
        // The root is moved rather than one pose, so everything travels together; reInit has to
        // zero it again.
        AllNinja.transform.localPosition = new Vector3(500f, 100f, 0f);
        FlyNinja.transform.localPosition = new Vector3(0, 0, 0);
        PlayAnime("Fly");
        HOTween.To(FlyNininScripte, 0.1f, new TweenParms().Prop("Color", new Color(1, 1, 1, 1)).Delay(0.1f));
        HOTween.To(AllNinja.transform, time, new TweenParms().Prop("localPosition", new Vector3(-900f, AllNinja.transform.localPosition.y, AllNinja.transform.localPosition.z)).Delay(0.2f).Ease(EaseType.Linear));
        // Each yoyo leg takes 3 / 4 = 0.75 s, so four legs (up, down, up, down) end together with
        // the 3 s slide, both after the same 0.2 s delay.
        HOTween.To(FlyNinja.transform, time / turn, new TweenParms().Prop("localPosition", new Vector3(FlyNinja.transform.localPosition.x, 90f, FlyNinja.transform.localPosition.z)).Delay(0.2f).Loops(turn, LoopType.YoyoInverse).Ease(EaseType.EaseOutSine));
    }

    public Vector3 GetNiniPos()
    {
        return ElseNinja.transform.localPosition;
    }

    public float GetTurn()
    {
        return ElseNinja.transform.localScale.x;
    }

    public void PlayAnime(string name = "")
    {
        // Every branch activates exactly one pose. Names not listed fall to default, which, like
        // the listed cases, plays the name as given on the general pose. "Fly" and "Stun" play
        // animation index 0 instead of a name.
        switch (name)
        {
            case "Idle":
            case "Forward":
            case "JumpUp":
            case "JumpDown":
            case "Cast":
            case "BeCaged":
            case "Attack":
            case "Slip":
                FlyNinja.SetActive(false);
                StunNinja.SetActive(false);
                ElseNinja.SetActive(true);
                for (int i = 0; i < FlyNinjaPS.Length; i++) { FlyNinjaPS[i].RevertToStatic(); }
                StunNinjaPS.RevertToStatic();
                ElseNinjaPS.PlayAnim(name);
                break;
            case "Fly":
                ElseNinja.SetActive(false);
                StunNinja.SetActive(false);
                FlyNinja.SetActive(true);
                ElseNinjaPS.RevertToStatic();
                StunNinjaPS.RevertToStatic();
                for (int i = 0; i < FlyNinjaPS.Length; i++) { FlyNinjaPS[i].PlayAnim(0); }
                break;
            case "Stun":
                FlyNinja.SetActive(false);
                ElseNinja.SetActive(false);
                StunNinja.SetActive(true);
                for (int i = 0; i < FlyNinjaPS.Length; i++) { FlyNinjaPS[i].PlayAnim(0); }
                ElseNinjaPS.RevertToStatic();
                StunNinjaPS.PlayAnim(0);
                break;
            default:
                FlyNinja.SetActive(false);
                StunNinja.SetActive(false);
                ElseNinja.SetActive(true);
                for (int i = 0; i < FlyNinjaPS.Length; i++) { FlyNinjaPS[i].RevertToStatic(); }
                StunNinjaPS.RevertToStatic();
                ElseNinjaPS.PlayAnim(name);
                break;
        }
    }

    public void reInit()
    {
        PlayAnime("Idle");
        // Zeroing comes after the pose switch and undoes NinjaFly's root move and the offsets left
        // by Appear, Slash, TurnRound and Dizzy.
        AllNinja.transform.localPosition = Vector3.zero;
        FlyNinja.transform.localPosition = Vector3.zero;
        ElseNinja.transform.localPosition = Vector3.zero;
        StunNinja.transform.localPosition = Vector3.zero;
    }
    #endregion
}
