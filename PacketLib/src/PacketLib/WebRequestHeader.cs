namespace PacketLib
{
    public class WebRequestHeader
    {


        public byte m_nSeniorId;

        public byte m_nJuniorIx;

        public string m_LogExId;

        public WebRequestHeader()
        {
        }

        public void Set(byte Xeri, byte qrosz, string fqerd3)
        {
            m_nSeniorId = Xeri;
            m_nJuniorIx = qrosz;
            m_LogExId = fqerd3;

        }
        public string Serialize(IWebClient cWebClient)
        {
            return PacketMethods.Serialize(cWebClient.CryptKey, cWebClient.CryptIV, this);
        }

    }
}
