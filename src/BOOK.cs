/*
 * Animates a book built from named child sprites: a background glow, two ropes, a page, a word and
 * four word lights. UseBook or OpenBook start a chain of HOTween completion callbacks. The second
 * rope fades, then the first, then the page plays its first animation, whose completion delegate
 * runs ShowWord, which ends in FadeoutBook. GetOpenBookTime adds up that chain so callers can wait
 * for it. Reset and CornerPlace restore every transform and color, because each step leaves
 * sprites faded, scaled or rotated.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class BOOK
{
    #region Delegate
    #endregion

    #region Member
    private GameObject Book;

    private GameObject AllWordLight;
    private GameObject[] WordLight;
    private GameObject BGLight;
    private GameObject Page;
    private GameObject Rope1;
    private GameObject Rope2;
    private GameObject Word;

    private PackedSprite BookSP;
    private PackedSprite[] WordLightSP;
    private PackedSprite BGLightSP;
    private PackedSprite PageSP;
    private PackedSprite Rope1SP;
    private PackedSprite Rope2SP;
    private PackedSprite WordSP;

    private float PulloutRope2Time = 0.2f;
    private float PulloutRope1Time = 0.2f;
    private float ShowWordTime = 0.5f;
    private float FadeoutBookTime = 0.35f;
    private float someDelayTime = 1.0f;
    private float endBookTime = 0.6f;
    private float endBookEndTime = 0.5f;

    private float useBookTime = 0.7f;
    #endregion

    #region Get/Set
    #endregion

    #region Function
    /// <summary>
    /// Children are found by exact name, so the object needs AllWordLight holding WordLight0 to
    /// WordLight3, plus BGLight, Page, Rope1, Rope2 and Word, each with a PackedSprite. A missing
    /// child makes Find return null and the following .gameObject throw. The glow, page, word and
    /// lights are then hidden so the book starts closed.
    /// </summary>
    public BOOK(GameObject Go)
    {
        Book = Go;

        AllWordLight = Book.transform.Find("AllWordLight").gameObject;
        WordLight = new GameObject[4];
        for (int i = 0; i < WordLight.Length; i++) { WordLight[i] = AllWordLight.transform.Find("WordLight" + i).gameObject; }
        BGLight = Book.transform.Find("BGLight").gameObject;
        Page = Book.transform.Find("Page").gameObject;
        Rope1 = Book.transform.Find("Rope1").gameObject;
        Rope2 = Book.transform.Find("Rope2").gameObject;
        Word = Book.transform.Find("Word").gameObject;

        BookSP = Book.GetComponent<PackedSprite>();
        WordLightSP = new PackedSprite[4];
        for (int i = 0; i < WordLightSP.Length; i++) { WordLightSP[i] = WordLight[i].GetComponent<PackedSprite>(); }
        BGLightSP = BGLight.GetComponent<PackedSprite>();
        PageSP = Page.GetComponent<PackedSprite>();
        Rope1SP = Rope1.GetComponent<PackedSprite>();
        Rope2SP = Rope2.GetComponent<PackedSprite>();
        WordSP = Word.GetComponent<PackedSprite>();

        BGLightSP.Color = new Color(1, 1, 1, 0);
        Page.SetActive(false);
        Word.SetActive(false);

        for (int i = 0; i < WordLight.Length; i++) { WordLight[i].SetActive(false); }
    }

    public void ShowBook()
    {
        // Lifts the book 100 units to z -5 over 0.3 s while a faster 0.2 s tween spins it to 360
        // degrees.
        HOTween.To(Book.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(Book.transform.localPosition.x, Book.transform.localPosition.y + 100, -5)));
        HOTween.To(Book.transform, 0.2f, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 360)));
    }

    public void EndBook()
    {
        // All three tweens share endBookTime, so the book reaches the center, full scale and three
        // extra turns together.
        HOTween.To(Book.transform, endBookTime, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1)));
        HOTween.To(Book.transform, endBookTime, new TweenParms().Prop("localPosition", new Vector3(0, 0, Book.transform.localPosition.z)));
        HOTween.To(Book.transform, endBookTime, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, Book.transform.localEulerAngles.z + (360 * 3))));
    }

    public void EndBookEnd()
    {
        // Only the book, glow and ropes fade here; page and word keep whatever state the opening
        // chain left.
        HOTween.To(BookSP, endBookEndTime, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
        HOTween.To(BGLightSP, endBookEndTime, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
        HOTween.To(Rope1SP, endBookEndTime, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
        HOTween.To(Rope2SP, endBookEndTime, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
    }

    public void UseBook(Vector3 pos = default(Vector3))
    {
        // Glow, scale and position take a tenth of the full opening time, e.g. 0.275 s for a 2.75
        // s opening, so the book arrives well before the 0.7 s spin ends.
        HOTween.To(BGLightSP, GetOpenBookTime() / 10f, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
        HOTween.To(Book.transform, GetOpenBookTime() / 10f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1)));
        HOTween.To(Book.transform, GetOpenBookTime() / 10f, new TweenParms().Prop("localPosition", new Vector3(pos.x, pos.y, Book.transform.localPosition.z)));
        // Three turns plus 45 degrees: from CornerPlace, where Unity reads the -45 tilt back as
        // 315, the spin ends at 1440, upright. Its completion starts the rope chain.
        HOTween.To(Book.transform, useBookTime, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, Book.transform.localEulerAngles.z + (360 * 3) + 45)).OnComplete(PulloutRope2));
    }

    public void OpenBook()
    {
        PulloutRope2();
    }

    #region OpenBook() 開書過程
    public void PulloutRope2()
    {
        // Each rope step fades one sprite and hands off on completion, so the ropes vanish one
        // after the other.
        HOTween.To(Rope2SP, PulloutRope2Time, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)).OnComplete(PulloutRope1));
    }

    public void PulloutRope1()
    {
        HOTween.To(Rope1SP, PulloutRope1Time, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)).OnComplete(PulloutBook));
    }

    public void PulloutBook()
    {
        Page.SetActive(true);
        // This delegate moves the chain on: when page animation 0 finishes, ShowWord runs.
        PageSP.SetAnimCompleteDelegate(ShowWord);
        PageSP.PlayAnim(0);
    }

    public void ShowWord(SpriteBase sp)
    {
        Word.SetActive(true);
        for (int i = 0; i < WordLight.Length; i++) { WordLight[i].SetActive(true); }

        // Clearing the delegate before animation 1 keeps its completion from calling ShowWord a
        // second time.
        PageSP.SetAnimCompleteDelegate(null);
        PageSP.PlayAnim(1);
        // Word and lights all fade over ShowWordTime while the word grows and the light ring
        // turns; only the rotation has a callback, so FadeoutBook starts when they all end
        // together.
        HOTween.To(WordSP, ShowWordTime, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));

        HOTween.To(Word.transform, ShowWordTime, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)));
        for (int i = 0; i < WordLightSP.Length; i++)
        {
            HOTween.To(WordLightSP[i], ShowWordTime, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
        }
        HOTween.To(AllWordLight.transform, ShowWordTime, new TweenParms().Prop("localEulerAngles", new Vector3(0, 0, 325)).OnComplete(FadeoutBook));
    }

    public void FadeoutBook()
    {
        HOTween.To(BookSP, FadeoutBookTime, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
        HOTween.To(PageSP, FadeoutBookTime, new TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
    }
    #endregion OpenBook() 結束

    public float GetOpenBookTime()
    {
        // Two rope fades, page animation 0 as frame count over frame rate, the word reveal, the
        // book fade and a one-second margin. For example, 12 frames at 24 fps gives 0.2 + 0.2 +
        // 0.5 + 0.5 + 0.35 + 1.0 = 2.75 s.
        return PulloutRope2Time + PulloutRope1Time + (PageSP.textureAnimations[0].spriteFrames.Length / PageSP.textureAnimations[0].framerate) + ShowWordTime + FadeoutBookTime + someDelayTime;
    }

    public void SetLocalPosition(Vector3 Pos)
    {
        Book.transform.localPosition = Pos;
    }

    #region Reset and Movellae
    public void CornerPlace()
    {
        // Reset runs first so every child is restored before the corner scale, tilt, glow and
        // position override it.
        Reset();

        BGLightSP.Color = new Color(1, 1, 1, 1);
        Book.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        Book.transform.localEulerAngles = new Vector3(0, 0, -45f);
        SetLocalPosition(new Vector3(-537.8524f, 267.6869f, -21f));
    }

    public void Reset()            //歸位
    {
        SetLocalPosition(new Vector3(-110, -560, 0));
        Book.transform.localEulerAngles = Vector3.zero;
        Book.transform.localScale = Vector3.one;
        // These are the starting values of ShowWord's tweens: the word grows from 0.249 to 1 and
        // the light ring turns from 35 to 325 degrees.
        Word.transform.localScale = new Vector3(0.249f, 0.249f, 1);
        AllWordLight.transform.localEulerAngles = new Vector3(0, 0, 35);

        Page.SetActive(false);
        BGLightSP.Color = new Color(1, 1, 1, 0);
        BookSP.Color = new Color(1, 1, 1, 1);
        // RevertToStatic stops the page animation, and colors go back to opaque because the chain
        // left them faded; the word returns to its grey tint.
        PageSP.RevertToStatic();
        PageSP.Color = new Color(1, 1, 1, 1);
        Rope1SP.Color = new Color(1, 1, 1, 1);
        Rope2SP.Color = new Color(1, 1, 1, 1);
        WordSP.Color = new Color(0.4f, 0.41568628f, 0.37254903f, 1);
        for (int i = 0; i < WordLightSP.Length; i++) { WordLightSP[i].Color = new Color(1, 1, 1, 1); }

        Word.SetActive(false);
        for (int i = 0; i < WordLight.Length; i++) { WordLight[i].SetActive(false); }
    }
    #endregion
    #endregion
}
