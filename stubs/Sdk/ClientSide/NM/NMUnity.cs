// Stand-in for the publisher SDK's plug-in core. It is compiled into the client's assembly, as it
// holds the client's NMUnityController. It reads the native side's replies, which arrive as one
// string of fields, each written as its length, a colon and its text ("5:hello"); each Get takes
// the first field off the string. A value is left as it was when no field is left or the field
// does not read as its type. No native side answers here, so only a caller's own strings reach it.
public class NMUnity
{
	/// <summary>
	/// The stand-in's own plug-in version.
	/// </summary>
	public static string version = "0.0.0";

	public static NMUnity Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NMUnity();
			}
			return instance;
		}
	}

	public NMUnityController Controller { get; set; }

	public static void GetStringValue(ref string res, ref string value)
	{
		string field;
		if (Next(ref res, out field))
			value = field;
	}

	public static void GetIntValue(ref string res, ref int value)
	{
		string field;
		int parsed;
		if (Next(ref res, out field) && int.TryParse(field, out parsed))
			value = parsed;
	}

	/// <summary>
	/// "true"/"false" or "1"/"0".
	/// </summary>
	public static void GetBoolValue(ref string res, ref bool value)
	{
		string field;
		bool parsed;
		if (!Next(ref res, out field))
			return;
		if (bool.TryParse(field, out parsed))
			value = parsed;
		else if (field == "1" || field == "0")
			value = field == "1";
	}

	/// <summary>
	/// A result is three fields: domain, code, message.
	/// </summary>
	public static NMResult GetResultValue(ref string res)
	{
		string domain = null;
		int code = NMResultCode.SERVICE_UNAVAILABLE;
		string message = null;
		GetStringValue(ref res, ref domain);
		GetIntValue(ref res, ref code);
		GetStringValue(ref res, ref message);
		return new NMResult(domain, code, message);
	}

	private static bool Next(ref string res, out string field)
	{
		field = null;
		int colon = string.IsNullOrEmpty(res) ? -1 : res.IndexOf(':');
		int length;
		if (colon < 0 || !int.TryParse(res.Substring(0, colon), out length)
			|| length < 0 || colon + 1 + length > res.Length)
			return false;
		field = res.Substring(colon + 1, length);
		res = res.Substring(colon + 1 + length);
		return true;
	}

	private static NMUnity instance;
}
