using UnityEngine;
using Game.Gamble;

public class HorseHeadTrigger : MonoBehaviour 
{	
	public bool isTouchLine;
	public bool isReplayTouchLine;
	
	private HorseCtrl _horseCtrl;
	
	// Use this for initialization
	void Start () 
	{
		Rigidbody rigidBody = gameObject.AddComponent<Rigidbody>();
		rigidBody.useGravity = false;
		// Continuous dynamic detection keeps the tiny trigger from passing through the thin finish
		// line in one step.
		rigidBody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		
		// The existing box collider is disabled and replaced by a 0.02-radius sphere trigger, so
		// only the head point counts as touching.
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		SphereCollider box_collider = gameObject.AddComponent<SphereCollider>();
		box_collider.radius = 0.02f;
		gameObject.GetComponent<SphereCollider>().isTrigger = true;
		
		isTouchLine = false;
		isReplayTouchLine = false;
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// 定義子物件與父物件DATA相關得連結
	/// </summary>
	/// <param name="horseCtrl">Horse ctrl.</param>
	public void TransmitHorseCtrl(HorseCtrl horseCtrl)
	{
		_horseCtrl = horseCtrl;
	}
	
	// LIKE MONOBEHAVIOR IF WE HAVE A COLLIDER AND IS TRIGGER THIS FUNCTION WILL BE CALLED WHEN THE TWO TRIGGERS COLLIDE
	void OnTriggerEnter(Collider C) 
	{	
		// Lines are matched by exact object name; renaming a scene object silently stops
		// detection.
		if(C.name == "_Line")
		{	
			isTouchLine = true;
			_horseCtrl.CheckWin();
		}
		
		if(C.name == "_ReplayLine")
		{	
			isReplayTouchLine = true;
			_horseCtrl.CheckReplayPoint();			
		}

		if(C.name == "StartToFastTrigger")
		{
			_horseCtrl.ChanceToGallopAni();
		}

		if(C.name == "EnforceToFastTrigger")
		{
			_horseCtrl.ChangeToGallopAni();
		}

		if(C.name == "destroyHorseTrigger")
		{
		}
	}
}
