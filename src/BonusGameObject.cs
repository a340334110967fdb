/*
 * Wraps a GameObject and its Transform as a node in a tree. Properties read and write local and
 * world position, scale and euler angles. Create builds typed child nodes under this transform,
 * and events travel upward through each node's listener. OnUpdate, OnFixedUpdate and OnLateUpdate
 * recurse into the entries of _childs and skip any whose transform now has another parent. Create
 * stores its objects in _register_objs, not _childs, so objects made by Create are not reached by
 * that walk.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusGameObject
    : ABonusGameObjectBase
    , IBonusGameEventListener
{
    /// <summary>
    /// Walked by the three update methods, which check each entry's parent first.
    /// </summary>
    private Dictionary<int, BonusGameObject> _childs;
    /// <summary>
    /// Keyed by each created object's GetHashCode, so an object with a colliding code replaces the
    /// earlier entry.
    /// </summary>
    private Dictionary<int, BonusGameObject> _register_objs;	
    protected IBonusGameEventListener _listener;
    protected GameObject _go;
    protected Transform _tr;
    /// <summary>
    /// Seeded from the transform once. The Angle setters write the whole cached vector, so a
    /// rotation applied directly to the transform is overwritten by the next Angle set. The Angle
    /// getters return cached values, not the transform's.
    /// </summary>
    Vector3 _angle;
        
    public BonusGameObject(GameObject assign_go, params object[] param)
    {
        _go = assign_go;
        _tr = _go.transform;
        _angle = _tr.localEulerAngles;
        _childs = new Dictionary<int, BonusGameObject>();
        _register_objs = new Dictionary<int, BonusGameObject>();
    }
    public GameObject GO
    {
        get { return _go; }
    }
    public Transform TR
    {
        get { return _tr; }
    }
    public float PosX 
    { 
        get { return _tr.localPosition.x; }
        // Transform.localPosition returns a copy, so the vector is rebuilt and assigned back;
        // changing one component of the copy would not move the object.
        set { Vector3 pos = _tr.localPosition;_tr.localPosition = new Vector3(value, pos.y, pos.z); }
    }//x			
    public float PosY
    { 
        get { return _tr.localPosition.y; }
        set { Vector3 pos = _tr.localPosition;_tr.localPosition = new Vector3(pos.x, value, pos.z); }
    }//y					
    public float PosZ
    { 
        get { return _tr.localPosition.z; }
        set { Vector3 pos = _tr.localPosition;_tr.localPosition = new Vector3(pos.x, pos.y, value); }
    }//z
    public Vector3 Pos
    { 
        get { return _tr.localPosition; }
        set { _tr.localPosition = value; }
    }
    public Vector2 Pos2D
    {
        // The implicit Vector3-to-Vector2 conversion drops z, and the setter keeps the current z.
        get { return _tr.localPosition; }
        set { _tr.localPosition = new Vector3(value.x, value.y, _tr.localPosition.z); }
    }
    /// <summary>
    /// The G-prefixed properties work in world space through Transform.position.
    /// </summary>
    public float GPosX 
    { 
        get { return _tr.position.x; }
        set { Vector3 pos = _tr.position;_tr.position = new Vector3(value, pos.y, pos.z); }
    }//x			
    public float GPosY
    { 
        get { return _tr.position.y; }
        set { Vector3 pos = _tr.position;_tr.position = new Vector3(pos.x, value, pos.z); }
    }//y					
    public float GPosZ
    { 
        get { return _tr.position.z; }
        set { Vector3 pos = _tr.position;_tr.position = new Vector3(pos.x, pos.y, value); }
    }//z
    public Vector3 GPos
    { 
        get { return _tr.position; }
        set { _tr.position = value; }
    }
    public Vector2 GPos2D
    {
        get { return _tr.position; }
        set { _tr.position = new Vector3(value.x, value.y, _tr.position.z); }
    }
    public float ScaleX 
    {
        get { return _tr.localScale.x; }
        set { Vector3 pos = _tr.localScale;_tr.localScale = new Vector3(value, pos.y, pos.z); }
    }//x			
    public float ScaleY
    { 
        get { return _tr.localScale.y; }
        set { Vector3 pos = _tr.localScale;_tr.localScale = new Vector3(pos.x, value, pos.z); }
    }//y					
    public float ScaleZ
    { 
        get { return _tr.localScale.z; }
        set { Vector3 pos = _tr.localScale;_tr.localScale = new Vector3(pos.x, pos.y, value); }
    }//z
    public Vector2 ScaleSize2D
    {
        get { return _tr.localScale; }
        set { _tr.localScale = new Vector3(value.x, value.y, _tr.localScale.z); }
    }
    public Vector3 ScaleSize
    {
        get { return _tr.localScale; }
        set { _tr.localScale = value; }
    }
    public float AngleX
    {
        get { return _angle.x;  }
        set { _angle.x = value; _tr.localEulerAngles = _angle; }
    }
    public float AngleY 
    { 
        get { return _angle.y; }
        set { _angle.y = value; _tr.localEulerAngles = _angle; }
    }
    public float AngleZ 
    { 
        get { return _angle.z; }
        set { _angle.z = value; _tr.localEulerAngles = _angle; }
    }
    public Vector3 Angle 
    { 
        get { return _angle;}
        set { _angle = value; _tr.localEulerAngles = _angle; }
    }    

	public override void Init(params object[] param)
	{}
	public override void End(params object[] param)
	{}
    /// <summary>
    /// The path is relative to this transform, with "/" between levels, as in
    /// "Anchor/Number0(Clone)". A missing child logs a warning and returns null.
    /// </summary>
    public GameObject GetChild(string sChildPath)
    {
		if (_tr != null)
		{
	        Transform tr = _tr.Find(sChildPath);
			if (tr != null)
				return tr.gameObject;

			Debug.LogWarning(string.Format("GameObject:{0} Not Found Child{1}!!!", _go.name, sChildPath));
		}
		return null;
    }
	public void SetListener(IBonusGameEventListener new_listener)
	{
		_listener = new_listener;
	}	
	public bool Visible 
	{ 
		get { return (_go != null) ? _go.activeSelf : false; }
		set { SetVisible(value); }
	}
	/// <summary>
	/// Walks up at most layer_max transforms, putting each name in front, so a deep object yields
	/// only its last ten levels, e.g. "Root/Panel/Button".
	/// </summary>
	public string GetHierachyPath(int layer_max = 10)
	{
		var tr = _tr;
		List<string> list = new List<string>();
		for(int i = 0;i < layer_max;++i)
		{
			if(tr != null)
			{
				list.Insert(0,tr.name);
				tr = tr.parent;
				continue;
			}

			break;
		}

		return string.Join("/",list.ToArray());
	}
	public void SetVisible(bool visible)
	{
        // Does nothing when the object is already in the requested state, so V_SetVisible fires
        // only on a real change; a destroyed or null GameObject is ignored.
        if (_go && _go.activeSelf != visible)
        {
		    _go.SetActive(visible);
			V_SetVisible(visible);
        }
	}
	protected virtual void V_SetVisible(bool visible)
	{
	}
	
	/// <summary>
	/// By default an event is passed on to this node's own listener, so events from objects made by
	/// Create bubble up through their creators.
	/// </summary>
	public virtual void OnHandleBonusGameEvent(GameObject sender,BonusGameEvent ev)
	{
	    if (_listener != null)
            _listener.OnHandleBonusGameEvent(sender, ev);
	}

	/// <summary>
	/// The sender is this node's GameObject. Without a listener, the event is only logged.
	/// </summary>
	protected void PostEvent(int eventID,params object[] param)
	{
        if (_listener != null)
            _listener.OnHandleBonusGameEvent(_go, new BonusGameEvent(eventID, param));
        else 
        {		
            Debug.LogWarning("PostEvent ID:" + eventID + " but Listener is NULL!!!");
        }
	}
	
	/// <summary>
	/// Makes an empty GameObject under this transform, then builds T by reflection with the
	/// arguments (go, construct_param), so T needs a constructor taking a GameObject and an
	/// object[].
	/// </summary>
	public T Create<T>(string name,object[] construct_param,object[] init_param) where T:BonusGameObject
	{
		GameObject go = new GameObject(name);	
		go.transform.parent = _tr;

		System.Type t = typeof(T);		
	    var obj = System.Activator.CreateInstance(t,new object[]{go,construct_param}) as T;

		int code = obj.GetHashCode();
				
		_register_objs[code] = obj;

        // Set before Init so that events posted during Init reach this node.
        obj.SetListener(this);
		obj.Init(init_param);
		return obj;
	}
	private void doChildUpdate(float deltaTime)
	{
        foreach (BonusGameObject child in _childs.Values)
        {
            // A child reparented elsewhere gets a warning and no update for that call.
            if (child.TR.parent == _tr)
                child.OnUpdate(deltaTime);
            else
                Debug.LogWarning(string.Format("Child {0} Losing transform dependency while in doChildUpdate!!!",child.GetHierachyPath()));
        }
	}
	protected void doChildFixedUpdate(float deltaTime)
	{
        foreach (BonusGameObject child in _childs.Values)
        {
            if (child.TR.parent == _tr)
                child.OnFixedUpdate(deltaTime);
            else
                Debug.LogWarning(string.Format("Child {0} Losing transform dependency while in doChildFixedUpdate!!!", child.GetHierachyPath()));
        }
	}
	protected void doChildLateUpdate(float deltaTime)
	{
        foreach (BonusGameObject child in _childs.Values)
        {
            if (child.TR.parent == _tr)
                child.OnLateUpdate(deltaTime);
            else
                Debug.LogWarning(string.Format("Child {0} Losing transform dependency while in doChildLateUpdate!!!", child.GetHierachyPath()));
        }
	}
	public virtual void OnUpdate(float deltaTime)
	{
		doChildUpdate(deltaTime);
	}
	public virtual void OnFixedUpdate(float fixedDeltaTime)
	{
		doChildFixedUpdate(fixedDeltaTime);
	}
	public virtual void OnLateUpdate(float deltaTime)
	{
		doChildLateUpdate(deltaTime);
	}
}
