namespace ChaGuPacketLib.WebRes
{
	/// <summary>
	/// How the client reacts to a result code; ResInfo.msgDic pairs each code with one of these,
	/// in the order the reactions were added: none, popup, restart, title, log.
	/// </summary>
	public static class Msg_Type
	{
		public const int NONE = 0;
		public const int POPUP = 1;
		public const int FORCE_RESTART = 2;
		public const int GO_TITLE = 3;
		public const int LOG = 4;
	}
}
