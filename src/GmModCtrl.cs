/*
 * Counts frames in Update while GambleData.isShowFps is set. GetFps reads that shared count every
 * 0.5 s, writes the rate to a UILabel, resets the count and reschedules itself while the flag
 * stays on.
 */
using UnityEngine;
using System.Collections;
using Game.Gamble;
using Game.Core.Common;

/// <summary>
/// 裡面是控制所有賭場GM相關的功能定義
/// </summary>
public class GmModCtrl : MonoBehaviour
{
	private float _frame;

	public GameObject showFps_Obj;

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(SingletonBase<GambleData>.Instance.isShowFps)
		{
			_frame ++;
		}

		if(Input.GetKeyDown(KeyCode.Q))
		{
		}

		if(Input.GetKeyDown(KeyCode.W))
		{

		}
	}

	public void SohwFps(GameObject fpsObj)
	{
		fpsObj.SetActive(true);
		StartCoroutine(GetFps(fpsObj));
	}

	IEnumerator GetFps(GameObject _fpsObj)
	{
		yield return new WaitForSeconds(0.5f);

		// For example, 30 frames in 0.5 s gives 60.
		float _fps = _frame / 0.5f;
		float _fps2 = (float)System.Math.Round(_fps, 2);
		_fpsObj.GetComponent<UILabel>().text = string.Format("Fps：{0}", _fps2);
		_frame = 0;

		if(SingletonBase<GambleData>.Instance.isShowFps)
		{
			StartCoroutine(GetFps(_fpsObj));
		}
	}
}
