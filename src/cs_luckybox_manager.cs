/*
 * Swaps the sprites of a treasure box to the atlas held in a per-level asset bundle.
 * dlAndChangeBoxAtlas unloads the previous bundle and then starts the loadBoxLvAssetbundle
 * coroutine. The coroutine gets the bundle's version from cs_xml_data and downloads the bundle
 * with that version. It takes the first asset whose name contains the download name, reads its
 * UIAtlas and reassigns the five inspector-linked sprites. Any failure builds an error text, which
 * is queued to the message manager after a half-second wait. Start only logs which sprite
 * references are missing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// lucky box 管理.
/// </summary>
public class cs_luckybox_manager : MonoBehaviour 
{
	/// <summary>
	/// Kept so that clear can unload it before the next level's bundle loads.
	/// </summary>
	private AssetBundle _curAsset = null;
	
	public UISprite	_boxSprite 		= null;
	public UISprite _boxShineSprite = null;	
	public UISprite _fgLightSprite 	= null;
	public UISprite _bgLightSprite 	= null;
	public UISprite _openLightSprite= null;
	
	// Use this for initialization
	public void init () 
	{
		
	}	

	// Use this for initialization
	void Start()
	{
		//檢查UISprite們
		if(_boxSprite == null)
		{
			Debug.LogError("請把寶箱物件拖進來");
		}
		if(_boxShineSprite == null)
		{
			Debug.LogError("請把寶箱底下的光物件拖進來");
		}
		if(_fgLightSprite == null)
		{
			Debug.LogError("請把寶箱打開後的閃光(前)物件拖進來");
		}
		if(_bgLightSprite == null)
		{
			Debug.LogError("請把寶箱打開後的閃光(後)物件拖進來");
		}
		if(_openLightSprite == null)
		{
			Debug.LogError("請把寶箱打開時的閃光物件拖進來");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}   

	//----breif  依boxlv 取得寶箱素材,並切換
	public void dlAndChangeBoxAtlas(int boxlv)
	{
		clear();
		// clear runs first, so the old bundle is released before the new download starts.
		StartCoroutine("loadBoxLvAssetbundle", boxlv);
	}
	
	//----get luckybox assetbundle
	private IEnumerator loadBoxLvAssetbundle(int boxlv)
	{	
		string error_msg = string.Empty;
		// For example, boxlv 3 gives "_luckybox_boxlv3_2dui" and the asset file
		// "_luckybox_boxlv3_2dui.asset".
		string download_name = string.Format("_luckybox_boxlv{0}_2dui", boxlv);
		int download_ver = -1;
		
		if (GameConfig.DEBUG)
			Debug.LogWarning("loadBoxLvAssetbundle, download_name" + download_name);
		
		download_ver = cs_xml_data.getInstance.getVer(download_name);
		string asset_name = string.Format("{0}.asset", download_name);
		string path = cs_main.getInstance.getCsAM.getCommonPath(asset_name, download_ver);
		
		//--檢查版號
		if(download_ver == -1)
		{
			error_msg = string.Format("luckybox等級版號錯誤[{0}]/[{1}]\n", boxlv, download_ver + ", download_name = " + download_name);		
		}
		else
		{
			// The version number is passed to Unity's bundle cache, and a CRC of 0 turns off the
			// CRC check.
			using (var www = UnityEngine.Networking.UnityWebRequest.GetAssetBundle(path, (uint)download_ver, 0))
			{
				yield return www.Send();
				
				// Any HTTP status of 400 or more counts as a failure, even when no transport error
				// is reported.
				if(www.isError || www.responseCode >= 400)
				{
					Debug.LogError(string.Format("load luckybox assetbundle failed, error: {0}, response code: {1}, lv: {2}", www.error, www.responseCode, boxlv));
					error_msg = string.Format("luckybox等級載入失敗[{0}]/[{1}]\n", boxlv, www.error);
				}
				else
				{
					_curAsset = UnityEngine.Networking.DownloadHandlerAssetBundle.GetContent(www);
					// find the real asset name of the ui. 
					string assetName = "ui_name not found in asset bundle";
					string[] names = _curAsset.GetAllAssetNames();
					for (int i = 0; i < names.Length; i++)
					{
						if (names[i].Contains(download_name))
						{
							assetName = names[i];
							break;
						}
					}
										
					// get game object
					GameObject obj = _curAsset.LoadAsset(assetName) as GameObject;
					if(obj == null)
					{
						Debug.LogWarning(download_name + " load failed.");
					}
					
					// get atlas
					yield return obj;			
					UIAtlas atlas = obj != null ? obj.GetComponent<UIAtlas>() : null;
					if (atlas != null)
					{						
						// Every level's atlas must contain these same sprite names; missing names
						// are not checked.
						changeAtlas(atlas, _boxSprite, string.Format("chest01_0004", boxlv), true);
						changeAtlas(atlas, _boxShineSprite, "fx_flash", true);
						changeAtlas(atlas, _fgLightSprite, "fx_shine0001", true);
						changeAtlas(atlas, _bgLightSprite, "fx_ray01", false);	//因為fx_atlas那邊是將aspect ratio縮小,如果用pixelperfect會需要放大兩倍尺寸
						changeAtlas(atlas, _openLightSprite, "fx_ray02", false);
					}
				}
			}
		}
		// The wait runs on every path, success or failure, before the message step.
		yield return new WaitForSeconds(0.5f);
		
		//------show error message
		if (!string.IsNullOrEmpty(error_msg))
		{
			ArrayList args_list = new ArrayList();
			// Arguments for message type 1: a leading 0, text id 4003, a flag, and the error text
			// wrapped in an object array as format arguments.
			args_list.Add(0);
			args_list.Add(4003);												// 訊息文字ID
			args_list.Add(true);												// 斷線訊息
			args_list.Add(new object[]{error_msg});
			cs_main.getInstance.getCsMM.addMessage(1, args_list, MsgUniqueType.NORMAL);
			yield return null;
		}
		else
		{
			if(GameConfig.DEBUG == true)
				Debug.LogWarning("luckyBoxlv bundle load over");
		}
	}

	// 換atlas
	void changeAtlas(UIAtlas atlas, UISprite sprite, string spriteName, bool pixelPerfect = true)
	{           
		// Resets fill, type and invert so that settings from an earlier atlas don't carry over.
		// The sprite must not be null; Start only logs missing references.
		sprite.atlas = atlas;                                                                        
		sprite.spriteName = spriteName;
		sprite.type = UIBasicSprite.Type.Simple;
		sprite.centerType = UIBasicSprite.AdvancedType.Sliced;
		sprite.fillAmount = 1;
		sprite.fillDirection = UIBasicSprite.FillDirection.Radial360;
		sprite.invert = false;
		
		if(pixelPerfect)
		{
			sprite.MakePixelPerfect();
		}
	}
	
	public void clear()
	{
		// unloadall assetbundle
		if (_curAsset != null)
		{
			if (GameConfig.DEBUG)
				Debug.LogWarning("_curAsset Unload " + _curAsset);
			// Unload(true) also destroys the objects loaded from the bundle, including the atlas
			// the sprites currently point at.
			_curAsset.Unload(true);
		}
	}
}
