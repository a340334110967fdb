/*
 * Plays light events across child bulbs. Play fetches a LightEvent by ID and restarts DropTheBeat,
 * which steps through the notation one beat at a time and gives each listed bulb its Pattern. With
 * mirroring on, first-half bulbs are paired with second-half ones, so each entry lights both.
 * FindBulbs must run in Awake before Play, because the coroutine reads the bulb array and mirror
 * table it builds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_pachi_light_control : MonoBehaviour
{
	public bool testEnable = false;
	public string testEventString;
	private string testCurrentEventString;
	public bool testReadEventStringOnPlay = false;
	public cs_pachi_light_bulb[] arLightBulbs;
	public int curLightEventID;
	LightEvent _curLightEvent;

	//是否需要镜面对称
	public bool _mirror = false;
	Dictionary<int, int> _mirrorTable;

	//for debug
	[RangeAttribute(0.1f, 2f)]
	public float testTimeScale = 1f;
	public int testLightNum;
	public int testBeatNum;
	public float testBeat;
	public bool testLoop;
	public string	testNotation;
	public string	testPatterns;
	public List<string> testMirrorTable;

	private void FindBulbs()
	{
		_mirrorTable = new Dictionary<int, int>();
		testMirrorTable = new List<string>();
		arLightBulbs = this.transform.GetComponentsInChildren<cs_pachi_light_bulb>();
		for (int i = 0; i < arLightBulbs.Length; i++)
			arLightBulbs[i].lightControl = this;

		if (_mirror)
		{
			// With 7 bulbs, half is 3, giving pairs 0→3, 1→4 and 2→5; bulb 6 gets no pair.
			int half = arLightBulbs.Length / 2;
			for (int i = 0; i < half; i++)
			{
                _mirrorTable.Add(i, half + i);
				arLightBulbs[i].bulbID = i;
				arLightBulbs[half + i].bulbID = half + i;

				testMirrorTable.Add(i + " => " + (i + half));
			}
		}
	}

	#region Unity lifecycle
	
	void Awake()
	{
		FindBulbs();
	}
	
	// Use this for initialization
	void Start()
	{
		// -1 means no event, so any ID, including 0, plays on the next call.
		curLightEventID = -1;
	}

	// Update is called once per frame
	void Update()
	{
	}

	#endregion

	#region Public

	public void Play(int eventID)
	{
		// Repeating the playing ID is ignored; a finished non-looping event resets to -1 so it can
		// replay.
		if (curLightEventID == eventID) return;
		curLightEventID = eventID;

		LightEvent ev = cs_pachi_light_data.instance.GetLightEvent(curLightEventID);
		if (ev != null)
		{
			_curLightEvent = ev;
			// This stops the previous event's stepping; tweens already running on the bulbs
			// continue.
			StopAllCoroutines();
			StartCoroutine(DropTheBeat());
		}
		else
		{
			Debug.LogWarning("GetLightEvent null: eventID = " + eventID);
		}
	}
	#endregion
	#region Private

	IEnumerator DropTheBeat()
	{
		int currentFrameID = 0;
		int lightNum = _curLightEvent.light_num;
		while (true)
		{
			// Beats missing from the notation are silent but still wait one beat.
			if (_curLightEvent.notation.ContainsKey(currentFrameID))
			{
				for (int i = 0; i < lightNum; i++)
				{
					if (_curLightEvent.notation[currentFrameID].ContainsKey(i))
					{
						uint patternID = _curLightEvent.notation[currentFrameID][i];
						arLightBulbs[i].Play(_curLightEvent.patterns[patternID]);
						// Without mirroring the table is empty, so every lit bulb logs this
						// warning.
						if (_mirrorTable.ContainsKey(i))
						{
							arLightBulbs[_mirrorTable[i]].Play(_curLightEvent.patterns[patternID]);
						}
						else
						{
							Debug.LogWarning("missing mirror: " + i);
						}
					}
				}
			}

			currentFrameID++;
			// With beat_num 4, frames 0-3 play; after frame 3 the counter hits 4, and then it
			// loops to 0 or exits without a final wait.
			if (currentFrameID >= _curLightEvent.beat_num)
			{
				if (_curLightEvent.loop)
				{
					currentFrameID = 0;
				}
				else
				{
					curLightEventID = -1;
					break;
				}
			}
			yield return new WaitForSeconds(_curLightEvent.beat);
		}
	}
	#endregion
}
