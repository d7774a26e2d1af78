// Stand-in for the game-server framework's (GSF) shared client types: cipher and HMAC choices,
// error codes, a received message, and the dispatcher that hands a message to the function
// registered for its msgid. No cipher or HMAC is applied; the client registers every message with
// NONE.

using System.Collections.Generic;
using marble.gsf.error;
using marble.gsf.protocol;

namespace marble.crypto
{
	public enum CipherType
	{
		NONE = 0, eNone = NONE,
	}

	public enum HMACType
	{
		NONE = 0, eNone = NONE,
	}
}

namespace marble.gsf.error
{
	public enum GSFErrorCode
	{
		NONE = 0,
		CONNECT_FAILED,		// the host refused or could not be reached
		DISCONNECTED,		// the peer closed the connection
		PROTOCOL_ERROR,		// a frame that does not follow the framing
	}
}

namespace marble.gsf.protocol
{
	public class GSFMessage
	{
		public int msgid;
		public byte[] payload;
	}
}

namespace marble.gsf
{
	public class GsfDispatcher
	{
		public delegate void DispatcherFunc(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode);

		private readonly Dictionary<int, DispatcherFunc> m_Funcs = new Dictionary<int, DispatcherFunc>();

		public void Add(int msgid, DispatcherFunc func)
		{
			m_Funcs[msgid] = func;
		}

		/// <summary>
		/// False when no function is registered for the message's id.
		/// </summary>
		public bool Dispatch(GSFMessage gsfMessage)
		{
			DispatcherFunc func;
			if (!m_Funcs.TryGetValue(gsfMessage.msgid, out func))
				return false;
			func(gsfMessage, GSFErrorCode.NONE);
			return true;
		}
	}
}
