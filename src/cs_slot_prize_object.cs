/*
 * Holds an inspector-assigned array of prize frame templates.
 */
using UnityEngine;

public class cs_slot_prize_object : MonoBehaviour
{


	/// <summary>
	/// 大獎模版顯示順序:大圖型amount應該為 0 1 2
	/// </summary>
	[Header("大獎模板顯示順序為各小獎項再接台幣以及法寶積分大獎:大圖型amount應該為 0 1 2")]
	public GameObject[] _prize_buffer;
}
