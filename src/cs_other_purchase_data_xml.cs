/*
 * Decides whether one purchase entry is shown for a given region and language. The constructor
 * stores a name id, an open target, a region state and a level. InitLoc and InitLanguages then
 * copy in the lists that IsInThisLoc and IsShowInThisLanguage check.
 */
using UnityEngine;

public class cs_other_purchase_data_xml
{
	private const int ALL_NOT_OPEN = 0;
	private const int PART_OPEN = 1;
	private const int PART_NOT_OPEN = 2;
	private const int ALL_OPEN = 3;

	private int _name;
	private int _openTarget;
	private int _locState;
	private string[] _loc;
	private int _level;
	private string[] _languages;

	public cs_other_purchase_data_xml (int name,int openTarget, int locState, int level )
	{
		_name 		= name;
		_openTarget = openTarget;
		_level 		= level;
		_locState 	= locState;
	}
	
	public int Name { get { return _name; } }
	public int OpenTarget { get { return _openTarget; } }
	public int LocState { get { return _locState; } }
	public int Level { get { return _level; } }
	 
	/// <summary>
	/// Copies the strings into a new array, so later changes to the caller's array do not reach
	/// this record. A null argument throws.
	/// </summary>
	public void InitLoc(string[] loc){
		_loc = new string[loc.Length];
		for(int i = 0; i < loc.Length; i++){
			_loc[i] = loc [i];
		}
	}

	public void InitLanguages(string[] languages){
		_languages = new string[languages.Length];
		for (int i = 0; i < languages.Length; i++) {
			_languages[i] = languages[i];
		}
	}

	// 代入現在的服區 看是否會顯示 回傳結果
	public bool IsInThisLoc(string loc){
		// Under PART_OPEN the list names the only regions shown, and under PART_NOT_OPEN it names
		// the hidden ones. For example, a list holding "A" shows only "A" in the first case and
		// every region except "A" in the second. Matches are exact and case-sensitive.
		switch (_locState) {
		case ALL_NOT_OPEN:
			return false;
		case PART_OPEN:
			if(_loc == null || _loc.Length == 0){ // if part of exist open area can't be null
				Debug.LogError("Part of the open areas can not be blank");
				return false;
			}
			for(int i = 0; i < _loc.Length; i++){
				if(_loc[i].Equals(loc)){
					return true;
				}
			}
			return false;
		case PART_NOT_OPEN:
			if(_loc == null || _loc.Length == 0){	// 部分不開啟的情形下 不開啟地區不能為空
				Debug.LogError("Part is not open areas can not be blank");
				return false;
			}

			for(int i = 0; i < _loc.Length; i++){
				if(_loc[i].Equals(loc)){
					return false;
				}
			}
			return true;
		case ALL_OPEN:
			return true;
		}
	
		// Reached only when locState is none of the four constants.
		return false;
	}

	public bool IsShowInThisLanguage(string language){
		// A missing or empty language list means the entry shows in every language. Otherwise only
		// an exact, case-sensitive match shows it.
		if(_languages == null || _languages.Length == 0){
			return true;
		}

		for(int i = 0; i < _languages.Length; i++){
			if(_languages[i].Equals(language)){
				return true;
			}
		}
		return false;
	}
}
