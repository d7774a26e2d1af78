/*
 * Fills the result popup for the friend league. It passes the player's rank, win points and
 * nickname to the base class. It then fills up to ten ranker rows from
 * myFriendLeagueResultInfoList, taking each friend's nickname and profile image from myFriendMap,
 * and shows the reward. The result list is cleared afterwards, so one opening uses it up.
 */
using UnityEngine;

public class LastFriendRankResultPopup : LastBattleLeagueResultPopup
{
	public UISprite rewardCardInsideOut;

	public override void OpenPopup()
	{
		base.OpenPopup ();

		GameManager gm = GameManager.Instance;

		int myRank = gm.myFriendLeagueResultMyRank;
		int myScore = gm.myFriendLeagueResultMyWinPoint;
		string kakaoNickName = KakaoManager.Instance.myNickName;

		UpdateMyInfo (myRank, myScore, kakaoNickName);

		Debug.Log("gameManager.myFriendLeagueResultInfoList.Count : " + gm.myFriendLeagueResultInfoList.Count);

		for (int i = 0; i < 10; ++i)
		{
			if (i < gm.myFriendLeagueResultInfoList.Count)
			{
				GameManager.MyFriendInfo myFriendInfo = null;
				// A ranker whose id is missing from myFriendMap gets its row hidden, because the
				// name and image come from that map.
				if (gm.myFriendMap.TryGetValue (gm.myFriendLeagueResultInfoList[i].kakaoId, out myFriendInfo) == true)
				{
					GameManager.MyFriendLeagueResultInfo myFriendLeagueResultInfo = gm.myFriendLeagueResultInfoList [i];

					// gets rank data.
					int winPoint = myFriendLeagueResultInfo.winPoint;
					string teamName = myFriendInfo.kakaoNickName;
					// An empty URL keeps the base profile texture, because UpdateRanker only loads
					// non-empty URLs.
					string profileImageUrl = myFriendInfo.bPublicProfileImage ? myFriendInfo.kakaoProfileImageURL : string.Empty;
					int emblemIndex = myFriendLeagueResultInfo.emblemIndex;

					UpdateRanker (i, winPoint, teamName, profileImageUrl, emblemIndex);
				}
				else
				{
					// 널이면 처리 못함.
					rankListObject[i].SetActive(false);
				}
			}
			else
			{
				rankListObject[i].SetActive(false);
			}
		}

		UpdateReward (gm.myFriendLeagueRewardItemCode, gm.myFriendLeagueRewardItemRemainCount);

		GameManager.Instance.myFriendLeagueResultInfoList.Clear ();
	}
}
