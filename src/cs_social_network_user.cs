/*
 * Holds one social-network user's id, name and app-user flag; the values are set only in the
 * constructor and exposed read-only.
 */
using UnityEngine;

public class cs_social_network_user
{
		private string _uid;
		private string _name;
		private bool _app_user;

		public cs_social_network_user (string uid, string name, bool app_user)
		{
				_uid = uid;
				_name = name;
				_app_user = app_user;
		}
		
		public string getUID
		{
				get
				{
						return _uid;
				}
		}
		
		public string getName
		{
				get{
						return _name;
				}
		}
		
		public bool isAppUser
		{
				get{
						return _app_user;
				}
		}
}
