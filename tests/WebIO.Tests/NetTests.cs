using System;
using System.Collections.Generic;
using System.Net;
using ChaGuPacketLib;
using GameServer;
using PacketLib;
using UnityEngine;
using Xunit;
using CallBackType = NetManager.CallBackType;

namespace WebIO.Tests
{
	// The game server stand-in, in this process on a free port; stopped when the tests of the class end.
	public sealed class ServerFixture : IDisposable
	{
		readonly HttpServer m_Server;
		public readonly string Url;

		public ServerFixture()
		{
			int port = Client.FreePort();
			GameServer.Program.m_nClientVersion = 10;
			m_Server = new HttpServer(new IPEndPoint(IPAddress.Loopback, port), new GameWeb(), new FileServer());
			m_Server.Start();
			Url = "http://127.0.0.1:" + port;
		}

		public void Dispose()
		{
			m_Server.Stop();
		}
	}

	public class NetTests : Client, IClassFixture<ServerFixture>
	{
		readonly ServerFixture m_Server;
		readonly List<(bool, int)> m_Calls = new List<(bool, int)>();

		public NetTests(ServerFixture server)
		{
			m_Server = server;
		}

		void Callback(bool bSuccess, int resultValue)
		{
			m_Calls.Add((bSuccess, resultValue));
		}

		static WebResClientVersion Version(int result)
		{
			return new WebResClientVersion { m_nResult = result, server_datetime = DateTime.Now };
		}

		[Fact]
		public void ClientVersionRequest_GoesToTheServerAndItsResultToTheCallback()
		{
			NetManager net = NewNetManager(m_Server.Url);
			net.ClientVersionRequest(Callback);

			Assert.True(RunUntil(() => m_Calls.Count > 0));
			Assert.Equal((true, 1), m_Calls[0]);           // version 17 meets the server's 10
			Assert.False(net.loginSSL);                     // as the server's reply says
			Assert.Equal(2, net.webClient.SerialByte);       // a completed reply moves to the next serial
			Assert.Equal(0, net.webClient.SubSideIndex);
		}

		[Fact]
		public void ClientVersionRequest_ReachesAServerWhosePortBeginsWith443()
		{
			int port = 44300;
			HttpServer server;
			while (true)
			{
				server = new HttpServer(new IPEndPoint(IPAddress.Loopback, port), new GameWeb(), new FileServer());
				try { server.Start(); break; }
				catch (System.Net.Sockets.SocketException) { port++; }
			}
			try
			{
				NetManager net = NewNetManager("http://127.0.0.1:" + port);
				net.ClientVersionRequest(Callback);

				Assert.True(RunUntil(() => m_Calls.Count > 0));   // ":443xx" is not port 443 and stays
				Assert.Equal((true, 1), m_Calls[0]);
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void FailedResult_IsResent_AndTheCallbackFiresOnceOnSuccess()
		{
			using (var web = new Responder(Sealed(Version(WebResultBase.Fail)), Sealed(Version(WebResultBase.Success))))
			{
				NetManager net = NewNetManager(web.Url);
				net.ClientVersionRequest(Callback);

				Assert.True(RunUntil(() => m_Calls.Count > 0));
				Assert.Equal(2, web.Count);
				Assert.Equal((true, 1), m_Calls[0]);

				// the slot was emptied before the call: a later reply of the same type calls nobody
				net.ClientVersionResult(Sealed(Version(WebResultBase.Success)));
				Assert.Single(m_Calls);
			}
		}

		[Fact]
		public void EmptyReply_OpensTheTimeoutPopup_WhoseOkResends()
		{
			// As the program runs here: the screen cover prefab is not shipped, so there is no popup to open,
			// the reply is dropped and nothing is sent again.
			NetManager bare = NewNetManager("http://127.0.0.1:9");
			Assert.Null(bare.CheckResult<WebResClientVersion>("ClientVersionResult", "", (int)CallBackType.CHECK_CLIENT_VERSION));
			Assert.False(bare.IsBusy());

			using (var web = new Responder("", Sealed(Version(WebResultBase.Success))))
			{
				NetManager net = NewNetManager(web.Url, withPopup: true);
				net.ClientVersionRequest(Callback);

				Assert.True(RunUntil(() => OpenType() != 0));
				Assert.Equal(2, OpenType());
				Assert.Empty(m_Calls);
				// while it is open every reply is dropped
				Assert.Null(net.CheckResult<WebResClientVersion>("ClientVersionResult", Sealed(Version(WebResultBase.Success)), (int)CallBackType.CHECK_CLIENT_VERSION));

				s_Popup.SendMessage("ClickOkButton");
				Assert.True(RunUntil(() => m_Calls.Count > 0));
				Assert.Equal((true, 1), m_Calls[0]);
				Assert.Equal(2, web.Count);
				Assert.Equal(0, OpenType());
			}
		}

		[Fact]
		public void LoginFailure_OpensTheFailLoginPopup_AndGivesNull()
		{
			NetManager net = NewNetManager("http://127.0.0.1:9", withPopup: true);
			var reply = new WebResLogin { m_nResult = WebResultBase.Fail_Login, m_nResKey = 5 };

			Assert.Null(net.CheckResult<WebResLogin>("LoginResult", Sealed(reply), (int)CallBackType.LOGIN));
			Assert.Equal(100, OpenType());
			Assert.EndsWith(" (5)", s_Popup.mainLabel.text);
		}

		[Fact]
		public void TenFailuresInARowOfOneType_OpenTheFailCountPopup()
		{
			NetManager net = NewNetManager("http://127.0.0.1:9", withPopup: true);
			for (int i = 0; i < 9; i++)
				net.ClientVersionResult("");
			net.LoginResult("");            // a failure of another type starts the count again
			net.ClientVersionResult("");
			Assert.Equal(2, OpenType());

			for (int i = 0; i < 9; i++)
				net.ClientVersionResult("");
			Assert.Equal(3, OpenType());
		}

		[Fact]
		public void WebClient_RetriesATimeoutUnderTheSameSerial_UpToRetryN()
		{
			using (var web = new Responder(null, "ok", null, null))
			{
				var client = new GameObject("WebClient").AddComponent<WebClient>();
				client.GameSvrURL = web.Url;
				string got = null;

				// 15 s of game time without an answer is a timeout; the retry gets the reply
				client.Request(new WebReqClientVersion { m_nRetryN = 2 }, text => got = text);
				Assert.True(RunUntil(() => web.Count == 1));
				Assert.True(RunUntil(() => client.SubSideIndex == 1, 1f, 20));
				Assert.True(RunUntil(() => got != null));
				Assert.Equal("ok", got);
				Assert.Equal(2, client.SerialByte);
				Assert.Equal(0, client.SubSideIndex);

				// two timeouts: no third try, and the callback gets ""
				got = null;
				client.Request(new WebReqClientVersion { m_nRetryN = 2 }, text => got = text);
				Assert.True(RunUntil(() => web.Count == 3));
				Assert.True(RunUntil(() => client.SubSideIndex == 1, 1f, 20));
				Assert.True(RunUntil(() => web.Count == 4));
				Assert.True(RunUntil(() => got != null, 1f, 20));
				Assert.Equal("", got);
				Assert.Equal(2, client.SerialByte);
				Assert.Equal(2, client.SubSideIndex);

				Assert.Equal(new[] { "1.0", "1.1", "2.0", "2.1" }, web.m_Headers.ConvertAll(h => h.m_nSeniorId + "." + h.m_nJuniorIx));
				UnityEngine.Object.DestroyImmediate(client.gameObject);
			}
		}
	}
}
