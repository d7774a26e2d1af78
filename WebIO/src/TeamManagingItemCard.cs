using UnityEngine;

/// <summary>
/// One cell of the item selection list: an item card, its level and a selection frame.
/// ItemSelectionPopup fills data, then calls MakeItem; a cell with no data shows nothing.
/// </summary>
public class TeamManagingItemCard : MonoBehaviour
{
	public ItemCardBase itemCard;
	public UILabel levelLabel;
	public GameObject selectObj;

	[HideInInspector]
	public ItemSelectionPopup.ItemData data;

	public void MakeItem()
	{
		if (data == null)
			return;

		if (itemCard != null)
			itemCard.MakeCard(data.itemIndex, data.count);
		if (levelLabel != null)
			levelLabel.text = string.Format("Lv{0}", data.level);
	}

	public void Select(bool bSelect)
	{
		if (selectObj != null)
			selectObj.SetActive(bSelect);
	}
}
