using UnityEngine;

/// <summary>
/// Popup listing a player card's three potentials (skills): name and explanation of each, with the
/// one the player has active marked. Slots whose potential is not in the table are hidden.
/// </summary>
public class SkillInformationScript : MonoBehaviour
{
	public GameObject[] skillObj = new GameObject[3];
	public UILabel[] skillNameLabel = new UILabel[3];
	public UILabel[] skillExplainLabel = new UILabel[3];
	public GameObject[] activeMarkObj = new GameObject[3];

	public void Initialize(GameManager.PlayerInfo playerInfo, bool isWideUse)
	{
		Show(playerInfo.tableOriginCardInfo, playerInfo.GetPotentialIndex());
	}

	/// <summary>
	/// A card from the table alone has no active potential, so none is marked.
	/// </summary>
	public void Initialize(GameManager.PlayerCard playerCard, bool isWideUse)
	{
		Show(playerCard, -1);
	}

	void Show(GameManager.PlayerCard card, int activePotentialIndex)
	{
		gameObject.SetActive(true);

		for (int i = 0; i < skillObj.Length; ++i)
		{
			GameManager.PotentialTable potential = (card != null && i < card.potential.Length) ? GameManager.Instance.GetPotentialTable(card.potential[i]) : null;
			if (skillObj[i] != null)
				skillObj[i].SetActive(potential != null);
			if (potential == null)
				continue;

			if (skillNameLabel[i] != null)
				skillNameLabel[i].text = potential.name;
			if (skillExplainLabel[i] != null)
				skillExplainLabel[i].text = potential.explanation;
			if (activeMarkObj[i] != null)
				activeMarkObj[i].SetActive(card.potential[i] == activePotentialIndex);
		}
	}

	public void Click_Close()
	{
		gameObject.SetActive(false);
	}
}
