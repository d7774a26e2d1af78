/// <summary>
/// Sound table indexes by name, for the masks that play them so. Each value is the index the same
/// sound has where the special players and the special stage play it by number.
/// </summary>
public static class SoundTable
{
	public static class sound
	{
		public const int Voice_BlowingPumpkin = 1072;	// 호박 공 (SpcialStageEffectManager 의 같은 스킬)
		public const int Voice_IgnitionBomb = 1183;		// 황금 상자 투척 (OilPlayer.DropGold)
		public const int Voice_TornadoCreation = 1202;	// 토네이도 생성 (SpcialStageEffectManager 의 같은 스킬)
	}
}
