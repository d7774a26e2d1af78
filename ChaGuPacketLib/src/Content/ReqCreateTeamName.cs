namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Sets the club name, limited to 16 bytes.
    /// </summary>
    public class ReqCreateTeamName
    {
        public string m_sPCName;           // 클럽명, 16Byte CChar
    }
}
