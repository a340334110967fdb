/*
 * Relays mouse down, drag and up on this object's collider to TouchAction on it and its ancestors.
 * It sends a cs_TouchBoxParam holding this object itself and "Down", "Drag" or "Up".
 */
using UnityEngine;

public class cs_TouchBox : MonoBehaviour 
{
	void OnMouseDrag()
	{
		cs_TouchBoxParam param = new cs_TouchBoxParam(gameObject, "Drag");
		SendMessageUpwards("TouchAction" , param);
	}

	void OnMouseDown()
	{
		cs_TouchBoxParam param = new cs_TouchBoxParam(gameObject, "Down");
		SendMessageUpwards("TouchAction" , param);
	}

	void OnMouseUp()
	{
		cs_TouchBoxParam param = new cs_TouchBoxParam(gameObject, "Up");
		SendMessageUpwards("TouchAction" , param);
	}
}


public struct cs_TouchBoxParam
{
	public GameObject _gameObject;
	public string _mouseMode;

	public cs_TouchBoxParam (GameObject go, string str)
	{
		_gameObject = go;
		_mouseMode = str;
	}
}
