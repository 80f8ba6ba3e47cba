/// <summary>
/// Shared callback signatures and event records passed between game logic and networking. A
/// game-logic event pairs an eGameLogicEventType with an untyped payload, and a network event or
/// socket packet pairs an eProtocalCommand with raw bytes.
/// </summary>
public delegate void Callback_GameLogic_Handle( object _data ) ;
/// <summary>
/// Handler shape for network messages, which receive the payload bytes before any decoding.
/// </summary>
public delegate void Callback_NetMessage_Handle( byte[] _data ) ;


/// <summary>
/// 语言类型 
/// </summary>
public enum LanguageState
{
	Chinese,
	English
}

/// <summary>
/// 游戏逻辑类型 
/// </summary>
public enum eGameLogicEventType
{
	NoticeInfo,
	OnConnectInfo,
	ConnectSuc,
	ConnectFail,
	ConnectTimeOut,
	ConnectClientClose,
	ConnectServerClose,
	LoginReqInfo,
	LoginRespInfo,
	LoginRespInfo_SUCC,
	LoginRespInfo_FAIL,
	ReLoginReqInfo,
	ScenePreEnter,
	SceneEnter,
	SceneEnterDating,
	SceneEnterZhandou,
	SceneEnterBaoku,
	SceneEnterCrossRank,
	SceneEnterMall,
	SceneEnterFubenlevel,
	SceneEnterFubenzhandou,
	KapaiGetCardList,
	KapaiGetCardListResp,
	KapaiRespInfo,
	KapaiRemoveInfo,
	KapaiNewInfo,
	KapaiUpdateInfo,
	KapaiSellInfo,
	DatingShaixuanKapaiInfo,
	DatingAddKapaiInfo,
	DatingRefreshKapaiInfo,
	DatingDestroyKapaiInfo,
	DatingDestroySoilderInfo,
	SoilderTeamReqPlayerInfo,
	SoilderTeamReqUpdateInfo,
	SoilderTeamReqQuickBattleInfo,
	SoilderTeamRespPlayerInfo,
	SoilderTeamRespUpdateInfo,
	SoilderTeamRespQuickBattleInfo,
	SoilderTeamJoinTeamInfo,
	SoilderTeamCreateInfo,
	UpdateRongheXinxi,
}


/// <summary>
/// 游戏逻辑事件
/// </summary>
public struct sEvent_GameLogicData
{
	/// <summary>
	/// The struct carries no type information for _eventData, so receivers must cast it to whatever
	/// type the raising code used for that event kind.
	/// </summary>
	public eGameLogicEventType _eventType;
	public object _eventData;
}


/// <summary>
/// 游戏消息事件
/// </summary>
public struct sEvent_NetMessageData
{
	public eProtocalCommand _eventType;
	public byte[] _eventData;
}


/// <summary>
/// 网络数据结构
/// </summary>
[System.Serializable]
public struct sSocketData
{
	/// <summary>
	/// _buffLength and _dataLength are stored separately from _data, and nothing here ties either
	/// one to _data.Length.
	/// </summary>
	public byte[] _data;
	public eProtocalCommand _protocallType;
	public int _buffLength;
	public int _dataLength;
}
