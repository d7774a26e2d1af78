/*
 * Adds a MASK_ITEM list and an ITEM_CARD list to WebResultBase; neither is created here.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib
{
    // 용병 합성.
    public class WebResCombineMask : WebResultBase
    {		
        public List<MASK_ITEM> m_cMaskList;
        public List<ITEM_CARD> m_cMaterialList;
    }
}
