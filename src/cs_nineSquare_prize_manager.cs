/*
 * Shows win effects for a nine-square table: nine line frames, a coin burst prefab, an overall
 * prize panel and a set of jackpot icon animations. Start must run before any show method, because
 * it builds the frame array and loads both prefabs. showCoin creates a new effect_coin clone and
 * turns on the particles for its tier; with a time given, a coroutine later stops their looping
 * and destroys the clone. showOverall creates a panel that pops in a copy of a child of the given
 * object. hideEffect clears all of these at once, and the jackpot icons hide themselves when an
 * animation completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;


public class cs_nineSquare_prize_manager : MonoBehaviour {
	/// <summary>
	/// Children frame0 to frame8, one for each line id, all hidden at Start.
	/// </summary>
	private GameObject[] _prize_buffer;
	
	private GameObject _effect_coin_org;
	private GameObject _effect_coin;
	private GameObject _effect_firework;	//firework

	private GameObject _effect_diamond;		//gem
	private GameObject _effect_coin_gold;	//gold
	private GameObject _effect_coin_silver;		// silver
	private GameObject _effect_coin_copper;		// copper

	private GameObject _effect_coin_now_1;
	private GameObject _effect_coin_now_2;


	private GameObject _obj_overall_org;
	private GameObject _obj_overall;

	private GameObject _obj_img;

	private GameObject _obj_imgBg;

	/// <summary>
	/// -1 means no coin effect is playing; showCoin sets it and hideCoin puts it back.
	/// </summary>
	private int _coin_type = -1;
	private int _seat_id = -1;

	// jp anim
	private GameObject _obj_jp_anim;
	/// <summary>
	/// Built only when prize_object has an anim_jp child, each entry at the same index as its
	/// sprite in _ps_jpAnimList.
	/// </summary>
	private List<GameObject> _obj_jpAnchorList;
	private List<PackedSprite> _ps_jpAnimList;

	public int seatID{
		get{ return this._seat_id;}
		set{ this._seat_id=value;}
	}
	
	void Start () {
		int buffer_num = 9 ;
		_prize_buffer = new GameObject[buffer_num] ;



		for(int i = 0 ; i < buffer_num ; i ++ ){
			_prize_buffer[i] = transform.Find( "frame" + i ).gameObject;
			_prize_buffer[i].SetActive(false);
		}

		
		string path; 


		path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
		
		
		path = "_prefab/sm2/inGame/panel_nineSquare_overall";
		_obj_overall_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

		GameObject prizeObj = GameObject.Find("prize_object");
		// Without prize_object, Start returns early: both prefabs are loaded, but the jackpot
		// lists and _obj_jp_anim stay null.
		if(prizeObj == null)
		{
			Debug.LogError("ninesquare prize_object = null");
			return;
		}

		// Anchors anchor0 to anchor4 under jp_anim_anchor are each optional; every one found is
		// hidden and gets its own clone of anim_jp at its origin.
		if(GMethod.CheckChildInParent("anim_jp",prizeObj.transform))
		{
			_obj_jpAnchorList = new List<GameObject>();
			_ps_jpAnimList = new List<PackedSprite>();

			_obj_jp_anim = prizeObj.transform.Find("anim_jp").gameObject;
			for(int i = 0; i < 5; i++)
			{
				if(GMethod.CheckChildInParent("anchor"+i,transform.Find("jp_anim_anchor").transform))
				{
					GameObject temp = transform.Find("jp_anim_anchor/anchor"+i).gameObject;
					temp.SetActive(false);
					_obj_jpAnchorList.Add(temp);
					GameObject anim = (GameObject)GameObject.Instantiate(_obj_jp_anim);
					anim.transform.parent = temp.transform;
					anim.transform.localScale = Vector3.one;
					anim.transform.localPosition = Vector3.zero;
					_ps_jpAnimList.Add(anim.transform.GetComponent<PackedSprite>());
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Each id is used directly as an index into the nine frames, so it must lie in 0..8; frames
	/// already shown stay on.
	/// </summary>
	public void showPrize_frame ( int[] lind_id ){
		if ( lind_id == null ){
			return ;
		}
		for ( int i = 0 ; i < lind_id.Length ; i ++ ){
			_prize_buffer[lind_id[i]].SetActive(true);
		}
	}
	
	public void hiddenAllPrize_frame( ){
		for( int i = 0 ; i < _prize_buffer.Length ; i ++ ){
			_prize_buffer[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Each call creates a new effect_coin clone under this object; coinTime 0 or less leaves it
	/// playing until hideCoin or destroyCoin is called.
	/// </summary>
	public void showCoin( int coinType, float coinTime = 0 ){
		if ( GameConfig.DEBUG ){
		Debug.Log ( "showCoin : " + coinType + " (coinType)" ) ;
		}
		// -1 means no coin effect; a type other than 0..3 creates the clone with every particle
		// group off.
		if ( coinType == -1 ){
			return ;
		}
		
		if ( _effect_coin_org == null ){
			return ;
		}
		
		_coin_type = coinType ;
		_effect_coin = (GameObject)GameObject.Instantiate( _effect_coin_org ) ;
		_effect_coin.name = "effect_coin" ;
		_effect_coin.transform.parent = this.gameObject.transform ;
		if ( GameConfig.DEBUG ){
			Debug.Log ( _effect_coin.transform.parent ) ;
		}
		
		_effect_coin.transform.localPosition = new Vector3( 0, 73.333f, -200 ) ;
		_effect_coin.transform.localEulerAngles = Vector3.zero ;
		_effect_coin.transform.localScale = Vector3.one ;
		
		_effect_firework		= _effect_coin.transform.Find( "Particle_Firework" ).gameObject;	//firework
		
		_effect_diamond			= _effect_coin.transform.Find( "Particle_Diamond" ).gameObject;		//gem
		_effect_coin_gold		= _effect_coin.transform.Find( "Particle_CoinGold" ).gameObject;	//gold
		_effect_coin_silver		= _effect_coin.transform.Find( "Particle_CoinSilver" ).gameObject;		// silver
		_effect_coin_copper		= _effect_coin.transform.Find( "Particle_CoinCopper" ).gameObject;		// copper
		
		_effect_firework.SetActive(false);
		
		_effect_diamond.SetActive(false);
		_effect_coin_gold.SetActive(false);
		_effect_coin_silver.SetActive(false);
		_effect_coin_copper.SetActive(false);
		
		// Tiers: 0 copper, 1 silver, 2 gold with fireworks, 3 diamond with fireworks; hideCoin
		// uses the two saved groups.
		_effect_coin_now_1  = null;
		_effect_coin_now_2  = null;
		if ( this._coin_type == 0 ){
			_effect_coin_copper.SetActive(true);
			_effect_coin_now_1  = _effect_coin_copper;
		}
		else if ( this._coin_type == 1 ) {
			_effect_coin_silver.SetActive(true);
			_effect_coin_now_1  = _effect_coin_silver;
		}
		else if ( this._coin_type == 2 ) {
			_effect_coin_gold.SetActive(true);
			_effect_firework.SetActive(true);
			_effect_coin_now_1  = _effect_coin_gold;
			_effect_coin_now_2  = _effect_firework;
		}
		else if ( this._coin_type == 3 ) {
			_effect_diamond.SetActive(true);
			_effect_firework.SetActive(true);
			_effect_coin_now_1  = _effect_diamond;
			_effect_coin_now_2  = _effect_firework;
		}
		
		
		// The coroutine hides the coin after coinTime and destroys it 3 s later.
		if ( coinTime > 0 ) {
			StartCoroutine ( IEnumeratorCoin ( coinTime ) ) ;
		}
	}
	
	
	/// <summary>
	/// Turns off looping instead of deactivating, so particles already emitted finish their current
	/// cycle before the clone is destroyed.
	/// </summary>
	public void hideCoin( ){
		
		if ( _effect_coin == null ){
			return ;
		}
		if ( _effect_coin_now_1 == null ){
			return ;
		}
		ParticleSystem[] ps_ary_1 = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem> ( ) ;
		for ( int i = 0 ; i < ps_ary_1.Length ; i ++ ){
			ParticleSystem.MainModule main_1 = ps_ary_1[i].main ;
			main_1.loop = false ;
		}
		if ( _effect_coin_now_2 != null ){
			ParticleSystem[] ps_ary_2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem> ( ) ;
			for ( int i = 0 ; i < ps_ary_2.Length ; i ++ ){
				ParticleSystem.MainModule main_2 = ps_ary_2[i].main ;
				main_2.loop = false ;
			}
		}
		_coin_type = -1 ;
	}
	
	/// <summary>
	/// Destroys every child named effect_coin, so clones left by earlier calls go as well; Destroy
	/// takes effect at the end of the frame, so the child count stays the same during the loop.
	/// </summary>
	public void destroyCoin( ){
		if ( GMethod.CheckChildInParent ( "effect_coin", this.transform ) ) {
			for ( int i = 0 ; i < transform.childCount ; i ++ ){
				GameObject go = transform.GetChild(i).gameObject;
				if ( go.name == "effect_coin" ) {
					Destroy ( go ) ;
				}
			}
			_effect_coin = null ;
		}
		if ( _effect_firework != null ) {
			_effect_firework.SetActive ( false ) ;
		}
	}
	
	/// <summary>
	/// The 3 s wait lets the non-looping particles die out before the clone is removed.
	/// </summary>
	private IEnumerator IEnumeratorCoin( float coinTime ) {
		yield return new WaitForSeconds ( coinTime ) ;
		hideCoin() ;
		yield return new WaitForSeconds ( 3f ) ;
		destroyCoin () ;
	}




	/// <summary>
	/// Types 1 to 13 are shown; obj must have a normal_fruit child for type 1 and a normal child
	/// for the other types.
	/// </summary>
	public void showOverall ( int overall_type, GameObject obj ){
		if ( GameConfig.DEBUG ){
			Debug.Log ( "showOvarall : " + overall_type + " (Type)" ) ;
		}
		if ( overall_type < 1 || overall_type >= 14 ){
			return ;
		}
		if ( this._obj_overall_org == null ){
			return ;
		}
		
		// Ends true only when the slot id of the current bet is 33; the background image depends
		// on it for types 7 to 13.
		bool isFruitGameBG = true;
		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID( betID );
		if(slotID != 33)
		{
			isFruitGameBG = false;
		}
		if(slotID == 85)
		{
			isFruitGameBG = false;
		}


		// Named by seat id so panels for different seats can be told apart in the hierarchy.
		this._obj_overall = (GameObject)GameObject.Instantiate( _obj_overall_org ) ;
		this._obj_overall.transform.name = "overall_obj_" + _seat_id;
		this._obj_overall.transform.parent = this.gameObject.transform ;
		if ( GameConfig.DEBUG ){
			Debug.Log ( this._obj_overall.transform.parent ) ;
		}
		this._obj_overall.transform.localPosition = new Vector3( 0, 0, -200 ) ;
		this._obj_overall.transform.localEulerAngles = Vector3.zero ;
		this._obj_overall.transform.localScale = Vector3.one ;

		
		_obj_img = this._obj_overall.transform.Find ( "scale/sprite_image" ).gameObject ;
		
		_obj_imgBg = this._obj_overall.transform.Find ( "scale/sprite_imageBg" ).gameObject ;
		_obj_imgBg.SetActive ( false ) ;

		GameObject show_overall ;
		GameObject fruit_normal = null;
		// Type 1 copies normal_fruit as it is; types 2 to 13 copy normal and play it with an index
		// of overall_type minus 2, so type 2 uses 0 and type 13 uses 11.
		if ( overall_type == 1 ){
			fruit_normal = obj.transform.Find ( "normal_fruit" ).gameObject ;
			show_overall = (GameObject)GameObject.Instantiate(fruit_normal) ;
		}
		else {
			fruit_normal = obj.transform.Find ( "normal" ).gameObject ;
			show_overall = (GameObject)GameObject.Instantiate(fruit_normal) ;
			
			PackedSprite ps = show_overall.GetComponent<PackedSprite> ( ) ;
			switch ( overall_type ){
			case 2:
				ps.PlayAnim( 0 , 0 );
				break;
			case 3:
				ps.PlayAnim ( 0 , 1 );
				break;
			case 4:
				ps.PlayAnim ( 0 , 2 );
				break;
			case 5:
				ps.PlayAnim( 0 , 3 );
				break;
			case 6:
				ps.PlayAnim( 0 , 4 );
				break;
			case 7:
				if ( isFruitGameBG == true ){
					_obj_imgBg.SetActive ( true ) ;
				}
				ps.PlayAnim( 0 , 5 );
				break;
			case 8:
				if ( isFruitGameBG == true ){
					_obj_imgBg.SetActive ( true ) ;
				}
				ps.PlayAnim ( 0 , 6 );
				break;
			case 9:
				if ( isFruitGameBG == true ){
					_obj_imgBg.SetActive ( true ) ;
				}
				ps.PlayAnim( 0 , 7 );
				break;
			case 10:
				if ( isFruitGameBG == true ){
					_obj_imgBg.SetActive ( true ) ;
				}
				ps.PlayAnim( 0 , 8 ); 
				break;
			case 11:
				if ( isFruitGameBG == true ){
					_obj_imgBg.SetActive ( true ) ;
				}
				ps.PlayAnim( 0 , 9 );
				break;
			case 12:
				if ( isFruitGameBG == true ){
					_obj_imgBg.SetActive ( true ) ;
				}
				ps.PlayAnim( 0 , 10 );
				break;
			case 13:
				if ( isFruitGameBG == true ){
					_obj_imgBg.SetActive ( true ) ;
				}
				ps.PlayAnim( 0 , 11 );
				break;
			default :				
				break;
			}
		}
		
		// The copy starts at scale 0.1 under sprite_image and pops to 1.2 in 0.25 s, then settles
		// at 0.89 in 0.1 s.
		show_overall.transform.parent = _obj_img.transform;
		show_overall.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		show_overall.transform.localPosition = Vector3.zero;
		Sequence aniSeq_ = new Sequence( new SequenceParms());
		aniSeq_.Append(HOTween.To( show_overall.gameObject.transform,  0.25f , new TweenParms().
		                          Prop("localScale" , new Vector3(1.2f , 1.2f, 1.2f)).Ease(EaseType.EaseOutCubic)));
		aniSeq_.Append(HOTween.To(show_overall.gameObject.transform, 0.1f, new TweenParms().
		              Prop("localScale" , new Vector3(0.89f , 0.89f, 0.89f)).Ease(EaseType.EaseOutBack)));
		aniSeq_.Play();
	}
	public void hideOverall( ){
		if ( this._obj_overall == null ){
			return ;
		}
		Destroy ( this._obj_overall ) ;
		this._obj_overall = null ;
	}

	/// <summary>
	/// Stops the coin coroutine first so a pending hide or destroy from an earlier showCoin does
	/// not run later.
	/// </summary>
	public void hideEffect ( ){
		StopAllCoroutines ();
		hideOverall();
		hideCoin();
		destroyCoin();
	}




	/// <summary>
	/// Does nothing unless Start found anim_jp; plays animation 0 on every anchor that was found.
	/// </summary>
	public void showJpIconAnim()
	{
		if(this._obj_jp_anim == null)
		{
			return;
		}
		for(int i = 0; i < this._obj_jpAnchorList.Count; i++)
		{
			GameObject anchor = _obj_jpAnchorList[i];
			anchor.SetActive(true);
			PackedSprite sp = _ps_jpAnimList[i];
			sp.PlayAnim(0);
			// Every sprite gets the same callback, so when the first animation completes,
			// hideJpIconAnim hides and stops all of the icons.
			sp.SetAnimCompleteDelegate(hideJpIconAnim);
		}
	}

	/// <summary>
	/// The optional SpriteBase parameter lets it serve as the animation-complete callback and also
	/// be called directly; the argument is not used.
	/// </summary>
	public void hideJpIconAnim(SpriteBase sp = null)
	{
		
		if(this._obj_jp_anim == null)
		{
			return;
		}
		for(int i = 0; i < this._obj_jpAnchorList.Count; i++)
		{
			GameObject anchor = _obj_jpAnchorList[i];
			anchor.SetActive(false);

			PackedSprite s = _ps_jpAnimList[i];
			s.StopAnim();
		}
	}
}
