namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// A value of 1 asks to cancel a pending account deletion; 0 sends no cancel.
    /// </summary>
    public class ReqCancelWithDraw
    {
        public byte m_CancelWithDraw;      // 계정삭제, 올스타 계정 삭제 취소 요청 여부, 1(취소 요청), 0(취소 요청 x)
    }
}
