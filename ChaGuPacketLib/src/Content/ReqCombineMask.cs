/*
 * Request that combines masks, sent as a list of item codes starting empty.
 */
using System.Collections.Generic;

namespace ChaGuPacketLib.Content

{
    public class ReqCombineMask
    {
        public List<int> m_cCombineMaskList;    // 합성할 마스크의 아이템 코드 리스트
        public ReqCombineMask()
        {
            m_cCombineMaskList = new List<int>();
        }
    }
}
