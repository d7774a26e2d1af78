/*
 * Queues web requests and sends them one at a time through a Unity coroutine, retrying each up to
 * its own limit and handing the response text, or an empty string on final failure, to the
 * caller's callback. Request appends to the queue and NextRequest starts the head item only while
 * the state is READY. ProcessRequest sets the state back to READY and calls NextRequest again when
 * it finishes, so the queue drains in order. The serial and sub bytes, the crypt key and IV, and
 * the server URL are shared state. The request's serializers read them through this client on
 * every attempt.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PacketLib;

namespace WebIO
{
    public class WebClient : MonoBehaviour, IWebClient
    {
        public delegate void ServerRequestError(string cmd, string msg, int errCode, int errLv );
        /// <summary>
        /// Sub-URL fragments whose request content ShowRequestContent logs as a warning; matching
        /// is by substring, so any sub-URL containing "Friend.aspx" qualifies.
        /// </summary>
        private static string[] contentShowUrl = { "Friend.aspx" };

        /// <summary>
        /// 웹 통신 에러 핸들러
        /// ServerRequestError( cmd, msg, errCode, erLv )
        /// cmd : message 명령어, msg : 에러 메시지, errCode : 에러 코드, erLv : 에러 레벨
        /// </summary>
        public WebClient.ServerRequestError m_OnServerReqError;
        /// <summary>
        /// BUSY from the moment NextRequest starts a coroutine until ProcessRequest finishes; this
        /// is what limits the client to one request in flight.
        /// </summary>
        private REQUEST_STATE m_eRequestState;
        private List<WebProcessObject> m_cWebProcessList;

        public WebClient()
        {
            m_cWebProcessList = new List<WebProcessObject>();

            // The arrays must exist before Init runs, because InitCryptInfo clears them in place
            // and Array.Clear throws on a null array.
            CryptKey = new byte[Crypt.CRYPT_KEY_LEN];
            CryptIV = new byte[Crypt.CRYPT_IV_LEN];
            GameSvrURL = string.Empty;
            Init();
        }

        public string GetSaveRandK()
        {
            return SaveRandK;
        }

        // IWebClient
        // Request
        public byte[] CryptKey { get; set; }
        public byte[] CryptIV { get; set; }

        public void InitByte()
        {
            // Numbering restarts at 1 after Init or CancelAllRequest.
            SerialByte = 1;
        }
        public byte GetSeniorNo()
        {
            return SerialByte;
        }
        public void SetSubByte(byte nSubSide)
        {
            SubSideIndex = nSubSide;
        }
        public byte GetSubByte()
        {
            return SubSideIndex;
        }
        public void NextSerialByte()
        {
            // SerialByte is a byte, so in the default unchecked context 255 wraps to 0. Each
            // successful response advances it and resets the sub byte.
            ++SerialByte;
            SetSubByte(0);
        }

        public string GameSvrURL { get; set; }
        public string SaveRandK { get; set; }
        public byte SerialByte { get; set; }
        public byte SubSideIndex { get; set; }

        public bool IsBusy()
        {
            return (REQUEST_STATE.BUSY == m_eRequestState);
        }

        public void Init()
        {
            SaveRandK = string.Empty;
            InitByte();
            InitCryptInfo();

            m_eRequestState = REQUEST_STATE.READY;

            // Pending items are dropped without their callbacks being called.
            m_cWebProcessList.Clear();
        }

        public void InitCryptInfo()
        {
            Array.Clear(CryptKey, 0, Crypt.CRYPT_KEY_LEN);
            Array.Clear(CryptIV, 0, Crypt.CRYPT_IV_LEN);
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {
            CancelAllRequest();
        }

        public void CancelAllRequest()
        {
            // The coroutine was started by name in NextRequest, so it can be stopped by the same
            // name here. Init alone would clear the state but leave a running request alive.
            if (REQUEST_STATE.BUSY == m_eRequestState)
            {
                StopCoroutine("ProcessRequest");
            }

            Init();
        }

        enum REQUEST_STATE { READY, BUSY }

        public void Request(WebRequestBase cWebRequest, OnWebResult cOnWebResult)
        {
            // A non-empty GameSvrURL overrides whatever main URL the request carried.
            if (false == GameSvrURL.Equals(string.Empty))
            {
                cWebRequest.m_sMainUrl = GameSvrURL;
            }

            WebProcessObject cWebProcessObject = new WebProcessObject(cWebRequest, cOnWebResult);
            m_cWebProcessList.Add(cWebProcessObject);

            NextRequest();
        }

        private void NextRequest()
        {
            if (0 >= m_cWebProcessList.Count)
            {
                return;
            }

            // 한번에 하나씩만 요청을 한다.
            if (REQUEST_STATE.BUSY == m_eRequestState)
            {
                return;
            }

            m_eRequestState = REQUEST_STATE.BUSY;

            WebProcessObject cWebProcessObject = m_cWebProcessList[0];
            // Removed before starting, so a cancel during processing never sees the active item in
            // the queue.
            m_cWebProcessList.RemoveAt(0);

            StartCoroutine("ProcessRequest", cWebProcessObject);
        }

        string GetMainUrl(WebRequestBase cWebReqBase)
        {
            if (false == cWebReqBase.m_bSSL)
            {
                string mainUrl = cWebReqBase.m_sMainUrl;
                if (mainUrl.Contains("https://"))
                {
                    mainUrl = mainUrl.Replace("https://", "http://");
                }

                // On plain connections, port 443 in the URL (not a longer port such as 44300) is
                // swapped for 12001.
                if (mainUrl.Contains(":443"))
                {
                    mainUrl = System.Text.RegularExpressions.Regex.Replace(mainUrl, ":443(?![0-9])", ":12001");
                }

                return mainUrl;
            }
            else
            {
                string[] urlSplit = cWebReqBase.m_sMainUrl.Split(new char[] { ':' }, 2);
                return "https:" + urlSplit[1];
            }
        }

        private void ShowRequestContent(WebRequestBase _WebRequest)
        {
            foreach (string url in contentShowUrl)
            {
                if (_WebRequest.m_sSubUrl.Contains(url))
                {
                    Debug.LogWarning(string.Format("[Request to {0}] {1}", _WebRequest.m_sSubUrl, JsonMethod.ToString(_WebRequest.GetContentObject())));
                }
            }
        }

        IEnumerator ProcessRequest(WebProcessObject tWebProcessObject)
        {
            int nTryCount = 1;
            while (true)
            {
                float tempTime = 0f;
                // Recomputed on every attempt. The POST header and data are also reserialized each
                // time, so a retry after a timeout carries the incremented sub byte.
                string sMainUrl = GetMainUrl(tWebProcessObject._WebRequest);

                WWW www = null;
                if ("POST" == tWebProcessObject._WebRequest.m_sRequestType)
                {
                    WWWForm wwwForm = new WWWForm();
                    wwwForm.AddField(FieldString.Header, tWebProcessObject._WebRequest.SerializeHeader(this));
                    wwwForm.AddField(FieldString.Data, tWebProcessObject._WebRequest.SerializeContent(this));

                    www = new WWW(sMainUrl + tWebProcessObject._WebRequest.m_sSubUrl, wwwForm);
                }
                else
                {
                    www = new WWW(sMainUrl + tWebProcessObject._WebRequest.m_sSubUrl);
                }

                // Yields once per frame and adds up deltaTime. The wait ends on completion, on a
                // reported error, or after about 15 seconds of frame time.
                while (false == www.isDone && null == www.error && tempTime < 15.0f)
                {
                    tempTime += Time.deltaTime;

                    yield return 0;
                }

                bool bResult = false;

                if (true == www.isDone)
                {
                    if (null == www.error)
                    {
                        // Only a completed, error-free response advances the serial number.
                        NextSerialByte();

                        bResult = true;
                    }
                    else
                    {
                        Debug.Log("www.isDone. but occur error : " + www.error);
                        bResult = false;
                    }
                }
                else
                {
                    // Any exit with isDone still false lands here, including the 15-second
                    // timeout.
                    Debug.Log("Time out Error + time :" + tempTime);

                    bResult = false;

                    // A timed-out attempt bumps the sub byte so the next try is distinguishable
                    // under the same serial; a completed-with-error attempt does not.
                    SetSubByte((byte)(GetSubByte() + 1));
                }

                if (true == bResult)
                {
                    tWebProcessObject._OnWebResult(www.text);
                    break;
                }
                else
                {
                    // nTryCount counts attempts made so far. For example, with m_nRetryN = 3 the
                    // attempts are 1, 2 and 3, and the third failure falls through. With 0 or 1
                    // there is exactly one attempt.
                    if (tWebProcessObject._WebRequest.m_nRetryN > nTryCount)
                    {
                        // retry
                        Debug.Log("response fail. retry : " + tWebProcessObject._WebRequest.m_sSubUrl);
                        ++nTryCount;
                    }
                    else
                    {
                        // no retry
                        Debug.Log("response fail. no retry : " + tWebProcessObject._WebRequest.m_sSubUrl);
                        // The empty string is the failure signal the callback receives.
                        tWebProcessObject._OnWebResult(string.Empty);
                        Debug.Log("response fail. www Dispose : " + tWebProcessObject._WebRequest.m_sSubUrl);
                        break;
                    }
                }
            }

            // Reached after both success and final failure, so the queue always moves on unless
            // the coroutine was stopped by CancelAllRequest.
            m_eRequestState = REQUEST_STATE.READY;

            NextRequest();
        }
    }
}
