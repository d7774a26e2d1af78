/*
 * Request that claims a bingo reward of one type and lists the completed entries behind it.
 */
using System.Collections.Generic;

namespace ChaGuPacketLib.Content

{
    public class ReqBingoReward
    {
        public byte m_RewardType;                   //보상타입 빙고(1),완벽한빙고(2),모두체크(3)

        public List<int> m_cCompleteList;            //완료 리스트 
        public ReqBingoReward()
        {
            m_cCompleteList = new List<int>();
        }
    }
}
