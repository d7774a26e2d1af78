/*
 * Request to start a golden-goal match against an enemy pub ID and ID, with boost items and a
 * continue-play flag.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class Req_GoldenGoalStart
    {
        public string m_sEnemyPubID;
        public long m_nEnemyPC_ID;

        public List<ITEM_CARD> m_cListBoostItem;    // 추가아이템 중 부스트 (리스트)

        public byte m_nContinuePlay;

        public int tmp_1;
        public int tmp_2;

        public Req_GoldenGoalStart()
        {
            m_cListBoostItem = new List<ITEM_CARD>();
        }

        /// <summary>
        /// Reset clears just the boost list, keeping the enemy and continue fields as they were.
        /// </summary>
        public void Reset()
        {
            m_cListBoostItem.Clear();
        }
    }
}
