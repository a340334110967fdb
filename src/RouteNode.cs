using System.Collections;
using UnityEngine;

 internal class RouteNode{

	public int ID;//自己的ID
	public int pID;//父節點ID
	public int[] self;
	public int[] parent;
	public ArrayList children;//子孫節點

	public RouteNode(int _pid, int _id, int[] _self, int[] _parent ){
		ID = _id;
		pID = _pid;
		// Copies the coordinates so later changes to the passed arrays do not alter the node.
		self = new int[2]{_self[0], _self[1]};
		parent = new int[2]{_parent[0], _parent[1]};

		children = new ArrayList();//用ArrayList比較保險
	}//CreateNode

	public void AddChild(int[] _child){
		children.Add( new int[2]{ _child[0],_child[1] } );
	}//AddChildToMap

	public int[] GetParent(){
		return parent;
	}//route call unit call

	public int GetParentID(){
		return pID;
	}//route call unit call
}
