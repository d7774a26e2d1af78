// Stand-in for the billing SDK (its data types), compiled into the client's assembly beside its IAP interfaces.
using System.Collections.Generic;
using SimpleJSON;

namespace DraveLio.IAP {
    /// <summary>
    /// Stand-in for the billing SDK's purchase record: the transaction it pays, the item and the
    /// store's receipt.
    /// </summary>
    public class Purchase {
        private long transactionId;
        private string itemId;
        private string receipt;

        public Purchase( long transactionId, string itemId, string receipt ) {
            this.transactionId = transactionId;
            this.itemId = itemId;
            this.receipt = receipt;
        }

        public long getTransactionId() { return transactionId; }

        public string toJSONString() {
            return Facebook.MiniJSON.Json.Serialize( new Dictionary<string, object> {
                { "transactionId", transactionId }, { "itemId", itemId }, { "receipt", receipt } } );
        }
    }

    /// <summary>
    /// Stand-in for the billing SDK's purchase request, built from the game server's reply to the
    /// purchase start (m_sIAPResult), a JSON object whose "applicationId", "transactionId" and
    /// "itemId" it reads.
    /// </summary>
    public class PurchaseData {
        private string playerId;
        private string platformCode;
        private string applicationId;
        private long transactionId;
        private string itemId;

        public PurchaseData( string playerId, string platformCode, string jsonResp ) {
            this.playerId = playerId;
            this.platformCode = platformCode;
            JSONNode node = JSON.Parse( jsonResp );
            if( node != null ) {
                applicationId = node["applicationId"].Value;
                long.TryParse( node["transactionId"].Value, out transactionId );
                itemId = node["itemId"].Value;
            }
        }

        public string getApplicationId() { return applicationId; }
        public long getTransactionId() { return transactionId; }

        public string toJSONString() {
            return Facebook.MiniJSON.Json.Serialize( new Dictionary<string, object> {
                { "playerId", playerId }, { "platformCode", platformCode }, { "applicationId", applicationId },
                { "transactionId", transactionId }, { "itemId", itemId } } );
        }
    }

    /// <summary>
    /// Stand-in for the billing SDK's consume request: the purchases that the game server's verify
    /// reply (m_sIAPResult, a JSON object) lists in "transactionIds", so an unverified purchase is
    /// never consumed.
    /// </summary>
    public class ConsumeData {
        private List<Purchase> consumeData = new List<Purchase>();

        public ConsumeData( List<Purchase> purchases, bool isPurchase, string jsonVerifyResp ) {
            JSONNode node = string.IsNullOrEmpty( jsonVerifyResp ) ? null : JSON.Parse( jsonVerifyResp );
            if( node == null ) {
                return;
            }
            JSONNode verified = node["transactionIds"];
            foreach( Purchase purchase in purchases ) {
                for( int i = 0; i < verified.Count; i++ ) {
                    if( verified[i].Value == purchase.getTransactionId().ToString() ) {
                        consumeData.Add( purchase );
                        break;
                    }
                }
            }
        }

        public List<Purchase> getConsumeData() { return consumeData; }
    }

    /// <summary>
    /// Stand-in for the billing SDK's list of purchases left unconsumed from earlier runs.
    /// </summary>
    public class RemainData {
        private List<Purchase> remainData;

        public RemainData( List<Purchase> purchases ) {
            remainData = new List<Purchase>( purchases );
        }

        public List<Purchase> getRemainData() { return remainData; }
    }

    /// <summary>
    /// Stand-in for the billing SDK's product list request.
    /// </summary>
    public class SkuData {
        private string gameCode;
        private StoreType storeType = StoreType.Dummy;

        public SkuData( string gameCode ) {
            this.gameCode = gameCode;
        }

        public void setStoreType( StoreType storeType ) {
            this.storeType = storeType;
        }

        public string toJSONString() {
            return Facebook.MiniJSON.Json.Serialize( new Dictionary<string, object> { { "gameCode", gameCode }, { "storeType", storeType.ToString() } } );
        }
    }

    /// <summary>
    /// Stand-in for the billing SDK's product: its id, currency and amount as the store shows them.
    /// </summary>
    public class IAPSku {
        public class Reward {
        }

        private string productId;
        private string currencyCd;
        private string amount;

        public IAPSku( string productId, string currencyCd, string amount ) {
            this.productId = productId;
            this.currencyCd = currencyCd;
            this.amount = amount;
        }

        public string getProductId() { return productId; }
        public string getCurrencyCd() { return currencyCd; }
        public string getAmount() { return amount; }
    }
}
