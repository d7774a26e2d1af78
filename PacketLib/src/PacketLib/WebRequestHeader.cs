/*
 * Holds three header values copied from a client and serializes itself, as JSON and then Base64
 * AES ciphertext, with that client's key and IV.
 */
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

        public void Set(byte nSerial, byte nSub, string sSaveRandK)
        {
            m_nSeniorId = nSerial;
            m_nJuniorIx = nSub;
            m_LogExId = sSaveRandK;

        }
        public string Serialize(IWebClient cWebClient)
        {
            return PacketMethods.Serialize(cWebClient.CryptKey, cWebClient.CryptIV, this);
        }

    }
}
