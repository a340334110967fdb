/*
 * Decides, from the story ID, at which of two trees a jump happens and how far the destination
 * lies as a fraction. initTreasure sets the flags when the base asks for container init,
 * getJumpTree hands out and clears them in tree order, and getDestPositionPercent reads a table
 * indexed by story ID.
 */
using UnityEngine;

/// <summary>
/// cs_BonusRewardEgypt
/// </summary>
public class cs_BonusRewardEgypt : cs_BonusRewardBase 
{
    /// <summary>
    /// Index 0 is the first tree, index 1 the second.
    /// </summary>
    private bool[] _vIsJumpAtTree = new bool[ 2 ];
    /// <summary>
    /// Indexed directly by story ID from 0 to 8; IDs 6 to 8 all reach the full distance.
    /// </summary>
    private float[] _dfDestPositionPercent = new float[] { 0f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f,  1f, 1f, 1f };

    public cs_BonusRewardEgypt(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
                                : base(gameLevel, gamePlay, rewardParams, maxContainerNum)
	{
	}

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void InitScoreToContainer()
    {
        initTreasure();
    }

    public void initTreasure()
    {
        // if jump -> 0.5 : 0.5
        switch( GetGameStoryID() )
        {
            case 0:
                break;
            case 1:
            case 2:
            case 3:
                // Random.value is in [0, 1], so roughly half the runs jump at the first tree and
                // the rest jump nowhere.
                if( UnityEngine.Random.value >= 0.5 )
                {
                    _vIsJumpAtTree[ 0 ] = true;
                }
                break;
            case 4:
            case 5:
                // Stories 4 and 5 always jump at the second tree, and half the time at the first
                // too.
                if( UnityEngine.Random.value >= 0.5 )
                {
                    _vIsJumpAtTree[ 1 ] = true;
                }
                else
                {
                    _vIsJumpAtTree[ 0 ] = true;
                    _vIsJumpAtTree[ 1 ] = true;
                }
                break;
            case 6:
                _vIsJumpAtTree[0] = true;
                _vIsJumpAtTree[1] = true;
                break;
            case 7:
                // Story 7 jumps at exactly one tree; IDs not listed leave both flags false.
                if( UnityEngine.Random.value >= 0.5 )
                {
                    _vIsJumpAtTree[ 0 ] = true;
                }
                else
                {
                    _vIsJumpAtTree[ 1 ] = true;
                }
                break;
        }
    }
    private bool getIsJumpTree( int tree )
    {
        return _vIsJumpAtTree[ tree ];
    }

    private void setIsJumpTree( int tree, bool isJump )
    {
        _vIsJumpAtTree[ tree ] = isJump;
    }

	public int getJumpTree()
    {
        // Returns the lowest set tree and clears it, so with both set, calls yield 0, then 1, then
        // -1.
        for( int i = 0; i < _vIsJumpAtTree.Length; i++ )
        {
            if( getIsJumpTree( i ) )
            {
                setIsJumpTree( i, false );
                return i;
            }
        }
        return -1;
    }

    public float getDestPositionPercent()
    {
		return _dfDestPositionPercent[GetGameStoryID()];
    }

}
