/*
 * Shows the three potentials of one player card and routes the player to potential development or
 * reset. Initialize stores the card ID and calls SetDevInit, which fills slots 0 to 2 in the
 * card's table order. If the card already has an active potential, SetDevResult then moves that
 * potential to the middle slot and the other two to the outer slots. The click handlers read the
 * name and explanation arrays that these two methods fill. PlayPotentialDevEffect blocks touch
 * input and plays the effects, and a coroutine restores the UI six seconds later.
 */
using UnityEngine;
using System.Collections;

public class PotentialDevPopup : MonoBehaviour {

	public UILabel		ExplainTitle_Label;
	public UILabel		Explain_Label;
	public UIPanel		PotentialDevSelection_Panel;
	public Animator		PotentialSprite_Panel; 
	public UISprite		TopMostCollider_Sprite;
	public UISprite		PotentialExplainImage_Sprite;
	public UISprite		PotentialDevButtonBackground_Sprite;	
	public UISprite		Developing_Sprite;
	public UISprite[]	Potential_Sprite;
	public UISprite[]	PassiveBack_Sprite;
	public UISprite[]	PassivePlayer_Sprite;
	public UISprite[]	PassiveText1_Sprite;
	public UISprite[]   PassiveText2_Sprite;
	public UIPanel[]	Potential_Panel; 
	public UIPanel[]	Passive_Panel;

	private int[]		PotentialIndex = new int[3]; 
	/// <summary>
	/// Parallel to Potential_Panel by slot. SetDevInit or SetDevResult fill it, and the
	/// Potential*Clicked handlers read it, so a slot's text only matches its picture after one of
	/// those two methods has run.
	/// </summary>
	private string[]	PotentialExplain = new string[3];
	private string[]    PotentialName = new string[3];	
	private int 		MaxPotential;	
	/// <summary>
	/// Card ID set by Initialize. Every later player lookup in this class uses it, so Initialize
	/// must run before the other public methods.
	/// </summary>
	private long		UpdatePotentialPlayerCardID;

	private bool		SelectRouletteStart;
	private float 		MoveRouletteStartTime;		// 메뉴 이동 시간 체크
	private float 		MoveRouletteCallTime = 0.01f;// 메뉴 이동 호출 시간
	private float 		MoveRouletteElapsedTime;	// 메뉴 이동 진행 시간
	private int			NowMoveIndex;				// 현재 이동이 진행중인 메뉴 인덱스
	private int			StopIndex;					// 최종 이동이 멈출 메뉴 인덱스

	/// <summary>
	/// Effect instances that LoadEffectPrefabs creates on first use. They stay null until then,
	/// which is why SetDevInit and CloseButtonDown check each one for null.
	/// </summary>
	private GameObject PotentialSprite_Panel01_EF;
	private GameObject PotentialSprite_Panel02_EF;
	private GameObject PotentialSprite_Panel03_EF;
	private GameObject PotentialSprite_Panel04_EF;
	public	Animator   PotentialSprite_Panel_EF;
	public RuntimeAnimatorController animatorController;
	public RuntimeAnimatorController[] Potential_Panel_animatorController;

	// Use this for initialization
	void Start () {
		SoundManager.Instance.PlaySound(1000);
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Instantiates each of the four effect prefabs only while its field is still null, so repeated
	/// calls reuse the same instances. The first three go under Potential_Panel[0..2] at the local
	/// origin. The fourth goes under PotentialSprite_Panel at offset (0, 78, -1). All start
	/// inactive, so nothing shows until PlayPotentialDevEffect enables them. If a resource fails to
	/// load, its field stays null.
	/// </summary>
	void LoadEffectPrefabs()	
	{
		if(PotentialSprite_Panel01_EF == null)
		{
			GameObject DeckSurfaceEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/PotentialSprite_Panel01_EF");
			if( DeckSurfaceEffect != null)
			{
				PotentialSprite_Panel01_EF = Instantiate(DeckSurfaceEffect, Vector3.zero, Quaternion.identity) as GameObject;
				// The local transform is reset after parenting, so the effect sits centred in its
				// slot with unit scale, whatever world position it was spawned at.
				PotentialSprite_Panel01_EF.transform.parent = Potential_Panel[0].transform;
				PotentialSprite_Panel01_EF.transform.localPosition = Vector3.zero;
				PotentialSprite_Panel01_EF.transform.localScale = Vector3.one;
				PotentialSprite_Panel01_EF.transform.localRotation = Quaternion.identity;
				PotentialSprite_Panel01_EF.name = "PotentialSprite_Panel01_EF";
				PotentialSprite_Panel01_EF.SetActive(false);
			}	
		}	

		if(PotentialSprite_Panel02_EF == null)
		{
			GameObject DeckSurfaceEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/PotentialSprite_Panel02_EF");
			if( DeckSurfaceEffect != null)
			{
				PotentialSprite_Panel02_EF = Instantiate(DeckSurfaceEffect, Vector3.zero, Quaternion.identity) as GameObject;
				PotentialSprite_Panel02_EF.transform.parent = Potential_Panel[1].transform;
				PotentialSprite_Panel02_EF.transform.localPosition = Vector3.zero;
				PotentialSprite_Panel02_EF.transform.localScale = Vector3.one;
				PotentialSprite_Panel02_EF.transform.localRotation = Quaternion.identity;
				PotentialSprite_Panel02_EF.name = "PotentialSprite_Panel02_EF";
				PotentialSprite_Panel02_EF.SetActive(false);
			}	
		}	

		if(PotentialSprite_Panel03_EF == null)
		{
			GameObject DeckSurfaceEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/PotentialSprite_Panel03_EF");
			if( DeckSurfaceEffect != null)
			{
				PotentialSprite_Panel03_EF = Instantiate(DeckSurfaceEffect, Vector3.zero, Quaternion.identity) as GameObject;
				PotentialSprite_Panel03_EF.transform.parent = Potential_Panel[2].transform;
				PotentialSprite_Panel03_EF.transform.localPosition = Vector3.zero;
				PotentialSprite_Panel03_EF.transform.localScale = Vector3.one;
				PotentialSprite_Panel03_EF.transform.localRotation = Quaternion.identity;
				PotentialSprite_Panel03_EF.name = "PotentialSprite_Panel03_EF";
				PotentialSprite_Panel03_EF.SetActive(false);
			}	
		}

		if(PotentialSprite_Panel04_EF == null)
		{
			GameObject DeckSurfaceEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/PotentialSprite_Panel04_EF");
			if( DeckSurfaceEffect != null)
			{
				PotentialSprite_Panel04_EF = Instantiate(DeckSurfaceEffect, Vector3.zero, Quaternion.identity) as GameObject;
				PotentialSprite_Panel04_EF.transform.parent = PotentialSprite_Panel.transform;
				PotentialSprite_Panel04_EF.transform.localPosition = new Vector3(0f,78f,-1f);
				PotentialSprite_Panel04_EF.transform.localScale = Vector3.one;
				PotentialSprite_Panel04_EF.transform.localRotation = Quaternion.identity;
				PotentialSprite_Panel04_EF.name = "PotentialSprite_Panel04_EF";
				PotentialSprite_Panel04_EF.SetActive(false);
			}	
		}
	}

	/// <summary>
	/// Resets the roulette fields and marks every slot -1. It stores the card ID before calling
	/// SetDevInit, because SetDevInit looks the card up by that ID.
	/// </summary>
	public void Initialize(long playerID)
	{
		SelectRouletteStart = false;
		MoveRouletteStartTime = 0f;
		MoveRouletteCallTime = 0.01f;
		MoveRouletteElapsedTime = 0f;
		NowMoveIndex = 0;
		StopIndex = 0;

		for (int i = 0; i < 3; ++i) 
		{
			PotentialIndex [i] = -1; 
		}

		UpdatePotentialPlayerCardID = playerID;		
		SetDevInit();

		GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(playerID);
		// A positive potential index switches to the result layout. SetDevResult puts the active
		// potential in slot 1, so the selection panel and labels are shown over that slot.
		if(playerCardInfo != null && playerCardInfo.GetPotentialIndex () > 0)
		{
			SetDevResult();			
			
			ExplainTitle_Label.gameObject.SetActive(true);
			Explain_Label.gameObject.SetActive(true);
			PotentialDevSelection_Panel.gameObject.SetActive(true);
			// Only x and y follow the slot. The panel keeps its own z so its draw depth is
			// unchanged.
			PotentialDevSelection_Panel.transform.localPosition = new Vector3(Potential_Panel[1].transform.localPosition.x, Potential_Panel[1].transform.localPosition.y, PotentialDevSelection_Panel.transform.localPosition.z);
		}

		UpdatePotentialDevButtonState();
	}

	/// <summary>
	/// Stops the panel animator, hides all effects and the selection panel, and clears both labels.
	/// It then refills every slot i from potential[i] of the card's origin table. Type 1 shows a
	/// single icon from a named atlas. Type 2 shows the passive panel, built from background,
	/// character and two text sprites.
	/// </summary>
	public void SetDevInit()
	{
		if (PotentialSprite_Panel != null){
			PotentialSprite_Panel.runtimeAnimatorController = null;
			PotentialSprite_Panel.StopPlayback ();
		}
		
		if(PotentialSprite_Panel01_EF != null)
		{
			PotentialSprite_Panel01_EF.SetActive(false);
		}
		
		if(PotentialSprite_Panel02_EF != null)
		{
			PotentialSprite_Panel02_EF.SetActive(false);
		}
		
		if(PotentialSprite_Panel03_EF != null)
		{
			PotentialSprite_Panel03_EF.SetActive(false);
		}
		
		if(PotentialSprite_Panel04_EF != null)
		{
			PotentialSprite_Panel04_EF.SetActive(false);
		}

		PotentialDevSelection_Panel.gameObject.SetActive (false);
		ExplainTitle_Label.text = string.Empty;
		Explain_Label.text = string.Empty;

		//잠재력 리스트를 갱신한다.
		GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo( UpdatePotentialPlayerCardID );
		if( playerInfo != null ) {
			for( int i = 0; i < 3; ++i ) {
				PotentialIndex[i] = playerInfo.tableOriginCardInfo.potential[i];
				GameManager.PotentialTable potentialTable = GameManager.Instance.GetPotentialTable( playerInfo.tableOriginCardInfo.potential[i]);
				// When no table row is found, the slot keeps whatever name, explanation and
				// sprites it had before.
				if( potentialTable != null ) {
					PotentialExplain[i] = potentialTable.explanation;
					PotentialName[i] = potentialTable.name;
					Potential_Panel[i].transform.localScale = Vector3.one;
					if( potentialTable.type == 1 ) {
						Potential_Sprite[i].gameObject.SetActive(true);
						Passive_Panel[i].gameObject.SetActive(false);
						// The atlas is loaded by name. If the load fails or the object has no
						// UIAtlas, the sprite keeps its previous atlas and sprite name.
						GameObject atlas = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/"+potentialTable.atlasname);
						if( atlas != null ) {
							UIAtlas uiAtlas = atlas.GetComponent<UIAtlas>();					
							if( uiAtlas != null ) {
								Potential_Sprite[i].atlas = uiAtlas;	
								Potential_Sprite[i].spriteName = potentialTable.resource;
							}
						}
					}else if( potentialTable.type == 2 ) {
						Potential_Sprite[i].gameObject.SetActive(false);
						Passive_Panel[i].gameObject.SetActive(true);
						PassiveBack_Sprite[i].spriteName = potentialTable.resource;
						PassivePlayer_Sprite[i].spriteName = potentialTable.thumbnail_character;
						// MakePixelPerfect resizes each sprite to its new image's native size,
						// because the thumbnails can differ in size.
						PassivePlayer_Sprite[i].MakePixelPerfect();
						PassiveText1_Sprite[i].spriteName = potentialTable.thumbnail_string1;
						PassiveText1_Sprite[i].MakePixelPerfect();
						PassiveText2_Sprite[i].spriteName = potentialTable.thumbnail_string2;
						PassiveText2_Sprite[i].MakePixelPerfect();
					}
				}
			}
		}
	}

	/// <summary>
	/// Finds which of the three table potentials equals the card's current potential index, shows
	/// it in slot 1, and writes its text to the labels. The other two then fill slots 0 and 2 in
	/// table order. For example, with potentials [A, B, C] and C active: activeIndex is 2, C goes
	/// to slot 1, A goes to slot 0 and B goes to slot 2.
	/// </summary>
	public void SetDevResult()
	{
		//잠재력 리스트를 갱신한다.
		GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo( UpdatePotentialPlayerCardID );
		if( playerInfo != null && playerInfo.GetPotentialIndex () > 0) {
			int activeIndex = -1;
			GameManager.PotentialTable potentialTable = null;
			for( int i = 0; i < 3; ++i ) {
				if( playerInfo.tableOriginCardInfo.potential[i] == playerInfo.GetPotentialIndex())
				{
					activeIndex = i;
					potentialTable = GameManager.Instance.GetPotentialTable( playerInfo.tableOriginCardInfo.potential[i]);
					break;
				}
			}
			
			// Slot 1 and the labels are only rewritten when a matching potential was found.
			if( activeIndex > -1 )
			{
				PotentialName[1] = potentialTable.name;
				PotentialExplain[1] = potentialTable.explanation;
				ExplainTitle_Label.text = potentialTable.name;
				Explain_Label.text = potentialTable.explanation;
				if( potentialTable.type == 1 ) {
					Potential_Sprite[1].gameObject.SetActive(true);
					Passive_Panel[1].gameObject.SetActive(false);
					GameObject atlas = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/"+potentialTable.atlasname);
					if( atlas != null ) {
						UIAtlas uiAtlas = atlas.GetComponent<UIAtlas>();					
						if( uiAtlas != null ) {
							Potential_Sprite[1].atlas = uiAtlas;
							Potential_Sprite[1].spriteName = potentialTable.resource;
						}
					}
				}else if( potentialTable.type == 2 ) {
					Potential_Sprite[1].gameObject.SetActive(false);
					Passive_Panel[1].gameObject.SetActive(true);
					PassiveBack_Sprite[1].spriteName = potentialTable.resource;
					PassivePlayer_Sprite[1].spriteName = potentialTable.thumbnail_character;
					PassivePlayer_Sprite[1].MakePixelPerfect();
					PassiveText1_Sprite[1].spriteName = potentialTable.thumbnail_string1;
					PassiveText1_Sprite[1].MakePixelPerfect();
					PassiveText2_Sprite[1].spriteName = potentialTable.thumbnail_string2;
					PassiveText2_Sprite[1].MakePixelPerfect();
				}
			}

			// setIndex goes 0 then 2, which skips the middle slot already used by the active
			// potential.
			int setIndex = 0;
			for(int i=0; i < 3; i++)
			{
				if(i == activeIndex ) continue;
				else
				{
					potentialTable = GameManager.Instance.GetPotentialTable( playerInfo.tableOriginCardInfo.potential[i]);
					if( potentialTable != null ) {
						PotentialName[setIndex] = potentialTable.name;
						PotentialExplain[setIndex] = potentialTable.explanation;
						if( potentialTable.type == 1 ) {
							Potential_Sprite[setIndex].gameObject.SetActive(true);
							Passive_Panel[setIndex].gameObject.SetActive(false);
							GameObject atlas = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicTeamManager/"+potentialTable.atlasname);
							if( atlas != null ) {
								UIAtlas uiAtlas = atlas.GetComponent<UIAtlas>();					
								if( uiAtlas != null ) {
									Potential_Sprite[setIndex].atlas = uiAtlas;
									Potential_Sprite[setIndex].spriteName = potentialTable.resource;
									setIndex += 2;
								}
							}
						}else if( potentialTable.type == 2 ) {
							Potential_Sprite[setIndex].gameObject.SetActive(false);
							Passive_Panel[setIndex].gameObject.SetActive(true);
							PassiveBack_Sprite[setIndex].spriteName = potentialTable.resource;
							PassivePlayer_Sprite[setIndex].spriteName = potentialTable.thumbnail_character;
							PassivePlayer_Sprite[setIndex].MakePixelPerfect();
							PassiveText1_Sprite[setIndex].spriteName = potentialTable.thumbnail_string1;
							PassiveText1_Sprite[setIndex].MakePixelPerfect();
							PassiveText2_Sprite[setIndex].spriteName = potentialTable.thumbnail_string2;
							PassiveText2_Sprite[setIndex].MakePixelPerfect ();
							setIndex += 2;
						}
					}					
				}
			}
		}
	}


	/// <summary>
	/// Only logs at present; Initialize calls it last.
	/// </summary>
	public void UpdatePotentialDevButtonState()
	{
		Debug.Log("UpdatePotentialDevButtonState");
	}

	/// <summary>
	/// Shows slot 0's stored name and explanation and moves the selection highlight over slot 0.
	/// Its z stays the same.
	/// </summary>
	void Potential1Clicked()
	{
		ExplainTitle_Label.text = PotentialName[0];
		Explain_Label.text = PotentialExplain[0];

		PotentialDevSelection_Panel.gameObject.SetActive(true);
		PotentialDevSelection_Panel.transform.localPosition = new Vector3(Potential_Panel[0].transform.localPosition.x, Potential_Panel[0].transform.localPosition.y, PotentialDevSelection_Panel.transform.localPosition.z);
	}


	/// <summary>
	/// Same as Potential1Clicked, but for the middle slot.
	/// </summary>
	void Potential2Clicked()
	{
		ExplainTitle_Label.text = PotentialName[1];
		Explain_Label.text = PotentialExplain[1];
		
		PotentialDevSelection_Panel.gameObject.SetActive(true);		
		PotentialDevSelection_Panel.transform.localPosition = new Vector3(Potential_Panel[1].transform.localPosition.x, Potential_Panel[1].transform.localPosition.y, PotentialDevSelection_Panel.transform.localPosition.z);
	}


	/// <summary>
	/// Same as Potential1Clicked, but for slot 2.
	/// </summary>
	void Potential3Clicked(){
		ExplainTitle_Label.text = PotentialName[2];
		Explain_Label.text = PotentialExplain[2];
		
		PotentialDevSelection_Panel.gameObject.SetActive(true);
		PotentialDevSelection_Panel.transform.localPosition = new Vector3(Potential_Panel[2].transform.localPosition.x, Potential_Panel[2].transform.localPosition.y, PotentialDevSelection_Panel.transform.localPosition.z);
	}

	/// <summary>
	/// Looks for the first item card whose code equals UseItemPopup.PotentialDevItemCode. If one
	/// exists, or the POTENTIAL tutorial is running, it opens the item popup with that item's
	/// remaining count. Otherwise it compares the grade-based gold cost with the player's gold and
	/// opens either the gold popup or the charge-gold popup.
	/// </summary>
	void PotendialDevProcess()
	{
		// Each list entry is cast to ItemCardInfo inside the predicate. The result is -1 when no
		// entry matches.
		int titleItemIndex = GameManager.Instance.myAllItemCardList.FindIndex(p => (p as GameManager.ItemCardInfo).itemCard.GetItemCode() == UseItemPopup.PotentialDevItemCode );
	
		if( titleItemIndex != -1 || ( TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.POTENTIAL ))
		{
			// During the tutorial with no such item, remain stays 0 but the item popup still
			// opens.
			int remain = 0;
			if( titleItemIndex != -1 )
			{
				GameManager.ItemCardInfo itemCard = GameManager.Instance.myAllItemCardList[titleItemIndex] as GameManager.ItemCardInfo;
				if(itemCard != null)	remain = itemCard.remainCount;
			}
			TeamManagingMain.Instance.OpenUseItemPopup(true);
			TeamManagingMain.Instance.UseItemPopupScript.OpenPotentialDev(UpdatePotentialPlayerCardID, remain, true);
		}else 
		{
			GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(UpdatePotentialPlayerCardID);
			
			if(playerCardInfo != null)
			{
				// A cost equal to the gold held counts as affordable. For example, a cost of 500
				// with exactly 500 gold opens the gold popup.
				if(TeamManagingMain.Instance.GetPotentialDevGoldCost(playerCardInfo.tableOriginCardInfo.grade) <= GameManager.Instance.myGold.v)
				{
					TeamManagingMain.Instance.OpenUseGoldPopup(true);
					TeamManagingMain.Instance.UseGoldPopupScript.OpenPotentialDev(playerCardInfo.tableOriginCardInfo.grade);
				}
				else
				{
					TeamManagingMain.Instance.OpenChargeGoldPopup();
				}
			}			
		}		
	}
	
	/// <summary>
	/// Same flow as PotendialDevProcess, but for potential reset. The first item with
	/// PotentialInitItemCode opens the item popup with false as the last argument and returns at
	/// once. With no such item, the grade-based reset cost decides between the gold popup and the
	/// charge-gold popup. This path has no tutorial bypass.
	/// </summary>
	void PotentialInitProcess()
	{		
		foreach(GameManager.ItemCardInfo	info in GameManager.Instance.myAllItemCardList)
		{
			if(info.itemCard.GetItemCode() == UseItemPopup.PotentialInitItemCode)
			{
				TeamManagingMain.Instance.OpenUseItemPopup( true );
				TeamManagingMain.Instance.UseItemPopupScript.OpenPotentialDev(UpdatePotentialPlayerCardID, info.remainCount, false);
				return;
			}
		}
		GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(UpdatePotentialPlayerCardID);
		if(playerCardInfo != null)
		{
			if(TeamManagingMain.Instance.GetPotentialInitGoldCost(playerCardInfo.tableOriginCardInfo.grade) <= GameManager.Instance.myGold.v)
			{
				TeamManagingMain.Instance.OpenUseGoldPopup( true );
				TeamManagingMain.Instance.UseGoldPopupScript.OpenPotentialInit(playerCardInfo.tableOriginCardInfo.grade);
			}
			else
			{
				TeamManagingMain.Instance.OpenChargeGoldPopup();
			}
		}				
	}


	void PotentialDevButtonDown()
	{	
		// While a tutorial is running, the button does nothing unless TutorialManager.Progress()
		// returns true.
		if ( TutorialManager.Instance.isRunning() && ! TutorialManager.Instance.Progress() ) return;

		Debug.Log("UpdatePotentialDevButtonState");

	}

	/// <summary>
	/// Runs the same animator and effect teardown as the start of SetDevInit, then deactivates the
	/// whole popup object.
	/// </summary>
	void CloseButtonDown()
	{		
		if (PotentialSprite_Panel != null){
			PotentialSprite_Panel.runtimeAnimatorController = null;
			PotentialSprite_Panel.StopPlayback ();
		}
		
		if(PotentialSprite_Panel01_EF != null)
		{
			PotentialSprite_Panel01_EF.SetActive(false);
		}
		
		if(PotentialSprite_Panel02_EF != null)
		{
			PotentialSprite_Panel02_EF.SetActive(false);
		}
		
		if(PotentialSprite_Panel03_EF != null)
		{
			PotentialSprite_Panel03_EF.SetActive(false);
		}
		
		if(PotentialSprite_Panel04_EF != null)
		{
			PotentialSprite_Panel04_EF.SetActive(false);
		}
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Turns on the shared touch blocker so nothing else can be tapped during the effect. It hides
	/// the labels and selection panel, makes sure the effect instances exist, enables all four, and
	/// assigns the controller before playing from normalized time 0. Assigning the controller first
	/// matters because SetDevInit and CloseButtonDown set it to null.
	/// </summary>
	public void PlayPotentialDevEffect()
	{
		TeamManagingMain.Instance.TouchBlockObject.gameObject.SetActive (true);
		ExplainTitle_Label.gameObject.SetActive (false);
		Explain_Label.gameObject.SetActive (false);
		PotentialDevSelection_Panel.gameObject.SetActive (false);
		LoadEffectPrefabs ();
		PotentialSprite_Panel01_EF.SetActive (true);
		PotentialSprite_Panel02_EF.SetActive (true);
		PotentialSprite_Panel03_EF.SetActive (true);
		PotentialSprite_Panel04_EF.SetActive (true);
		PotentialSprite_Panel.runtimeAnimatorController = animatorController;
		PotentialSprite_Panel.Play ("PotentialSprite_Panel_EF",0,0f);
		// Starting the coroutine by name passes 6f as its wait time. The string must match the
		// method name exactly.
		StartCoroutine ("EndPotenDevEffect",6f);
	}

	/// <summary>
	/// After the wait, if the POTENTIAL tutorial property is -2, it clears the receiver, sets the
	/// property to -1 and starts scene 2 at step 0. Setting -1 first means a later effect does not
	/// take this branch again. It then shows the labels and removes the touch blocker. The
	/// selection panel stays hidden.
	/// </summary>
	IEnumerator EndPotenDevEffect(float time)	{
		yield return new WaitForSeconds(time);
		int nowQuestIndex = TutorialManager.Instance.GetProperty(Tutorial.Category.POTENTIAL);
		if(nowQuestIndex == -2)
		{
			TutorialManager.Instance.ClearReceiver();
			TutorialManager.Instance.SetProperty( Tutorial.Category.POTENTIAL , -1 );
			TutorialManager.Instance.StartScene( Tutorial.Category.POTENTIAL , 2, 0 );
		}
		ExplainTitle_Label.gameObject.SetActive (true);
		Explain_Label.gameObject.SetActive (true);
		TeamManagingMain.Instance.TouchBlockObject.gameObject.SetActive (false);
	}

	/// <summary>
	/// Records the start time and raises the roulette flag. StopIndex is activePotentialIndex minus
	/// one, so an activePotentialIndex of 1 gives StopIndex 0. If the card is not found, StopIndex
	/// keeps its previous value. The method also hides the explanation text and image and restarts
	/// the moving index at 0.
	/// </summary>
	public void RouletteStart()
	{
		MoveRouletteStartTime = Time.time;
		SelectRouletteStart = true; 
		
		GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(UpdatePotentialPlayerCardID);
		if(playerCardInfo != null)
		{
			StopIndex = playerCardInfo.activePotentialIndex - 1;
		}		

		Explain_Label.gameObject.SetActive (false);
		PotentialExplainImage_Sprite.gameObject.SetActive (false);
		NowMoveIndex = 0;
	}


}
