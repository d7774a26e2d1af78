/*
 * Shows the player's match history as a scrolling list that reuses six row objects, plus a second
 * tab for rules. OpenPopup sizes a per-entry profile texture cache and the list background and
 * collider. It then clears the row-to-entry map so that the next Update rebuilds every row. Each
 * frame on the record tab, Update works out how many row heights the draggable panel has scrolled.
 * When that count changes, it moves the six rows to entries passCount to passCount+5 and fills
 * them. Profile images load asynchronously, and LoadProfileTexture uses historyIndices to find
 * which visible row, if any, shows the finished entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleGameRecordPopup : MonoBehaviour
{
	public UIPanel scrollPanel;
	public UIDraggablePanel draggablePanel;
	public UISprite listBackgroundSprite;
	public BoxCollider listCollider;
	
	/// <summary>
	/// Six row slots; every array below is indexed the same way, so element i of each belongs to
	/// row i.
	/// </summary>
	public GameObject[] parentObject = new GameObject[6];
	public GameObject[] gameTypeFriendObj = new GameObject[6];
	public GameObject[] gameTypeGroupObj = new GameObject[6];	
	public UITexture[] profileImageTexture = new UITexture[6];
	public UILabel[] text1Label = new UILabel[6];
	public UILabel[] text2Label = new UILabel[6];
	public UILabel[] text2ememyLabel = new UILabel[6];
	public UILabel[] text2myLabel = new UILabel[6];
	public UILabel[] text3Label = new UILabel[6];
	public UISprite[] emblemSprite = new UISprite[6];
	public UISprite[] pointBgSprite = new UISprite[6];
	public UILabel[] winpointLabel = new UILabel[6];
	public UILabel[] losspointLabel = new UILabel[6];
	public UILabel[] pointLabel = new UILabel[6];
	public GameObject[] winObj = new GameObject[6];
	public GameObject[] lossObj = new GameObject[6];
	public GameObject[] drawObj = new GameObject[6];
	
	/// <summary>
	/// Row height, measured in Awake as the gap between rows 0 and 1; it converts scroll distance
	/// to entries and sizes the background.
	/// </summary>
	private float listOffsetY = 0;
	private float scrollBaseY = 0;
	/// <summary>
	/// Maps each of the six rows to the history index it shows, or -1 when the row is hidden;
	/// LoadProfileTexture searches it.
	/// </summary>
	private int[] historyIndices = new int[6];
	
	private Vector3 baseListObjPos = Vector3.zero;
	/// <summary>
	/// -1 never equals a computed passCount, so the first Update after OpenPopup always rebuilds
	/// the rows.
	/// </summary>
	private int prevPassCount = -1;

	/// <summary>
	/// One texture slot per history entry, null until loaded; AllocProfileImageArray sizes it to
	/// the history count.
	/// </summary>
	private Texture2D[] profileImageArray;

	public const int TAB_INDEX_RECORD = 0;
	public const int TAB_INDEX_RULE = 1;
	public const int TAB_INDEX_MAX = 2;
	
	public UIButton[] tabButtons = new UIButton[2];
	public UISprite[] tabSprites = new UISprite[2];
	public UIPanel[] bodyPanels = new UIPanel[2];

	private int currentTabIndex = 0;
	private int currentListStartIndex = -1;
	
	private void Awake()
	{
		// Row 1 must sit below row 0 so listOffsetY is positive; rows at y=100 and y=20 give a row
		// height of 80.
		baseListObjPos = parentObject[0].transform.localPosition;
		listOffsetY = (parentObject[0].transform.localPosition.y - parentObject[1].gameObject.transform.localPosition.y);
		draggablePanel.RestrictWithinBounds ( true );
		// Scroll distance in Update is measured from this starting panel y.
		scrollBaseY = draggablePanel.transform.localPosition.y;
	}
		
	void Update()
	{
		if (currentTabIndex != TAB_INDEX_RECORD)
		{
			return;
		}

		// The cast truncates toward zero: with a row height of 80, dragging up 250 gives passCount
		// 3 (entries 3 to 8), and dragging down 50 gives 0.
		float gap = draggablePanel.transform.localPosition.y - scrollBaseY;
		int passCount = (int)(gap / listOffsetY);
		
		// Rows are rebuilt only when the scroll crosses a row boundary; a pull past the top of one
		// row height or more gives a negative count and is ignored.
		if(passCount < 0 || passCount == prevPassCount )
			return;
		
		prevPassCount = passCount;
		currentListStartIndex = passCount;
		
		List<GameManager.GameHistoryInfo> historyList = GameManager.Instance.myGameHistoryList;

		DateTime dtNow = GameManager.Instance.GetDateTimeNow();
		
		for ( int i  = 0 ; i < 6 ; i++ )
		{
			if(i + passCount < historyList.Count)
			{		
				int historyIndex = i + passCount;
				GameManager.GameHistoryInfo historyInfo = historyList[historyIndex];
				
				historyIndices[i] = historyIndex;
				
				Vector3 listPos = baseListObjPos;
				// Each reused row is placed at its entry's own slot in the scrolled content, for
				// example entry 5 at base y minus 5 row heights.
				listPos.y -= ((passCount + i)) * listOffsetY;
				
				parentObject[i].SetActive ( true );
				parentObject[i].transform.localPosition = listPos;
				
				// A cached texture is used directly; otherwise the placeholder is shown and a load
				// is requested with the history index as a string tag, while entries with no URL
				// cache the placeholder so no load is attempted.
				if (profileImageArray[historyIndex] != null)
				{
					profileImageTexture[i].mainTexture = profileImageArray[historyIndex];
				}
				else
				{
					profileImageTexture[i].mainTexture = KakaoImageManager.Instance.baseProfileTexture;

					if (!string.IsNullOrEmpty(historyInfo.enemyProfileImageURL))
					{
						KakaoImageManager.Instance.LoadImage(historyInfo.enemyProfileImageURL, new KakaoImageManager.LoadCompleteDelegate(LoadProfileTexture), historyIndex.ToString(), true);
					}
					else
					{
						profileImageArray[historyIndex] = KakaoImageManager.Instance.baseProfileTexture;
					}
				}
				
				GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(historyInfo.emblemIndex);
				
				// A missing emblem or index 0 leaves the row's spriteName as it was.
				if (emblem != null && emblem.index != 0)
				{
					string emblemName = "emblem_" + emblem.sprite_number;
					emblemSprite[i].spriteName = emblemName;
				}
				
				text1Label[i].text = historyInfo.enemyTeamName;
				text1Label[i].color = new Color32(120,180,254,255);
				text1Label[i].transform.localPosition = new Vector3(-67.45244f, 19.47737f, 0);

				// The largest nonzero unit is shown: 1 day 3 hours uses text 1009 with 1, 2 hours
				// 45 minutes uses 1010 with 2, and anything under a minute uses seconds.
				TimeSpan timeDifference = dtNow - historyInfo.gameDate;

				if(timeDifference.Days > 0)
				{
					text3Label[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1009), timeDifference.Days);
				}
				else if(timeDifference.Hours > 0)
				{
					text3Label[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1010), timeDifference.Hours);
				}
				else if(timeDifference.Minutes > 0)
				{
					text3Label[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1011), timeDifference.Minutes);
				}
				else
				{
					text3Label[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1012), timeDifference.Seconds);
				}

				text2ememyLabel[i].text = historyInfo.enemyScore.ToString();
				
				// fot layout score
				if(text2ememyLabel[i].text.Length == 1)
				{
					// The separator and my score shift right by the enemy score's digit count:
					// +40/+54 for one digit, +60/+69 for two; longer scores keep the positions
					// already set.
					text2Label[i].transform.localPosition = text2ememyLabel[i].transform.localPosition + new Vector3(40f, 0f, 0f);
					text2myLabel[i].transform.localPosition = text2ememyLabel[i].transform.localPosition + new Vector3(54, 0f, 0f);
				}
				else if(text2ememyLabel[i].text.Length == 2)
				{
					text2Label[i].transform.localPosition = text2ememyLabel[i].transform.localPosition + new Vector3(60, 0f, 0f);
					text2myLabel[i].transform.localPosition = text2ememyLabel[i].transform.localPosition + new Vector3(69, 0f, 0f);
				}				
				
				text2myLabel[i].text = historyInfo.myScore.ToString();
			
				if(historyInfo.gameType == 0)
				{
					listPos = text3Label[i].cachedTransform.localPosition;
					text3Label[i].cachedTransform.localPosition = listPos;
				}
				else if(historyInfo.gameType == 1)
				{
					// A positive point shows as "+5" in the win label and a negative one as "-3"
					// in the loss label; zero leaves both labels as they were.
					int point = historyInfo.point;
					
					if(point > 0)
					{
						winpointLabel[i].text = "+" + point;
						winpointLabel[i].enabled = true;
						losspointLabel[i].enabled = false;
					}
					else if(point < 0)
					{
						losspointLabel[i].text = point.ToString();
						winpointLabel[i].enabled = false;
						losspointLabel[i].enabled = true;
					}
					
					// All three result markers are cleared first so a reused row shows only one;
					// the result is from this player's side, so a higher myScore is a win.
					winObj[i].SetActive(false);
					lossObj[i].SetActive(false);
					drawObj[i].SetActive(false);
					
					if(historyInfo.enemyScore < historyInfo.myScore)
					{
						winObj[i].SetActive(true);
					}
					else if(historyInfo.enemyScore > historyInfo.myScore)
					{
						lossObj[i].SetActive(true);
					}
					else
					{
						drawObj[i].SetActive(true);
					}
					
					listPos = text3Label[i].cachedTransform.localPosition;
					text3Label[i].cachedTransform.localPosition = listPos;
				}
			}
			else
			{
				// Rows past the end of the list are hidden and mapped to -1 so a late image
				// callback cannot target them.
				historyIndices[i] = -1;
				
				parentObject[i].SetActive(false);
				parentObject[i].transform.localPosition = baseListObjPos;
			}
		}
		
		// Makes the panel redraw and re-clip the rows just moved.
		scrollPanel.Refresh();
	}
	
	/// <summary>
	/// The cache and the background must be sized before the popup shows; the cleared indices and
	/// prevPassCount force a full rebuild on the next Update, even at the same scroll offset.
	/// </summary>
	public void OpenPopup()
	{
		AllocProfileImageArray ();
		AdjustScrollCollier();
		
		for ( int i = 0 ; i < historyIndices.Length ; i++ )
		{
			historyIndices[i] = -1;
		}
		
		prevPassCount = -1;
		
		gameObject.SetActive(true);

		SoundManager.Instance.PlaySound(1000, 0f, 1f, false, 0f, null);
	}
	
	/// <summary>
	/// The image loader's callback, whose param is the history index as a string from Update. this
	/// == null uses Unity's destroyed-object check, and an inactive popup returns without caching.
	/// </summary>
	private void LoadProfileTexture(string param, Texture2D texture)
	{
		if (this == null)
			return;

		if (gameObject.activeSelf == false)
		{
			return;
		}

		int dataIndex = int.Parse(param);

		if (dataIndex < profileImageArray.Length)
		{
			profileImageArray[dataIndex] = texture;
		}
		
		// The texture goes onto a row immediately only when that row still shows the loaded entry.
		int viewIndex = System.Array.FindIndex(historyIndices, value => value == dataIndex);

		if (viewIndex > -1 && viewIndex < profileImageTexture.Length)
		{
			profileImageTexture[viewIndex].mainTexture = texture;
		}
	}

	void ClickClose()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Does nothing if the tab is already selected; otherwise the selected tab's button is
	/// disabled, given the selected sprite and its body shown, and every other tab is reversed.
	/// Leaving the record tab pauses Update's rebuilds.
	/// </summary>
	private void ClickTab(int tabIndex)
	{
		if (currentTabIndex != tabIndex)
		{
			for ( int i = 0 ; i < TAB_INDEX_MAX ; i++ )
			{
				if ( i == tabIndex )
				{
					tabButtons[i].isEnabled = false;
					tabSprites[i].spriteName = "Popup_but_tap_001_01";
					bodyPanels[i].gameObject.SetActive ( true );
				}
				else
				{
					tabButtons[i].isEnabled = true;
					tabSprites[i].spriteName = "Popup_but_tap_001_02";
					bodyPanels[i].gameObject.SetActive ( false );
				}
			}

			currentTabIndex = tabIndex;
		}
	}

	/// <summary>
	/// Clicking either tab button routes to ClickTab with that tab's index.
	/// </summary>
	private void ClickTabRecord()
	{
		ClickTab(TAB_INDEX_RECORD);
	}

	private void ClickTabRule()
	{
		ClickTab(TAB_INDEX_RULE);
	}
	
	/// <summary>
	/// The cache is reallocated only when the history count changed, so textures persist across
	/// openings with an equal count; an empty list keeps any old array.
	/// </summary>
	private void AllocProfileImageArray()
	{
		List<GameManager.GameHistoryInfo> historyList = GameManager.Instance.myGameHistoryList;

		if (historyList.Count > 0)
		{
			if (profileImageArray == null || profileImageArray.Length != historyList.Count)
			{
				profileImageArray = new Texture2D [ historyList.Count ];
				
				for ( int i = 0 ; i < profileImageArray.Length ; i++ )
				{
					profileImageArray[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// Background height is at least 442: 10 entries at a row height of 80 give 800, and 3 entries
	/// give 442. The collider is four times that tall.
	/// </summary>
	private void AdjustScrollCollier()
	{
		Vector3 bgScale = listBackgroundSprite.cachedTransform.localScale;
		bgScale.y = Mathf.Max(442f, GameManager.Instance.myGameHistoryList.Count * listOffsetY);
		listBackgroundSprite.cachedTransform.localScale = bgScale;

		Vector3 colliderSize = listCollider.size;
		colliderSize.y = bgScale.y * 4f;
		listCollider.size = colliderSize;
	}
}
