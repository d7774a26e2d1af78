/*
 * Read-only record of a notification id and whether it is in use; the parameterless form gives id
 * 0 in use, and ToString prints both.
 */
using UnityEngine;

public class NMUsePush {
	
	private int notificationID;
	private bool isUse;

	public NMUsePush(){ notificationID = 0; isUse = true; }
	public NMUsePush(int notificationID, bool isUse){ this.notificationID = notificationID; this.isUse = isUse; }
	
	public override string ToString () {
		return "[NMUsePush] notificationID("+notificationID+"), isUse("+isUse+")";
	}
	
	public int NotificationID { get { return notificationID; } }
	public bool IsUse { get { return isUse; } }
}
