/*
 * Fills in a small player card from the card table entry found by index: grade text and marker,
 * plate sprite by grade, one of three star objects, face sprite from a loaded atlas, name and
 * level. A caller can also register a delegate and an int, which ClickCard passes back when the
 * card is clicked. FlipFaceX mirrors the face after MakeCard has set its size, and the two
 * ShowGoalScore methods swap the level markers for a goal-score display.
 */
using UnityEngine;

public class MiniPlayerCardBase : MonoBehaviour
{
	public delegate void CallbackFunc(int param);

	public UISprite cardBackSprite;
	public UISprite faceSprite;
	public UILabel nameLabel;
	public UILabel levelLabel;
	
	private	CallbackFunc	del;
	private	int				callbackParam;
	
	public UILabel gradeLable;
	public UISprite starA;
	public UISprite starB;
	public UISprite starC;

	public GameObject	LvObjs;
	public GameObject[] LvObj;

	//목표득점 표시용
	public GameObject	GoalScore_myTeam;
	public UILabel		GoalScore_myTeamLabel;
	public GameObject	GoalScore_enemyTeam;
	public UILabel		GoalScore_enemyTeamLabel;

	void Start()
	{

	}
	
	void Update()
	{

	}

	/// <summary>
	/// Deactivates every level marker so that MakeCard leaves at most one of them visible.
	/// </summary>
	public void ClearLvMark()
	{
		for( int i = 0; i < LvObj.Length; i++ )
		{
			LvObj[i].SetActive( false ) ;
		}
	}
	
	public void MakeCard( int	playerIndex, int playerLevel )
	{
		// If no table entry exists for the index, the method returns at once and the card keeps
		// whatever it showed before.
		GameManager.PlayerCard	card = GameManager.Instance.GetPlayerCardTable( playerIndex );
		
		if (card == null) return;

		gradeLable.text = string.Format("{0}", card.grade);

		ClearLvMark();
		// Only grades 0 to 9 turn on a marker, and the one shown is the LvObj entry indexed by the
		// grade itself.
		if( card.grade < 10 ) LvObj[card.grade].SetActive(true) ;

		// Grades pair up into plate tiers. For example, grade 6 gives the Elite plate, and a grade
		// outside 0 to 9 leaves the previous plate sprite in place.
		switch (card.grade) {
		case 0:
			cardBackSprite.spriteName = "Minicard_Normal_Plate";
			break;
		case 1:
		case 2:
			cardBackSprite.spriteName = "Minicard_Special_Plate";
			break;
		case 3:
		case 4:
			cardBackSprite.spriteName = "Minicard_Rare_Plate";
			break;
		case 5:
		case 6:
			cardBackSprite.spriteName = "Minicard_Elite_Plate";
			break;
		case 7:
		case 8:
			cardBackSprite.spriteName = "Minicard_Master_Plate";
			break;
		case 9:
			cardBackSprite.spriteName = "Minicard_Legend_Plate";
			break;
		}

		// Exactly one star object stays active: C for grades 7 and up, B for grades 5 and 6, and A
		// for grades below 5.
		if (card.grade >= 7) {
			starA.gameObject.SetActive(false);
			starB.gameObject.SetActive(false);
			starC.gameObject.SetActive(true);
		} else if (card.grade >= 5) {
			starA.gameObject.SetActive(false);
			starB.gameObject.SetActive(true);
			starC.gameObject.SetActive(false);
		} else {
			starA.gameObject.SetActive(true);
			starB.gameObject.SetActive(false);
			starC.gameObject.SetActive(false);
		}
		string faceSpritePath = GameManager.Instance.GetFaceSpritePath(card.headName);
		
		GameObject faceSpriteObj = Resource.Load<GameObject>(faceSpritePath);
		// If the atlas prefab fails to load, the face keeps its current atlas, but the sprite name
		// is still set below.
		if ( null != faceSpriteObj)
		{
			UIAtlas		tempAtlas = faceSpriteObj.GetComponent<UIAtlas>();
			faceSprite.atlas = tempAtlas;			
		}
		
		faceSprite.spriteName = card.cardName;
		// MakePixelPerfect sizes the sprite to its native pixels, and the 0.5454 factor is then
		// applied to that size.
		faceSprite.MakePixelPerfect();
		faceSprite.transform.localScale *= 0.5454f;

		nameLabel.text = card.targetName;
		levelLabel.text = playerLevel.ToString();
	}

	/// <summary>
	/// The delegate and parameter are kept together so that ClickCard returns the same int the
	/// caller registered.
	/// </summary>
	public void SetCallBackFunction( CallbackFunc setDel, int setParam )
	{
		del				= setDel;
		callbackParam	= setParam;
	}
	
	void ClickCard()
	{
		// Nothing happens until SetCallBackFunction has stored a delegate.
		if( del != null ) del( callbackParam );
	}
	
	public void FlipFaceX( bool bFlip )
	{
		// Only the sign of the x scale is changed, so the size set in MakeCard is kept in both
		// branches.
		if( bFlip )
		{
			Vector3		scale = faceSprite.transform.localScale;
			scale.x = -Mathf.Abs( scale.x );
			faceSprite.transform.localScale = scale;
		}
		else
		{
			Vector3		scale = faceSprite.transform.localScale;
			scale.x = Mathf.Abs( scale.x );
			faceSprite.transform.localScale = scale;
		}
	}

	//목표득점 설정ㅡㅡㅡㅡㅡㅡㅡㅡ
	public void ShowGoalScore_myTeam(int score)
	{
		// The whole level-marker group is hidden so the goal score takes its place.
		LvObjs.SetActive(false);
		GoalScore_myTeam.SetActive(true);
		GoalScore_myTeamLabel.text = score.ToString();
	}

	public void ShowGoalScore_enemyTeam(int score)
	{
		LvObjs.SetActive(false);
		GoalScore_enemyTeam.SetActive(true);
		GoalScore_enemyTeamLabel.text = score.ToString();
	}
}
