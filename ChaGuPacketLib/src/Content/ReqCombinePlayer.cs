/*
 * Request to combine player cards, with optional preserve and super item codes plus a
 * starting-empty material list.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content
{
    public class ReqCombinePlayer
    {
        public int m_nPreserveItemCode; // 보존 주입
        public int m_nLuckyItemCode;    // 슈퍼 주입
        public List<MATERIAL_CARD> m_cMaterialList;

        public ReqCombinePlayer()
        {
            m_cMaterialList = new List<MATERIAL_CARD>();
        }
    }
}
