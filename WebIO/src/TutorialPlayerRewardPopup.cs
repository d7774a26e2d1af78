/*
 * Lets the user pick one of up to ten rare player cards from the club of their current emblem.
 * Awake builds the card slots, the enlarged result card and its effect, and reads emblem and
 * uniform data; Open resets the view and draws the candidates. Clicking a slot opens a detail
 * popup whose submit button calls OnConfirmSelectedCard, which switches to the result view and
 * reports the card code through onSelectCard; Close reports through onClose and hides everything.
 */
using UnityEngine;

public class TutorialPlayerRewardPopup : MonoBehaviour
{
	public delegate void SelectCard( int cardCode );

	private const int SELECTABLE_PLAYER_MAX = 10;

	public Transform titleParent;
	public UILabel	 titleLabel;
	public UISprite	 emblemSprite;
	public Transform cardsParent;
	public UIButton  shuffleButton;
	public UIButton  closeButton;
	public SelectCard onSelectCard;
	public System.Action onClose;

	/// <summary>
	/// Needs Awake to have run already, because it uses the selected card and effect created there
	/// before activating the object.
	/// </summary>
	public void Open( bool evolvable )
	{                     
		mEvolvable = evolvable;
		this.mSelectedCard.gameObject.SetActive( false );
		this.mSelectEffect.SetActive( false );
		this.cardsParent.gameObject.SetActive( true );
		ShuffleCards();
		this.titleParent.gameObject.SetActive( true );
		this.closeButton.gameObject.SetActive( false );
		this.shuffleButton.gameObject.SetActive( true );
		base.gameObject.SetActive( true );
	}

	public void Close()
	{
		if( null != this.onClose )  onClose();
		// The detail popup only exists after a first card click, hence the null check.
		if( null != this.mCardDetailPopup ) this.mCardDetailPopup.gameObject.SetActive( false );
		base.gameObject.SetActive( false );
	}

	void Awake()
	{
		// LoadRewardCards must run before LoadEffect, which parents the effect under the selected
		// card created there.
		LoadRewardCards();	
		LoadEffect();
		
		var game = GameManager.Instance;

		GameManager.Emblem emblem = game.GetEmblemTable( game.myEmblem.v );
		this.emblemSprite.spriteName = string.Format( "emblem_{0}", emblem.sprite_number );
		this.emblemSprite.MakePixelPerfect();
		this.titleLabel.text = string.Format( "[ {0} ] 클럽 소속의 선수 1명을 영입합니다.", emblem.name );

		mEmblemSetCode = emblem.set_code;
		mUniformCode   = game.GetMyCurrentEquipUniformCode();
	}

	void Start()
	{
		GetComponent<UIPanel>().Refresh();
	}

	private void LoadRewardCards()
	{
		var gameObject        = this.gameObject;
		GameObject prefab     = Resource.Load<GameObject>( "Prefabs/CardBaseObject" );
		GameObject cardObject = null;
		Transform  cardTransform = null;
		for( int i = 0; i < SELECTABLE_PLAYER_MAX; ++i )
		{
			cardObject              = Instantiate( prefab ) as GameObject;
			// The names Card00 to Card09 are read back by OnClickCard.
			cardObject.name         = string.Format( "Card{0:D2}", i );
			cardTransform           = cardObject.transform;
			cardTransform.parent    = cardsParent;
			cardTransform.localScale     = new Vector3( 0.5f, 0.5f, 1f );
			cardTransform.localRotation  = Quaternion.identity;
			// Lays slots out in two rows of five: slot 7 sits at (-300 + 150 * 2, 90 - 180 * 1) =
			// (0, -90).
			cardTransform.localPosition  = new Vector3( -300 + 150 * ( i % 5 ), 90 - 180 * ( i / 5 ) );
			var buttonMessage       = cardObject.GetComponent<UIButtonMessage>();
			buttonMessage.target    = gameObject;
			buttonMessage.functionName = "OnClickCard";
			mCandidateCards[i]      = cardObject.GetComponent<CardBase>();
		}
		cardObject                  = Instantiate( prefab ) as GameObject;
		cardObject.name             = "SelectedCard";
		cardTransform               = cardObject.transform;
		cardTransform.parent        = this.transform;
		cardTransform.localScale    = new Vector3( 0.7f, 0.7f, 1f );
		cardTransform.localRotation = Quaternion.identity;
		cardTransform.localPosition = new Vector3( 0, 60, -100 );
		mSelectedCard               = cardObject.GetComponent<CardBase>();
	}

	private void LoadEffect()
	{	
		GameObject effectPrefab     = Resource.Load<GameObject>( "Graphic/Effect/Prefab/CardPack_Open_Set_EF" );
		mSelectEffect            	= Instantiate( effectPrefab ) as GameObject;
		var transform               = mSelectEffect.transform;
		transform.parent            = this.mSelectedCard.transform;
		transform.localScale        = Vector3.one;
		transform.localRotation     = Quaternion.identity;
		transform.localPosition     = Vector3.zero;                
	}

	private void OnClickCard( GameObject obj )
	{
		// Drops the four-letter "Card" prefix, so "Card07" gives index 7.
		int index = int.Parse( obj.name.Substring( 4 ) );
		this.OpenCardDetailPopup( index );
	}

	private void OpenCardDetailPopup( int cardIndex )
	{
		// Created once on the first click and reused; its submit button is routed to
		// OnConfirmSelectedCard on this object.
		if( this.mCardDetailPopup == null )
		{
			GameObject prefab      = Resource.Load<GameObject>( "Prefabs/WideUseCardDetailPopup_Panel" );
			GameObject cardDetailObject  = Instantiate( prefab ) as GameObject;
			var transform          = cardDetailObject.transform;
			transform.parent       = this.transform;
			transform.localScale   = Vector3.one;
			transform.localRotation = Quaternion.identity;
			transform.localPosition = new Vector3( 0, 0, -600 );
			mCardDetailPopup       = cardDetailObject.GetComponent<WideUseCardDetailPopup>();
			var submitButtonMessage = mCardDetailPopup.Submit_Button.GetComponent<UIButtonMessage>();
			if( submitButtonMessage != null )
			{
				submitButtonMessage.target = this.gameObject;
				submitButtonMessage.functionName = "OnConfirmSelectedCard";
			}
		}

		var cardCode = mCardCodes[cardIndex];
		this.mCardDetailPopup.gameObject.SetActive( true );
		this.mCardDetailPopup.ShowLockButton( false );
		this.mCardDetailPopup.OpenPlayerCardDetail( cardCode, 2, -1, 1 );
		// Remembered so the confirmation knows which card was viewed last.
		mSelectedCardCode = cardCode;
	}

	private void OnConfirmSelectedCard()
	{
		// Does nothing until a card has been viewed since the last shuffle and a listener is set.
		if( mSelectedCardCode > -1 && this.onSelectCard != null )
		{                   
			this.mCardDetailPopup.gameObject.SetActive( false );
			this.titleParent.gameObject.SetActive( false );
			this.cardsParent.gameObject.SetActive( false );
			this.shuffleButton.gameObject.SetActive( false );
			this.closeButton.gameObject.SetActive( true );
			this.mSelectedCard.gameObject.SetActive( true );
			this.mSelectedCard.MakePlayerCard( mSelectedCardCode, 1, 2, mUniformCode, false, 0, 0 );
			this.mSelectEffect.SetActive( true );

			onSelectCard( mSelectedCardCode );
		}
	}

	private void ShuffleCards()
	{
		// Clears the previous choice so a confirmation needs a fresh card view.
		mSelectedCardCode  = -1;
		var game           = GameManager.Instance;
		var list           = new System.Collections.Generic.List<int>();
		foreach( GameManager.PlayerCard playerCard in game.playerRareCardList )
		{
			// Keeps non-NPC rare cards from the emblem's club; when evolvable is false, only cards
			// already at max grade qualify.
			if( playerCard.special_npc != 0 ) 			  continue;
			if( playerCard.set_club_code != mEmblemSetCode ) continue;
			if( !mEvolvable && playerCard.grade != playerCard.maxgrade ) continue;

			list.Add( playerCard.index );
		}
		// Each drawn card is removed from the pool, so fewer than 10 candidates leaves
		// the remaining slots hidden.
		for( int i = 0; i < SELECTABLE_PLAYER_MAX; ++i )
		{
			mCandidateCards[i].gameObject.SetActive( list.Count > 0 );
			if( list.Count == 0 ) continue;
			// Random.Range with int bounds excludes the upper bound, so listIndex is always a
			// valid index.
			int listIndex  = Random.Range( 0, list.Count );
			int cardCode   = list[listIndex];
			mCardCodes[i]  = cardCode;
			mCandidateCards[i].MakePlayerCard( cardCode, 1, 2, mUniformCode, false, 0, 0 );

			// 같은 카드는 재등장하지 않도록 함
			list.RemoveAt( listIndex );
		}
	}

	private CardBase[]		mCandidateCards = new CardBase[SELECTABLE_PLAYER_MAX];
	private int[]			mCardCodes		= new int[SELECTABLE_PLAYER_MAX];
	private WideUseCardDetailPopup mCardDetailPopup;
	/// <summary>
	/// -1 means no card has been chosen.
	/// </summary>
	private int				mSelectedCardCode = -1;
	private CardBase		mSelectedCard;
	private GameObject		mSelectEffect;
	private bool 			mEvolvable	   = false;
	private int				mEmblemSetCode = -1;
	private int				mUniformCode   = -1;
}
