/*
 * Shows coin particle effects for other players' wins. Start loads one prefab that holds four
 * particle children (copper, silver, gold and banknote). showCoin instantiates a copy under a
 * parent and enables the child chosen by coin type. hideCoin turns off looping so the active
 * particles can run out, and destroyCoin removes the instance. When showCoin gets a positive time,
 * a coroutine runs hide and then destroy on its own, and it still handles an older instance after
 * showCoin has replaced it.
 */
using UnityEngine;
using System.Collections;

public class cs_pachiSlot_prize_manager : MonoBehaviour {
    private GameObject _effect_coin_org;
    private GameObject _effect_coin;
    
    private GameObject _effect_coin_banknote;
    private GameObject _effect_coin_gold;
    private GameObject _effect_coin_silver;
    private GameObject _effect_coin_copper;

    /// <summary>
    /// Material of the gold particle renderer, fetched again on each showCoin.
    /// </summary>
    private Material _DynamicMat;
    // 0 : copper, 1 : silver, 2 : gold, 3 : banknote
    private int _coin_type = -1;

    void Start() {
        string path = "_prefab/ngui/inGame/other_game_big_win_for_pachi" ;
        _effect_coin_org = ResourcesBundleLoader.Load( path, typeof( GameObject ) ) as GameObject;
    }

    public void showCoin( GameObject _parent, int coinType, float coinTime = 0 ) {
        if( GameConfig.DEBUG ) {
            Debug.Log("showCoin : " + coinType + " (coinType)");
        }
        // -1 : not show
        if( coinType == -1 ) {
            return;
        }
        // Returns without showing anything if the prefab has not loaded, for example when called
        // before Start.
        if( _effect_coin_org == null ) {
            return;
        }
        _coin_type = coinType;
        _effect_coin = GameObject.Instantiate( _effect_coin_org ) as GameObject;
        // A null parent falls back to this object, so the effect is always attached somewhere.
        if( _parent == null ) {
            _parent = this.gameObject;
        }
        _effect_coin.transform.parent = _parent.transform;
        if( GameConfig.DEBUG ) {
            Debug.Log(_effect_coin.transform.parent);
        }
        _effect_coin.transform.localPosition = Vector3.zero;
        _effect_coin.transform.localEulerAngles = Vector3.zero;
        _effect_coin.transform.localScale = Vector3.one;
        _effect_coin_banknote   = _effect_coin.transform.Find("Particle_CoinBanknote").gameObject;
        _effect_coin_gold       = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
        _effect_coin_silver     = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
        _effect_coin_copper     = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
        _DynamicMat = _effect_coin_gold.GetComponent<ParticleSystemRenderer>().material;
        _DynamicMat.renderQueue = 3002;
        // 0 : copper, 1 : silver, 2 : gold, 3 : banknote
        if( _coin_type == 0 ) {
            _effect_coin_copper.SetActive( true );
        }else if( _coin_type == 1 ) {
            _effect_coin_silver.SetActive( true );
        }else if( _coin_type == 2 ) {
            _effect_coin_gold.SetActive( true );
        }else if( _coin_type == 3 ) {
            _effect_coin_banknote.SetActive( true );
        }

        // With the default coinTime of 0, no timer starts and the caller must hide and destroy the
        // effect itself.
        if( coinTime > 0 ) {
            StartCoroutine( IEnumeratorCoin( coinTime ) );
        }
	}

    public void hideCoin() {
        if( _effect_coin == null ) {
            Debug.LogError("hideCoin() can not find _effect_coin");
            return;
        }
        // 0 : copper, 1 : silver, 2 : gold, 3 : banknote
        if( _effect_coin_copper.activeSelf && _effect_coin_copper.GetComponent<ParticleSystem>().main.loop ) {
            var main = _effect_coin_copper.GetComponent<ParticleSystem>().main;
            main.loop = false;
        }else
        if( _effect_coin_silver.activeSelf && _effect_coin_silver.GetComponent<ParticleSystem>().main.loop ) {
            var main = _effect_coin_silver.GetComponent<ParticleSystem>().main;
            main.loop = false;
        }else
        if( _effect_coin_gold.activeSelf && _effect_coin_gold.GetComponent<ParticleSystem>().main.loop ) {
            var main = _effect_coin_gold.GetComponent<ParticleSystem>().main;
            main.loop = false;
        }else
        if( _effect_coin_banknote.activeSelf && _effect_coin_banknote.GetComponent<ParticleSystem>().main.loop ) {
            var main = _effect_coin_banknote.GetComponent<ParticleSystem>().main;
            main.loop = false;
            // The banknote effect also has child particle systems, so each child's looping is
            // turned off as well.
            for( int i=0 ; i<_effect_coin_banknote.transform.childCount; ++i ) {
                var main_2 = _effect_coin_banknote.transform.GetChild(i).GetComponent<ParticleSystem>().main;
                main_2.loop = false;
            }
        }
        _coin_type = -1;
    }

    public void destroyCoin() {
        if ( _effect_coin == null ) {
            return;
        }
        Destroy( _effect_coin );
        _effect_coin = null;
    }

    private IEnumerator IEnumeratorCoin( float coinTime ) {
        // Captures the instance shown now so that a later showCoin that replaces _effect_coin does
        // not stop this timer from cleaning up its own effect.
        GameObject effect = _effect_coin;
        yield return new WaitForSeconds( coinTime );
        // Example: a second showCoin 2 s into an 8.25 s timer replaces _effect_coin, so this
        // coroutine takes the else branch and stops looping on every particle system of the older
        // instance.
        if( effect == _effect_coin ) {
            hideCoin();
        } else if( effect != null ) {
            foreach( ParticleSystem ps in effect.GetComponentsInChildren<ParticleSystem>() ) {
                var main = ps.main;
                main.loop = false;
            }
        }
        // Gives the particles 3 s to run out before the instance is destroyed.
        yield return new WaitForSeconds( 3 );
        if( effect == _effect_coin ) {
            destroyCoin();
        } else if( effect != null ) {
            Destroy( effect );
        }
    }

}
