// Stand-in for the app's Android activity (its Java plug-in) on a plain device with no publisher services:
// it takes the calls the client makes through AndroidJavaObject.Call and answers those the start waits on
// as the plug-in does, by a message to the bridge object on the next frame. The device has no security
// module, so it gives no certificate value: the client's check stays in force.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityPlayer
{
	static class AndroidActivity
	{
		// the object the plug-in sends its replies to
		const string Bridge = "KakaoNetmarble Manager";

		static readonly List<KeyValuePair<string, string>> s_Replies = new List<KeyValuePair<string, string>>();

		public static void Call(string method, object[] args)
		{
			Debug.Log("[activity] " + method);
			switch (method)
			{
				case "GetTotalRamSize":
					Reply("onTotalRamSize", "s," + (GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20));
					break;
				case "KakaoNetmarbleInit":
					Reply("onKakaoNetmarbleInit", "s," + args[0]);
					break;
				case "GetSecurityCertValue":
					Reply("onGetSecurityCertValue", "f,");
					break;
			}
		}

		static void Reply(string method, string response)
		{
			s_Replies.Add(new KeyValuePair<string, string>(method, response));
		}

		// Hands the replies of the last frame to the bridge.
		public static void Deliver()
		{
			var replies = s_Replies.ToArray();
			s_Replies.Clear();
			foreach (var reply in replies)
				GameObject.Find(Bridge)?.SendMessage(reply.Key, reply.Value);
		}
	}
}
