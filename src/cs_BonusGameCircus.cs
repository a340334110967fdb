/*
 * Runs a three-hat shell-game bonus round: Play lays out three treasures and their scores, hats
 * cover them, a magician shuffles the hats, and the player taps one. setState performs each
 * state's entry actions and usually arms Delay, whose tween completion calls onTime to choose the
 * next state, until STATE_CHOOSE waits for TouchAction. Whatever hat is tapped, go_item is
 * rearranged so that hat reveals the treasure holding go_Score[0], which UnityAnimCompleted
 * credits when that hat's pop-out ends. Create finds scene objects once, Init comes before Play
 * each round, and End, Close and Reset report to the network sender and clean up.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class cs_BonusGameCircus : cs_BonusGameBase {
	/// <summary>
	/// Reward data for the current round; each Init creates a new one and Close sets it to null.
	/// </summary>
	private cs_BonusRewardCircus _bonusRewardCircus;
	
	private GameObject music;

	private GameObject Magic;
	private GameObject [] L_hand;
	private GameObject [] R_hand;
	PackedSprite sp_Magic;
	
	private GameObject OpenLight;        //開帽子光圈
	private PackedSprite OpenLightScript;
	private GameObject StartLight;        //開始光圈
	private PackedSprite StartLightScript;
	private GameObject Msg;
	private GameObject BoardScore;

	private GameObject Bird;
	private GameObject[] SpeedLine = new GameObject[3];
	private PackedSprite[] SpeedLineScript = new PackedSprite[3];
	
	private GameObject[] go_item;
	private GameObject [] go_Score;
	private GameObject [] go_Hat;
	/// <summary>
	/// One endlessly looping tween per named hat, built in Create, restarted in STATE_MESS_C and
	/// paused in STATE_CHOOSE.
	/// </summary>
	private Sequence[] seq_mess;                //揭曉結果前mess
	/// <summary>
	/// Tween target for Delay, which animates it to 0 only to get a timed onTime callback; this
	/// class never reads its value.
	/// </summary>
	public int delay;
	/// <summary>
	/// Sprite animation index per treasure slot: slot 0 holds the round's story ID from the reward
	/// object, and slots 1 and 2 hold random distinct values.
	/// </summary>
	private int[] _nItemIDs;
	private int[] _nOrigItemIDs;
	/// <summary>
	/// Current state, one of the STATE_ constants; only setState writes it, and onTime and
	/// TouchAction read it.
	/// </summary>
	private int _nState;
	/// <summary>
	/// Index of the tapped hat, parsed from its object name; -1 until the first tap, after which it
	/// keeps the last choice.
	/// </summary>
	private int _nChoose = -1;
	/// <summary>
	/// Counts shuffle steps; Init resets it, and onTime increments it in STATE_MESS_R and
	/// STATE_MESS_C.
	/// </summary>
	private int _nMess;
	private int ITEM_NUM = 3;

	/// <summary>
	/// Blocks taps until the hats finish sliding into place in STATE_CHOOSE; Init sets it and
	/// openAnimeLock clears it.
	/// </summary>
	private bool animeLock = true;
	private GameObject smalllight;
	
	/// <summary>
	/// States run in this numeric order, except that STATE_MESS_L and STATE_MESS_R alternate twice
	/// before STATE_MESS_C.
	/// </summary>
	private const int STATE_IDLE = 0;
	private const int STATE_START = 1;
	private const int STATE_HIDE = 2;
	private const int STATE_MESS_L = 3;
	private const int STATE_MESS_R = 4;
	private const int STATE_MESS_C = 5;
	private const int STATE_CHOOSE = 6;
	private const int STATE_ITEMREMAIN = 7;
	private const int STATE_END = 8;

	/// <summary>
	/// If nothing has called Init before Unity's Start, the round initializes itself with fixed
	/// level, play, reward and container values.
	/// </summary>
	void Start(){
		if ( _isCreate == false )
		{
			int[] rewardParams = new int[ 4 ];
			rewardParams[ 0 ] = 100;
			rewardParams[ 1 ] = 1;
			rewardParams[ 2 ] = 100;
			rewardParams[ 3 ] = 50;
			Init( 1, 4, rewardParams, 20 );
		}
	}
	// ----------------------------------------------------- 呼叫初始 Bonus Game -----------------------------------------------------
	public override void Create(){

		// Resolves every scene object by child name; a missing child makes .gameObject throw on
		// the null Find result, so the hierarchy must match these names. Init calls this only
		// while _isCreate is false.
		_isStart = false;

		HOTween.Init(true,true,true);
		HideScore( _score , 10 );

		_nItemIDs = new int[ 3 ];
		_nOrigItemIDs = new int[ 3 ];
		
		Magic = _middle.transform.Find( "magic" ).gameObject;
		sp_Magic = Magic.transform.Find( "magicSm2" ).GetComponent(  "PackedSprite" ) as PackedSprite;
		
		L_hand = new GameObject[ 3 ];
		R_hand = new GameObject[ 3 ];
		
		// Hand pair 0 is shown during the left and right swaps, pairs 1 and 2 during STATE_MESS_C.
		for( int i=0; i<ITEM_NUM; i++)
		{
			L_hand[ i ] = Magic.transform.Find( "L_hand_" + i ).gameObject;
			R_hand[ i ] = Magic.transform.Find( "R_hand_" + i ).gameObject;
		}
		
		go_item = new GameObject[ ITEM_NUM ];
		go_Hat = new GameObject[ ITEM_NUM ];
		
		for( int i=0 ;i<ITEM_NUM ;i++ )
		{
			// go_item[i] and go_Hat[i] start as the objects named treasure i and hat i; later code
			// pairs index i with the digit after a hat's name prefix.
			go_item[ i ] = _middle.transform.Find( "treasure" + i ).gameObject;
			go_Hat [ i ] = _middle.transform.Find( "hat" + i ).gameObject;
		}
		
		for( int i=0 ;i<SpeedLine.Length ;i++ )
		{
			SpeedLine[ i ] = _foreground.transform.Find( "SpeedLine" + i ).gameObject;
			SpeedLineScript[ i ] = SpeedLine[ i ].GetComponent<PackedSprite>();
			SpeedLine[ i ].SetActive( false );
		}
		
		OpenLight = _foreground.transform.Find( "OpenLight" ).gameObject;
		OpenLightScript = OpenLight.GetComponent<PackedSprite>();
		OpenLight.SetActive( false );
		
		StartLight = _foreground.transform.Find( "StartLight" ).gameObject;
		StartLightScript = StartLight.GetComponent<PackedSprite>();
		StartLight.SetActive( false );
		
		Msg = _middle.transform.Find( "Msg" ).gameObject;
		Msg.SetActive( false );
		
		Bird = _middle.transform.Find( "bird" ).gameObject;
		smalllight = _middle.transform.Find( "smalllight" ).gameObject;
		
		go_Score = new GameObject[ ITEM_NUM ];
		
		seq_mess = new Sequence[ ITEM_NUM ];
		// Each sequence loops forever (-1), tweening its hat toward a fixed x over 0.2 s: hat0 to
		// -220, hat1 to 220, hat2 to 0. They target the hats captured here, not later go_Hat
		// entries.
		seq_mess[0] = new Sequence( new SequenceParms().Loops( -1 ) );
		seq_mess[0].Append( HOTween.To( go_Hat[0].transform, 0.2f, new TweenParms().Ease( EaseType.Linear ).Prop( "localPosition", new Vector3(-220,0,0)  ) ) );
		
		seq_mess[1] = new Sequence( new SequenceParms().Loops( -1 ) );
		seq_mess[1].Append( HOTween.To( go_Hat[1].transform, 0.2f, new TweenParms().Ease( EaseType.Linear ).Prop( "localPosition", new Vector3(220,0,0)  ) ) );
		
		seq_mess[2] = new Sequence( new SequenceParms().Loops( -1 ) );
		seq_mess[2].Append( HOTween.To( go_Hat[2].transform, 0.2f, new TweenParms().Ease( EaseType.Linear ).Prop( "localPosition", new Vector3(0,0,0)  ) ) );
		// Set last so the guards in Start and Init skip Create from now on.
		_isCreate = true;
	}
	
	public override void Init( int gameLevel , int gamePlay , int[] rewardParams , int maxContainerNum ) {
		// Create must have run before anything below touches the cached objects.
		if( _isCreate == false )
			Create();
		// Resetting the counter here lets the shuffle run its two left/right rounds again in the
		// next round.
		_nMess=0;
		Debug.Log( "Play : " +gamePlay );
		_bonusRewardCircus = new cs_BonusRewardCircus( gameLevel , gamePlay , rewardParams , maxContainerNum ); 
		
		base.Init( gameLevel, gamePlay , rewardParams , maxContainerNum );
		
		// Hands, treasures and hats all start hidden; Play and the state entries reveal them.
		for( int i=0; i<ITEM_NUM; i++)
		{
			Debug.Log( i + " : " );
			Debug.Log( L_hand[i] + " " + R_hand[i] );
			L_hand[i].SetActive( false );
			R_hand[i].SetActive( false );
		}
		
		for( int i=0; i<ITEM_NUM; i++)
		{
			go_item[ i ].SetActive( false );
			go_Hat[ i ].SetActive( false );
		}
		
		// Taps are ignored until the STATE_CHOOSE slide finishes and calls openAnimeLock.
		animeLock = true;
		
		_isStart = true;
	}
	
	
	// ------------------------------------------------------------------------------------------------------------------------------

	// --------------------------------------------------------- 遊戲進行 -----------------------------------------------------------

	public override void Play(){
		// Slot 0 takes the story ID chosen by the reward object; the other two slots get random
		// IDs that differ from every earlier slot.
		int ItemId = _bonusRewardCircus.GetGameStoryID();
		bool flag = true;
		int tmp = 0;
		
		_nItemIDs[ 0 ] = ItemId;
		_nOrigItemIDs[ 0 ] = ItemId;
		
		for( int i=1; i<3; i++ )
		{
			flag = true;
			while( flag )
			{
				// Random.Range with int bounds excludes the upper bound, so candidates are 1 to 4.
				// A match with any earlier slot clears flag and the while loop draws again. With
				// story ID 3, a draw of 3 is rejected and 1 is accepted, and slot 2 then avoids
				// both 3 and 1.
				tmp = Random.Range( 1 , 5 );
				for( int j=0; j<i; j++ )
				{
					if( tmp == _nItemIDs[ j ] )
						flag = false;
				}
				if( flag == true )
					break;
				flag = true;
			}
			
			_nItemIDs[ i ] = tmp;
			_nOrigItemIDs[ i ] = tmp;
		}
		
		for( int i=0; i<3; i++ )
		{
			this.go_item[ i ].SetActive( true );
			this.PutTreasure( go_item[ i ] , _nItemIDs[ i ] );
			
			// Each treasure gets its own score clone showing GetScore for its slot, parented so it
			// moves with the treasure.
			go_Score[ i ] = ( GameObject )Instantiate( _score , _score.transform.position , _score.transform.rotation );
			go_Score[ i ].transform.parent = go_item[ i ].transform;
			int score = _bonusRewardCircus.GetScore( i );
			ShowScore( go_Score[ i ] , score );
			go_Score[ i ].transform.localPosition = new Vector3(30,85,-2);
		}
		
		// The board score starts at 0 and changes only when the prize hat opens; the 353.14 degree
		// z rotation tilts it by about -6.86 degrees.
		BoardScore = ( GameObject )Instantiate( _score );
		ShowScore( BoardScore , 0 );
		BoardScore.transform.position = _score.transform.position;
		BoardScore.transform.parent = _foreground.transform;
		BoardScore.transform.localScale = new Vector3(0.8f,0.8f,1);
		BoardScore.transform.localEulerAngles=new Vector3(0,0,353.14f);
		
		// Starts the timed chain; the START entry arms the first Delay.
		setState( STATE_START );
	}
	
	public void BirdFly( float x,float y,float z )
	{
		// Spawns a bird clone under _middle and restarts its fly animation from time 0;
		// UnityAnimCompleted destroys the clone when birdanim's animation ends.
		GameObject bird = (GameObject)Instantiate(Bird,Vector3.zero,new Quaternion(0,0,0,0));
		bird.transform.parent = _middle.transform;
		
		GameObject birdanim=bird.transform.Find( "birdanim" ).gameObject;
		birdanim.GetComponent<Animation>().Stop();
		birdanim.GetComponent<Animation>()[ "Circus_bird_fly" ].time = 0;
		birdanim.GetComponent<Animation>().Play( "Circus_bird_fly" );
	
		bird.transform.localPosition = new Vector3(x,y,z);

		
	}
	
	public void OpenTreasure( GameObject tophat , GameObject treasure )
	{
		// Pops the hat out, sends a bird from the hat's x, and moves the treasure under that hat
		// at y -180. The reveal and any score credit happen in UnityAnimCompleted once
		// Circus_HatPopOut finishes.
		GameObject _hat=tophat.transform.Find( "hat" ).gameObject;
		_hat.GetComponent<Animation>().Stop();
		_hat.GetComponent<Animation>()[ "Circus_HatPopOut" ].time = 0;
		_hat.GetComponent<Animation>().Play( "Circus_HatPopOut" );
		BirdFly(tophat.transform.localPosition.x,0,-5);
		
		treasure.transform.localPosition = new Vector3(tophat.transform.localPosition.x,-180,-2);
		
		GameObject item=treasure.transform.Find( "item" ).gameObject;
		item.GetComponent<Animation>().Stop();
		item.GetComponent<Animation>()[ "FadeOut" ].time = 0;
		item.GetComponent<Animation>().Play( "FadeOut" );
		cs_main.getInstance.getCsAudioM.playEffectSound( "bonus_get_monay" , false );
	}
	
	public void HideTreasure( GameObject treasure , GameObject tophat )
	{
		// Fades the treasure and drops the hat over it; when Circus_HatPopIn ends,
		// UnityAnimCompleted deactivates the treasure whose index matches the hat's name.
		GameObject item=treasure.transform.Find( "item" ).gameObject;
		item.GetComponent<Animation>().Stop();
		item.GetComponent<Animation>()[ "FadeOut" ].time = 0;
		item.GetComponent<Animation>().Play( "FadeOut" );
		
		tophat.SetActive( true );
		GameObject _hat=tophat.transform.Find( "hat" ).gameObject;
		_hat.GetComponent<Animation>().Stop();
		_hat.GetComponent<Animation>()[ "Circus_HatPopIn" ].time = 0;
		_hat.GetComponent<Animation>().Play( "Circus_HatPopIn" );
	}
	
	public void PutTreasure( GameObject treasure , int ItemId )
	{
		// ItemId selects the animation on both the item sprite and its glow sprite, so the
		// treasure's look follows the ID that Play chose.
		GameObject item=treasure.transform.Find( "item" ).gameObject;
		GameObject light=treasure.transform.Find( "light" ).gameObject;
		
		PackedSprite sp_item = item.GetComponent(  "PackedSprite" ) as PackedSprite;
		PackedSprite sp_light = light.GetComponent(  "PackedSprite" ) as PackedSprite;
		
		sp_item.PlayAnim( ItemId );
		sp_light.PlayAnim( ItemId );
		
		item.GetComponent<Animation>().Stop();
		item.GetComponent<Animation>()[ "FadeIn" ].time = 0;
		item.GetComponent<Animation>().Play( "FadeIn" );
		
		light.GetComponent<Animation>().Stop();
		light.GetComponent<Animation>()[ "FadeLoop" ].time = 0;
		light.GetComponent<Animation>().Play( "FadeLoop" );
		
		// Random.value lies in [0,1], so numLight is 3 to 5, or 6 only when it returns exactly 1;
		// the loop runs numLight + 1 times.
		int numLight = Mathf.FloorToInt( ( Random.value*3 + 3 ) );
		for( int i=0; i<=numLight; i++ )
		{
			GameObject _smalllight=(GameObject)Instantiate(smalllight,Vector3.zero,new Quaternion(0,0,0,0));
			PackedSprite _smalllightScript=(PackedSprite)_smalllight.GetComponent(  "PackedSprite" );
			_smalllight.transform.parent=treasure.transform;
			// i*100/numLight is integer division, so the sparkles fall in bands of width
			// 100/numLight starting at -50. With numLight 4, the bands start at -50, -25, 0, 25
			// and 50, each plus up to 25.
			int px = Mathf.FloorToInt( Random.value*100/numLight-50 + i*100/numLight );
			int py = Mathf.FloorToInt( Random.value*100-50 );
			_smalllight.transform.localPosition = new Vector3( px , py , -25 );
			_smalllight.transform.localEulerAngles=new Vector3( 0 , 0 , Random.value*360 );
			_smalllightScript.PlayAnim( 0 , Mathf.FloorToInt( Random.value*8 ) );
		}
	}
	
	void onTime()
	{
		// Runs when a Delay finishes and advances the machine; STATE_IDLE and STATE_CHOOSE
		// schedule nothing, so the chain stops there until a tap.
		switch( _nState )
		{
		case STATE_IDLE :
			break;
		case STATE_START :
			setState( STATE_HIDE );
			break;
		case STATE_HIDE :
			Magic.GetComponent<Animation>().Stop();
			sp_Magic.PlayAnim( 4 );	
			setState( STATE_MESS_L );
			cs_main.getInstance.getCsAudioM.playEffectSound( string.Format( "bonus_{0}" , 1 ) , false );
			break;
		case STATE_MESS_L :
			setState( STATE_MESS_R );
			break;
		case STATE_MESS_R :
			// Tracing from Init's 0: the first STATE_MESS_R makes it 1 and goes back to
			// STATE_MESS_L; the second makes it 2 and moves to STATE_MESS_C with the speed lines
			// on.
			_nMess++;
			if( _nMess >= 2 )
			{
				for( int i=0 ;i<SpeedLine.Length ;i++ )
				{
					SpeedLine[ i ].SetActive( true );
				}
				setState( STATE_MESS_C );
			}
			else
				setState( STATE_MESS_L );
			break;
		case STATE_MESS_C :
			// STATE_MESS_C is entered once, at 2. Its first expiry makes 3 and waits another 0.5 s
			// without re-entering the state; the second makes 4 and moves to STATE_CHOOSE. The 1 s
			// plus 0.5 s matches the 6 x 0.25 s speed-line tween.
			_nMess++;
			if( _nMess >= 4 )
			{
				for( int i=0 ;i<SpeedLine.Length ;i++ )
				{
					SpeedLine[ i ].SetActive( false );
				}
				setState( STATE_CHOOSE );
			}
			else
			{
				sp_Magic.PlayAnim( 5 );
				Delay( 0.5f );
			}
			break;
		case STATE_CHOOSE :
			break;
		case STATE_ITEMREMAIN :
			// The two unchosen hats open one Delay after the chosen hat; their pop-outs recolor
			// their scores and do not credit them.
			Msg.SetActive( false );
			sp_Magic.PlayAnim( 3 );	
			
			if( _nChoose == 0 )
			{
				OpenTreasure( go_Hat[ 1 ] , go_item[ 1 ] );
				OpenTreasure( go_Hat[ 2 ] , go_item[ 2 ] );
			}
			else if( _nChoose == 1 )
			{
				OpenTreasure( go_Hat[ 0 ] , go_item[ 0 ] );
				OpenTreasure( go_Hat[ 2 ] , go_item[ 2 ] );
			}			
			else		// 2
			{
				OpenTreasure( go_Hat[ 1 ] , go_item[ 1 ] );
				OpenTreasure( go_Hat[ 0 ] , go_item[ 0 ] );
			}

			setState( STATE_END );
			
			break;
		// STATE_END has already waited 5 s in setState, and End then reports the result.
		case STATE_END :
			End();
			break;
		}
	}
	
	public void Delay(float ftime)
	{
		// A HOTween tween on the delay field serves only as a timer: after ftime seconds its
		// OnComplete calls onTime. Every timed state change goes through here.
		HOTween.To(this, ftime, new TweenParms().Prop("delay", 0).OnComplete( onTime ) );	
	}
	
	public void setState( int state )
	{
		// _nState is set before the entry actions, so a Delay armed below finds the new state when
		// onTime fires.
		int i=0;
		_nState = state;
		switch( _nState )
		{
		case STATE_IDLE :
			break;
		case STATE_START :
			Magic.GetComponent<Animation>().Stop();
			Magic.GetComponent<Animation>()[ "Circus_magic_up" ].time = 0;
			Magic.GetComponent<Animation>().Play( "Circus_magic_up" );
			
			sp_Magic.PlayAnim( 0 );
			
			StartLight.SetActive( true );
			StartLight.transform.position = Magic.transform.position + new Vector3( 0, 0, 1 );
			StartLightScript.PlayAnim( 0 );
			
			BirdFly( 0 , 0 , 2 );
			Delay( 2.5f );
			break;
		case STATE_HIDE :
			sp_Magic.PlayAnim( 0 );
			for( i=0; i<3; i++ )
				HideTreasure( go_item[ i ] , go_Hat[ i ] );
			Delay( 1.5f );
			break;
		// go_Hat[0] is kept as the hat at x 0 and go_Hat[1] as the hat at -220, so after the two
		// objects are tweened to each other's place their array entries are swapped.
		case STATE_MESS_L :
			Magic.transform.localScale = new Vector3(1,1,1);
			HOTween.To( Magic.transform , 0.3f , new TweenParms().Prop( "localPosition" , new Vector3(-50,30,2) ) );
			
			L_hand[0].SetActive( true );
			PackedSprite script = L_hand[0].GetComponent(  "PackedSprite" ) as PackedSprite;
			script.PlayAnim( 0 );
			
			R_hand[0].SetActive( true );
			script = R_hand[0].GetComponent(  "PackedSprite" ) as PackedSprite;
			script.PlayAnim( 0 );
			
			HOTween.To( go_Hat[ 0 ].transform , 0.3f , new TweenParms().Ease( EaseType.EaseInCirc ).Prop( "localPosition" , new Vector3( -220 , 0 , 0 ) ) );
			HOTween.To( go_Hat[ 1 ].transform , 0.3f , new TweenParms().Ease( EaseType.EaseInCirc ).Prop( "localPosition" , new Vector3( 0 , 0 , 0 ) ) );
			
			GameObject tmp = go_Hat[ 0 ];
			go_Hat[ 0 ] = go_Hat[ 1 ];
			go_Hat[ 1 ] = tmp;
			
			Delay( 0.5f );
			break;
		case STATE_MESS_R :
			// Mirrors the magician with a negative x scale and swaps the center and right hats in
			// the same way, keeping go_Hat[2] as the hat at 220.
			Magic.transform.localScale = new Vector3(-1,1,1);
			HOTween.To( Magic.transform , 0.3f , new TweenParms().Prop( "localPosition" , new Vector3(50,30,2) ) );
			
			L_hand[0].SetActive( true );
			script = L_hand[0].GetComponent(  "PackedSprite" ) as PackedSprite;
			script.PlayAnim( 0 );
			
			R_hand[0].SetActive( true );
			script = R_hand[0].GetComponent(  "PackedSprite" ) as PackedSprite;
			script.PlayAnim( 0 );
			
			HOTween.To( go_Hat[ 0 ].transform , 0.3f , new TweenParms().Ease( EaseType.EaseInCirc ).Prop( "localPosition" , new Vector3( 220 , 0 , 0 ) ) );
			HOTween.To( go_Hat[ 2 ].transform , 0.3f , new TweenParms().Ease( EaseType.EaseInCirc ).Prop( "localPosition" , new Vector3( 0 , 0 , 0 ) ) );
			
			tmp = go_Hat[ 0 ];
			go_Hat[ 0 ] = go_Hat[ 2 ];
			go_Hat[ 2 ] = tmp;
			
			Delay( 0.3f );
			break;
		case STATE_MESS_C :
			// For the two-handed shuffle, hand pair 0 is replaced by pairs 1 and 2, every hat
			// switches to sprite animation 1, and its looping seq_mess restarts.
			Magic.transform.localScale = new Vector3(1,1,1);
			HOTween.To( Magic.transform , 0.15f , new TweenParms().Prop( "localPosition" , new Vector3(0,30,2) ) );
			
			L_hand[0].SetActive( false );
			R_hand[0].SetActive( false );

			L_hand[1].SetActive( true );
			script = L_hand[1].GetComponent(  "PackedSprite" ) as PackedSprite;
			script.PlayAnim( 0 );
			
			R_hand[1].SetActive( true );
			script = R_hand[1].GetComponent(  "PackedSprite" ) as PackedSprite;
			script.PlayAnim( 0 );
			
			L_hand[2].SetActive( true );
			script = L_hand[2].GetComponent(  "PackedSprite" ) as PackedSprite;
			script.PlayAnim( 0 );
			
			R_hand[2].SetActive( true );
			script = R_hand[2].GetComponent(  "PackedSprite" ) as PackedSprite;
			script.PlayAnim( 0 );
			
			for( i=0; i<3; i++ )
			{
				//hat
				GameObject _hat=go_Hat[ i ].transform.Find( "hat" ).gameObject;
				script = _hat.GetComponent(  "PackedSprite" ) as PackedSprite;
				script.PlayAnim( 1 );
				seq_mess[ i ].Restart();
			}
			
			// ResetSpeedLine repositions all three lines at once, and each line's 6-loop alpha
			// tween to 0.75 calls it again on every loop, so the lines jump to new random spots
			// every 0.25 s for 1.5 s.
			for( i=0; i<SpeedLine.Length; i++ )
			{
				ResetSpeedLine();
				HOTween.To( SpeedLineScript[ i ] , 0.25f , new TweenParms().Prop( "Color" ,new Color(1, 1, 1, 0.75f) ).Loops( 6 , LoopType.Restart ).OnStepComplete( ResetSpeedLine ) );
			}
			Delay( 1 );
			break;
		case STATE_CHOOSE :
			// Stops the shuffle: hats return to animation 0 and their sequences pause before the
			// final slide.
			for( i=0; i<3; i++ )
			{
				//hat
				GameObject _hat=go_Hat[ i ].transform.Find( "hat" ).gameObject;
				script = _hat.GetComponent(  "PackedSprite" ) as PackedSprite;
				script.PlayAnim( 0 );
				seq_mess[ i ].Pause();
			}
				
			Magic.GetComponent<Animation>().Play( "Circus_magic_idle" );
			sp_Magic.PlayAnim( 0 );	
		
			L_hand[1].SetActive( false );
			R_hand[1].SetActive( false );
			L_hand[2].SetActive( false );
			R_hand[2].SetActive( false );
			
			// Slides the shuffled hats to x 0, 220 and -220; only the first tween calls
			// openAnimeLock, so taps unlock 0.2 s after entry.
			HOTween.To( go_Hat[ 0 ].transform , 0.2f , new TweenParms().Ease( EaseType.Linear ).Prop( "localPosition" , new Vector3( 0 , 0 , 0 ) ).OnComplete( openAnimeLock ) );
			HOTween.To( go_Hat[ 1 ].transform , 0.2f , new TweenParms().Ease( EaseType.Linear ).Prop( "localPosition" , new Vector3( 220 , 0 , 0 ) ) );
			HOTween.To( go_Hat[ 2 ].transform , 0.2f , new TweenParms().Ease( EaseType.Linear ).Prop( "localPosition" , new Vector3( -220 , 0 , 0 ) ) );
			
			// The array then reverts to the named hats, so a tapped hat's name suffix indexes its
			// own entries in go_Hat and go_item.
			for( i=0; i<ITEM_NUM; i++ )
				go_Hat[ i ] = _middle.transform.Find( "hat" + i ).gameObject;
			
			Msg.SetActive( true );
			break;
		case STATE_ITEMREMAIN :
			// Rearranges go_item so the chosen index holds the treasure that was at index 0, the
			// one carrying go_Score[0], and orders the other two at random. For _nChoose 2,
			// swapping 0 and 2 gives [orig2, orig1, orig0], and the coin flip may then swap 0 and
			// 1 to give [orig1, orig2, orig0].
			sp_Magic.PlayAnim( 2 );	
			if( _nChoose == 0 )
			{
				if( Random.value < 0.5f )
				{
					GameObject tmpItem = go_item[ 1 ];
					go_item[ 1 ] = go_item[ 2 ];
					go_item[ 2 ] = tmpItem;
				}
			}
			else if( _nChoose == 1 )
			{
				GameObject tmpItem = go_item[ 0 ];
				go_item[ 0 ] = go_item[ 1 ];
				go_item[ 1 ] = tmpItem;
				
				if( Random.value < 0.5f )
				{
					tmpItem = go_item[ 0 ];
					go_item[ 0 ] = go_item[ 2 ];
					go_item[ 2 ] = tmpItem;
				}
			}
			else		// 2
			{
				GameObject tmpItem = go_item[ 0 ];
				go_item[ 0 ] = go_item[ 2 ];
				go_item[ 2 ] = tmpItem;
				
				if( Random.value < 0.5f )
				{
					tmpItem = go_item[ 1 ];
					go_item[ 1 ] = go_item[ 0 ];
					go_item[ 0 ] = tmpItem;
				}
			}
			
			// These are base positions; OpenTreasure later moves each treasure under its hat's x.
			go_item[ 0 ].transform.localPosition = new Vector3( 0, 0, 0 );
			go_item[ 1 ].transform.localPosition = new Vector3( 220, 0, 0 );
			go_item[ 2 ].transform.localPosition = new Vector3( -220, 0, 0 );
			
			OpenTreasure( go_Hat[ _nChoose ] , go_item[ _nChoose ] );
			
			OpenLight.SetActive( true );
			// The open light is placed 180 below the chosen hat and 1 further along z, in world
			// space.
			OpenLight.transform.position = go_Hat[ _nChoose ].transform.position + new Vector3( 0, -180, 1 );
			OpenLightScript.PlayAnim( 0 );
			Delay( 1 );
			break;
		case STATE_END :
			Delay( 5 );
			break;
		}
	}
	
	void ResetSpeedLine()
	{
		// Keeps each line's x but draws y from -179 to -140 (the int Random.Range excludes 180), z
		// at go_Hat[0]'s z minus 3 or minus 2, and y scale 0.5, 0.75 or 1. It also restores full
		// alpha so the tween can fade it again.
		for( int i=0 ;i<SpeedLine.Length ;i++ )
		{
			SpeedLine[ i ].transform.position = new Vector3( SpeedLine[ i ].transform.position.x , 
			                                                   -Random.Range( 140 , 180 ) , 
			                                                   go_Hat[ 0 ].transform.position.z + Random.Range( 0 , 2 ) - 3 );
			SpeedLine[ i ].transform.localScale = new Vector3(1 ,0.5f + 0.25f * Random.Range( 0 , 3 ) , 1);			
			SpeedLineScript[ i ].Color = new Color(1 , 1, 1 , 1);
		}
	}
	
	void openAnimeLock()
	{
		// Callback from the STATE_CHOOSE slide; nothing sets the lock again before the next Init,
		// so TouchAction's state check is what stops further taps after a choice.
		animeLock = false;
	}
	
	public override void TouchAction( cs_TouchBoxParam Param ) {
		// Only a Down during STATE_CHOOSE with the lock cleared counts. The text after the hat
		// prefix of the tapped object's name becomes _nChoose, so "hat2" gives 2, and int.Parse
		// throws FormatException if no number follows.
		switch ( Param._mouseMode ) {
			case "Drag":
				break;
			
			case "Down":
				if( _nState == STATE_CHOOSE && !animeLock )
				{
					GameObject btnObj=Param._gameObject;
					_nChoose = int.Parse( btnObj.name.Substring( "hat".Length , btnObj.name.Length - "hat".Length ) );
					setState( STATE_ITEMREMAIN );
					cs_main.getInstance.getCsAudioM.playEffectSound( string.Format( "bonus_{0}" , 2 ) , false );
				}
				break;
			
			case "Up":
				break;
		}
	}

	IEnumerator GameAnimationPerformances()
	{
		
		yield break;
	}

	
	void AnimFinished( SpriteBase sp )
	{
		
				
	}

	
	public override void UnityAnimCompleted( GameObject GObj )
	{
		if( GObj.name == "magic" )
		{
			if( GObj.GetComponent<Animation>().IsPlaying( "Circus_magic_up" ))
			{
				Magic.GetComponent<Animation>().Play( "Circus_magic_idle" );
			}		
		}
		else if( GObj.name == "hat" )
		{
			// The hat's index comes from its parent's name (hat1 gives 1) and selects the go_item
			// entry that setState(STATE_ITEMREMAIN) placed under that hat.
			string str = GObj.transform.parent.name;
			int index = int.Parse( str.Substring( "hat".Length , str.Length - "hat".Length ) );
			if( GObj.GetComponent<Animation>().IsPlaying( "Circus_HatPopIn" ))
			{
				go_item[ index ].SetActive( false );
			}
			else if( GObj.GetComponent<Animation>().IsPlaying( "Circus_HatPopOut" ))
			{
				go_item[ index ].SetActive( true );
				// Only the treasure carrying go_Score[0] credits the player with GetScore(0) and
				// shows it on the board; the others get SetScoreColor with 2.
				GameObject scoreOfBrocken = go_item[ index ].transform.Find( "Score(Clone)" ).gameObject;
				if( scoreOfBrocken.Equals( go_Score[ 0 ] ) == false )
				{
					SetScoreColor( scoreOfBrocken , 2 );
				}
				else
				{
					ShowScore( BoardScore , _bonusRewardCircus.GetScore( 0 ) );
					BoardScore.transform.position = _score.transform.position;
					_bonusRewardCircus.AddPlayerGotScore( _bonusRewardCircus.GetScore( 0 ) );
				}
			}
		}
		else if( GObj.name == "birdanim" )
		{
			// Destroys the whole bird clone made by BirdFly, not just the animated child.
			Destroy( GObj.transform.parent.gameObject );
		}
	}

	// ------------------------------------------------------------------------------------------------------------------------------
	

	// ------------------------------------------------------------------------------------------------------------------------------
	// 結束時的遊戲效果
	public override void End() {
		// _isStart makes this run once per round. It reports the player's score and line bet,
		// sends the total reward as a collect, then starts CheckSkipEnd by name.
		if( _isStart == false ) return;
		_bonusGame_info.SetEndInfo( _bonusRewardCircus.GetPlayerGotScore() , _bonusRewardCircus.GetLineBet() );
		_bonusGame_info.visible = true;
		cs_net_sender_slots.getInstance.sendCollectBonusGame( _bonusRewardCircus.GetPlayerNowTotalReward() );
		_isStart = false;
		StartCoroutine( "CheckSkipEnd" );
	}
	// ------------------------------------------------------------------------------------------------------------------------------
	
	// ------------------------------------------------------------------------------------------------------------------------------
	// 關閉 Bonus Game
	public override void Close() {
		// Reset runs first, and the leave message reads the reward total before _bonusRewardCircus
		// is nulled, so this order must be kept.
		Reset();
		cs_net_sender_slots.getInstance.sendLeaveBonusGame( _bonusRewardCircus.GetPlayerNowTotalReward() );
		
		_bonusRewardCircus = null;
		cs_slot_main.getInstance.ShowSlot();
	}
	
	// 清除 Bonus 遺留在 Scene 的圖件
	public override void Reset() {
		_bonusGame_info.SetStartInfo();
		
		// 關掉 StartLight 與 OpenLight
		StartLight.SetActive( false );
		OpenLight.SetActive( false );
		
		for( int i=0 ;i<go_Score.Length ;i++ )
		{		// 刪除舊的 Score
			Destroy( go_Score[ i ] );
		}
		Destroy( BoardScore );
		
		// treasure
		for( int i=0; i<go_item.Length; i++ )
		{
			go_item[ i ].SetActive( true );
			// Walks the children from the last one and destroys every clone, which covers the
			// sparkles from PutTreasure and the score clones from Play.
			for( int j=go_item[ i ].transform.childCount-1; j>=0; j-- )
			{
				if( go_item[ i ].transform.GetChild( j ).gameObject.name.EndsWith( "(Clone)" ))
				{
					Destroy( go_item[ i ].transform.GetChild( j ).gameObject );
				}
			}
			go_item[ i ].SetActive( false );
		}
		
		// Returns the hats to the layout used before the first swap, with hat 0 centered and hat 1
		// at -220; go_Hat holds the named hats here.
		go_Hat[ 0 ].transform.localPosition = new Vector3(0,0,0);
		go_Hat[ 1 ].transform.localPosition = new Vector3(-220,0,0);
	}

	public override void SetAutoEndScore()
	{
		// Forwards to the reward object, which is null after Close.
		_bonusRewardCircus.SetPlayerAutoScore();
	}
}
