/*
 * Runs Google Play in-app purchases through the DraveLio.IAP library and has the game server
 * verify each receipt. A purchase passes through BuyItem, the server init request
 * (NetBuyItemResult), IAP.initialize (OnInitialize), IAP.purchase (OnPurchase), VerifyPurchase and
 * the server verify request, and then consumes the items. GetRemainTransactions runs the same
 * verify-and-consume step for leftover store transactions. Both paths share waitPurchase,
 * verifyDel, PurchasedItems, purchaseList and isPurchase, and waitPurchase holds off new flows
 * while one runs. RequestItemList fills a product-to-price map that GetItemDisplayAmount reads.
 */
using System;
using System.Collections.Generic;
using DraveLio.IAP;
using UnityEngine;

public class RavenManager : MonoBehaviour
{
	/// <summary>
	/// Set only by a successful OnCreateIAP callback. While it is false, BuyItem and
	/// GetRemainTransactions report -2001 to their delegate.
	/// </summary>
	private bool isIAPCreated = false;
	public bool waitPurchase = false;
	
	public string TID = string.Empty;
	public string PID = string.Empty;
	public string JsonResp = string.Empty;
	public string JsonVerifyResp = string.Empty;
	
	DraveLio.IAP.PurchaseData mPurchaseData = null;
	public VerifyDelegate verifyDel = null;
	public ItemListDelegate itemListDel = null;
	
	public List<string> logStringList = new List<string>();
	public string LogString = "----------- start -------------";
	
	private string mPlatformCode = "netmarble";
	/// <summary>
	/// True for a fresh purchase and false when PurchasedItems holds remaining transactions. Both
	/// consume methods pass it into ConsumeData.
	/// </summary>
	private bool isPurchase = true;
	List<Purchase> PurchasedItems = new List<Purchase>();
	
	//RemainProcess
	public List<string> purchaseList = new List<string>();
	
	private bool isItemListQuery = false;
	private bool isSkuServiceStarted = false;
	private string iapGameCode;
	
	private Dictionary<string, string> itemPriceMap = new Dictionary<string, string>();
	
	public delegate void VerifyDelegate(bool bSuccess, int resultValue, string resultString);
	public delegate void ItemListDelegate();
	
	static RavenManager _instance = null;
	/// <summary>
	/// Returns the RavenManager found in the scene, or creates a new GameObject carrying one if
	/// none exists.
	/// </summary>
	public static RavenManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(RavenManager)) as RavenManager;
				if (_instance == null)
				{
					GameObject singleton = new GameObject("RavenManager", typeof(RavenManager));
					_instance = singleton.GetComponent<RavenManager>();
				}
			}
			return _instance;
		}
	}
	
	//-------------------------------------
	private void Awake()
	{
		// Keeps the manager alive across scene loads, so store and server callbacks still have a
		// live target.
		DontDestroyOnLoad(gameObject);

		iapGameCode = "goley";
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	//-----------------------------------------------
	public void OnCreateIAP(IAPResult result)
	{
		Debug.Log(string.Format("OnCreateIAP(). Res:{0}\n", result));
		
		// IAP 생성 성공 여부에 따라 성공 시 IAP 사용 가능
		if(result.isSuccess()) {
			isIAPCreated = true;
		}
	}
	
	/// <summary>
	/// Reports the failure at most once and then drops the delegate, so a later callback cannot
	/// report the same purchase again.
	/// </summary>
	void CallDelegateOnFailBuy(int resultCode)
	{
		waitPurchase = false;
		if(verifyDel != null)
		{
			verifyDel(false, resultCode, string.Empty);
		}
		verifyDel = null;
	}
	
	public void CreateIAP()
	{
		if(isIAPCreated)
		{
			return;
		}

		Debug.Log("CreateIAP().\n");
		// The store runs in sandbox mode unless NMConfiguration reports the zone "Real".
		bool isSandBox = true;
		string zone = NMConfiguration.GetZone();
		if(zone == "Real")
		{
			isSandBox = false;
		}

		IAP.createIAP(StoreType.GooglePlay, isSandBox, OnCreateIAP);

		// The SKU service starts, and the item list is requested, only once per instance, even if
		// CreateIAP runs again after a failed creation.
		if (!isSkuServiceStarted)
		{
			isSkuServiceStarted = true;
			IAP.startupSkuService(StoreType.GooglePlay, iapGameCode);
			RequestItemList(null);
		}
	}

	public void BuyItem(string itemcode, string friendID, int realIndex, VerifyDelegate del)
	{
		if (!isIAPCreated)
		{
			// Stores the delegate so that CallDelegateOnFailBuy has someone to report -2001 to.
			verifyDel = del;
			CallDelegateOnFailBuy(-2001);
			return;
		}
		
		Debug.Log("----------BuyItem()----------");
		
		// A second BuyItem while one is pending returns without calling del, so that caller gets
		// no callback at all.
		if(waitPurchase)
		{
			Debug.Log("\tWaiting purchase. itemcode : " + PID);
			return;
		}
		PID = itemcode;
		verifyDel = del;
		
		Debug.Log("\tStarting new itemcode : " + PID);
		
		//Request to game server
		purchaseList.Clear();
		// Both lists are reset so the verify request carries only this purchase's receipt.
		PurchasedItems.Clear();
		isPurchase = true;
		
		waitPurchase = true;

		// NetBuyItemResult continues the flow when the server answers.
		NetManager.Instance.BuyRealCashInitRequest(NetBuyItemResult, PID, friendID, realIndex);
	}
	
	/// <summary>
	/// Must follow NetBuyItemResult, because the store payment is opened with the mPurchaseData
	/// built there.
	/// </summary>
	public void OnInitialize(IAPResult result)
	{
		Debug.Log("----------OnInitialize()----------");
		// 구매 초기화 성공 여부에 따라 성공 시 구매 가능
		// 실때 시 에러코드에 따른 오류처리 (과금 불가능등)
		if(result.isSuccess())
		{
			// UI 에서 오픈마켓의 결제 UI가 출력 된다 accept 버튼을 누르면 구매 성공
			IAP.purchase(mPurchaseData.toJSONString(), mPurchaseData.getTransactionId(), OnPurchase);
		}
		else
		{
			Debug.Log("\tfailed");
			
			// waitPurchase is cleared here and again inside CallDelegateOnFailBuy.
			waitPurchase = false;
			CallDelegateOnFailBuy(result.getResponse());
		}
	}
	
	void NetBuyItemResult(bool success, int resultValue)
	{
		Debug.Log("----------NetBuyItemResult()----------");
		if(success)
		{
			Debug.Log("\tsuccess");
			Debug.Log("\tTID : " + TID);
			Debug.Log("\tPID : " + PID);
			Debug.Log("\tJSON : " + JsonResp);
			
			string playerId = NMSession.GetInstance().GetPlayerID();
			// The purchase data is built from the player id, the platform code and the JsonResp
			// field, and OnInitialize reuses it.
			mPurchaseData = new PurchaseData(playerId, this.mPlatformCode, this.JsonResp);
			IAP.initialize(mPurchaseData.getApplicationId(), OnInitialize);
		}
		else
		{
			Debug.Log("\tfailed");
			waitPurchase = false;
			CallDelegateOnFailBuy(resultValue);
		}
	}
	
	//-----------------------------
	public void OnPurchase(IAPResult result, Purchase purchase)
	{
		Debug.Log("----------OnPurchase()----------");
		if(result.isSuccess())
		{
			// The store purchase is kept so it can be consumed after the server verifies it.
			PurchasedItems.Add(purchase);
			VerifyPurchase(true, purchase.toJSONString());
		}
		else
		{
			Debug.Log("\tfailed");
			
			waitPurchase = false;
			CallDelegateOnFailBuy(result.getResponse());
		}
	}
	
	/// <summary>
	/// When bSuccess is false, nothing happens: waitPurchase stays set and the delegate is not
	/// called.
	/// </summary>
	public void VerifyPurchase(bool bSuccess, string response)
	{
		Debug.Log("----------VerifyPurchase1()----------");
		
		if(bSuccess)
		{
			NetmarbleLogManager.Instance.CashCharge( GameManager.Instance.nShopSelected_RealBuyingItemIndex,  GameManager.Instance.giftFriendID, response);

			// The receipt is appended, and the whole list is passed by ref to the verify request.
			purchaseList.Add(response);
			NetManager.Instance.BuyRealCashVerifyRequest(NetBuyRealCashVerifyResult, ref purchaseList);
		}
	}
	
	// Network Callback
	void NetBuyRealCashVerifyResult(bool success, int resultValue)
	{
		NetBuyRealCashVerifyResult(success, resultValue, string.Empty);
	}
	
	/// <summary>
	/// On success, refreshes the top bar and consumes the purchased items. In every case it clears
	/// waitPurchase and calls the delegate once.
	/// </summary>
	void NetBuyRealCashVerifyResult(bool success, int resultValue, string resultString)
	{
		Debug.Log("----------NetBuyRealCashVerifyResult()----------");
		
		if(success)
		{
			GameManager.Instance.UpdateTopBar();
		}
		
		if(success)
		{
			PurchaseConsumeItems();
		}
		waitPurchase = false;
		
		if(verifyDel != null)
		{
			verifyDel(success, resultValue, resultString);
		}
		verifyDel = null;
	}
	
	/// <summary>
	/// Consumes the remaining items whether or not the server call succeeded. The top bar refreshes
	/// only when success comes with a resultValue above 0.
	/// </summary>
	void NetRemainTransactionsResult(bool success, int resultValue)
	{
		Debug.Log("----------NetRemainTransactionsResult()----------");
		
		if(success)
		{
			Debug.Log("\tsuccess");
			// 서버의 응답에 따른 인게임 처리
			
			if(resultValue > 0)
			{
				GameManager.Instance.UpdateTopBar();
			}
		}
		
		RemainTransactionConsumeItems();
		
		waitPurchase = false;
		
		if(verifyDel != null)
		{
			verifyDel(success, resultValue, string.Empty);
		}
		verifyDel = null;
	}
	
	//--------------------------------
	public void OnConsumeItems(IAPResult result)
	{
		Debug.Log("----------OnConsumeItems()----------" + result);
	}
	
	private void PurchaseConsumeItems()
	{
		Debug.Log("----------PurchaseConsumeItems()----------");
		// Nothing is sent to the store when ConsumeData yields an empty list.
		ConsumeData consumeData = new ConsumeData(PurchasedItems, this.isPurchase, this.JsonVerifyResp);
		if(consumeData.getConsumeData().Count > 0)
		{
			IAP.consumeItems(consumeData.getConsumeData(), OnConsumeItems);
		}
	}
	
	//==RemainProcess
	#region "RemainProcess"
	public void OnGetRemainTransactions(IAPResult result, List<Purchase> purchases)
	{
		Debug.Log("----------OnGetRemainTransactions()----------" + result + " Rc:" + (purchases != null ? purchases.Count : 0));
		
		if(result.isSuccess())
		{
			if(purchases != null)
			{
				if( purchases.Count > 0 )
				{
					Debug.Log("purchases count : " + purchases.Count);
					
					// Blocks BuyItem until NetRemainTransactionsResult clears the flag.
					waitPurchase = true;
					
					RemainData remainData = new RemainData(purchases);
					// PurchasedItems is replaced by the list from RemainData. isPurchase is set to
					// false, so the later consume treats these items as remaining transactions.
					PurchasedItems = remainData.getRemainData();
					
					isPurchase = false;
					
					// Receipts are appended to purchaseList as it stands; only BuyItem clears that
					// list.
					for(int i=0; i<PurchasedItems.Count; i++)
					{
						purchaseList.Add(PurchasedItems[i].toJSONString());
					}
					
					// Request to game server
					NetManager.Instance.BuyRealCashVerifyRequest(NetRemainTransactionsResult, ref purchaseList);
				}
				else
				{
					// Whenever nothing needs verifying, or the store query failed, the delegate
					// gets the store's success flag, 0 and an empty string, and is then dropped.
					if(verifyDel != null)
					{
						verifyDel(result.isSuccess(), 0, string.Empty);
					}
					verifyDel = null;
				}
			}
			else
			{
				if(verifyDel != null)
				{
					verifyDel(result.isSuccess(), 0, string.Empty);
				}
				verifyDel = null;
			}
		}
		else
		{
			if(verifyDel != null)
			{
				verifyDel(result.isSuccess(), 0, string.Empty);
			}
			verifyDel = null;
		}
	}
	
	public void GetRemainTransactions(VerifyDelegate del)
	{
		if (!isIAPCreated)
		{
			verifyDel = del;
			CallDelegateOnFailBuy(-2001);
			return;
		}
		
		Debug.Log("----------GetRemainTransactions()----------");
		
		// While another flow is running, reports success with value 0 right away without querying
		// the store.
		if(waitPurchase)
		{
			if(del != null)
				del(true, 0, string.Empty);
			return;
		}
		
		verifyDel = del;
		IAP.getRemainTransactions(OnGetRemainTransactions);
	}
	
	private void RemainTransactionConsumeItems()
	{
		Debug.Log("----------RemainTransactionConsumeItems()----------");
		
		ConsumeData consumeData = new ConsumeData(PurchasedItems, isPurchase, this.JsonVerifyResp);
		if(consumeData.getConsumeData().Count > 0)
		{
			Debug.Log(string.Format("----------Consume {0} items----------", consumeData.getConsumeData().Count));
			IAP.consumeItems(consumeData.getConsumeData(), OnConsumeItems);
		}
	}
	#endregion
	
	public void RequestItemList(ItemListDelegate del)
	{
		// While a query is already running, a new delegate is called at once rather than queued,
		// and itemListDel keeps the first caller.
		if(isItemListQuery)
		{
			if(del != null)
			{
				del();
			}
			return;
		}
		
		Debug.Log(string.Format("---------- skuList ----------"));
		
		isItemListQuery = true;
		itemListDel = del;
		
		SkuData skuParam = new SkuData(iapGameCode);
		skuParam.setStoreType(StoreType.GooglePlay);
		
		Debug.Log(string.Format("---------- skuParam {0} ----------", skuParam.toJSONString()));
		
		IAP.skuList(skuParam.toJSONString(), OnSkuList);
	}
	
	public void OnSkuList(IAPResult result, List<IAPSku> skulist)
	{
		Debug.Log(string.Format("---------- OnSkuList {0} {1}----------", result.getResponse(), result.getMessage()));
		
		if(result.isSuccess()) 
		{
			if(skulist != null) 
			{
				for(int i=0; i<skulist.Count; i++)
				{
					IAPSku sku = skulist[i];
					try
					{
						string iapItemCode = sku.getProductId();
						string currencyCode = sku.getCurrencyCd();
						string amount = sku.getAmount();
						
						// Strips one trailing zero fraction. For example, "1200.00" fails the ".0"
						// and ",0" checks, matches ".00", and becomes "1200". Replace removes
						// every occurrence of the matched text, not only the final one.
						if(amount.EndsWith(".0"))
						{
							amount = amount.Replace(".0", string.Empty);
						}
						if(amount.EndsWith(",0"))
						{
							amount = amount.Replace(",0", string.Empty);
						}
						if(amount.EndsWith(".00"))
						{
							amount = amount.Replace(".00", string.Empty);
						}
						if(amount.EndsWith(",00"))
						{
							amount = amount.Replace(",00", string.Empty);
						}
						
						string displayAmount = string.Format("{0} {1}", currencyCode, amount);
						
						// Add throws on a product id that is already in the map. The catch then
						// skips that SKU, so the first stored price stays.
						itemPriceMap.Add(sku.getProductId(), displayAmount);
						
						Debug.Log(string.Format("item : {0} code : {1} amount {2}", iapItemCode, currencyCode, amount));
					}
					catch(Exception)
					{
					}
				}
			}
		}
		
		// The flag is cleared and the delegate is called even when the query failed.
		isItemListQuery = false;
		
		if(itemListDel != null)
		{
			itemListDel();
		}
		itemListDel = null;
	}
	
	/// <summary>
	/// For an unknown id, this returns false and displayAmount is null.
	/// </summary>
	public bool GetItemDisplayAmount(string itemid, out string displayAmount)
	{
		if(itemPriceMap.TryGetValue(itemid, out displayAmount))
		{
			return true;
		}
		return false;
	}
}
