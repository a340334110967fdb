/*
 * Holds one pachislot sound row: an id, a music name and two sound names. It also stores the three
 * names as an array in a one-entry dictionary keyed by the id.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_pachislot_sound_data 
{
	private string _id;
	private string _music;
	private string _sound0;
	private string _sound1;
	
	private Dictionary<string , string[]> dict_sound = new Dictionary<string, string[]>();

	public cs_pachislot_sound_data (string id,string music,string sound0,string sound1) 
	{
		_id				= id;
		_music			= music;
		_sound0			= sound0;
		_sound1			= sound1;

		string[] value = new string[3] {music , sound0 , sound1 };	
		dict_sound.Add(id,value);
	}

	public string ID
	{
		get{return this._id;}
		set{this._id = value;}
	}

	public string MUSIC
	{
		get{return this._music;}
		set{this._music = value;}
	}

	public string SOUND0
	{
		get{return this._sound0;}
		set{this._sound0 = value;}
	}

	public string SOUND1
	{
		get{return this._sound1;}
		set{this._sound1 = value;}
	}

	public string[] getSoundData(string _key)
	{
		// Only the constructor's id is a key, so any other key throws KeyNotFoundException.
		// Setting ID later does not change that key.
		return this.dict_sound[_key];
	}
}
