/*
 * Maps the create-team web response to the CREATE_TEAM callback, and sends a my-team request whose
 * reply goes to MyTeamInfoResult through the MY_INFO slot.
 */
using UnityEngine;
using System.Net.Sockets;


using Facebook.MiniJSON;
using PacketLib;
using ChaGuPacketLib;
using AddresseeList = ChatProtocol.AddresseeList;
using ChatProtocol;
using GSFProtocol;
using RoomRelayProtocol;





public partial class NetManager : MonoBehaviour {

    public void CreateTeamResult(string resString) {

        WebResCreateTeam resWebPacket = CheckResult<WebResCreateTeam>( "CreateTeamResult", resString, (int)CallBackType.CREATE_TEAM );
		if(resWebPacket == null)
		{
			// An unparsed response reports failure with code -1.
			ProcessCallBack(CallBackType.CREATE_TEAM, false, -1);
			return;
		}
		if(resWebPacket.m_nResult == WebResultBase.Success)
		{
			ProcessCallBack(CallBackType.CREATE_TEAM, true, 1);
		}
		else if(resWebPacket.m_nResult == WebResultBase.Fail)
		{
			// Fail reports -100; any other result code fires no callback.
			ProcessCallBack(CallBackType.CREATE_TEAM, false, -100);
		}
		
    }
	
	public void MyTeamInfoRequest(CallBackFunc del) {
        // Stored before sending so the reply handler can find it.
        callbackFuncs[(int)CallBackType.MY_INFO] = del;
		
		WebReqMyTeam reqWebPacket = new WebReqMyTeam();
		
        SendMessageToServer(reqWebPacket, MyTeamInfoResult, (int)CallBackType.MY_INFO);
    }
}
