/*
 * Plain per-horse record of id, rank, owning RacingMgr and an int-keyed speed table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  每一匹馬的資料
/// </summary>
public class HorseData
{
	public int id;
	
	public RacingMgr racingMgr;
	public int rank;
	
	public Dictionary<int,float> _speed = new Dictionary<int, float>();
	
}
