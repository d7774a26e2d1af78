/*
 * A scouter slot used to pick a scouter to send out. Only unlocked, hired scouters that are
 * neither working nor levelling up get their collider back and can be clicked. Busy ones show the
 * disabled overlay, and locked or unhired ones show the lock.
 */
using UnityEngine;

public class ScoutListItem_Selection : ScoutListItem {
	public override void Init (ScouterInfo scouter)
	{
		base.Init(scouter);
		// The disabled sprite is set once here, because Validate in this class only turns it on or
		// off.
		objDisabled.transform.GetComponent<UISprite>().spriteName = string.Format("{0}_disable", characterSpriteName);
		objDisabled.transform.GetComponent<UISprite>().MakePixelPerfect();
	}

	public override void Reset ()
	{
		// Starts with the collider off; only the branch for a free scouter turns it back on.
		colliderBox.enabled = false;
		objLock.SetActive(false);
		objUnLock.SetActive(false);
	}

	public override void Validate ()
	{
		Reset();
		if(objWorking)
			objWorking.SetActive(false);
		if(objDisabled)
			objDisabled.SetActive(false);
		if(scouterInfo.IsLocked || !scouterInfo.IsHired)
		{
			objLock.SetActive(true);
		}
		else
		{
			objUnLock.SetActive(true);
			spCharacter.spriteName = characterSpriteName;
			lbString.color = colorName;
			lbString.text = scouterInfo.tableData.name;
			lbLevel.text = scouterInfo.Level.ToString();
			if((scouterInfo.IsWorking || scouterInfo.IsLevelUp))
			{
				if(objDisabled)
					objDisabled.SetActive(true);
			}
			else
			{
				colliderBox.enabled = true;
			}
		}
	}

	void Update()
	{

	}
}
