/*
 * Builds and shows win highlights on a slot reel display, and plays a big-win coin effect. Start
 * collects template plates from the children of "prize_object" and loads the coin and wild effect
 * prefabs. registerClassicPrizeLayer or setPrizeLayer then clone those templates into hidden layer
 * objects placed at reel positions taken from _prize_position, which showPrize, showClassicPrize
 * and hidePrize toggle by index. showCoin spawns a coin effect and enables the particle groups for
 * the coin type; given a positive time, it schedules hideCoin and then destroyCoin.
 * clearPrizeLayer destroys every layer and the coin effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_classic_prize_manager : MonoBehaviour
{
	/// <summary>
	/// Template plates, where slot i holds the child named prize{i}; layers are built from clones
	/// of these.
	/// </summary>
	protected GameObject[] _prize_buffer;

	private int nowRandom;	

	/// <summary>
	/// Stays null until layers are registered, and clearPrizeLayer sets it back to null;
	/// isPrizeLayer reports exactly this null check.
	/// </summary>
	private GameObject[] _prize_layer;

	/// <summary>
	/// Prefab loaded once in Start; each showCoin call instantiates a fresh copy from it.
	/// </summary>
	protected GameObject _effect_coin_org;
	private GameObject _effect_coin;
	private GameObject _effect_firework;
	private GameObject _effect_diamond;
	private GameObject _effect_coin_gold;
	private GameObject _effect_coin_silver;
	private GameObject _effect_coin_copper;
	
	/// <summary>
	/// The one or two particle groups enabled for the current coin type; hideCoin stops looping
	/// only on these.
	/// </summary>
	private GameObject _effect_coin_now_1;
	private GameObject _effect_coin_now_2;

	private GameObject _effect_wild_org;

	public List<Vector3> _prize_position = new List<Vector3>();		//릴들의 포지션좌표

	/// <summary>
	/// -1 means no coin type is active; showCoin sets it and hideCoin resets it.
	/// </summary>
	protected int _coin_type = -1;

	void Start()
	{
		int bet_key = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slot_id = cs_xml_data.getInstance.getSlotID(bet_key);

		GameObject prizeObject = GameObject.Find("prize_object");
		if( prizeObject == null )
		{
			Debug.LogError("prize_object is null");
			return;
		}

		GameObject prizeObject_Hangul = prizeObject;

		int prize_child_num = prizeObject.transform.childCount;
		_prize_buffer = new GameObject[prize_child_num];
		
		// Children are looked up by the names prize0, prize1 and so on rather than by hierarchy
		// order, so slot i matches the name carrying number i.
		for( int i = 0; i < prize_child_num; i++)
		{
			GameObject prize_item = null;

			if( i < 3 )
			{
				prize_item = prizeObject.transform.Find( string.Format("prize{0}", i) ).gameObject;
			}
			else
			{
				prize_item = prizeObject_Hangul.transform.Find( string.Format("prize{0}", i) ).gameObject;
			}

			_prize_buffer[i] = prize_item;
			
			if( prize_item == null )
			{
				Debug.LogError( string.Format("prize {0} is null : {1} ", 
				                              (i<3)?string.Empty:"generic",
				                              i) );
			}
		}

		// If this load returns null, showCoin returns early and no coin effect appears.
		string coinEffectPath = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load(coinEffectPath, typeof(GameObject)) as GameObject;

		string wildEffectPath = "_prefab/sm2/inGame/_effect_wild";
		_effect_wild_org = ResourcesBundleLoader.Load(wildEffectPath, typeof(GameObject)) as GameObject;
		
	}

	public void setPrizeLayerNum( int num )
	{
	}
	
	/// <summary>
	/// Each PrizeInfo picks a template by prize_index and a place by pos_index. For example,
	/// prize_index 2 with pos_index 4 clones prize2 at the fifth entry of _prize_position. The new
	/// layer sits at z -20 under this object and is stored at index, so _prize_layer must already
	/// have more than index entries.
	/// </summary>
	public void setPrizeLayer( int index, PrizeInfo[] prize_buf )
	{
		GameObject temp = new GameObject();
		temp.transform.parent = gameObject.transform;
		temp.transform.localScale = new Vector3( 1, 1, 1 );
		temp.transform.localPosition = new Vector3( 0, 0, -20 );

		for( int i = 0; i < prize_buf.Length; i++ )
		{
			GameObject plate = Instantiate( _prize_buffer[prize_buf[i].prize_index] ) as GameObject;
			plate.transform.parent = temp.transform;
			plate.transform.localScale = new Vector3( 1, 1, 1 );
			
			plate.transform.localPosition = _prize_position[prize_buf[i].pos_index];
			plate.SetActive( true );
		}
		
		temp.SetActive( false );
		
		_prize_layer[index] = temp;
	}
	
	/// <summary>
	/// Destroying a layer also removes the plate clones parented under it. The coin effect is
	/// destroyed even when no layers exist.
	/// </summary>
	public void clearPrizeLayer()
	{
		if( isPrizeLayer() == true )
		{
			for ( int i = 0; i < _prize_layer.Length; i++ )
			{
				UnityEngine.Object.Destroy( _prize_layer[i] );
			}
			
			_prize_layer = null;
		}

		destroyCoin();
	}

	/// <summary>
	/// Reveals the layer, then restarts every plate: PackedSprite animation 1, plus the clip on an
	/// "ani" child named after the plate's number.
	/// </summary>
	public void showPrize( int index )
	{
		_prize_layer[index].SetActive( true );
		
		// prize ani
		int _childCount = _prize_layer[index].transform.childCount;
		
		for( int i = 0; i < _childCount; i++ )
		{
			GameObject item = _prize_layer[index].transform.GetChild(i).gameObject;

			PackedSprite packedSprite = item.GetComponent("PackedSprite") as PackedSprite;
			packedSprite.PlayAnim(1);

			// Reads the one character after "prize" in the clone's name, so "prize3(Clone)" gives
			// 3 and only single-digit template numbers map correctly.
			int nowPrizeIndex = int.Parse( item.name.Substring("prize".Length, 1) );

			if( item.transform.Find("ani") != null )
			{
				GameObject animObject = item.transform.Find("ani").gameObject;
		
				animObject.GetComponent<Animation>().Stop();
				// Rewinding to time 0 after Stop makes Play start the clip from its beginning.
				animObject.GetComponent<Animation>()[ "prize" + nowPrizeIndex + "_ani"  ].time = 0;
				animObject.GetComponent<Animation>().Play(  "prize" + nowPrizeIndex + "_ani" );
			}
		}
	}
	
	public void hidePrize( int index )
	{
		_prize_layer[index].SetActive( false );
	}
	
	public bool isPrizeLayer()
	{
		if( _prize_layer != null )
		{
			return true;
		}

		return false;
	}





// 클레식용 ===============================================================

	public void registerClassicPrizeLayer( cs_slots_result_data slots_result_data)
	{
		if( slots_result_data.win_line_number > 0 )
		{
			// Slot 2 * i holds the ani_type 0 layer for line i and slot 2 * i + 1 its ani_type 1
			// layer, so slots 0 and 1 are the first line's pair and every layer is kept for
			// clearPrizeLayer.
			_prize_layer = new GameObject[slots_result_data.win_line_number * 2];

			for (int i=0; i<slots_result_data.win_line_number; i++ )
			{
				SlotsWinLineData line_data = slots_result_data.win_line_datas[i];

				_prize_layer[i * 2] 			= creatClassicPrizeLayer(line_data.win_symbol_number, line_data.win_locIDs, 	slots_result_data.source_symbol_types, 0);
				_prize_layer[i * 2 + 1] 	= creatClassicPrizeLayer(line_data.win_symbol_number, line_data.win_locIDs, 	slots_result_data.source_symbol_types, 1);
			}
		}
	}

	/// <summary>
	/// ani_type picks both the template (_prize_buffer[ani_type]) and the depth: z -20 for type 0,
	/// z 10 otherwise. Type 0 places a plate at each of the first symbol_number locations. Other
	/// types place one only where the source symbol type at that location equals ani_type. For
	/// example, locIDs {0,5,10} with types {1,0,1} and ani_type 1 give plates at positions 0 and
	/// 10.
	/// </summary>
	GameObject creatClassicPrizeLayer( int symbol_number, int[] locIDs, int[] symbol_type, int ani_type)
	{
		GameObject temp = new GameObject();
		temp.transform.parent = gameObject.transform;
		temp.transform.localScale = new Vector3( 1, 1, 1 );
		
		if( ani_type == 0)
		{
			temp.transform.localPosition = new Vector3( 0, 0, -20 );
		}else{
			temp.transform.localPosition = new Vector3( 0, 0,  10 );
		}

		for( int i = 0; i < symbol_number; i++ )
		{
		
			if( ani_type != 0)
			{
				if( symbol_type[ locIDs[i] ] != ani_type)
				{
					continue;
				}
			}

			GameObject plate = Instantiate( _prize_buffer[ani_type ] ) as GameObject;

			// Returning null leaves that layer slot empty in registerClassicPrizeLayer.
			if (plate == null ) {
				Debug.LogError( "plate is Null");
				return null;
				
			}

			plate.transform.parent = temp.transform;
			plate.transform.localScale = new Vector3( 1, 1, 1 );
			
			plate.transform.localPosition = _prize_position[locIDs[i]];
			plate.SetActive( true );
		}
		
		// Hidden until a show call activates it.
		temp.SetActive( false );
		
		return temp;
	}

	/// <summary>
	/// Plays the same animID on every PackedSprite found under the chosen layer.
	/// </summary>
	public void showClassicPrize( int index, int animID = 0)
	{
		_prize_layer[index].SetActive( true );

		PackedSprite[] nowPackedSpriteTemp = null; 

		nowPackedSpriteTemp = _prize_layer[index].GetComponentsInChildren<PackedSprite>();

		if (nowPackedSpriteTemp != null)
		{
			foreach(PackedSprite packed in nowPackedSpriteTemp)
			{
				packed.PlayAnim(animID);
			}
		}
	}

	/// <summary>
	/// Always uses layer slot 1, which is the ani_type 1 layer of the first win line. index selects
	/// among that layer's TweenScale components in hierarchy order.
	/// </summary>
	public void showClassicWildScale( int index )
	{
		_prize_layer[1].SetActive( true );
		
		// prize ani
		TweenScale[] tweenScaleAni = _prize_layer[1].GetComponentsInChildren<TweenScale>();

		// Resetting first lets the tween replay from its start on repeated calls.
		tweenScaleAni[index].ResetToBeginning();
		tweenScaleAni[index].PlayForward();

	}

	/// <summary>
	/// Each call instantiates a new effect into _effect_coin. With coinTime 0, the effect stays
	/// until hideCoin or destroyCoin is called directly.
	/// </summary>
	public void showCoin( int coinType, float coinTime = 0f )
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("showCoin : " + coinType + " (coinType)");
		}

		if( coinType == -1 )
		{
			return;
		}

		if( _effect_coin_org == null )
		{
			return;
		}
		
		_coin_type = coinType;

		_effect_coin = Instantiate( _effect_coin_org ) as GameObject;
		_effect_coin.transform.parent = this.gameObject.transform;

		if (GameConfig.DEBUG)
		{
			Debug.Log(_effect_coin.transform.parent);
		}

		int bet_key = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slot_id = cs_xml_data.getInstance.getSlotID(bet_key);
		
		_effect_coin.transform.localPosition = new Vector3(0, 73.333336f, 0);

		_effect_coin.transform.localEulerAngles = Vector3.zero;
		_effect_coin.transform.localScale = Vector3.one;


		_effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
		_effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
		_effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
		_effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
		_effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;


		_effect_firework.SetActive(false);
		_effect_diamond.SetActive(false);
		_effect_coin_gold.SetActive(false);
		_effect_coin_silver.SetActive(false);
		_effect_coin_copper.SetActive(false);
		
		_effect_coin_now_1 = null;
		_effect_coin_now_2 = null;

		// Copper and silver enable one group, while gold and diamond add the firework as a second
		// group. Any other value leaves every group disabled and _effect_coin_now_1 null, so a
		// later hideCoin returns early.
		if( _coin_type == (int)COIN_GAIN_TYPE.COPPER)
		{
			_effect_coin_copper.SetActive(true);
			_effect_coin_now_1 = _effect_coin_copper;

		}else if( _coin_type == (int)COIN_GAIN_TYPE.SILVER)
		{
			_effect_coin_silver.SetActive(true);
			_effect_coin_now_1 = _effect_coin_silver;
		
		}else if( _coin_type == (int)COIN_GAIN_TYPE.GOLD)
		{
			_effect_coin_gold.SetActive(true);
			_effect_firework.SetActive(true);

			_effect_coin_now_1 = _effect_coin_gold;
			_effect_coin_now_2 = _effect_firework;
		
		}else if( _coin_type == (int)COIN_GAIN_TYPE.DIAMOND )
		{
			_effect_diamond.SetActive(true);
			_effect_firework.SetActive(true);

			_effect_coin_now_1 = _effect_diamond;
			_effect_coin_now_2 = _effect_firework;
		}

		if( coinTime > 0f )
		{
			StartCoroutine( IEnumeratorCoin( coinTime ) );
		}
	}
	
	/// <summary>
	/// Turns looping off rather than disabling the particles, so emitted particles finish naturally
	/// and the object stays until destroyCoin.
	/// </summary>
	public void hideCoin()
	{
		if( _effect_coin == null )
		{
			Debug.LogError("hideCoin() can not find _effect_coin");
			return;
		}
		
		if( _effect_coin_now_1 == null )
		{
			return;
		}

		ParticleSystem[] particleSystem_1 = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem>();
		
		for( int i = 0; i < particleSystem_1.Length; i++ )
		{
			ParticleSystem.MainModule psMain = particleSystem_1[i].main;
			psMain.loop = false;
		}
		
		if( _effect_coin_now_2 != null )
		{
			ParticleSystem[] particleSystem_2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem>();

			for( int i = 0; i < particleSystem_2.Length; i++ )
			{
				ParticleSystem.MainModule psMain = particleSystem_2[i].main;
				psMain.loop = false;
			}
		}

		_coin_type = -1;
	}
	
	public void destroyCoin()
	{
		if( _effect_coin == null )
		{

			return;
		}

		Destroy( _effect_coin );
		_effect_coin = null;
	}

	
	/// <summary>
	/// Waits coinTime seconds and stops looping. It then gives the particles 3 more seconds to fade
	/// before destroying whatever _effect_coin holds at that moment.
	/// </summary>
	IEnumerator IEnumeratorCoin( float coinTime )
	{
		yield return new WaitForSeconds( coinTime );
		
		hideCoin();

		yield return new WaitForSeconds( 3 );
		
		destroyCoin();
	}





}
