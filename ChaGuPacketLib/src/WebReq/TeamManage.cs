/*
 * Declares one request type per team management page, covering player cards, stats, levels,
 * grades, potentials, decks, tactics, masks and the guide book. Each is a WebRequestBase given the
 * same host, the page path, POST and the same three remaining values. A page that takes input
 * holds its body in m_Content, created with the request and returned as it stands by
 * GetContentObject, so callers fill it first. Several operations have plain and ByExp forms on
 * different pages with different body types. The ByExp grade up and potential update each split
 * into a start page and an End page.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the player cards, decks and tactics pages (/aspx_TeamManage/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqChangePlayer : WebRequestBase
    {
        /// <summary>
        /// Swapping players carries a ReqChangePlayer body, and nothing here checks it before
        /// GetContentObject returns it.
        /// </summary>
        public ReqChangePlayer m_Content = new ReqChangePlayer();

        public WebReqChangePlayer() : base("http://localhost:8013", "/aspx_TeamManage/ChangePlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqChangeTeamStat : WebRequestBase
    {
        /// <summary>
        /// Team stat changes go to their own page with their own body type.
        /// </summary>
        public ReqChangeTeamStat m_Content = new ReqChangeTeamStat();

        public WebReqChangeTeamStat() : base("http://localhost:8013", "/aspx_TeamManage/ChangeTeamStat.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqSelectPlayerRecord : WebRequestBase
    {
        /// <summary>
        /// Holds the selection for the player record page, which must be filled before the body is
        /// read.
        /// </summary>
        public ReqSelectPlayerRecord m_Content = new ReqSelectPlayerRecord();

        public WebReqSelectPlayerRecord() : base("http://localhost:8013", "/aspx_TeamManage/SelectPlayerRecord.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqPlusLevelUpPlayer : WebRequestBase
    {
        /// <summary>
        /// PlusLevelUpPlayer and InitPlusLevelUpPlayer are separate pages, and this one carries a
        /// ReqPlusLevelUpPlayer body.
        /// </summary>
        public ReqPlusLevelUpPlayer m_Content = new ReqPlusLevelUpPlayer();

        public WebReqPlusLevelUpPlayer() : base("http://localhost:8013", "/aspx_TeamManage/PlusLevelUpPlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLevelInitialize : WebRequestBase
    {
        /// <summary>
        /// LevelInitialize has its own body type, separate from the InitPlusLevelUpPlayer body.
        /// </summary>
        public ReqLevelInitialize m_Content = new ReqLevelInitialize();

        /// <summary>
        /// Posts to LevelInitialize.aspx with the same host and settings as every page in this
        /// file.
        /// </summary>
        public WebReqLevelInitialize() : base("http://localhost:8013", "/aspx_TeamManage/LevelInitialize.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqInitPlusLevelUpPlayer : WebRequestBase
    {
        /// <summary>
        /// A separate instance from the plus level up request's body, so values set there are not
        /// seen here.
        /// </summary>
        public ReqInitPlusLevelUpPlayer m_Content = new ReqInitPlusLevelUpPlayer();

        public WebReqInitPlusLevelUpPlayer() : base("http://localhost:8013", "/aspx_TeamManage/InitPlusLevelUpPlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqUpdateTeamPower : WebRequestBase
    {
        /// <summary>
        /// Carries a ReqUpdateTeamPower body whose values come from the caller, not from this
        /// class.
        /// </summary>
        public ReqUpdateTeamPower m_Content = new ReqUpdateTeamPower();

        public WebReqUpdateTeamPower() : base("http://localhost:8013", "/aspx_TeamManage/UpdateTeamPower.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqMasterGradeUpPlayer : WebRequestBase
    {
        /// <summary>
        /// Master grade up and plain grade up use different pages and different body types.
        /// </summary>
        public ReqMasterGradeUpPlayer m_Content = new ReqMasterGradeUpPlayer();

        public WebReqMasterGradeUpPlayer() : base("http://localhost:8013", "/aspx_TeamManage/MasterGradeUpPlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqGradeUpPlayer : WebRequestBase
    {
        /// <summary>
        /// This is the plain grade up, while the ByExp form further down splits into
        /// GradeUpPlayerByExp and GradeUpPlayerEndByExp.
        /// </summary>
        public ReqGradeUpPlayer m_Content = new ReqGradeUpPlayer();

        public WebReqGradeUpPlayer() : base("http://localhost:8013", "/aspx_TeamManage/GradeUpPlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqCombinePlayer : WebRequestBase
    {
        /// <summary>
        /// Filled by the caller, and this class adds nothing to the combine body beyond
        /// constructing it.
        /// </summary>
        public ReqCombinePlayer m_Content = new ReqCombinePlayer();

        public WebReqCombinePlayer() : base("http://localhost:8013", "/aspx_TeamManage/CombinePlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqUpdatePotential : WebRequestBase
    {
        /// <summary>
        /// This is the plain potential update, while the ByExp form uses UpdatePotentialByExp and
        /// UpdatePotentialEndByExp instead.
        /// </summary>
        public ReqUpdatePotential m_Content = new ReqUpdatePotential();

        public WebReqUpdatePotential() : base("http://localhost:8013", "/aspx_TeamManage/UpdatePotential.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLevelupPlayerLastAbility : WebRequestBase
    {
        /// <summary>
        /// Each request instance builds its own ReqLevelupPlayerLastAbility, so two sends through
        /// separate instances share nothing.
        /// </summary>
        public ReqLevelupPlayerLastAbility m_Content = new ReqLevelupPlayerLastAbility();

        public WebReqLevelupPlayerLastAbility() : base("http://localhost:8013", "/aspx_TeamManage/LevelupPlayerLastAbility.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLevelUpFailCount : WebRequestBase
    {
        /// <summary>
        /// LevelUpFailCount has a body of its own type, filled like the others before
        /// GetContentObject runs.
        /// </summary>
        public ReqLevelUpFailCount m_Content = new ReqLevelUpFailCount();

        public WebReqLevelUpFailCount() : base("http://localhost:8013", "/aspx_TeamManage/LevelUpFailCount.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqSellPlayer : WebRequestBase
    {
        /// <summary>
        /// Selling players carries a ReqSellPlayer body, and none of its fields is checked in this
        /// class.
        /// </summary>
        public ReqSellPlayer m_Content = new ReqSellPlayer();

        public WebReqSellPlayer() : base("http://localhost:8013", "/aspx_TeamManage/SellPlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLevelUpPlayerByExp : WebRequestBase
    {
        // The body is ReqLevelUpPlayer, not a type named after this request.
        public ReqLevelUpPlayer m_Content = new ReqLevelUpPlayer();

        /// <summary>
        /// Among the ByExp requests in this file, only this one uses a body type without ByExp in
        /// its name.
        /// </summary>
        public WebReqLevelUpPlayerByExp() : base("http://localhost:8013", "/aspx_TeamManage/LevelUpPlayerByExp.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqRedistributeAbilityByExp : WebRequestBase
    {
        public ReqRedistributeAbilityByExp m_Content = new ReqRedistributeAbilityByExp();

        /// <summary>
        /// Redistribution by exp has a single page, with no End page for it in this file.
        /// </summary>
        public WebReqRedistributeAbilityByExp() : base("http://localhost:8013", "/aspx_TeamManage/RedistributeAbilityByExp.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqGradeUpPlayerByExp : WebRequestBase
    {
        /// <summary>
        /// This is the start half of the ByExp grade up; the End half is a separate request with a
        /// separate body, so values must be set on each.
        /// </summary>
        public ReqGradeUpPlayerByExp m_Content = new ReqGradeUpPlayerByExp();

        public WebReqGradeUpPlayerByExp() : base("http://localhost:8013", "/aspx_TeamManage/GradeUpPlayerByExp.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqGradeUpPlayerEndByExp : WebRequestBase
    {
        /// <summary>
        /// This is the end half of the ByExp grade up, and its body is independent of the start
        /// request's.
        /// </summary>
        public ReqGradeUpPlayerEndByExp m_Content = new ReqGradeUpPlayerEndByExp();

        public WebReqGradeUpPlayerEndByExp() : base("http://localhost:8013", "/aspx_TeamManage/GradeUpPlayerEndByExp.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqUpdatePotentialByExp : WebRequestBase
    {
        /// <summary>
        /// This is the start half of the ByExp potential update, paired by name with
        /// UpdatePotentialEndByExp.
        /// </summary>
        public ReqUpdatePotentialByExp m_Content = new ReqUpdatePotentialByExp();

        public WebReqUpdatePotentialByExp() : base("http://localhost:8013", "/aspx_TeamManage/UpdatePotentialByExp.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqUpdatePotentialEndByExp : WebRequestBase
    {
        /// <summary>
        /// This is the end half, with its own ReqUpdatePotentialEndByExp instance that is filled
        /// separately.
        /// </summary>
        public ReqUpdatePotentialEndByExp m_Content = new ReqUpdatePotentialEndByExp();

        public WebReqUpdatePotentialEndByExp() : base("http://localhost:8013", "/aspx_TeamManage/UpdatePotentialEndByExp.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqUpdateConditionByGC : WebRequestBase
    {
        /// <summary>
        /// The condition update by GC has its own body, and nothing here reads or checks it.
        /// </summary>
        public ReqUpdateConditionByGC m_Content = new ReqUpdateConditionByGC();

        public WebReqUpdateConditionByGC() : base("http://localhost:8013", "/aspx_TeamManage/UpdateConditionByGC.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqSetRepresentPlayer : WebRequestBase
    {
        /// <summary>
        /// Setting the represent player here is separate from renting one on the special mode
        /// pages, which uses its own request and body.
        /// </summary>
        public ReqSetRepresentPlayer m_Content = new ReqSetRepresentPlayer();

        public WebReqSetRepresentPlayer() : base("http://localhost:8013", "/aspx_TeamManage/SetRepresentPlayer.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqKeyPlayerRecord : WebRequestBase
    {
        /// <summary>
        /// Declares no field, so the caller cannot narrow the key player record request here.
        /// </summary>
        public WebReqKeyPlayerRecord() : base("http://localhost:8013", "/aspx_TeamManage/KeyPlayerRecord.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqDeckExpansion : WebRequestBase
    {
        /// <summary>
        /// Deck expansion carries a ReqDeckExpansion body filled by the caller.
        /// </summary>
        public ReqDeckExpansion m_Content = new ReqDeckExpansion();

        public WebReqDeckExpansion() : base("http://localhost:8013", "/aspx_TeamManage/DeckExpansion.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqChangeUsedDeck : WebRequestBase
    {
        /// <summary>
        /// Switching the used deck and renaming a deck are separate pages with separate bodies.
        /// </summary>
        public ReqChangeUsedDeck m_Content = new ReqChangeUsedDeck();

        public WebReqChangeUsedDeck() : base("http://localhost:8013", "/aspx_TeamManage/ChangeUsedDeck.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqChangeDeckName : WebRequestBase
    {
        /// <summary>
        /// Deck names are changed through this body, and the class does not check its contents.
        /// </summary>
        public ReqChangeDeckName m_Content = new ReqChangeDeckName();

        public WebReqChangeDeckName() : base("http://localhost:8013", "/aspx_TeamManage/ChangeDeckName.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqLoadTactics : WebRequestBase
    {
        /// <summary>
        /// Loading tactics takes no input, while saving, renaming and switching tactics each carry
        /// a body.
        /// </summary>
        public WebReqLoadTactics() : base("http://localhost:8013", "/aspx_TeamManage/LoadTactics.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqSaveTactics : WebRequestBase
    {
        /// <summary>
        /// Holds the save input, which GetContentObject returns as it stands, so it must be set
        /// first.
        /// </summary>
        public ReqSaveTactics m_Content = new ReqSaveTactics();

        public WebReqSaveTactics() : base("http://localhost:8013", "/aspx_TeamManage/SaveTactics.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqChangeTacticsName : WebRequestBase
    {
        /// <summary>
        /// Renaming tactics has its own body type, separate from ChangeDeckName, which renames
        /// decks.
        /// </summary>
        public ReqChangeTacticsName m_Content = new ReqChangeTacticsName();

        public WebReqChangeTacticsName() : base("http://localhost:8013", "/aspx_TeamManage/ChangeTacticsName.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqChangeUsedTactics : WebRequestBase
    {
        /// <summary>
        /// This is separate from ChangeUsedDeck, since switching tactics and switching decks go to
        /// different pages.
        /// </summary>
        public ReqChangeUsedTactics m_Content = new ReqChangeUsedTactics();

        public WebReqChangeUsedTactics() : base("http://localhost:8013", "/aspx_TeamManage/ChangeUsedTactics.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqCombineMask : WebRequestBase
    {
        /// <summary>
        /// Mask combining has its own body type, distinct from ReqCombinePlayer.
        /// </summary>
        public ReqCombineMask m_Content = new ReqCombineMask();

        public WebReqCombineMask() : base("http://localhost:8013", "/aspx_TeamManage/CombineMask.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqPlayerGuideBookInfo : WebRequestBase
    {
        /// <summary>
        /// Guide book info takes no input, while the update below carries a
        /// ReqPlayerGuideBookUpdate body.
        /// </summary>
        public WebReqPlayerGuideBookInfo() : base("http://localhost:8013", "/aspx_TeamManage/PlayerGuideBookInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqPlayerGuideBookUpdate : WebRequestBase
    {
        /// <summary>
        /// Filled by the caller and handed out as it stands by GetContentObject.
        /// </summary>
        public ReqPlayerGuideBookUpdate m_Content = new ReqPlayerGuideBookUpdate();

        public WebReqPlayerGuideBookUpdate() : base("http://localhost:8013", "/aspx_TeamManage/PlayerGuideBookUpdate.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
