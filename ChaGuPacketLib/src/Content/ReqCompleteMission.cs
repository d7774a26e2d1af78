/*
 * Request that completes missions, sent as a list of mission entries starting empty.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    public class ReqCompleteMission
    {
        public List<COMPLETE_MISSION> m_cCompleteList;            //완료 리스트 
        public ReqCompleteMission()
        {
            m_cCompleteList = new List<COMPLETE_MISSION>();
        }
    }
}
