/*
 * Relays physics callbacks to this object's components and its ancestors through
 * SendMessageUpwards. Trigger phases call TriggerAction with a cs_TriggerBoxParam, and collision
 * phases call CollisionAction with a cs_CollisionBoxParam. Both carry the other object and the
 * phase as "Enter", "Stay" or "Exit".
 */
using UnityEngine;

public class cs_CollisionBox : MonoBehaviour
{
	void OnTriggerEnter (Collider collider)
	{
		cs_TriggerBoxParam param = new cs_TriggerBoxParam (collider.gameObject, "Enter");
		// Called without options, SendMessageUpwards requires a receiver and logs an error if none
		// defines TriggerAction.
		SendMessageUpwards("TriggerAction", param);
	}
	
	void OnTriggerStay (Collider collider)
	{
		cs_TriggerBoxParam param = new cs_TriggerBoxParam (collider.gameObject, "Stay");
		SendMessageUpwards("TriggerAction", param);
	}
	
	void OnTriggerExit (Collider collider)
	{
		cs_TriggerBoxParam param = new cs_TriggerBoxParam (collider.gameObject, "Exit");
		SendMessageUpwards("TriggerAction", param);
	}
	
	void OnCollisionEnter (Collision collision)
	{
		cs_CollisionBoxParam param = new cs_CollisionBoxParam (collision.gameObject, "Enter");
		SendMessageUpwards("CollisionAction", param);
	}
	
	void OnCollisionStay (Collision collision)
	{
		cs_CollisionBoxParam param = new cs_CollisionBoxParam (collision.gameObject, "Stay");
		SendMessageUpwards("CollisionAction", param);
	}
	
	void OnCollisionExit (Collision collision)
	{
		cs_CollisionBoxParam param = new cs_CollisionBoxParam (collision.gameObject, "Exit");
		SendMessageUpwards("CollisionAction", param);
	}
}


/// <summary>
/// The struct is boxed when sent, so each receiver gets a copy and changing its fields does not
/// reach the sender.
/// </summary>
public struct cs_CollisionBoxParam
{
	public GameObject _gameObject;
	public string _collisionMode;
	
	public cs_CollisionBoxParam (GameObject go, string str)
	{
		_gameObject = go;
		_collisionMode = str;
	}
}

public struct cs_TriggerBoxParam
{
	public GameObject _gameObject;
	public string _triggerMode;

	public cs_TriggerBoxParam (GameObject go, string str)
	{
		_gameObject = go;
		_triggerMode = str;
	}
}
