/*
 * Shows the cup league end-of-act popup. On opening, it reads the current act and level from
 * PlayerPrefs, loads that act's trophy atlas and sprite, and fills a localized label. On closing,
 * it either hides at once or, when the visible checkbox is ticked, first opens a Facebook feed
 * dialog and hides in that dialog's callback. The bSet flag makes later opens reuse the existing
 * content until ClosePopup clears it.
 */
using UnityEngine;

public class ActEndBoast : MonoBehaviour {
	public UISprite CupSprite;
	public UILabel BoastLabel;
	/// <summary>
	/// Filled by ChangeAtlas_Sprite and read later by SetBoastLabel and PostFacebookFeed, so those
	/// need an earlier open to have run.
	/// </summary>
	private GameManager.CupActInfo cupActInfo;
	
	/// <summary>
	/// Once true, ChangeAtlas_Sprite only reactivates the object and skips reloading; ClosePopup
	/// resets it, but ClickBoast does not.
	/// </summary>
	public bool bSet;

	public UICheckbox facebookPostCheck;

	private GameManager.CupListTable cupList;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeAtlas_Sprite()
	{
		gameObject.SetActive( true );

		if( bSet == true )
			return;

		GameManager.Instance.GetCupActInfoTable( PlayerPrefs.GetInt( GameManager.Instance.CupAct ), PlayerPrefs.GetInt( GameManager.Instance.CupActLevel ), out cupActInfo );
		
		GameObject prefab = Resource.Load< GameObject >( "Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + cupActInfo.atlas );
		UIAtlas getAtlas = prefab.GetComponent< UIAtlas >();
		
		if( getAtlas != null ) {
			CupSprite.atlas = getAtlas;
		}
		else {
			Debug.LogError( "getAtlas == null" );
		}

		CupSprite.spriteName = cupActInfo.centercup;

		facebookPostCheck.isChecked = GameManager.Instance.gameOption.facebookUpdate_CupCollection;

		SetBoastLabel();
	}

	public void SetBoastLabel()
	{
		GameManager.Instance.GetCupTable( PlayerPrefs.GetInt( GameManager.Instance.CupIndex ), out cupList );
		
		string ActStr = cupActInfo.actname;
		
		string nameStr = cupList.name;
		string DifficultStr = string.Empty;
		
		// Levels outside 1 to 3 leave the difficulty text empty in the formatted label.
		switch( PlayerPrefs.GetInt( GameManager.Instance.CupActLevel ) )
		{
		case 1 :
			DifficultStr = GameManager.Instance.GetLocalizationSystemTxt( 821 );
			break;
		case 2 :
			DifficultStr = GameManager.Instance.GetLocalizationSystemTxt( 822 );
			break;
		case 3 :
			DifficultStr = GameManager.Instance.GetLocalizationSystemTxt( 823 );
			break;
		}
		
		BoastLabel.text = string.Format( GameManager.Instance.GetLocalizationSystemTxt( 870 ), ActStr, DifficultStr );

		bSet = true;

	}

	public void ClickClose()
	{
		// The checkbox counts only while its object is active, so a hidden but checked box takes
		// the plain close path.
		if( facebookPostCheck.gameObject.activeSelf == true && facebookPostCheck.isChecked == true )
		{
			PostFacebookFeed();
		}
		else
		{
			ClosePopup();
		}
	}

	private void PostFacebookFeed()
	{
		string param1 = string.Empty;
		string param2 = string.Empty;
		string param3 = string.Empty;
		
		// Branches on the table's difficulty, not on the PlayerPrefs level, and any value other
		// than 1 or 2 takes the last branch.
		if( cupActInfo.difficulty == 1 )
		{
			param1 = string.Format( GameManager.Instance.GetLocalizationSystemTxt ( 3088 ), cupActInfo.actname );
			param2 = GameManager.Instance.GetLocalizationSystemTxt ( 3087 );
			param3 = string.Format( GameManager.Instance.GetLocalizationSystemTxt ( 3066 ), cupActInfo.actnum );
		}
		else if( cupActInfo.difficulty == 2 )
		{
			param1 = string.Format( GameManager.Instance.GetLocalizationSystemTxt ( 3088 ), cupActInfo.actname );
			param2 = GameManager.Instance.GetLocalizationSystemTxt ( 3086 );
			param3 = string.Format( GameManager.Instance.GetLocalizationSystemTxt ( 3067 ), cupActInfo.actnum );
		}
		else
		{
			param1 = string.Format( GameManager.Instance.GetLocalizationSystemTxt ( 3088 ), cupActInfo.actname );
			param2 = string.Format( GameManager.Instance.GetLocalizationSystemTxt ( 3085 ), cupActInfo.actname );
			param3 = string.Format( GameManager.Instance.GetLocalizationSystemTxt ( 3068 ), cupActInfo.actnum );
		}
		
		// The popup closes in the callback whether or not the post succeeded.
		KakaoManager.Instance.FacebookFeedDialog(param1, param2, param3, (string param, bool success) =>
		{	       
			ClosePopup();
		});
	}

	private void ClosePopup()
	{
		bSet = false;
		gameObject.SetActive( false );
	}
	
	public void ClickBoast()
	{
		gameObject.SetActive( false );
	}
}
