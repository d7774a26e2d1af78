namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Reports the index of a cleared world map expansion stage.
    /// </summary>
    public class ReqClearWorldExpansionStage
    {
        public int stageIndex;      // 클리어한 월드 지도 확장 스테이지의 인덱스
    }
}
