/// <summary>
/// Button layouts of the common warning popup; the value is the button count OpenWarning takes.
/// </summary>
public class OkCancelPopup
{
	public static class OkCancelPopupSize
	{
		public const int Normal = 1;		// 확인 버튼 하나
	}
}
