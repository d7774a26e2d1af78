// Stand-in for the publisher SDK's push calls. It is compiled into the client's assembly, as a
// delegate takes the client's NMUsePush. Local notifications are kept by id (from 1; 0 is none)
// and logged, as the device shows none here; the push setting is kept for the session.

using System.Collections.Generic;

public class NMPush
{
	public delegate void SendPushNotificationDelegate(NMResult result);
	public delegate void SetUsePushNotificationDelegate(NMResult result);
	public delegate void GetUsePushNotificationDelegate(NMResult result, bool use);
	public delegate void GetUsePushNotificationListDelegate(NMResult result, List<NMUsePush> usePushList);

	public static int SetLocalNotification(int sec, string message, int notificationID, string soundFileName, Dictionary<string, object> extras)
	{
		int id = ++lastLocalID;
		localNotifications[id] = message;
		NMLog.Log("[NMPush] SetLocalNotification id:" + id + " in " + sec + "s type:" + notificationID + " : " + message);
		return id;
	}

	/// <summary>
	/// False for an id that is not set.
	/// </summary>
	public static bool CancelLocalNotification(int localPushID)
	{
		NMLog.Log("[NMPush] CancelLocalNotification id:" + localPushID);
		return localNotifications.Remove(localPushID);
	}

	public static void SetUsePushNotification(bool use, SetUsePushNotificationDelegate callback)
	{
		usePush = use;
		NMLog.Log("[NMPush] SetUsePushNotification " + use);
		if (callback != null)
		{
			callback(new NMResult("DRAVELIO_DOMAIN", NMResultCode.SUCCESS, "Success"));
		}
	}

	public static void GetUsePushNotification(GetUsePushNotificationDelegate callback)
	{
		if (callback != null)
		{
			callback(new NMResult("DRAVELIO_DOMAIN", NMResultCode.SUCCESS, "Success"), usePush);
		}
	}

	private static int lastLocalID = 0;
	private static Dictionary<int, string> localNotifications = new Dictionary<int, string>();
	private static bool usePush = true;
}
