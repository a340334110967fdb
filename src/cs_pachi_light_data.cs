using System.Collections.Generic;
using LitJson;

/// <summary>
/// The pachislot light events, built once from the light settings of the XML data (Init). An
/// event's NOTATION is a JSON object of beats, each an object of bulb index to pattern id
/// ({"0":{"3":1}}), and its PATTERN a JSON object of pattern id to the Pattern fields by name
/// ({"1":{"nNoteType":0,"fAlpha":1}}); fields a pattern leaves out keep their defaults.
/// </summary>
public class cs_pachi_light_data
{
	public static readonly cs_pachi_light_data instance = new cs_pachi_light_data();

	private Dictionary<int, LightEvent> _events = new Dictionary<int, LightEvent>();

	public void Init()
	{
		_events.Clear();
		Dictionary<int, cs_pachislot_light_data_xml> settings = cs_xml_data.getInstance.getAllPachislotLightSetting();
		if (settings == null)
		{
			return;
		}
		foreach (KeyValuePair<int, cs_pachislot_light_data_xml> item in settings)
		{
			cs_pachislot_light_data_xml data = item.Value;
			LightEvent ev = new LightEvent();
			ev.id = data.ID;
			ev.light_num = data.LIGHT_NUM;
			ev.beat_num = data.BEAT_NUM;
			ev.beat = data.BEAT;
			ev.loop = (data.LOOP != 0);
			ev.notation = readNotation(data.NOTATION);
			ev.patterns = readPatterns(data.PATTERN);
			_events[ev.id] = ev;
		}
	}

	public LightEvent GetLightEvent(int eventID)
	{
		LightEvent ev;
		if (_events.TryGetValue(eventID, out ev))
		{
			return ev;
		}
		return null;
	}

	private Dictionary<int, Dictionary<int, uint>> readNotation(string json)
	{
		Dictionary<int, Dictionary<int, uint>> notation = new Dictionary<int, Dictionary<int, uint>>();
		if (string.IsNullOrEmpty(json))
		{
			return notation;
		}
		JsonData beats = JsonMapper.ToObject(json);
		foreach (string beat in beats.Keys)
		{
			Dictionary<int, uint> bulbs = new Dictionary<int, uint>();
			JsonData row = beats[beat];
			foreach (string bulb in row.Keys)
			{
				bulbs[int.Parse(bulb)] = (uint)(int)row[bulb];
			}
			notation[int.Parse(beat)] = bulbs;
		}
		return notation;
	}

	private Dictionary<uint, Pattern> readPatterns(string json)
	{
		Dictionary<uint, Pattern> patterns = new Dictionary<uint, Pattern>();
		if (string.IsNullOrEmpty(json))
		{
			return patterns;
		}
		JsonData all = JsonMapper.ToObject(json);
		foreach (string id in all.Keys)
		{
			JsonData p = all[id];
			Pattern pattern = new Pattern();
			if (p.Keys.Contains("nNoteType")) pattern.nNoteType = (int)p["nNoteType"];
			if (p.Keys.Contains("nColor")) pattern.nColor = (uint)(int)p["nColor"];
			if (p.Keys.Contains("fAlpha")) pattern.fAlpha = (float)number(p["fAlpha"]);
			if (p.Keys.Contains("fTimeToMax")) pattern.fTimeToMax = (float)number(p["fTimeToMax"]);
			if (p.Keys.Contains("fTimeToKeep")) pattern.fTimeToKeep = (float)number(p["fTimeToKeep"]);
			if (p.Keys.Contains("fTimeToMin")) pattern.fTimeToMin = (float)number(p["fTimeToMin"]);
			if (p.Keys.Contains("nStrongFrom")) pattern.nStrongFrom = (uint)(int)p["nStrongFrom"];
			if (p.Keys.Contains("nStrongTo")) pattern.nStrongTo = (uint)(int)p["nStrongTo"];
			if (p.Keys.Contains("fOffset")) pattern.fOffset = (float)number(p["fOffset"]);
			patterns[uint.Parse(id)] = pattern;
		}
		return patterns;
	}

	// A JSON number may be written with or without a fraction.
	private static double number(JsonData value)
	{
		return value.IsDouble ? (double)value : (int)value;
	}
}
