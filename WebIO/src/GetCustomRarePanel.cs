using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security.Cryptography; 
using System.Security.Cryptography.X509Certificates; 
using System.Linq;
using PacketLib;
using ChaGuPacketLib;
using UnityEngine.SceneManagement;
#if _LIBRARY_ARABICFIX_
using ArabicSupport;
#endif

public class GetCustomRarePanel : MonoBehaviour {
	public UIButton		SelectButton0;
	UIButton[]			SelectButtons;
	public UIPanel		SelectButton0Parent;
	UIPanel[]			SelectButtonParent;
	public static int	customItemCode_2Star	= 74;
	public static int	customItemCode_3Star	= 75;
	public static int	customItemCode_4Star	= 76;
	public static int	customItemCode_5Star	= 77;
	public static int	customItemCode_6Star	= 78;
	public static int	customItemCode_7Star	= 79;
	public static int	customItemCode_8Star	= 80;
	public static int	customItemCode_9Star	= 81;
	public static int	CustomItemCode_RarePack		= 25;
	public static int	CustomItemCode_ElitePack	= 60;
	public static int	CustomItemCode_MasterPack	= 61;
	int					MaxButtonNum	= 40;
	 SortedDictionary<int, string> NationName;
	 SortedDictionary<int, string> ClubName;
	 
	
	public UIPanel FirstSelect_Panel;
	public UIPanel SecondSelect_Panel;
	
	int SelectCategory;
	int SelectCode;

	int Grade;
	int PackItemCode;
	

	void Start () {
	}
	void Update () {
	}
	public void  Initialize ( int packItemCode  ) {
		SelectCategory	= 0;
		SelectCode		= 0;
		
		PackItemCode = packItemCode;
		FirstSelect_Panel.gameObject.SetActive( true );
		SecondSelect_Panel.gameObject.SetActive( false );
	}
	 void CheckPlayerClubNationList () {
		bool bSameCheck = true;
		if( NationName == null ) NationName = new SortedDictionary<int, string>();
		if( ClubName == null ) ClubName = new SortedDictionary<int, string>();
		NationName.Clear();
		ClubName.Clear();
		
		
		Grade = -1;
		
		string CheckMsg = string.Empty;
		bool bSameError = false;		
		List<object> cardList = new List<object>();
		List<object> cardRareList = new List<object>();
		List<int> nation_CodeList = new List<int>();
		List<int> club_CodeList = new List<int>();
		List<string> nation_NameList = new List<string>();
		List<string> club_NameList = new List<string>();
		
		List<int> nation_CodeRareList = new List<int>();
		List<int> club_CodeRareList = new List<int>();
		
		
		if (PackItemCode == customItemCode_2Star) 
		{
			Grade = 1;
		}
		else if (PackItemCode == customItemCode_3Star) 
		{
			Grade = 2;
		}
		else if (PackItemCode == customItemCode_4Star) 
		{
			Grade = 3;
		}
		else if (PackItemCode == customItemCode_5Star) 
		{
			Grade = 4;
		}
		else if (PackItemCode == customItemCode_6Star) 
		{
			Grade = 5;
		}
		else if (PackItemCode == customItemCode_7Star) 
		{
			Grade = 6;
		}
		else if (PackItemCode == customItemCode_8Star) 
		{
			Grade = 7;
		}
		else if (PackItemCode == customItemCode_9Star) 
		{
			Grade = 8;
		}
		else if (PackItemCode == CustomItemCode_RarePack) 
		{
			cardList.AddRange(GameManager.Instance.playerCardGradeMap[ 3 ]);
			cardRareList.AddRange( GameManager.Instance.playerCardGradeMap[ 4 ] );
		}
		else if (PackItemCode == CustomItemCode_ElitePack) 
		{
			cardList.AddRange(GameManager.Instance.playerCardGradeMap[ 5 ]);
			cardRareList.AddRange( GameManager.Instance.playerCardGradeMap[ 6 ] );
		}
		else if (PackItemCode == CustomItemCode_MasterPack) 
		{
			cardList.AddRange(GameManager.Instance.playerCardGradeMap[ 7 ]);
			cardRareList.AddRange( GameManager.Instance.playerCardGradeMap[ 8 ] );
		}
		
		if( GameManager.Instance.playerCardGradeMap.ContainsKey( Grade) ) {
			cardList.AddRange(GameManager.Instance.playerCardGradeMap[ Grade ]);
		}
		
		foreach(object aa in cardList ){
			GameManager.PlayerCard ee = aa as GameManager.PlayerCard;
			if( ee.worldcupType != 0 ) continue;
			bSameError = false;
			try{
				if( ee.set_nation_code > 0 ) {	
					nation_CodeList.Add(ee.set_nation_code );
					nation_NameList.Add(ee.nation);
					bSameError |= bSameCheck;
				}
			}catch(ArgumentException) {
				
			}
			try{
				if( ee.set_club_code > 0 ) {	
					foreach( KeyValuePair<int, object> ff in GameManager.Instance.SetDeckTableMap ) {
						GameManager.SetDeckTable gg = ff.Value as GameManager.SetDeckTable;
						if( gg.set_code == ee.set_club_code ) {	
							club_CodeList.Add(ee.set_club_code );
							club_NameList.Add(gg.name);
							bSameError |= bSameCheck;
							break;
						}
					}
				}
			}catch(ArgumentException) {
				
			}
		}
		
		foreach(object bb in cardRareList ){
			GameManager.PlayerCard ii = bb as GameManager.PlayerCard;
			bSameError = false;
			if( ii.worldcupType != 0 ) continue;
			try{
				if( ii.set_nation_code > 0 ) {	
					nation_CodeRareList.Add(ii.set_nation_code );
					bSameError |= bSameCheck;
				}
			}catch(ArgumentException) {
				
			}
			try{
				if( ii.set_club_code > 0 ) {	
					foreach( KeyValuePair<int, object> jj in GameManager.Instance.SetDeckTableMap ) {
						GameManager.SetDeckTable kk = jj.Value as GameManager.SetDeckTable;
						if( kk.set_code == ii.set_club_code ) {	
							club_CodeRareList.Add(ii.set_club_code );
							bSameError |= bSameCheck;
							break;
						}
					}
				}
			}catch(ArgumentException) {
				
			}
		}
		
		for(  int jj = 0; jj < nation_CodeList.Count; jj ++ ) {
			
			try{
				if( Grade != -1 ) { 
					NationName.Add( nation_CodeList[jj], nation_NameList[jj] ); 
				}
				else if( nation_CodeRareList.Contains( nation_CodeList[jj]) ) {
					NationName.Add( nation_CodeList[jj], nation_NameList[jj] ); 
				}
			}
			catch(ArgumentException) {
			}
			
		}	
		for(  int ll = 0; ll < club_CodeList.Count; ll ++ ) {
			
			try{
				if( Grade != -1 ) {  
					ClubName.Add(club_CodeList[ll], club_NameList[ll]); 
				}
				if( club_CodeRareList.Contains( club_CodeList[ll]) ) {
					ClubName.Add(club_CodeList[ll], club_NameList[ll]); 
				}
			}
			catch(ArgumentException) {
			}
			
		}	
		CreateButtons();
	}
	
	void CreateButtons() {
		SelectButton0.gameObject.SetActive( false );
		
		MaxButtonNum = Math.Max( MaxButtonNum, Math.Max( NationName.Count, ClubName.Count ) );
		if( SelectButtons == null ) {
			SelectButtons = new UIButton[MaxButtonNum-1];
		}
		else if( SelectButtons.Length < MaxButtonNum-1 ) Array.Resize( ref SelectButtons, MaxButtonNum-1 );
		
		for (int ii = 0; ii < MaxButtonNum-1; ii++) {
			if( SelectButtons[ii] == null ){
				SelectButtons[ii] = (UIButton)GameObject.Instantiate( SelectButton0 );
				SelectButtons[ii].name = "Select" + (ii+1).ToString() + "_Button";
				SelectButtons[ii].transform.localPosition = Vector3.zero;
				SelectButtons[ii].transform.localScale = Vector3.one;
				SelectButtons[ii].gameObject.SetActive( false );
			}
		}
		if( SelectButtonParent == null ) {
			SelectButtonParent = new UIPanel[MaxButtonNum-1];
		}
		else if( SelectButtonParent.Length < MaxButtonNum-1 ) Array.Resize( ref SelectButtonParent, MaxButtonNum-1 );
		for (int jj = 0; jj < MaxButtonNum-1; jj++) {
			if( SelectButtonParent[jj] == null ){
				SelectButtonParent[jj] = (UIPanel)GameObject.Instantiate( SelectButton0Parent );
				SelectButtonParent[jj].transform.parent = SecondSelect_Panel.transform;
				SelectButtonParent[jj].transform.localScale = Vector3.one;
				SelectButtonParent[jj].name = "Select" + (jj+1).ToString() + "_Panel";
				SelectButtonParent[jj].gameObject.SetActive( true );
				
				
				if( SelectButtons[jj] != null ) {
					SelectButtons[jj].transform.parent = SelectButtonParent[jj].transform;
					SelectButtons[jj].transform.localScale = Vector3.one;
				}
			}
		}
		SelectButton0.gameObject.SetActive( true );
		SelectButton0.transform.parent = SelectButton0Parent.transform;
	}
	
	
	void SetNationButtons() {
		int index = 0;
		
		foreach( KeyValuePair<int, string> temp in NationName ) {
			Transform retTransform = null;
			if( index == 0 ) {
				for( int aa = 0; aa < SelectButton0.transform.childCount; aa ++ ) {
					retTransform = SelectButton0.transform.GetChild( aa ) ;
					if( retTransform.name.CompareTo( "Label" ) == 0 ) {
						SelectButton0.name = temp.Key.ToString();
						break;
					}
				}	
			}
			else {
				if( SelectButtons[index-1] != null ) {
					for( int aa = 0; aa < SelectButtons[index-1].transform.childCount; aa ++ ) {
						retTransform = SelectButtons[index-1].transform.GetChild( aa ) ;
						if( retTransform.name.CompareTo( "Label" ) == 0 ) {
							SelectButtons[index-1].name = temp.Key.ToString();
							break;
						}
					}	
				}
			}
			if( retTransform != null ) {
				UILabel sLabelInstance = retTransform.GetComponent<UILabel>();
				if( sLabelInstance != null ) {
					sLabelInstance.text = temp.Value;
					sLabelInstance.transform.localScale = new Vector3( 21, 21, 1 );
				}
			}
			
			index ++;
		}
		SetButtonsPosition( NationName.Count );
	}
	void SetClubButtons() {
		string testStr = string.Empty;
		
		int index = 0;
		foreach( KeyValuePair<int, string> temp in ClubName ) {
			Transform retTransform = null;
			if( index == 0 ) {
				for( int aa = 0; aa < SelectButton0.transform.childCount; aa ++ ) {
					retTransform = SelectButton0.transform.GetChild( aa ) ;
					if( retTransform.name.CompareTo( "Label" ) == 0 ) {
						SelectButton0.name = temp.Key.ToString();
						testStr += SelectButton0.name;
						break;
					}
				}	
			}
			else {
				if( SelectButtons[index-1] != null ) {
					for( int aa = 0; aa < SelectButtons[index-1].transform.childCount; aa ++ ) {
						retTransform = SelectButtons[index-1].transform.GetChild( aa ) ;
						if( retTransform.name.CompareTo( "Label" ) == 0 ) {
							SelectButtons[index-1].name = temp.Key.ToString();
							testStr += SelectButtons[index-1].name;
							break;
						}
					}	
				}
			}
			if( retTransform != null ) {
				UILabel sLabelInstance = retTransform.GetComponent<UILabel>();
				if( sLabelInstance != null ) {
					sLabelInstance.text = temp.Value;
					sLabelInstance.transform.localScale = new Vector3( 21, 21, 1 );
				}
			}
			
			index ++;
		}
		Debug.Log ( testStr );
		SetButtonsPosition( ClubName.Count );
	}	
	
	void SetButtonsPosition( int buttonNum ) {
		
		int buttonPerRow = 5;
		float x_interval = 214;
		float y_interval = 74;
		int rowNum = buttonNum / buttonPerRow;
		
		if( buttonNum % buttonPerRow > 0 ) {
			rowNum ++;
		}
		
		Vector3 StartPos = new Vector3( Mathf.Floor( buttonPerRow/2.0f )*x_interval*-1, Mathf.Floor( rowNum/2.0f )*y_interval, 0 );
		
		int posX = 0;
		int posY = 0;
		
		SelectButton0Parent.transform.localPosition = StartPos;
		SelectButton0.gameObject.SetActive( true );
		for (int ii = 1; ii < buttonNum; ii++) {
			if( SelectButtonParent[ii-1] != null ){
				
				posX = ii % buttonPerRow;
				posY = ii / buttonPerRow;
				
				SelectButtonParent[ii-1].transform.localPosition = new Vector3( StartPos.x + posX*x_interval, StartPos.y - posY*y_interval, 0);
				SelectButtons[ii-1].gameObject.SetActive( true );
			}
		}
	}
	void SetButtons( bool bNationOrClub ) {
		
		int buttonNum = 0;
		if( bNationOrClub ) {
			buttonNum = NationName.Count;
			
			SetNationButtons();
		}
		else {
			buttonNum = ClubName.Count;
			SetClubButtons();
		}
		
		if( buttonNum == 0) return;
		
		for(int ii = buttonNum-1; ii < MaxButtonNum-1; ii++) {
			if( SelectButtons[ii] != null ){
				
				SelectButtons[ii].gameObject.SetActive( false );
			}
		}
		
	}
	void ClearButtonSelection() {
		SelectCode = 0;
		for (int ii = 0; ii < SelectButton0.transform.childCount; ii++) {
			Transform childTransform = SelectButton0.transform.GetChild( ii );
			if( childTransform != null ) {
				
				if( childTransform.name.CompareTo( "Background" ) == 0 ) {
					UISprite spriteInstance = childTransform.GetComponent<UISprite>() ;
					if( spriteInstance != null ) {
						spriteInstance.spriteName = "Sort_DropMenu_BG";
					}
					break;
				}
			}
		}	
		
		for (int jj = 0; jj < MaxButtonNum-1; jj++) {
			if( SelectButtons[jj] != null ){
				for (int ii = 0; ii < SelectButtons[jj].transform.childCount; ii++) {
					Transform childTransform = SelectButtons[jj].transform.GetChild( ii );
					if( childTransform != null ) {
						
						if( childTransform.name.CompareTo( "Background" ) == 0 ) {
							UISprite spriteInstance = childTransform.GetComponent<UISprite>() ;
							if( spriteInstance != null ) {
								spriteInstance.spriteName = "Sort_DropMenu_BG";
							}
							break;
						}
					}
				}
			}
		}
	}
	void SelectButtonDown( GameObject obj ) {
		string name = obj.name;
		Transform retTransform = null;
		
		ClearButtonSelection();
		
		if( SelectButton0.name.CompareTo( name ) == 0 ) {
			for( int ii = 0; ii < SelectButton0.transform.childCount; ii ++ ) {
				retTransform = SelectButton0.transform.GetChild( ii ) ;
				if( retTransform != null ) {
					if( retTransform.name.CompareTo( "Background" ) == 0 ) {
						SelectCode = int.Parse(name);
						break;
					}
				}
			}	
		}
		else {
			bool bCheck = false;
			for (int jj = 0; jj < MaxButtonNum-1; jj++) {
				if( SelectButtons[jj] != null ){
					if( SelectButtons[jj].name.CompareTo( name ) == 0 ) {
						for (int ii = 0; ii < SelectButtons[jj].transform.childCount; ii++) {
							
							retTransform = SelectButtons[jj].transform.GetChild( ii );
							if( retTransform.name.CompareTo( "Background" ) == 0 ) {
								bCheck = true;
								SelectCode = int.Parse(name);
								break;
							}
						}
					}
				}
				if( bCheck ) break;
				
			}
		}	
		
		
		if( retTransform != null ) {
			UISprite spriteInstance = retTransform.GetComponent<UISprite>() ;
			if( spriteInstance != null ) {
				spriteInstance.spriteName = "Sort_DropMenu_BG_Select";
			}
		}
	}
	
	void FirstSelectNationButtonDown() {
		SelectCategory = 1;
		
		CheckPlayerClubNationList();
		FirstSelect_Panel.gameObject.SetActive( false );
		SecondSelect_Panel.gameObject.SetActive( true );
		ClearButtonSelection();
		SetButtons( true );
	}
	
	void FirstSelectClubButtonDown() {
		SelectCategory = 2;
		CheckPlayerClubNationList();
		FirstSelect_Panel.gameObject.SetActive( false );
		SecondSelect_Panel.gameObject.SetActive( true );
		ClearButtonSelection();
		SetButtons( false );
	}
	void FirstSelectCloseButtonDown() {
		
		this.gameObject.SetActive( false );
	}
	
	void CancelButtonDown() {
		this.gameObject.SetActive( false );
	}		
	
	void PickButtonDown() {
		if( SelectCategory == 0 || SelectCode == 0 ) return;
		GameManager.PlayerCardPack pack = GameManager.Instance.GetPlayerCardPack( PackItemCode );

		if( pack != null ) {
			if( TeamManagingMain.Instance.CheckMaxPlayerSlot(pack.count) ) {
				if( GameManager.Instance.myLimitPlayerSlot.v + 50 > 200 ) {
					string temp = GameManager.Instance.GetLocalizationSystemTxt( 1725 );
					TeamManagingMain.Instance.OpenNoticePopup( temp );
					this.gameObject.SetActive( false );
				}
				else {
					TeamManagingMain.Instance.OpenUseItemPopup(true);
					TeamManagingMain.Instance.UseItemPopupScript.OpenPlayerSlotExtend();
					TeamManagingMain.Instance.OpenPackItemOpenResult( false );
					this.gameObject.SetActive( false );
				}
				return;
			}
			TeamManagingMain.Instance.WaitServerRecv("WebReqOpenPlayerPack");
			
			NetManager.Instance.OpenPlayerPackRequest( OpenPlayerCardPackResult, PackItemCode, SelectCategory, SelectCode );
		}
	}
	void OpenPlayerCardPackResult( bool bSuccess, int resultValue ) {
		if( bSuccess ) {
			TeamManagingMain.Instance.CompleteServerRecv("WebReqOpenPlayerPack");
			GameManager.PlayerCardPack pack = GameManager.Instance.GetPlayerCardPack( PackItemCode );
			
			if( pack != null ) {
				if( pack.direct_type == 0 ) {
					TeamManagingMain.Instance.OpenPackItemOpenResult( true );
					TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetResult( 0, PackItemCode, false );
				}
				else if( pack.direct_type == 1 ) {
					TeamManagingMain.Instance.OpenPackItemOpenResult( true );
					TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetResult( 0, PackItemCode, true );
				}
			}
			
			TeamManagingMain.Instance.PackItemOpenResultPopupScript.bHideNextOpenButton = true;
			
			GameManager.Instance.DeleteMyItemCard( PackItemCode, 1 );
			TeamManagingMain.Instance.ItemMainScript.InitItemList();
			TeamManagingMain.Instance.ItemMainScript.RefreshAllItemList();
			
			this.gameObject.SetActive( false );
		}
	}
}
