/*
 * Shows one channel of the current block as a three-digit, 1-based number, hides itself past
 * ChattingManager's channel count, and reports its channel number on click.
 */
using UnityEngine;

public class ChatChannelButton : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/Chatting/ChatChannelButton";

	public UISprite backgroundSprite;
	public UILabel channelLabel;

	public delegate void ClickEvent(int channel);
	public ClickEvent onClick;

	private bool mSelected;
	private int mChannelNo;


	public int channelNo
	{
		get
		{
			return mChannelNo;
		}
		set
		{
			if (channelNo != value)
			{
				channelLabel.text = (value + 1).ToString("D03");
				mChannelNo = value;

				// With 250 channels, channel 260 is hidden, while channel 249 stays visible and
				// reads 250.
				gameObject.SetActive(channelNo < ChattingManager.Instance.channelCount);
			}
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
				backgroundSprite.spriteName = value ? "Chating_Channel_BG_Small_Active" : "Chating_Channel_BG_Small_Deactive";

				mSelected = value;
			}
		}
	}

	void Awake()
	{
		mSelected = false;
		// Starting at -1 means the first assignment, even of channel 0, passes the change check
		// and sets the label.
		mChannelNo = -1;
	}

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(channelNo);
		}
	}
}
