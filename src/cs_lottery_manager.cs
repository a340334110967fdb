using UnityEngine;

/// <summary>
/// Every Unity callback here is empty, so this component does nothing at runtime.
/// </summary>
public class cs_lottery_manager : MonoBehaviour {
	// Use this for initialization
	void Awake () 
	{
	
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
			
	}
}
