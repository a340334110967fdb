/*
 * Positions and animates a trap made of four named children: ring, shackle, weight and jail. Each
 * Reset method picks which children show and where they sit, for a shackle, a falling weight or a
 * jail. The animation methods then tween from that state: the shackle lifts off and fades, or the
 * whole root drops onto a target and later sinks. Tweens read current positions and leave ring and
 * shackle transparent, so a reset is needed before the next run.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class WANA
{
    #region Delegate

    #endregion

    #region Member
    private GameObject self;

    private GameObject ring;
    private GameObject shackle;
    private GameObject stone;
    private GameObject jail;

    private PackedSprite ringScripte;
    private PackedSprite shackleScripte;

    private Vector3 readyPos;

    #endregion

    #region Get/Set
    #endregion

    #region Function
    public WANA(GameObject _go)
    {
        self = _go;

        ring = self.transform.Find("TrapRing").gameObject;
        shackle = self.transform.Find("TrapShackle").gameObject;
        stone = self.transform.Find("TrapWeight").gameObject;
        jail = self.transform.Find("TrapJail").gameObject;

        ringScripte = ring.GetComponent<PackedSprite>();
        shackleScripte = shackle.GetComponent<PackedSprite>();
    }

    #region init
    public void ResetShackle()
    {
        ring.SetActive(true);
        shackle.SetActive(true);
        stone.SetActive(false);
        jail.SetActive(false);

        self.transform.localPosition = new Vector3(-1544.236f, -13.99071f, 0f);

        ring.transform.localPosition = new Vector3(0f, -234.8482f, -1f);
        shackle.transform.localPosition = new Vector3(0f, 0f, -2f);
        stone.transform.localPosition = new Vector3(0f, -352.7923f, 2f);
        jail.transform.localPosition = new Vector3(60.61f, -312.56f, 0f);

        ringScripte.Color = new Color(1, 1, 1, 1);
        shackleScripte.Color = new Color(1, 1, 1, 1);

        // These later assignments are the ones that stay: the ring ends at z 1 and the shackle at
        // the origin.
        ring.transform.localPosition = new Vector3(0f, -234.8482f, 1);
        shackle.transform.localPosition = Vector3.zero;
    }

    public void ResetStone(Vector3 target)
    {
        ring.SetActive(true);
        shackle.SetActive(true);
        stone.SetActive(true);
        jail.SetActive(false);

        ringScripte.Color = new Color(1, 1, 1, 1);
        shackleScripte.Color = new Color(1, 1, 1, 1);

        ring.transform.localPosition = new Vector3(0f, -234f, -1f);
        shackle.transform.localPosition = new Vector3(0f, 0f, -2f);
        stone.transform.localPosition = new Vector3(0f, -352f, 0f);

        // Weight and jail start at y 800 above the target's x, ready for SmiteAnime or
        // ConfinementAnime to drop them.
        self.transform.localPosition = new Vector3(target.x, 800f, -15f);
    }

    public void ResetJail(Vector3 target)
    {
        ring.SetActive(true);
        shackle.SetActive(true);
        stone.SetActive(false);
        jail.SetActive(true);

        ringScripte.Color = new Color(1, 1, 1, 1);
        shackleScripte.Color = new Color(1, 1, 1, 1);

        ring.transform.localPosition = new Vector3(0f, -184f, 2f);
        shackle.transform.localPosition = new Vector3(0f, 55f, 1f);
        jail.transform.localPosition = new Vector3(-40.6f, -232.5f, 0f);
        self.transform.localPosition = new Vector3(target.x, 800f, -15f);
    }
    #endregion

    #region anime
    public void ShackleReady(int index)
    {
        // Slots are 322 units apart: index 0 gives x -323, index 1 gives -1, index 2 gives 321.
        int x = 322 * index;

        self.transform.localScale = new Vector3(0.7f, 0.9f, 1);
        self.transform.localPosition = new Vector3(-323 + x, 25, 5);
    }

    public void ShackleAnime()
    {
        // Lifts the shackle 300 units; the fades start 0.1 s in and end with the lift at 0.3 s.
        HOTween.To(shackle.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(shackle.transform.localPosition.x, shackle.transform.localPosition.y + 300f, 0)));
        HOTween.To(shackleScripte, 0.2f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)).Delay(0.1f));
        HOTween.To(ringScripte, 0.2f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)).Delay(0.1f));
    }

    public void HalfShackleAnime0()
    {
        // Half of ShackleAnime: a 150-unit lift with z halved and half alpha. If HalfShackleAnime1
        // runs after this completes, the two add up to the full 300-unit lift and fade.
        HOTween.To(shackle.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(shackle.transform.localPosition.x, shackle.transform.localPosition.y + 150f, shackle.transform.localPosition.z / 2)));
        HOTween.To(shackleScripte, 0.05f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0.5f)).Delay(0.1f));
        HOTween.To(ringScripte, 0.05f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0.5f)).Delay(0.1f));
    }

    public void HalfShackleAnime1()
    {
        HOTween.To(shackle.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(shackle.transform.localPosition.x, shackle.transform.localPosition.y + 150f, 0)));
        HOTween.To(shackleScripte, 0.15f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
        HOTween.To(ringScripte, 0.15f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
    }

    public void SmiteAnime(Vector3 target)
    {
        // Scale returns to one, undoing the 0.7 by 0.9 squash from ShackleReady.
        self.transform.localScale = Vector3.one;
        HOTween.To(self.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(target.x, target.y, 0)));
    }

    public void ConfinementAnime(Vector3 target)
    {
        jail.SetActive(true);
        self.transform.localScale = Vector3.one;
        // The jail stops at y 300 whatever the target's y, unlike SmiteAnime, which lands on the
        // target.
        HOTween.To(self.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(target.x, 300, 0)));
    }

    public void LeaveAnime()
    {
        // Waits 0.25 s, then sinks to y -820 over 1.1 s, 1.35 s in all.
        HOTween.To(self.transform, 1.1f, new TweenParms().Prop("localPosition", new Vector3(self.transform.localPosition.x, -820, 5)).Delay(0.25f));
    }
    #endregion

    public float GetAnimeTime()
    {
        // Fixed 1.5 s regardless of which animation ran.
        return 1.5f;
    }
    #endregion
}
