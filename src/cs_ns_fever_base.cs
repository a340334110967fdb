/*
 * Base class for fever effects: subclasses supply create, init and playFever, and this class runs
 * a full-screen prize display. fullInit must come first, since it builds a half-scale panel under
 * the given anchor and hides it. playFull and playFull_SM2Anim clone a prize or SM2 object into
 * the panel's image slot, show the anchor, and move every active child to layer 30 with the fever
 * render order. clearFull hides the anchor and destroys the first clone, and clear does the same
 * for _sm2ObjParent, which this class never assigns.
 */
using UnityEngine;
using Holoville.HOTween;

public abstract class cs_ns_fever_base : MonoBehaviour {
	public delegate void DelegateFinished();
	public DelegateFinished cb_feverFinish;

	// 全畫面效果用
	protected GameObject _sm2ObjParent_full;
	protected GameObject _obj_fullAnchor;
    protected GameObject _obj_imgBg;
    /// <summary>
    /// When set, full types 7 to 13 also show the image background; this class only ever sets it to
    /// false, in fullInit.
    /// </summary>
    protected bool _isShowFullBg;

	// 特獎效果用
	protected GameObject _sm2ObjParent;

	public abstract void create();
	public abstract void init();
	public abstract void playFever(int fever_type, GameObject prize_object);
	
	/// <summary>
	/// Must run before playFull, playFull_SM2Anim and clearFull, because all three use the anchor
	/// and the slots found here. The panel is placed at (-70, 20, -10) at half scale, and both the
	/// background and the anchor start hidden.
	/// </summary>
	public virtual void fullInit(GameObject obj_parent) {
		_obj_fullAnchor = obj_parent;
		
		string s_path = "_prefab/sm2/inGame/panel_nineSquare_overall";
		
		GameObject prefab = ResourcesBundleLoader.Load(s_path , typeof(GameObject)) as GameObject;
		GameObject obj_newSm2 = GameObject.Instantiate(prefab) as GameObject;
		obj_newSm2.transform.parent = _obj_fullAnchor.transform; // 設定成4:3的容器
		obj_newSm2.transform.localPosition = new Vector3(-70, 20 , -10);
		obj_newSm2.transform.localScale = new Vector3(0.5f,0.5f,0.5f);

        // 取出全畫面圖標的背景
        _obj_imgBg = obj_newSm2.transform.Find("scale/sprite_imageBg").gameObject;
        _obj_imgBg.SetActive(false);
		_sm2ObjParent_full = obj_newSm2.transform.Find("scale/sprite_image").gameObject;

        _isShowFullBg = false;

        _obj_fullAnchor.SetActive(false);
	}


    /// <summary>
    /// Type 1 clones the prize's normal_fruit child and plays nothing. Any other type clones its
    /// normal child and hides the background. Types 2 to 13 then play animation 0 with a second
    /// argument of full_type - 2, so type 5 gives PlayAnim(0, 3); other types play nothing. Types 7
    /// to 13 also show the background when _isShowFullBg is set.
    /// </summary>
    public virtual void playFull(int full_type, GameObject prize_object) {
		_obj_fullAnchor.SetActive(true);

		GameObject ts_obj;
        GameObject obj_CheckNull = null;
        if (full_type == 1) {
			obj_CheckNull = prize_object.transform.Find("normal_fruit").gameObject;
			ts_obj = GameObject.Instantiate(obj_CheckNull) as GameObject;
		} else {
			obj_CheckNull = prize_object.transform.Find("normal").gameObject;
			ts_obj = GameObject.Instantiate(obj_CheckNull) as GameObject;
			PackedSprite ps_now = ts_obj.GetComponent<PackedSprite>();

            _obj_imgBg.SetActive(false);

			switch (full_type) {
			case 2 :
				ps_now.PlayAnim(0,0);
				break;
			case 3 :
				ps_now.PlayAnim(0,1);
				break;
			case 4 :
				ps_now.PlayAnim(0,2);
				break;
			case 5 :
				ps_now.PlayAnim(0,3);
				break;
			case 6 :
				ps_now.PlayAnim(0,4);
				break;
			case 7 :
                    if (_isShowFullBg) {
                        _obj_imgBg.SetActive(true);
                    }
                    ps_now.PlayAnim(0,5);
				break;
			case 8 :
                    if (_isShowFullBg) {
                        _obj_imgBg.SetActive(true);
                    }
                    ps_now.PlayAnim(0,6);
				break;
			case 9 :
                    if (_isShowFullBg) {
                        _obj_imgBg.SetActive(true);
                    }
                    ps_now.PlayAnim(0,7);
				break;
			case 10 :
                    if (_isShowFullBg) {
                        _obj_imgBg.SetActive(true);
                    }
                    ps_now.PlayAnim(0,8);
				break;
			case 11 :
                    if (_isShowFullBg) {
                        _obj_imgBg.SetActive(true);
                    }
                    ps_now.PlayAnim(0,9);
				break;
			case 12 :
                    if (_isShowFullBg) {
                        _obj_imgBg.SetActive(true);
                    }
                    ps_now.PlayAnim(0,10);
				break;
			case 13 :
                    if (_isShowFullBg) {
                        _obj_imgBg.SetActive(true);
                    }
                    ps_now.PlayAnim(0,11);
				break;
			default :
				break;
			}

		}
		// The clone starts at 0.1 scale, and the sequence grows it to 1.2 in 0.25 s, then settles
		// it to 0.89 in 0.1 s.
		ts_obj.transform.parent = _sm2ObjParent_full.transform;
		ts_obj.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		ts_obj.transform.localPosition = Vector3.zero;

		// 呼叫播放動畫
		Sequence quenceBeat = new Sequence(new SequenceParms());
		quenceBeat.Append(HOTween.To(ts_obj.gameObject.transform, 
		                             0.25f, 
		                             new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Ease(EaseType.EaseOutCubic) 
		                             ));
		quenceBeat.Append(HOTween.To(ts_obj.gameObject.transform,
		                             0.10f,
		                             new TweenParms().Prop("localScale", new Vector3(0.89f, 0.89f, 0.89f)).Ease(EaseType.EaseOutBack))
		                  );
		quenceBeat.Play();
		
		// Called after parenting so the new clone is included in the layer and render-queue pass.
		setFullSM2ToNgui();
    }

    /// <summary>
    /// Shows an SM2 object's own animation unscaled at (22, 1, 0). Without a PackedSprite it logs
    /// an error and leaves the clone on its original layer.
    /// </summary>
    public void playFull_SM2Anim(GameObject sm2Obj) {
        _obj_fullAnchor.SetActive(true);

        GameObject ts_obj = GameObject.Instantiate(sm2Obj) as GameObject;
        ts_obj.transform.parent = _sm2ObjParent_full.transform;
        ts_obj.transform.localScale = Vector3.one;
        ts_obj.transform.localPosition = new Vector3(22, 1, 0);

        PackedSprite pSprite = ts_obj.GetComponent<PackedSprite>();
        if (pSprite != null) {
            pSprite.PlayAnim(0);
            setFullSM2ToNgui();
        } else {
            Debug.LogError("sm2Obj: " + sm2Obj.name + " 沒有 PackedSprite script");
        }
    }

    protected void setFullSM2ToNgui() {
        // GetComponentsInChildren without true skips inactive objects, which is why the callers
        // activate the anchor first; the anchor itself is included.
        Transform[] ts_arrays = _obj_fullAnchor.GetComponentsInChildren<Transform>();
        for (int i = 0; i < ts_arrays.Length; i++) {
            ts_arrays[i].gameObject.layer = 30;
            GMethod.SM2AdjustRenderQueue(ts_arrays[i].gameObject, DefNguiOrder.NINESQUARE_FEVERGET, 1);
        }
    }

    public void clear() {
		// Only the first child is removed. It is detached first because Destroy takes effect at
		// the end of the frame, and until then the child would still count in childCount.
		if (_sm2ObjParent != null && _sm2ObjParent.transform.childCount > 0) {
			GameObject obj_childNow = _sm2ObjParent.transform.GetChild(0).gameObject;
			obj_childNow.transform.parent = null;
			GameObject.Destroy(obj_childNow.gameObject);
		}
    }

	public void clearFull() {
		// The anchor is hidden even when the slot holds no clone.
		_obj_fullAnchor.SetActive (false);
		if (_sm2ObjParent_full != null && _sm2ObjParent_full.transform.childCount > 0) {
			GameObject obj_childNow = _sm2ObjParent_full.transform.GetChild(0).gameObject;
			obj_childNow.transform.parent = null;
			GameObject.Destroy(obj_childNow.gameObject);
		}
	}
}
