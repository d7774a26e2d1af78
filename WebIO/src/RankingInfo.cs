using UnityEngine;

public class RankingInfo : MonoBehaviour {
	
	public GameObject teamInfoPanel;
	
	public int teamIndex;
	public int rank;
	public string teamName;
	public int win;
	public int draw;
	public int lose;
	public int teamEmblem;
	[SerializeField] private UILabel label_TeamName;
	[SerializeField] private UILabel label_Record;
	[SerializeField] private UILabel label_Rank;
	[SerializeField] private UISprite spr_Emblem;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// label_TeamName, label_Record, label_Rank and spr_Emblem are written here and are assigned
	/// in the inspector.
	/// </summary>
	public void SetRankingInfo(int nTeamIndex, int nRank, string strTeamName, int nWin, int nDraw, int nLose, int nTeamEmblem ){
		teamIndex = nTeamIndex;
		rank = nRank;
		teamName = strTeamName;
		win = nWin;
		draw = nDraw;
		lose = nLose;
		teamEmblem = nTeamEmblem;
		
		label_TeamName.text = string.Format( "{0}", teamName );
		// Shows the record as "{win}승 {draw}무 {lose}패", e.g. 5, 2 and 3 give "5승 2무 3패".
		label_Record.text = string.Format( "{0}승 {1}무 {2}패", win, draw, lose );
		label_Rank.text = string.Format( "{0}", rank );
		spr_Emblem.spriteName = string.Format( "{0}", teamEmblem ); 
	}
	
	/// <summary>
	/// Opens the team info panel and fills its representative player card.
	/// </summary>
	public void onClick_RankingInfo() {
		
		teamInfoPanel.SetActive( true );
		
		TeamManagingMain.Instance.SelectionPlayerScript.SetRepresentPlayerCard();
		Debug.Log( "onClick_RankingInfo - popup teamInfo " );
	}
}
