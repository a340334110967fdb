using UnityEngine;

/// <summary>
/// cs_BonusRewardEmpty
/// </summary>
public class cs_BonusRewardEmpty : cs_BonusRewardBase 
{
    public cs_BonusRewardEmpty( int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum ) : base( gameLevel, gamePlay, rewardParams, maxContainerNum ) 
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

    /// <summary>
    /// Init Score To Container
    /// </summary>
    protected override void InitScoreToContainer()
    {
        // set game story
        SetGameStory();

        // create result
        Init();
    }

    /// <summary>
    /// Set GameStory
    /// </summary>
    public void SetGameStory()
    {
        // No story sets any state; this reward has no outcome to decide.
        switch( GetGameStoryID() )
        {
            case 1:
                break;
        }
    }

    private void Init()
    {
    }
}
