/*
 * Runs the shared lifecycle, score display and pointer helpers for a bonus game scene. Awake looks
 * up named child objects and wires the info panel's buttons to Play, Close, Custom and the two
 * skip stoppers. Init shows the panel and starts the start-skip timer. Play and End toggle
 * _isStart, and End starts the end-skip timer. The score routines treat a "Score" object as an
 * "Anchor" with children Number0..NumberN, where slot 0 is the ones digit and each sprite has rows
 * of ten frames, one row per colour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_BonusGameBase : MonoBehaviour{
	
	/// <summary>
	/// Expects children named Foreground, Middle, Background, Score, NGUI_Info and the button
	/// backgrounds to exist under this object.
	/// </summary>
	private void Awake(){
		_scoreBuffer = new List<int>();
		
		_foreground = transform.Find("Foreground").gameObject;
		_middle = transform.Find("Middle").gameObject;
		_background = transform.Find("Background").gameObject;
		
		_score = transform.Find("Score").gameObject;
		
		_bonusGame_info = new cs_ngui_bonusGame_info();
		_bonusGame_info.create(DefNguiNameID.BONUSGAME_INFO, true);
		_bonusGame_info.delegatePlay = new cs_ngui_bonusGame_info.DelegatePlay(Play);
		_bonusGame_info.delegateClose = new cs_ngui_bonusGame_info.DelegateClose(Close);
		_bonusGame_info.delegateCostom = new cs_ngui_bonusGame_info.DelegateCostom(Custom);
		
		_bonusGame_info.delegateStopSkipPlay = new cs_ngui_bonusGame_info.DelegateStopSkipPlay(StopSkipPlay);
		_bonusGame_info.delegateStopSkipEnd = new cs_ngui_bonusGame_info.DelegateStopSkipEnd(StopSkipEnd);
		
		
		Transform BonusBoard = transform.Find("NGUI_Info");
		Transform StartButton = transform.Find("NGUI_Btn_Start_Bg");
		Transform CloseButton = transform.Find("NGUI_Btn_Close_Bg");
		
		// Custom buttons are collected from NGUI_Btn_Custom0_Bg upward and stop at the first
		// missing index, so a gap hides every later button.
		List<Transform> CostomButton = new List<Transform>();
		int i = 0;
		Transform tr;
		while(true){
			tr = transform.Find(string.Format("NGUI_Btn_Custom{0}_Bg", i));
			if(tr != null){
				CostomButton.Add(tr);
				i++;	
			}else
				break;
		}
		Transform ShareButton = transform.Find("NGUI_Btn_Share_Bg");

		_bonusGame_info.SetInfoStyle(BonusBoard, StartButton, CloseButton, ShareButton, CostomButton);
		_bonusGame_info.SetStartInfo();
		
		// Renamed score sprites make the later "(Clone)" lookups in the score routines build
		// matching child paths.
		SetCloneSuffix(_score);
		
	}

	/// <summary>
	/// Appends "(Clone)" to every descendant PackedSprite name that lacks it, except one named like
	/// GObj itself.
	/// </summary>
	protected void SetCloneSuffix(GameObject GObj){
		PackedSprite[] pss = GObj.GetComponentsInChildren<PackedSprite>();
		if(pss == null)
			return;
		for(int i = 0 ;i < pss.Length; ++i){
			if(!pss[i].name.EndsWith("(Clone)")){
				if(!pss[i].name.Equals(GObj.name)){
					pss[i].name = pss[i].name + "(Clone)";
				}
			}
		}
	}

	public virtual void Create(){
	}

	/// <summary>
	/// The parameters are unused here and are left for overrides; the coroutine is started by name
	/// so StopSkipPlay can stop it.
	/// </summary>
	public virtual void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum){
		
		_bonusGame_info.visible = true;
		cs_main.getInstance.getCsAudioM.playBGMusic(4);
		
		StartCoroutine("CheckSkipStart");
	}
	
	public virtual void TouchAction(cs_TouchBoxParam param){
	}
	
	public virtual void CollisionAction(cs_CollisionBoxParam param){
		
	}
	
	public virtual void TriggerAction(cs_TriggerBoxParam param){
	}
	
	
	protected void HideScore(GameObject scoreGObj, int howManyDigits){
		
		int digitNumber = scoreGObj.transform.Find("Anchor").childCount; 
		
		// If any sprite under the score carries the "(Clone)" suffix, every Number path below uses
		// it.
		string isClone = string.Empty;
		PackedSprite[] pss = scoreGObj.GetComponentsInChildren<PackedSprite>();
		for(int g = 0; g < pss.Length ; ++g){
			if(pss[g].name.EndsWith("(Clone)")){
				isClone = "(Clone)";
			}	
		}
		
		if(howManyDigits > digitNumber){
			if(GameConfig.DEBUG)
				Debug.Log("The value is too large, up to the nearest hundred.");
			return;
		}
		
		// Hides the top howManyDigits digit slots; with 5 slots and howManyDigits 2 it hides
		// Number4 and Number3, and howManyDigits equal to the slot count hides them all.
		for(int i = digitNumber - howManyDigits - 1, j = digitNumber - 1;
			i < j; --j){
			scoreGObj.transform.Find("Anchor/Number" + j.ToString() + isClone).GetComponentInChildren<PackedSprite>().Hide(true);
		}
	}
	/// <summary>
	/// Shows the score.
	/// </summary>
	/// <param name='scoreGObj'>
	/// ScoreObject.
	/// </param>
	/// <param name='score'>
	/// Score value:
	/// </param>
	/// <param name='UnityAnimName'>
	/// Play Unity animation name.
	/// </param>
	protected void ShowScore(GameObject scoreGObj, int score, string UnityAnimName){
		
		scoreGObj.transform.Find("Anchor").GetComponent<Animation>().Play(UnityAnimName);
		ShowScore(scoreGObj, score);	
		
	}
	/// <summary>
	/// Matching ignores case: "Yellow" gives row 0, "gray" row 1, "purple" row 2, and any other
	/// name leaves the score unchanged.
	/// </summary>
	protected void SetScoreColorByStr(GameObject scoreGObj, string colorStr){
		colorStr = colorStr.ToLower();
		int ct;
		if(colorStr == "yellow")
			ct = 0;
		else if(colorStr == "gray")
			ct = 1;
		else  if(colorStr == "purple")
			ct = 2;
		else return;
		
		SetScoreColor(scoreGObj, ct);
	}
	
	/// <summary>
	/// Recolours each visible digit in place by keeping its digit frame and switching to the row
	/// for transColor.
	/// </summary>
	protected void SetScoreColor(GameObject scoreGObj, int transColor){
		if(scoreGObj == null) return;
		if(scoreGObj.transform.Find("Anchor") == null) return;
		int digitNumber = scoreGObj.transform.Find("Anchor").childCount; 
		
		string isClone = string.Empty;
		PackedSprite[] pss = scoreGObj.GetComponentsInChildren<PackedSprite>();
		for(int g = 0; g < pss.Length ; ++g){
			if(pss[g].name.EndsWith("(Clone)")){
				isClone = "(Clone)";
			}	
		}
		
		PackedSprite ps;
		int curAnimFrame;
		

		
		
		for(int j = digitNumber - 1; j >= 0;--j){
			
			
			ps = scoreGObj.transform.Find("Anchor/Number" + j.ToString() + isClone).GetComponentInChildren<PackedSprite>();
			
			if(ps.IsHidden()){
				continue;
			}

				if(ps.GetCurAnim() != null){
				
					// The frame position modulo 10 is the digit shown, so position 13 keeps digit
					// 3.
					curAnimFrame = ps.GetCurAnim().GetCurPosition() % 10;
				}else{
					curAnimFrame = 0;
				}
	
			
			
				// With digit 3 and transColor 2 this selects frame 23, digit 3 in the third colour
				// row.
				ps.SetFrame(0, curAnimFrame + transColor * 10);
			
		}
	}
	
	/// <summary>
	/// Lays out score least-significant digit first in Number0 upward, hides unused higher slots
	/// and shifts the score object so the digits sit centred.
	/// </summary>
	protected void ShowScore(GameObject scoreGObj, int score){
		
		
		_scoreBuffer.Clear();
		string isClone = string.Empty;
		if(scoreGObj.name.EndsWith("(Clone)")){
			isClone = "(Clone)";
		}
		PackedSprite[] pss = scoreGObj.GetComponentsInChildren<PackedSprite>();
		for(int g = 0; g < pss.Length ; ++g){
			if(pss[g].name.EndsWith("(Clone)")){
				isClone = "(Clone)";
			}	
		}
		
		
		int digitNumber = scoreGObj.transform.Find("Anchor").childCount; 
		int i = 0;
		// Zero still needs one visible slot, so it is stored as a single 0 digit.
		if(score == 0){
			_scoreBuffer.Add(0);
		}else{
			while(score > 0){ 
				// Each pass takes the last digit and drops it: 305 gives 5, then 0, then 3, so
				// _scoreBuffer becomes [5, 0, 3].
				_scoreBuffer.Add(score - Mathf.FloorToInt(score * 0.1f)*10);
				score = Mathf.FloorToInt(score * 0.1f);
				i++;
			}
		}
		
		
		// A number with more digits than slots is not drawn at all and the previous display stays.
		if(_scoreBuffer.Count > digitNumber){
			if(GameConfig.DEBUG)
				Debug.Log("The value is too large, up to the nearest hundred.");
			return;
		}
		
		
		PackedSprite ps;
		int curAnimFrame = -1;
		
		for(i = 0; i < _scoreBuffer.Count; ++i){
			
			ps = scoreGObj.transform.Find("Anchor/Number" + i.ToString() + isClone).GetComponentInChildren<PackedSprite>();
			if(ps != null){
				ps.Hide(false);
				// The colour row is read once from Number0's current frame, so all digits keep the
				// colour already shown; frame 23 gives row 2.
				if(curAnimFrame == -1){
					if(ps.GetCurAnim() != null){
						
						curAnimFrame = Mathf.FloorToInt((float)(ps.GetCurAnim().GetCurPosition() / 10) );
					}else{
						curAnimFrame = 0;
					}
				}
				
				// For digit 5 in row 2 this plays frame 25.
				ps.PlayAnim(0, _scoreBuffer[i] + curAnimFrame * 10);
			}
		}
		
		
		// Walks from the top slot down to just above the last used digit, so a 3-digit score on 5
		// slots hides Number4 and Number3.
		for(i = digitNumber -1; i > _scoreBuffer.Count - 1;--i){
		
			if(scoreGObj.transform.Find("Anchor/Number" + i.ToString() + isClone) == null) continue;
			
			ps = scoreGObj.transform.Find("Anchor/Number" + i.ToString() + isClone).GetComponentInChildren<PackedSprite>();
		
			if(ps != null){

				ps.StopAnim();
				ps.Hide(true);
			}
		}
		
		
		ps = scoreGObj.transform.Find("Anchor/Number0" + isClone).GetComponentInChildren<PackedSprite>();
		if(ps != null){	
			float w = ps.ImageSize.x;
			float bufferW = w * 0.5f;
			// Moves the object right by half a digit width per extra digit; with width 20 and 3
			// digits it moves 20.
			float dis = _scoreBuffer.Count * bufferW - bufferW;
			scoreGObj.transform.localPosition = new Vector3(dis, scoreGObj.transform.localPosition.y ,scoreGObj.transform.localPosition.z);	
		}

		
	}
	
	public void SetCollisionPoint(ContactPoint contactPoint){
		_contactPoint = contactPoint;
	}	
	
	/// <summary>
	/// Maps a screen position into a 1280 by 800 space centred on zero, after fitting a 16:10 area
	/// inside the screen.
	/// </summary>
	public Vector3 ClickPositionCorrection(Vector3 pos){
		
		
		float w = Screen.width;
		float h = Screen.height;
		float newX = 0f;
		float newY = 0f;
		// Narrower screens lose height and get vertical bars, wider ones lose width and get side
		// bars; on 1920 by 1080 the area is 1728 wide with 96 at each side, and the screen centre
		// (960, 540) maps to (0, 0).
		if((float)Screen.width / (float)Screen.height < 1.6f){
			h = w / 1.6f;	
			newY = (Screen.height - h) / 2;
		}else if((float)Screen.width / (float)Screen.height > 1.6f){
			w = h * 1.6f;
			newX = (Screen.width - w) / 2;
		}
		
		return new Vector3(
			(pos.x - w / 2 - newX) * (1280f / w),
			(pos.y - h / 2 - newY) * (800f / h),
			pos.z);
	}
	protected virtual void UpdateKanbanInfo(){
		
	}
	
	/// <summary>
	/// Only when auto-spin, its skip messages, skip flag 6 and a positive delay are all set does
	/// the game start itself after BonusGameStartSkipTime seconds.
	/// </summary>
	IEnumerator CheckSkipStart(){
		if(cs_main.getInstance.getCsGc.AutoSpinSwitch
			&& cs_main.getInstance.getCsGc.isAutoSpinSkipMsg
			&& cs_main.getInstance.getCsGc.isAutoSpinSkip[6]
			&& cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0){
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameStartSkipTime);
			goSkipStart();
		}
		yield break;
	}
	/// <summary>
	/// Same check with flag 7 and BonusGameEndSkipTime; when it passes, the info panel is cleared
	/// after the delay.
	/// </summary>
	public IEnumerator CheckSkipEnd(){
		if(cs_main.getInstance.getCsGc.AutoSpinSwitch
			&& cs_main.getInstance.getCsGc.isAutoSpinSkipMsg
			&& cs_main.getInstance.getCsGc.isAutoSpinSkip[7]
			&& cs_main.getInstance.getCsGc.BonusGameEndSkipTime > 0){
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameEndSkipTime);
			_bonusGame_info.clearBonusGameInfo();
		}
		yield break;
	}
	/// <summary>
	/// Skips play entirely: the subclass fills in a final score through SetAutoEndScore before End
	/// runs and starts the end-skip timer.
	/// </summary>
	public void goSkipStart(){
		_bonusGame_info.visible = false;
		SetAutoEndScore();
		End();
	}
	public void StopSkipPlay(){
		// StopCoroutine with a name only stops coroutines started with that same name, which Init
		// and End do.
		StopCoroutine("CheckSkipStart");
	}
	public void StopSkipEnd(){
		StopCoroutine("CheckSkipEnd");
	}
	/// <summary>
	/// Calls Play through the delegate bound in Awake, so an override of Play is the one that runs.
	/// </summary>
	public void skipBonusStart(){
		_bonusGame_info.visible = false;
		_bonusGame_info.delegatePlay();
	}
	public virtual void End(){
		_isStart = false;	
		StartCoroutine("CheckSkipEnd");
	}

	public virtual void Close(){
	}
	
	public virtual void Play(){
		_isStart = true;
	}
	public virtual void Custom(int i){
		
	}

	public virtual void Reset(){
	}
	
	public virtual void SetAutoEndScore(){
		
	}
	/// <summary>
	/// Quadratic Bezier point; with P0 (0,0), P1 (1,2), P2 (2,0) and t 0.5 the weights are 0.25,
	/// 0.5, 0.25, giving (1, 1).
	/// </summary>
	public static Vector2 getBezier2(Vector2 P0, Vector2 P1, Vector2 P2, float t){
		
		float t2 = t*t;
		float _t = 1f - t;
		float _t2 = _t * _t;
		
		
		return new Vector2(_t2 * P0.x + 2 * _t * t * P1.x + t2 * P2.x, 
							_t2 * P0.y + 2 * _t * t * P1.y + t2 * P2.y);
		
			
	}
		
	/// <summary>
	/// Degrees are converted to radians and the radius is made positive, so radius -2 at 90 degrees
	/// from (0,0) gives about (0, 2).
	/// </summary>
	public static Vector2 GetPointInCircle(Vector2 pointCenter, float fRadius, float fDegrees) 
	{
        float fAngle = fDegrees / 180f * Mathf.PI;
        return new Vector2(pointCenter.x + Mathf.Abs(fRadius) * Mathf.Cos(fAngle),
				  	pointCenter.y + Mathf.Abs(fRadius) * Mathf.Sin(fAngle));
    }
	
	public static int slotNum = 4;
	protected ContactPoint _contactPoint;
	
	protected List<int> _scoreBuffer;
	
	protected bool _isStart = false;
	
	protected GameObject  _score;
	
	protected bool _isCreate;
	
	protected GameObject _foreground;
	protected GameObject _middle;
	protected GameObject _background;
	
	protected cs_ngui_bonusGame_info _bonusGame_info;
	
	protected int _max_digits = 3;
	
	/// <summary>
	/// Objects named "Anchor", or whose parent's name starts with "Anchor", remove their parent;
	/// anything else removes only itself.
	/// </summary>
	public virtual void UnityAnimCompleted(GameObject GObj){
		
		
		
		GObj.GetComponent<Animation>().Stop();
		if(GObj.name.Equals("Anchor")){
			Destroy(GObj.transform.parent.gameObject);
		}else if(GObj.transform.parent.name.StartsWith("Anchor")){
			Destroy(GObj.transform.parent.gameObject);
		}else{
			Destroy(GObj);
		}
		
	}
	
	/// <summary>
	/// Returns false when the cross product of the object's forward axis and the direction to the
	/// pointer's world point has negative y, telling which side of that axis the pointer lies on.
	/// </summary>
	public static bool checkForward(Camera cm, GameObject GO){

		bool r = true;
		Vector3 objectPos = GO.transform.localPosition;            // 求物件位置
        Vector3 mousePos3D = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);    // 求滑鼠位置
        Vector3 newPos = cm.ScreenToWorldPoint(mousePos3D);             // 由2D轉成3D
        Vector3 dis = newPos - objectPos;                     // 求出兩點距離向量
        Vector3 cross = Vector3.Cross(GO.transform.forward, dis.normalized);
        if(cross.y < 0){
			r = false;
        }
		return r;
	}
	/// <summary>
	/// Moves the object toward the pointer's world point each frame; a delVel of -1 snaps straight
	/// to it, any other value moves delVel units per second.
	/// </summary>
	public static void updateNextPosition(Camera cm, GameObject GO, float delVel){

        Vector3 objectPos = GO.transform.localPosition;            // 求物件位置
        Vector3 mousePos3D = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);    // 求滑鼠位置
        Vector3 newPos = cm.ScreenToWorldPoint(mousePos3D);             // 由2D轉成3D
        Vector3 dis = newPos - objectPos;                     // 求出兩點距離向量

        Vector3 normalVec = Vector3.Normalize(dis);

        // Within 10 units of the target the object stays put, which stops it jittering around the
        // pointer.
        if (Vector3.Magnitude(dis) > 10.0f){
			if(delVel == -1){
				GO.transform.localPosition = newPos;
			}else{
            	GO.transform.localPosition += normalVec * Time.deltaTime * delVel;
			}
        }
	}
	
	/// <summary>
	/// Axis-limited version: "x" or "X" moves only along x, "y" or "Y" only along y, and any other
	/// string does nothing.
	/// </summary>
	public static void updateNextPosition(Camera cm, GameObject GO, float delVel, string str){

        Vector3 objectPos = GO.transform.localPosition;            // 求物件位置
        Vector3 mousePos3D = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);    // 求滑鼠位置
        Vector3 newPos = cm.ScreenToWorldPoint(mousePos3D);             // 由2D轉成3D
        Vector3 dis = newPos - objectPos;                     // 求出兩點距離向量

        Vector3 normalVec = Vector3.Normalize(dis);
		
		switch(str){
			case "x":case "X":
				if (Vector3.Magnitude(dis) > 10.0f){
					if(delVel == -1){
						// Snapping sets the other two coordinates to 0 instead of keeping the
						// object's current ones.
						Vector3 temp = new Vector3(newPos.x,0,0);
						GO.transform.localPosition = temp;
					}else{
						Vector3 temp = new Vector3(normalVec.x,0,0);
		            	GO.transform.localPosition += temp * Time.deltaTime * delVel;
					}
		        }
				break;
			case "y":case "Y":
				if (Vector3.Magnitude(dis) > 10.0f){
					if(delVel == -1){
						Vector3 temp = new Vector3(0,newPos.y,0);
						GO.transform.localPosition = temp;
					}else{
						Vector3 temp = new Vector3(0,normalVec.y,0);
		            	GO.transform.localPosition += temp * Time.deltaTime * delVel;
					}
		        }
				break;
		}
        
	}
}
