/*
 * Shows the group battle continuous-win reward popup. OpenBattleContinueRewardPopup reads the
 * pending reward item code and count from GameManager and clears them. It then builds or reuses an
 * item card under cardParentObj and fills the win-count, grade and reward labels from GameManager
 * state and localized text. ClickOkButton hides the popup and hands control back to battleMainUI.
 */
using UnityEngine;

public class BattleContinueRewardPopup : MonoBehaviour {

	public ItemCardBase itemCard;

	public UILabel SpeechLabel;
	public GameObject cardParentObj;
	public BattleModeMainUI battleMainUI;
	
	public UILabel[] RewardLabel = new UILabel[2];
	public UILabel[] ContinueWinLabel = new UILabel[5];
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	public void OpenBattleContinueRewardPopup()
	{
		int ItemCode = GameManager.Instance.myGroupBattleContinueRewardItemCode;
		int ItemCount =	GameManager.Instance.myGroupBattleContinueRewardItemCount;
		
		// The pending reward is cleared as soon as it is read, so opening the popup a second time
		// shows item code 0 and count 0 instead of repeating the reward.
		GameManager.Instance.myGroupBattleContinueRewardItemCode = 0;
		GameManager.Instance.myGroupBattleContinueRewardItemCount = 0;
		
		// The card object is created only on the first open and is reused on later opens.
		if(itemCard == null)
		{
			// Main Card
			GameObject prefab_card = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
			prefab_card = Instantiate(prefab_card) as GameObject;
			prefab_card.transform.parent = cardParentObj.transform;
			prefab_card.transform.localPosition = Vector3.zero;
			prefab_card.transform.localScale = Vector3.one;
			prefab_card.transform.localRotation = Quaternion.identity;
			itemCard = prefab_card.GetComponent<ItemCardBase>();
		}
		
		this.gameObject.SetActive(true);
		itemCard.MakeCard(ItemCode, ItemCount);
		
		ContinueWinLabel[0].text = (GameManager.Instance.myGroupBattleLeagueContinueWinCount).ToString();
		ContinueWinLabel[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1081);
		ContinueWinLabel[2].text = GameManager.Instance.GetLocalizationSystemTxt( 1081);
		ContinueWinLabel[3].text = GameManager.Instance.GetLocalizationSystemTxt( 1081);
		ContinueWinLabel[4].text = GameManager.Instance.GetLocalizationSystemTxt( 1081);
				
		string GradeText = string.Empty;
		// League grades 1 to 10 map to letters; for example, grade 3 gives "D". Any other grade
		// leaves GradeText as an empty string.
		switch(GameManager.Instance.myGroupBattleLeagueGrade)
		{
			case 1:
				GradeText = "F";
				break;
			case 2:
				GradeText = "E";
				break;
			case 3:
				GradeText = "D";
				break;
			case 4:
				GradeText = "C";
				break;			
			case 5:
				GradeText = "B";
				break;				
			case 6:
				GradeText = "A";
				break;
			case 7:
				GradeText = "S";
				break;
			case 8:
				GradeText = "R";
				break;
			case 9:
				GradeText = "V";
				break;
			case 10:
				GradeText = "W";
				break;					
		}
		
		// The localized format text 1082 receives the grade letter, the win count and the item
		// count, in that order.
		RewardLabel[0].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt( 1082), GradeText, GameManager.Instance.myGroupBattleLeagueContinueWinCount, ItemCount);
		RewardLabel[1].text = GameManager.Instance.GetLocalizationSystemTxt( 1083);
		
		SpeechLabel.text = GameManager.Instance.GetLocalizationSystemTxt( 1084);
	}
	
	void ClickOkButton()
	{
		// Clears the popup flag before asking battleMainUI to show popup 8, then hides this popup.
		battleMainUI.bPopupOpen = false;
		battleMainUI.ShowPopups(8);
		this.gameObject.SetActive(false);
	}
}
