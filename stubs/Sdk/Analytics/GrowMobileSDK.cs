// Stand-in for the GrowMobile analytics SDK's app-open report: it takes the call and logs it.

using UnityEngine;

public class GrowMobileSDK
{
	public static void reportOpen()
	{
		Debug.Log("[GrowMobileSDK] reportOpen");
	}
}
