/*
 * Tests the packet library. Requests seal their content and header with a session's key and IV,
 * and PacketMethods.DeSerialize opens them again. A server reply sealed with Crypt.Encrypt opens
 * into its result packet. Wrong keys, empty text and null content end in null or "". The result
 * catalogue, card-code ranges and league grades give the listed answers. SessionClient supplies
 * the session state that SerializeContent and SerializeHeader read.
 */
using System;
using ChaGuPacketLib;
using ChaGuPacketLib.Content;
using ChaGuPacketLib.WebRes;
using ChaGuPacketLib.Define;
using PacketLib;
using Xunit;

namespace PacketLibs.Tests
{
    // The client's session state as the header reads it: the packet layer's own interface.
    class SessionClient : IWebClient
    {
        /// <summary>
        /// Senior 7 and sub 3 are the values HeaderCarriesTheSessionState expects back as
        /// m_nSeniorId and m_nJuniorIx, so a test that calls InitByte or NextSerialByte first must
        /// change those expectations.
        /// </summary>
        public byte m_nSenior = 7;
        public byte m_nSub = 3;
        public void InitByte() { m_nSub = 0; }
        public byte GetSeniorNo() { return m_nSenior; }
        public void SetSubByte(byte nSubSide) { m_nSub = nSubSide; }
        public byte GetSubByte() { return m_nSub; }
        public string GetSaveRandK() { return "rand-k"; }
        /// <summary>
        /// Each request is opened again with these same arrays, so sealing and opening use one key
        /// and IV.
        /// </summary>
        public byte[] CryptKey { get; set; } = new byte[Crypt.CRYPT_KEY_LEN];
        public byte[] CryptIV { get; set; } = new byte[Crypt.CRYPT_IV_LEN];
        public void NextSerialByte() { m_nSenior++; m_nSub = 0; }
    }

    public class PacketTests
    {
        /// <summary>
        /// One shared array serves as both key and IV in the tests that seal packets directly.
        /// </summary>
        static readonly byte[] Zero = new byte[16];

        [Fact]
        public void RequestContentSealsAndOpensAgain()
        {
            var client = new SessionClient();
            var req = new WebReq_WorldCupStart();
            req.m_Content.m_Nation = 82;
            req.m_Content.m_Grade = 2;

            string sealedText = req.SerializeContent(client);

            Assert.NotEqual("", sealedText);
            // The field name must not appear in the sealed text, which shows the content does not
            // travel as plain JSON.
            Assert.DoesNotContain("m_Nation", sealedText);
            var opened = PacketMethods.DeSerialize<Req_WorldCupStart>(client.CryptKey, client.CryptIV, sealedText);
            Assert.Equal(82, opened.m_Nation);
            Assert.Equal(2, opened.m_Grade);
        }

        [Fact]
        public void HeaderCarriesTheSessionState()
        {
            var client = new SessionClient();
            var req = new WebReq_WorldCupStart();

            string header = req.SerializeHeader(client);

            // The header opens with the client's key and IV into WebRequestHeader, and the request
            // type fixes its sub URL.
            var opened = PacketMethods.DeSerialize<WebRequestHeader>(client.CryptKey, client.CryptIV, header);
            Assert.Equal(7, opened.m_nSeniorId);
            Assert.Equal(3, opened.m_nJuniorIx);
            Assert.Equal("rand-k", opened.m_LogExId);
            Assert.Equal("/aspx_WorldCup/WorldCupStart.aspx", req.m_sSubUrl);
        }

        [Fact]
        public void ServerResultOpensIntoItsPacket()
        {
            byte[] key = new byte[16];
            key[0] = 9;
            // The JSON array [1,2,3] is expected to come back as the byte array m_sTeamIax.
            string reply = Crypt.Encrypt("{\"m_nResult\":0,\"m_sToken\":\"t1\",\"m_sTeamIax\":[1,2,3]}", key, Zero);

            var res = PacketMethods.DeSerialize<WebResLogin>(key, Zero, reply);

            Assert.Equal(WebResultBase.Success, res.m_nResult);
            Assert.Equal("t1", res.m_sToken);
            Assert.Equal(new byte[] { 1, 2, 3 }, res.m_sTeamIax);
        }

        [Fact]
        public void WrongKeyOrEmptyTextOpensToDefault()
        {
            // This key differs from the sealing key in a single byte, yet opening with it gives
            // null. Empty text also gives null, while the right key gives "club".
            byte[] other = new byte[16];
            other[5] = 1;
            string sealedText = PacketMethods.Serialize(Zero, Zero, new ReqCheckTeamName { m_sPCName = "club" });

            Assert.Null(PacketMethods.DeSerialize<ReqCheckTeamName>(other, Zero, sealedText));
            Assert.Null(PacketMethods.DeSerialize<ReqCheckTeamName>(Zero, Zero, ""));
            Assert.Equal("club", PacketMethods.DeSerialize<ReqCheckTeamName>(Zero, Zero, sealedText).m_sPCName);
        }

        [Fact]
        public void NullContentSealsToEmpty()
        {
            // Null content seals to "", and so does a WorldCupInfo request whose content the test
            // never sets.
            Assert.Equal("", PacketMethods.Serialize(Zero, Zero, null));
            Assert.Equal("", new WebReq_WorldCupInfo().SerializeContent(new SessionClient()));
        }

        [Fact]
        public void ResultCatalogueGivesEachCodeItsHandling()
        {
            // Each result code maps to how it is handled: E_RequestType none, E_Session a popup,
            // and duplicate login and price error a forced restart.
            Assert.Equal(Msg_Type.NONE, ResInfo.msgDic[ResInfo.E_RequestType].errlevel);
            Assert.Equal(Msg_Type.POPUP, ResInfo.msgDic[ResInfo.E_Session].errlevel);
            Assert.Equal(Msg_Type.FORCE_RESTART, ResInfo.msgDic[ResInfo.E_DupLogin].errlevel);
            Assert.Equal(Msg_Type.FORCE_RESTART, ResInfo.msgDic[ResInfo.E_PriceError].errlevel);
        }

        [Fact]
        public void CardCodesAreClassedByRange()
        {
            // The range edges sit at these codes. 200000000 is a player and one more is a manager,
            // and 100000 is a pack item while 100001 is a uniform.
            Assert.Equal(CardType.MANAGER, CardType.GetCardType(200000001));
            Assert.Equal(CardType.PLAYER, CardType.GetCardType(200000000));
            Assert.Equal(CardType.PACK_ITEM, CardType.GetCardType(100000));
            Assert.Equal(CardType.UNIFORM, CardType.GetCardType(100001));
            Assert.Equal(CardType.GOLD, CardType.GetCardType(500001));
            Assert.Equal(ItemPackType.UniformPack, ItemPackType.GetItemPackType(25000));
            Assert.Equal(ItemPackType.MagicboxPack, ItemPackType.GetItemPackType(30001));
        }

        [Fact]
        public void LeagueGradeStopsAtSuperStar()
        {
            // START moves up to AMA, but SUPER_STAR and INVALID_MAX_GRADE both give SUPER_STAR, so
            // the top grade never moves past itself.
            Assert.Equal(League.Single.Grade.AMA, League.Single.GetNextLeagueGrade(League.Single.Grade.START));
            Assert.Equal(League.Single.Grade.SUPER_STAR, League.Single.GetNextLeagueGrade(League.Single.Grade.SUPER_STAR));
            Assert.Equal(League.Single.Grade.SUPER_STAR, League.Single.GetNextLeagueGrade(League.Single.Grade.INVALID_MAX_GRADE));
        }
    }
}
