namespace ChaGuPacketLib.Content

{
    public class ReqLevelUpMiniGameAbility
    {
        /// <summary>
        /// The byte picks one of the level up types described in the comment on this field.
        /// </summary>
        public byte m_nLevelUpType; // 레벨 업 타입 : 압박 감소 45 감소 (압박 감소 능력치 증가 특화형), 45 감소 회복 40 압박 (밸런스 유지형 어떤 특기를 사용할 지 기획에서 결정해야 함), 회복 40 (회복 특화형)
    }
}
