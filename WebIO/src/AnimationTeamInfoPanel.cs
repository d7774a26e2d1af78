/*
 * Team info popup for a collabo team. Awake instantiates the SelectionPlayerRoot prefab as a child
 * and keeps its SelectionPlayer. OpenPopup looks up the team table and hides itself if none is
 * found; otherwise it shows itself, plays a sound and has SelectionPlayer display the team with
 * the given power.
 */
using UnityEngine;

public class AnimationTeamInfoPanel : MonoBehaviour {

	/// <summary>
	/// AnimationCollaboMenuPanel loads this same path as a literal.
	/// </summary>
	public const string PREFAB_PATH = "Prefabs/Collabo/Animation/ChaguAnimationTeamInfoPanel";

	private SelectionPlayer mSelectionPlayerPanel;
	
	private void Awake()
	{
		GameObject resLoad = Resource.Load<GameObject>("Prefabs/SelectionPlayerRoot");
		if (resLoad != null)
		{
			GameObject itemObj = Instantiate(resLoad) as GameObject;
			Transform t = itemObj.transform;
			t.parent = transform;
			t.localScale = Vector3.one;
			t.localRotation = Quaternion.identity;
			t.localPosition = new Vector3(-150f, 11f, -150f);
			

			mSelectionPlayerPanel = itemObj.GetComponent<SelectionPlayer>();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	public void OpenPopup(int teamIndex, int teamPower)
	{
		GameManager.CollaboTeamTable collaboTeamTable = null;
		
		collaboTeamTable = GameManager.Instance.GetCollaboTeamTable(teamIndex);
		
		if ( collaboTeamTable == null )
		{
			
			gameObject.SetActive(false);
			return;
		}
		
		gameObject.SetActive(true);
		
		SoundManager.Instance.PlaySound(1000);
		
		mSelectionPlayerPanel.ShowAllCard(true);
		mSelectionPlayerPanel.ShowHideObjects(true);
		
		mSelectionPlayerPanel.ShowForCollaboPopup(collaboTeamTable, teamPower);
		
	}
	
	/// <summary>
	/// Only hides the popup; the menu panel keeps the instance and reopens it later.
	/// </summary>
	void ClickPopupClose()
	{
		gameObject.SetActive(false);
	}
}
