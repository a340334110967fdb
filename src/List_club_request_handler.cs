/*
 * On click, puts accID and then option into an ArrayList and passes it to ClubSubject with
 * EVENT_CENABLE_MEMBER_EXECUTE.
 */
using UnityEngine;
using System.Collections;

public class List_club_request_handler : MonoBehaviour
{
	public uint	accID;
	public int	option;

	void OnClick()
	{
		Debug.LogWarning("click accid:" + accID);

		ArrayList	arrayParams = new ArrayList();	arrayParams.Add(accID);	arrayParams.Add(option);
		ClubSubject.Instance.SubjectNotify (ClubSubject.NotifyEvent.EVENT_CENABLE_MEMBER_EXECUTE, arrayParams);

	}
}
