/*
 * Holds one animation placement entry for a slot, with its transform values and an idle name,
 * fixed once constructed and read through getters.
 */
using UnityEngine;

public class cs_slot_animation_setting_data_xml
{
    int _id;
    int _slot_id;
	int _anim_type;
    string _name;
    Vector3 _pos;
    Vector3 _scale;
    Vector3 _rotation;

	string _idle_name;

	/// <summary>
	/// name comes before anim_type in the parameter list, the reverse of the field order.
	/// </summary>
	public cs_slot_animation_setting_data_xml(int id, int slot_id, string name, int anim_type, Vector3 pos, Vector3 scale, Vector3 rotation, string idle_name)
    {
        _id = id;
		_slot_id = slot_id;
		_anim_type = anim_type;
        _name = name;
        _pos = pos;
        _scale = scale;
        _rotation = rotation;
		_idle_name = idle_name;
    }

    public int getId { get { return _id; } }
	public int getSlotID { get { return _slot_id; } }
	public int getAnimType { get { return _anim_type; } }
	public string getName { get { return _name; } }
	/// <summary>
	/// Vector3 is a struct, so each getter returns a copy, and changing that copy leaves the stored
	/// value as it is.
	/// </summary>
	public Vector3 getPos { get { return _pos; } }
	public Vector3 getScale { get { return _scale; } }
	public Vector3 getRotation { get { return _rotation; } }
	public string getIdleName { get { return _idle_name; } }
}
