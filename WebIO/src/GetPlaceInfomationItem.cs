/*
 * Fills one row of a list that describes a way to obtain a card: a cup stage, a transfer round,
 * evolution, an event, or that the card cannot be obtained. Each setter shows the row with either
 * the cup icon or the normal icon, a localized description and a numbered title. The shared ref
 * index numbers rows in call order. The title shows index + 1 and the setter then advances the
 * index, so three setters called starting from 0 give titles 1, 2 and 3 and leave the index at 3.
 * IsSetting_Enable blanks or hides rows for unused slots.
 */
using UnityEngine;

public class GetPlaceInfomationItem : MonoBehaviour {

	public GameObject obj_content;
	public UILabel howToGet_Title;
	public UILabel howToGet_DescLabel;
	public UISprite howToget_NormalIcon;
	public UISprite howToget_CupIcon;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The difficulty becomes a localized suffix in parentheses. Any difficulty other than the
	/// three checked below leaves the suffix empty.
	/// </summary>
	public void IsSetting_Cup(GameManager.CupActInfo cupActInfo, ref int index,int stageNum = -1) //stageNum 이 자리에 들어가는 숫자 필요한 컵에만
	{
		this.gameObject.SetActive(true);
		obj_content.SetActive(true);
		howToget_CupIcon.gameObject.SetActive(true);
		howToget_NormalIcon.gameObject.SetActive(false);

		//(하드) 이렇게 표시되어야한다
		string diff = "";
		if(cupActInfo.difficulty == (int)Config.CUP_DIFFICULTY.NORMAL)
		{
			diff = "(" + GameManager.Instance.GetLocalizationSystemTxt (821) + ")";
		}
		else if(cupActInfo.difficulty == (int)Config.CUP_DIFFICULTY.HARD)
		{
			diff = "(" + GameManager.Instance.GetLocalizationSystemTxt (822) + ")";
		}
		else if(cupActInfo.difficulty == (int)Config.CUP_DIFFICULTY.HELL)
		{
			diff = "(" + GameManager.Instance.GetLocalizationSystemTxt (823) + ")";
		}


		// A negative stageNum means no stage: the description gets an empty third argument and the
		// icon is the daily icon for the difficulty. Otherwise the icon is keyed by the act number
		// padded to three digits. For example, act 7 with difficulty 2 gives
		// MainLobby_Friend_icon_007_2.
		if(stageNum < 0)
		{
			howToGet_DescLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2547),cupActInfo.actname ,diff, string.Empty);
			howToget_CupIcon.spriteName = string.Format("MainLobby_Friend_icon_daily_{0}",cupActInfo.difficulty);
		}
		else
		{
			howToGet_DescLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2547),cupActInfo.actname ,diff, stageNum);
			howToget_CupIcon.spriteName = string.Format("MainLobby_Friend_icon_{0:D3}_{1}",cupActInfo.actnum ,cupActInfo.difficulty);
		}

		howToGet_Title.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2552),index + 1);

		index += 1;
	}

	public void IsSetting_TransferRound(ref int index)
	{
		this.gameObject.SetActive(true);
		obj_content.SetActive(true);
		howToget_CupIcon.gameObject.SetActive(false);
		howToget_NormalIcon.gameObject.SetActive(true);
		howToGet_Title.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2552),index + 1);
		howToGet_DescLabel.text = GameManager.Instance.GetLocalizationSystemTxt(2548);
		howToget_NormalIcon.spriteName = "Info_icon_get_001";
		index += 1;
	}

	public void IsSetting_Evolution(ref int index)
	{
		this.gameObject.SetActive(true);
		obj_content.SetActive(true);
		howToget_CupIcon.gameObject.SetActive(false);
		howToget_NormalIcon.gameObject.SetActive(true);
		howToGet_Title.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2552),index + 1);
		howToGet_DescLabel.text = GameManager.Instance.GetLocalizationSystemTxt(2549);
		howToget_NormalIcon.spriteName = "Info_icon_get_002";
		index += 1;
	}

	public void IsSetting_Event(ref int index)
	{
		this.gameObject.SetActive(true);
		obj_content.SetActive(true);
		howToget_CupIcon.gameObject.SetActive(false);
		howToget_NormalIcon.gameObject.SetActive(true);
		howToGet_Title.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2552),index + 1);
		howToGet_DescLabel.text = GameManager.Instance.GetLocalizationSystemTxt(2550);
		howToget_NormalIcon.spriteName = "Info_icon_get_003";
		index += 1;
	}

	/// <summary>
	/// Always titled as number 1, and it neither takes nor advances the row index.
	/// </summary>
	public void IsSetting_Impossible()
	{
		this.gameObject.SetActive(true);
		obj_content.SetActive(true);
		howToget_CupIcon.gameObject.SetActive(false);
		howToget_NormalIcon.gameObject.SetActive(true);
		howToGet_Title.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2552),1);
		howToGet_DescLabel.text = GameManager.Instance.GetLocalizationSystemTxt(2551);
		howToget_NormalIcon.spriteName = "Info_icon_get_004";
	}

	//이 카드를 어떤방식으로 얻을수있는지 몇가지 정보를 보여준다. 
	public void IsSetting_Enable(int index)
	{
		//4개의 슬롯을 쓰고있다. 4개보다 많이 쓸경우 4찍고 끝낸다.
		if(index < 4)
		{
			// Slots below 4 stay visible with their content hidden, as empty placeholders. Other
			// slots are hidden.
			this.gameObject.SetActive(true);
			obj_content.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
}
