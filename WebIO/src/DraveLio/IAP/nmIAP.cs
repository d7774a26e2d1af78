/*
 * Declares the contracts of an in-app purchase layer. The internal IIAP service takes an
 * OnCallback in every call except startupSkuService, and OnCallback.onResponse receives a
 * CallbackType tag with a raw response string, so one callback type can serve every operation.
 * Each public result kind is offered twice, as a listener interface and as a delegate with the
 * same parameters. IPurchase, IResult and ISku describe read accessors for purchase records,
 * results and store items, and ISku also has setters for each field.
 */
using System.Collections.Generic;

namespace DraveLio.IAP {
	internal interface IIAP {
		void startupSkuService( StoreType storeType, string gameCode);

		void createIAP( StoreType storeType, bool debuggable, OnCallback listener );
		/// <summary>
		/// Overload that names the store with a string rather than a StoreType value.
		/// </summary>
		new void createIAP( string storeType, bool debuggable, OnCallback listener );

		void initialize(string applicationId, OnCallback listener );

		void getRemainTransactions( OnCallback listener );

		void consumeItems( string purchases, OnCallback listener );

		void purchase( long transactionId, string itemId, OnCallback listener );
		/// <summary>
		/// Takes itemInfo first and transactionId second, the reverse of the other overload, which
		/// takes transactionId and itemId.
		/// </summary>
		new void purchase( string itemInfo, long transactionId, OnCallback listener );

		void skuList( string skuInfo, OnCallback listener );
	};

    internal interface IPurchase {
        long getTransactionId();
        string getItemId();
        string getProductId();
        string getTransactionIdOnMarket();
        string getCurrencyCodeOnMarket();
        string getAmountMicrosOnMarket();
        string getIpaddr();
        string getPurchaseData();
        string getSignature();
        string getReceipt();
        string toJSONString();
    };

    /// <summary>
    /// The CallbackType argument tells which IIAP operation the response string belongs to.
    /// </summary>
    internal interface OnCallback {
        void onResponse( CallbackType type, string response );
    };

    public interface OnInitializeListener {
        void onInitialize( IAPResult result );
    };

    /// <summary>
    /// Delegate counterpart of OnInitializeListener, with the same parameter.
    /// </summary>
    public delegate void OnInitializeDelegate(IAPResult result);

    public interface OnGetRemainTransactionsListener {
        void onGetRemainTransactions( IAPResult result, List<Purchase> purchases );
    };

    /// <summary>
    /// Delegate counterpart of OnGetRemainTransactionsListener.
    /// </summary>
    public delegate void OnGetRemainTransactionsDeleate(IAPResult result, List<Purchase> purchases);

    public interface OnConsumeItemsListener {
        void onConsumeItems( IAPResult result );
    };

    public delegate void OnConsumeItemsDelegate(IAPResult result);

    public interface OnPurchaseListener {
        void onPurchase( IAPResult result, Purchase purchase );
    };

    /// <summary>
    /// Delegate counterpart of OnPurchaseListener.
    /// </summary>
    public delegate void OnPurchaseDelegate(IAPResult result, Purchase purchase);

    public interface OnSkuListener {
        void onSkuList( IAPResult result, List<IAPSku> skuList );
    };

    /// <summary>
    /// Delegate counterpart of OnSkuListener.
    /// </summary>
    public delegate void OnSkuDelegate(IAPResult result, List<IAPSku> skuList);

    public interface OnCreateIAPListener {
        void onCreateIAP( IAPResult result );
    };
    
    /// <summary>
    /// Delegate counterpart of OnCreateIAPListener.
    /// </summary>
    public delegate void OnCreateIAPDelegate(IAPResult result);
    
	internal interface IResult {
		int getResponse();
		string getMessage();
		bool isSuccess();
		string toJSONString();
	};

	internal interface ISku {
		string getProductId();
		string getMarketId();
		string getAmount();
		string getCurrencyCd();
		string getCurrencySymbol();
		string getDispAmount();
		string getDispName();
		string getDispNote();
		string getDsntRate();
		string getImgUrl();
		/// <summary>
		/// Reward entries use the type nested in IAPSku.
		/// </summary>
		List<IAPSku.Reward> getRewards();

		void setProductId(string productId);
		void setMarketId( string marketId);
		void setAmount(string amount );
		void setCurrencyCd(string currencyCd);
		void setCurrencySymbol(string currencySymbol);
		void setDispAmount(string dispAmount);
		void setDispName(string dispName );
		void setDispNote(string dispNote);
		void setDsntRate(string dsntRate);
		void setImgUrl(string getImgUrl);
		void setRewards(List<IAPSku.Reward> rewards);
	};
}
