/*
 * Fills four labels with fixed intro text, highlighting phrases with bracketed color tags, and
 * hides the popup when ClickMatchStart runs.
 */
using UnityEngine;

public class GoldenGoalIntroPopup : MonoBehaviour 
{
	public UILabel[]			labelArray			= new UILabel[4];

	void Start()
	{
		labelArray[0].text		= "골든골 배틀은 다른 차구 유저의 팀을 상대로";
		labelArray[1].text		= "제한 시간 안에 [4793e5]선취골을 넣는 팀이 승리[-]하는 방식으로 진행됩니다.";
		labelArray[2].text		= "[4793e5]연승 횟수[-]와 [4793e5]소요 시간[-]에 따라 순위가 결정되며,";
		labelArray[3].text		= "순위에 따라 좋은 보상을 얻을 수 있으니 과감히 도전하세요!";
	}
	
	void ClickMatchStart()
	{
		gameObject.SetActive( false );
	}
}
