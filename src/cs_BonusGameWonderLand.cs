/*
 * Runs a two-stage bonus game as a coroutine state machine in m_state. Play starts at state 0:
 * AliceOut falls onto a scrolling background until it lands (state 4), then rising keys spawn
 * every 0.5 s while the player drags Alice sideways to touch them. Each key touched adds
 * keyDoorScore; once nowKeyNum reaches keyDoorNum, state 1 runs again and drops Alice into the
 * second scene (state 5). There the player taps one of two buttons, which plays a HOTween sequence
 * whose last step sets state 11 and calls End. The reward model built in Init supplies the key
 * count, both scores and the success flag, and resetOther puts every transform back for the next
 * round.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System;
using System.Collections.Generic;

public class cs_BonusGameWonderLand: cs_AbstractBonusGameBase 
{
	// 对应不同的状态，默认为空。
	private int m_state = -1;

	// 对应动画的变数。
	enum action
	{
		start,
		run,
		choice,
		ready,
		move,
		gametwo,
		/// <summary>
		/// gameover = 11 matches the m_state value that ends the round; the earlier members number
		/// 0 to 5, so start, run, move and gametwo line up with the states 0, 1, 4 and 5 that
		/// ChangeStep switches on as plain ints.
		/// </summary>
		gameover = 11
	}



	/// <summary>
	/// 要撞的鑰匙數
	/// </summary>
	private int keyDoorNum;
	/// <summary>
	/// 撞到鑰匙所得之得分
	/// </summary>
	private int keyDoorScore;

	/// <summary>
	/// 過關成功所得之得分
	/// </summary>
	private int processScore;

	/// <summary>
	/// 是否過關成功
	/// </summary>
	private bool IsProcess;

	/// <summary>
	/// One flag per key column (index 0 to 8, x = 400 down to -400); true while a key clone exists
	/// in that column. createKey sets it, while destroyKey, TriggerAction and resetOther clear it.
	/// </summary>
	private bool[] IsKeyAlive = new bool[9];

	/// <summary>
	/// Bonus game wonder land.
	/// </summary>
	private cs_BonusRewardWonderLand _bonusRewardWonderLand = null;


	/// <summary>
	/// The main camera.
	/// </summary>
	private Camera mainCamera;

	/// <summary>
	/// Background layers: Sence0 and Sence1 scroll upward during the falls, and Sence2 is the door
	/// scene slid in at x 0 for stage two.
	/// </summary>
	private Transform Sence0;
	private Transform Sence1;
	private Transform Sence2;
	private Transform TransKiss;
	private Transform TransWhatIsUp;
	private Transform TransGameOneInfo;
	private Transform TransGameTwoInfo;

	/// <summary>
	/// 第二關的愛麗絲
	/// </summary>
	private Npc AliceOut;

	/// <summary>
	/// The alice1.
	/// </summary>
	private Npc Alice1;

	/// <summary>
	/// The alice2.
	/// </summary>
	private Npc Alice2;

	/// <summary>
	/// The rabbit.
	/// </summary>
	private Npc Rabbit;

	/// <summary>
	/// The right door.
	/// </summary>
	private Npc RightDoor;

	/// <summary>
	/// The left door.
	/// </summary>
	private Npc LeftDoor;

	/// <summary>
	/// 鑰匙
	/// </summary>
	private Key KeyDoor;

	/// <summary>
	/// 大結果按鈕
	/// </summary>
	private Button TransBig;

	/// <summary>
	/// 小結果按鈕
	/// </summary>
	private Button TransSmall;

	/// <summary>
	/// 分數牌
	/// </summary>
	private ScoreBoard _scoreBoard;

	/// <summary>
	/// The _total score.
	/// </summary>
	private GameObject _totalScore;

	/// <summary>
	/// The touch key effect.
	/// </summary>
	private PackedSprite TouchKeyEffect;

	/// <summary>
	/// Sprite of TransWhatIsUp; whatIsUpEffect tweens its scale.
	/// </summary>
	private PackedSprite WhatIsUpEffect;
	
	/// <summary>
	/// The last drag position.
	/// </summary>
	private float lastPos;


	/// <summary>
	/// BoxCollider taken from Alice2 in Create; it is enabled only between landing and collecting
	/// the last key.
	/// </summary>
	private BoxCollider touchMap;












	// Key是否落下
	private bool IsDrop = false;
	// 下降的速度
	private float dropVel = 20f;

	/// <summary>
	/// The is two sence.
	/// </summary>
	private bool IsTwoSence = false;

	/// <summary>
	/// The now key num.
	/// </summary>
	private int nowKeyNum = 0;

	/// <summary>
	/// The total score.
	/// </summary>
	private int totalScore = 0;

	/// <summary>
	/// Live touch-effect clones; touchKeyEffect adds to it and resetKeyEffect destroys and removes
	/// them.
	/// </summary>
	private List<GameObject> KeyEffect = new List<GameObject>();

	// 各Key的位置
	private Vector3[] KeyPosition = new Vector3[9];

	// 各Key的結束位置
	private Vector3[] KeyEndPosition = new Vector3[9];

	private GameObject[] KeyGo = new GameObject[9];

	private GameObject music;

	private void Start()
	{
		// Falls back to a fixed parameter set only when no caller has created and initialised the
		// game already.
		if(!this._isCreate)
		{
			int[] bonusParams = {300, 1 , 5000, 30};
			this.Init(1, 2,bonusParams, 30);
		}
	}

	/// <summary>
	/// Each case does one tick of work and, except for 5 and 11, restarts itself with the current
	/// m_state. State changes made elsewhere (updatePos, TriggerAction) therefore take effect on
	/// the next tick without touching the running coroutine.
	/// </summary>
	private IEnumerator ChangeStep(int step)
	{
		int _step = step;
		
		// 透過狀態來分配事件。
		switch(_step)
		{
		// Intro: Alice2 plays its drop animation, the background starts looping, and after 0.5 s
		// the chain moves to the falling state 1.
		case 0:
			m_state = 1;
			
			Alice1.setActive(false);
			Alice2.setActive(true);

			Alice2.play("Drop");

			// loopSence relies on the start positions set by resetOther (Sence0 at y -1, Sence1 at
			// y -800).
			loopSence ();

			yield return new WaitForSeconds( 0.5f ) ;

			// Stops earlier-started coroutines on this component so only one ChangeStep chain
			// keeps looping; the new one reads m_state fresh.
			StopAllCoroutines();
			
			StartCoroutine(ChangeStep(m_state));
			
			break;
		// Fall tick every 0.03 s. The first fall uses updatePos(npc), which ends at landing; after
		// all keys IsTwoSence selects the overload that ends at y -550.
		case 1:
			
			yield return new WaitForSeconds( 0.03f ) ;

			if(IsTwoSence)
			{
				updatePos(AliceOut, 2);
			}else
			{
				updatePos(AliceOut);
			}

			StopAllCoroutines();
			
			StartCoroutine(ChangeStep(m_state));
			break;
		// Key stage: one spawn attempt every 0.5 s for as long as m_state stays 4; TriggerAction
		// switches to 1 once enough keys are taken.
		case 4:

			yield return new WaitForSeconds(0.5f);

			// createKey returns at once when nowKeyNum equals keyDoorNum, so extra ticks spawn
			// nothing.
			createKey();

			StopAllCoroutines();

			StartCoroutine(ChangeStep(m_state));

			break;

		// Second scene; this case does not restart the chain, so the game waits here until
		// TouchAction handles a button release.
		case 5://第二局
			
			yield return new WaitForSeconds( 1f ) ;
			
			playGame2Info();

			changeSenceTwo();


			// The rabbit starts at x 180, the right end of the path that rabbitWanderAni walks
			// back and forth.
			Rabbit.GO.transform.localPosition = new Vector3(180F,-10F,0);
			Rabbit.play("Walk");

			rabbitWanderAni();

			// Stops tweens on both Alice sprites before AliceOut is repositioned at y -235 and
			// scale 0.7, the size the outcome animations later change to 1 or 0.5.
			HOTween.Kill(Alice1.GO.transform);
			HOTween.Kill(Alice2.GO.transform);

			AliceOut.GO.transform.localPosition = new Vector3(0F, -235F, 0F);
			AliceOut.GO.transform.localScale = new Vector3(0.7F, 0.7F, 0.7F);

			Alice1.setActive(false);
			Alice2.setActive(true);

			Alice2.play("Think");

			// Moves both buttons from their parked positions to x ±190 so they become the two
			// choices.
			TransBig.GO.transform.localPosition = new Vector3(190F,-170F,-1F);
			TransSmall.GO.transform.localPosition = new Vector3(-190F,-170F,-1F);



			break;
		// Runs synchronously on the coroutine's first step, since nothing is yielded before End.
		case 11:
			End();
			break;
		}
	}
	
	/// <summary>
	/// Walks the rabbit left to x -190 in 1.5 s; a 0.1 s turn delayed by 1.5 s then calls
	/// rabbitWanderAni2, which walks back to x 180 and calls this again, looping until the outcome
	/// animations kill the rabbit's tweens.
	/// </summary>
	private void rabbitWanderAni()
	{
		TweenParms parms1 = new TweenParms();
		TweenParms parms2 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(-190F,-10F,0F) );
		parms2.Prop("localRotation", new Vector3(0F,180F,0F) );
		
		parms1.Ease(EaseType.Linear);
		
		parms2.Delay(1.5f);
		
		// Chaining through the turn tween's completion keeps each leg in step: walk 1.5 s, turn
		// 0.1 s, then the next leg starts.
		parms2.OnComplete(rabbitWanderAni2);
		
		HOTween.To(Rabbit.GO.transform, 1.5F, parms1);
		HOTween.To(Rabbit.GO.transform, 0.1F, parms2);
	}
	
	private void rabbitWanderAni2()
	{
		TweenParms parms1 = new TweenParms();
		TweenParms parms2 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(180F,-10F,0F) );
		parms2.Prop("localRotation", new Vector3(0F,0F,0F) );
		
		parms1.Ease(EaseType.Linear);
		
		parms2.Delay(1.5f);
		
		parms2.OnComplete(rabbitWanderAni);
		
		HOTween.To(Rabbit.GO.transform, 1.5F, parms1);
		HOTween.To(Rabbit.GO.transform, 0.1F, parms2);
	}
	
	/// <summary>
	/// Creates the key loop.
	/// </summary>
	private void createKeyLoop()
	{
	}


	/// <summary>
	/// Creates the key.
	/// </summary>
	private void createKey()
	{
		// No more keys once the target count is reached.
		if(nowKeyNum == keyDoorNum){
			return;
		}

		//create the first key searching position index.
		int keyIndex = UnityEngine.Random.Range(0, 9);
		
		// A random column 0 to 8 is picked (the int Range excludes 9). The clone is made only if
		// that column has no live key, so an occupied column means nothing spawns this tick.
		for(int i = 0; i < IsKeyAlive.Length; i++)
		{
			//if the position index is IsKeyAlive, not to create.
			if(!IsKeyAlive[keyIndex])
			{
				//clone the Key by the key_door class.
				Vector3 pos = KeyPosition[keyIndex];
				
				// The clone comes from the KeyDoor template, is parented under _middle, and is
				// given its glow and its rise before the column is marked taken.
				KeyGo[i] = (GameObject)UnityEngine.Object.Instantiate(KeyDoor.GO, pos, Quaternion.identity);

				KeyGo[i].transform.parent = _middle.transform;

				keyLigthEffect(KeyGo[i]);

				keyAni(keyIndex, KeyGo[i]);

				IsKeyAlive[keyIndex] = true;
				
				return;
			}
		}
	}

	/// <summary>
	/// Spawns a star 2 units closer on z, then fades it to alpha 0, doubles its scale and lifts it
	/// 100 units over 0.3 s. The tweens are applied to every effect still in KeyEffect, so
	/// overlapping touches restart together.
	/// </summary>
	private void touchKeyEffect(Vector3 pos)
	{
		
		Vector3 starPos = new Vector3(pos.x, pos.y, pos.z-2.0F);
		
		GameObject Go = (GameObject)UnityEngine.Object.Instantiate(TouchKeyEffect.gameObject, starPos, Quaternion.identity);
		
		KeyEffect.Add(Go);
		
		Vector3 endPos = new Vector3((float)starPos.x, (float)starPos.y+100F, starPos.z);
		
		TweenParms parms1 = new TweenParms();
		TweenParms parms2 = new TweenParms();
		TweenParms parms3 = new TweenParms();
		
		parms1.Prop("Color", new Color(1F,1F,1F,0F) );
		parms2.Prop("localScale", new Vector3(2F,2F,2F) );
		parms3.Prop("localPosition", endPos );
		
		// When the rise finishes, resetKeyEffect destroys the tracked effect clones.
		parms3.OnComplete(resetKeyEffect);
		
		for(int i=0; i<KeyEffect.Count; i++ )
		{
			HOTween.To(KeyEffect[i].GetComponent<PackedSprite>(), 0.3F,  parms1);
			HOTween.To(KeyEffect[i].transform, 0.3F,  parms2);
			HOTween.To(KeyEffect[i].transform, 0.3F,  parms3);
		}
	}
	
	/// <summary>
	/// Destroys effect clones and removes them from KeyEffect in the same loop.
	/// </summary>
	private void resetKeyEffect()
	{
		for(int i = 0; i < KeyEffect.Count; i++ )
		{
			UnityEngine.Object.Destroy( KeyEffect[i] );
			
			KeyEffect.RemoveAt( i );
		}
	}

	/// <summary>
	/// Finds the three KeyLightEffect0..2 children of a key clone and pulses their alpha toward 0.5
	/// forever, at 0.8, 0.5 and 0.3 s, so the three glows drift out of step.
	/// </summary>
	private void keyLigthEffect(GameObject GO)
	{
		PackedSprite[] ps = new PackedSprite[3];
		
		for(int i = 0;i<ps.Length;i++){
			
			ps[i] = GO.transform.Find("KeyLightEffect"+i).GetComponent<PackedSprite>();
			
		}
		
		TweenParms parms1 = new TweenParms();
		parms1.Prop("Color", new Color(1F,1F,1F,0.5F) );
		// Incremental looping keeps repeating the colour change for as long as the clone lives.
		parms1.Loops(-1, LoopType.Incremental);
		
		HOTween.To(ps[0], 0.8F,  parms1);
		HOTween.To(ps[1], 0.5F,  parms1);
		HOTween.To(ps[2], 0.3F,  parms1);
	}
	
	
	/// <summary>
	/// Animates the key.
	/// </summary>
	private void keyAni(int index, GameObject Go){
		
		// Moves the key straight from y -400 to y 500 in its column over 2 s linearly, about 450
		// units per second; the column index and clone are passed to destroyKey on completion.
		int index2 = index;
		Vector3 pos = KeyEndPosition[index2];
		GameObject GO = Go;
		
		
		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("localPosition", pos);
		parms1.Ease(EaseType.Linear);
		
		parms1.OnComplete(destroyKey, index2, GO);
		
		HOTween.To(GO.transform, 2F, parms1);
		
	}

	/// <summary>
	/// 鑰匙移動完成後銷毀掉(相關陣列與物件)
	/// </summary>
	/// <param name="data">Data.</param>
	private void destroyKey(TweenEvent data)
	{
		// The OnComplete arguments arrive as an object array in the order keyAni passed them:
		// column index, then clone.
		int index = (int)((object[])data.parms)[0];
		
		GameObject Go = (GameObject)((object[])data.parms)[1];

		// Frees the column so createKey can spawn there again, then removes a key that rose past
		// the top untouched.
		IsKeyAlive[index] = false;
		
		UnityEngine.Object.Destroy(Go);
	}
	
	/// <summary>
	/// Checks the key ID.
	/// </summary>
	/// <returns>The key I.</returns>
	/// <param name="_go">_go.</param>
	private int checkKeyId(GameObject _go)
	{
		// Recovers the column from the key's local x, floored: 400 maps to 0, 0 to 4, -400 to 8.
		// Any other x falls through and returns 0.
		int id = 0;
		
		int xPos = Mathf.FloorToInt(_go.transform.localPosition.x);
		
		switch(xPos)
		{
		case 400:
			id = 0;
			break;
		case 300:
			id = 1;
			break;
		case 200:
			id = 2;
			break;
		case 100:
			id = 3;
			break;
		case 0:
			id = 4;
			break;
		case -100:
			id = 5;
			break;
		case -200:
			id = 6;
			break;
		case -300:
			id = 7;
			break;
		case -400:
			id = 8;
			break;
		}
		
		return id;
		
	}

	/// <summary>
	/// Both layers move up 800 units in 2 s and restart: Sence0 from y -1 to 800 and Sence1 from
	/// -800 to 0, so Sence1 fills the space Sence0 leaves and the fall looks endless.
	/// </summary>
	private void loopSence()
	{
		TweenParms parms1 = new TweenParms();
		TweenParms parms2 = new TweenParms();

		parms1.Prop("localPosition", new Vector3(0F,800F,0F)).Loops(-1, LoopType.Restart);//第一層
		parms1.Ease(EaseType.Linear);

		parms2.Prop("localPosition", new Vector3(0F,0F,0F)).Loops(-1, LoopType.Restart);//第2層
		parms2.Ease(EaseType.Linear);
		
		HOTween.To(Sence0.transform, 2F, parms1);
		HOTween.To(Sence1.transform, 2F, parms2);
	}

	/// <summary>
	/// Kills the endless scroll loops first; otherwise they would keep overwriting the positions
	/// set below.
	/// </summary>
	private void changeSenceTwo()
	{
		HOTween.Kill(Sence0);
		HOTween.Kill(Sence1);

		// Slides both scroll layers aside to x -1280 and brings Sence2 from x 1280 to the centre.
		Sence0.localPosition = new Vector3(-1280F,-1F,0F);
		Sence1.localPosition = new Vector3(-1280F,-800F,0F);
		Sence2.localPosition = new Vector3(0F,0,0F);
	}

	
	/// <summary>
	/// Updates the position.
	/// </summary>
	/// <param name='_npc'>
	/// Npc.
	/// </param>
	private void updatePos(Npc _npc)
	{
		// Moves the NPC down dropVel (20) units per call; one call per 0.03 s tick is about 667
		// units per second.
		float realVel = 1 * dropVel;
		
		float newY = _npc.GO.transform.localPosition.y - realVel;
		
		_npc.GO.transform.localPosition = new Vector3(_npc.GO.transform.localPosition.x, newY, _npc.GO.transform.localPosition.z);
		
		// Landing: starting from y 650 (resetOther), the 33rd tick gives y -10, the first below
		// 0.1. It fades the stage-one hint, switches to the key state and enables Alice's
		// collider.
		if(newY < 0.1f ){
			playGame1Info();
			m_state = 4;
			touchMap.enabled = true;
		}
	}
	
	/// <summary>
	/// Same fall with a lower floor; num only selects this overload.
	/// </summary>
	private void updatePos(Npc _npc, int num)
	{
		float realVel = 1 * dropVel;
		
		float newY = _npc.GO.transform.localPosition.y - realVel;
		
		_npc.GO.transform.localPosition = new Vector3(_npc.GO.transform.localPosition.x, newY, _npc.GO.transform.localPosition.z);
		
		// From a landing at y -10, 27 ticks reach exactly -550, which is not below it, so the 28th
		// tick (-570) ends the fall and ChangeStep runs case 5 next.
		if(newY < -550F ){
			m_state = 5;
		}
	}

	



	/// <summary>
	/// 大結果動畫
	/// </summary>
	private void bigProcessAni()
	{
		// Success on the big button. Killing the rabbit's transform tweens ends the wander loop
		// before the scripted moves start. The intervals add up to about 6.7 s before playEnd: the
		// rabbit walks right and uses the right door, then Alice (scaled to 1) follows, wins and
		// gets the kiss.
		HOTween.Kill(Rabbit.GO.transform);

		//play the sequence animation
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		
		//inserting the tween animation to sequence one by one.
		seq.AppendCallback(aiTurnRun); 
		seq.AppendInterval(0.1f); 
		seq.AppendCallback(aiWalk); 
		seq.AppendInterval(1.2f); 
		seq.AppendCallback(aiStop); 
		seq.AppendInterval(0.3f);
		seq.AppendCallback(aiOpen1); 
		seq.AppendInterval(0.3f);
		seq.AppendCallback(aiOpen2); 
		seq.AppendInterval(1.0f);
		seq.AppendCallback(aiInto); 
		seq.AppendInterval(0.5f);
		seq.AppendCallback(aiClose); 
		seq.AppendInterval(0.1f);
		seq.AppendCallback(aliceWalkRightDoor);
		seq.AppendInterval(1f);
		seq.AppendCallback(aliceOpenRightDoor);
		seq.AppendInterval(0.1f);
		seq.AppendCallback(aiOpen2); 
		seq.AppendInterval(1.0f);
		seq.AppendCallback(aliceVictory);
		seq.AppendInterval(0.1f);
		seq.AppendCallback(kissAni); 
		seq.AppendInterval(1.0f);
		// Every outcome sequence ends here so the round always reaches End through state 11.
		seq.AppendCallback(playEnd); 
		//play
		seq.Play();

	}

	/// <summary>
	/// Faces the rabbit right by turning it 180 degrees about y.
	/// </summary>
	private void aiTurnRun()
	{
		TweenParms parms1 = new TweenParms();
		parms1.Prop("localRotation", new Vector3(0F,180F,0F) );
		
		HOTween.To(Rabbit.GO.transform, 0.1F, parms1);
	}

	/// <summary>
	/// Besides the rabbit's walk to x 250, this grows AliceOut from 0.7 to full size over 1 s; the
	/// success animation for the big button relies on that scale.
	/// </summary>
	private void aiWalk()
	{
		TweenParms parms1 = new TweenParms();
		TweenParms parms3 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(250F,-10F,0F) );
		parms1.Ease(EaseType.Linear);
		parms3.Prop("localScale", new Vector3(1F,1F,1F) );
		
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 180F, 0F);
		
		HOTween.To(Rabbit.GO.transform, 1.2F, parms1);
		HOTween.To(AliceOut.GO.transform, 1.0f, parms3);

	}

	private void aiStop()
	{
		Rabbit.stopAni();
		
		Rabbit.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);

		Rabbit.play("Stop");
	}

	private void aiOpen1()
	{
		Rabbit.stopAni();

		Rabbit.play("OpenLeft");
	}

	private void aiOpen2()
	{
		RightDoor.stopAni();

		RightDoor.play("Open");

	}

	private void aiInto()
	{
		Rabbit.stopAni();

		Rabbit.GO.transform.localRotation = Quaternion.Euler(0F, 180F, 0F);

		Rabbit.play("Into");
	}

	/// <summary>
	/// Both animations stop, and the rabbit is parked at x 1480, the same spot resetOther uses.
	/// </summary>
	private void aiClose()
	{
		Rabbit.stopAni();
		
		RightDoor.stopAni();
		
		Rabbit.GO.transform.localPosition = new Vector3(1480F,0F,0F);
	}
	
	//alice walk into the right door.
	private void aliceWalkRightDoor()
	{
		// Shows the Alice1 sprite instead of Alice2 and walks AliceOut to (160, 42) at the right
		// door in 1 s.
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 180F, 0F);
		
		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();

		Alice1.play("Walk");
		
		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(160F,42F,0F) );
		
		HOTween.To(AliceOut.GO.transform, 1f, parms1);
	}
	
	//alice is success and open the right door.
	private void aliceOpenRightDoor()
	{
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);

		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();
		Alice1.play("Success");
	}
	
	//alice's success and jump for victory.
	private void aliceVictory()
	{
		// Success sound, then Alice1's victory animation; the rabbit has already left.
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("bonus_{0}",4), false );

		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();

		Alice1.play("Victor");
	}


	/// <summary>
	/// 大失敗動畫
	/// </summary>
	private void bigFailAni()
	{
		// Failure on the big button: the rabbit uses the left door, Alice walks there at full
		// size, halts, the question effect pops, she cries. About 6.8 s pass before playEnd, and
		// no process score is added.
		HOTween.Kill(Rabbit.GO.transform);
		
		//play the sequence animation
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		
		//inserting the tween animation to sequence one by one.
		seq.AppendCallback(aiTurnRunLeft); 
		seq.AppendInterval(0.1f); 
		seq.AppendCallback(aiWalkLeft); 
		seq.AppendInterval(1.2f); 
		seq.AppendCallback(aiStopLeft); 
		seq.AppendInterval(0.3f);
		seq.AppendCallback(aiOpen1Left); 
		seq.AppendInterval(0.8f);
		seq.AppendCallback(aiOpen2Left); 
		seq.AppendInterval(1f);
		seq.AppendCallback(aiIntoLeft); 
		seq.AppendInterval(0.5f);
		seq.AppendCallback(aiCloseLeft); 
		seq.AppendInterval(0.1f);
		seq.AppendCallback(aliceWalkLeftDoor);
		seq.AppendInterval(1f);
		seq.AppendCallback(aliceStop);
		seq.AppendInterval(0.3f);
		seq.AppendCallback(whatIsUpEffect);
		seq.AppendInterval(0.5f);
		seq.AppendCallback(aliceCry);  
		seq.AppendInterval(1.0f);
		
		// Fail paths reach playEnd without kissAni, so only key scores count toward the total.
		seq.AppendCallback(playEnd); 
		//play
		seq.Play();
		
	}

	/// <summary>
	/// Faces the rabbit left (rotation 0), undoing any turn left by the wander loop.
	/// </summary>
	private void aiTurnRunLeft()
	{
		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("localRotation", new Vector3(0F,0F,0F) );
		
		HOTween.To(Rabbit.GO.transform, 0.1F, parms1);
	}
	
	private void aiWalkLeft()
	{
		TweenParms parms1 = new TweenParms();
		TweenParms parms3 = new TweenParms();

		parms1.Prop("localPosition", new Vector3(-200F,-10F,0F) );
		parms1.Ease(EaseType.Linear);
		parms3.Prop("localScale", new Vector3(1F,1F,1F) );
		
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);


		
		HOTween.To(Rabbit.GO.transform, 1.2F, parms1);
		HOTween.To(AliceOut.GO.transform, 1.0f, parms3);
		
	}
	
	private void aiStopLeft()
	{
		Rabbit.stopAni();
		
		Rabbit.GO.transform.localRotation = Quaternion.Euler(0F, 180F, 0F);
		
		Rabbit.play("Stop");
	}
	
	private void aiOpen1Left()
	{
		Rabbit.stopAni();
		
		Rabbit.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);
		
		Rabbit.play("OpenRight");
	}
	
	private void aiOpen2Left()
	{
		LeftDoor.stopAni();
		
		LeftDoor.play("Open");
		
	}
	
	private void aiIntoLeft()
	{
		Rabbit.stopAni();
		
		Rabbit.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);

		Rabbit.play("Into");
	}
	
	private void aiCloseLeft()
	{
		Rabbit.stopAni();
		
		LeftDoor.stopAni();
		
		Rabbit.GO.transform.localPosition = new Vector3(1480F,0F,0F);
	}
	
	
	
	//alice walk into the left door.
	private void aliceWalkLeftDoor()
	{
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);
		
		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();
		
		Alice1.play("Walk");
		
		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(-117F,42F,0F) );
		
		HOTween.To(AliceOut.GO.transform, 1f, parms1);
	}
	
	
	//she is fail!
	private void aliceStop()
	{
		// Kills AliceOut's walk tween wherever it is, 1 s after it started toward the left door.
		HOTween.Kill(AliceOut.GO.transform);
	}
	
	//and she is cry!
	private void aliceCry()
	{
		// Failure sound; also sends the question effect back to its parked x -1100 before Alice
		// cries.
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("bonus_{0}",5), false );

		TransWhatIsUp.localPosition = new Vector3(-1100F,0F,-2F);
		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();
		Alice1.play("Cry");
	}


	/// <summary>
	/// 小結果動畫
	/// </summary>
	private void smallProcessAni()
	{
		HOTween.Kill(Rabbit.GO.transform);
		
		//play the sequence animation
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		
		//inserting the tween animation to sequence one by one.
		seq.AppendCallback(aiTurnRunLeft); 
		seq.AppendInterval(0.1f); 
		seq.AppendCallback(aiWalkLeft2); 
		seq.AppendInterval(1.2f); 
		seq.AppendCallback(aiStopLeft); 
		seq.AppendInterval(0.3f);
		seq.AppendCallback(aiOpen1Left); 
		seq.AppendInterval(0.8f);
		seq.AppendCallback(aiOpen2Left); 
		seq.AppendInterval(1f);
		seq.AppendCallback(aiIntoLeft); 
		seq.AppendInterval(0.5f);
		seq.AppendCallback(aiCloseLeft); 
		seq.AppendInterval(0.1f);
		seq.AppendCallback(aliceWalkLeftDoor2); 
		seq.AppendInterval(1f);
		seq.AppendCallback(aliceOpenLeftDoor);
		seq.AppendInterval(0.3f);
		seq.AppendCallback(aiOpen2Left);
		seq.AppendInterval(1.0f);
		seq.AppendCallback(aliceVictory2);
		seq.AppendInterval(0.1f);
		seq.AppendCallback(kissAni2);
		seq.AppendInterval(1.0f);
		
		seq.AppendCallback(playEnd); 
		//play
		seq.Play();
		
	}
	
	/// <summary>
	/// Same as aiWalkLeft except AliceOut shrinks to half size, the look used by the small-button
	/// outcomes.
	/// </summary>
	private void aiWalkLeft2()
	{
		TweenParms parms1 = new TweenParms();
		TweenParms parms3 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(-200F,-10F,0F) );
		parms1.Ease(EaseType.Linear);
		parms3.Prop("localScale", new Vector3(0.5F,0.5F,0.5F) );

		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);
		
		HOTween.To(Rabbit.GO.transform, 1.2F, parms1);
		HOTween.To(AliceOut.GO.transform, 1.0f, parms3);
		
	}
	
	//alice walk into the left door.
	private void aliceWalkLeftDoor2()
	{
		// Walks the half-size Alice to (-200, -17), lower than the full-size walk to the left
		// door.
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);
		
		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();
		
		Alice1.play("Walk");
		
		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(-200F,-17F,0F) );
		
		HOTween.To(AliceOut.GO.transform, 1f, parms1);
	}
	
	private void aliceOpenLeftDoor()
	{
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 180F, 0F);

		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();
		Alice1.play("Success");
	}
	
	//alice's success and jump for victory.
	private void aliceVictory2()
	{
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("bonus_{0}",4), false );

		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);

		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();
		Alice1.play("Victor");
	}


	/// <summary>
	/// 小失敗動畫
	/// </summary>
	private void smallFailAni()
	{
		HOTween.Kill(Rabbit.GO.transform);
		
		//play the sequence animation
		Sequence seq = new Sequence(new SequenceParms().AutoKill(true));
		
		//inserting the tween animation to sequence one by one.
		seq.AppendCallback(aiTurnRun); 
		seq.AppendInterval(0.1f); 
		seq.AppendCallback(aiWalk2); 
		seq.AppendInterval(1.2f); 
		seq.AppendCallback(aiStop); 
		seq.AppendInterval(0.3f);
		seq.AppendCallback(aiOpen1); 
		seq.AppendInterval(0.3f);
		seq.AppendCallback(aiOpen2); 
		seq.AppendInterval(1.0f);
		seq.AppendCallback(aiInto); 
		seq.AppendInterval(0.5f);
		seq.AppendCallback(aiClose); 
		seq.AppendInterval(0.1f);
		seq.AppendCallback(aliceWalkRightDoor2);
		seq.AppendInterval(1f);
		seq.AppendCallback(aliceFail);
		seq.AppendInterval(1f);
		seq.AppendCallback(aliceCry2); 
		seq.AppendInterval(1.0f);
		seq.AppendCallback(playEnd); 
		//play
		seq.Play();
	}

	/// <summary>
	/// Right-side walk with AliceOut shrinking to half size, used only by smallFailAni.
	/// </summary>
	private void aiWalk2()
	{
		TweenParms parms1 = new TweenParms();
		TweenParms parms3 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(250F,-10F,0F) );
		parms1.Ease(EaseType.Linear);
		parms3.Prop("localScale", new Vector3(0.5F,0.5F,0.5F) );

		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 180F, 0F);
		
		HOTween.To(Rabbit.GO.transform, 1.2F, parms1);
		HOTween.To(AliceOut.GO.transform, 1.0f, parms3);
		
	}

	//alice walk into the smoke.
	private void aliceWalkRightDoor2()
	{
		// Walks the half-size Alice to (200, -42) in 1 s.
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 180F, 0F);
		
		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();
		
		Alice1.play("Walk");
		
		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(200F,-42F,0F) );
		
		HOTween.To(AliceOut.GO.transform, 1f, parms1);
	}

	
	//she is fail and change to small.
	private void aliceFail()
	{
		// Briefly restores full size while the Fail animation plays; aliceCry2 sets it back to 0.5
		// one second later.
		AliceOut.GO.transform.localScale = new Vector3(1F,1F,1F);
		
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);
		
		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();
		Alice1.play("Fail");
	}
	
	//she is cry again!
	private void aliceCry2()
	{
		cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("bonus_{0}",5), false );

		AliceOut.GO.transform.localScale = new Vector3(0.5F,0.5F,0.5F);

		Alice1.setActive(true);
		Alice2.setActive(false);
		Alice1.stopAni();
		Alice2.stopAni();
		Alice1.play("Cry");
	}


	/// <summary>
	/// 下方說明文字
	/// </summary>
	private void playGame1Info()
	{
		// Fades the stage-one hint out over 1 s, once, at landing.
		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("Color", new Color(1F,1F,1F,0F) );
		
		HOTween.To(TransGameOneInfo.GetComponent<PackedSprite>(), 1F, parms1);
	}

	/// <summary>
	/// Makes the stage-two hint fully opaque at once, then fades it out over 1 s after a 0.5 s
	/// delay.
	/// </summary>
	private void playGame2Info()
	{
		TransGameTwoInfo.GetComponent<PackedSprite>().Color = new Color(1F,1F,1F,1F);

		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("Color", new Color(1F,1F,1F,0F) );
		parms1.Delay(0.5f);

		HOTween.To(TransGameTwoInfo.GetComponent<PackedSprite>(), 1F, parms1);
	}

	/// <summary>
	/// Shows the score2. scTmp 為要跑的分數, scTmp2 為累積分數。
	/// </summary>
	/// <param name="scTmp">Sc tmp.</param>
	/// <param name="scTmp2">Sc tmp2.</param>
	/// <param name="flag">Flag.</param>
	private void showScore2(int scTmp,int scTmp2, bool flag)
	{
		// Clones the _score prefab under the jump anchor to pop the gained amount, then rewrites
		// the running-total display. All callers here pass flag true, so the pop is yellow.
		int _tmp = scTmp;
		int _tmp2 = scTmp2;
		
		GameObject scoreTmp = (GameObject)Instantiate(_score);
		scoreTmp.transform.parent = _scoreBoard.anchorJumpScore.transform;
		scoreTmp.transform.localPosition = Vector3.zero;
		scoreTmp.transform.localScale = Vector3.one;
		if(flag){
			SetScoreColorByStr(scoreTmp,"yellow");
		}else{
			SetScoreColorByStr(scoreTmp,"purple");
		}
		
		ShowScore(scoreTmp, _tmp, "WestEffectPop");

		cs_main.getInstance.getCsAudioM.playEffectSound( "bonus_get_monay", false );

		ShowScore(_totalScore, _tmp2);
	}

	/// <summary>
	/// 結束後先讓按鈕消失，之後歸位。
	/// </summary>
	private void resetButtonAni()
	{
		// Disabling both colliders right after a release keeps a second tap from starting another
		// outcome; Button.reset turns them back on.
		TransBig.GO.transform.GetComponent<BoxCollider>().enabled = false;
		TransSmall.GO.transform.GetComponent<BoxCollider>().enabled = false;
		
		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("Color", new Color(1F,1F,1F,0F) );
		parms1.Delay(0.5f);
		
		HOTween.To(TransBig.psGo, 1F, parms1);
		HOTween.To(TransSmall.psGo, 1F, parms1);
	}


	/// <summary>
	/// 結束的親親特效
	/// </summary>
	private void kissAni()
	{
		// Kiss pops near the right door: it slides from x 55 to 9 while growing from 0.3 to 1
		// every 0.5 s and repeats until resetOther kills its tweens. It also credits processScore
		// to both the reward model and totalScore.
		TransKiss.localPosition = new Vector3(55, 56.5F, -2);
		TransKiss.localScale= new Vector3(0.3f, 0.3f, 0.3f);

		TweenParms parms1 = new TweenParms();
		TweenParms parms2 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(9, 56.5F, -2) );
		parms2.Prop("localScale", new Vector3(1f,1f,1f) );
		parms1.Loops(-1, LoopType.Restart);
		parms2.Loops(-1, LoopType.Restart);

		HOTween.To( TransKiss,0.5F, parms1 );
		HOTween.To( TransKiss,0.5F, parms2 );

		// Example: with keyDoorNum 3, keyDoorScore 100 and processScore 500, the total shown
		// reaches 300 after the keys and 800 here.
		int _tmpScore = processScore ;

		_bonusRewardWonderLand.AddPlayerGotScore(_tmpScore);

		totalScore += _tmpScore;

		showScore2(_tmpScore, totalScore, true);

	}

	/// <summary>
	/// Mirror of kissAni at the left door (x -258 to -295), used by smallProcessAni; it credits
	/// processScore the same way.
	/// </summary>
	private void kissAni2()
	{
		TransKiss.localPosition = new Vector3(-258, 3F, -2);
		TransKiss.localScale= new Vector3(0.3f, 0.3f, 0.3f);
		
		TweenParms parms1 = new TweenParms();
		TweenParms parms2 = new TweenParms();
		
		parms1.Prop("localPosition", new Vector3(-295, 3F, -2) );
		parms2.Prop("localScale", new Vector3(1f,1f,1f) );
		parms1.Loops(-1, LoopType.Restart);
		parms2.Loops(-1, LoopType.Restart);
		
		HOTween.To( TransKiss,0.5F, parms1 );
		HOTween.To( TransKiss,0.5F, parms2 );
		
		int _tmpScore = processScore ;
		
		_bonusRewardWonderLand.AddPlayerGotScore(_tmpScore);
		
		totalScore += _tmpScore;
		
		showScore2(_tmpScore, totalScore, true);
	}

	/// <summary>
	/// Starts a ChangeStep coroutine at state 11, which calls End.
	/// </summary>
	private void playEnd()
	{
		m_state = 11;
		
		StartCoroutine(ChangeStep(m_state));
	}

	/// <summary>
	/// Moves the question effect into view at (-270, 240) and grows its sprite from the 0.3 scale
	/// set in resetOther.
	/// </summary>
	private void whatIsUpEffect()
	{
		TransWhatIsUp.localPosition = new Vector3(-270F,240F,-2F);
		TweenParms parms1 = new TweenParms();
		
		parms1.Prop("localScale", new Vector3(1f,1f,1f) );
		
		HOTween.To(WhatIsUpEffect, 0.1f, parms1);
	}

	/// <summary>
	/// 復歸所有
	/// </summary>
	private void resetOther()
	{
		// Puts actors, props, scenes, counters and flags back to their start values so a new round
		// can play. It must run before Play, because ChangeStep and updatePos assume these
		// positions.
		Alice1.stopAni();
		Alice2.stopAni();

		HOTween.Kill(AliceOut.GO.transform);
		// y 650 is above the landing line; the first fall counts down from here.
		AliceOut.GO.transform.localPosition = new Vector3(0F,650F,0F);
		AliceOut.GO.transform.localScale = new Vector3(1F,1F,1F);
		AliceOut.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);


		Rabbit.stopAni();
		Rabbit.GO.transform.localPosition = new Vector3(1480F,0F,0F);
		Rabbit.GO.transform.localRotation = Quaternion.Euler(0F, 0F, 0F);

		TransBig.GO.transform.localPosition = new Vector3(1570F, -170F, 0F);
		TransBig.reset();
		
		TransSmall.GO.transform.localPosition = new Vector3(1090F, -170F, 0F);
		TransSmall.reset();

		HOTween.Kill(TransKiss);
		TransKiss.localPosition = new Vector3(-900F,0F,-2F);
		TransKiss.localScale = new Vector3(1F,1F,1F);

		TransWhatIsUp.localPosition = new Vector3(-1100F,0F,-2F);
		TransWhatIsUp.localScale = new Vector3(0.3F,0.3F,0.3F);

		TransGameTwoInfo.localPosition = new Vector3 (0F, 250, -2);
		TransGameOneInfo.gameObject.GetComponent<PackedSprite>().Color = new Color(1F,1F,1F,1F);
		TransGameTwoInfo.gameObject.GetComponent<PackedSprite>().Color = new Color(1F,1F,1F,0F);


		RightDoor.stopAni();
		LeftDoor.stopAni();

		// Start positions that loopSence's 800-unit loop and changeSenceTwo's slide assume.
		Sence0.localPosition = new Vector3(0F,-1F,0F);
		Sence1.localPosition = new Vector3(0F,-800F,0F);
		Sence2.localPosition = new Vector3(1280F,0F,0F);

		touchMap.enabled = false;

		IsTwoSence = false;

		// Frees every key column. Clones still alive are not destroyed here.
		for(int i = 0; i < IsKeyAlive.Length; i++)
		{
			IsKeyAlive[i] = false;
		}

		nowKeyNum = 0;
		
		totalScore = 0;
		
		lastPos = 0F;
		
	}



	/// <summary>
	/// Input depends on state. In state 4, presses and drags steer Alice horizontally. In state 5,
	/// a press and release on one of the two buttons picks the outcome animation. Touches in other
	/// states are ignored.
	/// </summary>
	public override void TouchAction ( cs_TouchBoxParam Param )
	{
		if(m_state == 4)
		{
			//implement movement.
			if(IsDrop)
			{
				// Only moves while IsDrop is set. IsDrop is set after this block, so the "Down"
				// event itself does not move Alice; later events do.
				Vector3 touchWolrdPos = ClickPositionCorrection(Input.mousePosition);
				
				float tmpPos = touchWolrdPos.x;
				
				// A lastPos of 0 means no earlier sample, so the current x seeds it and the first
				// move shows no direction change.
				if(lastPos == 0F){
					
					lastPos = tmpPos;
				}
				
				// Pointer x beyond ±485 is ignored, which keeps Alice within the key columns at
				// ±400.
				if(tmpPos > -485F && tmpPos < 485F)
				{
					// Moving right mirrors the sprite with scale x -1; moving left restores 1.
					// Equal x leaves the facing unchanged.
					if(tmpPos > lastPos)
					{
						AliceOut.GO.transform.localScale = new Vector3(-1F,1F,1F);
					}else if(tmpPos < lastPos)
					{
						AliceOut.GO.transform.localScale = Vector3.one;
					}
					
					cs_BonusGameBase.updateNextPosition(mainCamera, AliceOut.GO, -1F, "x");
					
					lastPos = tmpPos;
				}

			}
			
			if(Param._mouseMode.Equals("Down")){
				IsDrop = true;
			}
			
			if(Param._mouseMode.Equals("Up")){
				IsDrop = false;
			}		
		}
		// A separate check rather than else; state 4 handling never changes m_state, so both
		// blocks cannot run for one event.
		if(m_state == 5){
			
			Button btn = null;
			string targetName = string.Empty;
			// The touched object is matched by name; only these two names select a button.
			if (Param._gameObject.name.Equals("TransBig")) {
				btn = TransBig;
				targetName = "TransBig";
			}
			if (Param._gameObject.name.Equals("TransSmall")) {
				btn = TransSmall;
				targetName = "TransSmall";
			}
			
			switch (Param._mouseMode) {
			case "Drag":
				
				break;
				
			case "Down":
				btn.pushDown();
				break;
				
			// Release confirms the choice: the button springs back, both buttons fade and lock,
			// and the matching sound plays.
			case "Up":
				btn.pushUp();
				resetButtonAni();
				if(targetName.Equals("TransBig"))
				{
					cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("bonus_{0}",2), false );

					// IsProcess from the reward model alone decides win or loss; the button only
					// chooses which pair of animations is shown.
					if(this.IsProcess)
					{
						bigProcessAni();
					}else
					{
						bigFailAni();
					}
				}
				if(targetName.Equals("TransSmall"))
				{
					cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("bonus_{0}",3), false );

					if(this.IsProcess)
					{
						smallProcessAni();
					}else
					{
						smallFailAni();
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Handles a key entering Alice's trigger. It frees the key's column, plays the touch effect,
	/// destroys the key, credits keyDoorScore and counts it; on the last needed key it starts the
	/// second fall.
	/// </summary>
	public override void TriggerAction ( cs_TriggerBoxParam param )
	{
		if( param._triggerMode.Equals( "Enter" ) )
		{
			//檢查撞到幾號鑰匙
			cs_main.getInstance.getCsAudioM.playEffectSound( string.Format("bonus_{0}",1), false );
			
			Vector3 effectPos = param._gameObject.transform.position;

			// The column comes from the key's x. A key at an unmapped x clears column 0 instead of
			// its own.
			int keyId  = checkKeyId(param._gameObject);

			IsKeyAlive[keyId] = false;

			//顯示撞到的鑰匙effect
			touchKeyEffect(effectPos);
			
			Destroy( param._gameObject );
			
			//增加得分
			int _tmpScore = keyDoorScore ;

			_bonusRewardWonderLand.AddPlayerGotScore(_tmpScore);

			totalScore += _tmpScore;

			showScore2(_tmpScore, totalScore, true);

			// Compared with keyDoorNum below; createKey also stops spawning at equality.
			nowKeyNum++;

			//是否拿到夠多的鑰匙
			if(nowKeyNum >= keyDoorNum )
			{
				touchMap.enabled = false;
				IsTwoSence = true;
				IsDrop = false;
				// The running state-4 chain picks this up on its next 0.5 s tick. With IsTwoSence
				// set, the state-1 fall ends at -550 and leads to scene two.
				m_state = 1;
			}

		}
	}

	/// <summary>
	/// Creates scene references on first use, builds a new reward model, then copies its key count,
	/// key score, process score and success flag into fields. Play reads those fields, so this must
	/// come before it.
	/// </summary>
	public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
	{
		if(!this._isCreate)
		{
			this.Create();
		}
		// Replaced on every Init; Close nulls it, so Init has to run again before another round.
		_bonusRewardWonderLand = new cs_BonusRewardWonderLand(gameLevel, gamePlay, rewardParams, maxContainerNum);

		base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);

		_bonusRewardWonderLand.initGameRule();

		keyDoorNum = _bonusRewardWonderLand.keyDoor;

		keyDoorScore = _bonusRewardWonderLand.keyDoorScore;

		processScore = _bonusRewardWonderLand.processScore;

		IsProcess = _bonusRewardWonderLand.IsProcess;
	}

	/// <summary>
	/// Looks up all scene objects under the base layers, wraps them in the Npc, Key, Button and
	/// ScoreBoard helpers, and fills the nine key column positions. Then _isCreate is set so Init
	/// and Start skip it next time.
	/// </summary>
	public override void Create()
	{
		this._isStart = false;
		
		// HOTween is initialised here because every animation in this class uses it.
		HOTween.Init(true,true,true);

		HideScore(this._score, 10);

		mainCamera = Camera.main;

		Sence0 = _background.transform.Find("Sence0");

		Sence1 = _background.transform.Find("Sence1");

		Sence2 = _background.transform.Find("Sence2");

		TransKiss = _middle.transform.Find("KissEffect");

		TransWhatIsUp = _middle.transform.Find("WhatIsUp");
		WhatIsUpEffect = TransWhatIsUp.GetComponent<PackedSprite>();

		TransGameOneInfo = _foreground.transform.Find("GameOneInfo");;

		TransGameTwoInfo = _foreground.transform.Find("GameTwoInfo");
		TransGameTwoInfo.localPosition = new Vector3 (0F, 150, -2);
		TransGameOneInfo.gameObject.GetComponent<PackedSprite>().Color = new Color(1F,1F,1F,1F);
		TransGameTwoInfo.gameObject.GetComponent<PackedSprite>().Color = new Color(1F,1F,1F,0F);

		// AliceOut is the moving parent; Alice1 and Alice2 are child sprites that setActive swaps
		// between.
		AliceOut = new Npc();
		AliceOut.create(_middle.transform.Find("AliceOut").gameObject);

		Alice1 = new Npc();
		Alice1.create(_middle.transform.Find("AliceOut/Alice1").gameObject);

		Alice2 = new Npc();
		Alice2.create(_middle.transform.Find("AliceOut/Alice2").gameObject);

		Rabbit = new Npc();
		Rabbit.create(_middle.transform.Find("Rabbit").gameObject);

		// Doors are built from named child sprites, two for the left door and three for the right,
		// so play("Open") animates all parts together.
		LeftDoor = new Npc();
		LeftDoor.create(Sence2.Find("LeftDoor").gameObject, "LeftDoor_d","LeftDoor_u");

		RightDoor = new Npc();
		RightDoor.create(Sence2.transform.Find("RightDoor").gameObject, "RightDoor_d","RightDoor_s" ,"RightDoor_u");

		KeyDoor = new Key();
		KeyDoor.create(_middle.transform.Find("KeyDoor").gameObject);

		TransBig = new Button();
		TransBig.create(_middle.transform.Find("TransBig").gameObject);

		TransSmall = new Button();
		TransSmall.create(_middle.transform.Find("TransSmall").gameObject);

		_scoreBoard = new ScoreBoard();
		_scoreBoard.Create(_foreground.transform.Find("ScoreBoard").gameObject);

		// The running-total display is its own clone of _score under the total anchor, starting at
		// 0.
		_totalScore = Instantiate(_score) as GameObject;
		_totalScore.transform.parent = _scoreBoard.anchorTotalScore.transform;
		_totalScore.transform.localPosition = Vector3.zero;
		_totalScore.transform.localScale = Vector3.one;
		ShowScore(_totalScore, 0);

		// Alice2's collider stays off until the first landing, so keys cannot be touched during
		// the fall.
		touchMap = Alice2.GO.GetComponent<BoxCollider>();
		touchMap.enabled = false;

		TouchKeyEffect = _middle.transform.Find("TouchKeyEffect").gameObject.GetComponent<PackedSprite>();

		for(int i = 0; i < IsKeyAlive.Length; i++)
		{
			IsKeyAlive[i] = false;
		}
		
		// Spawn points keep the template's world z, so clones appear on the same depth as the
		// template.
		float _z = KeyDoor.GO.transform.position.z;
		
		
		// Nine columns 100 units apart from x 400 to -400, all starting at y -400; checkKeyId
		// relies on these exact x values.
		KeyPosition[0] = new Vector3(400F, -400F, _z);
		KeyPosition[1] = new Vector3(300F, -400F, _z);
		KeyPosition[2] = new Vector3(200F, -400F, _z);
		KeyPosition[3] = new Vector3(100F, -400F, _z);
		KeyPosition[4] = new Vector3(0F, -400F, _z);
		KeyPosition[5] = new Vector3(-100F, -400F, _z);
		KeyPosition[6] = new Vector3(-200F, -400F, _z);
		KeyPosition[7] = new Vector3(-300F, -400F, _z);
		KeyPosition[8] = new Vector3(-400F, -400F, _z);
		
		// Same columns at y 500; keyAni moves each key 900 units up to here.
		KeyEndPosition[0] = new Vector3(400F, 500F, 0F);
		KeyEndPosition[1] = new Vector3(300F, 500F, 0F);
		KeyEndPosition[2] = new Vector3(200F, 500F, 0F);
		KeyEndPosition[3] = new Vector3(100F, 500F, 0F);
		KeyEndPosition[4] = new Vector3(0F, 500F, 0F);
		KeyEndPosition[5] = new Vector3(-100F, 500F, 0F);
		KeyEndPosition[6] = new Vector3(-200F, 500F, 0F);
		KeyEndPosition[7] = new Vector3(-300F, 500F, 0F);
		KeyEndPosition[8] = new Vector3(-400F, 500F, 0F);



		_isCreate = true;
	}
		
	/// <summary>
	/// Marks the game started and launches the state machine at state 0; Create and Init must have
	/// run.
	/// </summary>
	public override void Play()
	{
		_isStart = true;
		
		// 起始階段。
		m_state = 0;
		
		StartCoroutine(ChangeStep(m_state));
	}


	/// <summary>
	/// Shows the end panel with the model's score and line bet, sends the collect request with the
	/// model's current total reward, and starts CheckSkipEnd by name.
	/// </summary>
	public override void End()
	{
		_bonusGame_info.SetEndInfo(this._bonusRewardWonderLand.GetPlayerGotScore(), this._bonusRewardWonderLand.GetLineBet());

		_bonusGame_info.visible = true;
		
		cs_net_sender_slots.getInstance.sendCollectBonusGame( _bonusRewardWonderLand.GetPlayerNowTotalReward() );
		
		this._isStart = false;
		
		StartCoroutine("CheckSkipEnd");
	}
	
	/// <summary>
	/// Resets the scene, sends the leave request, and drops the reward model, then returns to the
	/// slot view. The model is used for the request before it is reset and nulled.
	/// </summary>
	public override void Close()
	{
		this.Reset();
		
		cs_net_sender_slots.getInstance.sendLeaveBonusGame( _bonusRewardWonderLand.GetPlayerNowTotalReward() );

		_bonusRewardWonderLand.reset();

		// After this, any score method here would fail until Init builds a new model.
		_bonusRewardWonderLand = null;
		
		cs_slot_main.getInstance.ShowSlot();
	}

	/// <summary>
	/// Resets scene state, stops the ChangeStep chain and any other coroutine, and clears the total
	/// display and info panel.
	/// </summary>
	public override void Reset()
	{
		resetOther ();
		
		StopAllCoroutines ();

		ShowScore(_totalScore, 0);

		this._bonusGame_info.SetStartInfo();
	}

	//當下進到小遊戲卻沒有停就強制結算用
	public override void SetAutoEndScore()
	{
		// Hands forced settlement to the reward model when the player leaves mid-game.
		this._bonusRewardWonderLand.SetPlayerAutoScore();
	}

	/// <summary>
	/// Wraps an animated object and its PackedSprites so play and stopAni act on all parts at once.
	/// </summary>
	private class Npc 
	{
		public GameObject GO;

		private PackedSprite[] psGo ;

		public Npc()
		{
		}

		/// <summary>
		/// Single-sprite form uses the object's own PackedSprite. It resets only when one exists;
		/// otherwise psGo holds a null entry and play or stopAni would fail on it.
		/// </summary>
		public void create(GameObject _go)
		{
			GO = _go;
			
			psGo = new PackedSprite[1];

			psGo[0] = GO.GetComponent<PackedSprite>();

			if(psGo[0] != null)
			{
				reset();
			}
		}

		/// <summary>
		/// Multi-part form looks up each named child; a missing child name makes Find return null
		/// and fails here.
		/// </summary>
		public void create(GameObject _go, params string[] child)
		{
			GO = _go;

			psGo = new PackedSprite[child.Length];
			
			for(int i = 0; i < psGo.Length; i++)
			{
				psGo[i] = GO.transform.Find(child[i]).gameObject.GetComponent<PackedSprite>();
			}

			reset();
		}

		/// <summary>
		/// Plays the same animation name on every part.
		/// </summary>
		public void play(string str)
		{
			for(int i = 0; i < psGo.Length; i++)
			{
				psGo[i].PlayAnim(str);
			}
		}
		
		public void play(string str, int index)
		{
			for(int i = 0; i < psGo.Length; i++)
			{
				psGo[i].PlayAnim(str, index);
			}
		}

		public void stopAni()
		{
			for(int i = 0; i < psGo.Length; i++)
			{
				psGo[i].StopAnim();
			}
		}

		/// <summary>
		/// Stops every part's animation, the same as stopAni.
		/// </summary>
		public void reset()
		{
			for(int i = 0; i < psGo.Length; i++)
			{
				psGo[i].StopAnim();
			}
		}

		public void setActive(bool active)
		{
			GO.SetActive(active);
		}

	}

	/// <summary>
	/// Wraps the key template: its sprite and its three KeyLightEffect glow children.
	/// </summary>
	private class Key
	{
		public GameObject GO;

		private PackedSprite psGo ;

		private PackedSprite[] psGoEffect = new PackedSprite[3];

		public Key()
		{
		}
		
		public void create(GameObject _go)
		{
			GO = _go;

			psGo = GO.GetComponent<PackedSprite>();

			for(int i = 0 ;i < psGoEffect.Length; i++)
			{
				psGoEffect[i] = GO.transform.Find("KeyLightEffect"+i).GetComponent<PackedSprite>();
			}

			reset();
		}

		/// <summary>
		/// Pulses the three glows toward half alpha forever at different speeds.
		/// </summary>
		public void showLightEffect()
		{
			TweenParms parms1 = new TweenParms();
			parms1.Prop("Color", new Color(1F,1F,1F,0.5F) );
			parms1.Loops(-1, LoopType.Incremental);
			
			HOTween.To(psGoEffect[0], 0.8F,  parms1);
			HOTween.To(psGoEffect[1], 0.5F,  parms1);
			HOTween.To(psGoEffect[2], 0.3F,  parms1);
		}

		public void reset()
		{
			psGo.StopAnim();
		}

	}

	/// <summary>
	/// Two-state press feedback for a choice button; orgPos, the 0.7 rest scale and the collider
	/// state are restored by reset.
	/// </summary>
	private class Button
	{
		public GameObject GO;

		public PackedSprite psGo;

		/// <summary>
		/// Local position captured once in create; reset returns the button here.
		/// </summary>
		private Vector3 orgPos ;

		public float offset = 10F;

		public Button()
		{
		}
		
		public void create(GameObject _go)
		{
			GO = _go;

			psGo = GO.GetComponent<PackedSprite>();
			
			orgPos = GO.transform.localPosition;

			reset();
		}

		/// <summary>
		/// Sinks the button by offset (10) and shrinks it to 0.55 over 0.3 s, measured from its
		/// current position.
		/// </summary>
		public void pushDown()
		{
			float newY = GO.transform.localPosition.y - offset;
			
			Vector3 newPos = new Vector3(GO.transform.localPosition.x, newY, GO.transform.localPosition.z);

			TweenParms parms1 = new TweenParms();
			TweenParms parms2 = new TweenParms();
			parms1.Prop("localPosition", newPos);
			parms2.Prop("localScale", new Vector3(0.55F, 0.55F, 0.55F));
			HOTween.To(GO.transform, 0.3F, parms1);
			HOTween.To(GO.transform, 0.3F, parms2);
		}

		/// <summary>
		/// Lifts the button by offset and returns it to the 0.7 rest scale, undoing pushDown.
		/// </summary>
		public void pushUp()
		{
			float newY = GO.transform.localPosition.y + offset;
			
			Vector3 newPos = new Vector3(GO.transform.localPosition.x, newY, GO.transform.localPosition.z);

			TweenParms parms1 = new TweenParms();
			TweenParms parms2 = new TweenParms();
			parms1.Prop("localPosition", newPos);
			parms2.Prop("localScale", new Vector3(0.7F, 0.7F, 0.7F));
			HOTween.To(GO.transform, 0.3F, parms1);
			HOTween.To(GO.transform, 0.3F, parms2);
		}

		/// <summary>
		/// Restores position, rest scale, collider and full opacity, undoing both pushDown and
		/// resetButtonAni.
		/// </summary>
		public void reset()
		{
			GO.transform.localPosition = orgPos;
			GO.transform.localScale = new Vector3(0.7F, 0.7F, 0.7F);
			GO.transform.GetComponent<BoxCollider>().enabled = true;

			psGo.Color = new Color(1F,1F,1F,1F);

		}

	}

	/// <summary>
	/// 分數牌物件
	/// </summary>
	private class ScoreBoard
	{
		/// <summary>
		/// 分數看板（適合放在Dialog物件裡，隨著Dialog做移動）
		/// </summary>
		private GameObject _Gobj;
		/// <summary>
		/// 跳分群組
		/// </summary>
		private GameObject _anchorJumpScore;
		/// <summary>
		/// 累積分數群組
		/// </summary>
		private GameObject _anchorTotalScore;
		
		public ScoreBoard()
		{
		}
		
		public GameObject anchorJumpScore
		{
			get
			{
				return this._anchorJumpScore;
			}
		}
		
		public GameObject anchorTotalScore
		{
			get
			{
				return this._anchorTotalScore;
			}
		}
		
		/// <summary>
		/// Finds the jump-score and total-score anchors that showScore2 and Create parent score
		/// clones under.
		/// </summary>
		public void Create(GameObject scoreboard)
		{
			this._Gobj = scoreboard;
			
			this._anchorJumpScore = this._Gobj.transform.Find("AnchorJumpScore").gameObject;
			this._anchorTotalScore = this._Gobj.transform.Find("AnchorTotalScore").gameObject;

			Reset();
		}
		
		/// <summary>
		/// Holds no state to clear; Create calls it after finding the anchors.
		/// </summary>
		public void Reset()
		{
		}
	}

}
