/*
 * Configures the sibling UISprite at start from inspector settings, loading its atlas by name
 * through the cs_main instance, then removes itself so the setup runs once.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
[AddComponentMenu("NGUI/UI/Sprite MultiLang")]
public class UISprite_MultiLang : MonoBehaviour
{
	public UIBasicSprite.Type				sprite_type;
	public bool 							fill_invert			= false;
	
	public string 							atlas_name			= string.Empty;
	public bool								isBindSpriteName	= true;
	public string							sprite_name			= string.Empty;
	public bool								isMakePixelPerfect	= true;
	public float							fill_amount			= 1.0f;
	public UIBasicSprite.FillDirection		fill_direction		= UIBasicSprite.FillDirection.Radial360;
	void Start()
	{
		// Without an atlas name or a cs_main instance the sprite is left untouched and this
		// component stays attached.
		if( string.IsNullOrEmpty(atlas_name) )
			return; 
			
		if( cs_main.getInstance==null )
			return;
		
		GameObject _UI = cs_main.getInstance.getCsAM.getUIAssetbundle(atlas_name);
		if( _UI==null )
		{
			Debug.LogError("未知的UI : "+atlas_name );	
			Debug.LogError("呼叫的物件為 : "+this.name );	
			return;
		}
			
		UIAtlas _ui_atlas = _UI.GetComponent<UIAtlas>();
		if (_ui_atlas == null) {
			return;	
		}


		UISprite _ui_sprite = this.gameObject.GetComponent<UISprite>();
		if( string.IsNullOrEmpty(sprite_name)==false )
		{
			// An empty sprite_name keeps whatever sprite name the UISprite already had.
			_ui_sprite.spriteName = sprite_name;
		}
			
		_ui_sprite.atlas = _ui_atlas;
		_ui_sprite.type = sprite_type;
		// The center type is set to Sliced whatever sprite_type is chosen.
		_ui_sprite.centerType = UIBasicSprite.AdvancedType.Sliced;

		_ui_sprite.fillAmount = fill_amount;
		_ui_sprite.fillDirection = fill_direction;
		_ui_sprite.invert = fill_invert;
		
		if( isMakePixelPerfect )
		{
			_ui_sprite.MakePixelPerfect();
		}
		
		// Only this component is destroyed and the configured UISprite stays; this point is
		// reached only when every lookup above succeeded.
		Destroy(this);
	} 
}
