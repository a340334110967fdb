/*
 * Plays another variant's fever presentation without a sprite animation. playFever clones a bell
 * or star prize into the anchor and its word image into the label, grows the stage and fades the
 * prize in. When that fade completes, playFeverAnim schedules feverAnimEnd 1.5 s later, and
 * feverAnimEnd removes the word clone, hides the object and calls cb_feverFinish. A separate
 * sequence reveals the fever image through showFeverWord, slides it into place and fades the word
 * in. create must run before playFever.
 */
using UnityEngine;

public class cs_ns_fever_loykrathong : cs_ns_fever_base
{
    private GameObject _obj_fever_stage;
    private GameObject _obj_fever_feverImg;
    private GameObject _obj_fever_label;

    public cs_ns_fever_loykrathong()
    {

    }

    public override void create()
    {
        _obj_fever_stage = gameObject.transform.Find("scale/bg_stage").gameObject;
        _obj_fever_feverImg = gameObject.transform.Find("scale/sprite_fever").gameObject;
        _obj_fever_label = gameObject.transform.Find("scale/obj_label").gameObject;
        _sm2ObjParent = gameObject.transform.Find ("scale/obj_sm2Anchor").gameObject;
        _sm2ObjParent.SetActive (true);
        
        if (GameConfig.DEBUG) 
        {
            Debug.LogError ("== cs_ns_fever_loykrathong create ==");
        }
    }

    public override void init()
    {
        gameObject.SetActive (false);
        if (GameConfig.DEBUG) 
        {
            Debug.LogError ("== cs_ns_fever_loykrathong init ==");
        }
    }

    public override void playFever(int fever_type, GameObject prize_object)
    {
        gameObject.SetActive(true);
        // The stage starts at half size in x and y, and it is grown to 1 over 0.8 s further down.
        _obj_fever_stage.transform.localScale = new Vector3(0.5f , 0.5f, 0.01f );

        if (GameConfig.DEBUG)
        {
            Debug.LogError("== cs_ns_fever_loykrathong playFever ==");
        }
        GameObject item = null;
        GameObject word_item = null;
        // Only 1 and 2 clone a prize; other values animate nothing and never reach cb_feverFinish.
        if (fever_type == 1)
        {
            item = (GameObject)Object.Instantiate(prize_object.transform.Find("fever_bell").gameObject);
        }
        else if (fever_type == 2)
        {
            item = (GameObject)Object.Instantiate(prize_object.transform.Find("fever_star").gameObject);
        }
        if (item != null)
        {
            item.transform.parent = _sm2ObjParent.transform;
            item.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            item.transform.localPosition = new Vector3(0, 15, 0);
            item.layer = 30;
            GMethod.SM2AdjustRenderQueue(item, DefNguiOrder.NINESQUARE_FEVERGET, 1);

            PackedSprite prizeItem = item.transform.GetComponent<PackedSprite>();
            // A zero-duration tween makes the prize transparent at once, so its later fade starts
            // from alpha 0.
            Holoville.HOTween.HOTween.To(prizeItem, 0, new Holoville.HOTween.TweenParms().Prop("Color", new Color(1, 1, 1, 0)));

            word_item = (GameObject)Object.Instantiate(item.transform.Find("wordImg").gameObject);
            word_item.transform.parent = _obj_fever_label.transform;
            // The word clone sits under the label at 0.85 scale, and feverAnimEnd destroys it as
            // the label's first child.
            word_item.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            word_item.transform.localPosition = Vector3.zero;
            word_item.layer = 30;
            GMethod.SM2AdjustRenderQueue(word_item, DefNguiOrder.NINESQUARE_FEVERGET, 1);
            PackedSprite prizeWordItem = word_item.transform.GetComponent<PackedSprite>();
            Holoville.HOTween.HOTween.To(prizeWordItem, 0, new Holoville.HOTween.TweenParms().Prop("Color", new Color(1, 1, 1, 0)));
            // Kept hidden until showFeverWord runs 0.8 s into sequence3.
            _obj_fever_feverImg.SetActive(false);
            Holoville.HOTween.HOTween.To(_obj_fever_stage.gameObject.transform, 0.8f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)));
            // Trace: the prize fades in from 0.8 s to 1.4 s and reaches 0.85 scale by 0.95 s; the
            // fade's completion at 1.4 s starts playFeverAnim, so the fever ends near 2.9 s.
            Holoville.HOTween.HOTween.To(prizeItem, 0.6f, new Holoville.HOTween.TweenParms().Prop("Color", new Color(1, 1, 1, 1)).Delay(0.8f).OnComplete(playFeverAnim));
            Holoville.HOTween.HOTween.To(item.transform, 0.15f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(0.85f, 0.85f, 0.85f)).Delay(0.8f));
            // This is the start point for the slide-up, so it has to be set before sequence3 moves
            // the image to y -70.
            _obj_fever_feverImg.gameObject.transform.localPosition = new Vector3(-90, -120, -10);
            Holoville.HOTween.Sequence sequence3 = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
            // Sequence timing: wait 0.8 s, show the fever image, slide it up over 0.4 s, then fade
            // the word in over 0.1 s, so it is done about 1.3 s in.
            sequence3.AppendInterval(0.8f);
            sequence3.AppendCallback(showFeverWord);
            sequence3.Append(Holoville.HOTween.HOTween.To(_obj_fever_feverImg.gameObject.transform, 0.4f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(-90, -70, -10))));
            sequence3.Append(Holoville.HOTween.HOTween.To(prizeWordItem, 0.1f, new Holoville.HOTween.TweenParms().Prop("Color", new Color(1, 1, 1, 1))));
            sequence3.Play();
        }
    }
    void showFeverWord()
    {
        _obj_fever_feverImg.SetActive(true);
    }
    private void playFeverAnim()
    {
        // Invoke finds the method by its string name, so renaming feverAnimEnd breaks this call
        // without a compile error.
        Invoke("feverAnimEnd", 1.5f);
    }

    private void feverAnimEnd()
    {
        if (GameConfig.DEBUG) 
        {
            Debug.LogError ("== cs_ns_fever_loykrathong feverAnimEnd ==");
        }	
        if (_obj_fever_label.transform.childCount > 0) 
        {
            GameObject item = _obj_fever_label.transform.GetChild (0).gameObject;
            item.transform.parent = null;
            Object.Destroy (item.gameObject);
        }
        gameObject.SetActive (false);

        if (cb_feverFinish != null) 
        {
            cb_feverFinish ();
        }
    }

    public override void playFull(int full_type, GameObject prize_object)
    {
        // The flag is set before delegating, so the base implementation sees false for this
        // variant.
        _isShowFullBg = false;
        base.playFull (full_type, prize_object);
    }
}
