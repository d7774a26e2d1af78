/*
 * Bundles a WebRequestBase with an OnWebResult delegate so both travel together as one struct
 * value.
 */
using UnityEngine;
using PacketLib;
using ChaGuPacketLib;
using SimpleJSON;

namespace WebIO
{
	public struct WebProcessObject
	{
		public WebRequestBase _WebRequest;
		public OnWebResult _OnWebResult;

		public WebProcessObject( WebRequestBase cWebRequest, OnWebResult cOnWebResult )
		{
			_WebRequest = cWebRequest;
			_OnWebResult = cOnWebResult;
		}
	}
}
