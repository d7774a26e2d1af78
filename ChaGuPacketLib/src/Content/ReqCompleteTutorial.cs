using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content
{
    /// <summary>
    /// Marks a tutorial type as finished along with its reward card.
    /// </summary>
    public class ReqCompleteTutorial
    {
        public byte m_nTutorialType;              //튜토리얼 타입 (듀얼모드 = 1, )
        public ITEM_CARD m_tRewardItemCard;         //튜토리얼 완료 보상
    }
}
