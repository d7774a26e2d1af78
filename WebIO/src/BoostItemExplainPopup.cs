/*
 * Shows a short-lived tooltip whose background is a left, center and right sprite, stretched to
 * fit the text. The first open caches the sprites' and labels' starting y positions, the center
 * width and the right sprite's scale. Every open then fills the labels, measures the printed text,
 * resizes the background pieces and places the labels. It also sets a hide time 1.5 seconds ahead,
 * which Update enforces. The item-code OpenPopup also moves the box to one of six anchors, the
 * rank-reward OpenPopup keeps a zero anchor, and OpenPopup2 grows the box vertically by line count
 * instead of horizontally.
 */
using UnityEngine;

public class BoostItemExplainPopup : MonoBehaviour
{
	public UILabel boostItemNameLabel;
	public UILabel boostItemExplainLabel;

	public UISprite leftBgSprite;
	public UISprite centerBgSprite;
	public UISprite rightBgSprite;

	float leftBgBaseY;
	float centerBgBaseY;
	float rightBgBaseY;

	float nameBaseY;
	float explainBaseY;

	float centerBgWidth;

	Vector3 mBasePos = Vector3.zero;
	Vector3 mBaseScale = Vector3.zero;

	bool bInit = false;
	/// <summary>
	/// Time after which Update hides the popup. It is -1 while unset, so a popup activated without
	/// an open call hides on the next frame.
	/// </summary>
	float showTime = -1;


	/// <summary>
	/// Offset added to every position this script sets, letting the caller move the whole tooltip.
	/// </summary>
	public Vector3 basePos
	{
		set
		{
			mBasePos = value;
		}

		get
		{
			return mBasePos;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(gameObject.activeSelf)
		{
			if(showTime < Time.time)
			{
				showTime = -1;
				gameObject.SetActive(false);
			}
		}
	}

	void InitData()
	{
		bInit = true;

		leftBgBaseY = leftBgSprite.transform.localPosition.y;
		centerBgBaseY = centerBgSprite.transform.localPosition.y;
		rightBgBaseY = rightBgSprite.transform.localPosition.y;
		nameBaseY = boostItemNameLabel.transform.localPosition.y;
		explainBaseY = boostItemExplainLabel.transform.localPosition.y;

		centerBgWidth = centerBgSprite.transform.localScale.x;

		// Kept so OpenPopup2 can restore the right piece's scale before growing it.
		mBaseScale = rightBgSprite.transform.localScale;
	}

	public void OpenPopup(int boostItemCode, int index)
	{
		if(bInit == false)
			InitData();

		// Out-of-range slots fall back to the nearest anchor, 0 or 5.
		index = Mathf.Clamp(index, 0, 5);

		GameManager.ItemBoostCard card = GameManager.Instance.GetItemBoostCard(boostItemCode);
		if(card != null)
		{
			showTime = Time.time + 1.5f;
			Vector3 offSetA = Vector3.zero;
			float offSetY = 0f;
			// The slot picks the anchor x; slots 4 and 5 also drop the box by 160 units.
			switch(index)
			{
			case 0:	// Top
				offSetA = new Vector3(150f, centerBgBaseY, 1f);
				break;
			case 1:	// Left
				offSetA = new Vector3(275f, centerBgBaseY, 1f);
				break;
			case 2:	// Center
				offSetA = new Vector3(400f, centerBgBaseY, 1f);
				break;
			case 3:	// Right
				offSetA = new Vector3(525f, centerBgBaseY, 1f);
				break;
			case 4:	// Team Left
				offSetA = new Vector3(275f, centerBgBaseY, 1f);
				offSetY = -160f;
				break;
			case 5:	// Team Center
				offSetA = new Vector3(400f, centerBgBaseY, 1f);
				offSetY = -160f;
				break;
			}

			centerBgSprite.transform.localPosition = offSetA + new Vector3(0, offSetY, 0f) + basePos;
			leftBgSprite.transform.localPosition = new Vector3(offSetA.x, leftBgBaseY + offSetY, 1f) + basePos;
			// The right piece starts one center width to the right of the anchor.
			rightBgSprite.transform.localPosition = new Vector3(offSetA.x + centerBgWidth, leftBgBaseY + offSetY, 1f) + basePos;

			boostItemNameLabel.text = card.name;
			boostItemExplainLabel.text = card.explain;
			
			float lenSum = 300;
			float xPos = 55f;
			float maxLen = 590f;
			
			// Printed size times font size, then times label x scale over font size, leaves the
			// printed size scaled by the label's x scale.
			Vector2 textSize = boostItemExplainLabel.font.CalculatePrintedSize(boostItemExplainLabel.text, false, UIFont.SymbolStyle.None) * boostItemExplainLabel.font.size;
			textSize *= boostItemExplainLabel.transform.localScale.x / boostItemExplainLabel.font.size;
			
			// Adds 40 units of padding to the text width.
			lenSum = textSize.x + 40f;
			
			float centerWidthOffSet = (int)(centerBgWidth*0.5f);
			
			// Example with a center width of 30: half is 15, so the left piece is 55-15 = 40. Text
			// 200 wide gives 240 in total, so the right piece is 240-40-30 = 170.
			float leftBgScaleX = xPos - centerWidthOffSet;
			float rightBgScaleX = lenSum - leftBgScaleX - centerBgWidth;
			
			// If the right piece would pass x 590, it is cut back and the surplus moves to the
			// left piece, keeping the total width. At anchor 525 the right piece becomes
			// 590-15-525 = 50, and the left grows by 120 to 160.
			if(offSetA.x + centerWidthOffSet + rightBgScaleX > maxLen)
			{
				float temp = rightBgScaleX;
				rightBgScaleX = maxLen - centerWidthOffSet - offSetA.x;
				leftBgScaleX +=  temp - rightBgScaleX;
			}
			
			Vector3 tempScale = leftBgSprite.transform.localScale;
			tempScale.x = leftBgScaleX;
			leftBgSprite.transform.localScale = tempScale;
			tempScale = rightBgSprite.transform.localScale;
			tempScale.x = rightBgScaleX;
			rightBgSprite.transform.localScale = tempScale;
			
			tempScale = boostItemNameLabel.transform.localPosition;
			// Labels start 20 units in from the left sprite's x minus its stretched width.
			tempScale.x = leftBgSprite.transform.localPosition.x - leftBgScaleX + 20f;
			tempScale.y = nameBaseY + offSetY + basePos.y;
			boostItemNameLabel.transform.localPosition = tempScale;
			
			tempScale = boostItemExplainLabel.transform.localPosition;
			tempScale.x = leftBgSprite.transform.localPosition.x - leftBgScaleX + 20f;
			tempScale.y = explainBaseY + offSetY + basePos.y;
			boostItemExplainLabel.transform.localPosition = tempScale;

			gameObject.SetActive(true);

		}

	}


	public void OpenPopup(int index)
	{
		if(bInit == false)
			InitData();

		GameManager gm = GameManager.Instance;
		
		// An entry of another type casts to null, and then nothing is shown.
		GameManager.GroupRankRewardTable table = gm.groupRankRewardList[index] as GameManager.GroupRankRewardTable;
		if(table != null)
		{
			showTime = Time.time + 1.5f;
			Vector3 offSetA = Vector3.zero;
			float offSetY = 0f;

			boostItemNameLabel.text = table.rankExplain;
			boostItemExplainLabel.text = table.rewardExplain;
			
			float lenSum = 500;
			float xPos = 55f;
			float maxLen = 790f;
			
			float nameTextWidth = boostItemNameLabel.transform.localScale.x / boostItemNameLabel.font.size;
			float explainTextWidth = boostItemExplainLabel.transform.localScale.x / boostItemExplainLabel.font.size;

			Vector2 nameTextSize = boostItemNameLabel.font.CalculatePrintedSize(boostItemNameLabel.text, false, UIFont.SymbolStyle.None) * boostItemExplainLabel.font.size;
			Vector2 explainTextSize = boostItemExplainLabel.font.CalculatePrintedSize(boostItemExplainLabel.text, false, UIFont.SymbolStyle.None) * boostItemExplainLabel.font.size;
			Vector2 textSize = boostItemExplainLabel.font.CalculatePrintedSize(boostItemExplainLabel.text, false, UIFont.SymbolStyle.None) * boostItemExplainLabel.font.size;

			// Width comes from whichever label has more characters, compared by string length
			// rather than by printed width.
			if(boostItemNameLabel.text.Length <= boostItemExplainLabel.text.Length)
			{
				textSize = explainTextSize;
				textSize *= explainTextWidth;
			}
			else
			{
				textSize = nameTextSize;
				textSize *= nameTextWidth;
			}


			lenSum = textSize.x + 40f;
			
			float centerWidthOffSet = (int)(centerBgWidth*0.5f);
			
			float leftBgScaleX = xPos - centerWidthOffSet;
			float rightBgScaleX = lenSum - leftBgScaleX - centerBgWidth;
			
			// offSetA stays zero here, so the background is only resized, not moved, with a 790
			// limit.
			if(offSetA.x + centerWidthOffSet + rightBgScaleX > maxLen)
			{
				float temp = rightBgScaleX;
				rightBgScaleX = maxLen - centerWidthOffSet - offSetA.x;
				leftBgScaleX +=  temp - rightBgScaleX;
			}
			
			Vector3 tempScale = leftBgSprite.transform.localScale;
			tempScale.x = leftBgScaleX;
			leftBgSprite.transform.localScale = tempScale;
			tempScale = rightBgSprite.transform.localScale;
			tempScale.x = rightBgScaleX;
			rightBgSprite.transform.localScale = tempScale;
			
			tempScale = boostItemNameLabel.transform.localPosition;
			tempScale.x = leftBgSprite.transform.localPosition.x - leftBgScaleX + 20f;
			tempScale.y = nameBaseY + offSetY + basePos.y;
			boostItemNameLabel.transform.localPosition = tempScale;
			
			tempScale = boostItemExplainLabel.transform.localPosition;
			tempScale.x = leftBgSprite.transform.localPosition.x - leftBgScaleX + 20f;
			tempScale.y = explainBaseY + offSetY + basePos.y;
			boostItemExplainLabel.transform.localPosition = tempScale;
			
			gameObject.SetActive(true);
		}
	}

	public void OpenPopup2(int index)
	{
		if(bInit == false)
			InitData();

		// Restoring the cached scale first stops the height from piling up over repeated opens.
		rightBgSprite.transform.localScale = mBaseScale;

		GameManager gm = GameManager.Instance;
		
		GameManager.GroupRankRewardTable table = gm.groupRankRewardList[index] as GameManager.GroupRankRewardTable;
		if(table != null)
		{
			showTime = Time.time + 1.5f;
			Vector3 offSetA = Vector3.zero;
			float offSetY = 0f;

			boostItemNameLabel.text = table.rankExplain;
			boostItemExplainLabel.text = table.rewardExplain;
			
			float lenSum = 0;

			float explainTextWidth = boostItemExplainLabel.transform.localScale.x / boostItemExplainLabel.font.size;
			
			Vector2 explainTextSize = boostItemExplainLabel.font.CalculatePrintedSize(boostItemExplainLabel.text, false, UIFont.SymbolStyle.None) * boostItemExplainLabel.font.size;
			Vector2 textSize = boostItemExplainLabel.font.CalculatePrintedSize(boostItemExplainLabel.text, false, UIFont.SymbolStyle.None) * boostItemExplainLabel.font.size;
			
			textSize = explainTextSize;
			textSize *= explainTextWidth;

			lenSum = textSize.x + 40f;

			// Padded text width over the label's line width, truncated. For example, 700 over 300
			// gives 2, so the right piece gains 32 in y scale at 16 per line.
			int realLineCount = (int)lenSum/boostItemExplainLabel.lineWidth;

			Vector3 tempScale = rightBgSprite.transform.localScale;
			tempScale.y = rightBgSprite.transform.localScale.y + (16*realLineCount);
			rightBgSprite.transform.localScale = tempScale;

			// Only the labels' y is reset here; their x stays wherever earlier opens put it.
			tempScale = boostItemNameLabel.transform.localPosition;
			tempScale.y = nameBaseY + offSetY + basePos.y;
			boostItemNameLabel.transform.localPosition = tempScale;
			
			tempScale = boostItemExplainLabel.transform.localPosition;
			tempScale.y = explainBaseY + offSetY + basePos.y;
			boostItemExplainLabel.transform.localPosition = tempScale;

			
			gameObject.SetActive(true);
		}


	}
}
