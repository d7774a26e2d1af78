/*
 * Shows a reward or item popup in three layouts that share one item card, title labels and toggle
 * objects. OpenbyResultGame announces an item won, with clear marks shown. OpenbyChangePutOnItem
 * announces a newly worn uniform or shoes and lists their ability bonuses. OpenFirstMissionReward
 * hides the card and shows a reward count with per-mission clear markers. Each layout calls
 * LoadItemCard first, which builds the card once under obj_card and reuses it afterwards.
 */
using UnityEngine;

public class GetRewardItemPopup : MonoBehaviour 
{
	/// <summary>
	/// This is created once by LoadItemCard and reused. The MakeCard calls check it for null.
	/// </summary>
	ItemCardBase itemCard;
	public GameObject obj_card;
	public UILabel[] lb_title;
	public UILabel lb_contents;
	public UILabel lb_explain;

	public GameObject cardObj;
	public GameObject clearObj;
	public GameObject rewardObj;
	public GameObject missionClearStarObj;
	public UILabel rewardnumlabel;
	public GameObject BGObj;

	/// <summary>
	/// There is one marker per mission, and OpenFirstMissionReward hides each marker whose clear
	/// flag is 0.
	/// </summary>
	public GameObject[] missionClearObj = new GameObject[3];

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	/// <summary>
	/// index is an item code, and its type picks the message. Uniform and shoes fill the text and
	/// card. Ball falls through to the layout with the text left as it was. Any other type returns
	/// without showing the popup.
	/// </summary>
	public void OpenbyResultGame (int index)
	{
		LoadItemCard ();
		GameManager.BaseItemCard.ITEM_TYPE itemtype;
		itemtype = GameManager.BaseItemCard.GetItemTypeByItemCode(index);
		switch (itemtype)
		{
		//======================================================
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
			// Localized text 2523 is a format string that receives the item name. Shoes use 2524
			// in the same way.
			lb_contents.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2523), GameManager.Instance.GetItemUniformCard(index).GetItemName());

			if(itemCard != null)
			{
				itemCard.MakeCard(index);
			}
			break;
		//======================================================
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
			lb_contents.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2524), GameManager.Instance.GetItemShoesCard(index).GetItemName());

			if(itemCard != null)
			{
				itemCard.MakeCard(index);
			}
			break;
		//======================================================
		case GameManager.BaseItemCard.ITEM_TYPE.BALL:
			break;
		default:
			return;
		}
		// In the result layout, the star and clear objects are shown, the explanation is hidden,
		// and every title label gets text 2531.
		missionClearStarObj.SetActive(true);

		clearObj.SetActive(true);
		lb_explain.gameObject.SetActive(false);
		BGObj.SetActive(true);

		foreach( UILabel temp in lb_title)
		{
			temp.text = GameManager.Instance.GetLocalizationSystemTxt(2531);
		}
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Same type dispatch as OpenbyResultGame, but this also builds an explanation line from the
	/// item's ability bonuses.
	/// </summary>
	public void OpenbyChangePutOnItem (int index)
	{
		LoadItemCard ();
		GameManager.BaseItemCard.ITEM_TYPE itemtype;
		itemtype = GameManager.BaseItemCard.GetItemTypeByItemCode(index);
		switch (itemtype)
		{
		//======================================================
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
		{
			GameManager.ItemUniformCard card = GameManager.Instance.GetItemUniformCard(index);
			lb_contents.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2517), card.GetItemName());
			if(itemCard != null)
			{
				itemCard.MakeCard(index);
			}
			
			// Each ability above 0 is appended as label+value followed by a slash, in the order
			// catch, defensive, dribble, passing, shoot, speed, stamina. For example, catch 3 and
			// speed 2 give "<catch>+3/<speed>+2/".
			string ab = string.Empty;
			if( card.catchAbility > 0 )
			{
				ab = string.Format("{0}+{1}/",GameManager.Instance.GetLocalizationSystemTxt(1506), card.catchAbility );
			}
			
			if( card.defensiveAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1511), card.defensiveAbility );
			}

			if( card.dribbleAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1507), card.dribbleAbility );
			}

			if( card.passingAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1510), card.passingAbility );
			}

			if( card.shootAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1509), card.shootAbility );
			}

			if( card.speedAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1512), card.speedAbility );
			}

			if( card.staminaAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1508), card.staminaAbility );
			}
			
			// The length check keeps Remove off an empty string when no ability is positive, in
			// which case the label is left blank. Otherwise the trailing slash is dropped, giving
			// "<catch>+3/<speed>+2".
			if( ab.Length > 0 )
				ab = ab.Remove( ab.Length -1 );
			lb_explain.text = ab;

			foreach( UILabel temp in lb_title)
			{
				temp.text = GameManager.Instance.GetLocalizationSystemTxt(2529);
			}
		}
			break;
		//======================================================
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
		{
			// This is the same composition as the uniform branch with texts 2518 and 2530, but
			// here the card is made after the explanation.
			GameManager.ItemShoesCard card = GameManager.Instance.GetItemShoesCard(index);
			lb_contents.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2518), card.GetItemName());
			
			string ab = string.Empty;
			if( card.catchAbility > 0 )
			{
				ab = string.Format("{0}+{1}/",GameManager.Instance.GetLocalizationSystemTxt(1506), card.catchAbility );
			}
			
			if( card.defensiveAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1511), card.defensiveAbility );
			}
			
			if( card.dribbleAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1507), card.dribbleAbility );
			}
			
			if( card.passingAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1510), card.passingAbility );
			}
			
			if( card.shootAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1509), card.shootAbility );
			}
			
			if( card.speedAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1512), card.speedAbility );
			}
			
			if( card.staminaAbility > 0 )
			{
				ab = string.Format("{0}{1}+{2}/",ab, GameManager.Instance.GetLocalizationSystemTxt(1508), card.staminaAbility );
			}
			
			if( ab.Length > 0 )
				ab = ab.Remove( ab.Length -1 );
			lb_explain.text = ab;

			if(itemCard != null)
			{
				itemCard.MakeCard(index);
			}

			foreach( UILabel temp in lb_title)
			{
				temp.text = GameManager.Instance.GetLocalizationSystemTxt(2530);
			}
		}
			break;
		//======================================================
		case GameManager.BaseItemCard.ITEM_TYPE.BALL:
			break;
		default:
			return;

		}
		// In the equip layout, the star and clear objects are hidden and the explanation is shown,
		// which is the reverse of the result layout.
		missionClearStarObj.SetActive(false);
		clearObj.SetActive(false);
		lb_explain.gameObject.SetActive(true);
		if(BGObj != null)
			BGObj.SetActive(true);

		gameObject.SetActive(true);
	}
	
	void SubmitButtonDown()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The card is hidden and the count gets an "X" prefix, so 5 shows as "X5". A clear flag of 0
	/// hides that mission's marker. The popup's own object is not activated here.
	/// </summary>
	public void OpenFirstMissionReward(string contentText, int rewardnum, int clear1, int clear2, int clear3)
	{
		LoadItemCard ();

		cardObj.SetActive(false);
		clearObj.SetActive(false);
		rewardObj.SetActive(true);

		lb_contents.text = contentText;
		rewardnumlabel.text = "X" + rewardnum;
		
		if(clear1 == 0)
		{
			missionClearObj[0].SetActive(false);
		}
		
		if(clear2 == 0)
		{
			missionClearObj[1].SetActive(false);
		}
		
		if(clear3 == 0)
		{
			missionClearObj[2].SetActive(false);
		}

		foreach( UILabel temp in lb_title)
		{
			temp.text = GameManager.Instance.GetLocalizationSystemTxt(2531);
		}

		BGObj.SetActive(true);
	}
	/// <summary>
	/// The first call instantiates the card prefab under obj_card at half scale, 50 units forward
	/// on z, and resets its rotation. Later calls reuse the existing card.
	/// </summary>
	void LoadItemCard()
	{
		if( itemCard == null )
		{
			GameObject Prefab = Resource.Load<GameObject> ("Prefabs/ItemCardBaseObject");
			Prefab = (GameObject)Instantiate (Prefab);
			Prefab.transform.parent = obj_card.transform;
			Prefab.transform.localPosition = new Vector3 (0, 0, -50);
			Prefab.transform.localScale = new Vector3 (0.5f, 0.5f, 1);
			Prefab.transform.localRotation = Quaternion.identity;
			itemCard = Prefab.GetComponent<ItemCardBase>();
		}
	}
}
