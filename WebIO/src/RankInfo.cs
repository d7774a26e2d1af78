/*
 * Holds one team's row in the league standings and shows it. SetRankInfo stores the values and
 * writes each to an inspector-assigned label or sprite. Team index 0 gets a yellow back and every
 * other index beige.
 */
using UnityEngine;

public class RankInfo : MonoBehaviour {

	private int teamIndex;
	private string strTeamEmblem;
	private int rank;
	private string teamName;
	private int win;
	private int draw;
	private int lose;
	private int winPoint;
	
	public UILabel rankLabel;
	public UILabel teamNameLabel;
	public UILabel winLabel;
	public UILabel drawLabel;
	public UILabel loseLabel;
	public UILabel winPointLabel;
	public UISprite emblemSprite;
	public UISprite backSprite;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetRankInfo(int nTeamIndex, int nRank, string sTeamEmblem, string strTeamName, int nWin, int nDraw, int nLose, int nWinPoint){
		teamIndex = nTeamIndex;
		rank = nRank;
		strTeamEmblem = sTeamEmblem;
		teamName = string.Format("{0}", strTeamName);
		win = nWin;
		draw = nDraw;
		lose = nLose;
		winPoint = nWinPoint;
		
		// Each number is turned into text with string.Format before it goes to its label.
		rankLabel.text = string.Format("{0}", rank);
		teamNameLabel.text = string.Format("{0}", teamName);
		winLabel.text = string.Format("{0}", win);
		drawLabel.text = string.Format("{0}", draw);
		loseLabel.text = string.Format("{0}", lose);
		winPointLabel.text = string.Format("{0}", winPoint);
		// The emblem argument must already be a full sprite name, such as the emblem_ names
		// RankingInGrid builds.
		emblemSprite.spriteName = string.Format("{0}",strTeamEmblem);
		// In RankingInGrid's list, index 0 is the user's own team, so this highlights that row.
		if( nTeamIndex == 0 ){
			backSprite.spriteName = "Single_main_img_border_backyellow_002";
		}else{
			backSprite.spriteName = "Single_main_img_border_backbeige_002";
		}
	}
}
