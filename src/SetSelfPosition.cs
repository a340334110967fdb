/*
 * At Start, sets the local position to pos_tw when Localization.language is "Chinese" or
 * "Simplified", and to pos_us otherwise.
 */
using UnityEngine;

public class SetSelfPosition : MonoBehaviour 
{
	public Vector3 pos_tw = Vector3.zero;
	public Vector3 pos_us = Vector3.zero;
	void Start () 
	{
		Transform tmp_trans = GetComponent<Transform>();
		if(Localization.language == "Chinese" || Localization.language == "Simplified")
		{
			tmp_trans.localPosition = pos_tw;
		}else{
			tmp_trans.localPosition = pos_us;
		}
	}
}
