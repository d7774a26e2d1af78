/*
 * Base for web results, holding a result code beside the static values Success (0), Fail (-1) and
 * Fail_Login (-2), plus other reply fields.
 */
using System;

namespace PacketLib
{
	public abstract class WebResultBase
	{
        public static int Fail_Login =-2;
        public static int Fail =-1;
        public static int Success = 0;

        public int m_nResult;

        public int m_nResKey;

        public Int32 m_nFailLoginVal;

        public string m_IPAddress;

        public WebResultBase()
        {
        }

	}
}
