/*
 * On Start, it finds an atlas prefab by name through the main asset manager and applies the fill
 * settings from the inspector to this object's UISprite. It returns quietly when there is no name,
 * no main instance or no UIAtlas on the prefab, and it logs an error only when the prefab is
 * missing.
 */
using UnityEngine;

/*貼圖管理*/
public class cs_uiasset_sprite : MonoBehaviour
{
    public string atlas_name = string.Empty;            //指定UIAtlas
    public UIBasicSprite.Type sprite_type;     //貼圖類型
    public float fill_amount = 1f;                       //填滿貼圖的單位 0f ~ 1f
    public UIBasicSprite.FillDirection fill_direction = UIBasicSprite.FillDirection.Radial360;   //貼圖規則
    public bool fill_invert = false;                     //填滿貼圖規則是否反向製作

	// Use this for initialization
	void Start()
    {
        if (string.IsNullOrEmpty(atlas_name))
            return;

        if (cs_main.getInstance == null)
            return;

        GameObject _prefab = cs_main.getInstance.getCsAM.getUIAssetbundle(atlas_name);
        if (_prefab == null)
        {
            UnityEngine.Debug.LogError("未知的UI : " + atlas_name);
            return;
        }

        UIAtlas _atlas = _prefab.GetComponent<UIAtlas>();
        if (_atlas == null)
            return;

        UISprite _sp = gameObject.GetComponent<UISprite>();
        _sp.atlas = _atlas;                 //設定貼圖集
        _sp.type = sprite_type;             //設定貼圖類型
        // The center type is set to Sliced for every sprite, whatever value sprite_type holds.
        _sp.centerType = UIBasicSprite.AdvancedType.Sliced; //填滿貼圖的狀態
        _sp.fillAmount = fill_amount;       //填滿貼圖的單位 0 ~ 1
        _sp.fillDirection = fill_direction; //填滿貼圖方向
        _sp.invert = fill_invert;           //貼圖是否反向填滿
        _sp.MakePixelPerfect();             //將貼圖轉正
    }
}
