/*
 * Loads seven frame templates for a payline table and drives a one-shot icon bonus effect. Start
 * takes prize0 to prize2 from prize_object and prize3 to prize6 from prize_generic_object, then
 * loads the coin prefab. The nested IconBonus wraps one scene object: init caches its parts and
 * hides it, show plays the icon, pops and slides the x2 child and fades every sprite, and cb_reset
 * restores the object once the fade ends. initIconBonus must be called before showIconBonus.
 */
using UnityEngine;
using Holoville.HOTween;


public class cs_slot_prize_manager_paylinemag : cs_slot_prize_manager {

    class IconBonus {
        private GameObject _go;

        private GameObject _rate;
        private GameObject _icon;
        private PackedSprite _iconPs;

        /// <summary>
        /// Every PackedSprite under the object, inactive ones included, so that the fade and the
        /// reset reach all of them.
        /// </summary>
        PackedSprite[] psGroup = null;

        public void init( GameObject go ) {
            this._go = go;

            this._rate = go.transform.Find( "x2" ).gameObject;
            this._icon = go.transform.Find( "icon" ).gameObject;
            this._iconPs = this._icon.GetComponent<PackedSprite>();

            this._go.SetActive( false );
            this._go.transform.localScale = new Vector3( 1.3f, 1.4f, 1.3f );
            psGroup = _go.GetComponentsInChildren<PackedSprite>( true );
        }

        public void show( int iconIndex ) {
            this._go.SetActive( true );
            // iconIndex is passed as the second PlayAnim argument for animation 0.
            this._iconPs.PlayAnim( 0, iconIndex );

            this._rate.transform.localScale = Vector3.one;
            // The x2 child doubles in size in 0.25 s and returns to scale 1 in another 0.25 s;
            // AutoKill frees the sequence after it plays.
            Sequence mySeq = new Sequence( new SequenceParms().AutoKill( true ) );
            mySeq.Append( HOTween.To( this._rate.transform, 0.25f, new TweenParms().Prop( "localScale", new Vector3( 2f, 2f, 2f ) ).Ease( EaseType.EaseInOutBack ) ) );
            mySeq.Append( HOTween.To( this._rate.transform, 0.25f, new TweenParms().Prop( "localScale", Vector3.one ).Ease( EaseType.EaseInOutCubic ) ) );
            mySeq.Play();

            float delayTime = 0.5f;
            TweenParms parms = new TweenParms();
            // After 0.5 s, when the pop has finished, the x2 child slides to (260, -180, -10) over
            // 1 s.
            parms.Delay( delayTime );
            parms.Prop( "localPosition", new Vector3( 260, -180, -10 ) );
            parms.Ease( EaseType.EaseOutCubic );
            HOTween.To( this._rate.transform, 1f, parms );

            TweenParms delayParms = new TweenParms();
            // Each sprite fades to alpha 0 in 0.5 s after a 1 s delay; the parms are shared, so
            // cb_reset runs once per sprite.
            delayParms.Delay( 1f );
            delayParms.Prop( "Color", new Color( 1, 1, 1, 0f ) );
            delayParms.Ease( EaseType.EaseInOutBack );
            delayParms.OnComplete( cb_reset );

            for( int i = 0; i < this.psGroup.Length; ++ i ) {
                HOTween.To( psGroup[ i ], delayTime, delayParms );
            }
        }
        public void cb_reset() {
            this._go.SetActive( false );
            this._go.transform.localScale = new Vector3( 1.3f, 1.5f, 1.3f );
            // Puts the x2 child back at its start position after the slide, and the loop restores
            // full alpha so that the next show is visible.
            this._rate.transform.localPosition = new Vector3( 78.7f, -3.7f, -10f );

            for( int i = 0; i < this.psGroup.Length; i ++ ) {
                psGroup[ i ].Color = new Color( 1, 1, 1, 1f );
            }
        }
    }
    IconBonus _iconBonus;

    void Start() {
        int bet = ( int )cs_player_self_data.getInstance.table_Info.getBetID();
        int slotID = cs_xml_data.getInstance.getSlotID( bet );
        int prize_buff_num = 1;
        GameObject prizeResource = null;

        {
            // Seven templates: indices below 3 come from prize_object and the rest from
            // prize_generic_object.
            prize_buff_num = 7;
            prizeResource = GameObject.Find( "prize_generic_object" );
            if( prizeResource == null ) { Debug.LogError( "prize_generic_object is null" ); return; }

        }


        //-----------------------------------------------------------
        _prize_buffer = new GameObject[ prize_buff_num ];
        GameObject prizeObjResource = GameObject.Find( "prize_object" );
        if( prizeObjResource == null ) { Debug.LogError( "prize_object is null" ); return; }

        for( int i = 0; i < prize_buff_num; i ++ ) {
            GameObject obj = null;
            {
                if( i < 3 ) {
                    obj = prizeObjResource.transform.Find( string.Format( "prize{0}", i ) ).gameObject;
                } else {
                    obj = prizeResource.transform.Find( string.Format( "prize{0}", i ) ).gameObject;
                }

            }
            _prize_buffer[ i ] = obj;
            if( obj == null ) { Debug.LogError( string.Format( "prize {0} is null : {1} ", i < 3 ? string.Empty : "generic", i ) ); }
        }

        string coin_org_path = "_prefab/sm2/inGame/other_game_big_win";
        _effect_coin_org = ResourcesBundleLoader.Load( coin_org_path, typeof( GameObject ) ) as GameObject;
    }

    /// <summary>
    /// Replaces any previous IconBonus with a new wrapper for go.
    /// </summary>
    public void initIconBonus( GameObject go ) {
        this._iconBonus = new IconBonus();
        this._iconBonus.init( go );
    }

    public void showIconBonus( int index ) {
        this._iconBonus.show( index );
    }

    public void hideIconBonus() {

    }
}
