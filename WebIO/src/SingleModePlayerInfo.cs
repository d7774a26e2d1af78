/*
 * A row component that holds one player's season statistics and writes them into the row's labels
 * and grade sprite. SetPlayerInfo finds each label by its base name across the scene, fills in the
 * text, and then renames the label with the player name as a suffix. Because the label is renamed,
 * the next row's search by the same base name skips it, which lets a list of rows be filled one
 * after another.
 */
using UnityEngine;

public class SingleModePlayerInfo : MonoBehaviour {

	public int uniqueID = 0;
	public string name;
	public int grade = 0;
	public int entry = 0;
	public int goal = 0;
	public int assist = 0;
	public int saving = 0;
	public float pass_success_rate = 0f;
	public int defense = 0;
	public int mom = 0;
	public float rating = 0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Copies the values into fields and then into the UI. The nGrade argument is not stored; it
	/// only selects the background sprite below.
	/// </summary>
	public void SetPlayerInfo( int nUniqueID, string strName, int nGrade, int nEntry, int nGoal, int nAssist, int nSaving, float fPassSuccessRate, int nDefense, int nMom, float fRating)
	{
		uniqueID = nUniqueID;
		name = string.Format("{0}", strName);
		entry = nEntry;
		goal = nGoal;
		assist = nAssist;
		saving = nSaving;
		pass_success_rate = fPassSuccessRate;
		defense = nDefense;
		mom = nMom;
		rating = fRating;
		// 이름
		UILabel lblName = GameObject.Find("name").GetComponent<UILabel>();
		if(lblName)
		{
			lblName.name = string.Format("name_{0}", strName);
			lblName.text = string.Format("{0}", strName);
		}
		// 출전
		UILabel lblEntry = GameObject.Find("entry").GetComponent<UILabel>();
		if(lblEntry)
		{
			lblEntry.name = string.Format("entry_{0}", strName);
			lblEntry.text = string.Format("{0}", entry);
		}
		// 골
		UILabel lblGoal = GameObject.Find("goal").GetComponent<UILabel>();
		if(lblGoal)
		{
			lblGoal.name = string.Format("goal_{0}", strName);
			lblGoal.text = string.Format("{0}", goal);
		}
		// 도움
		UILabel lblAssist = GameObject.Find("assist").GetComponent<UILabel>();
		if(lblAssist)
		{
			lblAssist.name = string.Format("assist_{0}", strName);
			lblAssist.text = string.Format("{0}", assist);
		}
		// 방어
		UILabel lblSaving = GameObject.Find("saving").GetComponent<UILabel>();
		if(lblSaving)
		{
			lblSaving.name = string.Format("saving_{0}", strName);
			lblSaving.text = string.Format("{0}", saving);
		}
		// 패스성공율
		UILabel lblPassSccessRate = GameObject.Find("pass_success_rate").GetComponent<UILabel>();
		if(lblPassSccessRate)
		{
			lblPassSccessRate.name = string.Format("pass_success_rate_{0}", strName);
			// The format keeps at most one decimal: 66.666 shows as "66.7" and 50 shows as "50".
			lblPassSccessRate.text = string.Format("{0:0.#}", pass_success_rate);
		}
		// 수비
		UILabel lblDefense = GameObject.Find("defense").GetComponent<UILabel>();
		if(lblDefense)
		{
			lblDefense.name = string.Format("defense_{0}", strName);
			lblDefense.text = string.Format("{0}", defense);
		}
		// MoM
		UILabel lblMom = GameObject.Find("mom").GetComponent<UILabel>();
		if(lblMom)
		{
			lblMom.name = string.Format("mom_{0}", strName);
			lblMom.text = string.Format("{0}", mom);
		}
		// 평점
		UILabel lblRating = GameObject.Find("rating").GetComponent<UILabel>();
		if(lblRating)
		{
			lblRating.name = string.Format("rating_{0}", strName);
			lblRating.text = string.Format("{0:0.#}", rating);
		}
		// 등급
		UISprite spriteGradeBack = GameObject.Find("Spr_NameBack").GetComponent<UISprite>();
		if(spriteGradeBack)
		{
			spriteGradeBack.name = string.Format("Spr_NameBack_{0}", strName);
		
			// Grades are grouped in pairs: 1 and 2 map to SPECIAL, 3 and 4 to RARE, 5 and 6 to
			// ELITE, and 7 and 8 to MASTER. Grade 9 has its own label. Grade 0 and any value
			// outside 0 to 9 fall back to NORMAL.
			switch (nGrade)
			{
			case 0:
				spriteGradeBack.spriteName = string.Format("{0}", "TeamRecord_Label_NORMAL");
				break;
			case 1:
			case 2:
				spriteGradeBack.spriteName = string.Format("{0}", "TeamRecord_Label_SPECIAL");
				break;
			case 3:
			case 4:
				spriteGradeBack.spriteName = string.Format("{0}", "TeamRecord_Label_RARE");
				break;
			case 5:
			case 6:
				spriteGradeBack.spriteName = string.Format("{0}", "TeamRecord_Label_ELITE");
				break;
			case 7:
			case 8:
				spriteGradeBack.spriteName = string.Format("{0}", "TeamRecord_Label_MASTER");
				break;
			case 9:
				spriteGradeBack.spriteName = string.Format("{0}", "TeamRecord_Label_REGEND");
				break;
			default:
				spriteGradeBack.spriteName = string.Format("{0}", "TeamRecord_Label_NORMAL");
				break;
			}
		}		
	}
	
	public void onClick_PlayerInfo()
	{
	}
}
