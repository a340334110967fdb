/*
 * Moves a unit along a grid route of cells (index 0 row, index 1 column). SmoothRoute cuts each
 * straight run down to its ends and drops the starting cell. RouteDrama then tweens the object to
 * the next point, updates startpoint, and chains itself through OnComplete until the route is
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Holoville.HOTween;


class MoveUnit{
	//屬性
	public int speed  = 80;
	public string name;
	public int[] startpoint;//當前起點
	public int[] destination;//終點
	public List<int[]> nowRoute;//移動路徑，由當前起點到終點
	public GameObject gameObjcet;

	public MoveUnit(string _name, int[] _point, GameObject _object){
		name = _name;
		startpoint = _point;
		gameObjcet = _object;

		//Init destination
		destination = new int[2];
		//Init nowRoute
		nowRoute = new List<int[]>();
	}//foreign call root

	public void SetStartPoint(int[] _point){
		startpoint = _point;
	}//foreign call route

	public void SetDestination(int[] _point){
		destination = _point;
	}//foreign call root

	public void SetRoute(List<int[]> _newRoute){
		nowRoute = _newRoute;
	}//foreign call route

	public int[] GetLocalPos(){
		int[] thisPos = new int[2];
		thisPos[0] = (int)gameObjcet.transform.localPosition.x;
		thisPos[1] = (int)gameObjcet.transform.localPosition.y;
		return thisPos;
	}//foreign call route

	//Route
	public void SmoothRoute(){
		int point = 0;//要從哪個位置開始消除
		int conCount = 0;//連續多少個點在同一直國或橫軸上
		int[] thisNode = new int[2];//每次比對時紀錄當次的座標
		int[] lastNode = new int[2];//紀錄上次的座標
		// Needs at least one node; lastNode stays at the start of the current straight run until a
		// turn is found.
		lastNode = nowRoute[0];

		for(int i=1;i<nowRoute.Count;i++){
			thisNode = nowRoute[i];
			if( thisNode[0] == lastNode[0] || thisNode[1] == lastNode[1] ){//有在同一橫軸或縱軸
				conCount+=1;
			}else{//沒在同一條線上
				// Example: (0,0),(0,1),(0,2),(1,2) turns at (1,2) with conCount 2, so one node,
				// (0,1), is removed. This keeps (0,0) and the turn node (0,2).
				conCount -= 1;//計算共要刪除幾個點(轉彎點要保留)
				
				for(int j=0;j<nowRoute.Count;j++){//找第一格轉彎,
					if( lastNode[0] == nowRoute[j][0] && lastNode[1] == nowRoute[j][1] ){
						point = j+1;//轉彎節點須保留
						break;
					}
				}
				
				for(;conCount>0;conCount-=1){//刪掉多餘的node
					nowRoute.RemoveAt( point );
				}
				conCount = 0;
				i = point;//第幾個點位置
				lastNode = nowRoute[i];//此時的點會是須保留的起點
			}
		}
		
		// This trims the final straight run and keeps its last node, e.g. (0,0),(0,1),(0,2) loses
		// (0,1).
		point = nowRoute.Count - conCount;//自第一個轉折後
		conCount -= 1;//後數第二點開始
		for(int l=conCount;l>0;l-=1){
			nowRoute.RemoveAt( point );
		}
		
		nowRoute.RemoveAt( 0 );//刪掉起點
	}//Dragging == true

	public float GetAnimeTime(){
		return nowRoute.Count*0.2f;
	}

	public void RouteDrama(){
		// An empty route ends the OnComplete chain.
		if(nowRoute.Count < 1 ){
			nowRoute.Clear();
		}else{
			float[] newpos = new float[2];
			int[] newNow = nowRoute[0];

			newpos[0] = newNow[0] - startpoint[0];

			// Crossing between columns 6 and 7 adds half a cell. For example, column 5 to column 8
			// gives 3.5 cells, which is 280 units at speed 80.
			if(newNow[1] >= 7 && startpoint[1] < 7) {
				newpos[1] = newNow[1]-startpoint[1]+0.5f;
			} else if(newNow[1] < 7 && startpoint[1] >= 7) {
				newpos[1] = newNow[1]-startpoint[1]-0.5f;
			} else {
				newpos[1] = newNow[1]-startpoint[1];
			}

			// For a move along one axis the other offset is zero, so the time is cells travelled ×
			// 0.2 s.
			float RouteMoveTime =  Mathf.Abs(newpos[0]+newpos[1]) * 0.2f;

			// A column offset moves x, and a row offset moves y downward.
			float newPosX = ( gameObjcet.transform.localPosition.x + ( newpos[1] * speed  ));
			float newPosY = ( gameObjcet.transform.localPosition.y  - ( newpos[0] * speed ));

			SetStartPoint( new int[2]{newNow[0],newNow[1]} );
			nowRoute.RemoveAt(0);
			
			HOTween.To(gameObjcet.transform,RouteMoveTime,new TweenParms()
					.Prop("localPosition",new Vector3( newPosX,newPosY,gameObjcet.transform.localPosition.z  ))
					.OnComplete(RouteDrama));

		}
	}


	//重置跑回原始點
	public void reInit (int[] _point) {
		startpoint = _point;
		destination = new int[2];
		nowRoute = new List<int[]>();
		gameObjcet.transform.localPosition = new Vector3(-510.1f, -1.28f, 0);
	}
}//foreign call PlayGameScene
