/// <summary>
/// Note : 하나의 메인 achievement type 에 대한 정보를 담는 container
/// </summary>
public class cs_achi_main_type_container
{
	private System.Collections.Generic.List< System.Collections.Generic.List<int> > _subTypeContainer;	// achievement ID
	private System.Collections.Generic.List< string > _subTypeTitle;									// sub type 의 title 관리용
	private System.Collections.Generic.List<int> _childMainType = new System.Collections.Generic.List<int>();

	/// <summary>
	/// Raw IDs kept unsorted until rebuild, which sorts them and splits them by subtype.
	/// </summary>
	private System.Collections.Generic.List<int> _achiID = new System.Collections.Generic.List<int>();			  // 전체 container 에 대한 정렬을 수행하기 위해 분류되지 않은 raw 상태


	/// <summary>
	/// Adds the achievement.
	/// </summary>
	/// <param name="achiID">Achievement ID.</param>
	public void addAchievement( int achiID )
	{
		_achiID.Add( achiID );
	}
	/// <summary>
	/// Gets the name of the sub type title.
	/// </summary>
	/// <returns>The sub type title.</returns>
	/// <param name="subTypeIndex">Sub type index.</param>
	public string getSubTypeTitle( int subTypeIndex )
	{
		if( subTypeIndex < 0 || subTypeIndex >= _subTypeTitle.Count )
		{
			UnityEngine.Debug.LogError( "undefined subtype index." );
			return null;
		}

		return _subTypeTitle[ subTypeIndex ];
	}
	/// <summary>
	/// Gets the sub type achievements.
	/// </summary>
	/// <returns>The sub type achievements.</returns>
	public System.Collections.Generic.List< System.Collections.Generic.List<int> > getSubTypeAchievements()
	{
		return _subTypeContainer;
	}
	/// <summary>
	/// Gets the sub type achievement by title.
	/// </summary>
	/// <returns>The sub type achievement by title.</returns>
	/// <param name="subTypeTitle">Sub type title.</param>
	public System.Collections.Generic.List<int> getSubTypeAchievementByTitle( string subTypeTitle )
	{
		int nIndex = _subTypeTitle.IndexOf( subTypeTitle );

		if( nIndex < 0 || nIndex >= _subTypeContainer.Count )
			return null;

		return _subTypeContainer[ nIndex ];
	}
	/// <summary>
	/// Adds the type of the child main.
	/// </summary>
	/// <param name="mainType">Main type.</param>
	public void addChildMainType( int mainType )
	{
		_childMainType.Add( mainType );
	}
	/// <summary>
	/// Gets the child main types.
	/// </summary>
	/// <returns>The child main types.</returns>
	public System.Collections.Generic.List<int> getChildMainTypes()
	{
		return _childMainType;
	}


	/// <summary>
	/// Creates new subtype lists on each call, so lists returned earlier go stale; before the first
	/// rebuild the subtype getters see null.
	/// </summary>
	public void rebuild()
	{
		_subTypeContainer = new System.Collections.Generic.List< System.Collections.Generic.List<int> >();
		_subTypeTitle = new System.Collections.Generic.List<string>();

		// Sorting before grouping makes subtype groups appear in order of their lowest-sorted
		// achievement, and IDs stay sorted within each group.
		_achiID.Sort( compareAchiOrder );


		System.Collections.Generic.List<int> vSubTypeContainer = null;
		cs_achievement_data_xml achiData = null;

		int nCountMax = _achiID.Count;
		for( int i=0 ; i<nCountMax ; ++i )
		{
			// Null data here throws at getSubType; only IDs whose data existed when added are
			// expected.
			achiData = this.getAchiDataByID( _achiID[i] );

			if( this.hasSubType( achiData.getSubType ) == false )
			{
				vSubTypeContainer = this.createSubTypeVector( achiData.getSubType );
			}
			else
			{
				vSubTypeContainer = this.getSubTypeAchievementByTitle( achiData.getSubType ); 
			}//end of if


			vSubTypeContainer.Add( achiData.getID );
		}//end of for
	}
	public cs_achievement_data_xml getAchiDataByID( int ID )
	{
		return cs_xml_data.getInstance.getAchData( ID );
	}
	private int compareAchiOrder( int ID_1, int ID_2 )
	{
		cs_achievement_data_xml achi_1 = getAchiDataByID( ID_1 );
		cs_achievement_data_xml achi_2 = getAchiDataByID( ID_2 );

		return getAchiOrder(achi_1) - getAchiOrder(achi_2);
	}
	/// <summary>
	/// Missing data sorts as order 0. Main types listed in ACHI_UI_DISPLAY_ORDER sort by position
	/// times 100000 plus getSortID, e.g. position 2 with sort ID 15 gives 200015; unlisted types
	/// use getSortID alone and can interleave with position 0 entries.
	/// </summary>
	private int getAchiOrder( cs_achievement_data_xml achiData )
	{
		if (achiData == null)
			return 0;

		int nApparentMainType = cs_achievement_def.getParentMainType( achiData.getMainType );
		int order = cs_achievement_def.ACHI_UI_DISPLAY_ORDER.IndexOf (nApparentMainType);

		// The 100000 stride keeps positions apart only while sort IDs stay below 100000.
		if (order < 0)
			return achiData.getSortID;
		else
			return (order * 100000) + achiData.getSortID;
	}
	/// <summary>
	/// Matched by exact title string, so titles differing in case or spacing form separate groups.
	/// </summary>
	private bool hasSubType( string subTypeTitle )
	{
		if( _subTypeTitle.IndexOf( subTypeTitle ) < 0 )
			return false;

		return true;
	}
	private System.Collections.Generic.List<int> createSubTypeVector( string subTypeTitle )
	{
		System.Collections.Generic.List<int> vSubTypeContainer = new System.Collections.Generic.List<int>();

		_subTypeContainer.Add( vSubTypeContainer );
		_subTypeTitle.Add( subTypeTitle );

		return vSubTypeContainer;
	}
}
