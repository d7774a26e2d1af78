using UnityEngine;

/// <summary>
/// Tutorial property values and scene numbers the screens compare against.
/// </summary>
public partial class Tutorial : MonoBehaviour
{
	// TutorialManager 속성 값: 0 아직 안 함, 1 진행 중, -1 완료
	public enum Status
	{
		PROGRESS = 1,
	}

	// StartScene 의 장면 번호: 시즌1 유저는 101번 장면부터
	public enum ScenarioType
	{
		NORMAL = 1,
		SEASON101 = 101,
	}

	// TutorialRequest 로 보내는 보상 번호 (Reward 와 같은 번호)
	public enum TutorialType
	{
		NUMBER_038 = (int)Reward.LEAD_GOLDENGOAL,
	}

	// 서버 튜토리얼 정보의 m_nRewardFlag
	public enum RewardInfo
	{
		NOT_RECEIVED = 0,
	}
}
