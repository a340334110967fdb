/*
 * Supplies the base class with a fixed list of URL schemes through an override, and keeps the last
 * sent bonus string, which starts empty until a caller sets it.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_app_custom_url : EldaTor.AppCustomUrl 
{
    private string _lastSentBonusString = string.Empty;

	protected override List<string> GetAppSchemeList()
	{
		return new List<string> { "letsvegascasino", "fbYOUR_FACEBOOK_APP_ID_1", "fbYOUR_FACEBOOK_APP_ID_2", "fbYOUR_FACEBOOK_APP_ID_3" };
	}

    public string lastSentBonusString
    {
        get
        {
            return _lastSentBonusString;
        }

        set
        {
            _lastSentBonusString = value;
        }
    }
}
