using UnityEngine;

/// <summary>
/// Player constants the special-stage objects and the header code use.
/// </summary>
public partial class Player : MonoBehaviour
{
	// SetSpecailState / IsSpecailState 비트 (SpecailState 와 같은 값)
	public const uint SPECIAL_STATE_BIT = 0xFFFFFFFF;									// 아무 특수 상태나
	public const uint SPECIAL_STATE_TYPE1 = (uint)SpecailState.PUMPKIN_FALL;			// 호박에 맞아 넘어짐
	public const uint SPECIAL_STATE_TYPE2 = (uint)SpecailState.PUMPKIN_STRUGGLE;		// 호박 디버프로 버둥거림

	public static class specailStateType
	{
		public const uint TORNADO = (uint)SpecailState.PHARAOH_TORNADO;
		public const uint TAKEBIGICE = 0x00020000;		// 스타 게이트에 맞아 멈춤
	}

	/// <summary>
	/// Avatar part indexes, in AvatarManager.AVATAR_PARTS order.
	/// </summary>
	public enum BODY
	{
		BODY_PAINT = 1,		// AVATAR_PARTS.BODY
	}

	public static class POSITION_TYPE
	{
		public const PositionType GK = PositionType.GOALKEEPER;
	}

	/// <summary>
	/// First argument of LooseBall: 3 sends the ball along the given direction.
	/// </summary>
	public static class kLooseResonType
	{
		public const int hitType = 3;
	}

	public static class SpcialPlayerPotentialEffectType
	{
		public const int SPECIAL_POTENTIAL = 2;
	}

	// 헤딩 동작 길이(초). 1.2배인 0.42초가 Ball 이 헤딩 경합을 보는 시간(headingCompetitionTime)과 같다.
	public const float HEADING_FRAME = 0.35f;
}
