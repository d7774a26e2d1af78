/*
 * Carries two long platform version values, a server DateTime, a bool flag and two fields named
 * dummy1 and dummy2.
 */
using System;
using PacketLib;

namespace ChaGuPacketLib
{
    public class WebResClientVersion : WebResultBase
    {
        public long android_version;
        public long ios_version;
        public System.DateTime server_datetime;
        
        public bool bLoginSSL;
        public string dummy1;       
        public int dummy2;
    }
}
