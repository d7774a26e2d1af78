/*
 * Fills one row of the match history with the opponent line, a result sentence, how long ago the
 * game was, an emblem and a profile picture. The owner sets index, teamName and emblemIndex, whose
 * setters update the display at once, and then calls SetGameResult and SetGameDate. Labels 0, 1
 * and 2 hold the opponent, the result and the elapsed time.
 */
using UnityEngine;

public class SuperCupGameRecord : MonoBehaviour {
	public const string PREFAB_PATH = "Prefabs/SuperCupLeagueLobby/SuperCupGameRecord";

	public const float WIDTH = 670f;
	public const float HEIGHT = 106f;

	public UITexture profileTexture;
	public UILabel[] labels = new UILabel[3];
	public UISprite emblemSprite;

	Transform mCachedTransform;
	int mIndex = 0;
	int mEmblemIndex = 0;
	string mTeamName;

	public Transform cachedTransform { get { return mCachedTransform; } }
	public int index { get { return mIndex; } set { mIndex = value; } }
	public string teamName { get { return mTeamName; } set {
			labels[0].text = string.Format( "{0}님과의 경기에서", value );
			mTeamName = value;
		} }
	public int emblemIndex { get { return mEmblemIndex; } set {
			GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable( value );
			// An index of 0, or one with no table entry, hides the sprite and stores 0, so
			// emblemIndex never keeps a value that did not resolve.
			if ( value != 0 && emblemTable != null ){
				emblemSprite.enabled = true;
				emblemSprite.spriteName = string.Format( "emblem_{0}", emblemTable.sprite_number );
				mEmblemIndex = value;
			}
			else{
				emblemSprite.enabled = false;
				mEmblemIndex = 0;
			}
		} }
	//--------------------------------------------------------
	public void SetGameResult( bool offense, bool giveup, int myScore, int enemyScore )
	{
		string result = string.Empty;
		
		
		// A forfeit ignores the scores: offense picks the forfeit-loss text, and otherwise the
		// forfeit-win text is used.
		if ( giveup ){
			result = offense ? "기권패했습니다." : "기권승했습니다.";
		}
		else{
			result = string.Format( "{0}:{1}(으)로 ", myScore, enemyScore );
			
			if ( myScore > enemyScore ){
				result += "승리했습니다.";
			}
			else if ( myScore < enemyScore ){
				result += "패배했습니다.";
			}
			else{
				result += "비겼습니다.";
			}
		}
		
		labels[1].text = result;
	}
	
	public void SetGameDate( System.DateTime dateTime )
	{
		System.DateTime now = GameManager.Instance.GetDateTimeNow();
		System.TimeSpan span = now - dateTime;
		
		// Only the largest nonzero unit is shown, so a span of 1 day 5 hours shows days alone, and
		// anything under a minute falls through to seconds.
		if ( span.Days > 0 ){
			labels[2].text = string.Format( "{0}일전", span.Days );
		}
		else if ( span.Hours > 0 ){
			labels[2].text = string.Format( "{0}시간전", span.Hours );
		}
		else if ( span.Minutes > 0 ){
			labels[2].text = string.Format( "{0}분전", span.Minutes );
		}
		else{
			labels[2].text = string.Format( "{0}초전", span.Seconds );
		}
	}
	
	//--------------------------------------------------------
	void Awake()
	{
		mIndex = 0;
		mEmblemIndex = 0;
		mCachedTransform = transform;
		mTeamName = string.Empty;
	}
	
	void OnLoadCompleteTexture( string param, Texture2D texture ){
		// Unity's overloaded equality makes this true once the component is destroyed, so a load
		// that finishes after destruction does nothing.
		if ( this == null ){
			return;
		}
		
		if ( !gameObject.activeSelf ){
			return;
		}
		
		// Ignores a load whose param no longer matches the row's team name, since the row may have
		// been set to another opponent meanwhile.
		if ( teamName != param ){
			return;
		}
		
		profileTexture.mainTexture = texture;
	}
}
