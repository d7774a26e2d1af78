// Stand-in for the publisher SDK's logger: one line to the engine's log.

using UnityEngine;

public class NMLog
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
