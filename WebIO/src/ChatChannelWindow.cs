/*
 * Builds and drives the channel picker. CreateButtons spawns one bundle button per 100 channels
 * and a fixed set of 100 channel buttons; these are renumbered, not recreated, when another bundle
 * is chosen. Selection lives in three fields: the bundle index, the highlighted button index (-1
 * for none) and the selected channel number, which stays set even while its bundle is not shown.
 * CreateButtons must run before Start, because Start and every selection index into the button
 * arrays.
 */
using UnityEngine;

public class ChatChannelWindow : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/Chatting/ChatChannelWindow";

	public UILabel titleLabel;
	public UIGrid bundleGrid;
	public UIGrid channelGrid;

	public delegate void OnClickChannelButton(int channelNo);
	public OnClickChannelButton onClickChannelButton;

	private ChatChannelBundleButton[] mBundleButtons;
	private ChatChannelButton[] mChannelButtons;
	private int mSelectedBundleIndex;
	private int mSelectedChannelIndex;
	private int mSelectedChannelNo;

	private GameObject mBundleButtonPrefab;
	private GameObject mChannelButtonPrefab;

	public string titleText
	{
		get
		{
			return titleLabel.text;
		}
		set
		{
			titleLabel.text = value;
		}
	}

	public void OpenWindow()
	{
		gameObject.SetActive(true);
	}
	
	public void CloseWindow()
	{
		gameObject.SetActive(false);
	}

	public void SelectChannel(int channelNo)
	{
		if (channelNo != mSelectedChannelNo)
		{
			// Stored before ClickBundleButton so that its renumbering loop can highlight this
			// channel when the bundle changes. Within the same bundle that call does nothing, and
			// the block below moves the highlight instead. Channel 234 gives bundle 2 and button
			// 34.
			mSelectedChannelNo = channelNo;

			int bundleIndex = channelNo / 100;
			ClickBundleButton(bundleIndex);

			int channelIndex = channelNo % 100;
			if (channelIndex != mSelectedChannelIndex)
			{
				if (mSelectedChannelIndex > -1)
				{
					mChannelButtons[mSelectedChannelIndex].isSelected = false;
				}

				mChannelButtons[channelIndex].isSelected = true;
				mSelectedChannelIndex = channelIndex;
			}

			// The title uses the 1-based number, so channel 234 shows as 235.
			titleText = string.Format(GameManager.Instance.GetLocalizationSystemTxt(208), channelNo + 1);
		}
	}

	public void CreateButtons(int channelCount)
	{
		#region 슬롯 버튼 생성

		// Ten slots cap the picker at 1000 channels. bundleCount is channelCount / 100 rounded up,
		// so 250 channels make 3 bundle buttons.
		mBundleButtons = new ChatChannelBundleButton[10];

		GameObject bundleButtonObj;
		GameObject gridObj = bundleGrid.gameObject;
		ChatChannelBundleButton componentBundleButton;

		int bundleCount = Mathf.CeilToInt(channelCount / 100.0f);
		for (int i = 0; i < bundleCount; i++)
		{
			bundleButtonObj = NGUITools.AddChild(gridObj, mBundleButtonPrefab);
			
			componentBundleButton = bundleButtonObj.GetComponent<ChatChannelBundleButton>();
			componentBundleButton.bundleNo = i;
			componentBundleButton.isSelected = false;
			componentBundleButton.onClick = ClickBundleButton;
			mBundleButtons[i] = componentBundleButton;
		}

		bundleGrid.Reposition();

		#endregion

		#region 채널 버튼 생성

		mChannelButtons = new ChatChannelButton[100];

		gridObj = channelGrid.gameObject;

		for (int i = 0; i < 100; i++)
		{
			GameObject channelButtonObj = NGUITools.AddChild(gridObj, mChannelButtonPrefab);

			ChatChannelButton channelButton = channelButtonObj.GetComponent<ChatChannelButton>();

			channelButton.isSelected = false;
			channelButton.onClick = ClickChannelButton;
			channelButton.channelNo = i;

			mChannelButtons[i] = channelButton;
		}

		channelGrid.Reposition();

		#endregion
	}

	void Awake()
	{
		mSelectedBundleIndex = -1;
		mSelectedChannelIndex = -1;
		mSelectedChannelNo = 0;
		titleText = string.Empty;

		mBundleButtonPrefab = Resource.Load<GameObject>(ChatChannelBundleButton.PREFAB_PATH);
		mChannelButtonPrefab = Resource.Load<GameObject>(ChatChannelButton.PREFAB_PATH);
	}

	void Start()
	{
		ClickBundleButton(0);
	}

	void Update()
	{

	}

	void ClickBundleButton(int bundleNo)
	{
		if (bundleNo != mSelectedBundleIndex)
		{
			if (mSelectedBundleIndex > -1)
			{
				mBundleButtons[mSelectedBundleIndex].isSelected = false;
			}

			if (mSelectedChannelIndex > -1)
			{
				mChannelButtons[mSelectedChannelIndex].isSelected = false;
				mSelectedChannelIndex = -1;
			}

			// In bundle 1, button i becomes channel 100 + i. The button matching
			// mSelectedChannelNo is highlighted and every other one is cleared.
			for (int i = 0; i < mChannelButtons.Length; i++)
			{
				mChannelButtons[i].channelNo = bundleNo * 100 + i;

				if (mChannelButtons[i].channelNo == mSelectedChannelNo)
				{
					mSelectedChannelIndex = i;
					mChannelButtons[i].isSelected = true;
				}
				else
				{
					mChannelButtons[i].isSelected = false;
				}
			}

			mBundleButtons[bundleNo].isSelected = true;

			mSelectedBundleIndex = bundleNo;

			// Scrolls the channel list back to its start after renumbering.
			channelGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		}
	}

	void ClickChannelButton(int channelNo)
	{
		// Only forwards the number; the window does not highlight the clicked button itself.
		if (onClickChannelButton != null)
		{
			onClickChannelButton(channelNo);
		}
	}

	void ClickCloseButton()
	{
		CloseWindow();
	}
}
