/// <summary>
/// Command ids the senders write first in every packet (cs_net_sender). They are the wire ids of
/// ProtocolSend under the senders' own names.
/// </summary>
public class NetCmd
{
	/// <summary>
	/// Every member equals a ProtocolSend constant, so the numbers on the wire are set there.
	/// Renaming a member here sends nothing different; when reading traffic, look a command up by
	/// its ProtocolSend name.
	/// </summary>
	public const uint GMCommand = ProtocolSend.CMD_STRCMD;
	public const uint LoginFrom = ProtocolSend.CMD_VALIDLOGIN_GAMESVR;
	public const uint LoginFromExternalAcc = ProtocolSend.CMD_VALIDLOGIN_GAMESVR_BY_EXTERNAL_ACC;
	/// <summary>
	/// The names do not match ProtocolSend's: StartPlaying sends CMD_LOGIN, while LoginFrom and
	/// LoginFromExternalAcc send the game-server validation commands.
	/// </summary>
	public const uint StartPlaying = ProtocolSend.CMD_LOGIN;
	public const uint ReLogin = ProtocolSend.CMD_RELOGIN;
	/// <summary>
	/// This carries a client action: the action type written after this id is one of NetAction's,
	/// OWN_EVENT's (90 to 92) or CS_OPERATION_CODE.ACTION (93), and the tournament sub-action
	/// CHK_TOURNAMENT_STATE rides on action 41.
	/// </summary>
	public const uint FlashClientAction = ProtocolSend.CMD_ACTION;
	public const uint ClientSay = ProtocolSend.CMD_SAY;
	// The periodic keep-alive ("loop"); the server answers CS_MESSAGE_ID.LIFE_PACKET.
	public const uint LifePacket = ProtocolSend.CMD_SENDLOOP;
	public const uint RegGame = ProtocolSend.CMD_REG_GAME;
	/// <summary>
	/// This sends the game table list request as a command of its own, apart from
	/// NetAction.ClientGoToLobby, which travels inside FlashClientAction.
	/// </summary>
	public const uint GotoLobby = ProtocolSend.CMD_REQUEST_GAMETABLELIST;
	public const uint SocialReady = ProtocolSend.CMD_SOCIAL_READY;
	public const uint VisitFriendGame = ProtocolSend.CMD_FRIEND_GAME_JOIN;
	public const uint StrAction = ProtocolSend.CMD_STRING_ACTION;
	public const uint GetNewJackpotInfo = ProtocolSend.CMD_JACKPOT_INFO;
	public const uint S2C_BindToken = ProtocolSend.CMD_GET_BIND_TOKEN;
	public const uint FreeFittingRoom = ProtocolSend.CMD_FREE_FITTING_ROOM;
	public const uint SyncAddFriend = ProtocolSend.CMD_FRIEND_SYNC_ADD;
	public const uint CheckIsFriendShare = ProtocolSend.CMD_FRIEND_SHARE_ACCID;
	public const uint SyncDelFriend = ProtocolSend.CMD_FRIEND_SYNC_DEL;
	public const uint C2SMDPCreate = ProtocolSend.CMD_MDP_CREATE;
	public const uint C2SMDPFinish = ProtocolSend.CMD_MDP_FINISH;
	public const uint PushSet = ProtocolSend.CMD_CHECK_PUSH_KEY;
	public const uint DelFriend = ProtocolSend.CMD_FRIENDS_DEL;
	public const uint GetGIDByAccID = ProtocolSend.CMD_GET_GID;
	public const uint SearchPlayerByGID = ProtocolSend.CMD_SEARCH_PLAYER;
	/// <summary>
	/// Two more names differ from their command: DeeplinkLog sends CMD_GET_URL_BONUS, and
	/// FreeCoinBankReward sends CMD_COINBANK_BREAK.
	/// </summary>
	public const uint DeeplinkLog = ProtocolSend.CMD_GET_URL_BONUS;
	public const uint FreeCoinBankReward = ProtocolSend.CMD_COINBANK_BREAK;
	public const uint WalkcashLog = ProtocolSend.CMD_WALKCASH_LOG;
	/// <summary>
	/// These are the scratch commands; starting a scratch is not among them, since
	/// NetAction.C_SCRATCH_START sends it as a client action.
	/// </summary>
	public const uint CtsGetScratchAllInfo = ProtocolSend.CMD_SCRATCH_ALL_INFO;
	public const uint CtsJoinScratch = ProtocolSend.CMD_SCRATCH_JOIN;
	public const uint CtsLeaveScratch = ProtocolSend.CMD_SCRATCH_LEAVE;
	public const uint CtsAskScratchUpdateRemain = ProtocolSend.CMD_SCRATCH_UPDATE_REMAIN;
	public const uint CtsAskScratchResult = ProtocolSend.CMD_SCRATCH_RESULT;
	public const uint CtsAskScratchClaim = ProtocolSend.CMD_SCRATCH_CLAIM;
	public const uint CTSScratcjLayoutLog = ProtocolSend.CMD_SCRATCH_LAYOUT;
	public const uint UjadSource = ProtocolSend.CMD_SET_AD_SOURCE;

	/// <summary>
	/// These are the chat channel commands; C2SAskHistory sends CMD_CHANNEL_LANGALLOWSTATE.
	/// </summary>
	public const uint C2SChannelSay = ProtocolSend.CMD_CHANNEL_SAY;
	public const uint C2SChangeChannel = ProtocolSend.CMD_CHANNEL_CHANGE;
	public const uint C2SAskHistory = ProtocolSend.CMD_CHANNEL_LANGALLOWSTATE;
	public const uint C2SAskSilentTime = ProtocolSend.CMD_CHANNEL_SILENTTIME;

	/// <summary>
	/// The club commands run from here to the end, and some names differ from their command:
	/// C2SGetMemberData sends CMD_GET_APPLY_PLAYER_DATA, C2SQuickGetClubinfo sends
	/// CMD_GET_RANDOM_CLUB_FOR_JOIN, and C2SGetMemberAnimal sends CMD_GET_CLUB_PRESIDENT_INFO.
	/// </summary>
	public const uint C2SGetClubMembers = ProtocolSend.CMD_GET_CLUB_MEMBERS;
	public const uint C2SGetClubMemberInfo = ProtocolSend.CMD_GET_CLUB_MEMBER_INFO;
	public const uint C2SSelfClubInfo = ProtocolSend.CMD_GET_SELF_CLUB_INFO;
	public const uint C2SClubCreated = ProtocolSend.CMD_CREATE_CLUB;
	public const uint C2SAplyClubJoin = ProtocolSend.CMD_APPLY_FOR_CLUB_JOIN;
	public const uint C2SGetClubApplication = ProtocolSend.CMD_GET_CLUB_APPLICATION;
	public const uint C2SGetMemberData = ProtocolSend.CMD_GET_APPLY_PLAYER_DATA;
	public const uint C2SAplyAccept = ProtocolSend.CMD_MODIFY_APPLY_PLAYER;
	public const uint C2SFastJoinClub = ProtocolSend.CMD_CLUB_FAST_JOIN;
	public const uint C2SQuitClub = ProtocolSend.CMD_QUIT_CLUB;
	public const uint C2SDissmissClub = ProtocolSend.CMD_DISMISS_CLUB;
	public const uint C2SMembersClassChange = ProtocolSend.CMD_MODIFY_CLUB_CLASS;
	public const uint C2SClubDonate = ProtocolSend.CMD_CLUB_DONATE;
	public const uint C2SClubLevelUp = ProtocolSend.CMD_CLUB_LEVEL_UP;
	public const uint C2SClubApplySetting = ProtocolSend.CMD_CLUB_APPLY_SETTING;
	public const uint C2SQuickGetClubinfo = ProtocolSend.CMD_GET_RANDOM_CLUB_FOR_JOIN;
	public const uint C2SGetMemberAnimal = ProtocolSend.CMD_GET_CLUB_PRESIDENT_INFO;
	public const uint C2SInvite = ProtocolSend.CMD_CLUB_INVITE;
	public const uint C2SGetInvition = ProtocolSend.CMD_GET_CLUB_INVITATIONS;
	public const uint C2SAnswerInvite = ProtocolSend.CMD_MODIFY_INVITATIONS;
	public const uint C2SInviteClubInfo = ProtocolSend.CMD_GET_INVITE_CLUB_INFO;
	public const uint C2SModifyAnnouncement = ProtocolSend.CMD_MODIFY_ANNOUNCEMENT;
	public const uint C2SSearchClub = ProtocolSend.CMD_SEARCH_CLUB_BY_ID;
	public const uint C2SGetPlayerInfoByGid = ProtocolSend.CMD_GET_PLAYER_INFO_FOR_CLUB_INVITE;
	public const uint C2SClubRank = ProtocolSend.CMD_GET_CLUB_LADDER;
	public const uint C2SClubRankRewardState = ProtocolSend.CMD_HAVE_CLUB_LADDER_REWARD;
	public const uint C2SClubRankCollect = ProtocolSend.CMD_GET_CLUB_LADDER_REWARD;
	public const uint C2SGetOneClubRank = ProtocolSend.CMD_GET_ONE_CLUB_RANK;
}
