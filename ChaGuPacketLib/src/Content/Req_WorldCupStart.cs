/*
 * Request that starts a world cup match for a nation and grade, with an optional item code and
 * lists of boost and random items.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    [System.Serializable]
    public class Req_WorldCupStart
    {
        public int m_Nation;
        public byte m_Grade;                //0:A난이도, 1:B난이도, 2:C난이도
        public int m_nUseItemCode;          //추가아이템 (0:미사용)
        public List<ITEM_CARD> m_cListBoostItem;            // 추가아이템 중 부스트
        public List<ITEM_CARD> m_cListRandomItem;           // 추가아이템 중 랜덤

        public Req_WorldCupStart()
        {
            m_cListBoostItem = new List<ITEM_CARD>();
            m_cListRandomItem = new List<ITEM_CARD>();
        }

        /// <summary>
        /// Zeroes every scalar and empties both lists in place, returning the instance to its
        /// constructed state without making new lists.
        /// </summary>
        public void Reset()
        {
            m_Nation = 0;
            m_Grade = 0;
            m_nUseItemCode = 0;
            m_cListBoostItem.Clear();
            m_cListRandomItem.Clear();
        }
    }
}
