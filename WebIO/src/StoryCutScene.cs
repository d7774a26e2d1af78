/*
 * Shows a story dialogue cutscene with two speakers, reached through a lazily created Instance.
 * StartScene looks up the row for a category, point, act, cup and sequence number. It arranges the
 * left/right speaker animations and shows either a named sprite or a face plus uniform. It then
 * fills the name and dialogue and stores the key so NextCut can move to the next sequence number.
 * When no further sequence exists, ClickClose plays exit animations and a coroutine hides the
 * object after one second. Update deactivates the object once bCutEnd is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StoryCutScene : MonoBehaviour
{
/// <summary>
/// 			싱글톤 패턴 적용하기!	Prefabs/CupLeague/Story_CutScene
/// </summary>
    public enum StoryCategoryPoint
    {
        START=0,    //스토리 시작 지점 컷신
        END,        //스토리 종료 지점 컷신

		MAX,        //스토리 지점 최대 갯수.
    }
	public enum StoryCategoryType
	{
		ACT = 0,	//1장, 2장, 3장..
		CUP ,		//컵대회 타입.

		MAX,		//스토리 종류 최대 갯수.
	}
	private static StoryCutScene _instance;
	public static StoryCutScene Instance
	{
		get
		{
			// Instance reuses any StoryCutScene already in the scene and instantiates the prefab
			// only when none is found.
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(StoryCutScene)) as StoryCutScene;

				if (_instance == null )
				{					
					GameObject prefab = Resource.Load<GameObject>("Prefabs/CupLeague/Story_CutScene");
					GameObject prefabObject = MonoBehaviour.Instantiate(prefab) as GameObject;
					
					Transform pobjectTransform = prefabObject.transform;
					
					UIAnchor[] allPanels = FindObjectsOfType<UIAnchor>();
					// allPanels[0] is read, so at least one UIAnchor must exist.
					UIAnchor largestPanel = allPanels[0];
			
					float depth = -1.0f;		
					Transform RootObjectPosition = null;
					
					foreach(UIAnchor panel in allPanels)
					{
						
						Camera panelCamera = panel.transform.parent.GetComponent<Camera>();
						
						// The fallback parent is the anchor whose parent Camera is on layer 8 with
						// the highest depth.
						if(panelCamera != null && panelCamera.gameObject.layer == 8)
						{
							if(panelCamera.depth > depth)
							{
								largestPanel = panel;
								depth = panelCamera.depth;
							}
						}
						
						// This assignment runs for every anchor, so the last anchor in the array
						// decides. If its name starts with "Camera" it becomes the parent,
						// otherwise the object found by the name "Camera" does.
						if(panel.gameObject.name.StartsWith("Camera"))
						{
							RootObjectPosition = panel.gameObject.transform;
						}
						else
						{
							RootObjectPosition = GameObject.Find("Camera").transform;
						}
					}
			
					
					// largestPanel is used only when no root transform was found.
					if(RootObjectPosition == null)
					{
						pobjectTransform.parent = largestPanel.transform;
					}
					else
					{
						pobjectTransform.parent = RootObjectPosition;
					}
					
					
					// The new instance is placed 360 units down and left inactive until StartScene
					// activates it.
					pobjectTransform.localPosition = new Vector3(0,-360f,0);
					pobjectTransform.localScale = Vector3.one;
					pobjectTransform.localRotation = Quaternion.identity;

					_instance = prefabObject.GetComponent<StoryCutScene>();
					_instance.gameObject.SetActive(false);
				}
			}
			return _instance;
		}
	}


/// </summary>
/// 			멤버 변수
/// </summary>

	public int CurrentAct = 0;

		//캐릭터 스프라이트
		public UISprite[]	StoryCha = new UISprite[2];

		//캐릭터 오브젝트
		public GameObject[]	StoryChaObj = new GameObject[2];
	
		//해당 캐릭터 유니폼
		public UISprite[] StoryChaFace = new UISprite[2];
		public UISprite[] StoryChaUniform = new UISprite[2];

	//대화창
	public UILabel ChaDialogue;

	//캐릭터 이름
	public UILabel[] ChaName = new UILabel[2];

	//대화창 Box
	public GameObject[] ChaObjType = new GameObject[2];
	public GameObject BgObj;

	//클릭용 콜라이더
	public BoxCollider BoxCollider;

	/// <summary>
	/// ClickClose captures this state and WaitingTime reads it.
	/// </summary>
	private AnimatorStateInfo BgAnimState;
	private AnimatorStateInfo ChaObjTypeLeftanimState;
	private AnimatorStateInfo ChaObjTypeRightanimState;

	//캐릭터 배치 					0이면 왼쪽. 1이면 오른쪽.
	private int nChaType = -1;		//왼쪽-오른쪽=0. 오른쪽-왼쪽=1.

	//카테고리 타입
	private StoryCategoryType eCategoryType;
	private StoryCategoryPoint eCategoryPoint;
	private int nActIndex;
	private int nCupIndex;
	private int nSequenceNo;
	public int sequenceNo
	{
		get {return nSequenceNo;}
	}
	private int nSequenceMax;

	public StoryCategoryType categoryType{
		get {return eCategoryType;}
	}
	public StoryCategoryPoint categoryPoint{
		get {return eCategoryPoint;}
	}
	public int actNo{
		get {return nActIndex;}
	}
	public int cupNo{
		get {return nCupIndex;}
	}
	
	public int totalCut
	{
		// Returns 0 while tutorialList is null.
		get { return tutorialList != null ? tutorialList.Count : 0; }
	}

	//컷신 종료 여부.
	private bool bCutEnd = false;
	public bool cutEnd
	{
		get
		{
			return bCutEnd;
		}
	}

	private Dictionary<int, List<GameManager.TutorialTable> > tutorialTable;
	private List<GameManager.TutorialTable> tutorialList;


/// </summary>
/// 			멤버 함수.
/// </summary>
	void Start () {
	}

	void ResetPosScale()
	{
	}
	
	void Update()
	{
		//다 컷신이 끝나면 비활성화.
		if(bCutEnd) gameObject.SetActive(false);
	}

	/// <summary>
/// 카테고리 타입, 해당컷, 몇장이냐,	
/// </summary>
	public void StartScene(StoryCategoryType categorytype, StoryCategoryPoint categorypoint,int actindex, int cupindex, int sequenceNo)
	{
		//컷신 초기화
		bCutEnd = false;

		ResetPosScale();

		gameObject.SetActive(true);

		// Only sequence 1 restarts the background intro and re-enables the click collider and both
		// speakers. Later sequences build on what is already shown.
		if(sequenceNo == 1)
		{
			BgObj.GetComponent<Animator>().Play("BG_Story_CutScene_01");
			BoxCollider.enabled = true;

			ChaObjType[0].SetActive(true);
			ChaObjType[1].SetActive(true);
			StoryChaObj[0].SetActive(true);
			StoryChaObj[1].SetActive(true);
			StoryCha[0].enabled = true;
			StoryCha[1].enabled = true;
		}
		
		// If the requested sequence does not exist, the scene closes instead of showing a cut.
		if(GameManager.Instance.GetNextStorysequence(categorytype,categorypoint,actindex,cupindex,sequenceNo))
		{
		
			GameManager.CupCutInTable CutTable;
			GameManager.Instance.GetStoryTable(categorytype,categorypoint,actindex,cupindex,sequenceNo,out CutTable);
			// 좌우 정렬
			if(CutTable.placement == 2)
			{
				if(nChaType == -1 || nChaType == 1)
				{
					ChaObjType[0].GetComponent<Animator>().Play("LeftCha_Story_CutScene01");
					ChaObjType[1].GetComponent<Animator>().Play("RightCha_Story_CutScene02");
				}
				nChaType = 0;
				
			}
			else if(CutTable.placement == 8)
			{
				if(nChaType == -1 || nChaType == 0)
				{
					ChaObjType[0].GetComponent<Animator>().Play("LeftCha_Story_CutScene02");
					ChaObjType[1].GetComponent<Animator>().Play("RightCha_Story_CutScene01");
				}
				nChaType = 1;
				
			}
			
			// A speaker sprite of "-" selects the face-plus-uniform figure instead of a single
			// sprite.
			if(CutTable.speakersprite != "-")
			{
				StoryCha[nChaType].enabled = true;
				
				StoryChaObj[nChaType].SetActive(false);
				StoryCha[nChaType].spriteName = CutTable.speakersprite;
				
				// Scale keeps x positive for mirror 0 and makes it negative for mirror 1; e.g.
				// (-2, 3, 1) with mirror 0 becomes (2, 3, 1). Other values leave the scale
				// unchanged.
				StoryCha[nChaType].transform.localScale = Scale(CutTable.mirror,StoryCha[nChaType].transform.localScale);
			}
			else
			{
				StoryCha[nChaType].enabled = false;
				StoryChaObj[nChaType].SetActive(true);
				
				var face_sprite_path = GameManager.Instance.GetFaceSpritePath(CutTable.speakerface);
				var face_sprite_atlas_object = Resource.Load<GameObject>(face_sprite_path);
				
				// If the atlas prefab or its UIAtlas is missing, the face keeps its previous atlas
				// and sprite.
				if (face_sprite_atlas_object != null){
					var face_atlas = face_sprite_atlas_object.GetComponent<UIAtlas>();
					
					if (face_atlas != null){
						StoryChaFace[nChaType].atlas = face_atlas;
						// The face sprite name is the speakerface value with "_C" appended.
						StoryChaFace[nChaType].spriteName = CutTable.speakerface + "_C";

					}
				}

				StoryChaUniform[nChaType].GetComponent<CardBaseGlobal>().ChangePlayerCard_UniformColor(CutTable.speakeruniform, 
				                                                                                     CardBaseGlobal.UniformType.HOME_PLAYER);
				
				StoryChaFace[nChaType].transform.localScale = Scale(CutTable.mirror, StoryChaFace[nChaType].transform.localScale);
				StoryChaUniform[nChaType].transform.localScale = Scale(CutTable.mirror, StoryChaUniform[nChaType].transform.localScale);
				
				StoryChaFace[nChaType].MakePixelPerfect();
				StoryChaUniform[nChaType].MakePixelPerfect();
				
				
			}
		
			ChaName[nChaType].text = GameManager.Instance.GetStringTableText(CutTable.speakername);
			ChaDialogue.text = GameManager.Instance.GetStringTableText(CutTable.speakerdialogue);

			// The key is stored only when a cut is shown, so NextCut continues from the last shown
			// cut.
			eCategoryType = categorytype;
			eCategoryPoint = categorypoint;
			nActIndex = actindex;
			nCupIndex = cupindex;
			nSequenceNo = sequenceNo;
			nSequenceMax = CutTable.maxsequence;
		}
		else // 다한 상태  <---
		{
			//다 하면 닫기
			ClickClose();	
		}
		
	}
	
	//좌우 출력 차이 확인
	Vector3 Postion(int type, Vector3 pos)
	{		
		Vector3 pPos = pos;
		// Placement 8 mirrors the x coordinate; placement 2 and any other value return the
		// position unchanged.
		if(type == 2)
		{
			pos = pPos;
		}
		else if(type == 8)
		{
			pos = new Vector3(-pPos.x,pPos.y,pPos.z);
		}
		
		return pos;
	}	
	
	//좌우 출력 차이 확인
	Vector3 Scale(int type, Vector3 scale)
	{
		Vector3 pscale = scale;
		if(type == 0)
		{
			scale = new Vector3(Mathf.Abs(pscale.x),pscale.y,pscale.z);
		}
		else if(type == 1)
		{
			scale = new Vector3(-Mathf.Abs(pscale.x),pscale.y,pscale.z);
		}
		
		return scale;
	}
	
	void ClickNextCut()
	{
		NextCut();
	}
	
	void NextCut()
	{
		// The next number is checked here and again inside StartScene; either check failing closes
		// the scene.
		if(GameManager.Instance.GetNextStorysequence(eCategoryType,eCategoryPoint,nActIndex,nCupIndex,nSequenceNo+1))
		{
			StartScene(eCategoryType, eCategoryPoint, nActIndex, nCupIndex, nSequenceNo+1);
		}
		else
		{
			ClickClose();
		}
	}
	
	void ClickClose()
	{
		BgObj.GetComponent<Animator>().Play("BG_Story_CutScene_02");
		BgAnimState = BgObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		
		ChaObjType[0].GetComponent<Animator>().Play("LeftCha_Story_CutScene02");
		ChaObjType[1].GetComponent<Animator>().Play("RightCha_Story_CutScene02");
		
		// The collider is turned off so clicks stop during the exit, and nChaType is reset so the
		// next scene replays its entry animations.
		BoxCollider.enabled = false;
		nChaType = -1;

		StartCoroutine(WaitingTime());
	}
	
	IEnumerator WaitingTime () {
		if(!bCutEnd){
			// With a non-zero captured length, the coroutine waits one second, then sets bCutEnd
			// and hides the object. With a zero length, it only re-reads the state and ends,
			// leaving bCutEnd false.
			if(BgAnimState.length != 0)
			{
				yield return new WaitForSeconds(1f);
				bCutEnd = true;
				gameObject.SetActive(false);
			}
			else
			{
				BgAnimState = BgObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			}
		}
     }	
	
	void ClickBackButton()
	{	
	}
}
