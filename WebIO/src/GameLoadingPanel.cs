/*
 * Runs the loading screen shown before a match and registers itself with SceneManager while it
 * exists. OpenPanel sometimes shows a cheer panel prefab instead of the normal screen. Otherwise
 * it activates the regular panel, fills a card with a randomly picked eligible player, and picks a
 * tip that matches the current game scene. mChildObj holds whichever object was shown, and
 * IsOpenPanel and ClosePanel act on that object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLoadingPanel : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/New_GameLoadingPanel";

	public GameObject parentPanelObj;
	public UIPanel[] subPanels;

	public UILabel nameLabel;
	public UILabel nationLabel;
	/// <summary>
	/// SetPlayerCard fills only index 0 of these arrays.
	/// </summary>
	public UISprite[] potentialBGSprites = new UISprite[3];
	public UILabel[] potentialLabels = new UILabel[3];

	public UILabel staAbilityLabel;
	public UILabel shoAbilityLabel;
	public UILabel driAbilityLabel;
	public UILabel pasAbilityLabel;
	public UILabel defAbilityLabel;
	public UILabel pacAbilityLabel;

	public UILabel overallAbilityLabel;

	public UILabel tipLabel;

    public UIPanel cardPanel;   //외부 컨테이너 오브젝트

    public UILabel dribbleLabel;
    public UILabel catchLabel;

    /// <summary>
    /// Created once on the first regular open and reused on later opens.
    /// </summary>
    private CardBaseGlobal mTargetCard;
	private GameObject mChildObj;

    
	public bool IsOpenPanel()
    {
		// True only while the object last shown by OpenPanel is active.
		return (mChildObj != null) && mChildObj.activeSelf;
    }

    public void OpenPanel()
    {
        // UnityEngine.Random.Range with ints excludes the max, so this picks 0 or 1 and gives the
        // theme half the time when IsKoreaDay is true.
        bool useWCTheme = GameManager.Instance.IsKoreaDay() && (Random.Range(0, 2) == 1);
        if (useWCTheme) {
            //랜덤하게 경기 대기 화면을 월드컵 테마나 기본테마(이전버전 적용 테마)로 보여질 수 있도록
            //'이전테마'이면 로딩 화면에 '대한민국 대표팀응원 패널' 임시로 활성화
            
            GameObject prefab = Resource.Load<GameObject>("Prefabs/WorldCup/CheerKoreaPanel");
            GameObject prefabObject = MonoBehaviour.Instantiate(prefab) as GameObject;
            					
            Transform pobjectTransform = prefabObject.transform;
            pobjectTransform.parent = transform;            //현재 GameLoadingPanel.cs 관리 스크립트가 있는 오브젝트 하위에 배치
            pobjectTransform.localScale = Vector3.one;
			pobjectTransform.localRotation = Quaternion.identity;
            pobjectTransform.localPosition = Vector3.zero;
            // Each time the theme path runs it creates a new instance under this object, and
            // mChildObj points at the newest one.
            mChildObj = prefabObject;
        }
        else {
			mChildObj = parentPanelObj;
			parentPanelObj.SetActive(true);
			
			// On the regular path the card and the tip are picked again every time the panel
			// opens.
			InitPlayerCard();
			
			foreach (var panel in subPanels) {
				panel.gameObject.SetActive(true);
			}
        }
    }

    public void ClosePanel()
    {
        if (mChildObj != null) {
            mChildObj.SetActive(false);            
        } 
    }

    private void Awake()
    {
        // OnDestroy clears this reference only if it still points at this panel, so it does not
        // wipe a newer panel's registration.
        SceneManager.Instance.gameLoadingPanel = this;
    }
	
    private void InitPlayerCard()
	{
		// If the prefab cannot be loaded, mTargetCard stays null.
		if (mTargetCard == null)
		{
			GameObject prefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
			if (prefab != null)
			{
				GameObject prefabObject = GameObject.Instantiate(prefab) as GameObject;
				Transform panelTransform = prefabObject.transform;
				panelTransform.parent = cardPanel.transform;
				panelTransform.localScale = Vector3.one;
				panelTransform.localRotation = Quaternion.identity;
				panelTransform.localPosition = Vector2.zero;
				mTargetCard = prefabObject.GetComponent<CardBaseGlobal>();
			}
		}

		var pCardInfo = PickRandomCard();
		// With no eligible card, the labels keep whatever they showed before.
		if (pCardInfo != null)
		{
			SetPlayerCard(pCardInfo);
		}

		var tMap = new List<string>();
		var gameScene = (int)GameManager.Instance.GetCurrentGameScene();
		foreach (var value in GameManager.Instance.tipTableMap.Values) 
		{
			GameManager.TipTable tip = value as GameManager.TipTable;
			// A tip with show 0 is offered in every scene; otherwise show must equal the scene
			// value minus 2, e.g. scene 5 matches show 3.
			if (tip.show == 0 || tip.show == gameScene - 2)
			{
				tMap.Add(tip.content);
			}
		}
	
		if (tMap.Count > 0)
		{
			int nRand = UnityEngine.Random.Range(0, tMap.Count);
			tipLabel.text = tMap[nRand];
		}
	}

	private void SetPlayerCard(GameManager.PlayerCard cardInfo)
	{
		nameLabel.text = cardInfo.targetName;
		nationLabel.text = cardInfo.nation;
		// cardInfo.potential must have at least one entry, because index 0 is read below.
		int potentialLength = cardInfo.potential.Length;
		potentialLength = 1;	// 기획팀 요청 - 특성을 하나로 줄여달라 
		for (int i = 0; i < potentialLength; ++i)
		{
			int nPID = cardInfo.potential[i];
			GameManager.PotentialTable potentialTable = GameManager.Instance.GetPotentialTable(nPID);

			if (potentialTable != null)
			{
				potentialBGSprites[i].enabled = true;
				potentialLabels[i].enabled = true;
				potentialLabels[i].text = potentialTable.name;
				// Names longer than 7 characters get a fixed label scale of 24 by 28.
				if (potentialTable.name.Length > 7) //긴 글자 사이즈 조절
				{
					potentialLabels[i].cachedTransform.localScale = new Vector3(24, 28, 1);		
				}
			}
			else
			{
				potentialBGSprites[i].enabled = false;
				potentialLabels[i].enabled = false;
			}
		}


		var stA = (int)cardInfo.stamina_ability;
		var shotA = (int)cardInfo.shoot_ability;
		var driA = (int)cardInfo.dribble_ability;
		var pasA = (int)cardInfo.passing_ability;
		var defA = (int)cardInfo.defensive_ability;
		var speA = (int)cardInfo.speed_ability;
		// The overall is the truncated mean of the six abilities, e.g. 70+80+60+75+65+90 = 440,
		// 440 / 6 = 73.3, shown as 73. It is computed before the GK swap below, so a goalkeeper's
		// overall uses dribble, not catch.
		var overA = (int)( (stA + shotA + driA + pasA + defA + speA) / 6.0f );

        //검경
        if (cardInfo.position == "GK") {
            // For a goalkeeper the dribble slot shows the catch ability, and the dribble caption
            // is swapped for the catch caption.
            driA = (int)cardInfo.catch_ability;
            dribbleLabel.cachedGameObject.SetActive(false);
            catchLabel.cachedGameObject.SetActive(true);
        }
        else {
            dribbleLabel.cachedGameObject.SetActive(true);
            catchLabel.cachedGameObject.SetActive(false);
        }

		staAbilityLabel.text = stA.ToString();
		shoAbilityLabel.text = shotA.ToString();
		driAbilityLabel.text = driA.ToString();
		pasAbilityLabel.text = pasA.ToString();
		defAbilityLabel.text = defA.ToString();
		pacAbilityLabel.text = speA.ToString();
		overallAbilityLabel.text = overA.ToString();

		// Draws the card with the player's currently equipped uniform.
		mTargetCard.MakePlayerCard(
                cardInfo.index,
                1, 
                0, 
				GameManager.Instance.GetMyCurrentEquipUniformCode(), 
                false, 
                0.0f, 
                0);	
	}

	private void OnDestroy()
	{
	    if (!SceneManager.destroyThis && SceneManager.Instance.gameLoadingPanel == this)
        {
            SceneManager.Instance.gameLoadingPanel = null;
        }
	}

	/// <summary>
	/// A card passes only if it is not null and has grade 5 or 6. It must also have type2 not 2,
	/// type3 not 1, buyable not 0, worldcupType 0 and special_npc not 2.
	/// </summary>
	private bool IsSuitableCardForLoadingScreen(GameManager.PlayerCard getObjectTable)
	{
		if (getObjectTable == null)
		{
			return false;
		}
		
		// 너무 떨어지는 선수는 뽑지 않음
		if (getObjectTable.grade < 5)
		{
			return false;
		}
		
		// 전설등급은 굳이 노출할 필요 없음
		if (getObjectTable.grade >= 7)
		{
			return false;
		}
		
		// 행운의 s와 요하네스는 뽑지 않음
		if (getObjectTable.type2 == 2)
		{
			return false;
		}

		// 감독은 뽑지 않음,
		if (getObjectTable.type3 == 1)
		{
			return false;
		}
		
		// 보유하지 않은 선수는 뽑지 않음 - 사면 그사람 카드가 나올수 있으니 없는 카드는 제외
		if (getObjectTable.buyable == 0)
		{
			return false;
		}
		
		// 월컵카드는 뽑지 않음
		if (getObjectTable.worldcupType != 0)
		{
			return false;
		}
		
		// 특별 NPC 는 뽑지 않음
		if (getObjectTable.special_npc == 2)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Collects every eligible card and picks one uniformly, or returns null when none qualify.
	/// </summary>
	private GameManager.PlayerCard PickRandomCard()
	{
		var GetObjectList = new List<GameManager.PlayerCard>();

		foreach (var value in GameManager.Instance.playerCardMap.Values) 
		{
			GameManager.PlayerCard target = value as GameManager.PlayerCard;
			if (IsSuitableCardForLoadingScreen(target) == false)
				continue;

			GetObjectList.Add(target);
		}

		if (GetObjectList.Count > 0)
		{
			int nRand = UnityEngine.Random.Range(0, GetObjectList.Count);
			return GetObjectList[nRand];
		}

		return null;
	}
}
