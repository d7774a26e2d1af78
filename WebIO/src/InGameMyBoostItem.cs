/*
 * Shows up to four boost items the team is using in the game. Tapping one shows its tooltip for
 * three seconds. ShowTooltip sets the deadline, and Update hides the tooltip once Time.time passes
 * it; -1 means no tooltip is pending.
 */
using UnityEngine;

public class InGameMyBoostItem : MonoBehaviour 
{
	public GameObject[] boostItemObj;
	public UISprite[] boostItemSprite;

	public GameObject[] boostTooltipObj;
	public UILabel[] boostTooltipLable;
	
	float showTooltipTime = -1;

	void Start () 
	{
	
	}
	
	void Update()
	{
		if( showTooltipTime >= 0 && showTooltipTime < Time.time)
		{
			showTooltipTime = -1;
			ShowTooltip(false);
		}
	}

	public void InitData()
	{
		ShowTooltip(false);
		for( int i = 0; i < 4; i++)
		{
			// A slot is shown only when its item code is above 0. The sprite is set only if a card
			// is found for that code.
			if( GameManager.Instance.myTeamUseBoostItemInGame[i] > 0 )
			{
				boostItemObj[i].SetActive(true);

				GameManager.ItemBoostCard card = GameManager.Instance.GetItemBoostCard( GameManager.Instance.myTeamUseBoostItemInGame[i] );
				if( card != null )
				{
					boostItemSprite[i].spriteName = card.spriteName;
					boostItemSprite[i].MakePixelPerfect();
				}
			}
			else 
			{
				boostItemObj[i].SetActive(false);
			}
		}
	}

	void ClickItem1()
	{
		ShowTooltip(true,0);
	}

	void ClickItem2()
	{
		ShowTooltip(true,1);
	}

	void ClickItem3()
	{
		ShowTooltip(true,2);
	}

	void ClickItem4()
	{
		ShowTooltip(true,3);
	}

	/// <summary>
	/// Showing a tooltip hides all the other slots' tooltips. If the tapped slot has no card,
	/// nothing new is shown and no deadline is set.
	/// </summary>
	void ShowTooltip(bool bShow, int index = 0 )
	{
		if( bShow )
		{
			for( int i = 0; i < 4; i++)
			{
				if( i == index )
				{
					GameManager.ItemBoostCard card = GameManager.Instance.GetItemBoostCard( GameManager.Instance.myTeamUseBoostItemInGame[i] );
					if( card != null )
					{
						// Each tap restarts the three-second timer from now.
						showTooltipTime = Time.time + 3;
						boostTooltipObj[i].SetActive(true);
						boostTooltipLable[i].text = card.explain;
					}
				}
				else
				{
					boostTooltipObj[i].SetActive(false);
				}
			}
		}
		else 
		{
			for( int i = 0; i < 4; i++)
			{
				boostTooltipObj[i].SetActive(false);
			}
		}
	}
}
