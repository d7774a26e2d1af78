/*
 * Fills one row of the final league standings from the values passed to SetLeageFinalRankInfo. It
 * picks the background, emblem and rank-digit sprites, then writes the team name and points; Start
 * and Update do nothing.
 */
using UnityEngine;

public class LeagueFinalRankInfo : MonoBehaviour {
	public UILabel		label_Point;
	public UILabel		label_TeamName;
	public UISprite		spr_Back;
	public UISprite		spr_Emblem;
	public UISprite		spr_Rank;
	public UISprite		spr_RankOverTen;
	public UITexture	tex_Katalk;

	private int			teamIndex;
	private string		strTeamEmblem;
	private string		strKatalk;
	private int			rank;
	private string		teamName;
	private int			winPoint;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// A team index of 0 marks the player's own team and gets the Column01 background. Every other
	/// index gets Column02.
	/// </summary>
	public void SetLeageFinalRankInfo(int nTeamIndex, int nRank, string sTeamEmblem, string sKatalk, string strTeamName, int nWinPoint)
	{
		teamIndex = nTeamIndex;
		rank = nRank;
		strTeamEmblem = sTeamEmblem;
		strKatalk = string.Format("{0}", strKatalk);
		teamName = string.Format("{0}", strTeamName);
		winPoint = nWinPoint;

		// 자신과 상대팀을 구분해서 텍스처를 입힘
		if(teamIndex == 0) {
			spr_Back.spriteName = string.Format("{0}", "LeagueResult_big_Column01_1");
		}
		else {
			spr_Back.spriteName = string.Format("{0}", "LeagueResult_big_Column02_1");
		}

		// 팀 엠블럼
		spr_Emblem.spriteName = string.Format("{0}", strTeamEmblem);

		// 숫자의 셋팅을 순위에 대해 변경함
		if(rank == 1) {
			spr_Rank.spriteName = string.Format("LeagueResult_Mark_{0}", "One");
			spr_RankOverTen.spriteName = string.Format(string.Empty);
		}
		else if(rank == 2) {
			spr_Rank.spriteName = string.Format("LeagueResult_Mark_{0}", "Two");
			spr_RankOverTen.spriteName = string.Format(string.Empty);
		}
		else if(rank == 3) {
			spr_Rank.spriteName = string.Format("LeagueResult_Mark_{0}", "Three");
			spr_RankOverTen.spriteName = string.Format(string.Empty);
		}
		else if((4 <= rank) && (rank < 10)) {
			// Ranks 1 to 3 use named mark sprites and ranks 4 to 9 use a single digit sprite. In
			// each of these cases the tens sprite is cleared by giving it an empty name.
			spr_Rank.spriteName = string.Format("LeagueResult_{0}", rank);
			spr_RankOverTen.spriteName = string.Format(string.Empty);
		}
		else if(10 <= rank) {
			// From 10 up, the rank is split into digits: rank 12 shows LeagueResult_2 as the units
			// and LeagueResult_1 as the tens. A rank below 1 matches no branch, so both sprites
			// keep whatever they showed before.
			spr_Rank.spriteName = string.Format("LeagueResult_{0}", rank%10);
			spr_RankOverTen.spriteName = string.Format("LeagueResult_{0}", rank/10);
		}

		// 팀 네임과 승점의 셋팅
		label_TeamName.text = string.Format("{0}", teamName);
		label_Point.text = string.Format("{0}", winPoint);
	}
}
