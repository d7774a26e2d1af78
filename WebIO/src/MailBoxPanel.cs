/*
 * Runs a four-tab lobby mail box (notice, gift, social, revenge) whose three mail tabs are filled
 * by splitting GameManager.Instance.mailInfoList into per-tab lists by post code and item type.
 * Opening the panel sets a flag so that the next gift, social or revenge tab shown sends
 * LoadPostBoxRequest, and NetLoadPostBoxResult rebuilds the lists and draws that tab. Each tab
 * reuses six pooled row objects that Update moves and refills as its draggable panel scrolls;
 * sender profile textures load on demand and are cached on the MailInfo objects. Claiming mail
 * first checks client-side caps against a simulated inventory, then sends mail indices twenty at a
 * time through RecvPostItemRequest, chaining batches from NetRecvPostItemResult while ReceiveList
 * totals the rewards for the result popups. After social points arrive, popup one can offer to
 * send points back to the senders, driven by configSocialAnswerType and the queued friend id
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ChaGuPacketLib.PktStruct;

/// <summary>
/// Every public field is an inspector reference. InitData, reached through OpenMailBoxPanel, must
/// run before the scroll code and popup two are used, because it captures the base row positions
/// and builds the popup card pools.
/// </summary>
public class MailBoxPanel : MonoBehaviour {

	public UIPanel mainPanel;
	public MainLobby mainLobby;

	public GameObject noticeTabParentObj;
	public GameObject giftTabParentObj;
	public GameObject socialTabParentObj;
	public GameObject revengeTabParentObj;

	public UISprite noticeButtonSprite;
	public UISprite giftButtonSprite;
	public UISprite socialButtonSprite;
	public UISprite revengeButtonSprite;

	public UIButton noticeTabButton;
	public UIButton giftTabButton;
	public UIButton socialTabButton;
	public UIButton revengeTabButton;

	/// <summary>
	/// Current tab: 0 notice, 1 gift, 2 social, 3 revenge. It keeps its value between openings, so
	/// OpenMailBoxPanel reopens the last tab, and the first opening shows the social tab.
	/// </summary>
	private int showTab				= 2;

	/// <summary>
	/// Set by the matching Init*Tab method so that the row height, scroll index reset and scroll
	/// base Y are captured only the first time a tab is built.
	/// </summary>
	private bool bInitNotice		= false;
	private bool bInitGift			= false;
	private bool bInitSocial		= false;
	private bool bInitRevenge		= false;

	/// <summary>
	/// Makes InitData run once, so the popup card pools are not instantiated again on later
	/// openings.
	/// </summary>
	private bool bInitData			= false;
	/// <summary>
	/// Set by every OpenMailBoxPanel call and cleared by the first ShowGiftTab, ShowSocialTab or
	/// ShowRevengeTab that follows, which then hides its content and sends LoadPostBoxRequest.
	/// ShowNoticeTab leaves it set.
	/// </summary>
	private bool bNeedRequestMailList = false;

	/// <summary>
	/// Turned on with sendEffectObj while a post box, claim or social point request is in flight,
	/// and turned off by the result handlers or by a claim that sends nothing.
	/// </summary>
	public GameObject colliderBoxObj;

	// Notice
	private int noticeScrollIndex			= 0;
	/// <summary>
	/// Mail indices sent in the current RecvPostItemRequest, passed by ref. The get-all paths cap
	/// it at 20 and move the rest into reserveSendMailList.
	/// </summary>
	private List<long> sendMailList			= new List<long>();
	/// <summary>
	/// Mail indices waiting for later batches. NetRecvPostItemResult drains it 20 at a time, and
	/// ReceiveList opens the result popup only once it is empty.
	/// </summary>
	private List<long> reserveSendMailList	= new List<long>();

	public GameObject noticeDummyObj;
	public GameObject[] noticeListObj;
	public GameObject[] eventSprite;
	public GameObject[] noticeSprite;
	public UILabel[] noticeLabel;

	public UIDraggablePanel noticeDraggablePanel;
	public BoxCollider noticeScrollBoxCollider;
	/// <summary>
	/// Local Y of the draggable panel when the tab was first built. The scroll offset is measured
	/// from this value.
	/// </summary>
	private float noticeScrollBaseY			= 0f;
	/// <summary>
	/// Row height in panel units. It stays 0 until InitNoticeTab sets it to 105, which is why the
	/// scroll math must wait for the Init call.
	/// </summary>
	private float noticeOffsetY				= 0f;
	/// <summary>
	/// Local position of the first pooled row, captured in InitData. A row showing entry i is
	/// placed at this Y minus i times the row height, and hidden rows are parked back here.
	/// </summary>
	private Vector3 baseNoticeObjPos		= Vector3.zero;

	// Gift
	public GameObject giftNoticeObj;
	public UILabel giftNoticeLabel;
	private int giftScrollIndex					= 0;
	private Vector3 baseGiftObjPos				= Vector3.zero;

	public GameObject giftDummyObj;
	public UILabel giftMailCountLabel;
	public GameObject[] giftListObj;
	public UITexture[] giftProfileTexture;
	public GameObject[] giftProfileTextureCoverObj;
	public GameObject[] giftGmSpriteObj;
	public UISprite[] giftEmblemSprite;
	public UISprite[] giftTypeSprite;
	public GameObject[] giftBackgroundSprite1;
	public GameObject[] giftBackgroundSprite2;
	public UILabel[] giftLabel1;
	public UILabel[] giftLabel2;
	public UILabel[] giftExpireDateLabel;

	public UIDraggablePanel giftDraggablePanel;
	public BoxCollider giftScrollBoxCollider;
	private float giftScrollBaseY			= 0f;
	private float giftOffsetY				= 0f;

	public UIButton giftAllReceivePostButton;
	public GameObject giftNoMessageObj;

	//소셜
	public GameObject socialNoticeObj;
	public UILabel socialNoticeLabel;
	private int socialScrollIndex			= 0;
	private Vector3 baseSocialObjPos		= Vector3.zero;

	public GameObject socialDummyObj;
	public UILabel socialMailCountLabel;
	public GameObject[] socialListObj;
	public UITexture[] socialProfileTexture;
	public GameObject[] socialProfileTextureCoverObj;
	public GameObject[] socialGmSpriteObj;
	public UISprite[] socialEmblemSprite;
	public UISprite[] socialTypeSprite;
	public GameObject[] socialBackgroundSprite1;
	public GameObject[] socialBackgroundSprite2;
	public UILabel[] socialLabel1;
	public UILabel[] socialLabel2;
	public UILabel[] socialExpireDateLabel;

	public UIDraggablePanel socialDraggablePanel;
	public BoxCollider socialScrollBoxCollider;
	private float socialScrollBaseY			= 0f;
	private float socialOffsetY				= 0f;

	public UIButton socialAllReceivePostButton;
	public GameObject socialNoMessageObj;

	//보복
	public GameObject revengeNoticeObj;
	public UILabel revengeNoticeLabel;
	private int revengeScrollIndex			= 0;
	private Vector3 baseRevengeObjPos		= Vector3.zero;

	public GameObject revengeDummyObj;
	public UILabel revengeMailCountLabel;
	public GameObject[] revengeListObj;
	public UITexture[] revengeProfileTexture;
	public GameObject[] revengeProfileTextureCoverObj;
	public GameObject[] revengeGmSpriteObj;
	public UISprite[] revengeEmblemSprite;
	public UISprite[] revengeTypeSprite;
	public GameObject[] revengeBackgroundSprite1;
	public GameObject[] revengeBackgroundSprite2;
	public UILabel[] revengeLabel1;
	public UILabel[] revengeLabel2;
	public UILabel[] revengeExpireDateLabel;

	public UIDraggablePanel revengeDraggablePanel;
	public BoxCollider revengeScrollBoxCollider;
	private float revengeScrollBaseY		= 0f;
	private float revengeOffsetY			= 0f;

	public UIButton revengeAllReceivePostButton;
	public GameObject revengeNoMessageObj;

	/// <summary>
	/// Working copy of the item inventory used to simulate whether claimed items still fit.
	/// MakeTempInventory fills it, IsFullAddItemTempInventory changes it, and ClearTempInventory
	/// empties it after each check.
	/// </summary>
	private List<GameManager.ItemCardInfo> tempInventory = new List<GameManager.ItemCardInfo>();

	//<서버에서 받아오는 타입>
	private List<GameManager.MailInfo> revengeMailList = new List<GameManager.MailInfo>();
	/// <summary>
	/// These three lists hold references to the same MailInfo objects as
	/// GameManager.Instance.mailInfoList, so a tempSaveTexture cached through a tab list is also
	/// visible from the shared list that ClickCloseButton clears.
	/// </summary>
	private List<GameManager.MailInfo> socialMailList = new List<GameManager.MailInfo>();
	private List<GameManager.MailInfo> giftMailList = new List<GameManager.MailInfo>();
	//</서버에서 받아오는 타입>

	// Popup1
	public GameObject popupPanelObj1;
	/// <summary>
	/// Popup one is a text message with OK and an optional Cancel; popup two shows received cards
	/// three per page.
	/// </summary>
	public GameObject popupPanelObj2;
	public GameObject popupPanel2_CardParentObj;
	public UILabel popupPanel1_Label;

	public GameObject popupPanel1_OkButtonParentObj;
	public UIButton popupPanel1_OkButton;
	public UIButton popupPanel1_CancelButton;
	private Vector3 basePopupOkButtonPos		= Vector3.zero;

	// Popup2
	public UILabel popupPanel2_Label1;
	public UILabel popupPanel2_Label2;
	/// <summary>
	/// Received rewards for popup two. The key is an item or card code; the value is the remaining
	/// count for item cards or the unique ID for player cards, as filled by ReceiveList.
	/// </summary>
	private List<KeyValuePair<int, long>> receiveItemList = new List<KeyValuePair<int, long>>();
	/// <summary>
	/// Three item cards and three player cards created in InitData. Each of the three page slots
	/// shows one of the two kinds and hides the other.
	/// </summary>
	private ItemCardBase[] popupPanel2_ItemCard;
	private CardBaseGlobal[] popupPanel2_PlayerCard;
	/// <summary>
	/// Centre of the popup two card row, (0, -50, 0) after InitData. receiveCardOffsetX, 170, is
	/// the gap between card centres.
	/// </summary>
	private Vector3 receiveCenterCardPos		= Vector3.zero;
	public GameObject popupPanel2_LeftButtonObj;
	public GameObject popupPanel2_RightButtonObj;
	/// <summary>
	/// Page shown in popup two, -1 until OpenPopup2 sets it to 0.
	/// </summary>
	private int popup2PageIndex				= -1;

	private float receiveCardOffsetX			= 0f;
	public GameObject sendEffectObj;

	/// <summary>
	/// Claim totals added up by ReceiveList across batches and reset by ClearAllInfo before each
	/// new claim. totalSendMailCount picks the singular or plural result text.
	/// </summary>
	private int totalSendMailCount			= 0;
	private long receiveTotalGold			= 0;
	private int receiveTotalCash			= 0;
	private int receiveTotalSocial			= 0;
	private int receiveTotalItemCount		= 0;

	//Revenge FriendlyMatch Popup
	public GameObject popupPanel_revengeFriendlyMatch;
	public UILabel popupPanel_revengeFriendlyMatch_teampowerLabel;
	public UILabel popupPanel_revengeFriendlyMatch_msg;
	public UITexture popupPanel_revengeFriendlyMatch_ProfileTexture;
	public UISprite popupPanel_revengeFriendlyMatch_EmblemSprite;
	/// <summary>
	/// Revenge mail picked in GetRevengeItem; ClickRevengeFriendlyMatch reads its sender ID and
	/// profile URL to start the match.
	/// </summary>
	private GameManager.MailInfo selectRevengeFriendlyMatchInfo = null;

	void Start() {
	}

	/// <summary>
	/// Clears the GameManager back reference only while it still points at this instance, and skips
	/// the GameManager access entirely when GameManager.destroyThis is set.
	/// </summary>
	void OnDestroy() {
		if(GameManager.destroyThis == false) {
			if(GameManager.Instance.mailBoxPanel == this)
				GameManager.Instance.mailBoxPanel = null;
		}
	}

	/// <summary>
	/// Only the visible tab's scroll is checked each frame. Each Update*Scroll returns early while
	/// its top row index is unchanged, so an idle panel only does a division per frame.
	/// </summary>
	void Update() {
		if(noticeTabParentObj.activeSelf)
			UpdateNoticeScroll();
		else if(giftTabParentObj.activeSelf)
			UpdateGiftScroll();
		else if(socialTabParentObj.activeSelf)
			UpdateSocialScroll();
		else if(revengeTabParentObj.activeSelf)
			UpdateRevengeScroll();
	}

	/// <summary>
	/// One-time setup: hides the notice tab button, registers the panel with GameManager, and
	/// builds the three item and three player cards for popup two at the card centre with fixed
	/// scales. It also records the first row position of each tab, which every later row placement
	/// is measured from.
	/// </summary>
	void InitData() {
		if(bInitData) return;
		bInitData = true;

		noticeTabButton.gameObject.SetActive(false);

		GameManager.Instance.mailBoxPanel = this;
		receiveCenterCardPos = new Vector3(0, -50, 0);
		receiveCardOffsetX = 170;

		popupPanel2_ItemCard	= new ItemCardBase[3];
		popupPanel2_PlayerCard	= new CardBaseGlobal[3];
		GameObject itemCardBaseObj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
		GameObject cardBaseObj = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
		for(int index = 0;index < 3;index++) {
			GameObject itemCardObj = Instantiate(itemCardBaseObj) as GameObject;
			GameObject playerCardObj = Instantiate(cardBaseObj) as GameObject;
			itemCardObj.transform.parent = popupPanel2_CardParentObj.transform;
			itemCardObj.transform.localPosition = receiveCenterCardPos;
			itemCardObj.transform.localScale = new Vector3(0.65f, 0.65f, 1);
			itemCardObj.transform.localRotation = Quaternion.identity;

			playerCardObj.transform.parent = popupPanel2_CardParentObj.transform;
			playerCardObj.transform.localPosition = receiveCenterCardPos;
			playerCardObj.transform.localScale = new Vector3(0.67f, 0.67f, 1);
			playerCardObj.transform.localRotation = Quaternion.identity;

			popupPanel2_ItemCard[index] = itemCardObj.GetComponent<ItemCardBase>();
			popupPanel2_PlayerCard[index] = playerCardObj.GetComponent<CardBaseGlobal>();
		}

		basePopupOkButtonPos	= popupPanel1_OkButtonParentObj.transform.localPosition;
		baseNoticeObjPos		= noticeListObj[0].transform.localPosition;
		baseGiftObjPos			= giftListObj[0].transform.localPosition;
		baseSocialObjPos		= socialListObj[0].transform.localPosition;
		baseRevengeObjPos		= revengeListObj[0].transform.localPosition;
	}

	/// <summary>
	/// Rebuilds nothing by itself: it sets the request flag and reopens the last tab, and the Show
	/// method for a mail tab then issues the post box request before the panel is activated.
	/// </summary>
	public void OpenMailBoxPanel() {
		InitData();
		bNeedRequestMailList = true;

		if(showTab == 0)
			ShowNoticeTab();
		else if(showTab == 1)
			ShowGiftTab();
		else if(showTab == 2)
			ShowSocialTab();
		else if(showTab == 3)
			ShowRevengeTab();
			
		gameObject.SetActive(true);
	}

	/// <summary>
	/// The "n / 100" count label is written only for the visible tab, but the badge and no-message
	/// objects are set for all three mail lists. It runs again during loading, so it then shows the
	/// counts from the previous load.
	/// </summary>
	void UpdateMailCount() {
		if(showTab == 1) {
			giftMailCountLabel.text = string.Format("{0} / 100", giftMailList.Count);
		}
		else if(showTab == 2) {
			socialMailCountLabel.text = string.Format("{0} / 100", socialMailList.Count);
		}
		else if(showTab == 3) {
			revengeMailCountLabel.text = string.Format("{0} / 100", revengeMailList.Count);
		}

		if(revengeMailList.Count > 0) {
			revengeNoticeLabel.text = revengeMailList.Count.ToString();
			revengeNoticeLabel.gameObject.SetActive(true);
			revengeNoticeObj.SetActive(true);
			revengeNoMessageObj.SetActive(false);
		}
		else {
			revengeNoticeLabel.gameObject.SetActive(false);
			revengeNoticeObj.SetActive(false);
			revengeNoMessageObj.SetActive(true);
		}

		if(socialMailList.Count > 0) {
			socialNoticeLabel.text = socialMailList.Count.ToString();
			socialNoticeLabel.gameObject.SetActive(true);
			socialNoticeObj.SetActive(true);
			socialNoMessageObj.SetActive(false);
		}
		else {
			socialNoticeLabel.gameObject.SetActive(false);
			socialNoticeObj.SetActive(false);
			socialNoMessageObj.SetActive(true);
		}

		if(giftMailList.Count > 0) {
			giftNoticeLabel.text = giftMailList.Count.ToString();
			giftNoticeLabel.gameObject.SetActive(true);
			giftNoticeObj.SetActive(true);
			giftNoMessageObj.SetActive(false);
		}
		else {
			giftNoticeLabel.gameObject.SetActive(false);
			giftNoticeObj.SetActive(false);
			giftNoMessageObj.SetActive(true);
		}
	}

	/// <summary>
	/// Order decides the tab: the four listed post codes go to revenge first, then mails whose item
	/// is a SOCIAL_POINT item go to social, and everything else, including unknown item codes, goes
	/// to gift. A mail with one of those post codes that carries social points therefore lands in
	/// revenge. All four tabs' scroll extents are refreshed afterwards.
	/// </summary>
	void RefreshMailList() {
		revengeMailList.Clear();
		socialMailList.Clear();
		giftMailList.Clear();

		for(int index = 0;index < GameManager.Instance.mailInfoList.Count;index++) {
			GameManager.MailInfo mailInfo = GameManager.Instance.mailInfoList[index];
			GameManager.BaseItemCard item_base = GameManager.Instance.GetBaseItemCard(mailInfo.giftItemCode);
			if(mailInfo.postCode == "G030" || mailInfo.postCode == "G031" || mailInfo.postCode == "G046" || mailInfo.postCode == "G511") {
				revengeMailList.Add(mailInfo);
			}
			else if(item_base != null && item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT) {
				socialMailList.Add(mailInfo);
			}
			else {
				giftMailList.Add(mailInfo);
			}
		}

		RefreshNoticeTabInfo();
		RefreshGiftTabInfo();
		RefreshSocialTabInfo();
		RefreshRevengeTabInfo();
	}

	/// <summary>
	/// Unlike the mail tabs, the notice tab neither consumes the request flag nor loads anything;
	/// notice entries come from GameManager.Instance.noticeInfoList as they are.
	/// </summary>
	void ShowNoticeTab() {
		showTab = 0;
		if(bInitNotice == false) {
			InitNoticeTab();
		}

		noticeButtonSprite.spriteName = "Popup_but_tap_001_01";
		giftButtonSprite.spriteName = "Popup_but_tap_001_02";
		socialButtonSprite.spriteName = "Popup_but_tap_001_02";
		revengeButtonSprite.spriteName = "Popup_but_tap_001_02";

		// The selected tab's button is disabled so clicking it again does not rerun the Show
		// method.
		noticeTabButton.isEnabled = false;
		giftTabButton.isEnabled = true;
		socialTabButton.isEnabled = true;
		revengeTabButton.isEnabled = true;

		noticeTabParentObj.SetActive(true);
		giftTabParentObj.SetActive(false);
		socialTabParentObj.SetActive(false);
		revengeTabParentObj.SetActive(false);
	}

	/// <summary>
	/// Has two paths. With a pending request the content stays hidden behind the loading objects
	/// and NetLoadPostBoxResult shows it later; otherwise the tab is built once and shown straight
	/// away from the current lists.
	/// </summary>
	void ShowGiftTab() {
		showTab = 1;

		noticeButtonSprite.spriteName = "Popup_but_tap_001_02";
		giftButtonSprite.spriteName = "Popup_but_tap_001_01";
		socialButtonSprite.spriteName = "Popup_but_tap_001_02";
		revengeButtonSprite.spriteName = "Popup_but_tap_001_02";

		noticeTabButton.isEnabled = true;
		giftTabButton.isEnabled = false;
		socialTabButton.isEnabled = true;
		revengeTabButton.isEnabled = true;

		noticeTabParentObj.SetActive(false);
		socialTabParentObj.SetActive(false);
		revengeTabParentObj.SetActive(false);

		if(bNeedRequestMailList) {
			giftTabParentObj.SetActive(false);
			colliderBoxObj.SetActive(true);
			sendEffectObj.SetActive(true);

			// Counts are updated before the request goes out, so the badges show the previous
			// lists until the response arrives.
			UpdateMailCount();
			bNeedRequestMailList = false;
			NetManager.Instance.LoadPostBoxRequest(NetLoadPostBoxResult);
		}
		else {
			if(bInitGift == false)
				InitGiftTab();
			giftTabParentObj.SetActive(true);
			colliderBoxObj.SetActive(false);
			sendEffectObj.SetActive(false);

			UpdateMailCount();
		}
	}

	/// <summary>
	/// Unlike the gift and revenge tabs, the non-request path calls InitSocialTab on every switch,
	/// which reruns RefreshSocialTabInfo; UpdateSocialScroll then returns early if the top row
	/// index has not changed.
	/// </summary>
	void ShowSocialTab() {
		showTab = 2;

		noticeButtonSprite.spriteName = "Popup_but_tap_001_02";
		giftButtonSprite.spriteName = "Popup_but_tap_001_02";
		socialButtonSprite.spriteName = "Popup_but_tap_001_01";
		revengeButtonSprite.spriteName = "Popup_but_tap_001_02";

		noticeTabButton.isEnabled = true;
		giftTabButton.isEnabled = true;
		socialTabButton.isEnabled = false;
		revengeTabButton.isEnabled = true;

		noticeTabParentObj.SetActive(false);
		giftTabParentObj.SetActive(false);
		revengeTabParentObj.SetActive(false);

		if(bNeedRequestMailList) {
			socialTabParentObj.SetActive(false);
			colliderBoxObj.SetActive(true);
			sendEffectObj.SetActive(true);

			UpdateMailCount();
			bNeedRequestMailList = false;
			NetManager.Instance.LoadPostBoxRequest(NetLoadPostBoxResult);
		}
		else {
			InitSocialTab();
			socialTabParentObj.SetActive(true);
			colliderBoxObj.SetActive(false);
			sendEffectObj.SetActive(false);

			UpdateMailCount();
		}
	}

	/// <summary>
	/// Same two-path flow as ShowGiftTab, using the revenge list and objects.
	/// </summary>
	void ShowRevengeTab() {
		showTab = 3;

		noticeButtonSprite.spriteName = "Popup_but_tap_001_02";
		giftButtonSprite.spriteName = "Popup_but_tap_001_02";
		socialButtonSprite.spriteName = "Popup_but_tap_001_02";
		revengeButtonSprite.spriteName = "Popup_but_tap_001_01";

		noticeTabButton.isEnabled = true;
		giftTabButton.isEnabled = true;
		socialTabButton.isEnabled = true;
		revengeTabButton.isEnabled = false;

		noticeTabParentObj.SetActive(false);
		giftTabParentObj.SetActive(false);
		socialTabParentObj.SetActive(false);

		if(bNeedRequestMailList) {
			revengeTabParentObj.SetActive(false);
			colliderBoxObj.SetActive(true);
			sendEffectObj.SetActive(true);

			UpdateMailCount();
			bNeedRequestMailList = false;
			NetManager.Instance.LoadPostBoxRequest(NetLoadPostBoxResult);
		}
		else {
			if(bInitRevenge == false)
				InitRevengeTab();
			revengeTabParentObj.SetActive(true);
			colliderBoxObj.SetActive(false);
			sendEffectObj.SetActive(false);

			UpdateMailCount();
		}
	}

	/// <summary>
	/// On success it rebuilds the lists and sets the visible tab's scroll index to -1 so that the
	/// Init call redraws the rows even when the top row index is the same as before. On failure the
	/// method does nothing, so the tab content stays hidden with the loading objects as the Show
	/// method left them.
	/// </summary>
	void NetLoadPostBoxResult(bool bSuccess, int resultValue) {
		if(bSuccess) {
			RefreshMailList();

			colliderBoxObj.SetActive(false);
			sendEffectObj.SetActive(false);

			if(showTab == 1) {
				giftScrollIndex = -1;
				giftTabParentObj.SetActive(true);
				InitGiftTab();
			}
			else if(showTab == 2) {
				socialScrollIndex = -1;
				socialTabParentObj.SetActive(true);
				InitSocialTab();
			}
			else if(showTab == 3) {
				revengeScrollIndex = -1;
				revengeTabParentObj.SetActive(true);
				InitRevengeTab();
			}
			
			UpdateMailCount();
			// The lobby's new-mail marker, the come-back user post info and the lobby popups are
			// refreshed only after a successful load.
			mainLobby.UpdateSubMenuBtnNewEffect();
			GameManager.Instance.UpdateComeBackUserPostInfo();
			mainLobby.ShowPopups();
		}
	}

	#region [알림] Notice
	/// <summary>
	/// Setup runs the first time; after that a call only refreshes the scroll extent and the
	/// visible rows.
	/// </summary>
	void InitNoticeTab() {
		if(bInitNotice == false) {
			bInitNotice			= true;
			noticeOffsetY		= 105;
			noticeScrollIndex	= -1;
			noticeScrollBaseY	= noticeDraggablePanel.gameObject.transform.localPosition.y;
		}
		RefreshNoticeTabInfo();
		UpdateNoticeScroll();
	}

	/// <summary>
	/// The dummy object's Y scale sets the scrollable height: at least 471, otherwise the count
	/// times the row height. Three notices give 315, so 471 is used; ten give 1050. The scroll
	/// collider is made twice that height.
	/// </summary>
	void RefreshNoticeTabInfo() {
		float scrollMax = Mathf.Max(471, GameManager.Instance.noticeInfoList.Count * noticeOffsetY);
		noticeDummyObj.transform.localScale = new Vector3(1, scrollMax, 1);
		noticeScrollBoxCollider.size = new Vector3(noticeScrollBoxCollider.size.x, noticeDummyObj.transform.localScale.y * 2.0f, noticeScrollBoxCollider.size.z);
	}

	/// <summary>
	/// Maps the drag offset to the first visible entry. The cast truncates toward zero: an offset
	/// of 230 gives 230 / 105 = 2, while -50 gives 0, so only dragging above the top by a full row
	/// height returns early.
	/// </summary>
	void UpdateNoticeScroll() {
		float pos = noticeDraggablePanel.gameObject.transform.localPosition.y - noticeScrollBaseY;
		int index = (int)(pos / noticeOffsetY);

		if(index < 0) return;

		index = Mathf.Abs(index);
		// Clamps so six rows can stay filled near the end: with 8 entries a top index of 4 becomes
		// 2; with fewer than six entries it becomes 0.
		if((index + 6) > GameManager.Instance.noticeInfoList.Count) {
			index = Mathf.Max(0, GameManager.Instance.noticeInfoList.Count - 6);
		}

		// The early return keeps the per-frame Update cheap; callers that need a forced redraw set
		// the scroll index to -1 first.
		if(index == noticeScrollIndex) return;
		noticeScrollIndex = index;

		for(int index2 = 0;index2 < 6;index2++) {
			if((index2 + index) < GameManager.Instance.noticeInfoList.Count) {
				int noticeInfoIndex = index2 + index;

				GameManager.NoticeInfo noticeInfo = GameManager.Instance.noticeInfoList[noticeInfoIndex];
				
				noticeListObj[index2].SetActive(true);
				// Rows are placed by absolute entry index, so the six pooled rows move down the
				// content as it scrolls instead of staying fixed.
				noticeListObj[index2].transform.localPosition = new Vector3(baseNoticeObjPos.x, baseNoticeObjPos.y - noticeInfoIndex * noticeOffsetY, baseNoticeObjPos.z);
				// A notice type of 0 shows the event sprite; any other type shows the notice
				// sprite.
				if(noticeInfo.type == 0) {
					eventSprite[index2].SetActive(true);
					noticeSprite[index2].SetActive(false);
				}
				else {
					noticeSprite[index2].SetActive(true);
					eventSprite[index2].SetActive(false);
				}
				noticeLabel[index2].text = noticeInfo.title;
			}
			else {
				// Rows past the end of the list are hidden and parked at the base position.
				noticeListObj[index2].SetActive(false);
				noticeListObj[index2].transform.localPosition = baseNoticeObjPos;
			}
		}
		// Refreshes the main panel after the rows have changed.
		mainPanel.Refresh();
	}
	#endregion

	#region [선물] Gift
	/// <summary>
	/// Same one-time setup as InitNoticeTab, using the gift list and objects.
	/// </summary>
	void InitGiftTab() {
		if(bInitGift == false) {
			bInitGift			= true;
			giftOffsetY			= 105;
			giftScrollIndex		= -1;
			giftScrollBaseY		= giftDraggablePanel.gameObject.transform.localPosition.y;
		}
		RefreshGiftTabInfo();
		UpdateGiftScroll();
	}

	/// <summary>
	/// Same extent rule as the notice tab, based on giftMailList.Count: at least 471, else count
	/// times 105.
	/// </summary>
	void RefreshGiftTabInfo() {
		float scrollMax = Mathf.Max(471, giftMailList.Count * giftOffsetY);
		giftDummyObj.transform.localScale = new Vector3(1, scrollMax, 1);
		giftScrollBoxCollider.size = new Vector3(giftScrollBoxCollider.size.x, giftDummyObj.transform.localScale.y * 2.0f, giftScrollBoxCollider.size.z);
	}
	
	/// <summary>
	/// Same top-index rule as UpdateNoticeScroll, clamped against giftMailList.Count. A redraw also
	/// drops cached profile textures for mails far from the visible rows.
	/// </summary>
	void UpdateGiftScroll() {
		float pos = giftDraggablePanel.gameObject.transform.localPosition.y - giftScrollBaseY;
		int index = (int)(pos / giftOffsetY);

		if(index < 0) return;

		index = Mathf.Abs(index);
		if((index + 6) > giftMailList.Count) {
			index = Mathf.Max(0, giftMailList.Count - 6);
		}

		if(index == giftScrollIndex) return;

		// texture offscreen clear
		int offscreen_from		= index - 6;
		int offscreen_to		= index + 5 + 6;
		for(int index2 = 0;index2 < giftMailList.Count;index2++) {
			if(index2 >= offscreen_from && index2 <= offscreen_to) continue;

			GameManager.MailInfo mail = giftMailList[index2] as GameManager.MailInfo;
			mail.tempSaveTexture = null;
		}

		giftScrollIndex = index;

		for(int index2 = 0;index2 < 6;index2++) {
			if((index2 + index) < giftMailList.Count) {
				int mailIndex = index2 + index;

				GameManager.MailInfo mail = giftMailList[mailIndex];

				giftListObj[index2].SetActive(true);
				giftListObj[index2].transform.localPosition = new Vector3(baseGiftObjPos.x, baseGiftObjPos.y - mailIndex * giftOffsetY, baseGiftObjPos.z);

				// Sender type 0 uses text 610 with the shortened sender nickname; type 1 uses the
				// post-reason message for the post code. Any other value leaves the pooled row's
				// earlier text in place.
				if(mail.senderType == 0) {
					giftLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(610), GameManager.Instance.ChangeShortName(mail.senderKakaoNickName));
				}
				else if(mail.senderType == 1) {
					giftLabel1[index2].text = GameManager.Instance.GetPostReasonMessage(mail.postCode);
				}

				// Item code ranges decide the lookup: 100000000 to 199999999 uses the player card
				// table, 200000000 to 299999999 the manager table, other positive codes the base
				// item table, and zero or below shows the attendance text 625 and sprite.
				if(mail.giftItemCode >= 100000000 && mail.giftItemCode < 200000000) {
					giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon06";
					GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable(mail.giftItemCode);
					if(playerCard != null) {
						if(mail.senderType == 0) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(611), playerCard.targetName);
						}
						else if(mail.senderType == 1) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(612), playerCard.targetName);
						}
					}
				}
				else if(mail.giftItemCode >= 200000000 && mail.giftItemCode < 300000000) {
					giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon06";
					GameManager.ManagerCardTable managerCard = GameManager.Instance.GetManagerTableData(mail.giftItemCode);
					if(managerCard != null) {
						if(mail.senderType == 0) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(613), managerCard.name);
						}
						else if(mail.senderType == 1) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(614), managerCard.name);
						}
					}
				}
				else if(mail.giftItemCode > 0) {
					GameManager.BaseItemCard item_base = GameManager.Instance.GetBaseItemCard(mail.giftItemCode);
					if(item_base != null)
					switch(item_base.baseItemType) {
					case GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK:
					case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
					case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
					case GameManager.BaseItemCard.ITEM_TYPE.MASK:
					case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:
					case GameManager.BaseItemCard.ITEM_TYPE.BOOST:
						// Item code 30017 gets text 643 with only the item name and no count,
						// whatever the sender type.
						if(mail.giftItemCode == 30017) {
							giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon06";
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(643), item_base.GetItemName());
						}
						else {
							giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon06";
							if(mail.senderType == 0) {
								giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(615), item_base.GetItemName(), mail.giftItemCount);
							}
							else if(mail.senderType == 1) {
								giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(616), item_base.GetItemName(), mail.giftItemCount);
							}
						}
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.GOLD:
						giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon03";
						if(mail.senderType == 0) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(617), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(618), mail.giftItemCount);
						}
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.CASH:
						giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon04";
						if(mail.senderType == 0) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(619), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(620), mail.giftItemCount);
						}
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT:
						giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon02";
						if(mail.senderType == 0) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(621), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(622), mail.giftItemCount);
						}
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT:
						giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon01";
						if(mail.senderType == 0) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(623), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(624), mail.giftItemCount);
						}
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET:
						giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon09";
						if(mail.senderType == 0) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(639), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(640), mail.giftItemCount);
						}
						break;

					default:
						if(mail.senderType == 0) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(615), item_base.GetItemName(), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							giftLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(616), item_base.GetItemName(), mail.giftItemCount);
						}
						break;
					}
				}
				else {
					giftLabel2[index2].text = GameManager.Instance.GetLocalizationSystemTxt(625);
					giftTypeSprite[index2].spriteName = "Popup_Mailbox_img_attendance";
				}
				// Resizes the type sprite to the new sprite's pixel size, since the sprite name
				// can change per row.
				giftTypeSprite[index2].MakePixelPerfect();

				// Checks run in order: already expired shows 0 with text 601; an expiry year of
				// 2100 or later shows nothing; then whole days (603), whole hours (602), whole
				// minutes (601), else 0. A mail 26 hours from expiry shows 1 day; one 90 minutes
				// away shows 1 hour.
				TimeSpan span = mail.expireTime - GameManager.Instance.GetDateTimeNow();
				if(span.TotalSeconds <= 0) {
					giftExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(601), 0);
				}
				else if(mail.expireTime.Year >= 2100) {
					giftExpireDateLabel[index2].text = string.Empty;
				}
				else if(span.TotalDays >= 1) {
					giftExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(603), (int)span.TotalDays);
				}
				else if(span.TotalHours >= 1) {
					giftExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(602), (int)span.TotalHours);
				}
				else if(span.TotalMinutes >= 1) {
					giftExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(601), (int)span.TotalMinutes);
				}
				else {
					giftExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(601), 0);
				}

				// Only sender type 0 rows show the emblem and profile picture; type 1 rows show
				// the GM sprite and the second background instead.
				GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(mail.senderEmblemIndex);
				if(mail.senderType == 0) {
					if(emblem != null) {
						giftEmblemSprite[index2].gameObject.SetActive(true);
						giftEmblemSprite[index2].spriteName = "emblem_" + emblem.sprite_number.ToString();
					}
					else {
						giftEmblemSprite[index2].gameObject.SetActive(false);
					}
					
					giftProfileTextureCoverObj[index2].SetActive(true);
					giftProfileTexture[index2].gameObject.SetActive(true);
					// A cached texture is reused; otherwise the default profile texture is shown
					// while LoadImage runs. The "g" prefix and absolute mail index in the param
					// let LoadProfileTexture find the row and the mail again.
					if(mail.tempSaveTexture != null) {
						giftProfileTexture[index2].mainTexture = mail.tempSaveTexture;
					}
					else {
						giftProfileTexture[index2].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
						KakaoImageManager.Instance.LoadImage(mail.senderKakaoProfileImageUrl, LoadProfileTexture, "g" + mailIndex.ToString(), true);
					}
					
					giftGmSpriteObj[index2].SetActive(false);
					giftBackgroundSprite1[index2].SetActive(true);
					giftBackgroundSprite2[index2].SetActive(false);
				}
				else if(mail.senderType == 1) {
					giftEmblemSprite[index2].gameObject.SetActive(false);
					giftProfileTextureCoverObj[index2].SetActive(false);
					giftProfileTexture[index2].gameObject.SetActive(false);
					giftGmSpriteObj[index2].SetActive(true);
					giftBackgroundSprite1[index2].SetActive(false);
					giftBackgroundSprite2[index2].SetActive(true);
				}
			}
			else {
				giftListObj[index2].SetActive(false);
				giftListObj[index2].transform.localPosition = baseGiftObjPos;
			}
		}
		mainPanel.Refresh();
	}
	#endregion

	#region [소셜] Social
	/// <summary>
	/// Same one-time setup as the other tabs, using the social list and objects.
	/// </summary>
	void InitSocialTab() {
		if(bInitSocial == false) {
			bInitSocial			= true;
			socialOffsetY		= 105;
			socialScrollIndex	= -1;
			socialScrollBaseY	= socialDraggablePanel.gameObject.transform.localPosition.y;
		}
		RefreshSocialTabInfo();
		UpdateSocialScroll();
	}

	/// <summary>
	/// Same extent rule, based on socialMailList.Count.
	/// </summary>
	void RefreshSocialTabInfo() {
		float scrollMax = Mathf.Max(471, socialMailList.Count * socialOffsetY);
		socialDummyObj.transform.localScale = new Vector3(1, scrollMax, 1);
		socialScrollBoxCollider.size = new Vector3(socialScrollBoxCollider.size.x, socialDummyObj.transform.localScale.y * 2.0f, socialScrollBoxCollider.size.z);
	}

	/// <summary>
	/// Same scroll, texture-clearing and row-filling scheme as UpdateGiftScroll. Social rows differ
	/// in that sender type 0 shows the sender team name rather than the nickname and positive item
	/// codes go straight to the base item table.
	/// </summary>
	void UpdateSocialScroll() {
		float pos = socialDraggablePanel.gameObject.transform.localPosition.y - socialScrollBaseY;
		int index = (int)(pos / socialOffsetY);

		if(index < 0) return;

		index = Mathf.Abs(index);
		if((index + 6) > socialMailList.Count) {
			index = Mathf.Max(0, socialMailList.Count - 6);
		}

		if(index == socialScrollIndex) return;

		// texture offscreen clear
		int offscreen_from		= index - 6;
		int offscreen_to		= index + 5 + 6;
		for(int index2 = 0;index2 < socialMailList.Count;index2++) {
			if(index2 >= offscreen_from && index2 <= offscreen_to) continue;

			GameManager.MailInfo mail = socialMailList[index2] as GameManager.MailInfo;
			mail.tempSaveTexture = null;
		}

		socialScrollIndex = index;

		for(int index2 = 0;index2 < 6;index2++) {
			if((index2 + index) < socialMailList.Count) {
				int mailIndex = index2 + index;

				GameManager.MailInfo mail = socialMailList[mailIndex];

				socialListObj[index2].SetActive(true);
				socialListObj[index2].transform.localPosition = new Vector3(baseSocialObjPos.x, baseSocialObjPos.y - mailIndex * socialOffsetY, baseSocialObjPos.z);

				if(mail.senderType == 0) {
					socialLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(610), mail.senderTeamName);
				}
				else if(mail.senderType == 1) {
					socialLabel1[index2].text = GameManager.Instance.GetPostReasonMessage(mail.postCode);
				}

				if(mail.giftItemCode > 0) {
					GameManager.BaseItemCard item_base = GameManager.Instance.GetBaseItemCard(mail.giftItemCode);
					switch(item_base.baseItemType) {
					case GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK:
					case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
					case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
					case GameManager.BaseItemCard.ITEM_TYPE.MASK:
					case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:
					case GameManager.BaseItemCard.ITEM_TYPE.BOOST:
						socialTypeSprite[index2].spriteName = "Popup_Mailbox_Icon06";
						if(mail.senderType == 0) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(615), item_base.GetItemName(), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(616), item_base.GetItemName(), mail.giftItemCount);
						}
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.GOLD:
						socialTypeSprite[index2].spriteName = "Popup_Mailbox_Icon03";
						if(mail.senderType == 0) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(617), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(618), mail.giftItemCount);
						}
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.CASH:
						socialTypeSprite[index2].spriteName = "Popup_Mailbox_Icon04";
						if(mail.senderType == 0) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(619), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(620), mail.giftItemCount);
						}
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT:
						socialTypeSprite[index2].spriteName = "Popup_Mailbox_Icon02";
						if(mail.senderType == 0) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(621), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(622), mail.giftItemCount);
						}
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT:
						socialTypeSprite[index2].spriteName = "Popup_Mailbox_Icon01";
						if(mail.senderType == 0) {
							// A social point mail from a sender of type 0 with post code T001
							// shows text 641 without a count.
							if(mail.postCode == "T001") {
								socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(641));
							}
							else {
								socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(623), mail.giftItemCount);
							}
						}
						else if(mail.senderType == 1) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(624), mail.giftItemCount);
						}
						break;
					case GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET:
						giftTypeSprite[index2].spriteName = "Popup_Mailbox_Icon04";
						if(mail.senderType == 0) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(639), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(640), mail.giftItemCount);
						}
						break;
					default:
						if(mail.senderType == 0) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(615), item_base.GetItemName(), mail.giftItemCount);
						}
						else if(mail.senderType == 1) {
							socialLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(616), item_base.GetItemName(), mail.giftItemCount);
						}
						break;
					}
				}
				else {
					socialLabel2[index2].text = GameManager.Instance.GetLocalizationSystemTxt(625);
					socialTypeSprite[index2].spriteName = "Popup_Mailbox_img_attendance";
				}
				socialTypeSprite[index2].MakePixelPerfect();

				TimeSpan span = mail.expireTime - GameManager.Instance.GetDateTimeNow();
				if(span.TotalSeconds <= 0) {
					socialExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(601), 0);
				}
				else if(mail.expireTime.Year >= 2100) {
					socialExpireDateLabel[index2].text = string.Empty;
				}
				else if(span.TotalDays >= 1) {
					socialExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(603), (int)span.TotalDays);
				}
				else if(span.TotalHours >= 1) {
					socialExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(602), (int)span.TotalHours);
				}
				else if(span.TotalMinutes >= 1) {
					socialExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(601), (int)span.TotalMinutes);
				}
				else {
					socialExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(601), 0);
				}

				GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(mail.senderEmblemIndex);
				if(mail.senderType == 0) {
					if(emblem != null) {
						socialEmblemSprite[index2].gameObject.SetActive(true);
						socialEmblemSprite[index2].spriteName = "emblem_" + emblem.sprite_number.ToString();
					}
					else {
						socialEmblemSprite[index2].gameObject.SetActive(false);
					}
					
					socialProfileTextureCoverObj[index2].SetActive(true);
					socialProfileTexture[index2].gameObject.SetActive(true);
					if(mail.tempSaveTexture != null) {
						socialProfileTexture[index2].mainTexture = mail.tempSaveTexture;
					}
					else {
						socialProfileTexture[index2].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
						// The "s" prefix routes the loaded texture to the social list in
						// LoadProfileTexture.
						KakaoImageManager.Instance.LoadImage(mail.senderKakaoProfileImageUrl, LoadProfileTexture, "s" + mailIndex.ToString(), true);
					}
					
					socialGmSpriteObj[index2].SetActive(false);
					socialBackgroundSprite1[index2].SetActive(true);
					socialBackgroundSprite2[index2].SetActive(false);
				}
				else if(mail.senderType == 1) {
					socialEmblemSprite[index2].gameObject.SetActive(false);
					socialProfileTextureCoverObj[index2].SetActive(false);
					socialProfileTexture[index2].gameObject.SetActive(false);
					socialGmSpriteObj[index2].SetActive(true);
					socialBackgroundSprite1[index2].SetActive(false);
					socialBackgroundSprite2[index2].SetActive(true);
				}
			}
			else {
				socialListObj[index2].SetActive(false);
				socialListObj[index2].transform.localPosition = baseSocialObjPos;
			}
		}
		mainPanel.Refresh();
	}
	#endregion

	#region [보복] Revenge
	/// <summary>
	/// Same one-time setup as the other tabs, using the revenge list and objects.
	/// </summary>
	void InitRevengeTab() {
		if(bInitRevenge == false) {
			bInitRevenge		= true;
			revengeOffsetY		= 105;
			revengeScrollIndex	= -1;
			revengeScrollBaseY	= revengeDraggablePanel.gameObject.transform.localPosition.y;
		}
		RefreshRevengeTabInfo();
		UpdateRevengeScroll();
	}

	/// <summary>
	/// Same extent rule, based on revengeMailList.Count.
	/// </summary>
	void RefreshRevengeTabInfo() {
		float scrollMax = Mathf.Max(471, revengeMailList.Count * revengeOffsetY);
		revengeDummyObj.transform.localScale = new Vector3(1, scrollMax, 1);
		revengeScrollBoxCollider.size = new Vector3(revengeScrollBoxCollider.size.x, revengeDummyObj.transform.localScale.y * 2.0f, revengeScrollBoxCollider.size.z);
	}

	/// <summary>
	/// Same scroll and texture-clearing scheme as UpdateGiftScroll; rows show match results instead
	/// of item text.
	/// </summary>
	void UpdateRevengeScroll() {
		float pos = revengeDraggablePanel.gameObject.transform.localPosition.y - revengeScrollBaseY;
		int index = (int)(pos / revengeOffsetY);

		if(index < 0) return;

		index = Mathf.Abs(index);
		if((index + 6) > revengeMailList.Count) {
			index = Mathf.Max(0, revengeMailList.Count - 6);
		}

		if(index == revengeScrollIndex) return;

		// texture offscreen clear
		int offscreen_from		= index - 6;
		int offscreen_to		= index + 5 + 6;
		for(int index2 = 0;index2 < revengeMailList.Count;index2++) {
			if(index2 >= offscreen_from && index2 <= offscreen_to) continue;

			GameManager.MailInfo mail = revengeMailList[index2] as GameManager.MailInfo;
			mail.tempSaveTexture = null;
		}
			
		revengeScrollIndex = index;

		for(int index2 = 0;index2 < 6;index2++) {
			if((index2 + index) < revengeMailList.Count) {
				int mailIndex = index2 + index;

				GameManager.MailInfo mail = revengeMailList[mailIndex];

				revengeListObj[index2].SetActive(true);
				revengeListObj[index2].transform.localPosition = new Vector3(baseRevengeObjPos.x, baseRevengeObjPos.y - mailIndex * revengeOffsetY, baseRevengeObjPos.z);

				// Each of the four revenge post codes picks its own first-line text (604 with the
				// sender nickname for G030, otherwise 605, 606 or 637 with the team name), and the
				// second line is 607, 608 or 609 depending on whether myScore is higher, equal or
				// lower than enemyScore.
				if(mail.postCode == "G030") {
					if(mail.myScore > mail.enemyScore) {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(604), mail.senderKakaoNickName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(607), mail.myScore, mail.enemyScore);
					}
					else if(mail.myScore == mail.enemyScore) {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(604), mail.senderKakaoNickName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(608), mail.myScore, mail.enemyScore);
					}
					else {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(604), mail.senderKakaoNickName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(609), mail.myScore, mail.enemyScore);
					}
				}
				else if(mail.postCode == "G031") {
					if(mail.myScore > mail.enemyScore) {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(605), mail.senderTeamName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(607), mail.myScore, mail.enemyScore);
					}
					else if(mail.myScore == mail.enemyScore) {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(605), mail.senderTeamName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(608), mail.myScore, mail.enemyScore);
					}
					else {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(605), mail.senderTeamName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(609), mail.myScore, mail.enemyScore);
					}
				}
				else if(mail.postCode == "G046") {
					if(mail.myScore > mail.enemyScore) {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(606), mail.senderTeamName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(607), mail.myScore, mail.enemyScore);
					}
					else if(mail.myScore == mail.enemyScore) {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(606), mail.senderTeamName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(608), mail.myScore, mail.enemyScore);
					}
					else {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(606), mail.senderTeamName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(609), mail.myScore, mail.enemyScore);
					}
				}
				else if(mail.postCode == "G511") {
					if(mail.myScore > mail.enemyScore) {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(637), mail.senderTeamName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(607), mail.myScore, mail.enemyScore);
					}
					else if(mail.myScore == mail.enemyScore) {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(637), mail.senderTeamName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(608), mail.myScore, mail.enemyScore);
					}
					else {
						revengeLabel1[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(637), mail.senderTeamName);
						revengeLabel2[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(609), mail.myScore, mail.enemyScore);
					}
				}
				
				// For G511 the icon follows the result (Icon07 when myScore is below enemyScore,
				// else Icon03) and the item code is not looked at. For the other codes a
				// non-positive item code overwrites the score line with text 625.
				if(mail.postCode == "G511") {
					if(mail.myScore < mail.enemyScore) {
						revengeTypeSprite[index2].spriteName = "Popup_Mailbox_Icon07";
					}
					else {
						revengeTypeSprite[index2].spriteName = "Popup_Mailbox_Icon03";
					}
				}
				else if(mail.giftItemCode > 0) {
					GameManager.BaseItemCard item_base = GameManager.Instance.GetBaseItemCard(mail.giftItemCode);
					switch(item_base.baseItemType) {
					case GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK:
					case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
					case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
					case GameManager.BaseItemCard.ITEM_TYPE.MASK:
					case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:
					case GameManager.BaseItemCard.ITEM_TYPE.BOOST:
						revengeTypeSprite[index2].spriteName = "Popup_Mailbox_Icon06";
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.GOLD:
						revengeTypeSprite[index2].spriteName = "Popup_Mailbox_Icon03";
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.CASH:
						revengeTypeSprite[index2].spriteName = "Popup_Mailbox_Icon04";
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT:
						revengeTypeSprite[index2].spriteName = "Popup_Mailbox_Icon02";
						break;

					case GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT:
						revengeTypeSprite[index2].spriteName = "Popup_Mailbox_Icon01";
						break;
					case GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET:
						revengeTypeSprite[index2].spriteName = "Popup_Mailbox_Icon09";
						break;
					default:
						break;
					}
				}
				else {
					revengeLabel2[index2].text = GameManager.Instance.GetLocalizationSystemTxt(625);
					revengeTypeSprite[index2].spriteName = "Popup_Mailbox_img_attendance";
				}
				revengeTypeSprite[index2].MakePixelPerfect();

				TimeSpan span = mail.expireTime - GameManager.Instance.GetDateTimeNow();
				if(span.TotalSeconds <= 0) {
					revengeExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(601), 0);
				}
				else if(mail.expireTime.Year >= 2100) {
					revengeExpireDateLabel[index2].text = string.Empty;
				}
				else if(span.TotalDays >= 1) {
					revengeExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(603), (int)span.TotalDays);
				}
				else if(span.TotalHours >= 1) {
					revengeExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(602), (int)span.TotalHours);
				}
				else if(span.TotalMinutes >= 1) {
					revengeExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(601), (int)span.TotalMinutes);
				}
				else {
					revengeExpireDateLabel[index2].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(601), 0);
				}

				GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(mail.senderEmblemIndex);
				if(mail.senderType == 0) {
					if(emblem != null) {
						revengeEmblemSprite[index2].gameObject.SetActive(true);
						revengeEmblemSprite[index2].spriteName = "emblem_" + emblem.sprite_number.ToString();
					}
					else {
						revengeEmblemSprite[index2].gameObject.SetActive(false);
					}
					
					revengeProfileTextureCoverObj[index2].SetActive(true);
					revengeProfileTexture[index2].gameObject.SetActive(true);
					if(mail.tempSaveTexture != null) {
						revengeProfileTexture[index2].mainTexture = mail.tempSaveTexture;
					}
					else {
						revengeProfileTexture[index2].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
						// The "r" prefix routes the loaded texture to the revenge list in
						// LoadProfileTexture.
						KakaoImageManager.Instance.LoadImage(mail.senderKakaoProfileImageUrl, LoadProfileTexture, "r" + mailIndex.ToString(), true);
					}
					
					revengeGmSpriteObj[index2].SetActive(false);
					revengeBackgroundSprite1[index2].SetActive(true);
					revengeBackgroundSprite2[index2].SetActive(false);
				}
				else if(mail.senderType == 1) {
					revengeEmblemSprite[index2].gameObject.SetActive(false);
					revengeProfileTextureCoverObj[index2].SetActive(false);
					revengeProfileTexture[index2].gameObject.SetActive(false);
					revengeGmSpriteObj[index2].SetActive(true);
					revengeBackgroundSprite1[index2].SetActive(false);
					revengeBackgroundSprite2[index2].SetActive(true);
				}
			}
			else {
				revengeListObj[index2].SetActive(false);
				revengeListObj[index2].transform.localPosition = baseRevengeObjPos;
			}
		}
		mainPanel.Refresh();
	}
	#endregion

	/// <summary>
	/// Callback for profile image loads. The first param character picks the list and the rest is
	/// the absolute mail index; subtracting the tab's scroll index gives the pooled row. For "s12"
	/// with socialScrollIndex 9, row 3 gets the texture. Mails scrolled out of view only get the
	/// cached copy. The whole body is skipped while giftScrollIndex is below 0, whatever the
	/// prefix.
	/// </summary>
	public void LoadProfileTexture(string param, Texture2D texture) {
		// Unity's overloaded equality treats a destroyed component as null, so a load finishing
		// after the panel is destroyed is ignored.
		if(this == null) return;

		if(giftScrollIndex >= 0) {
			if(param[0] == 'g') {
				int mailIndex = int.Parse(param.Substring(1));
				int tempIndex = mailIndex - giftScrollIndex;
				if(tempIndex >= 0 && tempIndex < 6) {
					giftProfileTexture[tempIndex].mainTexture = texture;
				}

				// The bounds check keeps a late callback from indexing past a list that has since
				// shrunk.
				if(mailIndex >= 0 && mailIndex < giftMailList.Count) {
					giftMailList[mailIndex].tempSaveTexture = texture;
				}
			}
			else if(param[0] == 's') {
				int mailIndex = int.Parse(param.Substring(1));
				int tempIndex = mailIndex - socialScrollIndex;
				if(tempIndex >= 0 && tempIndex < 6) {
					socialProfileTexture[tempIndex].mainTexture = texture;
				}

				if(mailIndex >= 0 && mailIndex < socialMailList.Count) {
					socialMailList[mailIndex].tempSaveTexture = texture;
				}
			}
			else if(param[0] == 'r') {
				int mailIndex = int.Parse(param.Substring(1));
				int tempIndex = mailIndex - revengeScrollIndex;
				if(tempIndex >= 0 && tempIndex < 6) {
					revengeProfileTexture[tempIndex].mainTexture = texture;
				}

				if(mailIndex >= 0 && mailIndex < revengeMailList.Count) {
					revengeMailList[mailIndex].tempSaveTexture = texture;
				}
			}
		}
	}

	#region Button Click
	/// <summary>
	/// Drops every cached profile texture and empties the tab lists before hiding. The next
	/// OpenMailBoxPanel sets the request flag again, so the lists are rebuilt from a fresh load.
	/// </summary>
	void ClickCloseButton() {
		for(int index = 0;index < GameManager.Instance.mailInfoList.Count;index++) {
			GameManager.Instance.mailInfoList[index].tempSaveTexture = null;
		}
		revengeMailList.Clear();
		socialMailList.Clear();
		giftMailList.Clear();
			
		mainLobby.UpdateSubMenuBtnNewEffect();
		gameObject.SetActive(false);
	}
	#region [알림] Notice
	/// <summary>
	/// Row button n maps to the entry at scroll index plus n - 1, matching how UpdateNoticeScroll
	/// fills the rows; a negative or out-of-range result is ignored by ShowNoticeDetailInfo's
	/// check.
	/// </summary>
	void ClickNoticeButton1() {
		ShowNoticeDetailInfo(noticeScrollIndex);
	}

	void ClickNoticeButton2() {
		ShowNoticeDetailInfo(noticeScrollIndex + 1);
	}

	void ClickNoticeButton3() {
		ShowNoticeDetailInfo(noticeScrollIndex + 2);
	}

	void ClickNoticeButton4() {
		ShowNoticeDetailInfo(noticeScrollIndex + 3);
	}

	void ClickNoticeButton5() {
		ShowNoticeDetailInfo(noticeScrollIndex + 4);
	}

	void ClickNoticeButton6() {
		ShowNoticeDetailInfo(noticeScrollIndex + 5);
	}

	void ShowNoticeDetailInfo(int index) {
		if(index >= 0 && index < GameManager.Instance.noticeInfoList.Count) {
		}
	}

	void ClickNoticeGetAllButton() {
	}
	#endregion

	#region [선물] Gift
	/// <summary>
	/// Row button n claims the gift mail at giftScrollIndex plus n - 1, matching the row layout;
	/// GetGiftItem ignores indices outside the list, such as -1 before the first draw.
	/// </summary>
	void ClickGiftButton1() {
		GetGiftItem(giftScrollIndex);
	}

	void ClickGiftButton2() {
		GetGiftItem(giftScrollIndex + 1);
	}

	void ClickGiftButton3() {
		GetGiftItem(giftScrollIndex + 2);
	}

	void ClickGiftButton4() {
		GetGiftItem(giftScrollIndex + 3);
	}

	void ClickGiftButton5() {
		GetGiftItem(giftScrollIndex + 4);
	}

	void ClickGiftButton6() {
		GetGiftItem(giftScrollIndex + 5);
	}

	/// <summary>
	/// Called at the start of every claim so that lists and totals from an earlier claim do not mix
	/// into the new result popup. It also empties the reply send lists, which a social claim then
	/// refills.
	/// </summary>
	void ClearAllInfo() {
		sendMailList.Clear();
		receiveItemList.Clear();
		reserveSendMailList.Clear();
		sendSocialPointFriendList.Clear();
		sendKakaoFriendList.Clear();

		totalSendMailCount = 0;
		receiveTotalGold = 0;
		receiveTotalCash = 0;
		receiveTotalSocial = 0;
		receiveTotalItemCount = 0;
	}

	/// <summary>
	/// Checks one mail against the cap for its category, in this order: social points, player or
	/// manager cards, BALL_POINT items, MULTI_TICKET items, gold or cash (no cap), then other items
	/// through the simulated inventory. A refusal opens popup one and returns before any request is
	/// sent.
	/// </summary>
	void GetGiftItem(int index) {
		if(index >= 0 && index < giftMailList.Count) {
			ClearAllInfo();

			GameManager.MailInfo mailInfo = giftMailList[index];
			if(mailInfo.giftItemCode > 0) {
				GameManager.BaseItemCard item_base = GameManager.Instance.GetBaseItemCard(mailInfo.giftItemCode);
				if(item_base != null && item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT) {
					// The social cap tests only the current count: 1990 points still accept a
					// 50-point mail, while 2000 or more refuses.
					if(GameManager.Instance.mySocialCount.v >= 2000) {
						OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(626));
						return;
					}

					sendMailList.Add(mailInfo.mailIndex);
				}
				else if((mailInfo.giftItemCode >= 100000000 && mailInfo.giftItemCode < 200000000) ||
						(mailInfo.giftItemCode >= 200000000 && mailInfo.giftItemCode < 300000000)) {
					// Card room is the player plus manager card count minus 12, compared to the
					// slot limit: 40 players and 5 managers give 33, which refuses when the limit
					// is 33.
					if((int)GameManager.Instance.myAllPlayerCardMap.Count + (int)GameManager.Instance.myAllManagerCardMap.Count - 12 >= GameManager.Instance.myLimitPlayerSlot.v) {
						OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(627));
						return;
					}

					sendMailList.Add(mailInfo.mailIndex);
				}
				else if(item_base != null && item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT) {
					// BALL_POINT mails are refused if the result would exceed 999: 990 held plus
					// 10 is 1000, so the mail is refused.
					if(GameManager.Instance.myWhistleCount.v + mailInfo.giftItemCount > 999) {
						OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(628));
						return;
					}

					sendMailList.Add(mailInfo.mailIndex);
				}
				else if(item_base != null && item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET) {
					// Multi tickets are refused if the result would exceed 3.
					if(GameManager.Instance.mySpecialModeTicket.v + mailInfo.giftItemCount > 3) {
						OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(642));
						return;
					}

					sendMailList.Add(mailInfo.mailIndex);
				}
				else if(item_base != null && (item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.GOLD || item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.CASH)) {
					sendMailList.Add(mailInfo.mailIndex);
					
					// A gold or cash mail with post code T100 reports one friend invite to
					// MissionManager as it is claimed.
					if (mailInfo.postCode == "T100"){
						MissionManager.Instance.InviteFriend(1);
					}
				}
				else {
					// The inventory is rebuilt from the live item list before a single check and
					// cleared right after, so this simulation never carries over between clicks.
					MakeTempInventory();

					if(IsFullAddItemTempInventory(mailInfo.giftItemCode, mailInfo.giftItemCount)) {
						ClearTempInventory();
						OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(629));
						return;
					}
					ClearTempInventory();

					sendMailList.Add(mailInfo.mailIndex);
				}
			}

			// The get-all button stays disabled until NetRecvPostItemResult re-enables it after
			// the final batch.
			giftAllReceivePostButton.isEnabled = false;
			colliderBoxObj.SetActive(true);
			sendEffectObj.SetActive(true);

			totalSendMailCount = sendMailList.Count;
			NetManager.Instance.RecvPostItemRequest(NetRecvPostItemResult, ref sendMailList);
		}
	}

	/// <summary>
	/// Claims as many gift mails as fit in one pass, keeping a running count per category. Once a
	/// category overflows its flag stays set, so later mails of that category are skipped even if
	/// they would fit. Starting at 1900 social points, mails of 150 and 50 points give 2050 after
	/// the first, and the second is skipped.
	/// </summary>
	void ClickGiftGetAllButton() {
		if(giftMailList.Count <= 0) return;
		ClearAllInfo();

		bool socialOutFlag			= false;
		bool nomalOutFlag			= false;
		bool cardOutFlag			= false;
		bool ballOutFlag			= false;
		bool specialTicketOutFlag	= false;

		int tempSocialCount			= GameManager.Instance.mySocialCount.v;
		// Same card room formula as GetGiftItem, but card mails then add their giftItemCount to it
		// as they are accepted.
		int tempCardCount			= (int)GameManager.Instance.myAllPlayerCardMap.Count + (int)GameManager.Instance.myAllManagerCardMap.Count - 12;
		int tempBallCount			= GameManager.Instance.myWhistleCount.v;
		int tempSpecialTicketCount	= GameManager.Instance.mySpecialModeTicket.v;

		// One simulated inventory serves the whole loop, so each accepted item takes room from the
		// items checked after it.
		MakeTempInventory();
		for(int index = 0;index < giftMailList.Count;index++) {
			GameManager.MailInfo mailInfo = giftMailList[index];
			if(mailInfo.giftItemCode > 0) {
				GameManager.BaseItemCard item_base = GameManager.Instance.GetBaseItemCard(mailInfo.giftItemCode);
				if(item_base != null && item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT) {
					if(socialOutFlag == false && tempSocialCount < 2000) {
						tempSocialCount += mailInfo.giftItemCount;
						sendMailList.Add(mailInfo.mailIndex);
					}
					else {
						socialOutFlag = true;
					}
				}
				else if((mailInfo.giftItemCode >= 100000000 && mailInfo.giftItemCode < 200000000) ||
						(mailInfo.giftItemCode >= 200000000 && mailInfo.giftItemCode < 300000000)) {
					if(cardOutFlag == false && tempCardCount < GameManager.Instance.myLimitPlayerSlot.v) {
						tempCardCount += mailInfo.giftItemCount;
						sendMailList.Add(mailInfo.mailIndex);
					}
					else {
						cardOutFlag = true;
					}
				}
				else if(item_base != null && item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT) {
					if(ballOutFlag == false && tempBallCount + mailInfo.giftItemCount <= 999) {
						tempBallCount += mailInfo.giftItemCount;
						sendMailList.Add(mailInfo.mailIndex);
					}
					else {
						ballOutFlag = true;
					}
				}
				else if(item_base != null && item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET) {
					if(specialTicketOutFlag == false && tempSpecialTicketCount + mailInfo.giftItemCount <= 3) {
						tempSpecialTicketCount += mailInfo.giftItemCount;
						sendMailList.Add(mailInfo.mailIndex);
					}
					else {
						specialTicketOutFlag = true;
					}
				}
				else if(item_base != null && (item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.GOLD || item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.CASH)) {
					sendMailList.Add(mailInfo.mailIndex);
					
					if (mailInfo.postCode == "T100"){
						MissionManager.Instance.InviteFriend(1);
					}
				}
				else {
					if(nomalOutFlag == false && !IsFullAddItemTempInventory(mailInfo.giftItemCode, mailInfo.giftItemCount)) {
						sendMailList.Add(mailInfo.mailIndex);
					}
					else {
						nomalOutFlag = true;
					}
				}
			}
		}
		ClearTempInventory();

		// When nothing can be sent, one message is shown by priority: social, card, BALL_POINT,
		// other items, then multi ticket. When some mails were sent, the skipped ones get no
		// message here.
		if(sendMailList.Count <= 0) {
			if(socialOutFlag) {
				OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(626));
			}
			else if(cardOutFlag) {
				OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(627));
			}
			else if(ballOutFlag) {
				OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(628));
			}
			else if(nomalOutFlag) {
				OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(629));
			}
			else if(specialTicketOutFlag) {
				OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(642));
			}
		}
		else {
			giftAllReceivePostButton.isEnabled = false;
			colliderBoxObj.SetActive(true);
			sendEffectObj.SetActive(true);

			totalSendMailCount = sendMailList.Count;

			// Only 20 indices go in the first request; 45 mails send 20 now and reserve 25, which
			// NetRecvPostItemResult sends as 20 and then 5.
			if(sendMailList.Count > 20) {
				for(int index = 20;index < sendMailList.Count;index++) {
					reserveSendMailList.Add(sendMailList[index]);
				}
				sendMailList.RemoveRange(20, sendMailList.Count - 20);
			}

			NetManager.Instance.RecvPostItemRequest(NetRecvPostItemResult, ref sendMailList);
		}
	}
	#endregion

	#region [소셜] Social
	/// <summary>
	/// Row button n claims the social mail at socialScrollIndex plus n - 1; GetSocialItem ignores
	/// indices outside the list.
	/// </summary>
	void ClickSocialButton1() {
		GetSocialItem(socialScrollIndex);
	}

	void ClickSocialButton2() {
		GetSocialItem(socialScrollIndex + 1);
	}

	void ClickSocialButton3() {
		GetSocialItem(socialScrollIndex + 2);
	}

	void ClickSocialButton4() {
		GetSocialItem(socialScrollIndex + 3);
	}

	void ClickSocialButton5() {
		GetSocialItem(socialScrollIndex + 4);
	}

	void ClickSocialButton6() {
		GetSocialItem(socialScrollIndex + 5);
	}

	/// <summary>
	/// Claims one social mail and, for a social point mail from a sender of type 0, queues that
	/// sender for a reply. A known friend is queued only when socialCycleTime seconds have passed
	/// since lastSendSocialPointDate and kakaoBlock is false: to sendKakaoFriendList if
	/// bPushGiftMessage is set and the friend is an APP_USER, else to sendSocialPointFriendList. An
	/// unknown sender goes straight to sendSocialPointFriendList. ReceiveList's popup later leads
	/// into the reply offer.
	/// </summary>
	void GetSocialItem(int index) {
		if(index >= 0 && index < socialMailList.Count) {
			ClearAllInfo();

			GameManager.MailInfo mailInfo = socialMailList[index];
			if(mailInfo.giftItemCode > 0) {
				GameManager.BaseItemCard item_base = GameManager.Instance.GetBaseItemCard(mailInfo.giftItemCode);
				if(item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT) {
					if(GameManager.Instance.mySocialCount.v >= 2000) {
						OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(626));
						return;
					}

					sendMailList.Add(mailInfo.mailIndex);

					if(mailInfo.senderType == 0) {
						GameManager.MyFriendInfo myFriendInfo = GameManager.Instance.GetMyFriendInfo(mailInfo.senderKakaoId);
						if(myFriendInfo != null) {
							DateTime nowTime = GameManager.Instance.GetDateTimeNow();
							TimeSpan span = nowTime - myFriendInfo.lastSendSocialPointDate;
							if(span.TotalSeconds >= FriendCommunityPanel.socialCycleTime && !myFriendInfo.kakaoBlock) {
								if(myFriendInfo.bPushGiftMessage && myFriendInfo.friendType == KakaoFriends.FriendType.APP_USER)
									sendKakaoFriendList.Add(myFriendInfo.kakaoId);
								else
									sendSocialPointFriendList.Add(myFriendInfo.kakaoId);
							}
						}
						else {
							sendSocialPointFriendList.Add(mailInfo.senderKakaoId);
						}
					}
				}
				else {
					MakeTempInventory();

					if(IsFullAddItemTempInventory(mailInfo.giftItemCode, mailInfo.giftItemCount)) {
						ClearTempInventory();
						OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(629));
						return;
					}
					ClearTempInventory();

					sendMailList.Add(mailInfo.mailIndex);
				}
			}

			
			socialAllReceivePostButton.isEnabled = false;
			colliderBoxObj.SetActive(true);
			sendEffectObj.SetActive(true);

			totalSendMailCount = sendMailList.Count;
			NetManager.Instance.RecvPostItemRequest(NetRecvPostItemResult, ref sendMailList);
		}
	}

	/// <summary>
	/// Unlike the gift tab, the loading state is shown before the scan and undone if nothing is
	/// sent. Reply senders are queued with the same rules as GetSocialItem, and only an overflowing
	/// social cap gets a message.
	/// </summary>
	void ClickSocialGetAllButton() {
		if(socialMailList.Count <= 0) return;

		socialAllReceivePostButton.isEnabled = false;
		colliderBoxObj.SetActive(true);
		sendEffectObj.SetActive(true);

		ClearAllInfo();

		bool socialOutFlag	= false;
		bool nomalOutFlag	= false;

		int tempSocialCount			= GameManager.Instance.mySocialCount.v;
		
		MakeTempInventory();
		for(int index = 0;index < socialMailList.Count;index++) {
			GameManager.MailInfo mailInfo = socialMailList[index];
			if(mailInfo.giftItemCode > 0) {
				GameManager.BaseItemCard item_base = GameManager.Instance.GetBaseItemCard(mailInfo.giftItemCode);
				if(item_base.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT) {
					if(socialOutFlag == false && tempSocialCount < 2000) {
						tempSocialCount += mailInfo.giftItemCount;
						sendMailList.Add(mailInfo.mailIndex);

						if(mailInfo.senderType == 0) {
							GameManager.MyFriendInfo myFriendInfo = GameManager.Instance.GetMyFriendInfo(mailInfo.senderKakaoId);
							if(myFriendInfo != null) {
								DateTime nowTime = GameManager.Instance.GetDateTimeNow();
								TimeSpan span = nowTime - myFriendInfo.lastSendSocialPointDate;
								if(span.TotalSeconds >= FriendCommunityPanel.socialCycleTime && !myFriendInfo.kakaoBlock) {
									if(myFriendInfo.bPushGiftMessage && myFriendInfo.friendType == KakaoFriends.FriendType.APP_USER)
										sendKakaoFriendList.Add(myFriendInfo.kakaoId);
									else
										sendSocialPointFriendList.Add(myFriendInfo.kakaoId);
								}
							}
							else {
								sendSocialPointFriendList.Add(mailInfo.senderKakaoId);
							}
						}
					}
					else {
						socialOutFlag = true;
					}
				}
				else {
					if(nomalOutFlag == false && !IsFullAddItemTempInventory(mailInfo.giftItemCode, mailInfo.giftItemCount)) {
						sendMailList.Add(mailInfo.mailIndex);
					}
					else {
						nomalOutFlag = true;
					}
				}
			}
		}
		ClearTempInventory();

		if(sendMailList.Count <= 0) {
			if(socialOutFlag) {
				OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(626));
			}

			socialAllReceivePostButton.isEnabled = true;
			colliderBoxObj.SetActive(false);
			sendEffectObj.SetActive(false);
		}
		else {
			totalSendMailCount = sendMailList.Count;

			// Same 20-per-request batching as the gift get-all path.
			if(sendMailList.Count > 20) {
				for(int index = 20;index < sendMailList.Count;index++) {
					reserveSendMailList.Add(sendMailList[index]);
				}
				sendMailList.RemoveRange(20, sendMailList.Count - 20);
			}

			NetManager.Instance.RecvPostItemRequest(NetRecvPostItemResult, ref sendMailList);
		}
	}
	#endregion

	#region [보복] Revenge
	/// <summary>
	/// Row button n handles the revenge mail at revengeScrollIndex plus n - 1; GetRevengeItem
	/// ignores indices outside the list.
	/// </summary>
	void ClickRevengeButton1() {
		GetRevengeItem(revengeScrollIndex);
	}

	void ClickRevengeButton2() {
		GetRevengeItem(revengeScrollIndex + 1);
	}

	void ClickRevengeButton3() {
		GetRevengeItem(revengeScrollIndex + 2);
	}

	void ClickRevengeButton4() {
		GetRevengeItem(revengeScrollIndex + 3);
	}

	void ClickRevengeButton5() {
		GetRevengeItem(revengeScrollIndex + 4);
	}

	void ClickRevengeButton6() {
		GetRevengeItem(revengeScrollIndex + 5);
	}

	/// <summary>
	/// A G511 mail where myScore is below enemyScore opens the friendly match popup instead of
	/// being claimed; every other revenge mail is claimed on its own with no cap checks.
	/// </summary>
	void GetRevengeItem(int index) {
		if(index >= 0 && index < revengeMailList.Count) {
			ClearAllInfo();

			GameManager.MailInfo mailInfo = revengeMailList[index];
			if(mailInfo.postCode == "G511" && mailInfo.myScore < mailInfo.enemyScore) {
				selectRevengeFriendlyMatchInfo = mailInfo;
				popupPanel_revengeFriendlyMatch.SetActive(true);
				popupPanel_revengeFriendlyMatch_msg.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(638), mailInfo.senderTeamName);
				popupPanel_revengeFriendlyMatch_teampowerLabel.text = mailInfo.friendlyMode_enemyTeamPower.ToString();

				popupPanel_revengeFriendlyMatch_ProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
				// The empty param is ignored by LoadMyProfileImage, which sets the popup texture
				// directly.
				KakaoImageManager.Instance.LoadImage(mailInfo.senderKakaoProfileImageUrl, LoadMyProfileImage, "", true);

				GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(mailInfo.friendlyMode_enemyTeamIndex);
				// The emblem sprite is set only for a found emblem whose index is not 0; otherwise
				// the sprite keeps whatever it showed before.
				if(emblem != null && emblem.index != 0)
					popupPanel_revengeFriendlyMatch_EmblemSprite.spriteName = string.Format("emblem_{0}", emblem.sprite_number);
			}
			else {
				sendMailList.Add(mailInfo.mailIndex);

				revengeAllReceivePostButton.isEnabled = false;
				colliderBoxObj.SetActive(true);
				sendEffectObj.SetActive(true);

				totalSendMailCount = sendMailList.Count;
				NetManager.Instance.RecvPostItemRequest(NetRecvPostItemResult, ref sendMailList);
			}
		}
	}

	/// <summary>
	/// Ignores the callback if the panel has been destroyed in the meantime.
	/// </summary>
	void LoadMyProfileImage(string param, Texture2D texture) {
		if(this == null) return;
		popupPanel_revengeFriendlyMatch_ProfileTexture.mainTexture = texture;
	}

	/// <summary>
	/// Checks run in order and each stops the start: a full inventory, fewer than 1 whistle
	/// (BALL_POINT count), then team cost above the cost limit. Only then is the match requested
	/// with the selected mail's sender ID and profile URL.
	/// </summary>
	void ClickRevengeFriendlyMatch() {
		popupPanel_revengeFriendlyMatch.SetActive(false);

		if(GameManager.Instance.IsFullInventory()) {
			mainLobby.OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(22), NormalPopup.ButtonsStyle.Ok);
			return;
		}

		if(GameManager.Instance.myWhistleCount.v < 1) {
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, 1);
			return;
		}

		if(GameManager.Instance.GetCurrentMyPlayerTotalCost() > GameManager.Instance.myLimitCost.v) {
			mainLobby.overCostPopup.OpenPopup();
			return;
		}

		NetManager.Instance.FriendlyMatchStart_Request(FriendlyMatchStartResult_fromNet,GameManager.GAME_PLAY_MODE.EPISODE 
		                                               													,selectRevengeFriendlyMatchInfo.senderKakaoId 
		                                               													,selectRevengeFriendlyMatchInfo.senderKakaoProfileImageUrl);
	}
	

	/// <summary>
	/// On success it resets the league reward flag, marks the game as a friendly match and loads
	/// the SingleActionPlay scene behind the loading panel; on failure it shows a plain error
	/// popup.
	/// </summary>
	public void FriendlyMatchStartResult_fromNet(bool bSuccess, int resultValue) {
		if(bSuccess) {
			GameManager.Instance.nIsSingleLeagueEndReward = 0;
			SceneManager.Instance.OpenGameLoadingPanel(true, transform.parent.gameObject);
			GameManager.Instance.friendlyModeGame = true;
			GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
			SceneManager.Instance.LoadLevel("SingleActionPlay");
		}
		else {
			mainLobby.OpenNormalPopup("ERROR : friendly match server error!", NormalPopup.ButtonsStyle.Ok);
			return;
		}
	}

	void ClickCancelRevengeFriendlyMatch() {
		popupPanel_revengeFriendlyMatch.SetActive(false);
	}


	/// <summary>
	/// Claims every revenge mail without cap checks, in batches of 20 like the other get-all paths.
	/// The guard above means sendMailList is never empty at the request.
	/// </summary>
	void ClickRevengeGetAllButton() {
		if(revengeMailList.Count <= 0) return;

		revengeAllReceivePostButton.isEnabled = false;
		colliderBoxObj.SetActive(true);
		sendEffectObj.SetActive(true);

		ClearAllInfo();

		

		for(int index = 0;index < revengeMailList.Count;index++) {
			GameManager.MailInfo mailInfo = revengeMailList[index];
			sendMailList.Add(mailInfo.mailIndex);
		}

		totalSendMailCount = sendMailList.Count;
		if(sendMailList.Count > 20) {
			for(int index = 20;index < sendMailList.Count;index++) {
				reserveSendMailList.Add(sendMailList[index]);
			}
			sendMailList.RemoveRange(20, sendMailList.Count - 20);
		}
		if(sendMailList.Count > 0)
			NetManager.Instance.RecvPostItemRequest(NetRecvPostItemResult, ref sendMailList);
	}
	#endregion



	
	#endregion

	#region Receive Result Data
	/// <summary>
	/// Adds one response's rewards to the running totals and the card list. The result popup opens
	/// only when reserveSendMailList is empty, so a 45-mail claim shows one popup with all totals.
	/// Item cards store their remaining count and player cards their unique ID as the value.
	/// </summary>
	public void ReceiveList(long goldCount, int cashCount, int socialCount, int whistleCount, ref List<ITEM_CARD> cardList, ref List<PLAYER_CARD> playerCardList) {
		receiveTotalGold += goldCount;
		receiveTotalCash += cashCount;
		receiveTotalSocial += socialCount;

		receiveTotalItemCount += cardList.Count + playerCardList.Count;
		for(int index = 0;index < cardList.Count;index++) {
			receiveItemList.Add(new KeyValuePair<int, long>(cardList[index].m_nCode, cardList[index].m_nRemainCount));
		}

		for(int index = 0;index < playerCardList.Count;index++) {
			receiveItemList.Add(new KeyValuePair<int, long>(playerCardList[index].m_tBaseCard.m_nCode, playerCardList[index].m_tBaseCard.m_nUniqueID));
		}

		if(reserveSendMailList.Count <= 0) {
			if(showTab == 1) {	// 선물
				// totalSendMailCount is the number of mails in the claim, not the received item
				// count, so one mail picks the singular title 630.
				if(totalSendMailCount == 1) {
					OpenPopup2(GameManager.Instance.GetLocalizationSystemTxt(630), string.Format(GameManager.Instance.GetLocalizationSystemTxt(632), receiveTotalItemCount));
				}
				else {
					OpenPopup2(GameManager.Instance.GetLocalizationSystemTxt(631), string.Format(GameManager.Instance.GetLocalizationSystemTxt(632), receiveTotalItemCount));
				}
			}
			else if(showTab == 2) {	// 소셜 포인트
				// Setting this makes the OK click on the social result popup continue into the
				// reply offer in ClickPopup1OkButton.
				continueSocialWarningPopup1 = true;
				if(receiveTotalSocial == 0) {
					OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(645));
				}
				else if(totalSendMailCount == 1) {
					OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(633), receiveTotalSocial));
				}
				else {
					OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(634), receiveTotalSocial));
				}
			}
			else if(showTab == 3) {	// 보복
				// Revenge results report only the gold total, using text 635 for one mail and 636
				// for more.
				if(totalSendMailCount == 1) {
					OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(635), receiveTotalGold));
				}
				else {
					OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(636), receiveTotalGold));
				}
			}
		}
	}

	/// <summary>
	/// While reserved indices remain, it sends the next batch of up to 20 and returns; with 25
	/// reserved it sends 20, keeps 5, and sends those on the next call. After the last batch it
	/// rebuilds the lists and forces a redraw of the visible tab by setting its scroll index to -1.
	/// A failed response changes nothing.
	/// </summary>
	void NetRecvPostItemResult(bool bSuccess, int resultValue) {
		if(bSuccess) {
			if(reserveSendMailList.Count > 0) {
				sendMailList.Clear();
				if(reserveSendMailList.Count > 20) {
					for(int index = 0;index < 20;index++) {
						sendMailList.Add(reserveSendMailList[index]);
					}
					reserveSendMailList.RemoveRange(0, 20);
				}
				else {
					sendMailList.AddRange(reserveSendMailList);
					reserveSendMailList.Clear();
				}
				NetManager.Instance.RecvPostItemRequest(NetRecvPostItemResult, ref sendMailList);
				return;
			}

			RefreshMailList();
			if(showTab == 1) {
				giftAllReceivePostButton.isEnabled = true;
				colliderBoxObj.SetActive(false);
				sendEffectObj.SetActive(false);

				giftScrollIndex = -1;
				UpdateGiftScroll();
			}
			else if(showTab == 2) {
				socialAllReceivePostButton.isEnabled = true;
				colliderBoxObj.SetActive(false);
				sendEffectObj.SetActive(false);

				socialScrollIndex = -1;
				UpdateSocialScroll();
			}
			else if(showTab == 3) {
				revengeAllReceivePostButton.isEnabled = true;
				colliderBoxObj.SetActive(false);
				sendEffectObj.SetActive(false);

				revengeScrollIndex = -1;
				UpdateRevengeScroll();
			}

			UpdateMailCount();
			GameManager.Instance.UpdateTopBar();
			mainLobby.UpdateSubMenuBtnNewEffect();
		}
	}
	#endregion

	#region Temp Inventory Manage
	/// <summary>
	/// Each entry is a new ItemCardInfo that shares the item card but copies remainCount, so
	/// simulated stack changes do not alter the real inventory counts.
	/// </summary>
	void MakeTempInventory() {
		ClearTempInventory();
		for(int index = 0;index < GameManager.Instance.myAllItemCardList.Count;index++) {
			GameManager.ItemCardInfo itemCardInfo = GameManager.Instance.myAllItemCardList[index] as GameManager.ItemCardInfo;
			GameManager.ItemCardInfo newCardInfo = new GameManager.ItemCardInfo();

			newCardInfo.itemCard = itemCardInfo.itemCard;
			newCardInfo.remainCount = itemCardInfo.remainCount;

			tempInventory.Add(newCardInfo);
		}
	}

	void ClearTempInventory() {
		tempInventory.Clear();
	}

	/// <summary>
	/// Returns true only when the item needs a new slot and the simulated inventory is already at
	/// myLimitItemSlot. Codes of type NONE count as fitting.
	/// </summary>
	bool IsFullAddItemTempInventory(int itemCode, int addCount) {
		GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(itemCode);
		if(itemType == GameManager.BaseItemCard.ITEM_TYPE.NONE) return false;

		GameManager.BaseItemCard baseItemCard = GameManager.Instance.GetBaseItemCard(itemCode);
		// Nor do codes with no item entry.
		if(baseItemCard == null) return false;
		// Stackable items fill existing stacks of the same code first. With a stack max of 10, a
		// stack at 7 and 5 added, the stack becomes 10 and the remaining 2 go on to the slot
		// check; adding 3 instead would fit and return false. Max counts of 1 or 255 skip the
		// stacking loop.
		int baseMaxCount = baseItemCard.GetMaxCount();
		if(baseMaxCount != 1 && baseMaxCount != 255) {
			for(int index = 0;index < tempInventory.Count;index++) {
				GameManager.ItemCardInfo itemCardInfo = tempInventory[index] as GameManager.ItemCardInfo;
				if(itemCardInfo.itemCard.baseItemType == itemType && itemCardInfo.itemCard.GetItemCode() == itemCode) {
					int itemMaxCount = itemCardInfo.itemCard.GetMaxCount();
					if(itemCardInfo.remainCount < itemMaxCount) {
						if(itemCardInfo.remainCount + addCount > itemMaxCount) {
							addCount -= itemMaxCount - itemCardInfo.remainCount;
							itemCardInfo.remainCount = itemMaxCount;
						}
						else {
							itemCardInfo.remainCount += addCount;
							return false;
						}
					}
				}
			}
		}

		// Once the count of simulated entries reaches the slot limit, any leftover amount is
		// reported as not fitting.
		if(tempInventory.Count >= GameManager.Instance.myLimitItemSlot.v) {
			return true;
		}

		GameManager.ItemCardInfo newCardInfo = new GameManager.ItemCardInfo();
		newCardInfo.itemCard = baseItemCard;
		newCardInfo.remainCount = addCount;

		// Only equipment-like types take a simulated slot, so later checks in the same pass see it
		// as used; currency and ticket types take none.
		switch(itemType) {
		case GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK:
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
		case GameManager.BaseItemCard.ITEM_TYPE.MASK:
		case GameManager.BaseItemCard.ITEM_TYPE.BOOST:
		case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:
			tempInventory.Add(newCardInfo);
			break;

		case GameManager.BaseItemCard.ITEM_TYPE.GOLD:
		case GameManager.BaseItemCard.ITEM_TYPE.CASH:
		case GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT:
		case GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT:
		case GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET:
		default:
			break;
		}

		return false;
	}
	#endregion

	#region Popup1
	/// <summary>
	/// With showCancel the OK button moves to x -100 and Cancel to x 100; otherwise OK returns to
	/// its base position and Cancel is hidden. It also clears the reply-offer flag, so callers that
	/// want the offer mode set sendSocialPointFriendPopup after calling this.
	/// </summary>
	void OpenPopup1(string text, bool showCancel = false) {
		popupPanel1_OkButton.isEnabled = true;
		popupPanel1_Label.text = text;

		if(showCancel) {
			popupPanel1_OkButtonParentObj.transform.localPosition = new Vector3(-100, basePopupOkButtonPos.y, basePopupOkButtonPos.z);
			popupPanel1_CancelButton.transform.localPosition = new Vector3(100, basePopupOkButtonPos.y, basePopupOkButtonPos.z);
			popupPanel1_CancelButton.gameObject.SetActive(true);
		}
		else {
			popupPanel1_OkButtonParentObj.transform.localPosition = basePopupOkButtonPos;
			popupPanel1_CancelButton.gameObject.SetActive(false);
		}

		popupPanelObj1.SetActive(true);

		sendSocialPointFriendPopup = false;
		showMaxWarningPopup1 = false;
		showTodayMaxWarningPopup1 = false;
	}

	// Receive Item List Popup
	void OpenPopup2(string text1, string text2) {
		// Starts popup two on its first page.
		popupPanel2_Label1.text = text1;
		popupPanel2_Label2.text = text2;
		popup2PageIndex = 0;
		UpdatePopup2Page();
		popupPanelObj2.SetActive(true);
	}

	/// <summary>
	/// The left arrow is hidden on page 0 and the right arrow when the list ends within this page:
	/// with 7 items, pages 0 and 1 show the right arrow and page 2 shows one card.
	/// </summary>
	void UpdatePopup2Page() {
		if(popup2PageIndex == 0) {
			popupPanel2_LeftButtonObj.SetActive(false);
		}
		else {
			popupPanel2_LeftButtonObj.SetActive(true);
		}

		if(receiveItemList.Count <= (popup2PageIndex * 3) + 3) {
			popupPanel2_RightButtonObj.SetActive(false);
		}
		else {
			popupPanel2_RightButtonObj.SetActive(true);
		}

		int leftCount = receiveItemList.Count - (popup2PageIndex * 3);
		for(int index = 0;index < 3;index++) {
			if(index < leftCount) {
				int itemIndex = popup2PageIndex * 3 + index;
				// Codes 100000000 to 199999999 build a player card, 200000000 to 299999999 a
				// manager card from the stored unique ID, and other codes an item card with the
				// stored count.
				if(receiveItemList[itemIndex].Key >= 100000000 && receiveItemList[itemIndex].Key < 200000000) {
					popupPanel2_PlayerCard[index].MakePlayerCard(receiveItemList[itemIndex].Key, 1, 2, GameManager.Instance.myUniformDeckCode.v, false);
					popupPanel2_PlayerCard[index].gameObject.SetActive(true);
					popupPanel2_ItemCard[index].gameObject.SetActive(false);
				}
				else if(receiveItemList[itemIndex].Key >= 200000000 && receiveItemList[itemIndex].Key < 300000000) {
					popupPanel2_PlayerCard[index].MakeManagerCard(receiveItemList[itemIndex].Value);
					popupPanel2_PlayerCard[index].gameObject.SetActive(true);
					popupPanel2_ItemCard[index].gameObject.SetActive(false);
				}
				else {
					popupPanel2_ItemCard[index].MakeCard(receiveItemList[itemIndex].Key, (int)receiveItemList[itemIndex].Value, CardBase.UniformType.HOME_PLAYER);
					popupPanel2_ItemCard[index].gameObject.SetActive(true);
					popupPanel2_PlayerCard[index].gameObject.SetActive(false);
				}
			}
			else {
				popupPanel2_ItemCard[index].gameObject.SetActive(false);
				popupPanel2_PlayerCard[index].gameObject.SetActive(false);
			}
		}

		// Visible cards are centred: one card sits at the centre, two sit half a gap to each side,
		// three sit a full gap apart. Player cards get a -2 Y offset on the outer positions.
		float playerCardOffsetY = -2f;
		if(leftCount == 1) {
			popupPanel2_ItemCard[0].transform.localPosition = receiveCenterCardPos;
			popupPanel2_PlayerCard[0].transform.localPosition = receiveCenterCardPos + new Vector3(0, playerCardOffsetY, 0);
		}
		else if(leftCount == 2) {
			popupPanel2_ItemCard[0].transform.localPosition = receiveCenterCardPos + new Vector3(-receiveCardOffsetX * 0.5f, 0, 0);
			popupPanel2_ItemCard[1].transform.localPosition = receiveCenterCardPos + new Vector3(receiveCardOffsetX * 0.5f, 0, 0);
			popupPanel2_PlayerCard[0].transform.localPosition = receiveCenterCardPos + new Vector3(-receiveCardOffsetX * 0.5f, playerCardOffsetY, 0);
			popupPanel2_PlayerCard[1].transform.localPosition = receiveCenterCardPos + new Vector3(receiveCardOffsetX * 0.5f, playerCardOffsetY, 0);
		}
		else if(leftCount >= 3) {
			popupPanel2_ItemCard[0].transform.localPosition = receiveCenterCardPos + new Vector3(-receiveCardOffsetX, 0, 0);
			popupPanel2_ItemCard[1].transform.localPosition = receiveCenterCardPos;
			popupPanel2_ItemCard[2].transform.localPosition = receiveCenterCardPos + new Vector3(receiveCardOffsetX, 0, 0);
			popupPanel2_PlayerCard[0].transform.localPosition = receiveCenterCardPos + new Vector3(-receiveCardOffsetX, playerCardOffsetY, 0);
			popupPanel2_PlayerCard[1].transform.localPosition = receiveCenterCardPos;
			popupPanel2_PlayerCard[2].transform.localPosition = receiveCenterCardPos + new Vector3(receiveCardOffsetX, playerCardOffsetY, 0);
		}
	}

	/// <summary>
	/// Raw platform error code parsed from the GameMessageCallBack param before it is mapped to a
	/// message type.
	/// </summary>
	int kakaoFailOriginErrorCode = 0;

	#region [소셜] Social Message Send
	/// <summary>
	/// Friends to receive social points through SendSocialPointRequest on the game server.
	/// </summary>
	List<string> sendSocialPointFriendList = new List<string>();
	/// <summary>
	/// Friends messaged one at a time through GameMessageCallBack; successes are also added to the
	/// server lists.
	/// </summary>
	List<string> sendKakaoFriendList = new List<string>();
	/// <summary>
	/// In type 1, ids still to be sent to the game server in batches of 20 by
	/// NetSendSocialPointResult; in type 2, a marker that a successful message is waiting to be
	/// sent.
	/// </summary>
	List<string> reserveSendList = new List<string>();
	/// <summary>
	/// Ids passed to the log on success and, in type 2, the list sent in SendSocialPointRequest.
	/// </summary>
	List<string> sendListToGameServer = new List<string>();
	/// <summary>
	/// Totals added up from each NetSendSocialPointResult response; both reset when sending starts
	/// in ClickPopup1OkButton.
	/// </summary>
	private int getTotalPointCount = 0;
	private int sendTotalCount = 0;
	/// <summary>
	/// True while popup one is showing the reply offer, so its OK starts sending instead of just
	/// closing.
	/// </summary>
	bool sendSocialPointFriendPopup = false;
	private bool showMaxWarningPopup1 = false;
	private bool showTodayMaxWarningPopup1 = false;
	/// <summary>
	/// Makes ClickPopup1OkButton show the reply offer after the current popup closes.
	/// </summary>
	private bool continueSocialWarningPopup1 = false;
	/// <summary>
	/// Chooses the single-recipient or multi-recipient text for the final social point result
	/// popup.
	/// </summary>
	bool sendSocialMessageOnlyOnePlayer = false;
	/// <summary>
	/// First blocked friend's nickname, first error kind and failure count gathered in type 2;
	/// reset when sending starts.
	/// </summary>
	string kakaoFailSendName = string.Empty;
	int kakaoFailSendCount = 0;
	int kakaoFailSendErrorCode = 0;

	/// <summary>
	/// Public callback for one message send, with the head of sendKakaoFriendList as the current
	/// recipient. In type 1 a success moves that id into both server lists, and the method calls
	/// itself with success true for the next id, so the whole queue is moved before
	/// NetSendSocialPointResult sends the server batches. In type 2 it handles a single recipient
	/// and then calls NetSendSocialPointResult.
	/// </summary>
	public void GameMessageCallBack(string param, bool success) {
		if(GameManager.Instance.configSocialAnswerType == 1) {
			if(success == true) {
				reserveSendList.Add(sendKakaoFriendList[0]);
				sendListToGameServer.Add(sendKakaoFriendList[0]);
			}

			sendKakaoFriendList.RemoveAt(0);
			if(sendKakaoFriendList.Count > 0) {
				GameMessageCallBack(sendKakaoFriendList[0], true);
			}
			else {
				if(reserveSendList.Count > 0) {
					NetSendSocialPointResult(true, 0);
				}
				else {
					NetSendSocialPointResult(true, 0);
				}
			}
		}
		else if(GameManager.Instance.configSocialAnswerType == 2) {
			if(success == true) {
				reserveSendList.Add(sendKakaoFriendList[0]);
				sendListToGameServer.Add(sendKakaoFriendList[0]);
			}
			else {
				// The param is parsed as an error code and mapped by
				// KakaoManager.GetErrorMessageType; a param that does not parse leaves the mapped
				// type at 0.
				int errorCode = 0;
				kakaoFailOriginErrorCode = 0;
				if(Int32.TryParse(param, out kakaoFailOriginErrorCode))
					errorCode = KakaoManager.Instance.GetErrorMessageType(kakaoFailOriginErrorCode);
				kakaoFailSendCount++;

				GameManager.MyFriendInfo myFriendInfo = null;
				GameManager.Instance.myFriendMap.TryGetValue(sendKakaoFriendList[0], out myFriendInfo);

				// Mapped type 3 blocks the friend every time and keeps the first blocked nickname.
				// Types 1, 2, 4, 5 and 0 are recorded only for the first failure, as 1, 2, 3, 4
				// and 5; types 2, 4 and 5 also block the friend so later replies skip them.
				if(errorCode == 3) {
					if(myFriendInfo != null) {
						myFriendInfo.kakaoBlock = true;
						if(kakaoFailSendName == string.Empty) kakaoFailSendName = myFriendInfo.kakaoNickName;
					}
				}
				else if(kakaoFailSendErrorCode == 0 && errorCode == 1) {
					kakaoFailSendErrorCode = 1;
				}
				else if(kakaoFailSendErrorCode == 0 && errorCode == 2) {
					if(myFriendInfo != null) myFriendInfo.kakaoBlock = true;
					kakaoFailSendErrorCode = 2;
				}
				else if(kakaoFailSendErrorCode == 0 && errorCode == 4) {
					if(myFriendInfo != null) myFriendInfo.kakaoBlock = true;
					kakaoFailSendErrorCode = 3;
				}
				else if(kakaoFailSendErrorCode == 0 && errorCode == 5) {
					if(myFriendInfo != null) myFriendInfo.kakaoBlock = true;
					kakaoFailSendErrorCode = 4;
				}
				else if(kakaoFailSendErrorCode == 0 && errorCode == 0) {
					kakaoFailSendErrorCode = 5;
				}
			}
			sendKakaoFriendList.RemoveAt(0);
			// The head is removed whatever the outcome; NetSendSocialPointResult then sends to the
			// server only if a success was recorded.
			NetSendSocialPointResult(true, 0);
		}
	}

	/// <summary>
	/// Has two roles. In offer mode it starts sending replies: type 1 sends to everyone queued,
	/// messaging first and then sending the server list in batches; type 2 sends to one recipient,
	/// message queue first. Otherwise it closes the popup and, when continueSocialWarningPopup1 is
	/// set and the social config allows, opens the reply offer for the queued friends.
	/// </summary>
	void ClickPopup1OkButton() {
		if(sendSocialPointFriendPopup) {
			popupPanel1_OkButton.isEnabled = false;
			kakaoFailSendName = string.Empty;
			kakaoFailSendCount = 0;
			kakaoFailSendErrorCode = 0;
			if(GameManager.Instance.configSocialAnswerType == 1) {
				reserveSendList.Clear();
				reserveSendList.AddRange(sendSocialPointFriendList);
				sendListToGameServer.Clear();
				sendListToGameServer.AddRange(reserveSendList);

				getTotalPointCount = 0;
				sendTotalCount = 0;
				if(sendKakaoFriendList.Count > 0) {
					colliderBoxObj.SetActive(true);
					sendEffectObj.SetActive(true);
					GameMessageCallBack(sendKakaoFriendList[0], true);
					return;
				}
				else if(sendSocialPointFriendList.Count > 0) {
					colliderBoxObj.SetActive(true);
					sendEffectObj.SetActive(true);
					NetManager.Instance.SendSocialPointRequest(NetSendSocialPointResult, ref sendSocialPointFriendList);
					return;
				}
				else {
					popupPanelObj1.SetActive(false);
				}
			}
			else if(GameManager.Instance.configSocialAnswerType == 2) {
				reserveSendList.Clear();
				sendListToGameServer.Clear();

				getTotalPointCount = 0;
				sendTotalCount = 0;
				if(sendKakaoFriendList.Count > 0) {
					colliderBoxObj.SetActive(true);
					sendEffectObj.SetActive(true);
					GameMessageCallBack(sendKakaoFriendList[0], true);
					return;
				}
				else if(sendSocialPointFriendList.Count > 0) {
					// Type 2 moves a single friend from the queue into the request, so each
					// confirmation sends points to one person.
					sendListToGameServer.Add(sendSocialPointFriendList[0]);
					sendSocialPointFriendList.RemoveAt(0);

					colliderBoxObj.SetActive(true);
					sendEffectObj.SetActive(true);
					NetManager.Instance.SendSocialPointRequest(NetSendSocialPointResult, ref sendListToGameServer);
					return;
				}
				else {
					popupPanelObj1.SetActive(false);
				}
			}
		}
		else {
			popupPanelObj1.SetActive(false);
		}
		if(continueSocialWarningPopup1 && GameManager.Instance.configShowSocial && GameManager.Instance.configSocialAnswerType > 0 && !sendSocialPointFriendPopup) {
			if(sendSocialPointFriendList.Count > 0 || sendKakaoFriendList.Count > 0) {
				// Removes duplicate ids from both queues, then removes from the server queue any
				// id that is also in the message queue, so each friend is queued on one route.
				// Server [a, b, a] with message [b] becomes server [a] and message [b].
				Dictionary<string, bool> tempList = new Dictionary<string, bool>();
				for(int index = 0;index < sendSocialPointFriendList.Count;index++) {
					bool value = false;
					if(!tempList.TryGetValue(sendSocialPointFriendList[index], out value)) {
						tempList.Add(sendSocialPointFriendList[index], value);
					}
				}
				sendSocialPointFriendList.Clear();
				foreach(KeyValuePair<string, bool> pair in tempList) {
					sendSocialPointFriendList.Add(pair.Key);
				}

				tempList.Clear();
				for(int index = 0;index < sendKakaoFriendList.Count;index++) {
					bool value = false;
					if(!tempList.TryGetValue(sendKakaoFriendList[index], out value)) {
						tempList.Add(sendKakaoFriendList[index], value);
					}
				}
				sendKakaoFriendList.Clear();
				foreach(KeyValuePair<string, bool> pair in tempList) {
					sendKakaoFriendList.Add(pair.Key);
				}
				for(int index = 0;index < sendSocialPointFriendList.Count;index++) {
					bool value = false;
					if(tempList.TryGetValue(sendSocialPointFriendList[index], out value)) {
						sendSocialPointFriendList.RemoveAt(index);
						// Steps back after RemoveAt because the next id has shifted into the
						// current position.
						index--;
					}
				}
				// Type 1 asks once for everyone: with one recipient the name comes from the friend
				// map, then the non-app friend list, else default text 644 (text 3039); with more
				// it uses text 3040.
				if(GameManager.Instance.configSocialAnswerType == 1) {
					if(sendSocialPointFriendList.Count + sendKakaoFriendList.Count == 1) {
						sendSocialMessageOnlyOnePlayer = true;
						string nickName = GameManager.Instance.GetLocalizationSystemTxt(644);
						string kakaoId = string.Empty;
						if(sendSocialPointFriendList.Count == 1)
							kakaoId = sendSocialPointFriendList[0];
						else if(sendKakaoFriendList.Count == 1)
							kakaoId = sendKakaoFriendList[0];

						GameManager.MyFriendInfo myFriendInfo = GameManager.Instance.GetMyFriendInfo(kakaoId);
						if(myFriendInfo != null)
							nickName = GameManager.Instance.ChangeShortName(myFriendInfo.kakaoNickName);
						else {
							KakaoFriends.Friend nonAppFriend = KakaoFriends.Instance.GetNonAppFriendInfo(kakaoId);
							if(nonAppFriend != null)
								nickName = GameManager.Instance.ChangeShortName(nonAppFriend.nickname);
						}
							
						OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(3039), nickName), true);
					}
					else {
						sendSocialMessageOnlyOnePlayer = false;
						OpenPopup1(GameManager.Instance.GetLocalizationSystemTxt(3040), true);
					}
					sendSocialPointFriendPopup = true;
				}
				else if(GameManager.Instance.configSocialAnswerType == 2) {
					sendSocialMessageOnlyOnePlayer = true;
					string nickName = GameManager.Instance.GetLocalizationSystemTxt(644);
					string kakaoId = string.Empty;
					if(sendKakaoFriendList.Count > 0)
						kakaoId = sendKakaoFriendList[0];
					else if(sendSocialPointFriendList.Count > 0)
						kakaoId = sendSocialPointFriendList[0];
					
					GameManager.MyFriendInfo myFriendInfo = GameManager.Instance.GetMyFriendInfo(kakaoId);
					if(myFriendInfo != null)
						nickName = GameManager.Instance.ChangeShortName(myFriendInfo.kakaoNickName);
					else {
						KakaoFriends.Friend nonAppFriend = KakaoFriends.Instance.GetNonAppFriendInfo(kakaoId);
						if(nonAppFriend != null)
							nickName = GameManager.Instance.ChangeShortName(nonAppFriend.nickname);
					}

					OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(3039), nickName), true);
					sendSocialPointFriendPopup = true;
				}
				// Returning keeps continueSocialWarningPopup1 set while the offer is open.
				return;
			}
		}
		// Reached when there is nothing more to offer, which ends the reply chain.
		continueSocialWarningPopup1 = false;
	}

	/// <summary>
	/// In type 2 offer mode, Cancel drops the recipient that was named (message queue first, like
	/// the offer) and moves to the next one. OpenPopup1 with empty text clears the offer flag, so
	/// the OK call takes its closing path and then opens the offer for the next recipient, or ends
	/// when the queues are empty.
	/// </summary>
	void ClickPopup1CancelButton() {
		popupPanelObj1.SetActive(false);

		if(GameManager.Instance.configSocialAnswerType == 2 && sendSocialPointFriendPopup) {
			if(sendKakaoFriendList.Count > 0) {
				sendKakaoFriendList.RemoveAt(0);
			}
			else if(sendSocialPointFriendList.Count > 0) {
				sendSocialPointFriendList.RemoveAt(0);
			}
			continueSocialWarningPopup1 = true;
			OpenPopup1(string.Empty);
			ClickPopup1OkButton();
		}
	}
	#endregion

	void ClickPopup2OkButton() {
		popupPanelObj2.SetActive(false);
	}

	void ClickPopup2LeftButton() {
		// Never goes below the first page.
		popup2PageIndex = Mathf.Max(popup2PageIndex - 1, 0);
		UpdatePopup2Page();
	}

	void ClickPopup2RightButton() {
		// The last page is (count - 1) / 3: 7 items give page 2, and 0 items give 0 because
		// integer division truncates toward zero.
		popup2PageIndex = Mathf.Clamp(popup2PageIndex + 1, 0, (receiveItemList.Count - 1) / 3);
		UpdatePopup2Page();
	}

	/// <summary>
	/// The server packs two counts into resultValue: 300012 gives 3 points gained and 12 sends.
	/// While reserveSendList is not empty, type 1 sends its next batch of up to 20 and type 2 sends
	/// sendListToGameServer, then the method waits for the next response. The final response closes
	/// the loading state and shows the result.
	/// </summary>
	public void NetSendSocialPointResult(bool bSuccess, int resultValue) {
		if(bSuccess) {
			int getCount = resultValue / 100000;
			int sendCount = resultValue % 100000;
			getTotalPointCount += getCount;
			sendTotalCount += sendCount;
			if(reserveSendList.Count > 0) {
				if(GameManager.Instance.configSocialAnswerType == 1) {
					sendSocialPointFriendList.Clear();
					if(reserveSendList.Count > 20) {
						for(int index = 0;index < 20;index++) {
							sendSocialPointFriendList.Add(reserveSendList[index]);
						}
						reserveSendList.RemoveRange(0, 20);
					}
					else {
						sendSocialPointFriendList.AddRange(reserveSendList);
						reserveSendList.Clear();
					}
					NetManager.Instance.SendSocialPointRequest(NetSendSocialPointResult, ref sendSocialPointFriendList);
					return;
				}
				else if(GameManager.Instance.configSocialAnswerType == 2) {
					reserveSendList.Clear();
					NetManager.Instance.SendSocialPointRequest(NetSendSocialPointResult, ref sendListToGameServer);
					return;
				}
			}

			colliderBoxObj.SetActive(false);
			sendEffectObj.SetActive(false);

			// Type 1 clears both queues once everything is sent; type 2 keeps them so the next
			// recipient can be offered.
			if(GameManager.Instance.configSocialAnswerType == 1) {
				sendSocialPointFriendList.Clear();
				sendKakaoFriendList.Clear();
			}
			popupPanelObj1.SetActive(false);

			GameManager.Instance.UpdateTopBar();
			// The mission count uses this response's sendCount, not the running sendTotalCount.
			MissionManager.Instance.GiftBallToFriend(sendCount);

			if(getTotalPointCount > 0) {
				if(sendSocialMessageOnlyOnePlayer) {
					// In type 2, OK on the result popup leads back into the offer for the next
					// queued recipient.
					if(GameManager.Instance.configSocialAnswerType == 2) {
						continueSocialWarningPopup1 = true;
					}

					// Text depends on whether the player is now at the 2000-point cap and whether
					// one or several recipients were chosen.
					if(GameManager.Instance.mySocialCount.v >= 2000) {
						OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(3041), getTotalPointCount, GameManager.Instance.mySocialCount.v, string.Empty));
					}
					else {
						OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(3042), getTotalPointCount, GameManager.Instance.mySocialCount.v, string.Empty));
					}
				}
				else {
					if(GameManager.Instance.mySocialCount.v >= 2000) {
						OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(3043), getTotalPointCount, GameManager.Instance.mySocialCount.v, string.Empty));
					}
					else {
						OpenPopup1(string.Format(GameManager.Instance.GetLocalizationSystemTxt(3044), getTotalPointCount, GameManager.Instance.mySocialCount.v, string.Empty));
					}
				}

				// Copies the recipient ids into an array for the log call along with the points
				// gained.
				if(sendListToGameServer.Count > 0) {
					string[] kakaoList = new string[sendListToGameServer.Count];
					for(int index = 0;index < sendListToGameServer.Count;index++) {
						kakaoList[index] = sendListToGameServer[index];
					}
					FenretoLogManager.Instance.SendSPoint(kakaoList, getTotalPointCount);
				}
			}
		}
		else {
			// A failed send drops both queues and hides the whole panel.
			colliderBoxObj.SetActive(false);
			sendEffectObj.SetActive(false);

			sendSocialPointFriendList.Clear();
			sendKakaoFriendList.Clear();

			popupPanelObj1.SetActive(false);

			GameManager.Instance.UpdateTopBar();
			this.gameObject.SetActive(false);
		}
	}
	#endregion
}
