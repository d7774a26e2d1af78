/*
 * Represents one purchasable golden-goal charge entry: setting Price, Amount or Bonus stores the
 * value and refreshes its label, and a click reports ItemIndex through onClickSelectButton.
 */
using UnityEngine;
using System;

public class GoldengoalChargeItem : MonoBehaviour 
{
	public const string PREFAB_PATH = "Prefabs/Goldengoal/GoldengoalChargeItem";
	
	public UILabel priceLabel;
	public UILabel amountLabel;
	public UILabel unitLabel;
	
	// 아이템이 선택되었을 때 호출됨
	public Action<int> onClickSelectButton;
	
	private int itemIndex;
	private float price;
	private int bonus;
	private int amount;
	
	public float Price 
	{
		get
		{
			return price;
		}
		set
		{
			price = value;
			UpdatePrice();
		}
	}
	
	
	public int Amount
	{
		set
		{
			amount = value;
			UpdateAmount();
		}
	}
	
	public int Bonus
	{
		get
		{
			return bonus;
		}
		set
		{
			bonus = value;
			UpdateAmount();
		}
	}
	
	public int ItemIndex
	{
		get
		{
			return itemIndex;
		}
		set
		{
			itemIndex = value;
		}
	}
	
	void Awake()
	{
		// reset
		price = 0f;
		itemIndex = 0;
		amount = 0;
		bonus = 0;
		// Awake clears the callback, so it must be assigned after the object has awakened or it is
		// lost.
		onClickSelectButton = null;
		
		UpdatePrice();
		UpdateAmount();
	}
	
	void OnClickSelectButton()
	{
		Debug.Log("select button clicked");
		if (onClickSelectButton != null)
		{
			onClickSelectButton(ItemIndex);
		}
	}
	

	
	void UpdatePrice()
	{
		priceLabel.text = price.ToString();
	}
	void UpdateAmount()
	{
		if (bonus > 0)
		{
			// NGUI color tags: amount 100 with bonus 20 renders as a yellow 100 followed by a pink
			// (+20); a bonus of 0 or less shows the amount alone.
			amountLabel.text = string.Format("[ffff00]{0}[-] [ffa6fc](+{1})[-]", amount, bonus);
		} 
		else
		{
			amountLabel.text = string.Format("[ffff00]{0}[-]", amount);
		}
	}

}
