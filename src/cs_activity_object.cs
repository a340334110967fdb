/*
 * Wraps one lobby activity button built from an NGUI prefab. The constructor instantiates the main
 * or sub prefab under a parent and finds its button_table child, and the setters then change that
 * button's two sprites.
 */
using UnityEngine;
using System;
using TcpNet;

public class cs_activity_object 
{
	private GameObject _object = null;
	private GameObject _button = null;
	
	
	public cs_activity_object( UnityEngine.GameObject parent, bool _sub = false )
	{
		GameObject _obj_prefab;
		if( _sub )
			_obj_prefab = GMethod.loadPrefab("_prefab/ngui/lobby/activities_event_sub");
		else
			_obj_prefab = GMethod.loadPrefab("_prefab/ngui/lobby/activities_event_object");
		
		if( _obj_prefab != null )
		{
			GameObject temp = (GameObject)UnityEngine.Object.Instantiate( _obj_prefab );
			temp.transform.parent = parent.transform;
			temp.transform.localScale = UnityEngine.Vector3.one;
			// Copies the prefab's local position while forcing unit scale, so the instance keeps
			// its authored placement under the new parent.
			temp.transform.localPosition = _obj_prefab.transform.localPosition;
			
			_object = temp;
			
			_button = GMethod.bindGameObject( _object, "button_table" );
		}
	}
	
	public GameObject getObj{ get { return _object; } }
	public GameObject getBtn{ get { return _button; } }

	public void setIcon( string name )
	{		
		_button.transform.Find("sprite01").GetComponent<UISprite>().spriteName = name + "_01";
		_button.transform.Find("sprite02").GetComponent<UISprite>().spriteName = name + "_02";
	}

	public void setOrder( int _depth )
	{
		// sprite01 gets one more depth than sprite02 so it draws on top; setOrder(10) gives depths
		// 11 and 10.
		_button.transform.Find("sprite01").GetComponent<UIWidget>().depth = _depth + 1;
		_button.transform.Find("sprite02").GetComponent<UIWidget>().depth = _depth;
	}
	
	public void setName( string _name )
	{
		_object.name = "act_" + _name;
	}
	
	public void destory()
	{
		UnityEngine.Object.Destroy(_object);
	}
}
