/*
 * Shows one nation's icon on the World Cup map, loading its names and emblem from the team table
 * keyed by teamIndex. Teams marked all-clear get a clear marker and gray icon and body. A click
 * plays a sound and forwards the team index to the onClick handler.
 */
using UnityEngine;

public class WorldCupModeCountryIcon : MonoBehaviour
{
	public ClickEvent							onClick;
	public int teamIndex = 0;

	public UISprite iconSprite;
	public UISprite clearSprite;
	public UISprite bodySprite;

	bool mMakeDark = false;

	string mNationName;
	string mTeamName;

	public string nationName { get { return mNationName; } }
	public string teamName { get { return mTeamName; } }

	/// <summary>
	/// Names stay empty, as set in Awake, when no team table exists for teamIndex.
	/// </summary>
	public void Refresh()
	{
		var _gameMgr = GameManager.Instance;

		GameManager.WorldcupTeamTable teamTb = _gameMgr.GetWorldcupTeamTable(teamIndex);

		if (teamTb != null)
		{
			mNationName = teamTb.nationName;
			mTeamName = teamTb.teamName;

			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(teamTb.emblemIndex);
			if (emblem != null)
				iconSprite.spriteName = "emblem_" + emblem.sprite_number;
		}

		// The clear marker is hidden first and shown only for an all-clear entry; colors are never
		// set back from gray here.
		clearSprite.enabled = false;

		// 클리어 체크
		GameManager.WorldcupTeamInfo teamInfo;
		if( _gameMgr.worldcupWorldInfoMap.TryGetValue(teamIndex, out teamInfo) && teamInfo.allClear == true )
		{
			clearSprite.enabled = true;
			iconSprite.color = Color.gray;
			bodySprite.color = Color.gray;
		}
	}

	void Awake()
	{
		mNationName = string.Empty;
		mTeamName = string.Empty;
	}

	// Use this for initialization
	void Start () 
	{
		Refresh();
	}

	void OnClick()
	{
		// Clicks without a handler do nothing, not even the sound.
		if (onClick != null)
		{
            SoundManager.Instance.PlaySound(1008, 0, 1, false, 0, null);
			onClick(teamIndex);
		}
	}
    
    public delegate void ClickEvent(int teamIndex);
}
