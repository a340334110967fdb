/*
 * Plays a coin-burst particle effect on top of this object for a poker prize. Start loads the
 * effect prefab once. showCoin clones it, turns on one of four child particle systems chosen by
 * coin type, and can start a timer. After the given seconds the timer calls hideCoin, which stops
 * the active system looping so it winds down. Three seconds later destroyCoin removes the clone.
 * Only one clone is tracked at a time, so every method reads and writes the same _effect_coin and
 * child references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_5Poker_prize_manager : MonoBehaviour
{
	/// <summary>
	/// Template loaded in Start. showCoin does nothing while this is null, so Start must run before
	/// any burst can appear.
	/// </summary>
	private GameObject _effect_coin_org;
	/// <summary>
	/// The live clone of the template. destroyCoin sets it back to null, which is how hideCoin and
	/// destroyCoin tell that no burst exists.
	/// </summary>
	private GameObject _effect_coin;
	private GameObject _effect_coin_banknote;
	private GameObject _effect_coin_gold;
	private GameObject _effect_coin_silver;
	private GameObject _effect_coin_copper;
	private Material _DynamicMat;
	/// <summary>
	/// -1 means no burst is active. showCoin ignores a request of -1, and hideCoin resets the field
	/// to -1.
	/// </summary>
	private int _coin_type = -1;
	/// <summary>
	/// Pending hide-and-destroy timer. It is null when no timer is running.
	/// </summary>
	private Coroutine _coin_routine;
	
	
	void Start(){
		string assetName = "_prefab/ngui/inGame/other_game_big_win_for_fpoker";
		var effect_coin_org = ResourcesBundleLoader.Load(assetName,typeof(GameObject)) as GameObject;
		_effect_coin_org = effect_coin_org;
			
	}
	public void showCoin(int coinType,float coinTime=0) {
		if(GameConfig.DEBUG)
			Debug.Log("showCoin : "+coinType+" (coinType)");
		if(coinType == -1)
			return;
		if(_effect_coin_org == null)
			return;

		// A burst still waiting on its timer is removed before the next one is shown.
		if(_coin_routine != null){
			StopCoroutine(_coin_routine);
			_coin_routine = null;
			destroyCoin();
		}

		_coin_type = coinType;

		// The clone is parented to this object with local coordinates, so it follows the object.
		// Its y offset is 220/3, about 73.33.
		_effect_coin = Instantiate(_effect_coin_org) as GameObject;
		_effect_coin.transform.parent = gameObject.transform;
		if(GameConfig.DEBUG)
			Debug.Log(_effect_coin.transform.parent);
		_effect_coin.transform.localPosition = new Vector3 (0f,220f/3f,0f);
		_effect_coin.transform.localEulerAngles = Vector3.zero;
		_effect_coin.transform.localScale = Vector3.one;

		// These lookups fill the references that hideCoin reads later. hideCoin is therefore only
		// meaningful after showCoin has run at least once.
		_effect_coin_banknote = _effect_coin.transform.Find("Particle_CoinBanknote").gameObject;
		_effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
		_effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
		_effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;


		// 0 selects copper, 1 silver, 2 gold and 3 banknote. Any other value activates none of the
		// four children here. Each branch sets render queue 3002 on the chosen system's renderer
		// material before activating it.
		if(_coin_type == 0){
			_DynamicMat = _effect_coin_copper.GetComponent<ParticleSystemRenderer>().material;
			_DynamicMat.renderQueue = 3002;
			_effect_coin_copper.SetActive(true);
		}else if(_coin_type == 1){
			_DynamicMat = _effect_coin_silver.GetComponent<ParticleSystemRenderer>().material;
			_DynamicMat.renderQueue = 3002;
			_effect_coin_silver.SetActive(true);
		}else if(_coin_type == 2){
			_DynamicMat = _effect_coin_gold.GetComponent<ParticleSystemRenderer>().material;
			_DynamicMat.renderQueue = 3002;
			_effect_coin_gold.SetActive(true);
		}else if(_coin_type == 3){
			_DynamicMat = _effect_coin_banknote.GetComponent<ParticleSystemRenderer>().material;
			_DynamicMat.renderQueue = 3002;
			_effect_coin_banknote.SetActive(true);
		}


		// With coinTime 0 or less no timer starts, and the caller must call hideCoin and
		// destroyCoin itself.
		if(coinTime > 0f)
			_coin_routine = StartCoroutine(IEnumeratorCoin(coinTime));
	}
	
	public void hideCoin(){
		if(_effect_coin == null){
			Debug.LogError("hideCoin() can not find _effect_coin");
			return;
		}

		// Only the first active system that is still looping is changed. Turning off looping lets
		// the particles already emitted finish instead of vanishing at once.
		if(_effect_coin_copper.activeSelf && _effect_coin_copper.GetComponent<ParticleSystem>().main.loop == true){
			ParticleSystem.MainModule copperMain = _effect_coin_copper.GetComponent<ParticleSystem>().main;
			copperMain.loop = false;
		}else if(_effect_coin_silver.activeSelf && _effect_coin_silver.GetComponent<ParticleSystem>().main.loop == true){
			ParticleSystem.MainModule silverMain = _effect_coin_silver.GetComponent<ParticleSystem>().main;
			silverMain.loop = false;
		}else if(_effect_coin_gold.activeSelf && _effect_coin_gold.GetComponent<ParticleSystem>().main.loop == true){
			ParticleSystem.MainModule goldMain = _effect_coin_gold.GetComponent<ParticleSystem>().main;
			goldMain.loop = false;
		}else if(_effect_coin_banknote.activeSelf && _effect_coin_banknote.GetComponent<ParticleSystem>().main.loop == true){
			ParticleSystem.MainModule banknoteMain = _effect_coin_banknote.GetComponent<ParticleSystem>().main;
			banknoteMain.loop = false;
			// The banknote effect also has child particle systems, and each child must stop
			// looping too.
			for(int i=0;i<_effect_coin_banknote.transform.childCount;i++){
				ParticleSystem.MainModule childMain = _effect_coin_banknote.transform.GetChild(i).GetComponent<ParticleSystem>().main;
				childMain.loop = false;
			}
		}
		
		_coin_type = -1;
	}
	
	public void destroyCoin(){
		if(_effect_coin == null)
			return;
		Destroy(_effect_coin);
		_effect_coin = null;
	}

	
	
	/// <summary>
	/// Example: coinTime 2 hides the burst at 2 s and destroys it at 5 s. The 3 s gap gives the
	/// non-looping particles time to finish.
	/// </summary>
	private IEnumerator IEnumeratorCoin(float coinTime){
		yield return new WaitForSeconds(coinTime);
		hideCoin();
		yield return new WaitForSeconds(3f);
		destroyCoin();
		_coin_routine = null;
	}
}
