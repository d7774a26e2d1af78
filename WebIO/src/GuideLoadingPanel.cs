/*
 * Loading panel that shows one randomly chosen guide tip. On Awake it registers itself with
 * SceneManager. On destroy it unregisters only if the manager is not being destroyed and it is
 * still the registered panel, so a newer panel's registration is left intact.
 */
using UnityEngine;

public class GuideLoadingPanel : MonoBehaviour 
{	
	public const string PREFAB_PATH = "Prefabs/CommonPopup/GuideLoadingPanel";

	public enum GuideType
	{
		Unknown = -1,
		PlayerMaking = 0,		// 선수 만들기
		TeamMaking = 1,			// 팀 만들기
		CardGrade = 2,			// 카드 등급
		Condition = 3,			// 컨디션
		Combine = 4,			// 조합
		Strenthen = 5,			// 강화
		Evolution = 6,			// 진화
		Potention = 7,			// 잠재력
		Mission = 8,			// 미션
		Max = 9,
	}
	
	public GameObject parentObj;
	public GameObject listObj;

	/// <summary>
	/// Holds one panel per guide type, indexed by the enum values 0 to 8.
	/// </summary>
	public UIPanel[] tipPanels = new UIPanel[ (int)GuideType.Max ];
	
	GuideType mGuideType = GuideType.Unknown;

	public bool isActive 
	{
		get { return parentObj != null && parentObj.activeSelf; }
	}
	
	public GuideType guideType
	{
		get { return mGuideType; }
	}
	
	void Awake ()
	{
		mGuideType = GuideType.Unknown;
		SceneManager.Instance.guideLoadingPanel = this;
	}

	void Start () 
	{
	}

	void OnDestroy()
	{
		if( !SceneManager.destroyThis &&
		    SceneManager.Instance.guideLoadingPanel == this )
		{
			SceneManager.Instance.guideLoadingPanel = null;
		}
	}

	public void OpenPanel()
	{
		parentObj.SetActive( true );

		// The integer Random.Range excludes its maximum, so guideIndex is 0 to 8. listObj is shown
		// only for the first two tips, player making and team making.
		int guideIndex = Random.Range(0, (int)GuideType.Max);
		listObj.SetActive( guideIndex <= 1 );
		
		for( int i = 0; i < tipPanels.Length; ++i )
		{
			tipPanels[i].gameObject.SetActive( i == guideIndex );
		}
	}

	public void ClosePanel()
	{
	}
}
