/*
 * Manages prize effects placed over nine plates, kept in three lists by plate index: 0–2 left, 3–5
 * middle, and 6 and up right. Start caches the plate objects and the parent container. init must
 * run before any create call, because it fills the template array from the scene's "prize_effect"
 * children. Create methods clone a template as a hidden object at the plate's x and y. showEffect
 * activates and plays the first effect of a given type in the group, and the destroy methods
 * remove either the first match or everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_classic_effect : MonoBehaviour {
	/// <summary>
	/// Each group list keeps creation order, and lookups by type always take the first entry with
	/// that type. Duplicates made by createEffect are therefore shown or removed one at a time,
	/// oldest first.
	/// </summary>
	private List<Data> effectL = new List<Data>();
	private List<Data> effectM = new List<Data>();
	private List<Data> effectR = new List<Data>();
	private GameObject[] _prize_effect_sub;
	private GameObject _prize_effect;
	private GameObject _target;
	public GameObject[] parent = new GameObject[9];

	private bool _isInit = false;

	public bool IsInit
	{
		get{ return _isInit;}
		set{ _isInit = value;}
	}
	// Use this for initialization
	void Start() {
		for( int i=0; i<parent.Length; i++ ) {
			// Requires children plate_0 through plate_8 under this object. If one is missing, Find
			// returns null and the .gameObject access throws.
			parent[i] = this.gameObject.transform.Find("plate_" + i).gameObject;
		}
		_target = this.gameObject.transform.Find("slot_prize_manager").gameObject;
	}
	
	// Update is called once per frame
	void Update() {
	
	}

	public void init() {
		_prize_effect = GameObject.Find("prize_effect");
		if( _prize_effect == null )
		{
			Debug.LogError("prize_effect is null");
			return;
		}
		int child_cnt = _prize_effect.transform.childCount;
		_prize_effect_sub = new GameObject[child_cnt];
		for( int i=0; i<child_cnt; i++ )
		{
			GameObject obj = null;
			// The template index equals the number in the child's name, so type 2 means child
			// effect2. Children must be named contiguously from effect0.
			obj = _prize_effect.transform.Find(string.Format("effect{0}",i)).gameObject;
			_prize_effect_sub[i] = obj;
		}
		_isInit = true;
	}

	public void createEffect(int target, int type) {
		GameObject effect = (GameObject)Instantiate(_prize_effect_sub[type]);
		effect.transform.parent = _target.transform;
		effect.transform.localScale = Vector3.one;
		// x and y come from the plate's local position while z is kept from the clone. For
		// example, a plate at (120, -40) puts the effect at (120, -40, z).
		effect.transform.localPosition = new Vector3(parent[target].transform.localPosition.x,parent[target].transform.localPosition.y,effect.transform.localPosition.z);
		// The effect stays inactive until showEffect activates it.
		effect.SetActive(false);
		if(target < 3) {
			effectL.Add(new Data(type, effect));
		}
		else if(target < 6) {
			effectM.Add(new Data(type,effect));
		}
		else {
			effectR.Add(new Data(type,effect));
		}
	}

	public void createSingleEffect(int target, int type) {
		// Creation is skipped when the plate's group already holds this type, and the check is per
		// group, not per plate. For example, type 3 on plate 0 blocks type 3 on plate 2.
		bool check = false;
		if(target < 3) {
			check = checkObjIsAlive(effectL, type);
		}
		else if(target < 6) {
			check = checkObjIsAlive(effectM, type);
		}
		else {
			check = checkObjIsAlive(effectR, type);
		}
		if(check) {
			return;
		}
		GameObject effect = (GameObject)Instantiate(_prize_effect_sub[type]);
		effect.transform.parent = _target.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(parent[target].transform.localPosition.x,parent[target].transform.localPosition.y,effect.transform.localPosition.z);
		effect.SetActive(false);
		if(target < 3) {
			effectL.Add(new Data(type, effect));
		}
		else if(target < 6) {
			effectM.Add(new Data(type,effect));
		}
		else {
			effectR.Add(new Data(type,effect));
		}
	}

	public void showEffect(int target, int type) {
		if(target < 3) {
			checkObjActive(effectL, type);
		}
		else if(target < 6) {
			checkObjActive(effectM, type);
		}
		else {
			checkObjActive(effectR, type);
		}
	}
	public void destroyEffect(int target, int type) {
		if(target < 3) {
			checkObjDestroy(effectL, type);
		}
		else if(target < 6) {
			checkObjDestroy(effectM, type);
		}
		else {
			checkObjDestroy(effectR, type);
		}
	}

	public void destroyAllEffect() {
		for(int i = 0; i<effectL.Count; i++) {
			Destroy(effectL[i].GoData);
		}
		effectL.Clear();
		for(int i = 0; i<effectM.Count; i++) {
			Destroy(effectM[i].GoData);
		}
		effectM.Clear();
		for(int i = 0; i<effectR.Count; i++) {
			Destroy(effectR[i].GoData);
		}
		effectR.Clear();
	}

	void checkObjActive(List<Data> obj_data, int obj_type) {
		for(int i = 0; i < obj_data.Count; i++) {
			if(obj_data[i].TypeData == obj_type) {
				GameObject obj = obj_data[i].GoData;
				PackedSprite[] ps = null;
				// includeInactive is true because the object is still inactive at this point.
				ps = obj.GetComponentsInChildren<PackedSprite>(true);
				if(ps != null) {
					obj.SetActive(true);
					foreach(PackedSprite p in ps){
						p.PlayAnim(0);
					}
				}
				// Only the first effect of this type in the group is shown per call.
				break;
			}
		}
	}
	void checkObjDestroy(List<Data> obj_data, int obj_type) {
		int index = -1;
		for(int i = 0; i < obj_data.Count; i++) {
			if(obj_data[i].TypeData == obj_type) {
				index = i;
				break;
			}
		}
		if(index > -1) {
			Destroy(obj_data[index].GoData);
			// Unity defers Destroy to the end of the frame, but the entry leaves the list
			// immediately, so a following checkObjIsAlive returns false.
			obj_data.RemoveAt(index);
		}
	}
	bool checkObjIsAlive(List<Data> obj_data, int obj_type) {
		bool ret = false;
		for(int i = 0; i < obj_data.Count; i++) {
			if(obj_data[i].TypeData == obj_type) {
				ret = true;
				break;
			}
		}
		return ret;
	}

	/// <summary>
	/// Pairs a template index with the instance spawned from it.
	/// </summary>
	public struct Data{
		public Data(int intValue, GameObject goValue) : this() {
			TypeData = intValue;
			GoData = goValue;
		}
		public int TypeData { get; private set; }
		public GameObject GoData { get; private set; }
	}
}
