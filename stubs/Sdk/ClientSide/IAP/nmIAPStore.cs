// Stand-in for the billing SDK's store, compiled into the client's assembly: it answers unpaid unless a test pays.
using System.Collections.Generic;
using UnityEngine;

namespace DraveLio.IAP {
    /// <summary>
    /// Stand-in for the billing SDK's store calls (the SDK is not to be had here). Every call answers
    /// at once on the caller's thread. The store opens and lists no products; a purchase answers
    /// RESULT_USER_CANCELED, as one the player did not pay, unless a test's own call to
    /// payNextPurchase paid for it. A paid purchase stays in the remaining transactions until it
    /// is consumed. Nothing here verifies a purchase: that stays with the game server.
    /// </summary>
    public static class IAP {
        private static string s_NextReceipt = null;
        private static List<Purchase> s_Unconsumed = new List<Purchase>();

        /// <summary>
        /// For tests only: the next purchase is paid and carries this receipt.
        /// </summary>
        public static void payNextPurchase( string receipt ) {
            s_NextReceipt = receipt;
        }

        public static void createIAP( StoreType storeType, bool debuggable, OnCreateIAPDelegate listener ) {
            Debug.Log( "[IAP] createIAP " + storeType + " debuggable:" + debuggable );
            listener( new IAPResult( IAPResult.RESULT_OK, "created" ) );
        }

        public static void startupSkuService( StoreType storeType, string gameCode ) {
            Debug.Log( "[IAP] startupSkuService " + storeType + " " + gameCode );
        }

        public static void initialize( string applicationId, OnInitializeDelegate listener ) {
            listener( new IAPResult( IAPResult.RESULT_OK, "initialized" ) );
        }

        public static void skuList( string skuInfo, OnSkuDelegate listener ) {
            listener( new IAPResult( IAPResult.RESULT_OK, "no products" ), new List<IAPSku>() );
        }

        /// <summary>
        /// itemInfo is PurchaseData.toJSONString().
        /// </summary>
        public static void purchase( string itemInfo, long transactionId, OnPurchaseDelegate listener ) {
            if( s_NextReceipt == null ) {
                listener( new IAPResult( IAPResult.RESULT_USER_CANCELED, "not paid" ), null );
                return;
            }
            SimpleJSON.JSONNode info = SimpleJSON.JSON.Parse( itemInfo );
            Purchase paid = new Purchase( transactionId, info == null ? null : info["itemId"].Value, s_NextReceipt );
            s_NextReceipt = null;
            s_Unconsumed.Add( paid );
            listener( new IAPResult( IAPResult.RESULT_OK, "paid" ), paid );
        }

        public static void getRemainTransactions( OnGetRemainTransactionsDeleate listener ) {
            listener( new IAPResult( IAPResult.RESULT_OK, "remaining" ), new List<Purchase>( s_Unconsumed ) );
        }

        public static void consumeItems( List<Purchase> purchases, OnConsumeItemsDelegate listener ) {
            int consumed = 0;
            foreach( Purchase purchase in purchases ) {
                consumed += s_Unconsumed.RemoveAll( p => p.getTransactionId() == purchase.getTransactionId() );
            }
            listener( new IAPResult( consumed == purchases.Count ? IAPResult.RESULT_OK : IAPResult.RESULT_ITEM_NOT_OWNED, "consumed " + consumed ) );
        }
    }

    /// <summary>
    /// Response 0 is success; the other codes are the stand-in's own.
    /// </summary>
    public class IAPResult : IResult {
        public const int RESULT_OK = 0;
        public const int RESULT_USER_CANCELED = 1;
        public const int RESULT_ITEM_NOT_OWNED = 8;

        private int response;
        private string message;

        public IAPResult( int response, string message ) {
            this.response = response;
            this.message = message;
        }

        public int getResponse() { return response; }
        public string getMessage() { return message; }
        public bool isSuccess() { return response == RESULT_OK; }

        public string toJSONString() {
            return Facebook.MiniJSON.Json.Serialize( new Dictionary<string, object> { { "response", response }, { "message", message } } );
        }

        public override string ToString() { return toJSONString(); }
    }
}
