/*
 * Sizes a vertical NGUI scroll area for the league match schedule when the component starts: the
 * clip height is fitted to the screen between two dummy markers, and a dummy object and the box
 * collider are stretched to cover all rows.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class BattleLeagueRankScroll : MonoBehaviour
{
	public const int resetObjCount = 1;
	private int scrollIndex =0;

	public UIPanel scrollPanel;
	public UIDraggablePanel draggablePanel;
	public BoxCollider scrollBoxCollider;
	
	private float scrollBaseY;
	private float objOffsetY;
	
	private Vector3 baseObjPos = Vector3.zero;
	private int ObjectCount = 5;
	
	public Transform tfTopLeftDummy, tfBottomLeftDummy;
	public Transform tfTopLefTeamDummy, tfBottomLeftTeamDummy;
	private float offsetInitY;
	public GameObject dummyObj;
	
	private void Start()
	{
		ShowPanel();
	}
	
	private void Update()
	{
		
	}

	public void ShowPanel()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		
		Vector4 clipRange = scrollPanel.clipRange;
		// Clip height is the root's manual height minus the bottom marker's y plus the top
		// marker's y, with 10 units of margin.
		clipRange.w = root.manualHeight - tfBottomLeftTeamDummy.localPosition.y + tfTopLefTeamDummy.localPosition.y + 10.0f;
		scrollPanel.clipRange = clipRange;
		
		objOffsetY = 130;
		
		scrollIndex = -1;
		ObjectCount = 7;
		
		scrollBaseY = root.manualHeight * 0.5f + (tfTopLefTeamDummy.localPosition.y - objOffsetY);
		
		// Content is at least as tall as the clip area; with 10 schedule entries it is (10+1)*130
		// = 1430.
		float totalScrollHeight = Mathf.Max(scrollPanel.clipRange.w, (GameManager.Instance.singleLeagueMatchScheduleList.Count+1) * objOffsetY);
		dummyObj.transform.localScale = new Vector3(1, totalScrollHeight, 1);
		
		// The collider is made twice as tall as the dummy's y scale, keeping its width and depth.
		scrollBoxCollider.size = new Vector3(scrollBoxCollider.size.x, dummyObj.transform.localScale.y * 2, scrollBoxCollider.size.z);
	}

}
