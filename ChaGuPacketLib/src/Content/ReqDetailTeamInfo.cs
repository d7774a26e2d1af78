namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Pub id is limited to 22 bytes; type 0 asks for details and type 1 for the club guestbook.
    /// </summary>
    public class ReqDetailTeamInfo
    {
        public string m_sPubID;           // 최대 22Byte 패킷 상 abyAccountPubId[(DATASIZE_ACCOUNTPUBLICID)] 만 22바이트 사실 이 구조체(pubID)만 사용 하는 곳이 많으니 22만큼만 잡혀있음 14+@ 정도가 실질적 쓰는 pubID(sAccount) 길이
        public byte m_nType;        // 0 : 상세 조회, 1 : 클럽 방명록
    }
}
