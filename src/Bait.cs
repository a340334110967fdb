/*
 * A scene marker for one point on a horse's path. It stores a path index and an ID, set through
 * SetPathAndID, along with public flags and timers that classify the point. A used flag is read by
 * CheckUsed and cleared by PassThisPoint.
 */
using UnityEngine;



public class Bait : MonoBehaviour
{
	private int _path;
	private int _id;
	private bool _used;
 

    public bool isStartChange = false;

    public bool isCorner = false;

    public bool deciPoint = false;

    public bool slowChangePoint = false;

    public bool settingPoint = false;

    public float _horseTimer = 0f;

    public float _followTimer = 0f;

    public bool GallopPoint = false;

    public bool isFinalRoad = false;


	public int ID
	{
		get
		{
			return _id;
		}
	}

	public int Path
	{
		get
		{
			return _path;
		}
	}

	/// <summary>
	/// 設定Path和ID，要給Rig的Asset產生時呼叫。
	/// </summary>
	/// <param name="_path"></param>
	/// <param name="_id"></param>
	public void SetPathAndID(int _path, int _id)
	{
		// The parameters share the field names, so `this.` is what makes these assignments reach
		// the fields rather than the parameters.
		this._path = _path;

		this._id = _id;
	}

	/// <summary>
	/// 要給Rig使用的Trigger使用的。
	/// </summary>
	public void SetUsed()
	{
	}

	/// <summary>
	/// Reset資料，當馬通過點的
	/// </summary>
	/// <param name="_horseID"></param>
    public void PassThisPoint(int _horseID)
    {

        _used = false;

    }

	/// <summary>
	/// 回傳點有沒有使用過。
	/// </summary>
	/// <returns>如果True，代表這個點被使用過。</returns>
	public bool CheckUsed()
	{
		return _used;
	}

}
