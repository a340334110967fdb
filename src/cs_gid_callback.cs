/*
 * A lazily created singleton that holds one-shot callbacks keyed by a uint id. OnCallBack invokes
 * the stored delegate with an account id and a string, then removes it.
 */
using UnityEngine;
using System.Collections.Generic;


public class cs_gid_callback{

	public delegate void DelegateFormat(uint accID,string gID);

	private Dictionary<uint,DelegateFormat> _uintDic = new Dictionary<uint, DelegateFormat>();
    public cs_gid_callback() { }

	private static cs_gid_callback _instance = null;	
	public static cs_gid_callback GetInstance
	{
		get
		{
			if (_instance == null)
			{ 
				_instance = new cs_gid_callback();
			}
			return _instance;
		}
	}

    public void SetCallBack(uint id, DelegateFormat callback)
    {
		// Dictionary.Add throws ArgumentException if the id is still registered, so an id can be
		// reused only after its callback has fired.
		_uintDic.Add(id,callback);
    }

    public void OnCallBack(uint id,uint accID,string gID)
    {
		if (_uintDic.ContainsKey(id) && _uintDic[id] != null) {
			_uintDic [id] (accID, gID);

			_uintDic.Remove(id);
		}
    }
}
