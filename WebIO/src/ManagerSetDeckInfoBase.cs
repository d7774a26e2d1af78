/*
 * Shows one set-deck table row in three labels: a summary of its positive ability bonuses, and the
 * club and nation names passed in by the caller, each replaced by a fixed fallback text when
 * empty.
 */
using UnityEngine;

public class ManagerSetDeckInfoBase : MonoBehaviour {
	
	public UILabel Ability_Label;
	
	public UILabel Club_Label;
	
	public UILabel Nation_Label;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// A null table row leaves all three labels unchanged. Both name arguments must be non-null,
	/// because their Length is read.
	/// </summary>
	public void SetData(int setdeckTableIndex, string nationName, string clubName)
	{
		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckTableIndex);
		
		if(setDeckTable != null)
		{
			string abilityText = "";
			
			// Abilities at zero or below are skipped. Each other ability appends a fixed prefix,
			// "+" and its value. Every segment except the shoot one begins with a space, so
			// passing 3 alone gives a text that starts with a space.
			if(setDeckTable.shoot_ability > 0)
			{
				abilityText = abilityText + "\uC288" + "+" + setDeckTable.shoot_ability;
			}
			if(setDeckTable.passing_ability > 0)
			{
				abilityText = abilityText + " " + "\uD328\uC2A4" + "+" + setDeckTable.passing_ability;
			}
			if(setDeckTable.dribble_ability > 0)
			{
				abilityText = abilityText + " " + "\uB4DC\uB9AC\uBE14" + "+" + setDeckTable.dribble_ability;
			}
			if(setDeckTable.defensive_ability > 0)
			{
				abilityText = abilityText + " " + "\uC218\uBE44" + "+" + setDeckTable.defensive_ability;
			}
			if(setDeckTable.speed_ability > 0)
			{
				abilityText = abilityText + " " + "\uC2A4\uD53C\uB4DC" + "+" + setDeckTable.speed_ability;
			}
			if(setDeckTable.stamina_ability > 0)
			{
				abilityText = abilityText + " " +"\uCCB4\uB825" + "+" + setDeckTable.stamina_ability;
			}

			if(clubName.Length > 0)
				Club_Label.text = clubName;
			else
				Club_Label.text = "없음";

			if(nationName.Length > 0)
				Nation_Label.text = nationName;
			else
				Nation_Label.text = "없음";

			Ability_Label.text = abilityText;
		}
	}
	
	
}
