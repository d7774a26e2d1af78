namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// The client sends a SHA-256 hash of the certification value, not the raw value.
    /// </summary>
    public class ReqCertValue
    {
        public string m_sCertValue;             //인증 밸류 값 (디바이스 값등 보유한 재화를 못뺏기기위한) 클라이언트는 sha256모델 처리
    }
}
