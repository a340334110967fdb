using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class LightEvent
{
	/// <summary>
	/// 灯光事件ID
	/// </summary>
	public int id;
	/// <summary>
	/// 开灯个数
	/// </summary>
	public int light_num;
	/// <summary>
	/// 灯光事件持续拍数
	/// </summary>
	public int beat_num;
	/// <summary>
	/// 1拍的时间
	/// </summary>
	public float beat;
	public bool loop;
	/// <summary>
	/// 记法
	/// </summary>
	public Dictionary<int, Dictionary<int, uint>> notation;
	public Dictionary<uint, Pattern> patterns;
}
