using ChaGuPacketLib.Msg;

// The PktExt requests that NetManager asks for in this namespace. Each is the PktExt class
// itself (same page, same body); only the id is added.
namespace ChaGuPacketLib
{
    public class WebReqUpdateTutorial : PktExt.WebReqUpdateTutorial
    {
        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_UPDATE_TUTORIAL; }
        }
    }

    public class WebReqChangeOptionState : PktExt.WebReqChangeOptionState
    {
        public PROTOCOL_ID WebPID
        {
            get { return PROTOCOL_ID.ID_WEB_REQ_CHANGE_OPTION_STATE; }
        }
    }

    public class WebReqRefreshFriendScore : PktExt.WebReqRefreshFriendScore
    {
    }
}
