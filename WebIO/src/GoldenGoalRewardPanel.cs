/*
 * Pages through GameManager's golden-goal reward list five entries at a time, filling each slot's
 * image, rank text and a count drawn with digit sprites. Entries before index 3 are never paged.
 * Start computes each page's first index, and the arrows move curPage, re-enable the opposite
 * arrow and redraw through SetArrowActive.
 */
using UnityEngine;

public class GoldenGoalRewardPanel : MonoBehaviour
{
	public UISprite[] rewardImageSprite;		// 이미지 스프라이트
	public UISprite[] rewardKindText;			// 종류 텍스트
	public UISprite[] rewardCount1;		// 수량 카운트(1자리 수)
	public UISprite[] rewardCount2;		// 수량 카운트(10자리 수)
	public UISprite[] rewardCount3;		// 수량 카운트(100자리 수)
	public UILabel[] rewardRankLabel;			// 순위 텍스트
	public UIButton LeftButton;			// 왼쪽 화살표
	public UIButton RightButton;		// 오른쪽 화살표

	private int currentFirstIndex = 3;
	private int currentLastIndex = 7;

	private int[] pageFirstIndex;	// 각 페이지의 시작 인덱스
	private int totalPage;			// 총 페이지 수
	private int curPage;			// 현재 페이지
	private int lastPageListCount;

	void Start () 
	{
		// 만약 새로운 보상 리스트가 생성되면 총 페이지 수를 보상 리스트개수/5 한 후 소수점 올림한다.
		totalPage = (GameManager.Instance.goldenGoalRewardList.Count-3) / 5;
		// Example with 14 entries: 11 pageable entries give 2 full pages and a remainder of 1, so
		// totalPage becomes 3 with starts 3, 8 and 13.
		lastPageListCount = (GameManager.Instance.goldenGoalRewardList.Count-3) % 5;
		if(lastPageListCount != 0)
		{
			totalPage++;
		}

		// 총 페이지 수만큼 시작 인덱스를 넣어줌
		pageFirstIndex = new int[totalPage];
		for(int i=0;i<pageFirstIndex.Length;i++)
		{
			pageFirstIndex[i] = 3 + i*5;
		}

		// 마지막 페이지 처리
		totalPage -= 1;

		// totalPage now holds the last page index; a partial last page is moved back to start at
		// Count-5, so with 14 entries it shows 9 to 13, overlapping the previous page instead of
		// leaving empty slots.
		if(lastPageListCount>0)
		{
			// 마지막 페이지 인덱스 오버플로우 될 상황이면 재정의
			pageFirstIndex[totalPage] = GameManager.Instance.goldenGoalRewardList.Count-5;
		}

		SetArrowActive();
	}

	private void ShowRenewalList(bool right)
	{
		if(right)
		{
			// curPage is clamped to 0..totalPage, and moving either way re-enables the arrow on
			// the other side, since SetArrowActive only ever disables.
			curPage++;
			if(curPage>totalPage)
			{
				curPage=totalPage;
			}

			if(!LeftButton.isEnabled)
			{
				LeftButton.isEnabled=true;
			}
		}
		else
		{
			curPage--;
			if(curPage<0)
			{
				curPage=0;
			}
			
			if(!RightButton.isEnabled)
			{
				RightButton.isEnabled=true;
			}
		}

		SetArrowActive();

	}

	private void SetRewardCount(int _index, int _value)
	{
		string s = _value.ToString();
		int len = s.Length;
		int digit = 0;

		rewardCount3[_index].gameObject.SetActive(false);
		rewardCount2[_index].gameObject.SetActive(false);
		rewardCount1[_index].gameObject.SetActive(false);
		
		// Digits fill from the highest slot used: for 125, rewardCount3 gets 1, rewardCount2 gets
		// 2 and rewardCount1 gets 5; for 7 only rewardCount1 shows. A value of four or more
		// characters matches no branch and leaves all three hidden.
		if(len == 3)
		{
			len--;
			rewardCount3[_index].gameObject.SetActive(true);
			// The digit character is appended to a fixed sprite-name prefix.
			rewardCount3[_index].spriteName = "GB_Present_Name_Count0" + s[digit];
			digit++;
		}
		if(len == 2)
		{
			len--;
			rewardCount2[_index].gameObject.SetActive(true);
			rewardCount2[_index].spriteName = "GB_Present_Name_Count0" + s[digit];
			digit++;
		}
		if(len == 1)
		{
			rewardCount1[_index].gameObject.SetActive(true);
			rewardCount1[_index].spriteName = "GB_Present_Name_Count0" + s[digit];
		}

	}

	private void SetRenewalList(int startIndex)
	{
		for(int i=0;i<5;i++)
		{
			// Stops at the end of the list, leaving any remaining slots with their previous
			// contents.
			if(startIndex + i > GameManager.Instance.goldenGoalRewardList.Count-1)
			{
				return;
			}

			GameManager.GoldenGoalRewardTable tb = GameManager.Instance.goldenGoalRewardList[startIndex+i] as GameManager.GoldenGoalRewardTable;

			rewardImageSprite[i].spriteName = tb.spriteName;
			rewardImageSprite[i].MakePixelPerfect();
			rewardRankLabel[i].text = tb.rankTitle;
			
			// 수량
			SetRewardCount(i, tb.itemCount);
		}

	}

	private void SetArrowActive()
	{
		if(curPage<=0)
		{
			LeftButton.isEnabled=false;
		}

		if(curPage>=totalPage)
		{
			RightButton.isEnabled=false;
		}

		SetRenewalList(pageFirstIndex[curPage]);
	}

	private void OnClickRightArrow()
	{
		ShowRenewalList(true);
	}

	private void OnClickLeftArrow()
	{
		ShowRenewalList(false);
	}

	private void OnClickClose()
	{
		this.gameObject.SetActive(false);
	}
}
