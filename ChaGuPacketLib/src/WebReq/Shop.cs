/*
 * One request type per shop page, each a WebRequestBase built with the same host, the page path,
 * POST and the same remaining settings. Input goes in a public m_Content body that is created with
 * the request, and GetContentObject hands it out as it stands, so it must be filled first. Some
 * pages share a body type, such as ReqOpenPack for player packs and item packs, yet each request
 * still holds its own body. Pages without input include today's pack, the today special info and
 * open pages, the time box and lucky box pages, and closing the repurchase offer.
 */
using System;
using PacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

// Requests of the packs, items and purchases pages (/aspx_Shop/).
// A request whose call sends no body returns null from GetContentObject.
namespace ChaGuPacketLib
{
    public class WebReqOpenPlayerPack : WebRequestBase
    {
        // The body is ReqOpenPack, not a type named after this request.
        public ReqOpenPack m_Content = new ReqOpenPack();

        /// <summary>
        /// Posts to OpenPlayerPack.aspx with a ReqOpenPack body, the same body type that
        /// WebReqOpenItemPack uses for a different page.
        /// </summary>
        public WebReqOpenPlayerPack() : base("http://localhost:8013", "/aspx_Shop/OpenPlayerPack.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqMultipleOpenPlayerPack : WebRequestBase
    {
        /// <summary>
        /// Its own body type, distinct from the ReqOpenPack used by the single pack opens.
        /// </summary>
        public ReqMultipleOpenPlayerPack m_Content = new ReqMultipleOpenPlayerPack();

        public WebReqMultipleOpenPlayerPack() : base("http://localhost:8013", "/aspx_Shop/MultipleOpenPlayerPack.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqOpenItemPack : WebRequestBase
    {
        // The body is ReqOpenPack, not a type named after this request.
        public ReqOpenPack m_Content = new ReqOpenPack();

        /// <summary>
        /// Uses the same ReqOpenPack type as the player pack request, but as a separate instance,
        /// so filling one does not fill the other.
        /// </summary>
        public WebReqOpenItemPack() : base("http://localhost:8013", "/aspx_Shop/OpenItemPack.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqOpenTodayPack : WebRequestBase
    {
        /// <summary>
        /// Opening today's pack takes no input from the caller here.
        /// </summary>
        public WebReqOpenTodayPack() : base("http://localhost:8013", "/aspx_Shop/OpenTodayPack.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqTodaySpecialInfo : WebRequestBase
    {
        public WebReqTodaySpecialInfo() : base("http://localhost:8013", "/aspx_Shop/TodaySpecialInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqTodaySpecialOpen : WebRequestBase
    {
        /// <summary>
        /// TodaySpecialInfo and TodaySpecialOpen take no input, while the choose request below
        /// carries a ReqTodaySpecialChoose body.
        /// </summary>
        public WebReqTodaySpecialOpen() : base("http://localhost:8013", "/aspx_Shop/TodaySpecialOpen.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqTodaySpecialChoose : WebRequestBase
    {
        /// <summary>
        /// This is the only today special request with a body, and its fields must be set before
        /// GetContentObject is called.
        /// </summary>
        public ReqTodaySpecialChoose m_Content = new ReqTodaySpecialChoose();

        public WebReqTodaySpecialChoose() : base("http://localhost:8013", "/aspx_Shop/TodaySpecialChoose.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqUseItemRequest : WebRequestBase
    {
        // The body is ReqUseItem, not a type named after this request.
        public ReqUseItem m_Content = new ReqUseItem();

        /// <summary>
        /// Both the class name and the page, UseItemRequest.aspx, end in Request, while the body
        /// type drops that suffix.
        /// </summary>
        public WebReqUseItemRequest() : base("http://localhost:8013", "/aspx_Shop/UseItemRequest.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqItemSellRequest : WebRequestBase
    {
        // The body is ReqItemSell, not a type named after this request.
        public ReqItemSell m_Content = new ReqItemSell();

        /// <summary>
        /// Follows the same pattern as the use item request: the page is ItemSellRequest.aspx and
        /// the body is ReqItemSell.
        /// </summary>
        public WebReqItemSellRequest() : base("http://localhost:8013", "/aspx_Shop/ItemSellRequest.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqBuyItem : WebRequestBase
    {
        /// <summary>
        /// Made with the request, and GetContentObject returns it without checks, so an unfilled
        /// body is returned as constructed.
        /// </summary>
        public ReqBuyItem m_Content = new ReqBuyItem();

        public WebReqBuyItem() : base("http://localhost:8013", "/aspx_Shop/BuyItem.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqCloseRePurchaseItem : WebRequestBase
    {
        /// <summary>
        /// Closing the repurchase offer takes no input here.
        /// </summary>
        public WebReqCloseRePurchaseItem() : base("http://localhost:8013", "/aspx_Shop/CloseRePurchaseItem.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqInitializePurchase : WebRequestBase
    {
        public ReqInitializePurchase m_Content = new ReqInitializePurchase();

        public WebReqInitializePurchase() : base("http://localhost:8013", "/aspx_Shop/InitializePurchase.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    /// <summary>
    /// InitializePurchase and VerifyPurchase are separate requests with separate bodies, and
    /// nothing in these classes carries data from one to the other, so callers must copy any needed
    /// values across themselves.
    /// </summary>
    public class WebReqVerifyPurchase : WebRequestBase
    {
        public ReqVerifyPurchase m_Content = new ReqVerifyPurchase();

        public WebReqVerifyPurchase() : base("http://localhost:8013", "/aspx_Shop/VerifyPurchase.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqBuyRandomBoosterItem : WebRequestBase
    {
        /// <summary>
        /// Has its own body type, and the random booster page is not shared with the plain BuyItem
        /// request.
        /// </summary>
        public ReqBuyRandomBoosterItem m_Content = new ReqBuyRandomBoosterItem();

        public WebReqBuyRandomBoosterItem() : base("http://localhost:8013", "/aspx_Shop/BuyRandomBoosterItem.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqChangeUniformShoesBundle : WebRequestBase
    {
        /// <summary>
        /// One body serves the uniform and shoes bundle page, and nothing here checks it.
        /// </summary>
        public ReqChangeUniformShoesBundle m_Content = new ReqChangeUniformShoesBundle();

        public WebReqChangeUniformShoesBundle() : base("http://localhost:8013", "/aspx_Shop/ChangeUniformShoesBundle.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }

    public class WebReqTimeBoxInfo : WebRequestBase
    {
        /// <summary>
        /// TimeBoxInfo and TimeBoxOpen both post without input.
        /// </summary>
        public WebReqTimeBoxInfo() : base("http://localhost:8013", "/aspx_Shop/TimeBoxInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqTimeBoxOpen : WebRequestBase
    {
        public WebReqTimeBoxOpen() : base("http://localhost:8013", "/aspx_Shop/TimeBoxOpen.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqLuckyBoxInfo : WebRequestBase
    {
        /// <summary>
        /// The info, open and reset pages for the lucky box all take no input, so the three classes
        /// differ only in path.
        /// </summary>
        public WebReqLuckyBoxInfo() : base("http://localhost:8013", "/aspx_Shop/LuckyBoxInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqLuckyBoxOpen : WebRequestBase
    {
        public WebReqLuckyBoxOpen() : base("http://localhost:8013", "/aspx_Shop/LuckyBoxOpen.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqLuckyBoxReset : WebRequestBase
    {
        /// <summary>
        /// Reset posts the same way as open, with no body and the same host and settings.
        /// </summary>
        public WebReqLuckyBoxReset() : base("http://localhost:8013", "/aspx_Shop/LuckyBoxReset.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return null;
        }
    }

    public class WebReqVipMileageInfo : WebRequestBase
    {
        /// <summary>
        /// Unlike the other info pages in this file, the VIP mileage info page carries a body.
        /// </summary>
        public ReqVipMileageInfo m_Content = new ReqVipMileageInfo();

        public WebReqVipMileageInfo() : base("http://localhost:8013", "/aspx_Shop/VipMileageInfo.aspx", false, "POST", 1, 20f)
        {
        }

        public override Object GetContentObject()
        {
            return m_Content;
        }
    }
}
