/*
 * Fills one two-team result row: each widget is found by its fixed scene name, renamed with a team
 * name as suffix, and set from the arguments. A renamed object no longer matches its base name. A
 * later call therefore reaches a different active object with that base name, if there is one, so
 * several rows can be filled in turn. The outcome sprites come from comparing the two scores.
 * bMyTeam picks one of two background sprite families for both sides and the VS column.
 */
using UnityEngine;
using ChaGuPacketLib;

public class OtherTeamResultInfo : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Team names reach only label text and object names; the emblem arguments are used unchanged
	/// as sprite names.
	/// </summary>
	public void SetResultInfo(bool bMyTeam, string leftTeamName, string leftTeamEmlem, int nLeftTeamScore,
	                          string rightTeamName, string rightTeamEmlem, int nRightTeamScore ){

		UILabel LeftTeamName_Label = GameObject.Find("OTR_Label_LeftTeamName").GetComponent<UILabel>();
		if( LeftTeamName_Label ){
			// The suffix stops GameObject.Find from returning this same label on the next call;
			// the visible text holds only the name.
			LeftTeamName_Label.name = string.Format( "OTR_Label_LeftTeamName_{0}", leftTeamName );
			LeftTeamName_Label.text = string.Format( "{0}", leftTeamName );
		}

		UILabel RightTeamName_Label = GameObject.Find("OTR_Label_RightTeamName").GetComponent<UILabel>();
		if( RightTeamName_Label ){
			RightTeamName_Label.name = string.Format( "OTR_Label_RightTeamName_{0}", rightTeamName );
			RightTeamName_Label.text = string.Format( "{0}", rightTeamName );
		}

		UILabel Left_Score = GameObject.Find("OTR_Label_LeftScore").GetComponent<UILabel>();
		if( Left_Score ){
			Left_Score.name = string.Format( "OTR_Label_LeftScore_{0}", leftTeamName );
			// The score is an int and is turned into label text here; the object name still takes
			// the team name, not the score.
			Left_Score.text = string.Format( "{0}", nLeftTeamScore );
		}

		UILabel Right_Score = GameObject.Find("OTR_Label_RightScore").GetComponent<UILabel>();
		if( Right_Score ){
			Right_Score.name = string.Format( "OTR_Label_RightScore_{0}", rightTeamName );
			Right_Score.text = string.Format( "{0}", nRightTeamScore );
		}

		UISprite Left_WinResult = GameObject.Find("OTR_Spr_LeftWin").GetComponent<UISprite>();
		UISprite Right_WinResult = GameObject.Find("OTR_Spr_RightWin").GetComponent<UISprite>();
		// Both outcome sprites are renamed and set only when both are found, so the two sides are
		// either both updated or both left as they were.
		if( Left_WinResult && Right_WinResult ){
			Left_WinResult.name = string.Format( "OTR_Spr_LeftWin_{0}", leftTeamName );
			Right_WinResult.name = string.Format( "OTR_Spr_RightWin_{0}", rightTeamName );
			// Example: 3 to 1 gives left WIN and right LOSE, 1 to 3 the reverse, and any equal
			// pair such as 2 to 2 or 0 to 0 gives Draw on both.
			if( nLeftTeamScore > nRightTeamScore ){
				Left_WinResult.spriteName = string.Format( "{0}", "LeagueResult_WIN_Short" );
				Right_WinResult.spriteName = string.Format( "{0}", "LeagueResult_LOSE_Short" );
			}else if( nLeftTeamScore < nRightTeamScore ){
				Left_WinResult.spriteName = string.Format( "{0}", "LeagueResult_LOSE_Short" );
				Right_WinResult.spriteName = string.Format( "{0}", "LeagueResult_WIN_Short" );
			}else{
				Left_WinResult.spriteName = string.Format( "{0}", "LeagueResult_Draw_Short" );
				Right_WinResult.spriteName = string.Format( "{0}", "LeagueResult_Draw_Short" );
			}
		}

		UISprite Left_emblem = GameObject.Find("OTR_Spr_LeftTeamEmblem").GetComponent<UISprite>();
		UISprite Right_emblem = GameObject.Find("OTR_Spr_RightTeamEmblem").GetComponent<UISprite>();
		Left_emblem.name = string.Format( "OTR_Spr_LeftTeamEmblem_{0}", leftTeamName );
		Right_emblem.name = string.Format( "OTR_Spr_RightTeamEmblem_{0}", rightTeamName );
		Left_emblem.spriteName = leftTeamEmlem;
		Right_emblem.spriteName = rightTeamEmlem;

		UISprite Left_Background = GameObject.Find("OTR_Background_Left").GetComponent<UISprite>();
		UISprite Right_Background = GameObject.Find("OTR_Background_Right").GetComponent<UISprite>();
		Left_Background.name = string.Format( "OTR_Background_Left_{0}", leftTeamName );
		Right_Background.name = string.Format( "OTR_Background_Right_{0}", rightTeamName );
		// When bMyTeam is true, both side backgrounds use the Column01 sprite family; otherwise
		// they use Column02. The VS column below follows the same choice.
		if( bMyTeam ){
			Left_Background.spriteName = string.Format( "{0}", "LeagueResult_big_Column01_2" );
			Right_Background.spriteName = string.Format( "{0}", "LeagueResult_big_Column01_2" );
		}else{
			Left_Background.spriteName = string.Format( "{0}", "LeagueResult_big_Column02_2" );
			Right_Background.spriteName = string.Format( "{0}", "LeagueResult_big_Column02_2" );
		}

		UISprite VS_Background = GameObject.Find("OTR_Background_VS").GetComponent<UISprite>();
		// The VS column has no team of its own, so it takes the left team's name as its suffix.
		VS_Background.name = string.Format( "OTR_Background_VS_{0}", leftTeamName );
		if( bMyTeam ){
			VS_Background.spriteName = string.Format( "{0}", "LeagueResult_big_Column01_1" );
		}else{
			VS_Background.spriteName = string.Format( "{0}", "LeagueResult_big_Column02_1" );
		}
	}
}
