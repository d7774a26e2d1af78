/*
 * Shows the league-end best-player records as a chain of pages: four category pages (goal, assist,
 * saving, defense), each with the top three entries, then a page of the user's own first-place
 * cards, then an optional item reward popup. OpenPanel creates four shared player cards and one
 * scene effect, and each category page moves them onto itself, so OpenPanel must run before any
 * Show method. While a category page is built, it stores the uid of the user's own card when that
 * card holds rank 0, and the own-awards page reads those ids. The Next and OK handlers step
 * through the pages, and ExitPanel requests lobby info, waits for mission creation, refreshes the
 * league scene and hides this object.
 */
using UnityEngine;
using System.Collections;

public class SingleLeagueSeasonRewardPanel : MonoBehaviour
{
	/// <summary>
	/// Page roots for the goal, assist, saving and defense pages. Each Show method activates
	/// exactly one of them, together with the own-awards page below it.
	/// </summary>
	public GameObject goalBestPlayerRewardPanelObj;
	public GameObject assistBestPlayerRewardPanelObj;
	public GameObject savingBestPlayerRewardPanelObj;
	public GameObject defenseBestPlayerRewardPanelObj;
	public GameObject myBestPlayerRewardPanelObj;


	/// <summary>
	/// Team-name labels indexed by rank 0 to 2. A label is written only when a card code above 0
	/// was resolved for that rank, so an unresolved rank keeps its previous text.
	/// </summary>
	public UILabel[] goalBestPlayerLabel;
	public UILabel[] assistBestPlayerLabel;
	public UILabel[] savingBestPlayerLabel;
	public UILabel[] defenseBestPlayerLabel;



	/// <summary>
	/// First-digit sprite for each rank's count. MakeNumber clones it for every extra digit and
	/// uses its parent and transform as the template for the clones.
	/// </summary>
	public UISprite[] goalBestPlayerSprite;
	public UISprite[] assistBestPlayerSprite;
	public UISprite[] savingBestPlayerSprite;
	public UISprite[] defenseBestPlayerSprite;

	/// <summary>
	/// Caption sprite that sits beside each rank's digits. MakeNumber reads its localScale.x as its
	/// width and moves it so that digits and caption are centred together.
	/// </summary>
	public UISprite[] goalNumberTextSprite;
	public UISprite[] assistNumberTextSprite;
	public UISprite[] savingNumberTextSprite;
	public UISprite[] defenseNumberTextSprite;

	public GameObject myBestRewardSuccessObj;
	public GameObject myBestRewardFailObj;
	public UILabel myBestRewardSuccessLabel;
	/// <summary>
	/// One medal sprite per category, with 0 for goal, 1 for assist, 2 for saving and 3 for
	/// defense. It is shown only on the own-awards page, for the categories the user won.
	/// </summary>
	public UISprite[] myBestRewardMedalSprite;
	public GameObject myBestRewardOkButtonObj;
	public GameObject myBestRewardBoastButtonObj;
	public UIButton myBestRewardOkButton;
	public UIButton myBestRewardBoastButton;

	/// <summary>
	/// Disabled together with the own-awards OK and boast buttons in ExitPanel.
	/// </summary>
	public UIButton myBestRewardPopupOkButton;

	public GameObject myRewardPopupPanelObj;
	public GameObject myBestRewardPopupCardPanelObj;


	/// <summary>
	/// Shared player cards. Slots 0 to 2 hold rank 0 to 2 on every category page, and slot 3 is
	/// used only on the own-awards page for the defense award. Category i on the own-awards page
	/// uses slot i.
	/// </summary>
	private CardBase[] bestPlayer = new CardBase[4];

	/// <summary>
	/// Uid of the user's card when it held rank 0 in that category, and 0 otherwise. A nonzero
	/// value means the user won that category, and ShowMyBestPlayerRewardPanel looks the card up
	/// again by this id.
	/// </summary>
	private long goalMyId = 0;
	private long assistMyId = 0;
	private long savingMyId = 0;
	private long defenseMyId = 0;
	/// <summary>
	/// Number of categories the user won, counted in ShowMyBestPlayerRewardPanel. A value above 0
	/// selects the success view and the reward popup instead of a direct exit.
	/// </summary>
	private int bestCount = 0;
	
	/// <summary>
	/// Effect created once in OpenPanel and moved onto whichever category page is showing. It is
	/// hidden on the own-awards page.
	/// </summary>
	GameObject sceneEffectObj;

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// Entry point for the sequence. It loads the card prefab and makes four hidden instances, so
	/// that every category page only has to move, fill and reveal them. It then creates the scene
	/// effect and opens the goal page.
	/// </summary>
	public void OpenPanel()
	{
		gameObject.SetActive(true);
		
		//make bestPlayer
		GameObject prefab = Resource.Load<GameObject>("Prefabs/CardBaseObject");
		for (int i = 0; i < 4; i++)
		{
			GameObject cardObj = Instantiate(prefab) as GameObject;
			bestPlayer[i] = cardObj.GetComponent<CardBase>();
			cardObj.SetActive(false);
		}
		
		//SceneEffect
		GameObject sceneEffectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/SingleLeagueSeasonReward_EF");
		// This must exist before ShowGoalBestPlayerRewardPanel runs, because that method and the
		// other category pages re-parent and activate it.
		sceneEffectObj = Instantiate(sceneEffectPrefab) as GameObject;
		
		ShowGoalBestPlayerRewardPanel();
	}

	/// <summary>
	/// Fills the goal page from m_cBestPlayerRecord_Goal. The assist, saving and defense methods
	/// below follow the same steps with their own record list, labels, digit sprites and my-id
	/// field.
	/// </summary>
	void ShowGoalBestPlayerRewardPanel()
	{
		goalBestPlayerRewardPanelObj.SetActive(true);
		assistBestPlayerRewardPanelObj.SetActive(false);
		savingBestPlayerRewardPanelObj.SetActive(false);
		defenseBestPlayerRewardPanelObj.SetActive(false);
		myBestPlayerRewardPanelObj.SetActive(false);
		myRewardPopupPanelObj.SetActive(false);
		
		// The centre card (rank 0) sits at (0, -20), and ranks 1 and 2 sit 267 units to the left
		// and right at -33. All three are scaled to 0.66 in x and y.
		bestPlayer[0].transform.parent = goalBestPlayerRewardPanelObj.transform;
		bestPlayer[0].transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
		bestPlayer[0].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[0].transform.localRotation = Quaternion.identity;
		
		bestPlayer[1].transform.parent = goalBestPlayerRewardPanelObj.transform;
		bestPlayer[1].transform.localPosition = new Vector3(-267.0f, -33.0f, 0.0f);
		bestPlayer[1].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[1].transform.localRotation = Quaternion.identity;
		
		bestPlayer[2].transform.parent = goalBestPlayerRewardPanelObj.transform;
		bestPlayer[2].transform.localPosition = new Vector3(267.0f, -33.0f, 0.0f);
		bestPlayer[2].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[2].transform.localRotation = Quaternion.identity;
		
		// The effect is reset to the page's local origin with unit scale, because it may have been
		// scaled under the previous page.
		sceneEffectObj.transform.parent = goalBestPlayerRewardPanelObj.transform;
		sceneEffectObj.transform.localPosition = Vector3.zero;
		sceneEffectObj.transform.localScale = Vector3.one;
		sceneEffectObj.transform.localRotation = Quaternion.identity;
		sceneEffectObj.SetActive(true);
		
		// Packs grade, round and year into one table key. For example, grade 3, round 2 and year 5
		// give 3*100000 + 2*100 + 5 = 300205. This key only fetches the level used for non-user
		// entries.
		int leagueId = GameManager.Instance.myPreviousSingleLeagueGrade * 100000
			+ GameManager.Instance.myPreviousSingleLeagueRound * 100
			+ GameManager.Instance.myPreviousSingleLeagueYear;
		GameManager.SingleLeaguelevelTable levelTable = GameManager.Instance.GetSingleLeaguelevelTable(leagueId);
		
		// At most three ranks are drawn, because there are only three card positions. A shorter
		// list leaves the remaining ranks untouched.
		for (int i = 0; i < GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Goal.Count && i < 3; i++)
		{
			int code = 0;
			int level = 0;
			int condition = 0;
			int uniformNo = 0;
			string teamName = string.Empty;

			// A uid of 0 marks an entry that is not one of the user's cards. Its card data comes
			// from the team table at m_nTeamIndex, with the record's m_nCode as the card. The
			// level comes from the league level table, or 1 when no row matches.
			if (GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Goal[i].m_nUid == 0)
			{
				GameManager.SingleLeagueTeamTable team = GameManager.Instance.GetSingleLeagueTeamTable(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Goal[i].m_nTeamIndex);
				// When the team lookup fails, code stays 0. The card then stays hidden, but the
				// count is still drawn below.
				if (team != null)
				{
					code = GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Goal[i].m_nCode;
					level = levelTable != null ? levelTable.level : 1;
					condition = team.condition;
					uniformNo = team.uniform_number;
					teamName = team.teamName;
				}
			}
			else
			{
				// A nonzero uid is resolved against the user's own cards. Level and condition come
				// from that card, while the uniform and team name come from the user's current
				// team.
				GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Goal[i].m_nUid);
				if (player != null)
				{
					// Only rank 0 counts as an award. The uid is stored only when the lookup
					// succeeded, so the later lookup on the own-awards page refers to a card that
					// was found here.
					if (i == 0)
					{
						goalMyId = GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Goal[i].m_nUid;
					}
					
					code = player.tableOriginCardInfo.index;
					level = player.level;
					condition = player.condition;
					uniformNo = GameManager.Instance.GetMyCurrentEquipUniformCode();
					teamName = GameManager.Instance.myTeamName;
				}
			}
			
			// A card is shown and labelled only when a code above 0 was resolved. A failed lookup
			// leaves that slot hidden from OpenPanel or from a previous page.
			if (code > 0)
			{
				bestPlayer[i].gameObject.SetActive(true);
				bestPlayer[i].MakePlayerCard(code, level, condition, uniformNo, false, 0.0f, 0);
				
				goalBestPlayerLabel[i].text = teamName;
			}
			
			// The count is drawn even when no card was resolved for this rank.
			MakeNumber(goalBestPlayerSprite[i], goalNumberTextSprite[i], GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Goal[i].m_nCount);
		}
	}

	/// <summary>
	/// Same steps as the goal page, driven by m_cBestPlayerRecord_Assist and writing assistMyId.
	/// </summary>
	void ShowAssistBestPlayerRewardPanel()
	{
		goalBestPlayerRewardPanelObj.SetActive(false);
		assistBestPlayerRewardPanelObj.SetActive(true);
		savingBestPlayerRewardPanelObj.SetActive(false);
		defenseBestPlayerRewardPanelObj.SetActive(false);
		myBestPlayerRewardPanelObj.SetActive(false);
		myRewardPopupPanelObj.SetActive(false);
		
		// The three cards keep the same slot layout and are only re-parented here, so cards
		// activated on the goal page carry over until this page's loop fills them again.
		bestPlayer[0].transform.parent = assistBestPlayerRewardPanelObj.transform;
		bestPlayer[0].transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
		bestPlayer[0].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[0].transform.localRotation = Quaternion.identity;
		
		bestPlayer[1].transform.parent = assistBestPlayerRewardPanelObj.transform;
		bestPlayer[1].transform.localPosition = new Vector3(-267.0f, -33.0f, 0.0f);
		bestPlayer[1].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[1].transform.localRotation = Quaternion.identity;
		
		bestPlayer[2].transform.parent = assistBestPlayerRewardPanelObj.transform;
		bestPlayer[2].transform.localPosition = new Vector3(267.0f, -33.0f, 0.0f);
		bestPlayer[2].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[2].transform.localRotation = Quaternion.identity;

		sceneEffectObj.transform.parent = assistBestPlayerRewardPanelObj.transform;
		sceneEffectObj.transform.localPosition = Vector3.zero;
		sceneEffectObj.transform.localScale = Vector3.one;
		sceneEffectObj.transform.localRotation = Quaternion.identity;
		sceneEffectObj.SetActive(true);
		
		int leagueId = GameManager.Instance.myPreviousSingleLeagueGrade * 100000
			+ GameManager.Instance.myPreviousSingleLeagueRound * 100
			+ GameManager.Instance.myPreviousSingleLeagueYear;
		GameManager.SingleLeaguelevelTable levelTable = GameManager.Instance.GetSingleLeaguelevelTable(leagueId);

		// Up to three assist ranks, resolved the same way as goal ranks.
		for (int i = 0; i < GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Assist.Count && i < 3; i++)
		{
			int code = 0;
			int level = 0;
			int condition = 0;
			int uniformNo = 0;
			string teamName = string.Empty;

			if (GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Assist[i].m_nUid == 0)
			{
				GameManager.SingleLeagueTeamTable team = GameManager.Instance.GetSingleLeagueTeamTable(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Assist[i].m_nTeamIndex);
				if (team != null)
				{
					code = GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Assist[i].m_nCode;
					level = levelTable != null ? levelTable.level : 1;
					condition = team.condition;
					uniformNo = team.uniform_number;
					teamName = team.teamName;
				}
			}
			else
			{
				GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Assist[i].m_nUid);
				if (player != null)
				{
					// Only the rank 0 assist entry can set assistMyId.
					if (i == 0)
					{
						assistMyId = GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Assist[i].m_nUid;
					}
					
					code = player.tableOriginCardInfo.index;
					level = player.level;
					condition = player.condition;
					uniformNo = GameManager.Instance.GetMyCurrentEquipUniformCode();
					teamName = GameManager.Instance.myTeamName;
				}
			}
			
			if (code > 0)
			{
				bestPlayer[i].gameObject.SetActive(true);
				bestPlayer[i].MakePlayerCard(code, level, condition, uniformNo, false, 0.0f, 0);
				
				assistBestPlayerLabel[i].text = teamName;
			}
			
			// Assist counts are drawn into this page's own digit and caption sprites.
			MakeNumber(assistBestPlayerSprite[i], assistNumberTextSprite[i], GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Assist[i].m_nCount);
		}
	}
	
	/// <summary>
	/// Same steps as the goal page, driven by m_cBestPlayerRecord_Saving and writing savingMyId.
	/// </summary>
	void ShowSavingBestPlayerRewardPanel()
	{
		goalBestPlayerRewardPanelObj.SetActive(false);
		assistBestPlayerRewardPanelObj.SetActive(false);
		savingBestPlayerRewardPanelObj.SetActive(true);
		defenseBestPlayerRewardPanelObj.SetActive(false);
		myBestPlayerRewardPanelObj.SetActive(false);
		myRewardPopupPanelObj.SetActive(false);
		
		bestPlayer[0].transform.parent = savingBestPlayerRewardPanelObj.transform;
		bestPlayer[0].transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
		bestPlayer[0].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[0].transform.localRotation = Quaternion.identity;
		
		bestPlayer[1].transform.parent = savingBestPlayerRewardPanelObj.transform;
		bestPlayer[1].transform.localPosition = new Vector3(-267.0f, -33.0f, 0.0f);
		bestPlayer[1].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[1].transform.localRotation = Quaternion.identity;
		
		bestPlayer[2].transform.parent = savingBestPlayerRewardPanelObj.transform;
		bestPlayer[2].transform.localPosition = new Vector3(267.0f, -33.0f, 0.0f);
		bestPlayer[2].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[2].transform.localRotation = Quaternion.identity;

		sceneEffectObj.transform.parent = savingBestPlayerRewardPanelObj.transform;
		sceneEffectObj.transform.localPosition = Vector3.zero;
		sceneEffectObj.transform.localScale = Vector3.one;
		sceneEffectObj.transform.localRotation = Quaternion.identity;
		sceneEffectObj.SetActive(true);
		
		int leagueId = GameManager.Instance.myPreviousSingleLeagueGrade * 100000
			+ GameManager.Instance.myPreviousSingleLeagueRound * 100
			+ GameManager.Instance.myPreviousSingleLeagueYear;
		GameManager.SingleLeaguelevelTable levelTable = GameManager.Instance.GetSingleLeaguelevelTable(leagueId);

		// Up to three saving ranks, filling card slots 0 to 2.
		for (int i = 0; i < GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Saving.Count && i < 3; i++)
		{
			int code = 0;
			int level = 0;
			int condition = 0;
			int uniformNo = 0;
			string teamName = string.Empty;
			
			if (GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Saving[i].m_nUid == 0)
			{
				GameManager.SingleLeagueTeamTable team = GameManager.Instance.GetSingleLeagueTeamTable(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Saving[i].m_nTeamIndex);
				if (team != null)
				{
					code = GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Saving[i].m_nCode;
					level = levelTable != null ? levelTable.level : 1;
					condition = team.condition;
					uniformNo = team.uniform_number;
					teamName = team.teamName;
				}
			}
			else
			{
				GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Saving[i].m_nUid);
				if (player != null)
				{
					// A saving award is recorded only for the rank 0 entry that resolved to the
					// user's card.
					if (i == 0)
					{
						savingMyId = GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Saving[i].m_nUid;
					}
					
					code = player.tableOriginCardInfo.index;
					level = player.level;
					condition = player.condition;
					uniformNo = GameManager.Instance.GetMyCurrentEquipUniformCode();
					teamName = GameManager.Instance.myTeamName;
				}
			}
			
			if (code > 0)
			{
				bestPlayer[i].gameObject.SetActive(true);
				bestPlayer[i].MakePlayerCard(code, level, condition, uniformNo, false, 0.0f, 0);
				
				savingBestPlayerLabel[i].text = teamName;
			}
			
			MakeNumber(savingBestPlayerSprite[i], savingNumberTextSprite[i], GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Saving[i].m_nCount);
		}
	}

	/// <summary>
	/// Same steps as the goal page, driven by m_cBestPlayerRecord_Defense and writing defenseMyId.
	/// This is the last category page before the own-awards page.
	/// </summary>
	void ShowDefenseBestPlayerRewardPanel()
	{
		goalBestPlayerRewardPanelObj.SetActive(false);
		assistBestPlayerRewardPanelObj.SetActive(false);
		savingBestPlayerRewardPanelObj.SetActive(false);
		defenseBestPlayerRewardPanelObj.SetActive(true);
		myBestPlayerRewardPanelObj.SetActive(false);
		myRewardPopupPanelObj.SetActive(false);
		
		bestPlayer[0].transform.parent = defenseBestPlayerRewardPanelObj.transform;
		bestPlayer[0].transform.localPosition = new Vector3(0.0f, -20.0f, 0.0f);
		bestPlayer[0].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[0].transform.localRotation = Quaternion.identity;
		
		bestPlayer[1].transform.parent = defenseBestPlayerRewardPanelObj.transform;
		bestPlayer[1].transform.localPosition = new Vector3(-267.0f, -33.0f, 0.0f);
		bestPlayer[1].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[1].transform.localRotation = Quaternion.identity;
		
		bestPlayer[2].transform.parent = defenseBestPlayerRewardPanelObj.transform;
		bestPlayer[2].transform.localPosition = new Vector3(267.0f, -33.0f, 0.0f);
		bestPlayer[2].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
		bestPlayer[2].transform.localRotation = Quaternion.identity;

		sceneEffectObj.transform.parent = defenseBestPlayerRewardPanelObj.transform;
		sceneEffectObj.transform.localPosition = Vector3.zero;
		sceneEffectObj.transform.localScale = Vector3.one;
		sceneEffectObj.transform.localRotation = Quaternion.identity;
		sceneEffectObj.SetActive(true);
		
		int leagueId = GameManager.Instance.myPreviousSingleLeagueGrade * 100000
			+ GameManager.Instance.myPreviousSingleLeagueRound * 100
			+ GameManager.Instance.myPreviousSingleLeagueYear;
		GameManager.SingleLeaguelevelTable levelTable = GameManager.Instance.GetSingleLeaguelevelTable(leagueId);
		
		// Up to three defense ranks. Card slot 3 is not used on this page.
		for (int i = 0; i < GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Defense.Count && i < 3; i++)
		{
			int code = 0;
			int level = 0;
			int condition = 0;
			int uniformNo = 0;
			string teamName = string.Empty;
			
			if (GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Defense[i].m_nUid == 0)
			{
				GameManager.SingleLeagueTeamTable team = GameManager.Instance.GetSingleLeagueTeamTable(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Defense[i].m_nTeamIndex);
				if (team != null)
				{
					code = GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Defense[i].m_nCode;
					level = levelTable != null ? levelTable.level : 1;
					condition = team.condition;
					uniformNo = team.uniform_number;
					teamName = team.teamName;
				}
			}
			else
			{
				GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Defense[i].m_nUid);
				if (player != null)
				{
					if (i == 0)
					{
						// A nonzero defenseMyId later places card slot 3 on the own-awards page.
						defenseMyId = GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Defense[i].m_nUid;
					}
					
					code = player.tableOriginCardInfo.index;
					level = player.level;
					condition = player.condition;
					uniformNo = GameManager.Instance.GetMyCurrentEquipUniformCode();
					teamName = GameManager.Instance.myTeamName;
				}
			}
			
			if (code > 0)
			{
				bestPlayer[i].gameObject.SetActive(true);
				bestPlayer[i].MakePlayerCard(code, level, condition, uniformNo, false, 0.0f, 0);
				
				defenseBestPlayerLabel[i].text = teamName;
			}
			
			MakeNumber(defenseBestPlayerSprite[i], defenseNumberTextSprite[i], GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Defense[i].m_nCount);
		}
	}

	/// <summary>
	/// Builds the own-awards page from the four my-id fields set by the category pages, so it must
	/// run after all four. Each category the user won shows its card, its medal and its glow, and
	/// adds 1 to bestCount.
	/// </summary>
	void ShowMyBestPlayerRewardPanel()
	{
		goalBestPlayerRewardPanelObj.SetActive(false);
		assistBestPlayerRewardPanelObj.SetActive(false);
		savingBestPlayerRewardPanelObj.SetActive(false);
		defenseBestPlayerRewardPanelObj.SetActive(false);
		myBestPlayerRewardPanelObj.SetActive(true);
		myRewardPopupPanelObj.SetActive(false);
		sceneEffectObj.SetActive(false);
		
		// All four cards and medals are hidden first, so only the categories the user won reappear
		// below.
		for (int i = 0; i < 4; i++)
		{
			bestPlayer[i].gameObject.SetActive(false);
			myBestRewardMedalSprite[i].gameObject.SetActive(false);
		}
		
		// Records per category whether a card is shown, so that the glow children of the effect
		// can be matched to it afterwards.
		bool[] showCard = new bool[4];
		
		if (goalMyId > 0)
		{
			bestCount++;
			showCard[0] = true;
			
			bestPlayer[0].transform.parent = myBestPlayerRewardPanelObj.transform;
			// The four award cards sit in a row at x -354, -115, 115 and 354, with z -200 placing
			// them in front of the page's other elements.
			bestPlayer[0].transform.localPosition = new Vector3(-354.0f, -32.0f, -200.0f);
			bestPlayer[0].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
			bestPlayer[0].transform.localRotation = Quaternion.identity;
			
			GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(goalMyId);
			bestPlayer[0].gameObject.SetActive(true);
			// This overload takes the PlayerInfo looked up again by the stored uid, with the
			// user's current uniform.
			bestPlayer[0].MakePlayerCard(player, GameManager.Instance.GetMyCurrentEquipUniformCode(), false, -1.0f);
			
			myBestRewardMedalSprite[0].gameObject.SetActive(true);
			myBestRewardMedalSprite[0].spriteName = "NEO_LeagueBest_trophy01_mini";
			myBestRewardMedalSprite[0].MakePixelPerfect();
		}
		
		if (assistMyId > 0)
		{
			bestCount++;
			showCard[1] = true;

			bestPlayer[1].transform.parent = myBestPlayerRewardPanelObj.transform;
			bestPlayer[1].transform.localPosition = new Vector3(-115.0f, -32.0f, -200.0f);
			bestPlayer[1].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
			bestPlayer[1].transform.localRotation = Quaternion.identity;

			GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(assistMyId);
			bestPlayer[1].gameObject.SetActive(true);
			bestPlayer[1].MakePlayerCard(player, GameManager.Instance.GetMyCurrentEquipUniformCode(), false, -1.0f);
			
			myBestRewardMedalSprite[1].gameObject.SetActive(true);
			myBestRewardMedalSprite[1].spriteName = "NEO_LeagueBest_trophy01_mini";
			myBestRewardMedalSprite[1].MakePixelPerfect();
		}
		
		if (savingMyId > 0)
		{
			bestCount++;
			showCard[2] = true;
			
			bestPlayer[2].transform.parent = myBestPlayerRewardPanelObj.transform;
			bestPlayer[2].transform.localPosition = new Vector3(115.0f, -32.0f, -200.0f);
			bestPlayer[2].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
			bestPlayer[2].transform.localRotation = Quaternion.identity;

			GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(savingMyId);
			bestPlayer[2].gameObject.SetActive(true);
			bestPlayer[2].MakePlayerCard(player, GameManager.Instance.GetMyCurrentEquipUniformCode(), false, -1.0f);
			
			myBestRewardMedalSprite[2].gameObject.SetActive(true);
			myBestRewardMedalSprite[2].spriteName = "NEO_LeagueBest_trophy01_mini";
			myBestRewardMedalSprite[2].MakePixelPerfect();
		}
		
		if (defenseMyId > 0)
		{
			bestCount++;
			showCard[3] = true;
			
			bestPlayer[3].transform.parent = myBestPlayerRewardPanelObj.transform;
			bestPlayer[3].transform.localPosition = new Vector3(354.0f, -32.0f, -200.0f);
			bestPlayer[3].transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
			bestPlayer[3].transform.localRotation = Quaternion.identity;
			
			GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(defenseMyId);
			bestPlayer[3].gameObject.SetActive(true);
			bestPlayer[3].MakePlayerCard(player, GameManager.Instance.GetMyCurrentEquipUniformCode(), false, -1.0f);
			
			myBestRewardMedalSprite[3].gameObject.SetActive(true);
			myBestRewardMedalSprite[3].spriteName = "NEO_LeagueBest_trophy01_mini";
			myBestRewardMedalSprite[3].MakePixelPerfect();
		}
		
		// With at least one award, it adds a second effect and a success message. With none, it
		// shows the fail view, leaves only a centred OK button and creates no effect.
		if (bestCount > 0)
		{
			GameObject sceneEffectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/SingleLeagueSeasonReward_EF02");
			GameObject effectObj = Instantiate(sceneEffectPrefab) as GameObject;
			effectObj.transform.parent = myBestPlayerRewardPanelObj.transform;
			effectObj.transform.localPosition = new Vector3(0.0f, 0.0f, -30.0f);
			effectObj.transform.localScale = Vector3.one;
			effectObj.transform.localRotation = Quaternion.identity;

			// The effect's direct children named Card01 to Card04 are the glows for slots 0 to 3.
			// A missing child leaves null and is skipped, and other children are ignored.
			GameObject[] cardGlow = new GameObject[4];
			for (int i = 0; i < effectObj.transform.childCount; i++)
			{
				Transform child = effectObj.transform.GetChild(i);

				if (child.name == "Card01")
				{
					cardGlow[0] = child.gameObject;
				}
				else if (child.name == "Card02")
				{
					cardGlow[1] = child.gameObject;
				}
				else if (child.name == "Card03")
				{
					cardGlow[2] = child.gameObject;
				}
				else if (child.name == "Card04")
				{
					cardGlow[3] = child.gameObject;
				}
			}

			for (int i = 0; i < 4; i++)
			{
				if (cardGlow[i] != null)
				{
					// Each glow is active only where that slot's card is shown. For example,
					// winning goal and defense leaves Card01 and Card04 on and Card02 and Card03
					// off.
					cardGlow[i].SetActive(showCard[i]);
				}
			}

			// When the boast button is shown, OK moves to x 98 to make room for it. Otherwise OK
			// is centred at x 0 and stands alone. Only x changes, and y and z stay as they were.
			if (GameManager.Instance.configShowBoast == true)
			{
				Vector3 vec = myBestRewardOkButtonObj.transform.localPosition;
				vec.x = 98.0f;
				myBestRewardOkButtonObj.transform.localPosition = vec;
				myBestRewardOkButtonObj.SetActive(true);
				myBestRewardBoastButtonObj.SetActive(true);
			}
			else
			{
				Vector3 vec = myBestRewardOkButtonObj.transform.localPosition;
				vec.x = 0.0f;
				myBestRewardOkButtonObj.transform.localPosition = vec;
				myBestRewardOkButtonObj.SetActive(true);
				myBestRewardBoastButtonObj.SetActive(false);
			}
			
			myBestRewardSuccessObj.SetActive(true);
			myBestRewardFailObj.SetActive(false);
			// bestCount is formatted into the success label.
			myBestRewardSuccessLabel.text = string.Format("총 {0}개 부문 수상을 축하드립니다.", bestCount);
		}
		else
		{
			Vector3 vec = myBestRewardOkButtonObj.transform.localPosition;
			vec.x = 0.0f;
			myBestRewardOkButtonObj.transform.localPosition = vec;
			myBestRewardOkButtonObj.SetActive(true);
			myBestRewardBoastButtonObj.SetActive(false);
			myBestRewardSuccessObj.SetActive(false);
			myBestRewardFailObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Shows the reward popup above the own-awards page, which stays active beneath it. It creates
	/// one item card from the league-end reward's code and remaining count, and first adds the
	/// multi-set deck tooltip when it applies.
	/// </summary>
	void ShowRewardPopupPanel()
	{
		goalBestPlayerRewardPanelObj.SetActive(false);
		assistBestPlayerRewardPanelObj.SetActive(false);
		savingBestPlayerRewardPanelObj.SetActive(false);
		defenseBestPlayerRewardPanelObj.SetActive(false);
		myBestPlayerRewardPanelObj.SetActive(true);
		myRewardPopupPanelObj.SetActive(true);
		CheckMultiDeckEffect();

		//make itemCard
		GameObject itemCardPrefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
		GameObject itemCardObj = Instantiate(itemCardPrefab) as GameObject;
		itemCardObj.transform.parent = myBestRewardPopupCardPanelObj.transform;
		// The item card is placed 56 units up inside the card panel and scaled to 0.66 on all
		// three axes.
		itemCardObj.transform.localPosition = new Vector3(0.0f, 56.0f, 0.0f);
		itemCardObj.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
		itemCardObj.transform.localRotation = Quaternion.identity;
		ItemCardBase itemCard = itemCardObj.GetComponent<ItemCardBase>();
		itemCard.MakeCard(GameManager.Instance.leagueEnd_Reward.m_tRewardItem.m_tItemCard.m_nCode, GameManager.Instance.leagueEnd_Reward.m_tRewardItem.m_tItemCard.m_nRemainCount);
	}

	/// <summary>
	/// The Next handlers step through the fixed order goal, assist, saving, defense and then the
	/// own-awards page. Each one calls only the Show method for the following page.
	/// </summary>
	void ClickGoalBestNextButton()
	{
		ShowAssistBestPlayerRewardPanel();
	}
	
	void ClickAssistBestNextButton()
	{
		ShowSavingBestPlayerRewardPanel();
	}
	
	void ClickSavingBestNextButton()
	{
		ShowDefenseBestPlayerRewardPanel();
	}
	
	void ClickDefenseBestNextButton()
	{
		ShowMyBestPlayerRewardPanel();
	}
	
	/// <summary>
	/// Shows the reward popup only when at least one category was won. With no award, it leaves
	/// straight away.
	/// </summary>
	void ClickMyBestOkButton()
	{
		if (bestCount > 0)
		{
			ShowRewardPopupPanel();
		}
		else
		{
			ExitPanel();
		}
	}
	
	void ClickMyBestBoastButton()
	{
	}
	
	/// <summary>
	/// Closing the reward popup ends the sequence through the same exit path as the no-award case.
	/// </summary>
	void ClickMyRewardPopupOkButton()
	{
		ExitPanel();
	}


	/// <summary>
	/// Disables the three buttons before the lobby request is sent, so that further clicks do
	/// nothing while it is pending. It then zeroes two PlayerPrefs keys built from "$" and the team
	/// name, and clears the stored single-league player records.
	/// </summary>
	public void ExitPanel()
	{
		myBestRewardOkButton.isEnabled = false;
		myBestRewardBoastButton.isEnabled = false;
		myBestRewardPopupOkButton.isEnabled = false;

		PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstRound4", 0);
		PlayerPrefs.SetInt("$" + GameManager.Instance.myTeamName + "SingleLeagueFirstRound", 0);
		GameManager.Instance.singleLeaguePlayerRecordList.Clear();
		
		// Control continues in ResultSingleLeagueInfo when the request completes.
		NetManager.Instance.SingleLeagueLobbyInfoRequest(new NetManager.CallBackFunc(ResultSingleLeagueInfo));
	}
	
	/// <summary>
	/// Callback for the lobby info request. Only on success does it start mission creation and the
	/// wait coroutine, and a failure leaves the panel open with its buttons disabled.
	/// </summary>
	public void ResultSingleLeagueInfo(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			MissionManager.Instance.CreateSingleLeagueMissions();
			StartCoroutine(WaitSingleLeagueMissionCreate());
		}
	}
	
	/// <summary>
	/// Polls once per frame until MissionManager reports no pending server result. It then
	/// refreshes the league scene, shows its popups and deactivates this panel, so that the scene
	/// update sees the missions that were just created.
	/// </summary>
	private IEnumerator WaitSingleLeagueMissionCreate()
	{
		while (MissionManager.Instance.IsWaitServerResult() == true)
		{
			yield return 0;
		}
		
		GameManager.Instance.singleLeagueScene.UpdateSingleLeagueInfo();
		GameManager.Instance.singleLeagueScene.ShowPopups();
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Draws a count as one sprite per decimal digit and centres the digits and the caption
	/// together around x 0. Widths come from localScale.x after MakePixelPerfect. For example, 12
	/// with a caption width of 30 and digit widths of 20 gives a total of 70 and a half-width of
	/// 35. The caption goes to 35 - 30 = 5, and the digits go to -35 + 10 = -25 and -35 + 20 + 10 =
	/// -5.
	/// </summary>
	private void MakeNumber(UISprite numberSprite, UISprite textSprite, int number)
	{
		string numberStr = number.ToString();
		// Slot 0 reuses the existing sprite. Only counts with two or more digits create clones, so
		// 0 to 9 need no new objects.
		UISprite[] sprites = new UISprite[numberStr.Length];
		sprites[0] = numberSprite;
		
		if (numberStr.Length > 1)
		{
			for (int i = 1; i < numberStr.Length; i++)
			{
				// Each clone starts as a copy of the first digit under the same parent, and the
				// second loop below then moves it to its own x.
				GameObject spriteObj = Instantiate(numberSprite.gameObject) as GameObject;
				spriteObj.transform.parent = numberSprite.transform.parent;
				spriteObj.transform.localPosition = numberSprite.transform.localPosition;
				spriteObj.transform.localScale = numberSprite.transform.localScale;
				spriteObj.transform.localRotation = numberSprite.transform.localRotation;
				sprites[i] = spriteObj.GetComponent<UISprite>();
			}
		}
		
		float textSpriteSize = textSprite.transform.localScale.x;
		// The total starts with the caption width, so the centring below covers the caption as
		// well as the digits.
		float totalNumberSize = textSpriteSize;
		for (int i = 0; i < numberStr.Length; i++)
		{
			sprites[i].spriteName = GetNumberSpriteName(numberStr[i]);
			sprites[i].MakePixelPerfect();
			totalNumberSize += sprites[i].transform.localScale.x;
		}
		
		float textSpriteWidth = totalNumberSize * 0.5f;
		Vector3 vec = textSprite.transform.localPosition;
		// Places the caption at the right end. Its x is half the total width minus the caption's
		// own width.
		vec.x = textSpriteWidth - textSpriteSize;
		textSprite.transform.localPosition = vec;
		
		float offset = 0.0f;
		for (int i = 0; i < numberStr.Length; i++)
		{
			float numberSpriteSize = sprites[i].transform.localScale.x;
			vec = sprites[i].transform.localPosition;
			// Each digit is placed at its centre, measured from the left edge at -half-width, and
			// offset grows by each digit's width.
			vec.x = -textSpriteWidth + offset + numberSpriteSize * 0.5f;
			sprites[i].transform.localPosition = vec;
			offset += numberSpriteSize;
		}
	}
	
	/// <summary>
	/// Appends the digit character to a fixed prefix. For example, '7' gives "NEO_LeagueBest_07".
	/// </summary>
	private string GetNumberSpriteName(char numberChar)
	{
		return "NEO_LeagueBest_0" + numberChar;
	}

	/// <summary>
	/// When the user has an active multi-set deck with effect type 14 and function_type1 15, it
	/// loads the tooltip prefab and places it at (-246, -206, -100) under the reward popup. It then
	/// opens the tooltip with the deck's explanation text. Any null along the way skips the rest
	/// without error.
	/// </summary>
	public void CheckMultiDeckEffect()
	{
		GameManager.MultiSetDeckTable multiSetDeckInfo = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(14);
		if (multiSetDeckInfo != null)
		{
			if (multiSetDeckInfo.function_type1 == 15)
			{
				GameObject multiSetDeckTooltipPanelPrefab = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
				if (multiSetDeckTooltipPanelPrefab != null)
				{
					GameObject obj = Instantiate(multiSetDeckTooltipPanelPrefab) as GameObject;
					obj.transform.parent = myRewardPopupPanelObj.transform;
					obj.transform.localPosition = new Vector3(-246.0f, -206.0f, -100.0f);
					obj.transform.localScale = Vector3.one;
					obj.transform.localRotation = Quaternion.identity;
					
					MultiSetDeckTooltip multiSetDeckTooltip = obj.GetComponent<MultiSetDeckTooltip>();
					if (multiSetDeckTooltip != null)
					{
						multiSetDeckTooltip.OpenTooltip(multiSetDeckInfo.function_explanation, MultiSetDeckTooltip.Align.NONE);
					}
				}
			}
		}
	}

}
