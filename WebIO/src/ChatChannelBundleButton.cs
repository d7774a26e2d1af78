/*
 * Shows one button that stands for a block of 100 chat channels. Its label gives the block's
 * 1-based first and last channel numbers, its background sprite changes when selected, and a click
 * reports its block number through onClick.
 */
using UnityEngine;

public class ChatChannelBundleButton : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/Chatting/ChatChannelBundleButton";

	public UISprite backgroundSprite;
	public UILabel channelLabel;

	public delegate void ClickEvent(int channel);
	public ClickEvent onClick;

	private bool mSelected;
	private int mBundleNo;

	public int bundleNo
	{
		get
		{
			return mBundleNo;
		}
		set
		{
			// Block 2 with a channel count of 250 gives 201 and 300, clamped to 250, so the label
			// reads 0201~0250.
			int firstNum = value * 100 + 1;
			int lastNum = (value + 1) * 100;
			if (lastNum > ChattingManager.Instance.channelCount)
			{
				lastNum = ChattingManager.Instance.channelCount;
			}

			channelLabel.text = string.Format("{0}~{1}", firstNum.ToString("D04"), lastNum.ToString("D04"));
			mBundleNo = value;
		}
	}

	public bool isSelected
	{
		get
		{
			return mSelected;
		}
		set
		{
			if (isSelected != value)
			{
				backgroundSprite.spriteName = value ? "Chating_Channel_BG_BIG_Active" : "Chating_Channel_BG_BIG_DeActive";

				mSelected = value;
			}
		}
	}

	void Awake()
	{
		mSelected = false;
		mBundleNo = 0;
	}

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(bundleNo);
		}
	}
}
