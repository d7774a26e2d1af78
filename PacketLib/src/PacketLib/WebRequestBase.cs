/*
 * Base for outgoing web requests that stores URL, SSL, method, retry and timeout settings. It
 * produces two encrypted strings with the client's key and IV: a header built from the client's
 * identifiers, and the subclass's content object. SerializeHeader refreshes the one shared header
 * object from the client before encrypting it, so each call reflects the client's current values.
 */
namespace PacketLib
{
	public abstract class WebRequestBase
	{
        public string m_sMainUrl;
        public string m_sSubUrl;

        public bool m_bSSL;

        public string m_sRequestType;

        public int m_nRetryN;

        public float m_fTimeOut;

        public WebRequestHeader m_cWebReqHeader;

        /// <summary>
        /// Subclasses supply the object whose JSON becomes the encrypted content string.
        /// </summary>
        public abstract object GetContentObject();

        public WebRequestBase(string sUrl, string sSubUrl="", bool bSSL =false, string sRequestType ="POST", int nRetryN = 1, float fTimeOut = 20.0f)
        {
            m_sMainUrl = sUrl;
            m_sSubUrl = sSubUrl;
            m_bSSL = bSSL;
            m_sRequestType = sRequestType;
            m_nRetryN = nRetryN;
            m_fTimeOut = fTimeOut;
            m_cWebReqHeader = new WebRequestHeader();

        }


        private void SetContentHeader(IWebClient cWebClient)
        {
            m_cWebReqHeader.Set(cWebClient.GetSeniorNo(), cWebClient.GetSubByte(), cWebClient.GetSaveRandK());
        }


        public string SerializeHeader(IWebClient cWebClient)
        {
            SetContentHeader(cWebClient);
            return m_cWebReqHeader.Serialize(cWebClient);
        }


        public string SerializeContent(IWebClient cWebClient)
        {
            // CryptKey and CryptIV must be non-empty and of valid length, or the result is an
            // empty string.
            return PacketMethods.Serialize(cWebClient.CryptKey, cWebClient.CryptIV, GetContentObject());
        }
    }
}
