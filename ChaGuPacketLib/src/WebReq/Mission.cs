/*
 * Each missions page is bound to WebRequestBase with the same host, POST and the same remaining
 * settings, so the pages differ only in path and body. Bodies live in public fields named
 * m_Contet, and GetContentObject returns that field as it stands, so the field must be filled
 * before the body is asked for. The info request and the daily refresh declare no field at all.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the missions pages (/aspx_Mission/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqMissionInfo : WebRequestBase
    {
        public WebReqMissionInfo() : base("http://localhost:8013", "/aspx_Mission/MissionInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqCreateMission : WebRequestBase
    {
        // NetManager fills the body under this spelling.
        public ReqCreateMission m_Contet = new ReqCreateMission();

        public WebReqCreateMission() : base("http://localhost:8013", "/aspx_Mission/CreateMission.aspx", false, "POST", 1, 20f)
        {
        }

        /// <summary>
        /// GetContentObject yields m_Contet as it is at the moment of the call, so the
        /// CreateMission values have to be set first.
        /// </summary>
        public override Object GetContentObject()
        {
            return m_Contet;
        }
    }

    public class WebReqMissionConditionUpdate : WebRequestBase
    {
        // NetManager fills the body under this spelling.
        public ReqMissionConditionUpdate m_Contet = new ReqMissionConditionUpdate();

        public WebReqMissionConditionUpdate() : base("http://localhost:8013", "/aspx_Mission/MissionConditionUpdate.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            // The condition update carries whatever was set on m_Contet beforehand, and nothing
            // here checks or defaults those values.
            return m_Contet;
        }
    }

    public class WebReqCompleteMission : WebRequestBase
    {
        // NetManager fills the body under this spelling.
        public ReqCompleteMission m_Contet = new ReqCompleteMission();

        public WebReqCompleteMission() : base("http://localhost:8013", "/aspx_Mission/CompleteMission.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Contet;
        }
    }

    public class WebReqRefreshDailyMissioin : WebRequestBase
    {
        /// <summary>
        /// The page name keeps the spelling RefreshDailyMissioin exactly as the class does, and
        /// renaming the class would not change the path.
        /// </summary>
        public WebReqRefreshDailyMissioin() : base("http://localhost:8013", "/aspx_Mission/RefreshDailyMissioin.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqMissionReward : WebRequestBase
    {
        // NetManager fills the body under this spelling.
        public ReqMissionReward m_Contet = new ReqMissionReward();

        /// <summary>
        /// Like CompleteMission, this sends a body through a field named m_Contet, but each of the
        /// two classes has its own body type.
        /// </summary>
        public WebReqMissionReward() : base("http://localhost:8013", "/aspx_Mission/MissionReward.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Contet;
        }
    }
}
