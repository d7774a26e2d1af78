// Stand-in for the publisher SDK's result of a call (domain, code, message) and its result codes:
// code 0 is success. The codes are this stand-in's own numbers; the client only compares them.
public class NMResult
{
	#region Constructor
	public NMResult(string domain, int code, string message)
	{
		this.domain		= domain;
		this.code		= code;
		this.message	= message;
	}
	#endregion

	#region public function
	public bool IsSuccess()
	{
		return code == NMResultCode.SUCCESS;
	}

	public override string ToString()
	{
		return "[NMResult] Domain(" + domain + "), Code(" + code + "), Message(" + message + ")";
	}
	#endregion

	#region public properties
	public string Domain { get { return domain; } }
	public int Code { get { return code; } }
	public string Message { get { return message; } }
	#endregion

	#region members
	private string domain	= null;
	private int code		= 0;
	private string message	= null;
	#endregion
}

public static class NMResultCode
{
	public const int SUCCESS						= 0;
	public const int SERVICE_UNAVAILABLE			= 1;
	public const int SELECT_CHANNEL_TO_CONNECT		= 2;
	public const int UPDATE_CHANNEL_CONNECTION		= 3;
	public const int ALREADY_CONNECTED_CHANNEL		= 4;
}
