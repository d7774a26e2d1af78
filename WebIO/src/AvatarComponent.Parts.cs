using UnityEngine;

/// <summary>
/// Part indexes of an avatar, the order InitPartObjects makes the parts in.
/// </summary>
public partial class AvatarComponent : MonoBehaviour
{
	public enum PartType
	{
		BODY = (int)AvatarManager.AVATAR_PARTS.BODY,
		HEAD = (int)AvatarManager.AVATAR_PARTS.FACE,
	}

	public static class ePartsNo
	{
		public const int eHed_oil = (int)AvatarManager.AVATAR_PARTS.FACE;	// 얼굴 (색을 바꾸는 부분)
	}
}
