// Stand-in for the Adjust analytics SDK's event call: it takes the event and logs it.

using System;
using UnityEngine;

public class Adjust
{
	/// <summary>
	/// The client passes its own event enum (AdjustEventType).
	/// </summary>
	public static void trackCustomEvent(Enum eventType)
	{
		Debug.Log("[Adjust] trackCustomEvent " + eventType);
	}
}
