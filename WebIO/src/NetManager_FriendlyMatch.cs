/*
 * Starts a friendly-match search by sending a team-power range built from
 * GameManager.Instance.teampowerGroups. The loop treats those values as ascending thresholds. The
 * player's group gives the base range. Retries (type 4) widen it using a counter kept on the
 * instance between calls, and any other type resets that counter first. The reply goes to
 * FriendlyMatchStart_Result.
 */
using UnityEngine;
using ChaGuPacketLib;
using PacketLib;

public partial class NetManager : MonoBehaviour
{
    public void FriendlyMatchStart_Request(CallBackFunc del, byte type, string pub_id = null, string enemyProfileUrl = null)
    {
        callbackFuncs[(int)CallBackType.FRIENDLY_MATCH_START] = del;

        if(type != 4)
        {
            friendyMatch_RetryFindCount = 0;
        }

        int myTeamPower = GameManager.Instance.GetMyTeamPower();
        int teampowerMin = 0;
        int teampowerMax = 0;
        int groupIndex = 0;

        // Trace with groups {50,100,200,300} and power 150. Index 1 is the last threshold not
        // above 150, giving groupIndex 1 and min 100. Index 2 is the first threshold above it,
        // giving max 199. Power below 50 leaves min 0, and power at or above 300 leaves max 0.
        for (int idx = 0; idx < GameManager.Instance.teampowerGroups.Length; idx++)
        {
            if ((myTeamPower) >= GameManager.Instance.teampowerGroups[idx])
            {
                groupIndex = idx;
                teampowerMin = GameManager.Instance.teampowerGroups[idx];
            }

            if((myTeamPower) < GameManager.Instance.teampowerGroups[idx])
            {
                teampowerMax = GameManager.Instance.teampowerGroups[idx] - 1;
                break;
            }
        }

        //최종검색범위로 팀 파워 무제한 셋팅
        if (teampowerMax == 0)
            teampowerMax = 9999;

        // Retries 1 and 2 widen by neighbouring thresholds, and retry 3 or later searches 1 to
        // 9999. In the trace, retry 1 lowers min to 50. Retry 2 keeps that and, for a middle
        // group, sets max to groups[groupIndex+1]-1, which is 199 again. For group 0, retry 2
        // raises max to groups[2]-1 instead. For the top group, it lowers min to
        // groups[groupIndex-2].
        if (type == 4)
        {
            friendyMatch_RetryFindCount++;

            if (friendyMatch_RetryFindCount >= 3)
            {
                //최종 봇 화면까지 왔을 때 팀파워 검색범위를 확장시킨다.
                teampowerMin = 1;
                teampowerMax = 9999;
            }
            else
            {
                
                if(friendyMatch_RetryFindCount >= 1 && GameManager.Instance.teampowerGroups.Length > 1)
                {
                    //첫 번째 시도가 실패할 때 , 팀파워 검색범위를 해당 유저그룹 마스터 범위~ 다음 유저그룹 0곳으로 검색범위를 확장한다
                    if (groupIndex == 0)
                    {
                        teampowerMax = GameManager.Instance.teampowerGroups[1] - 1;
                      
                    }else
                    {
                        teampowerMin = GameManager.Instance.teampowerGroups[groupIndex - 1];
                      
                    }
                }

                if (friendyMatch_RetryFindCount >= 2 && GameManager.Instance.teampowerGroups.Length > 2)
                {
                    //두번째 까지 실패하면 팀파워 검색범위를 해당 유저그룹 마스터 위치 -1(낮은) 곳 ~ 다음 유저그룹 0(높은) 곳으로 검색범위를 확장한다

                    if (groupIndex == 0)
                    {
                        teampowerMax = GameManager.Instance.teampowerGroups[2] - 1;
                    }
                    else if(groupIndex == GameManager.Instance.teampowerGroups.Length - 1)
                    {
                        teampowerMin = GameManager.Instance.teampowerGroups[groupIndex - 2];
                    }else
                    {
                        teampowerMax = GameManager.Instance.teampowerGroups[groupIndex + 1] - 1;
                    }
                }
            }
        }

        //요청 여러번 하고 혼자 기다리고 있을 때 이런경우 있음
        if (teampowerMin == 0 || teampowerMax == 0)
        {
            // If either bound is still 0, the range falls back to 1 to 9999. This happens with
            // power below the first threshold, or with a threshold of 0 or 1 at the edge of the
            // range.
            teampowerMin = 1;
            teampowerMax = 9999;
        }

        WebReqFsMatchStart up = new WebReqFsMatchStart();
        up.m_Content.TeamPowerMin = teampowerMin;
        up.m_Content.TeamPowerMax = teampowerMax;
        // type is sent unchanged as m_nRetry. The enemy ID and profile URL are set only when
        // given; otherwise they keep the packet's defaults.
        up.m_Content.m_nRetry = type;

        if (pub_id != null)
        {
            up.m_Content.m_sEnemyPubID = pub_id;
        }
        
        if(enemyProfileUrl != null)
        {
            up.m_Content.m_sEnemyProfileUrl = enemyProfileUrl;
        }

        Debug.Log("send WebReqFsMatchStart");
        SendMessageToServer(up, FriendlyMatchStart_Result, (int)CallBackType.FRIENDLY_MATCH_START);
    }
}
