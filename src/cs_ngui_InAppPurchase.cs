/*
 * Runs the in-app purchase window. NOTIFY_SHOW_IAP destroys any previous rows, shows the _remove
 * object and makes the window visible. NOTIFY_UPDATE_IAP then builds the rows for the given
 * product ids, plus an optional rewarded-video row above or below them. Clicks on a product row
 * start a purchase, and clicks on the video row play a rewarded video. The close button or
 * NOTIFY_HIDE_IAP clears the rows and hides the window.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Holoville.HOTween.Plugins;
using Holoville.HOTween;

public sealed class cs_ngui_InAppPurchase : cs_ngui_base 
{
	public class PurchaseInfo
	{
		public GameObject	root;
		public GameObject	btn;
		public GameObject	onSale;
		
		public UILabel btn_lab;
		public UILabel detailed;
		public UILabel detailed_2;
		public UILabel total;
		
		public string product_id;
		
		/// <summary>
		/// Looks up the row's child widgets first. If either data object is null it returns there,
		/// leaving the labels as authored and product_id null. The total is rounded as
		/// nTotalBuyCount × (100 + VIP PayScale) / 100. For example, 1000 with PayScale 10 gives
		/// 1100. Math.Round rounds halves to even, so 1005 at 10% (1105.5) gives 1106.
		/// </summary>
		public PurchaseInfo (GameObject obj, cs_purchase_data item_data, cs_store_product purchase_data)
		{
			this.root = obj;
			this.btn = this.root.transform.Find ("button").gameObject;
			this.onSale = this.root.transform.Find ("sprite_is_on_sale").gameObject;
			
			this.btn_lab = this.root.transform.Find ("button/label").GetComponent <UILabel> ();
			this.detailed =  this.root.transform.Find ("label_detailed").GetComponent <UILabel> ();
			this.detailed_2 = this.root.transform.Find ("label_detailed_2").GetComponent <UILabel> ();
			this.total = this.root.transform.Find ("label_total").GetComponent <UILabel> ();

			if (item_data == null || purchase_data == null) return;

			var vip_data = cs_xml_data.getInstance.getVipData (cs_player_self_data.getInstance.vip_level);
			int vip_bonus = vip_data.PayScale;
			
			this.detailed.text = GMethod.conversionCashPoint ((double)item_data.nBuyCount, 3, ",");
			this.detailed_2.text = getDetailedMessage (item_data.nBuyBonus, vip_bonus);
			
			double total_num = System.Math.Round ((double)item_data.nTotalBuyCount * (100 + vip_bonus) / 100);
			
			this.total.text = GMethod.conversionCashPoint (total_num, 3, ",");
			
			// is on sale
			this.onSale.SetActive (item_data.bIsOnSale);

			this.btn_lab.text = purchase_data.price;

			this.product_id = purchase_data.productId;
		}
		
		/// <summary>
		/// Bonus 20 and VIP 10 give "+ 20% + VIP 10%".
		/// </summary>
		public string getDetailedMessage (int bouns, int vip)
		{
			return string.Format ("+ {0}% + VIP {1}%", bouns, vip);
		}		
	}

	/// <summary>
	/// One rewarded-video row. On construction it shows the label pair for the current language and
	/// the red-point count.
	/// </summary>
	public class AdvertisingPurchaseInfo
	{
		GameObject	_root;
		GameObject	_btn;
		int			_advertisers;
		
		GameObject _labelEN;
		GameObject _labelCH;
		GameObject _labelDetailedEN;
		GameObject _labelDetailedCH;

		GameObject _labelRedpoint;
		GameObject _spriteRedPoint;

		public AdvertisingPurchaseInfo (GameObject obj, int advertisers)
		{
			_root = obj;
			_btn = _root.transform.Find ("button").gameObject;
			
			_advertisers = advertisers;

			_labelEN 			= _root.transform.Find ("label_EN").gameObject;
			_labelCH 			= _root.transform.Find ("label_CH").gameObject;
			_labelDetailedEN	= _root.transform.Find ("label_detailed_EN").gameObject;
			_labelDetailedCH	= _root.transform.Find ("label_detailed_CH").gameObject;

			_labelRedpoint = _root.transform.Find ("label_redpoint").gameObject;
			_spriteRedPoint = _root.transform.Find ("sprite_red_point").gameObject;

			SetLanguageLabel ();
			SetRemainingRewardedVideoNum ();
		}

		public GameObject Root
		{
			get { return _root; }
		}

		public GameObject Btn
		{
			get { return _btn; }
		}

		public int Advertisers
		{
			get { return _advertisers; }
		}

		/// <summary>
		/// All four labels are hidden first, so exactly one language pair ends up active. "Chinese"
		/// and "Simplified" select the CH labels; every other language selects EN.
		/// </summary>
		void SetLanguageLabel ()
		{
			HideAllLanguageLabel ();

			if ("Chinese" == Localization.language || "Simplified" == Localization.language)
			{
				ShowChineseLabel ();
			}
			else
			{
				ShowEnglishLabel ();
			}			
		}

		void ShowChineseLabel ()
		{
			_labelCH.SetActive (true);
			_labelDetailedCH.SetActive (true);
		}

		void ShowEnglishLabel ()
		{
			_labelEN.SetActive (true);
			_labelDetailedEN.SetActive (true);
		}

		void HideAllLanguageLabel ()
		{
			_labelCH.SetActive (false);
			_labelDetailedCH.SetActive (false);
			_labelEN.SetActive (false);
			_labelDetailedEN.SetActive (false);
		}

		/// <summary>
		/// The red point and its count appear only when the remaining rewarded-video count is
		/// positive; zero or less leaves both hidden.
		/// </summary>
		public void SetRemainingRewardedVideoNum ()
		{
			_labelRedpoint.SetActive (false);
			_spriteRedPoint.SetActive (false);

			int remaining_rewarded_video_num = cs_main.getInstance.getCsADM.RewardedVideoNum;
			if (0 < remaining_rewarded_video_num)
			{
				_labelRedpoint.SetActive (true);
				_spriteRedPoint.SetActive (true);
				_labelRedpoint.GetComponent<UILabel>().text = remaining_rewarded_video_num.ToString ();
			}
		}
	}
	
	GameObject _btn_x;

	GameObject _remove;

	List<PurchaseInfo> _purchase_info;
	List<AdvertisingPurchaseInfo> _advertising_purchase_info;

	/// <summary>
	/// Row n sits at y = _initPos - n × _heightGap, so the third row (n = 2) is at -80 - 324 =
	/// -404.
	/// </summary>
	int _heightGap = 162;   // 40 * 3 + 42 
	int _initPos = -80;

	public cs_ngui_InAppPurchase () : base (false, false)
	{
		this._prefabName = "share/panel_InAppPurchase";
		this._pixelPerfect = false;

		base.attachObesrvCb (CommonObs.Instance);
	}

	/// <summary>
	/// Binds the close button, shows _remove while there are no rows, and starts hidden until
	/// NOTIFY_SHOW_IAP arrives.
	/// </summary>
	protected override void V_Create ()
	{
		this._btn_x = this.bindGameObject ("content/button_x");

		this._remove = this.bindGameObject ("remove");
		this._remove.SetActive (true);
		this.createBunnyGirlInCircle(this._remove, 30);

		this.setOrder (DefNguiOrder.IN_APP_PURCHASE);
		this.visible = false;
	}

	/// <summary>
	/// The close button plays the hide animation and clears the rows in its callback. Meanwhile, if
	/// a first-payment prompt applies, it is requested. A product click calls readyPurchaseProduct
	/// with the row's product_id and -1. A video-row click whose Advertisers value is -1 shows the
	/// rewarded video, and closes the window if IsShowRewardVido is then true. Every click returns
	/// true.
	/// </summary>
	protected override bool V_OnNguiWndEvent (aNguiEvent e)
	{
		if(e.evnetType == NguiEventType.onClick)
		{
			if(e.fromGameObj.Equals(this._btn_x))
			{
				GMethod.hideMsg(_panelGameObj, delegate(HOTweenAnimEvent e2){
					this.clearIapMenu();
				});

				// 開啟首充提示視窗
				cs_player_self_data player_data = cs_player_self_data.getInstance;
				if (null != player_data)
				{
					if (player_data.isOpenFirstpay()) {cs_main.getInstance.getCsIAP.requestFirstPayment();}
				}
			}
			else
			{

				if(this._purchase_info != null)
				{
					for(int i = 0; i < this._purchase_info.Count; i++)
					{
						if(e.fromGameObj.Equals(this._purchase_info[i].btn))
						{
							cs_main.getInstance.getCsIAP.readyPurchaseProduct(this._purchase_info[i].product_id, -1);

							return true;
						}
					}
				}

				if(this._advertising_purchase_info != null)
				{
					for(int i = 0; i < this._advertising_purchase_info.Count; i++)
					{
						if(e.fromGameObj.Equals(this._advertising_purchase_info[i].Btn))
						{
							if (null != cs_main.getInstance.getCsADM)
							{
								int convert_to_coin_if_value_is_negative_one = this._advertising_purchase_info[i].Advertisers;
								if (-1 == convert_to_coin_if_value_is_negative_one)
								{
									cs_main.getInstance.getCsADM.ShowRewardedVideo ();
									if (cs_main.getInstance.getCsADM.IsShowRewardVido)
									{
										GMethod.hideMsg(_panelGameObj, delegate(HOTweenAnimEvent e2){
											this.clearIapMenu();
										});
									}
								}
							}
						}
					}
				}
			}

			return true;
		}
		
		return false;		
	}

	/// <summary>
	/// Show resets and reveals the window, hide clears it, and update builds rows from args[0]
	/// (product ids) and args[1] (activities name).
	/// </summary>
	protected override void V_OnNguiBridge (Subject suject, int notify_kind, ArrayList args)
	{
		if(suject.getSubjectKind() == SubjectKind.COMMON)
		{
			switch(notify_kind)
			{
			    case CommonObs.NOTIFY_SHOW_IAP:
				{
					this.initInAppPurchase();
					this.visible = true;
				}
				break;
					
				case CommonObs.NOTIFY_HIDE_IAP:
			    {
					this.clearIapMenu();
				}
				break;

				case CommonObs.NOTIFY_UPDATE_IAP:
			    {
					this.createInAppPurchase((int[])args[0], (string)args[1]);
				}
				break;
			}
		}
	}
	
	protected override void V_postVisible(bool isVisible)
	{
		this._panelGameObj.SetActive (isVisible);
	}
	
	protected override void V_Destroy ()
	{
		
	}

	/// <summary>
	/// Existing rows are destroyed only by initInAppPurchase, so a show or clear must precede each
	/// build. index counts rows. The video row goes first when IsADTopPosition is true and last
	/// otherwise, and products are listed only when GameConfig.OPEN_TARGET is 0. For example, a
	/// video row plus 6 products makes 7 rows, giving a content height of 7 × 162 = 1134.
	/// </summary>
	private void createInAppPurchase (int[] id, string activities_name)
	{
		GameObject parent = this.bindGameObject ("content/iap_content/Scroll_InAppPurchase/content");
		
		var player_data = cs_player_self_data.getInstance;
		if (player_data == null) return;
		
		int index = 0;
	
		this._purchase_info = new List<PurchaseInfo> ();
		if (true == cs_main.getInstance.getCsADM.IsRunAD && true == cs_main.getInstance.getCsADM.IsADTopPosition)
		{
			this._advertising_purchase_info = new List<AdvertisingPurchaseInfo> ();
			this.createAdvertisingPurchaseList(parent, index, -1, "_prefab/ngui/list_InAppPurchase_AD");			
			++index;
		}

		if (0 == GameConfig.OPEN_TARGET)
		{
			this.createPurchaseList (id, parent, index);
			index += id.Length;		
		}

		if (true == cs_main.getInstance.getCsADM.IsRunAD && false == cs_main.getInstance.getCsADM.IsADTopPosition)
		{
			this._advertising_purchase_info = new List<AdvertisingPurchaseInfo> ();
			this.createAdvertisingPurchaseList(parent, index, -1, "_prefab/ngui/list_InAppPurchase_AD");			
			++index;
		}

		UIWidget cont_widget = parent.GetComponent <UIWidget> ();
		cont_widget.height = index * this._heightGap;
		cont_widget.ResizeCollider ();

		if(this._remove != null)
		{
			this._remove.SetActive(false);
		}

		GMethod.showMsg(_panelGameObj, delegate(HOTweenAnimEvent e){
			return;		
		});
	}

	/// <summary>
	/// Even row indexes hide sprite_bg, so backgrounds alternate down the list. A rewarded video is
	/// preloaded even if the prefab fails to load.
	/// </summary>
	private void createAdvertisingPurchaseList (GameObject parent, float index, int advertisers, string prefab_path, string label_text = "", string btn_text = "")
	{
		Debug.Log ("createAdvertisingPurchaseList : " + index);
		
		GameObject prefab = GMethod.loadPrefab (prefab_path);
		if (prefab != null)
		{
			GameObject temp = GameObject.Instantiate (prefab) as GameObject;
			temp.transform.parent = parent.transform;
			temp.transform.localScale = Vector3.one; 
			temp.transform.localPosition = new Vector3 (0, this._initPos - index * this._heightGap, 0);

			if (index % 2 == 0)
			{
				temp.transform.Find("sprite_bg").gameObject.SetActive(false);
			}

			// store the info in structure		
			AdvertisingPurchaseInfo info = new AdvertisingPurchaseInfo (temp, advertisers);								
			this._advertising_purchase_info.Add (info);
		}

		cs_main.getInstance.getCsADM.PreloadingRewardedVideo ();
	}

	/// <summary>
	/// Product i is placed at row index + i, so it continues below a top video row. Background
	/// alternation uses the same combined row number. The switch picks a coin-stack sprite by
	/// product id, and ids not listed get stack 8.
	/// </summary>
	private void createPurchaseList (int[] id, GameObject parent, int index = 0)
	{
		var prefab = GMethod.loadPrefab ("_prefab/ngui/list_InAppPurchase");
		
		if (prefab != null)
		{
			for (int i = 0, i_max = id.Length; i < i_max; ++i)
			{
				GameObject temp = GameObject.Instantiate (prefab) as GameObject;
				temp.transform.parent = parent.transform;
				temp.transform.localScale = prefab.transform.localScale;
				temp.transform.localPosition = new Vector3 (0, this._initPos - index * this._heightGap - this._heightGap * i, 0);
				temp.transform.localRotation = prefab.transform.localRotation;
				
				if ((i + index) % 2 == 0)
				{
					temp.transform.Find("sprite_bg").gameObject.SetActive(false);
				}

				// store the info in structure		
				var info = new cs_ngui_InAppPurchase.PurchaseInfo (temp,
				                                                   cs_main.getInstance.getCsIAP.getItemData (id[i]),
				                                                   cs_main.getInstance.getCsIAP.getPurchaseData (id[i]));

				switch (id[i])
				{
				case 35:
					temp.transform.Find ("sprite_coin_stack_1").gameObject.SetActive (true);
					break;

				case 179:
					temp.transform.Find ("sprite_coin_stack_3").gameObject.SetActive (true);
					break;

				case 349:
					temp.transform.Find ("sprite_coin_stack_3").gameObject.SetActive (true);
					break;

				case 879:
					temp.transform.Find ("sprite_coin_stack_5").gameObject.SetActive (true);
					break;

				case 1650:
					temp.transform.Find ("sprite_coin_stack_5").gameObject.SetActive (true);
					break;

				case 3500:
					temp.transform.Find ("sprite_coin_stack_8").gameObject.SetActive (true);
					break;

				case 6500:
					temp.transform.Find ("sprite_coin_stack_8").gameObject.SetActive (true);
					break;

				default:
					temp.transform.Find ("sprite_coin_stack_8").gameObject.SetActive (true);
					break;
				}
				this._purchase_info.Add (info);
			}
		}
	}

	/// <summary>
	/// Destroys all row objects and nulls both lists, so the click handler skips them until the
	/// next build. It then shows _remove again.
	/// </summary>
	private void initInAppPurchase ()
	{
		if (this._purchase_info != null)
		{
			for (int i = 0; i < this._purchase_info.Count; ++i)
			{
				UnityEngine.Object.Destroy(this._purchase_info[i].root);
			}
			this._purchase_info.Clear ();
			this._purchase_info = null;
		}
		
		if (this._advertising_purchase_info != null)
		{
			for (int i = 0; i < this._advertising_purchase_info.Count; ++i)
			{
				UnityEngine.Object.Destroy(this._advertising_purchase_info[i].Root);
			}
			this._advertising_purchase_info.Clear ();
			this._advertising_purchase_info = null;
		}

		this._remove.SetActive (true);
	}

	/// <summary>
	/// Used as the hide callback and for NOTIFY_HIDE_IAP: it removes the rows, then hides the
	/// window.
	/// </summary>
	private void clearIapMenu ()
	{
		this.initInAppPurchase ();
		this.visible = false;
	}
}
