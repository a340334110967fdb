/*
 * Holds a single replay snapshot: the horse root, each horse's local position and the rabbit
 * position. EditReplayData accepts only its first call and stores the given dictionary itself, not
 * a copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplayData
{
	public Vector3 _horseMainPos;
	public Dictionary<int,Vector3> _horseLocalPos = new Dictionary<int,Vector3>();
	public Vector3 _rabbitMainPos;

	private bool _edited = false;
	public ReplayData(){}

	public void EditReplayData(
		Vector3 _horsePos,
		Dictionary<int,Vector3> _horseLocalPos,
		Vector3 _rabbitPos)
	{
		if(_edited)
		{
			return;
		}
		_horseMainPos = _horsePos;
		this._horseLocalPos = _horseLocalPos;
		_rabbitMainPos = _rabbitPos;
		_edited = true;
	}
}
