namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Deliberately empty request; the type alone identifies the message.
    /// </summary>
    public class Req_WorldCupCoin
    {
        // 현재 인원제한 대회에 사용할 파라미터 없음.
        // 추후 확장을 위해 별도 수신함.
    }
}
