/*
 * Drives a table-driven tutorial overlay. StartScene picks a category's scene list from
 * GameManager.TutorialTableMap, and SetCut applies one table row at a time, placing the dialog,
 * the highlight shader zones, the input colliders, the finger and emphasis effects and the extra
 * sprites. Taps reach Progress, which moves to the next cut or calls StopScene. StopScene hands
 * the finished scene number to TutorialManager.onEndScene, where the static Receiver handlers can
 * chain the next scene, send rewards or change game scenes. Table coordinates use a 1280-wide
 * design space whose height grows on screens narrower than 16:9, and static anchor types decide
 * how far each element's y moves to match. A short input lock, armed by SetCut and released in
 * Update, stops one tap from skipping a cut the moment it appears.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public partial class Tutorial : MonoBehaviour
{
    public const string TUTORIAL_PREFAB = @"Prefabs/Tutorial";
    /// <summary>
    /// GetAtlas joins this prefix with the atlas name stored in a cut's AddImage row, so table rows
    /// hold only the last path segment.
    /// </summary>
    public const string TUTORIAL_ATLAS_PREFIX = @"Graphic/UI/DynamicLoad/DynamicTutorial/";
    public const string TUTORIAL_ATLAS_CHARACTER = @"Graphic/UI/DynamicLoad/DynamicTutorial/Season2_Tutorial_Character2";
    public const string TUTORIAL_ATLAS_IMAGE01 = @"Graphic/UI/DynamicLoad/DynamicTutorial/NEW_Tutorial_Image01";
    public const string TUTORIAL_ATLAS_IMAGE02 = @"Graphic/UI/DynamicLoad/DynamicTutorial/NEW_Tutorial_Image02";
    public const string TUTORIAL_ATLAS_IMAGE03 = @"Graphic/UI/DynamicLoad/DynamicTutorial/NEW_Tutorial_Image03";
    
    public const string EFFECT_PREFAB_FINGER = @"Graphic/Effect/Prefab/Finger_Ani";
    public const string EFFECT_PREFAB_EMPHASIS = @"Graphic/Effect/Prefab/ClickPoint_tutorial";
    
    /// <summary>
    /// Design resolution for every coordinate in the tutorial tables. The width stays fixed at
    /// 1280, but conversions use ACTUAL_SCREEN_HEIGHT, which Awake derives from the device aspect
    /// and never lets drop below this 720.
    /// </summary>
    public const float SCREEN_WIDTH = 1280.0f;
    public const float SCREEN_HEIGHT = 720.0f;
    
    public const int FRIEND_TUTORIAL_THRESHOLD = 50;
    
    // A 매치수를 세는 키 값을 위한 상수 : 10만번대로 세팅해서 온다고 한다.
	public const int A_MATCH_COUNT_STRENGTHEN_KEY = 104201;							//강화에 대한 튜토리얼 - 104201
	public const int A_MATCH_COUNT_COMBINE_KEY = 104202;							//조합에 대한 튜토리얼 - 104202
	public const int A_MATCH_COUNT_EVOLUTION_KEY = 104203;							//진화에 대한 튜토리얼 - 104203
	public const int A_MATCH_COUNT_TOUCH_CONTROL_KEY = 104204;						//터치 센스에 대한 튜토리얼 - 104204
	public const int A_MATCH_COUNT_COACH_KEY = 104205;								//코치 장착 튜토리얼 - 104205
	public const int A_MATCH_COUNT_FRIENDSHIP_KEY = 104206;							//친구 매치 플레이 튜토리얼 - 104206
	public const int BATTLE_MATCH_COUNT_FRIENDSHIP_KEY = 104207;					//일반 배틀 친구 매치 튜토리얼 - 104207
	public const int A_MATCH_COUNT_GAME_UI_KEY = 104208;							//게임 UI설명 튜토리얼 - 104208
	public const int A_MATCH_COUNT_PASS_KEY = 104209;								//패스 튜토리얼 - 104209
	public const int A_MATCH_COUNT_CROSS_KEY = 104210;								//크로스 튜토리얼 - 104210
	public const int A_MATCH_COUNT_MULTIDECK_KEY = 104211;							//멀티덱 튜토리얼 - 104211
	public const int A_MATCH_COUNT_SELL_AND_INVENTORY = 104212;						//판매 및 인벤토리 튜토리얼 - 104212

    /// <summary>
    /// Its material receives the two normalized highlight rectangles from SetBackground as
    /// _Highlight0 and _Highlight1, and a background type of 0 disables it instead.
    /// </summary>
    public UITexture backgroundTexture;

    public GameObject colliderRoot;
    public BoxCollider fullscreenCollider;
    /// <summary>
    /// Sized by the holeRect setter in the order left (0), top (1), right (2) and bottom (3) around
    /// the hole rectangle, so the array must hold at least four colliders.
    /// </summary>
    public BoxCollider[] colliderHole;

    public GameObject fingerParent;
    public GameObject emphasisParent;

    public GameObject skipButton;
    public UISprite spriteBackground;
    /// <summary>
    /// AdditionalSprites.SetSprite indexes this array with the cut's slot number 0 or 1, so its
    /// length must stay at least 2.
    /// </summary>
    public UISprite[] additionalSprite = new UISprite[2];
    
    /// <summary>
    /// The values serve as integer keys. StartScene looks up (int)category in
    /// GameManager.TutorialTableMap, and SkipTest compares a row's raw category with the literals 1
    /// (INTRO), 6 (SHOP), 8 (REFRESH), 15 (COACH) and 18 (TOUCH_CONTROL). Several members carry
    /// explicit values and leave gaps, so inserting a member shifts every implicit value after it
    /// up to the next explicit one.
    /// </summary>
    public enum Category
    {
        UNKNOWN = 0,
        INTRO,
        BATTLE_LEAGUE,
        MINIGAME,
        SPECIAL_LEAGUE,
        MANAGEMENT,
        SHOP,
        EQUIPMENT,
        REFRESH,
        STRENGTHEN,
        POTENTIAL,
        COMBINE,
        TEAMWORK,
        SUITABILITY,
        CHEMISTRY,
        COACH,
        HIDDEN_STAGE,
        PAUSE,
        TOUCH_CONTROL,
		FRIENDS,
		MISSION,
		EVOLUTION = 23,
		GAME_UI = 25,							// 게임 UI
		PASS,									// 패스
		CROSS,									// 크로스
    	INTRO2,									// 유소년 경기
		BATTLE_LEAGUE2,							// 연습경기
		MINIGAME2,								// 유소년 경기 보상
		SPECIAL_LEAGUE2,						// 명문 구단
		MULTIDECK,								// 멀티덱
		LEAD_SINGLE,							// 시즌2 리드 유도 - 싱글
		OPEN_BATTLE = 35,						// 시즌2 리드 오픈 - 배틀
		LEAD_BATTLE,							// 시즌2 리드 유도 - 배틀
		OPEN_SPECIAL,							// 시즌2 리드 오픈 - 스페셜
		LEAD_SPECIAL,							// 시즌2 리드 유도 - 스페셜
		OPEN_MINIGAME,							// 시즌2 리드 오픈 - 미니게임
		OPEN_GOLDENGOAL = 41,					// 시즌2 리드 오픈 - 골든골 시작
		LEAD_GOLDENGOAL,						// 시즌2 리드 유도 - 골든골 시작
		OPEN_SUPERCUP,							// 시즌2 리드 오픈 - 슈퍼컵 시작
		LEAD_SUPERCUP,							// 시즌2 리드 유도 - 슈퍼컵 시작
		OPEN_COMPLETE,							// 시즌2 리드 유도 - 모든 시즌2 신모드 시작
		EVENT_MISSION,							// 시즌2 리드 유도 - 이벤트 미션
		GOLDENGOAL,                             // 골든골
		SUPERCUP,                               // 슈퍼컵
		TRANSFER_MARKET,                        // 거래소 튜토리얼
		SELL_AND_INVENTORY,                     // 보유 선수 수 튜토리얼
		CUP_MODE = 52, 							// 컵 튜토리얼

		CUP_MODE_AUTO,							// 글로벌 튜토리얼 자동 조합
		REDISTRIBUTE_GLOBAL,					// 글로벌 프리미엄 재분배 버전 튜토리얼
		FIRST_DRAW_LOSE,						// 초기 지급 선수 - N등급 탈락처리
		MODE_OPEN_1,							// 모드 개방 - 유소년 리그 개방		
		MODE_OPEN_2,							// 모드 개방 - 국가대표컵, 챔피언스 리그 개방
		MODE_OPEN_3,      						// 모드 개방 - 명문 구단, MVP 게임 개방
        GOTO_TRANSFER_MARKET,					// 선수 이적 마켓 바로가기
        GOTO_TUTORIAL_FINAL_COMMENT,			// 튜토리얼 마무리 글
		GOTO_COLLECT_30_PLAYERS,				// 30명 모으기
		CUP_MODE_DAYLY_CUP,						// 데일리컵 이벤트 튜토리얼

        MAX
    }
    /// <summary>
    /// These numbers go to the server through NetManager.TutorialRequest as (int)reward. They do
    /// not follow Category numbering (SHOP is 2 here and 6 there), so conversion goes through
    /// GameManager.FindTutorialRewardByCategory rather than a cast.
    /// </summary>
    public enum Reward
    {
		UNKNOWN = 0,
		INTRO,					// 1 튜토리얼 인트로	
        SHOP,					// 2 상점
        REFRESH,				// 3 선수 뽑기
        STRENGTHEN1,			// 4 강화 1(카드 장착)
        STRENGTHEN2,			// 5 강화 2(선수 카드 합성)
        POTENTIAL,				// 6 잠재력_6
        STRENGTHEN3,			// 7 강화 3(합성)
        COMBINE2,				// 8 조합
        COACH,					// 9 코치
        BATTLE_LEAGUE,			// 10 연습경기
        MINIGAME,				// 11 유소년 경기
        SPECIAL_LEAGUE,			// 12 명문 구단
        MANAGEMENT,				// 13 유닛 관리
        EQUIPMENT,				// 14 팀 전력
        TEAMWORK,				// 15 팀워크
        SUITABILITY,			// 16 상성
        CHEMISTRY,				// 17 케미스트리
        HIDDEN_STAGE,			// 18 히든 스테이지
        PAUSE,					// 19 인게임 일시정지 메뉴
        TOUCH_CONTROL,			// 20 터치 컨트롤
        FRIENDS,				// 21 친구 매치
        MISSION,				// 22 미션
        EVOLUTION,				// 23 진화
		GAME_UI,				// 24 게임 ui
		PASS,					// 25 패스
		CROSS,					// 26 크로스
		MULTIDECK,				// 27

		OPEN_BATTLE = 28,		// 28 시즌2 리드 오픈 - 배틀
		OPEN_SPECIAL,			// 29 시즌2 리드 오픈 - 스페셜
		OPEN_MINIGAME,			// 30 시즌2 리드 오픈 - 미니게임
		OPEN_GOLDENGOAL,		// 31 시즌2 리드 오픈 - 골든골 시작
		OPEN_SUPERCUP,			// 32 시즌2 리드 오픈 - 슈퍼컵 시작
		LEAD_SINGLE1,			// 33 시즌2 리드 유도 싱글 - 연습경기
		LEAD_SINGLE2,			// 34 시즌2 리드 유도 싱글- 스페셜
		LEAD_BATTLE,			// 35 시즌2 리드 유도 - 배틀(국가대표컵/챔피언스리그)
		LEAD_SPECIAL,			// 36 시즌2 리드 유도 - 스페셜(명문 구단/MVP 게임)
		LEAD_MINIGAME,			// 37 시즌2 리드 유도 - 미니게임(유소년 경기)
		LEAD_GOLDENGOAL,		// 38 시즌2 리드 유도 - 골든골 시작
		LEAD_SUPERCUP,			// 39 시즌2 리드 유도 - 슈퍼컵 시작
		OPEN_COMPLETE,			// 40 시즌2 리드 유도 - 모든 시즌2 신모드 시작
		EVENT_MISSION,			// 41 시즌2 리드 유도 - 이벤트 미션
				
		GOLDENGOAL,				// 42 골든골
		SUPERCUP,				// 43 슈퍼컵
		TRANSFER_MARKET,        // 44 거래소 보상
		SELL_AND_INVENTORY,     // 45 판매 및 선수 보유 수 제한 튜토리얼 보상
    }

    /// <summary>
    /// SetCut casts each row's collision number into this enum, so the order 0 to 3 is part of the
    /// table format. FULLSCREEN sizes the single collider to the whole design space, RECT shrinks
    /// it to the row's rectangle, and HOLE switches to the four colliders arranged around that
    /// rectangle.
    /// </summary>
    public enum Collision
    {
        FULLSCREEN = 0,
        RECT,
        HOLE,
        NONE
    }
    
    /// <summary>
    /// Backing field for Instance. OnDestroy clears it, so the next access searches or creates
    /// again.
    /// </summary>
    private static Tutorial _instance;

    /// <summary>
    /// Looks for an existing Tutorial first and loads the prefab only when none is found. The new
    /// object goes under the screen anchor at local z -300 with unit scale and identity rotation.
    /// If that anchor path is not found, the instantiated object stays unparented, _instance is not
    /// assigned, and this call returns null.
    /// </summary>
    public static Tutorial Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Tutorial>();

                if (_instance == null)
                {
                    GameObject prefab = Resource.Load<GameObject>(TUTORIAL_PREFAB);
                    GameObject go = Instantiate(prefab) as GameObject;

                    GameObject parent = GameObject.Find("ScreenCoverCamera/ScreenCamera/ScreenAnchor");
                    
                    if (parent != null)
                    {
                        go.transform.parent = parent.transform;
                        go.transform.localPosition = new Vector3(0.0f, 0.0f, -300.0f);
                        go.transform.localScale = Vector3.one;
                        go.transform.localRotation = Quaternion.identity;
                        
                        _instance = go.GetComponent<Tutorial>();
                    }
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Reports only whether Instance has already been resolved and cached. Unlike Instance it never
    /// searches or instantiates, so it can be false while a Tutorial exists that nothing has asked
    /// for yet. The Receiver skip handlers check it before they touch the overlay.
    /// </summary>
    public static bool isInstantiated
    {
        get
        {
            return (_instance != null);
        }
    }

    /// <summary>
    /// mAdditionalSprites must be built before isActive is assigned, because the isActive setter
    /// writes mAdditionalSprites.active. Assigning false hides the dialog, background, colliders
    /// and effect parents until StartScene shows them.
    /// </summary>
    private void Awake()
    {
        mSceneNo = 0;
        mCutNo = 0;
        mHeightAdjustRate = 1.0f;
        mHeightOffsetRate = 0.0f;
        mCategory = Tutorial.Category.UNKNOWN;
        mCollision = Tutorial.Collision.FULLSCREEN;
        
        mFingerAnimators = new Animator[2];
        mEmphasises = new GameObject[2];
        mAdditionalSprites = new AdditionalSprites(this, spriteBackground, additionalSprite);
        mAtlasPool = new Dictionary<string, GameObject>();
        
        mScripts = new Dictionary<int, List<GameManager.TutorialTable>>();
        
        mActive = true;
        isActive = false;
        
        mBlockTime = 0.0f;
        
        float width = Screen.width;
        float height = (float)Screen.height;
		float aspect = width / height;
        // Keeps the 1280 width and scales the height so the design space matches the screen's
        // shape. Example: a 1024x768 screen has aspect 1.333, which is 0.75 of 16:9, so the height
        // becomes 720 / 0.75 = 960. A 16:9 screen gives exactly 720, and wider screens would give
        // less, which the clamp raises back to 720. The value is static, so every Tutorial shares
        // the last one computed.
        ACTUAL_SCREEN_HEIGHT = SCREEN_HEIGHT / (aspect / (16.0f / 9.0f));
        if (ACTUAL_SCREEN_HEIGHT < SCREEN_HEIGHT)
            ACTUAL_SCREEN_HEIGHT = SCREEN_HEIGHT;
    }

    private void Start()
    {
        // Pulls the overlay's local z forward only in the single game and special mode 1 scenes.
        // Every other scene keeps the position the object already has, which is z -300 when
        // Instance created it.
        GameManager.GameScene currentScene = GameManager.Instance.GetCurrentGameScene();
        switch (currentScene)
        {
        case GameManager.GameScene.SINGLE_GAME:
            cachedTransform.localPosition = new Vector3(0.0f, 0.0f, -50.0f);
            break;
        case GameManager.GameScene.SPECIAL_MODE_1:
            cachedTransform.localPosition = new Vector3(0.0f, 0.0f, -110.0f);
            break;
        }
        
        EscapeEventManager.Instance.AddTutorialObjectEscapeObject(this);
    }

    private void OnDestroy()
    {
        _instance = null;
    }
    
    /// <summary>
    /// Loads each atlas prefab once and keeps it in mAtlasPool under the bare atlas name, so later
    /// cuts with the same atlas skip Resource.Load. A name that cannot be loaded throws, and
    /// nothing is cached for it. The UIAtlas returned comes from the cached prefab itself.
    /// </summary>
    private UIAtlas GetAtlas(string atlasName)
    {
        GameObject go;
        if (!mAtlasPool.TryGetValue(atlasName, out go))
        {
            string resPath = TUTORIAL_ATLAS_PREFIX + atlasName;
            go = Resource.Load<GameObject>(resPath);
            if (go == null)
            {
                throw new Exception("could not load altas gameobject");
            }
            mAtlasPool.Add(atlasName, go);
        }
        return go.GetComponent<UIAtlas>();
    }
    
    /// <summary>
    /// Creates both finger effects together from one prefab, puts them on this object's layer and
    /// hides them. SetFinger calls this when its slot is empty, and the call fills the other slot
    /// as well, so both slots become non-null at the same time.
    /// </summary>
    private void InstantiateFingerEffect()
    {
        GameObject prefab = Resource.Load<GameObject>(EFFECT_PREFAB_FINGER);
        
        GameObject instance = NGUITools.AddChild(fingerParent, prefab);
        mFingerAnimators[0] = instance.GetComponent<Animator>();
        NGUITools.SetLayer(instance, gameObject.layer);
        
        instance.SetActive(false);
        
        instance = NGUITools.AddChild(fingerParent, prefab);
        mFingerAnimators[1] = instance.GetComponent<Animator>();
        NGUITools.SetLayer(instance, gameObject.layer);
        
        instance.SetActive(false);
    }
    
    private void InstantiateEmphasisEffect()
    {
        GameObject prefab = Resource.Load<GameObject>(EFFECT_PREFAB_EMPHASIS);
        
        // Both emphasis copies are scaled to 100 * 5 = 500 units on x and y, with z left at 1, and
        // stay hidden until SetEmphasis positions one.
        float scaleRate = 5.0F;
        Vector3 s = new Vector3(100.0F * scaleRate, 100.0F * scaleRate, 1.0F);
        
        mEmphasises[0] = NGUITools.AddChild(emphasisParent, prefab);
        mEmphasises[0].transform.localScale = s;
        mEmphasises[0].SetActive(false);
        
        NGUITools.SetLayer(mEmphasises[0], gameObject.layer);
        
        mEmphasises[1] = NGUITools.AddChild(emphasisParent, prefab);
        mEmphasises[1].transform.localScale = s;
        mEmphasises[1].SetActive(false);
        
        NGUITools.SetLayer(mEmphasises[1], gameObject.layer);
    }
    
    /// <summary>
    /// Anchor type for slot 0 elements (emphasis 0, finger 0, sprite 0), for whitezone1 and for the
    /// collider rectangle; AnchorType_Element2 covers slot 1 and whitezone2.
    /// SetAnchorTypeFromString rewrites both on every cut. ConvertTutorialYCoordinate reads 0 as no
    /// shift, 1 as half the extra height and any other value as the full extra height. Because they
    /// are static, all instances and the static helpers share them.
    /// </summary>
    private static int AnchorType_Element1 = 1;
    private static int AnchorType_Element2 = 1;
    /// <summary>
    /// Height of the design space in tutorial units. It starts at 720, and Awake replaces it.
    /// </summary>
    private static float ACTUAL_SCREEN_HEIGHT = 720;
    
    /// <summary>
    /// Both rates feed SetBackground's y normalization. With Awake's values of 0 and 1, w.y becomes
    /// 1 - y / ACTUAL_SCREEN_HEIGHT and w.w becomes height / ACTUAL_SCREEN_HEIGHT.
    /// </summary>
    private float mHeightOffsetRate;
    private float mHeightAdjustRate;
    
    /// <summary>
    /// Stores the unconverted screen rectangle but sizes the four hole colliders from its
    /// design-space edges, and does no work when the same rectangle is set again. The height is
    /// negated because design-space y grows upward, so the rectangle runs downward from the
    /// converted top edge. Example: x = 100 and width = 200 give a left edge of 100 - 640 = -540,
    /// so collider 0 gets width (-540 + 640) * 2 = 200 and collider 2 gets (640 - (-340)) * 2 =
    /// 1960.
    /// </summary>
    private Rect holeRect
    {
        get { return mHoleRect; }
        set
        {
            if (value != mHoleRect)
            {
                Vector2 converted = ConvertToSpacePos(new Vector2(value.x, value.y));
                Rect r = new Rect(converted.x, converted.y, value.width, -value.height);
                
                Vector3 scale = colliderHole[0].size;
                // Each extent is doubled and measured from the fixed half sizes 640 and 360. A
                // hole that runs past an edge clamps that size to 0 instead of letting it go
                // negative.
                scale.x = (r.xMin - (-640.0f)) * 2;
                
                if (scale.x < 0.0F)
                    scale.x = 0.0F;
                colliderHole[0].size = scale;
                
                scale = colliderHole[1].size;
                scale.y = (360.0f - r.yMin) * 2;
                
                if (scale.y < 0.0F)
                    scale.y = 0.0F;
                colliderHole[1].size = scale;
                
                scale = colliderHole[2].size;
                scale.x = (640.0f - r.xMax) * 2;
                
                if (scale.x < 0.0F)
                    scale.x = 0.0F;
                colliderHole[2].size = scale;
                
                scale = colliderHole[3].size;
                scale.y = (r.yMax - (-360.0f)) * 2;
                
                if (scale.y < 0.0F)
                    scale.y = 0.0F;
                colliderHole[3].size = scale;
                
                mHoleRect = value;
            }
        }
    }

    private Rect mHoleRect;

    /// <summary>
    /// The private setter changes collider flags only when the mode actually changes. Callers
    /// outside the class pick a mode through SetCollider.
    /// </summary>
    public Collision collision
    {
        get { return mCollision; }

        private set
        {
            if (value != collision)
            {
                // FULLSCREEN and RECT use the single fullscreen collider, and RECT only moves
                // and resizes it. NONE disables every collider so input passes through.
                bool hole = (value == Collision.HOLE);
                bool full = (value == Collision.FULLSCREEN || value == Collision.RECT);

                fullscreenCollider.enabled = full;

                foreach (var c in colliderHole)
                    c.enabled = hole;

                mCollision = value;
            }
        }
    }

    /// <summary>
    /// Dialog view that SetCut fills with table text, position and portrait. isActive shows and
    /// hides its GameObject.
    /// </summary>
    [SerializeField]
    private TutorialDialog mDialog;

    private Collision mCollision;
    
    private Animator[] mFingerAnimators;
    private GameObject[] mEmphasises;
    private AdditionalSprites mAdditionalSprites;
    
    private Category mCategory;
    /// <summary>
    /// mSceneNo is used as the dictionary key into mScripts and mCutNo as the list index into
    /// mSceneData. mCutNo is copied from the row's cut field, so a row's cut value must equal its
    /// position in the scene list.
    /// </summary>
    private int mCutNo;
    private int mSceneNo;

    /// <summary>
    /// Maps scene number to the ordered cut rows of the current category, taken from
    /// GameManager.TutorialTableMap. mSceneData is the row list of the current scene, and Update,
    /// Progress and SkipTest index it with cutNo.
    /// </summary>
    private Dictionary<int, List<GameManager.TutorialTable>> mScripts;
    private List<GameManager.TutorialTable> mSceneData;

    public Category category { get { return mCategory; } }
    public int sceneNo { get { return mSceneNo; } }
    public int cutNo { get { return mCutNo; } }
    /// <summary>
    /// Zero before any scene is loaded. In that state Progress, once the lock is off, treats the
    /// next tap as the end and calls StopScene.
    /// </summary>
    public int totalCut { get { return (mSceneData != null) ? mSceneData.Count : 0; } }

    private bool mActive;

    private Transform mCachedTransform;
    private Collider mCachedCollider;

    /// <summary>
    /// Realtime deadline for the input lock. SetCut sets it 0.5 s ahead and enables cachedCollider,
    /// and Update disables the collider once Time.realtimeSinceStartup reaches it.
    /// </summary>
    private float mBlockTime;

    private Dictionary<string, GameObject> mAtlasPool;

    public Transform cachedTransform
    {
        get
        {
            if (mCachedTransform == null)
                mCachedTransform = transform;

            return mCachedTransform;
        }
    }

    /// <summary>
    /// This object's own collider acts as the input lock. SetCut enables it, Update or the isActive
    /// setter disables it, and Progress will not advance while it is enabled. The getter looks it
    /// up once through the component's collider shortcut and caches the result.
    /// </summary>
    public Collider cachedCollider
    {
        get
        {
            if (mCachedCollider == null)
                mCachedCollider = collider;

            return mCachedCollider;
        }
    }

    /// <summary>
    /// Switches the collider mode before sizing, so the enabled flags already match when the
    /// geometry changes. Only RECT and the hole modes shift rect.y by AnchorType_Element1.
    /// FULLSCREEN ignores rect and always covers SCREEN_WIDTH by ACTUAL_SCREEN_HEIGHT around the
    /// centre.
    /// </summary>
    public void SetCollider(Collision collision, Rect rect)
    {
        this.collision = collision;

        switch (collision)
        {
        case Collision.FULLSCREEN:
                fullscreenCollider.center = Vector3.zero;
                fullscreenCollider.size = new Vector3(SCREEN_WIDTH, ACTUAL_SCREEN_HEIGHT, 1.0f);
            break;

        case Collision.RECT:
            {
                float ycoord = rect.y;
                ConvertTutorialYCoordinate(AnchorType_Element1, ref ycoord);
                rect.y = ycoord;
                // Converts the rectangle's lower-left corner (xMin and yMax in y-down screen
                // units), then adds half the size to reach the centre. Example on a 720-high
                // space: x 100, y 200, width 200 and height 100 give a corner of (-540, 360 - 300
                // = 60), a centre of (-440, 110) and a size of 200 by 100.
                Vector2 conv = ConvertToSpacePos(new Vector2(rect.xMin, rect.yMax));
                
                Vector3 center = Vector3.zero;
                center.x = conv.x + rect.width * 0.5f;
                center.y = conv.y + rect.height * 0.5f;
                
                Vector3 size = Vector3.one;
                size.x = rect.width;
                size.y = rect.height;
                
                fullscreenCollider.center = center;
                fullscreenCollider.size = size;
            }
            break;

        default:
            {
                // HOLE and NONE both store the rectangle through holeRect. For NONE the mode
                // change has already disabled the hole colliders, so only their sizes change.
                float ycoord = rect.y;
                ConvertTutorialYCoordinate(AnchorType_Element1, ref ycoord);
                rect.y = ycoord;
                
                holeRect = rect;
            }
            break;
        }
    }

	/// <summary>
	/// Shifts a y measured from the top by part of the height that ACTUAL_SCREEN_HEIGHT adds over
	/// 720. Elements anchored to the middle or the bottom therefore follow the taller design space.
	/// Example: with a height of 960 the difference is 240, so anchor 1 adds 120 and anchor 2 (or
	/// any value other than 0 and 1) adds 240. On a 16:9 screen the difference is 0 and nothing
	/// moves.
	/// </summary>
	public static void ConvertTutorialYCoordinate(int AnchorType, ref float ycoord)
	{
		if(AnchorType == 0)
		{
			return;
		}

		// 위쪽으로 올려줄 값 = 계산하고자 하는 값 - 720
		float ycoordHeightDif = ACTUAL_SCREEN_HEIGHT - Tutorial.SCREEN_HEIGHT;
		
		if(AnchorType == 1)
		{
			ycoord += ycoordHeightDif/2;
		}
		else
		{
			ycoord += ycoordHeightDif;
		}
	}
    
    public void StartScene(Category category, int sceneNo = 1, int cutNo = 0)
    {
        // StopScene runs first and fires onEndScene when a scene was active. The table check comes
        // afterwards, so an unknown category leaves the overlay hidden. A new category resets the
        // scene number to 0 so that the scene block below reloads. With the same category and
        // scene, the loaded rows are reused. sceneNo must exist in the category's dictionary or
        // the indexer throws, and cutNo is a list index into that scene.
        StopScene();
        
        if (!GameManager.Instance.TutorialTableMap.ContainsKey((int)category))
            return;
        
        if (category != this.category)
        {
            mScripts = GameManager.Instance.TutorialTableMap[(int) category];
            
            mCategory = category;
            mSceneNo = 0;
            mCutNo   = 0;
        }
        
        if (sceneNo != this.sceneNo)
        {
            mSceneData = mScripts[sceneNo];
            
            mSceneNo = sceneNo;
            mCutNo   = 0;
        }
        
        // bCantBack stays set until StopScene or Skip clears it.
        TopBarMenu.bCantBack = true;
        isActive = true;
        
        SetCut(mSceneData[cutNo]);
    }

    /// <summary>
    /// Acts only while a scene is active, and hides the overlay before invoking onEndScene with the
    /// scene that just ended. Because isActive is already false, a handler that calls StartScene
    /// passes through here again without firing a second onEndScene.
    /// </summary>
    public void StopScene()
    {
        if (isActive)
        {
            TopBarMenu.bCantBack = false;
            isActive = false;

            if (TutorialManager.Instance.onEndScene != null)
                TutorialManager.Instance.onEndScene(sceneNo);
        }
    }
    
    /// <summary>
    /// Advances only when the input lock is off, so a tap within 0.5 s of a cut appearing returns
    /// false and leaves the cut in place; force clears the lock first. Moving past the last row
    /// ends the scene instead. Example: with totalCut 3 and cutNo 2, nextCutNo 3 is not below 3, so
    /// StopScene runs, and true is returned in both cases.
    /// </summary>
    public bool Progress(bool force = false)
    {
        bool moveToNext = false;
        
        if (force)
        {
            // reset collider
            cachedCollider.enabled = false;
        }
        
        if (!cachedCollider.enabled)
        {
            int nextCutNo = cutNo + 1;
            if (nextCutNo < totalCut)
            {
                SetCut(mSceneData[nextCutNo]);
            }
            else
            {
                StopScene();
            }
            
            moveToNext = true;
        }
        
        return moveToNext;
    }
    
    /// <summary>
    /// Reads a row's anchor string with the first letter for element 1 and the second for element
    /// 2, where T = 0, M = 1 and B = 2; the single letters T and B apply to both. Only T, B, TM, TB
    /// and MB are recognized. Any other string, including null, empty or M, resets both to 1.
    /// </summary>
    static private void SetAnchorTypeFromString(string s)
    {
        if (s == "T")
        {
            AnchorType_Element1 = 0; AnchorType_Element2 = 0;
        }
        else if (s == "B")
        {
            AnchorType_Element1 = 2; AnchorType_Element2 = 2;
        }
        else if (s == "TM")
        {
            AnchorType_Element1 = 0; AnchorType_Element2 = 1;
        }
        else if (s == "TB")
        {
            AnchorType_Element1 = 0; AnchorType_Element2 = 2;
        }
        else if (s == "MB")
        {
            AnchorType_Element1 = 1; AnchorType_Element2 = 2;
        }
        else
        {
            AnchorType_Element1 = 1; AnchorType_Element2 = 1;
        }
    }

    /// <summary>
    /// Anchor types are set first because SetBackground, SetCollider, SetEmphasis, SetFinger and
    /// SetSprite all read them. The loop needs the row's emphasis, arrow and addImage arrays to
    /// have at least two entries. The input lock is armed only after all elements are placed, and
    /// afterEnterCut receives the scene and the cut number just taken from the row.
    /// </summary>
    public void SetCut(GameManager.TutorialTable data)
    {
        mCutNo = data.cut;

		SetAnchorTypeFromString(data.anchorType);

        SetBackground(data.background.type, data.background.whitezone1, data.background.whitezone2);
        
        this.mDialog.text = GameManager.Instance.GetStringTableText(data.dialog.stringIndex);
        this.mDialog.position = (TutorialDialog.Position)data.dialog.position;
        
        this.mDialog.SetPortrait(data.dialog.portraitIndex);
        
        this.SetCollider((Collision)data.collision, data.GetColliderRect());
        
        for (int i = 0; i < 2; i++)
        {
            this.SetEmphasis(i, data.emphasis[i]);
            this.SetFinger(i, data.arrow[i]);
            mAdditionalSprites.SetSprite(i, data.addImage[i]);
        }
        
        // enable collider
        cachedCollider.enabled = true;
        mBlockTime = Time.realtimeSinceStartup + 0.5F;
        
        // after enter cut
        if (TutorialManager.Instance.afterEnterCut != null)
            TutorialManager.Instance.afterEnterCut(this.sceneNo, this.cutNo);
    }
    
    /// <summary>
    /// Converts each highlight rectangle from top-based design units into texture fractions with y
    /// measured from the bottom. x and width are divided by SCREEN_WIDTH, y and height by
    /// ACTUAL_SCREEN_HEIGHT. Example on a 16:9 screen: whitezone (320, 180, 640, 360) becomes
    /// (0.25, 1 - 0.25 = 0.75, 0.5, 0.5).
    /// </summary>
    public void SetBackground(int type, Vector4 whitezone1 = new Vector4(), Vector4 whitezone2 = new Vector4())
    {
        if (type == 0)
        {
            backgroundTexture.enabled = false;
        }
        else
        {
            // The texture is switched off before the zones are written and on again afterwards,
            // even when it was already showing.
            if (backgroundTexture.enabled)
                backgroundTexture.enabled = false;
            
            ConvertTutorialYCoordinate(AnchorType_Element1, ref whitezone1.y);
            ConvertTutorialYCoordinate(AnchorType_Element2, ref whitezone2.y);
            
            backgroundTexture.enabled = true;
            
            Material mtl = backgroundTexture.material;
            
            // whitezone1
            Vector4 w;
            w.x = whitezone1.x / SCREEN_WIDTH;
            w.y = 1.0f - mHeightOffsetRate - whitezone1.y / ACTUAL_SCREEN_HEIGHT * mHeightAdjustRate; // BottomUp
            w.z = whitezone1.z / SCREEN_WIDTH;
            w.w = whitezone1.w / ACTUAL_SCREEN_HEIGHT * mHeightAdjustRate;
            mtl.SetVector("_Highlight0", w);
            
            // whitezone2
            w.x = whitezone2.x / SCREEN_WIDTH;
            w.y = 1.0f - mHeightOffsetRate - whitezone2.y / ACTUAL_SCREEN_HEIGHT * mHeightAdjustRate;
            w.z = whitezone2.z / SCREEN_WIDTH;
            w.w = whitezone2.w / ACTUAL_SCREEN_HEIGHT * mHeightAdjustRate;
            mtl.SetVector("_Highlight1", w);
        }
    }
    
    /// <summary>
    /// A zero position means hide, so an emphasis cannot be placed exactly at screen (0, 0). Slot 0
    /// shifts its y by AnchorType_Element1 and slot 1 by AnchorType_Element2 before converting to
    /// design space. Both slots are created on first use.
    /// </summary>
    public void SetEmphasis(int index, Vector2 pos)
    {
        if (mEmphasises[index] == null)
        {
            InstantiateEmphasisEffect();
        }
        
        Transform emphasisTransform = mEmphasises[index].transform;
        
        if (pos != Vector2.zero)
        {
            int AnchorType = (index == 0) ? AnchorType_Element1 : AnchorType_Element2;
            ConvertTutorialYCoordinate(AnchorType, ref pos.y);
                        
            Vector2 converted = ConvertToSpacePos(pos);
            emphasisTransform.localPosition = new Vector3(converted.x, converted.y);
            
            emphasisTransform.gameObject.SetActive(true);
        }
        else
        {
            emphasisTransform.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// A positive angle shows the finger, and 0 or a negative angle hides it, so a row that wants
    /// no rotation has to use 360. Animation 0 plays the click clip, 1 plays the slide clip and any
    /// other value plays the point clip. Click fingers with angles up to 180 are mirrored on x,
    /// then every shown finger is rotated by the angle around Vector3.back.
    /// </summary>
    public void SetFinger(int index, GameManager.TutorialTable.Arrow arrow)
    {
        Animator ani = mFingerAnimators[index];
        
        if (ani == null)
        {
            InstantiateFingerEffect();
            
            ani = mFingerAnimators[index];
        }
        
        Transform t = ani.transform;
        if (arrow.angle > 0.0F)
        {
            int AnchorType = (index == 0) ? AnchorType_Element1 : AnchorType_Element2;
            ConvertTutorialYCoordinate(AnchorType, ref arrow.position.y);
            
            t.gameObject.SetActive(true);
            
            string playAni;
            if (arrow.animation == 0)
                playAni = "Finger_Ani_click";
            else if (arrow.animation == 1)
                playAni = "Finger_Ani_slide";
            else
                playAni = "Finger_Ani_point";
            
            ani.Play(playAni);
            
            Vector2 converted = ConvertToSpacePos(arrow.position);
            t.localPosition = new Vector3(converted.x, converted.y);
            
            float angle = arrow.angle;
            if (arrow.animation == 0 && angle <= 180)
                t.localScale = new Vector3(-1.0F, 1.0F, 1.0F);
            else
                t.localScale = new Vector3(1.0F, 1.0F, 1.0F);
                
            t.localRotation = Quaternion.AngleAxis(angle, Vector3.back);
        }
        else
        {
            t.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Every assignment shows or hides the dialog, the background, the collider root, both effect
    /// parents and the extra sprites together, even when the value is unchanged. Hiding also turns
    /// off the input lock.
    /// </summary>
    public bool isActive
    {
        get
        {
            return mActive;
        }
        
        set
        {
            this.mDialog.gameObject.SetActive(value);
            backgroundTexture.gameObject.SetActive(value);
            colliderRoot.SetActive(value);
            emphasisParent.SetActive(value);
            fingerParent.SetActive(value);
            mAdditionalSprites.active = value;
            
            if (!value)
                cachedCollider.enabled = false;

            mActive = value;
        }
    }
    
    /// <summary>
    /// Works depth-first: sets the object's layer, then recurses into each child. Null objects and
    /// null children are skipped.
    /// </summary>
    private static void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }
        
        obj.layer = newLayer;
        
        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
    
    /// <summary>
    /// Owns the background sprite and the two per-slot sprites. Its active flag starts false, and
    /// the setter changes GameObjects only when the flag really changes.
    /// </summary>
    public class AdditionalSprites
    {
        private Tutorial mParent;
        private UISprite mBackground;
        private UISprite[] mSprites;
        private bool mActive;
    
        public AdditionalSprites(Tutorial parent, UISprite background, UISprite[] sprites)
        {
            mParent = parent;
            mBackground = background;
            mSprites = sprites;
            mActive = false;
        }
        
        public bool active
        {
            get
            {
                return mActive;
            }
            set
            {
                if (active != value)
                {
                    mBackground.gameObject.SetActive(value);
                    foreach (var s in mSprites)
                        s.gameObject.SetActive(value);
                    mActive = value;
                }
            }
        }
        
        /// <summary>
        /// An empty or null atlas name disables the slot's sprite. Otherwise the atlas comes from
        /// the parent's pool, which throws when it cannot be loaded. MakePixelPerfect runs first,
        /// and the table's scale then applies as a percentage of the scale it left on the
        /// transform, with z forced to 1. Example: a scale of 50 halves it.
        /// </summary>
        public void SetSprite(int index, GameManager.TutorialTable.AddImage imageData)
        {
            UISprite s = mSprites[index];
            if (string.IsNullOrEmpty(imageData.atlas))
            {
                s.enabled = false;
            }
            else
            {
                int AnchorType = (index == 0) ? AnchorType_Element1 : AnchorType_Element2;
                ConvertTutorialYCoordinate(AnchorType, ref imageData.position.y);
                              
                Vector2 converted = ConvertToSpacePos(imageData.position);
                s.atlas = mParent.GetAtlas(imageData.atlas);
                s.spriteName = imageData.image;
                
                s.MakePixelPerfect();
                Vector3 scale = s.transform.localScale * imageData.scale * 0.01F;
                s.transform.localScale = new Vector3(scale.x, scale.y, 1.0F);
                
                s.transform.localPosition = new Vector3(converted.x, converted.y);
                
                s.enabled = true;
            }
        }
    }
    
    /// <summary>
    /// Hides the overlay without calling StopScene, so onSkip runs instead of onEndScene. Any
    /// StopScene call afterwards does nothing, because isActive is already false.
    /// </summary>
    private void Skip() // "넘기기" 버튼 클릭의 콜백 메소드
    {
        TopBarMenu.bCantBack = false;
        isActive = false;

        if (TutorialManager.Instance.onSkip != null)
            TutorialManager.Instance.onSkip();
    }
    
	/// <summary>
	/// Started by name from InGameSkip. It keeps the enemy's starting position as the centre of its
	/// movement and sets its dribble-speed potential before recomputing abilities. When both INTRO
	/// and INTRO2 properties are positive, INTRO is followed.
	/// </summary>
	private IEnumerator EnemyMoveRandomPos()
	{
		TutorialSingleGamePlay sp = GameObject.Find("InitScene").GetComponent<InitSingleGamePlayScene>().tutorialSingleGamePlay;
		
		if (sp.enemyPlayer == null)
        {
            yield break;
        }
		
        Vector3 enemyPos = sp.enemyPlayer.transform.localPosition;
        
        //enemy player의 drible speed 스텟 조정 : 어차피 더미는 안움직이는데... 그냥 혹시 대비해놓자.
        sp.enemyPlayer.playerInfo.potential_Value_DIRIBBLE_SPEED_UP = 0.0f; 
        sp.enemyPlayer.playerInfo.potential_Percent_DIRIBBLE_SPEED_UP = 0.7f;
        sp.enemyPlayer.playerInfo.UpdateBaseAbilities();
		
		TutorialManager tutorialManager = TutorialManager.Instance;
		int tutorialIntroProperty= tutorialManager.GetProperty(Tutorial.Category.INTRO);
		int tutorialIntro2Property = tutorialManager.GetProperty(Tutorial.Category.INTRO2);
        int tutorialTouchProperty = tutorialManager.GetProperty(Tutorial.Category.TOUCH_CONTROL);
        

        if ( tutorialIntroProperty > 0 || tutorialIntro2Property > 0 )
		{
            int property;
            Tutorial.Category category;
            if(tutorialIntroProperty > 0)
            {
                property = tutorialIntroProperty;
                category = Tutorial.Category.INTRO;
            }
            else
            {
                property = tutorialIntro2Property;
                category = Tutorial.Category.INTRO2;
            }

		    // Polls every frame while the property is 1, then moves the enemy every 1.2 s while
		    // the property is 5 or 6. Any other value after the wait ends the coroutine without
		    // moving the enemy.
		    while(property == 1)
            {
                //enemy 가 움직이지 않고 있다가
                yield return 0;
                property = tutorialManager.GetProperty(category);
            }

            while(sp.enemyPlayer != null && (property == 5 || property == 6))
            {
                //enemy 가 움직이면서 pass를 짧게하며 계속 돌아다닌다.
                yield return new WaitForSeconds(1.2f);
                
                if(sp.enemyPlayer == null)
                {
                    break;
                }
		
                Vector3 destPos = Vector3.zero;
                // Each step targets a random point up to 15 units of Ball.oneMeter.v either way on
                // x and z around the enemy's starting position, not its current one.
                destPos.x = enemyPos.x + UnityEngine.Random.Range(-15.0f, 15.0f) * Ball.oneMeter.v;
                destPos.z = enemyPos.z + UnityEngine.Random.Range(-15.0f, 15.0f) * Ball.oneMeter.v;

                sp.enemyPlayer.Set_DestXZ(destPos);
                sp.enemyPlayer.SetAct(Player.ACT_FSM.MOVE);
                
                property = tutorialManager.GetProperty(category);
            }
		}
		else if( tutorialTouchProperty > 0)
		{
		    // Reads the property before yielding, so the wait ends in the frame the value becomes
		    // 53 or 63. The enemy then moves every 0.5 s until the value changes or the enemy is
		    // gone.
		    while(tutorialTouchProperty != 53 && tutorialTouchProperty != 63)
            {
                //enemy 가 움직이지 않고 있다가
                tutorialTouchProperty = tutorialManager.GetProperty(Tutorial.Category.TOUCH_CONTROL);
                yield return 0;
            }

            while(sp.enemyPlayer != null && (tutorialTouchProperty == 53 || tutorialTouchProperty == 63))
            {
                //enemy 가 움직이면서 pass를 짧게하며 계속 돌아다닌다.
                yield return new WaitForSeconds(0.5f);
                
                if(sp.enemyPlayer == null)
                {
                    break;
                }
		
                Vector3 destPos = Vector3.zero;
                destPos.x = enemyPos.x + UnityEngine.Random.Range(-15.0f, 15.0f) * Ball.oneMeter.v;
                destPos.z = enemyPos.z + UnityEngine.Random.Range(-15.0f, 15.0f) * Ball.oneMeter.v;

                sp.enemyPlayer.Set_DestXZ(destPos);
                sp.enemyPlayer.SetAct(Player.ACT_FSM.MOVE);
                
                tutorialTouchProperty = tutorialManager.GetProperty(Tutorial.Category.TOUCH_CONTROL);
            }
		}
	}

    /// <summary>
    /// Realtime is compared, so the lock also expires while the game's time scale is 0. While scene
    /// rows are loaded, the skip button follows the current row's skipButton flag every frame,
    /// which needs cutNo to be a valid index.
    /// </summary>
    private void Update()
    {
        if (this.cachedCollider.enabled && mBlockTime <= Time.realtimeSinceStartup)
        {
            this.cachedCollider.enabled = false;
        }
        
        if (mSceneData != null)
        {
            if (mSceneData[cutNo].skipButton == 1)
                skipButton.SetActive(true);
            else
                skipButton.SetActive(false);
        }
    }
        
	/// <summary>
	/// Prepares the single-play scene for the in-game step being skipped to. Every branch acts only
	/// when startCutNo is 1, which is the value SkipTest passes. INTRO scenes 5 to 8 and
	/// TOUCH_CONTROL scenes 3 to 6 get the same kinds of setup: pass positions, a shoot reset, or a
	/// one-on-one drill around enemy[9].
	/// </summary>
	private void InGameSkip(int category, int sceneNo, int startCutNo, int endCutNo = 100)
    {
        TutorialSingleGamePlay sp = GameObject.Find("InitScene").GetComponent<InitSingleGamePlayScene>().tutorialSingleGamePlay;

        if(category == (int)Category.INTRO)
        {
            switch(sceneNo)
            {
            case 5:
                if (startCutNo == 1)
                {
                    // Passes the origin and a point 10 units of Ball.oneMeter.v to the left to
                    // SetPassPosition, then records the action player's current position as its
                    // base.
                    sp.SetPassPosition(Vector3.zero, new Vector3(-10.0f * Ball.oneMeter.v, 0.0f, 0.0f));        
                    sp.actionPlayerBasePos = sp.actionPlayer.transform.localPosition;
                    sp.actionStartTime = (-1); //Set오면서 SetPassPosition 으로 ballReady를 false로 바꾸어버린다. 그런데 actionStartTime을 true로 해두면 아래 리턴의 dummyTransform이 호출되어버림
                }
                break;
            case 6:
                if (startCutNo == 1)
                {
                    sp.ResetStatusShoot();
                }
                break;
            case 7:
                if (startCutNo == 1)
                {
                    // enemy[9] is placed at the origin facing left and made the ball's owner. The
                    // action player stands 20 units of Ball.oneMeter.v to the left, facing right.
                    // The coroutine then moves the enemy around that start point.
                    Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                    //발판 역할 선수 pass 할 상대 선수 2명 선정
                    sp.enemyPlayer = GameManager.Instance.m_MiniMapPlay.enemy[9]; //현재 sample에서 한번에 생성
                    Player enemyPlayer = sp.enemyPlayer;
                    enemyPlayer.transform.localPosition = Vector3.zero;
                    //set status
                    enemyPlayer.prevPosition = enemyPlayer.transform.localPosition;
                    enemyPlayer.SetIdle();
                    enemyPlayer.lastDirection = Vector3.left;
                    enemyPlayer.avatarComponent.SetFlipX(true, false);
                    enemyPlayer.UpdateMiniPlayerInfo();
                    enemyPlayer.UpdateFaceDirection(false);
                    //////////
                    ball.transform.localPosition = enemyPlayer.transform.localPosition;
                    ball.SetOwner(enemyPlayer, 1);
                    StartCoroutine("EnemyMoveRandomPos");

                    sp.actionPlayer.transform.localPosition = new Vector3(-20.0f * Ball.oneMeter.v, 0.0f, 0.0f);
                    //set status
                    sp.actionPlayer.prevPosition = sp.actionPlayer.transform.localPosition;
                    sp.actionPlayer.lastDirection = Vector3.right;
                    sp.actionPlayer.avatarComponent.SetFlipX(false, false);
                    sp.actionPlayer.UpdateMiniPlayerInfo();
                    sp.actionPlayer.UpdateFaceDirection(false);
                    //////////
                    sp.actionPlayerBasePos = sp.actionPlayer.transform.localPosition; //set위치
                    sp.actionStartTime = (-1); //Set오면서 SetPassPosition 으로 ballReady를 false로 바꾸어버린다. 그런데 actionStartTime을 true로 해두면 아래 리턴의 dummyTransform이 호출되어버림
                    ZoomCameraController.pressDefensePlayer = sp.actionPlayer;
                    ZoomCameraController.pressedPressState = false;

                    // Moves every other non-goalkeeper on both sides out to x 1000, so the player
                    // and enemy arrays must each hold at least 11 entries.
                    for(int i=0 ; i<11 ; ++i) //실제 플레이에 참여할 enemy들(GoalKeeper빼고)의 보이지 않게 하기....
                    {
                        Player p = GameManager.Instance.m_MiniMapPlay.player[i];
                        if(p != enemyPlayer && p != sp.actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER)
                        {
                            p.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
                        }

                        p = GameManager.Instance.m_MiniMapPlay.enemy[i];
                        if(p != enemyPlayer && p != sp.actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER)
                        {
                            p.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
                        }
                    }

                }
                break;
            case 8:
                if (startCutNo == 1)
                {
                    Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                    //발판 역할 선수 pass 할 상대 선수 2명 선정
                    sp.enemyPlayer = GameManager.Instance.m_MiniMapPlay.enemy[9]; //현재 sample에서 한번에 생성
                    Player enemyPlayer = sp.enemyPlayer;
                    enemyPlayer.transform.localPosition = Vector3.zero;
                    //set status
                    enemyPlayer.prevPosition = enemyPlayer.transform.localPosition;
                    enemyPlayer.SetIdle();
                    enemyPlayer.lastDirection = Vector3.left;
                    enemyPlayer.avatarComponent.SetFlipX(true, false);
                    enemyPlayer.UpdateMiniPlayerInfo();
                    enemyPlayer.UpdateFaceDirection(false);
                    //////////
                    ball.transform.localPosition = enemyPlayer.transform.localPosition;
                    ball.SetOwner(enemyPlayer, 1);
                    StartCoroutine("EnemyMoveRandomPos");

                    sp.actionPlayer.transform.localPosition = new Vector3(-20.0f * Ball.oneMeter.v, 0.0f, 0.0f);
                    //set status
                    sp.actionPlayer.prevPosition = sp.actionPlayer.transform.localPosition;
                    sp.actionPlayer.lastDirection = Vector3.right;
                    sp.actionPlayer.avatarComponent.SetFlipX(false, false);
                    sp.actionPlayer.UpdateMiniPlayerInfo();
                    sp.actionPlayer.UpdateFaceDirection(false);
                    //////////
                    sp.actionPlayerBasePos = sp.actionPlayer.transform.localPosition; //set위치
                    sp.actionStartTime = (-1); //Set오면서 SetPassPosition 으로 ballReady를 false로 바꾸어버린다. 그런데 actionStartTime을 true로 해두면 아래 리턴의 dummyTransform이 호출되어버림
                    ZoomCameraController.pressDefensePlayer = sp.actionPlayer;
                    ZoomCameraController.pressedPressState = false;
                    
                    // Same clearing as scene 7, but the moved players are also switched to
                    // SetNoUpdate(true).
                    for(int i=0 ; i<11 ; ++i)
                    {
                        Player p = GameManager.Instance.m_MiniMapPlay.player[i];
                        if(p != enemyPlayer && p != sp.actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER)
                        {
                            p.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
                            p.SetNoUpdate(true);
                        }

                        p = GameManager.Instance.m_MiniMapPlay.enemy[i];
                        if(p != enemyPlayer && p != sp.actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER)
                        {
                            p.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
                            p.SetNoUpdate(true);
                        }
                    }

                }
                break;
            }
        }
        else if(category == (int)Category.TOUCH_CONTROL)
        {
            // These cases repeat the INTRO setups. Scene 3 calls SetPassPosition with the two
            // positions swapped relative to INTRO scene 5, scene 4 resets shooting, and scenes 5
            // and 6 stage the one-on-one; scene 6 also passes true to SetNoUpdate for the cleared
            // players.
            switch(sceneNo)
            {
            case 3:
                if (startCutNo == 1)
                {
                    sp.SetPassPosition(new Vector3(-10.0f * Ball.oneMeter.v, 0.0f), new Vector3(0.0f, 0.0f));        
                }
                break;
            case 4:
                if (startCutNo == 1)
                {
                    sp.ResetStatusShoot();
                }
                break;
            case 5:
                if (startCutNo == 1)
                {
                    Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                    //발판 역할 선수 pass 할 상대 선수 2명 선정
                    sp.enemyPlayer = GameManager.Instance.m_MiniMapPlay.enemy[9]; //현재 sample에서 한번에 생성
                    Player enemyPlayer = sp.enemyPlayer;
                    enemyPlayer.transform.localPosition = Vector3.zero;
                    //set status
                    enemyPlayer.prevPosition = enemyPlayer.transform.localPosition;
                    enemyPlayer.SetIdle();
                    enemyPlayer.lastDirection = Vector3.left;
                    enemyPlayer.avatarComponent.SetFlipX(true, false);
                    enemyPlayer.UpdateMiniPlayerInfo();
                    enemyPlayer.UpdateFaceDirection(false);
                    //////////
                    ball.transform.localPosition = enemyPlayer.transform.localPosition;
                    ball.SetOwner(enemyPlayer, 1);
                    StartCoroutine("EnemyMoveRandomPos");

                    sp.actionPlayer.transform.localPosition = new Vector3(-20.0f * Ball.oneMeter.v, 0.0f, 0.0f);
                    //set status
                    sp.actionPlayer.prevPosition = sp.actionPlayer.transform.localPosition;
                    sp.actionPlayer.lastDirection = Vector3.right;
                    sp.actionPlayer.avatarComponent.SetFlipX(false, false);
                    sp.actionPlayer.UpdateMiniPlayerInfo();
                    sp.actionPlayer.UpdateFaceDirection(false);
                    //////////
                    sp.actionPlayerBasePos = sp.actionPlayer.transform.localPosition; //set위치
                    sp.actionStartTime = (-1); //Set오면서 SetPassPosition 으로 ballReady를 false로 바꾸어버린다. 그런데 actionStartTime을 true로 해두면 아래 리턴의 dummyTransform이 호출되어버림
                    ZoomCameraController.pressDefensePlayer = sp.actionPlayer;
                    ZoomCameraController.pressedPressState = false;

                    for(int i=0 ; i<11 ; ++i)
                    {
                        Player p = GameManager.Instance.m_MiniMapPlay.player[i];
                        if(p != enemyPlayer && p != sp.actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER)
                        {
                            p.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
                        }

                        p = GameManager.Instance.m_MiniMapPlay.enemy[i];
                        if(p != enemyPlayer && p != sp.enemyPlayer && p.myPositionType != Player.PositionType.GOALKEEPER)
                        {
                            p.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
                        }
                    }

                }
                break;
            case 6:
                if (startCutNo == 1)
                {
                    Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
                    //발판 역할 선수 pass 할 상대 선수 2명 선정
                    sp.enemyPlayer = GameManager.Instance.m_MiniMapPlay.enemy[9]; //현재 sample에서 한번에 생성
                    Player enemyPlayer = sp.enemyPlayer;
                    enemyPlayer.transform.localPosition = Vector3.zero;
                    //set status
                    enemyPlayer.prevPosition = enemyPlayer.transform.localPosition;
                    enemyPlayer.SetIdle();
                    enemyPlayer.lastDirection = Vector3.left;
                    enemyPlayer.avatarComponent.SetFlipX(true, false);
                    enemyPlayer.UpdateMiniPlayerInfo();
                    enemyPlayer.UpdateFaceDirection(false);
                    //////////
                    ball.transform.localPosition = enemyPlayer.transform.localPosition;
                    ball.SetOwner(enemyPlayer, 1);
                    StartCoroutine("EnemyMoveRandomPos");

                    sp.actionPlayer.transform.localPosition = new Vector3(-20.0f * Ball.oneMeter.v, 0.0f, 0.0f);
                    //set status
                    sp.actionPlayer.prevPosition = sp.actionPlayer.transform.localPosition;
                    sp.actionPlayer.lastDirection = Vector3.right;
                    sp.actionPlayer.avatarComponent.SetFlipX(false, false);
                    sp.actionPlayer.UpdateMiniPlayerInfo();
                    sp.actionPlayer.UpdateFaceDirection(false);
                    //////////
                    sp.actionPlayerBasePos = sp.actionPlayer.transform.localPosition; //set위치
                    sp.actionStartTime = (-1); //Set오면서 SetPassPosition 으로 ballReady를 false로 바꾸어버린다. 그런데 actionStartTime을 true로 해두면 아래 리턴의 dummyTransform이 호출되어버림
                    ZoomCameraController.pressDefensePlayer = sp.actionPlayer;
                    ZoomCameraController.pressedPressState = false;

                    for(int i=0 ; i<11 ; ++i)
                    {
                        Player p = GameManager.Instance.m_MiniMapPlay.player[i];
                        if(p != enemyPlayer && p != sp.actionPlayer && p.myPositionType != Player.PositionType.GOALKEEPER)
                        {
                            p.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
                            p.SetNoUpdate(true);
                        }

                        p = GameManager.Instance.m_MiniMapPlay.enemy[i];
                        if(p != enemyPlayer && p != sp.enemyPlayer && p.myPositionType != Player.PositionType.GOALKEEPER)
                        {
                            p.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
                            p.SetNoUpdate(true);
                        }
                    }

                }
                break;
            }
        }
    }

    /// <summary>
    /// Acts only when the current row shows a skip button. A target inside the current scene
    /// prepares in-game state or sends a reward request, then jumps to skipTargetCut. Another scene
    /// number switches scenes, and 100 ends the tutorial. The category literals are Category
    /// values: 1 INTRO, 6 SHOP, 8 REFRESH, 15 COACH and 18 TOUCH_CONTROL.
    /// </summary>
    private void SkipTest() // 각 cut 마다 skip 수행, targetCut이 정의되어 있으면 목표 cut로 건너뜀
    {
        if(mSceneData[cutNo].skipButton == 1)
        {
            if (sceneNo == mSceneData[cutNo].skipTargetScene) // 같은 sceneNo에서의 cutNo 간 이동
            {
                switch (mSceneData[cutNo].category)
                {
                case 1: //튜토리얼 인트로
                    if(mSceneData[cutNo].skipTargetScene == 5) // 패스 튜토리얼
                    {
                        InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                    }
                    else if(mSceneData[cutNo].skipTargetScene == 6) // 슛
                    {
                        InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                    }
                    else if(mSceneData[cutNo].skipTargetScene == 7) // 가로막기
                    {
                        InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                    }
                    else if(mSceneData[cutNo].skipTargetScene == 8) // 드리블
                    {
                        InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                    }
                    break;
                    
                // The shop reward is requested unless the skip starts at cut 1. The refresh reward
                // below is requested only when jumping to cut 5 from a cut other than 4, after
                // which the team screen waits for the server reply.
                case 6: //드로우
                    if (cutNo != 1)
                        NetManager.Instance.TutorialRequest (new NetManager.CallBackFunc (
                            GameManager.Instance.shopScene.ShopTutorialRewardResult), (int)Reward.SHOP, 500001);
                    break;
                    
                case 8: //강화
                    if (mSceneData[cutNo].skipTargetCut == 5 && cutNo != 4)
                    {
                        NetManager.Instance.TutorialRequest (new NetManager.CallBackFunc (
                            TeamManagingMain.Instance.RefreshTutorialRewardResult), (int)Reward.REFRESH, 400001);
                        TeamManagingMain.Instance.WaitServerRecv("RefreshTutorialReward");
                    }
                    break;

                case 18: //패스/터치센스향상/가로막기/크로스
                    if(mSceneData[cutNo].skipTargetScene == 3)
                    {
                        InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                    }
                    else if(mSceneData[cutNo].skipTargetScene == 4)
                    {
                        InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                    }
                    else if(mSceneData[cutNo].skipTargetScene == 5)
                    {
                        InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                    }
                    else if(mSceneData[cutNo].skipTargetScene == 6)
                    {
                        InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                    }
                    break;
                default:
                    break;
                }
                // skipTargetCut is used as a list index into the current scene's rows.
                SetCut(mSceneData[mSceneData[cutNo].skipTargetCut]);
            }
            else // 다른 신으로의 이동
            {
                int sceneToMove = mSceneData[cutNo].skipTargetScene;
                int cutToMove = mSceneData[cutNo].skipTargetCut;
                
                if (mSceneData[cutNo].skipTargetScene != 100) // 목표 씬
                {
                    // The target scene's rows are looked up before anything changes, so a missing
                    // scene throws while the current scene is still intact.
                    List<GameManager.TutorialTable> nextSceneData = mScripts[mSceneData[cutNo].skipTargetScene];
                    if (mSceneData[cutNo].skipTargetScene != sceneNo)
                    {
                        switch (mSceneData[cutNo].category)
                        {
                        case 1: //튜토리얼 인트로
                            if(mSceneData[cutNo].skipTargetScene == 5) // 패스 튜토리얼
                            {
                                InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                            }
                            else if(mSceneData[cutNo].skipTargetScene == 6) // 슛
                            {
                                InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                            }
                            else if(mSceneData[cutNo].skipTargetScene == 7) // 가로막기
                            {
                                InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                            }
                            else if(mSceneData[cutNo].skipTargetScene == 8) // 드리블
                            {
                                InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                            }
                            break;

                        case 18: //패스/터치센스향상/가로막기/크로스
                            if(mSceneData[cutNo].skipTargetScene == 3)
                            {
                                InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                            }
                            else if(mSceneData[cutNo].skipTargetScene == 4)
                            {
                                InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                            }
                            else if(mSceneData[cutNo].skipTargetScene == 5)
                            {
                                InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                            }
                            else if(mSceneData[cutNo].skipTargetScene == 6)
                            {
                                InGameSkip(mSceneData[cutNo].category, mSceneData[cutNo].skipTargetScene, 1);
                            }
                            break;
                        default:
                            break;
                        }
                    }
                    // StopScene runs while mSceneNo still holds the old scene, so onEndScene
                    // reports the scene being left. The new rows and numbers are installed
                    // afterwards, and for scene 9 no cut is applied.
                    StopScene();
                    mSceneNo = sceneToMove;
                    mCutNo = cutToMove;
                    mSceneData = nextSceneData;
                    if (sceneNo != 9)
                        SetCut(mSceneData[cutNo]);
                }
                else if (mSceneData[cutNo].skipTargetScene == 100) // 튜토리얼 종료
                {
                    // Ending through target 100: category 15 calls ChangeManagerCardSlot(11, 0),
                    // as the coach handler does at scene 4. Category 18 sets TOUCH_CONTROL to -2
                    // and reports it when a network is reachable or saves it locally otherwise; it
                    // then restores the play controls and restarts the first half.
                    switch (mSceneData[cutNo].category)
                    {
                    case 15:
                        // 코치 카드 튜토리얼 종료 시, 원래대로 돌아가기
                        TeamManagingMain.Instance.ChangeManagerCardSlot(11, 0);
                        break;
                    case 18:
                        TutorialSingleGamePlay sp = GameObject.Find("InitScene").GetComponent<InitSingleGamePlayScene>().tutorialSingleGamePlay;
                        TutorialManager.Instance.SetProperty(Tutorial.Category.TOUCH_CONTROL, -2);
                        if (Application.internetReachability != NetworkReachability.NotReachable)
                            NetManager.Instance.TutorialRequest(null, (int) Reward.TOUCH_CONTROL, 0);
                        else
                            TutorialManager.Instance.SaveInfo(Tutorial.Category.TOUCH_CONTROL);
                        sp.RestoreControlMode();
                        sp.zoomCameraController.changeModeButtonObj.GetComponent<UIButton>().isEnabled = true;
                        
                        GameManager.Instance.StartFirstHalf(); //본 게임 컨트롤 방식 다시 설정
                        break;
                    }
                    // Skip runs before StopScene, so onSkip fires, and the following StopScene
                    // finds the overlay inactive and does not fire onEndScene.
                    Skip();
                    StopScene();
                }
            }
        }
    }
    
    /// <summary>
    /// The result of Progress is dropped, so a tap during the input lock does nothing.
    /// </summary>
    private void Touched()  // Tap to Continue (TouchManager로부터 reflection으로 호출되는 콜백 메소드 - 수정, 이동 시 유의)
    {
        Progress();
    }

    /// <summary>
    /// Inverse of ConvertToSpacePos: turns centre-origin, y-up design units back into top-left,
    /// y-down units. Example: (0, 0) becomes (640, 360) with a 720 height and (640, 480) with 960;
    /// useBaseHeight forces the 720 case.
    /// </summary>
    public static Vector2 ConvertToScreenPos(Vector2 spacePos, bool useBaseHeight = false)
    {
        float heightMul = ACTUAL_SCREEN_HEIGHT;
        if (useBaseHeight)
            heightMul = SCREEN_HEIGHT;
        return new Vector2(spacePos.x + SCREEN_WIDTH * 0.5f, heightMul * 0.5f - spacePos.y);
    }

    /// <summary>
    /// Moves the origin from the top-left corner to the centre and flips y to point up, using
    /// ACTUAL_SCREEN_HEIGHT. Example: (100, 200) becomes (-540, 160) on a 720-high space and (-540,
    /// 280) on a 960-high one.
    /// </summary>
    public static Vector2 ConvertToSpacePos(Vector2 screenPos)
    {
        return new Vector2(screenPos.x - SCREEN_WIDTH * 0.5f, ACTUAL_SCREEN_HEIGHT * 0.5f - screenPos.y);
    }

    /// <summary>
    /// Marks the category finished on the server and resets its property to -1 only when the
    /// request succeeds. Unlike RequestTutorialComplete, it does not check for an UNKNOWN reward or
    /// for network reachability.
    /// </summary>
    public static void MakeComplete(Category category)
    {
        Reward reward = GameManager.Instance.FindTutorialRewardByCategory(category);
        NetManager.Instance.TutorialRequest(new NetManager.CallBackFunc(
            (success, value) =>
            {
                if (success)
                {
                    // Reset property
                    TutorialManager.Instance.SetProperty(category, -1);
                }
            }), (int) reward, 0);
    }
    
    /// <summary>
    /// Fire-and-forget: skips categories without a reward and sends nothing when offline. The local
    /// property is left unchanged in every case.
    /// </summary>
    public static void RequestTutorialComplete(Category category)
    {
        Reward reward = GameManager.Instance.FindTutorialRewardByCategory(category);
        if (reward == Reward.UNKNOWN)
            return;
        
        if (Application.internetReachability != NetworkReachability.NotReachable)
            NetManager.Instance.TutorialRequest(null, (int) reward, 0);
    }
    
    /// <summary>
    /// Static handlers whose signatures match the callbacks this class invokes: onSkip with no
    /// arguments, onEndScene with the finished scene number, and afterEnterCut with the scene and
    /// cut. Scene chaining goes through TutorialManager.StartScene.
    /// </summary>
    public class Receiver
    {
        /// <summary>
        /// Does nothing unless the overlay was already resolved. For INTRO, the reward request is
        /// sent only while the property is above -1. The current category's property is then set to
        /// -1 whatever it was, and the handler returns to the main lobby unless already there.
        /// </summary>
        public static void OnSkipIntroTutorial()
        {
            if (Tutorial.isInstantiated)
            {
                Tutorial.Instance.isActive = false;
                Tutorial.Category category = Tutorial.Instance.category;
                if (category == Tutorial.Category.INTRO)
                {
                    if (TutorialManager.Instance.GetProperty(category) > -1)
                    {
                        NetManager.Instance.TutorialRequest(null, (int) Reward.INTRO, 100000349);
                    }
                }
                TutorialManager.Instance.SetProperty(category, -1);
                
                GameManager.GameScene currentScene = GameManager.Instance.GetCurrentGameScene();
                if (currentScene != GameManager.GameScene.MAIN_LOBBY) // 현재 튜토리얼 씬이 본 메인게임에서 열렸다면
                {
                    GameManager.Instance.EnterToMainLobby(); // 메인 화면으로 복귀
                }
            }
        }

        public static void OnEndBattleTutorialScene(int sceneNo)
        {
            // Only the end of scene 2 chains, to scene 3 of the manager's current category; other
            // scene numbers stop here.
            if (sceneNo == 2)
            {
                Category category = TutorialManager.Instance.category;
                int targetScene = sceneNo + 1;
                TutorialManager.Instance.StartScene(category, targetScene, 0);
            }
        }
        
        public static void OnSkipBattleTutorial()
        {
            // Reads Tutorial.Instance, which creates the overlay if none is cached. Every category
            // gets property -1, but only BATTLE_LEAGUE is reported to the server, and only when
            // online.
            Category curTUTategory = Tutorial.Instance.category;
            TutorialManager.Instance.SetProperty(curTUTategory, -1); 

            if(curTUTategory == Category.BATTLE_LEAGUE && Application.internetReachability != NetworkReachability.NotReachable)
            {
                NetManager.Instance.TutorialRequest(null, (int)Reward.BATTLE_LEAGUE, 0);
            }

            GameManager.GameScene currentScene = GameManager.Instance.GetCurrentGameScene();
            if (currentScene != GameManager.GameScene.BATTLE_LEAGUE) // 현재 튜토리얼 씬이 본 메인게임에서 열렸다면
            {
                GameManager.Instance.EnterToBattleLeagueScene(); // 본 메인게임 해당 씬으로 복귀
            }
        }
        
        // 미니게임 튜토리얼 시작
        public static void OnEndMinigameTutorialScene(int sceneNo)
        {
            // Scene 1 switches to the mini-game level, and scene 9 finishes the tutorial and
            // returns to the lobby. Every other number, including 0 or above 9, starts the next
            // scene; for example, ending scene 4 starts scene 5.
            if (sceneNo == 1)
            {
                GameManager.Instance.SetGameScene(GameManager.GameScene.MINI_GAME);
                SceneManager.Instance.LoadLevel("MiniGame");
            }
            else if (sceneNo != 9)
            {
                TutorialManager tutorialManager = TutorialManager.Instance;
                Category category = tutorialManager.category;
                tutorialManager.StartScene(category, sceneNo + 1, 0);
            }
            else if (sceneNo == 9)
            {
                TutorialManager tutorialManager = TutorialManager.Instance;
                Category category = tutorialManager.category;
                tutorialManager.SetProperty(category, -1);
                tutorialManager.SaveInfo(category);
        
                GameManager.Instance.EnterToMainLobby();
            }
        }
        
        // 미니게임 튜토리얼 스킵
        public static void OnSkipMinigameTutorial()
        {
            // The property is reset and saved before any request. For MINIGAME with a reachable
            // network, the lobby is entered from the server callback whatever its result.
            // Otherwise it is entered at once.
            Category category = Tutorial.Instance.category;
            TutorialManager.Instance.SetProperty(category, -1);
            TutorialManager.Instance.SaveInfo(category);

            if (category == Category.MINIGAME && Application.internetReachability != NetworkReachability.NotReachable)
            {
                NetManager.Instance.TutorialRequest(new NetManager.CallBackFunc(
                    (success, resultValue) =>
                    {
                        GameManager.Instance.EnterToMainLobby();
                    }), (int) Reward.MINIGAME, 0);
            }
            else
            {
                GameManager.Instance.EnterToMainLobby();
            }
        }
        
        public static void OnSkipTeamManagingScene()
        {
            //튜토리얼 스킵
            if (Tutorial.isInstantiated)
            {
                // Only hides the overlay and leaves the current scene; no tutorial property or
                // reward changes here.
                Tutorial.Instance.isActive = false;
                
                GameManager.GameScene currentScene = GameManager.Instance.GetCurrentGameScene();
                if (currentScene != GameManager.GameScene.MAIN_LOBBY) // 현재 튜토리얼 씬이 본 메인게임에서 열렸다면
                {
                    GameManager.Instance.EnterToMainLobby(); // 메인 화면으로 복귀
                }
            }
        }
        
        public static void OnEndShopTutorialEnd(int sceneNo)
        {
            // Scenes 1 and 3 chain to 2 and 4, and scene 4 marks SHOP done with -1. Ending scene 2
            // starts nothing from here.
            if (sceneNo == 1)
            {
                TutorialManager tutorialManager = TutorialManager.Instance;
                
                tutorialManager.StartScene(Category.SHOP, sceneNo + 1, 0);
            }
            else if (sceneNo == 3)
            {
                TutorialManager tutorialManager = TutorialManager.Instance;
                
                tutorialManager.StartScene(Category.SHOP, sceneNo + 1, 0);
            }
            else if (sceneNo == 4)
            {
                TutorialManager tutorialManager = TutorialManager.Instance;
                tutorialManager.SetProperty(Category.SHOP, -1);
            }
        }
        
        public static void OnEndEquipmentTutorialEnd(int sceneNo)
        {
            // Scenes below 3 chain to the next scene. Scene 3 marks EQUIPMENT done and reports it
            // online or saves it locally offline, and higher numbers only log a warning.
            TutorialManager tutorialManager = TutorialManager.Instance;
             
            if (sceneNo < 3)
            {
                tutorialManager.StartScene(Category.EQUIPMENT, sceneNo + 1, 0);
            }
            else if (sceneNo == 3)
            {
                tutorialManager.SetProperty(Category.EQUIPMENT, -1);
                
                if (Application.internetReachability != NetworkReachability.NotReachable)
                    NetManager.Instance.TutorialRequest(null, (int) Reward.EQUIPMENT, 0);
                else
                    tutorialManager.SaveInfo(Category.EQUIPMENT);
            }
            else
            {
                Debug.LogWarning("상정하지 않은 신 번호입니다 - " + sceneNo);
            }
        }
        
        public static void OnEndCoachTutorialScene(int sceneNo)
        {
            // Scenes 1 to 3 each start the next scene. Scene 4 makes the same
            // ChangeManagerCardSlot(11, 0) call that SkipTest makes when category 15 ends through
            // target 100.
            TutorialManager tutorialManager = TutorialManager.Instance;
            
            if (sceneNo == 1)
            {
                tutorialManager.StartScene(Category.COACH, 2, 0);
            }
            else if (sceneNo == 2 || sceneNo == 3)
            {
                tutorialManager.StartScene(Category.COACH, sceneNo + 1, 0);
            }
            else if (sceneNo == 4)
            {
                // 튜토리얼로 변경한 코치 카드를 원래대로 돌리기
                TeamManagingMain.Instance.ChangeManagerCardSlot(11, 0);
            }
        }
        
        public static void OnEndRefreshTutorialScene(int sceneNo)
        {
            // Scene 1 chains to scene 2, and scene 2 marks REFRESH done with -1 without any server
            // request.
            if (sceneNo == 1)
            {
                TutorialManager.Instance.StartScene(Category.REFRESH, sceneNo + 1, 0);
            }
            else if (sceneNo == 2)
            {
                TutorialManager.Instance.SetProperty(Category.REFRESH, -1);
            }
        }
        
        public static void OnEndStrengthenTutorialScene(int sceneNo)
        {
            // Trace by scene: 1 sets the property to 1 and opens the team managing scene, and 2
            // (like 0 or negative numbers) falls through to the last branch and starts the next
            // scene. Scenes 3 and 4 set -2 and -3, and 5 or higher does nothing.
            TutorialManager tutorialManager = TutorialManager.Instance;
            if (sceneNo == 1)
            {
                tutorialManager.SetProperty(Category.STRENGTHEN, 1);
                
                GameManager.Instance.EnterToTeamManagingScene();
            }
            else if (sceneNo == 3)
            {
                tutorialManager.SetProperty(Category.STRENGTHEN, -2);
            }
            else if (sceneNo == 4)
            {
                tutorialManager.SetProperty(Category.STRENGTHEN, -3);
            }
            else if (sceneNo < 5)
            {
                tutorialManager.StartScene(Category.STRENGTHEN, sceneNo + 1, 0);
            }
        }

        public static void OnEndSuitablityTutorialScene(int sceneNo)
        {
            // Scene 3 sends UndoButtonDown to the player list and then completes the tutorial, by
            // request when online or by local save when offline. Any other scene number, including
            // ones above 3, starts the next scene.
            TutorialManager tutorialManager = TutorialManager.Instance;
			if (sceneNo == 3)
            {
                TeamManagingMain.Instance.AllPlayerScript.SendMessage("UndoButtonDown");
                
                tutorialManager.SetProperty(Category.SUITABILITY, -1);
                
                if (Application.internetReachability != NetworkReachability.NotReachable)
                    NetManager.Instance.TutorialRequest(null, (int) Reward.SUITABILITY, 0);
                    
                else 
                    tutorialManager.SaveInfo(Category.SUITABILITY);
            }
            else
            {
                tutorialManager.StartScene(Category.SUITABILITY, sceneNo + 1, 0);
            }
        }
        
        public static void OnEndScene_GLOBAL_INTRO(int sceneNo)
        {
            // Only the end of scene 1 acts: INTRO's property becomes 1 before the SingleActionPlay
            // level loads.
            TutorialManager tutorialManager = TutorialManager.Instance;
            if (sceneNo == 1)
            {
                tutorialManager.SetProperty(Category.INTRO, 1);
                SceneManager.Instance.LoadLevel("SingleActionPlay");
            }
        }

        public static void OnEnterCupModeTutorialCut(int sceneNo, int cutNo)
        {
            // Entering cut 3 records CUP_MODE progress: 1 in scene 1 and 2 in scene 2. Other cuts
            // leave the property alone.
            if(sceneNo == 1 && cutNo == 3)
                TutorialManager.Instance.SetProperty(Category.CUP_MODE, 1);
            if(sceneNo == 2 && cutNo ==3)
                TutorialManager.Instance.SetProperty(Category.CUP_MODE, 2);
        }

        //판매 및 선수 보유수 제한 튜토리얼 종료후 처리
        public static void OnEndSellTutorialScene(int sceneNo)
        {
        }

    }
}
