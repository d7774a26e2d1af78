/*
 * Fills a player profile panel from a PlayerCard table entry: a level-1 card view, name, birthday,
 * height and weight, and nation and club, with emblem icons found through the game's emblem map.
 * Initialize draws everything, UpdateEmblemIcon then sets the icon and label visibility, and
 * finally the panel becomes active.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerDetailedInformation : MonoBehaviour
{
	public CardBaseGlobal cardBase;

	public UILabel lb_name;

	public UILabel lb_dayOfBirthTitle;

	public UILabel lb_physical_Stature;

	public UILabel lb_physical_Weigh;

	public UILabel lb_nation;

	public UILabel lb_club;

	public UISprite img_nation;

	public UISprite img_club;

	public GameObject obj_colliderBox;

	public void Initialize(GameManager.PlayerCard playerCard, int uniformCode = 0, bool isWideUse = false)
	{
		// Zero means the player's current uniform deck code is used.
		if (uniformCode == 0)
		{
			uniformCode = (int)GameManager.Instance.myUniformDeckCode;
		}
		cardBase.MakePlayerCard(playerCard.index, 1, 1, uniformCode);
		cardBase.SettingDetailedInformation();
		lb_name.text = playerCard.targetName;
		lb_dayOfBirthTitle.text = playerCard.birthday;
		// The casts truncate, so a height of 181.7 shows as 181 Cm.
		lb_physical_Stature.text = string.Format("{0} Cm", (int)playerCard.height);
		lb_physical_Weigh.text = string.Format("{0} Kg", (int)playerCard.weight);
		lb_nation.text = playerCard.nation;
		lb_club.text = playerCard.master_club;
		UpdateEmblemIcon(playerCard);
		base.gameObject.SetActive(true);
		// The collider box is active only when isWideUse is true.
		obj_colliderBox.SetActive(isWideUse);
	}

	private void UpdateEmblemIcon(GameManager.PlayerCard playerCard)
	{
		int nationCode = -1;
		int clubCode = -1;
		if (playerCard != null)
		{
			nationCode = playerCard.set_nation_code;
			clubCode = playerCard.set_club_code;
		}
		// With both codes at -1 nothing changes, so icons and labels keep their visibility from an
		// earlier call.
		if (nationCode == -1 && clubCode == -1)
		{
			return;
		}
		bool nationFound = false;
		bool clubFound = false;
		// One pass over the emblem map serves both codes, loading the same atlas for each match,
		// and stops once both are found; when the codes are equal, one emblem fills both icons.
		foreach (KeyValuePair<int, object> item in GameManager.Instance.emblemMap)
		{
			if (clubFound && nationFound)
			{
				break;
			}
			GameManager.Emblem emblem = item.Value as GameManager.Emblem;
			if (!nationFound && emblem.set_code == nationCode)
			{
				GameObject emblemObject = Resource.Load<GameObject>("Graphic/UI/UI_Main/Emblem_Data/i_Emblem01");
				if (emblemObject != null)
				{
					UIAtlas emblemAtlas = emblemObject.GetComponent<UIAtlas>();
					if (emblemAtlas != null)
					{
						img_nation.gameObject.SetActive(false);
						img_nation.atlas = emblemAtlas;
						img_nation.spriteName = "emblem_" + emblem.sprite_number;
						img_nation.gameObject.SetActive(true);
						nationFound = true;
					}
				}
			}
			if (!clubFound && emblem.set_code == clubCode)
			{
				GameObject emblemObject = Resource.Load<GameObject>("Graphic/UI/UI_Main/Emblem_Data/i_Emblem01");
				if (emblemObject != null)
				{
					UIAtlas emblemAtlas = emblemObject.GetComponent<UIAtlas>();
					if (emblemAtlas != null)
					{
						img_club.atlas = emblemAtlas;
						img_club.spriteName = "emblem_" + emblem.sprite_number;
						img_club.gameObject.SetActive(true);
						clubFound = true;
					}
				}
			}
		}
		// A code of -1 hides its icon and label, while a code with no matching emblem shows the
		// label and leaves the icon in its previous state.
		if (nationCode == -1)
		{
			img_nation.gameObject.SetActive(false);
			lb_nation.gameObject.SetActive(false);
		}
		else
		{
			lb_nation.gameObject.SetActive(true);
		}
		if (clubCode == -1)
		{
			img_club.gameObject.SetActive(false);
			lb_club.gameObject.SetActive(false);
		}
		else
		{
			lb_club.gameObject.SetActive(true);
		}
	}

	public void Click_Close()
	{
		base.gameObject.SetActive(false);
	}
}
