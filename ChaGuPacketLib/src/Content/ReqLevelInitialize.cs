using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Resets a player card's level using the given item.
    /// </summary>
    public class ReqLevelInitialize
    {
        public byte m_nDeckNo;               //덱 번호
        public BaseCard m_tBaseCard;            //선수 베이스 카드
        public int m_nSlot;                 //슬롯 번호
        public int m_nUseItemCode;          //사용 아이템
        public int m_nTeamPower;
    }
}
