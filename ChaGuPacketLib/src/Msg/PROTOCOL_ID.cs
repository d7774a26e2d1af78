namespace ChaGuPacketLib.Msg
{
	/// <summary>
	/// Ids of the requests that carry their own id (WebPID). NetManager files the request, its
	/// callback and its result under the same number as its CallBackType slot for that call, so
	/// each value here equals that slot.
	/// </summary>
	public enum PROTOCOL_ID
	{
		ID_WEB_REQ_RECHARGE_BALLPOINT = 14,
		ID_WEB_REQ_TIME_SYNC = 15,
		ID_WEB_REQ_CONNECT_REWARD_INCONNECTED = 16,
		ID_WEB_REQ_CHANGE_OPTION_STATE = 17,
		ID_WEB_REQ_CONDITION_REFRESH = 18,
		ID_WEB_REQ_CONDITION_REFRESH_WHENEVER_GAME_END = 19,
		ID_WEB_REQ_CHECK_ATTENDANCE = 20,
		ID_WEB_REQ_FRIEND = 67,
		ID_WEB_REQ_UPDATE_TUTORIAL = 68,
		ID_WEB_REQ_NOT_JOIN_FRIEND_INFO = 76,
		ID_WEB_REQ_LAST_GROUP_B_LEAGUE_RESULT = 78,
	}
}
