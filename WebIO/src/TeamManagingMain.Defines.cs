using UnityEngine;

public partial class TeamManagingMain : MonoBehaviour
{
	// 포메이션 코드: 라인별 선수 수 (테이블의 formation_1/formation_2 와 같은 값)
	public enum FORMATION
	{
		F_442 = 442,
		F_433 = 433,
		F_343 = 343,
		F_361 = 361,
		F_352 = 352,
		F_532 = 532,
		F_4231 = 4231,
		F_3421 = 3421,
		F_5221 = 5221,
		F_4321 = 4321,
	}

	// 덱 슬롯: 0..10 선수, 11 감독
	public enum POSITION
	{
		MANAGER = 11,
	}
}
