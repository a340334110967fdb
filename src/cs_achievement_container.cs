/// <summary>
/// Note : 하나의 mainType 에 대한 Achievement 정보를 가지는 container
/// </summary>
public class cs_achievement_container
{
	private System.Collections.Generic.List<int> _mainTypeID = new System.Collections.Generic.List<int>();
	private System.Collections.Generic.Dictionary<int, cs_achi_main_type_container> _mapMainTypeContainer = new System.Collections.Generic.Dictionary<int, cs_achi_main_type_container>();


	/// <summary>
	/// Rebuilds from scratch, reading IDs 1 to getAchMaxID inclusive, skipping gaps where no data
	/// exists, then sorting and grouping each main type into subtypes.
	/// </summary>
	public void init()
	{
		_mainTypeID.Clear ();
		_mapMainTypeContainer.Clear ();

		int maxID = cs_xml_data.getInstance.getAchMaxID;

		for( int i=1 ; i<=maxID ; ++i )
		{
			cs_achievement_data_xml achi = cs_xml_data.getInstance.getAchData( i );
			if( achi == null )
				continue;

			addAchievement( achi.getMainType, achi.getID );
		}//end of for

		cs_achi_main_type_container mainTypeContainer = null;
		int typeCountMax = _mainTypeID.Count;

		for( int i=0 ; i<typeCountMax ; ++i )
		{
			mainTypeContainer = this.getMainTypeContainer( _mainTypeID[i]  );

			if( mainTypeContainer == null )
			{
				if( GameConfig.DEBUG )
					UnityEngine.Debug.Log ("main type container does not exist.");
				continue;
			}//end of if

			mainTypeContainer.rebuild ();
		}//end of for
	}


	/// <summary>
	/// Returns the live list, so callers that change it change this container.
	/// </summary>
	public System.Collections.Generic.List<int> getMainTypeIDList()
	{
		return _mainTypeID;
	}


	/// <summary>
	/// Adds the achievement.
	/// </summary>
	/// <param name="nMainType">N main type.</param>
	/// <param name="nID">N I.</param>
	private void addAchievement( int nMainType, int nID )
	{
		cs_achi_main_type_container mainTypeContainer = this.getMainTypeContainer( nMainType );
		if( mainTypeContainer == null )
		{
			mainTypeContainer = this.createMainTypeContainer( nMainType );
		}//end of if

		mainTypeContainer.addAchievement( nID );
	}
	/// <summary>
	/// Gets the main type container.
	/// </summary>
	/// <returns>The main type container.</returns>
	/// <param name="nMainType">N main type.</param>
	public cs_achi_main_type_container getMainTypeContainer( int nMainType )
	{
		// A missing key and a stored null both give null, so callers must create the container
		// themselves.
		if( _mapMainTypeContainer.ContainsKey( nMainType ) == false )
			return null;

		cs_achi_main_type_container mainTypeContainer = _mapMainTypeContainer[ nMainType];
		if( mainTypeContainer == null )
			return null;

		return mainTypeContainer;
	}
	private cs_achi_main_type_container createMainTypeContainer( int nMainType )
	{
		cs_achi_main_type_container mainTypeContainer = new cs_achi_main_type_container();

		// Dictionary.Add throws on a duplicate key, so this is only called after
		// getMainTypeContainer returned null.
		_mapMainTypeContainer.Add( nMainType, mainTypeContainer );
		_mainTypeID.Add( nMainType );

		return mainTypeContainer;
	}


	/// <summary>
	/// The difference is cast to int, so fractional gaps truncate toward zero, e.g. 0.7 versus 0.2
	/// compares as equal.
	/// </summary>
	private int compareAchiScore( cs_achievement_score_data x, cs_achievement_score_data y  )
	{
		return (int)( x.getScore - y.getScore );
	}
}
