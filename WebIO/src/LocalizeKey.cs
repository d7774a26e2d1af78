/// <summary>
/// System text keys of the single league screen; each name is the key itself.
/// </summary>
public static class LocalizeKey
{
	public const int _22 = 22;
	public const int _23 = 23;
	public const int _24 = 24;
	public const int _25 = 25;
	public const int _26 = 26;
	public const int _27 = 27;
	public const int _28 = 28;
	public const int _29 = 29;
	public const int _30 = 30;
	public const int _31 = 31;
	public const int _32 = 32;
	public const int _33 = 33;
	public const int _34 = 34;
	public const int _35 = 35;
	public const int _36 = 36;
	public const int _37 = 37;
	public const int _38 = 38;
	public const int _39 = 39;
	public const int _40 = 40;
}
