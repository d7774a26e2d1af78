/*
 * Drives the minigame's in-game HUD through one component reached via a lazily found singleton.
 * Initialize must run before anything else: it packs booster icons, scales touch ranges, positions
 * and clones one touch area per MiniGame touch slot, then builds hidden effect objects through
 * LoadPrefabs. TouchAreaUI, TouchAreaUIScript and TouchAreaPosition share one slot index, and most
 * later methods bounds-check that index before forwarding to the matching MiniGame_UI_TouchArea.
 * The Update methods read values from MiniGame.Instance and redraw bars and labels, while
 * LastTargetIndex and PrevComboCount carry state between calls.
 */
using UnityEngine;

public class MiniGame_UI : MonoBehaviour {

	public UIPanel InGame_Panel;											//미니게임 인게임 UI

	GameObject[]				TouchAreaUI;									//터치 에어리어 프리팹 보관 배열
	public MiniGame_UI_TouchArea[]		TouchAreaUIScript;								//터치 에어리어 UI 스크립트 보관 배열
		
	MiniGame_UI_ReadyCount		ReadyCountUI;									//레디카운트 UI
	public GameObject				KeeperUI;										//키퍼 UI
	public GameObject				KeeperHpBar;									//키퍼 Hp바
	public UISprite[]				Debug_Touche_Area;								//터치 에어리어 위치 보여주는 배열

	/// <summary>
	/// Filled in Initialize with one entry per touch slot, from MiniGame's ball target positions;
	/// the same index addresses TouchAreaUI and TouchAreaUIScript.
	/// </summary>
	public Vector3[]				TouchAreaPosition;								//터치 에어리어 위치값 보관
	public GameObject				TouchAreaOriginal;								//터치 에어리어 프리팹 원본

	public GameObject				StageReadyCountObject;							//스테이지 레디카운트
	public GameObject				GameSetObject;									//게임 셋
	public GameObject				Minigame_Finalkick;								//게임 결과
	
	public UISprite					FeverGuage_Sprite;								//Fever 게이지

	public UISprite					EnergyBar_Sprite;								//Energy bar
	public UILabel					EnergyValue_Label;								//현재 Energy값

	public UISprite					KeepreEnergyBar_Sprite;							//키퍼의 Energy
	public UIPanel					KeeperEneryBar_Panel;							//키퍼의 EnergyBar_Panel

	public UIPanel					FakeBallTouchEffect_Panel;						//훼이크 Ball이 터졌을때의 효과 Panel

	public UISprite[]				BoosterItemIcon_Sprite;							//부스터 아이템 아이콘
	public UISprite[]				BoosterRandomItemIcon_Sprite;					//부스터 랜덤아이템 아이콘
	
	public UILabel					ComboCount_Label;								//현재 콤보

	public UILabel					ComboCountDown_Label;							//최고 콤보

	public UIPanel					Combo_Panel;									//Combo Panel
	public UISprite					ComboEffect_Sprite;								//Combo_Panel Sprite

	public UILabel					ScoreBest_Label;								//내 포인트
	public UILabel					Score_Label;									//현재 점수

	/// <summary>
	/// Combo value from the previous UpdateCombo call, used so the fade-out animation plays only
	/// when a combo actually ends.
	/// </summary>
	int								PrevComboCount;									//이전 콤보

	/// <summary>
	/// Slot index from the latest CreateTouchArea call, whether or not that call succeeded; -1
	/// means no area has been requested yet.
	/// </summary>
	int								LastTargetIndex = -1;

	/// <summary>
	/// Three entries, each a table value multiplied by BoostManager.hitRangeUp; all stay 0 when
	/// minigame data table 0 is missing.
	/// </summary>
	public float[]					TouchRange;										//에어리어별 터치 범위

	public MiniGame_Result			ResultPanelScript;
	public UIPanel					Result_Panel;									//Minigame_Result_Panel

	GameObject						FeverGauge_EF;									//게이지 Fever Effect
	GameObject						FakeBallTouchEffect_Ballon;						//Ballon Touch Effect
	GameObject						FakeBallTouchEffect_Bomb;						//Bomb Touch Effect
	GameObject						Minigame_Obstruction_Explosion;					//Bomb Effect
	
	
	#region Singleton
	static MiniGame_UI _instance = null;
	/// <summary>
	/// Reuses a scene instance if one exists, otherwise creates a GameObject named "UI_Main"
	/// carrying this component, so a fresh instance has no inspector references set.
	/// </summary>
	public static MiniGame_UI Instance { get { if( _instance == null ) { _instance = FindObjectOfType(typeof(MiniGame_UI)) as MiniGame_UI;
				if( _instance == null ) { _instance = new GameObject("UI_Main", typeof(MiniGame_UI)).GetComponent<MiniGame_UI>(); } }
			return _instance; } }

	/// <summary>
	/// Clearing the cache makes the next Instance access search the scene again instead of
	/// returning a destroyed object.
	/// </summary>
	void OnDestroy() { _instance = null; }
	#endregion

	/// <summary>
	/// 미니게임 UI 초기화
	/// </summary>
	public void Initialize(MiniGame main)
	{
		//부스터 아이콘 스프라이트 초기화
		int i = 0;
		// i and j count the icons actually shown, so icons for found cards are packed to the
		// front; for items [A, missing, B], slots 0 and 1 show A and B and slot 2 stays hidden.
		int j = 0;
		// Each step hides the slot at the loop index, which is never below i, so a slot already
		// filled at the front is not hidden again; the icon array must be at least as long as the
		// item array.
		for( int BoosterItemIndex = 0 ; BoosterItemIndex < GameManager.Instance.myTeamUseBoostItemInGame.Length ; ++BoosterItemIndex )
		{
			BoosterItemIcon_Sprite[BoosterItemIndex].gameObject.SetActive(false);
			GameManager.ItemBoostCard boost = GameManager.Instance.GetItemBoostCard( GameManager.Instance.myTeamUseBoostItemInGame[BoosterItemIndex] );
			if( boost != null ){
				BoosterItemIcon_Sprite[i].gameObject.SetActive(true);
				BoosterItemIcon_Sprite[i].spriteName = boost.spriteName;
				i++;
			}
		}

		//부스터 랜덤아이템 아이콘 스프라이트 초기화
		for( int BoosterItemIndex = 0 ; BoosterItemIndex < GameManager.Instance.myTeamUseRandomItemInGame.Length ; ++BoosterItemIndex )
		{
			// Same packing as the booster icons, counted with j.
			BoosterRandomItemIcon_Sprite[BoosterItemIndex].gameObject.SetActive(false);
			GameManager.ItemBoostCard boost = GameManager.Instance.GetItemBoostCard( GameManager.Instance.myTeamUseRandomItemInGame[BoosterItemIndex] );
			if( boost != null ){
				BoosterRandomItemIcon_Sprite[j].gameObject.SetActive(true);
				BoosterRandomItemIcon_Sprite[j].spriteName = boost.spriteName;
				j++;
			}
		}


		//난이도별 터치범위 초기화
			TouchRange = new float[3];
			// Example: a table value of 50 with hitRangeUp 1.2 gives a touch range of 60.
			GameManager.MiniGameData data = GameManager.Instance.GetMiniGameDataTable(0);
			if(data != null){
				TouchRange[0] = data.touch_range[0] * BoostManager.hitRangeUp;
				TouchRange[1] = data.touch_range[1] * BoostManager.hitRangeUp;
				TouchRange[2] = data.touch_range[2] * BoostManager.hitRangeUp;
			}

		//레디카운트 UI 초기화
		if( StageReadyCountObject != null )
		{
			ReadyCountUI = StageReadyCountObject.GetComponent<MiniGame_UI_ReadyCount>();
			if( ReadyCountUI != null )
			{
				ReadyCountUI.Initialize(main);
			}
		}

		//키퍼의 UI 위치 조정
		float width = Screen.width / 1280.0f;
		float height = Screen.height / 720.0f;

		// The current position is scaled rather than a stored base, so each Initialize call
		// applies the factor again; z is forced to 0.
		KeeperUI.transform.localPosition = new Vector3(KeeperUI.transform.localPosition.x * width, KeeperUI.transform.localPosition.y * height, 0 );

		//터치 에어리어 위치값 초기화
		TouchAreaPosition = new Vector3[MiniGame.Instance.GetMaxTouchCount()];
		for( int iArea = 0 ; iArea < MiniGame.Instance.GetMaxTouchCount() ; ++iArea )
		{
			TouchAreaPosition[iArea] = MiniGame.Instance.GetBallMoveTargetPosition(iArea);
			Debug_Touche_Area[iArea].transform.localPosition = TouchAreaPosition[iArea];
		}

		// Hidden until UpdateCombo receives a positive count.
		ComboCount_Label.gameObject.SetActive( false );

		//터치 에어리어 생성
		if( TouchAreaOriginal != null )
		{
			// Both arrays are created only when a prefab is assigned; SetTouchAreaActive, Pause
			// and Resume index them without this check.
			TouchAreaUI = new GameObject[MiniGame.Instance.GetMaxTouchCount()];
			TouchAreaUIScript = new MiniGame_UI_TouchArea[MiniGame.Instance.GetMaxTouchCount()];

			for( int iArea = 0 ; iArea < MiniGame.Instance.GetMaxTouchCount() ; ++iArea )
			{
				//TouchArea 프리팹 생성
				TouchAreaUI[iArea] = Instantiate(TouchAreaOriginal) as GameObject;
				if( TouchAreaUI[iArea] != null )
				{
					//TouchArea 스크립트 보관
					TouchAreaUIScript[iArea] = TouchAreaUI[iArea].GetComponent<MiniGame_UI_TouchArea>();
					
					if( TouchAreaUIScript[iArea] != null )
					{
						// Each clone is initialized under the prefab's parent at its slot
						// position, and its x and y scale grow with hitRangeUp to match TouchRange
						// while z is set to 1.
						TouchAreaUIScript[iArea].Initialize(TouchAreaOriginal.transform.parent, TouchAreaPosition[iArea]);
						TouchAreaUI[iArea].transform.localScale = new Vector3(TouchAreaUI[iArea].transform.localScale.x * BoostManager.hitRangeUp,
																				TouchAreaUI[iArea].transform.localScale.y * BoostManager.hitRangeUp, 1);
					}
				}
			}
		}

		//FeverGauge UI 초기화
		UpdateFeverGauge(false);



		//Prefab 로드
		LoadPrefabs();



		//최고 점수 불러오기
		ResultPanelScript = Result_Panel.GetComponent<MiniGame_Result>();

		GameManager.MyFriendInfo info = null;
		// The best score label keeps its existing text when the current user is not in the friend
		// map.
		GameManager.Instance.myFriendMap.TryGetValue(KakaoManager.Instance.myUserId, out info);

		if( info != null )
			ScoreBest_Label.text = info.miniGamePoint.ToString();
	}



	//******************************************************
	//Desc : Load Prefabs
	//Param : -
	//Start : 130705
	//Update : 130705
	//******************************************************
	void LoadPrefabs()
	{
		//게이지 Fever Effect 생성
		FeverGauge_EF = Instantiate(Resource.Load<GameObject>(@"Graphic/Effect/Prefab/Fevergage_EF")) as GameObject;
		// Every effect is cloned once, parented, reset to unit scale and hidden; the Play and Show
		// methods below only reactivate and restart these same instances.
		FeverGauge_EF.transform.parent = transform;
		FeverGauge_EF.transform.localScale = Vector3.one;
		FeverGauge_EF.SetActive(false);

		//Ballon Touch Effect 
		FakeBallTouchEffect_Ballon = Instantiate(Resource.Load<GameObject>(@"Graphic/Effect/Prefab/Minigame_Obstruction_BallonSplash"), Vector3.zero, Quaternion.identity) as GameObject;
		// Parented to the panel so that moving FakeBallTouchEffect_Panel in PlayBallonTouchEffect
		// places the splash over the touched slot.
		FakeBallTouchEffect_Ballon.transform.parent = FakeBallTouchEffect_Panel.transform;
		FakeBallTouchEffect_Ballon.transform.localScale = Vector3.one;
		FakeBallTouchEffect_Ballon.SetActive(false);

		//Bomb Touch Effect 
		FakeBallTouchEffect_Bomb = Instantiate(Resource.Load<GameObject>(@"Graphic/Effect/Prefab/Minigame_Obstruction_Explosion"), Vector3.zero, Quaternion.identity) as GameObject;
		FakeBallTouchEffect_Bomb.transform.parent = transform;
		FakeBallTouchEffect_Bomb.transform.localScale = Vector3.one;
		FakeBallTouchEffect_Bomb.SetActive(false);

		//GameSet Effect
		GameSetObject = Instantiate(Resource.Load<GameObject>(@"Graphic/Effect/Prefab/Minigame_GameSet"), Vector3.zero, Quaternion.identity) as GameObject;
		GameSetObject.transform.parent = transform;
		GameSetObject.transform.localScale = Vector3.one;
		GameSetObject.SetActive(false);

		//FinalKick Effect
		Minigame_Finalkick = Instantiate(Resource.Load<GameObject>(@"Graphic/Effect/Prefab/Minigame_Finalkick"), Vector3.zero, Quaternion.identity) as GameObject;
		Minigame_Finalkick.transform.parent = transform;
		Minigame_Finalkick.transform.localScale = Vector3.one;
		Minigame_Finalkick.SetActive(false);

		//Bomb Effect
		Minigame_Obstruction_Explosion = Instantiate(Resource.Load<GameObject>(@"Graphic/Effect/Prefab/Minigame_Obstruction_Explosion"), Vector3.zero, Quaternion.identity) as GameObject;
		Minigame_Obstruction_Explosion.transform.parent = transform;
		Minigame_Obstruction_Explosion.transform.localScale = Vector3.one;
		Minigame_Obstruction_Explosion.SetActive(false);
	}



	//******************************************************
	//Desc : 스테이지 레디 시작
	//Param : -
	//Start : 130612
	//Update : 130612
	//****************************************************** 
	public void StageReady()
	{
		// Requires Initialize to have found a MiniGame_UI_ReadyCount on StageReadyCountObject;
		// otherwise ReadyCountUI is null here.
		ReadyCountUI.CountStart();
	}



	//******************************************************
	//Desc : 터치 에어리어 On/Off
	//Param : active - true : 생성, false : 제거
	//Start : 130612
	//Update : 130612
	//****************************************************** 
	public void SetTouchAreaActive(bool active)
	{
		for( int i = 0 ; i < MiniGame.Instance.GetMaxTouchCount() ; i++ ){
			TouchAreaUI[i].SetActive(active);
		}
	}



	//******************************************************
	//Desc : 터치 에어리어 사용중인지 확인
	//Param : targetIndex - 터치 에어리어 인덱스
	//Start : 130612
	//Update : 130612
	//****************************************************** 
	public bool IsUsingTouchArea( int targetIndex )
	{
		// Returns false for an out-of-range index or a slot with no script.
		if( 0 <= targetIndex && targetIndex < MiniGame.Instance.GetMaxTouchCount() )
			if( TouchAreaUIScript[targetIndex] != null )
				return TouchAreaUIScript[targetIndex].IsUsing();

		return false;
	}




	//******************************************************
	//Desc : 터치 에어리어 생성
	//Param : targetIndex - 터치 에어리어 인덱스
	//Start : 130612
	//Update : 130612
	//****************************************************** 
	public bool CreateTouchArea(float arrivalTime, int targetIndex, int ballIndex, int ballCount, int comboSuccessGroupCount, bool bLastTarget, bool isFakeBall, bool isFinishBall)
	{
		// Recorded before validation, so LastAreaEffectOff targets this index even if the area was
		// busy or out of range.
		LastTargetIndex = targetIndex;

		if( 0 <= targetIndex && targetIndex < MiniGame.Instance.GetMaxTouchCount() )
			if( TouchAreaUIScript[targetIndex] != null )
				if( TouchAreaUI[targetIndex] != null )
				{
					// A slot already in use rejects the request and the method returns false, so
					// at most one ball uses an area at a time.
					if( ! TouchAreaUIScript[targetIndex].IsUsing() )
					{
						TouchAreaUI[targetIndex].SetActive(true);

						GameManager.MiniGameData data = GameManager.Instance.GetMiniGameDataTable(0);

						// The stored slot position is passed in, so an area always starts where
						// Initialize placed it.
						TouchAreaUIScript[targetIndex].Start(arrivalTime, TouchAreaPosition[targetIndex], ballIndex, ballCount, targetIndex, comboSuccessGroupCount, bLastTarget, isFakeBall, isFinishBall);

						return true;
					}
				}

		return false;
	}



	//******************************************************
	//Desc : 에어리어 Color 정보 전부 리셋
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void ResetAllTouchAreaColor()
	{
		for( int i = 0 ; i < MiniGame.Instance.GetMaxTouchCount() ; i++ ){
			if( TouchAreaUIScript[i] != null )
				TouchAreaUIScript[i].ResetTouchAreaSpriteColor();
		}
	}



	//******************************************************
	//Desc : 터치 에어리어 에서 miss 판정 전부 복구
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void ResetAllTouchAreaCount( int missCount )
	{
		// missCount is forwarded unchanged to every slot that has a script.
		for( int i = 0 ; i < MiniGame.Instance.GetMaxTouchCount() ; i++ ){
			if( TouchAreaUIScript[i] != null )
				TouchAreaUIScript[i].ResetTouchAreaTargetCount(missCount);
		}
	}



	//******************************************************
	//Desc : 현재 사용중인 Touch Area의 개수를 읽어온다
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public int GetCurrentUsingTouchAreaCount()
	{
		int count = 0;

		// Counts slots whose script reports IsUsing; slots without a script are skipped.
		for( int i = 0 ; i < MiniGame.Instance.GetMaxTouchCount() ; i++ ){
			if( TouchAreaUIScript[i] != null )
				if( TouchAreaUIScript[i].IsUsing() )
					count++;
		}

		return count;
	}



	//******************************************************
	//Desc : Touch Area 를 벗어나는 Ball을 위한 효과를 제거한다
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void LastAreaEffectOff()
	{
		// Does nothing while LastTargetIndex is still -1 or outside the slot range.
		if( 0 <= LastTargetIndex && LastTargetIndex < MiniGame.Instance.GetMaxTouchCount() )
			if( TouchAreaUIScript[LastTargetIndex] != null )
				TouchAreaUIScript[LastTargetIndex].LastAreaEffectOff();
	}



	//******************************************************
	//Desc : Touch Area 터치 확인
	//Param : mousePosition - 마우스 좌표
	//				index - 터치한 에어리어 인덱스
	//				ballIndex - 사용중인 터치 에어리어의 Ball Index
	//				lastTarget - 마지막꺼인지 확인 (기존 골키퍼 처럼 깜빡임 효과를 줌)
	//Start : 130705
	//Update : 130705
	//******************************************************
	public bool CheckUISlotTouch(Vector2 mousePosition, ref int index, ref int ballIndex, ref bool lastTarget, ref int createCount)
	{
		// Scans by slot index and stops at the first in-use area that contains the position, so
		// with overlapping areas the lower index wins.
		for( int i = 0 ; i < TouchAreaUIScript.Length ; ++i )
		{
			if( TouchAreaUIScript[i] != null )
			{
				if( TouchAreaUIScript[i].IsUsing() )
				{
					if( TouchAreaUIScript[i].CheckTouchPosition(mousePosition) == true )
					{
						index = i;
						ballIndex = TouchAreaUIScript[i].GetBallIndexLookatMe();
						lastTarget = TouchAreaUIScript[i].IsLast();
						createCount = TouchAreaUIScript[i].GetCreateCount();
						return true;
					}
				}
			}
		}
		// On a miss only index and ballIndex are reset to -1; lastTarget and createCount keep the
		// caller's values.
		index = -1;
		ballIndex = -1;
		return false;
	}



	//******************************************************
	//Desc : Ball과 충돌했을때의 메시지 보임
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void ShootTouchMessage(int touchIndex, MiniGame_UI_TouchArea.TOUCH_AREA touchArea)
	{
		if( 0 <= touchIndex && touchIndex < MiniGame.Instance.GetMaxTouchCount() )
		{
			if( TouchAreaUIScript[touchIndex] != null )
			{
				// The message is shown only while the area is in use; calls for an idle area are
				// ignored.
				if( TouchAreaUIScript[touchIndex].IsUsing() )
				{
					TouchAreaUIScript[touchIndex].ShowTouchMessage(touchArea);
				}
			}
		}
	}



	//******************************************************
	//Desc : Ball과 충돌했을때의 Effect 보임
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void ShowTouchEffect(int touchIndex, MiniGame_UI_TouchArea.TOUCH_AREA touchArea, bool critical)
	{
		if( 0 <= touchIndex && touchIndex < MiniGame.Instance.GetMaxTouchCount() )
		{
			if( TouchAreaUIScript[touchIndex] != null )
			{
				if( TouchAreaUIScript[touchIndex].IsUsing() )
				{
					TouchAreaUIScript[touchIndex].ShowTouchEffect(touchArea, critical);
				}
			}
		}
	}



	//******************************************************
	//Desc : Perfect Time Effect 재생
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void PlayPerfectTimeEffect(int touchIndex)
	{
		if( 0 <= touchIndex && touchIndex < MiniGame.Instance.GetMaxTouchCount() )
		{
			// Unlike the message and effect calls, this does not require the area to be in use.
			if( TouchAreaUIScript[touchIndex] != null )
			{
				TouchAreaUIScript[touchIndex].PlayPerfectTimeEffect();
			}
		}
	}



	//******************************************************
	//Desc : Perfect Time Effect 정지
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void StopPerfectTimeEffect(int touchIndex)
	{
		if( 0 <= touchIndex && touchIndex < MiniGame.Instance.GetMaxTouchCount() )
		{
			if( TouchAreaUIScript[touchIndex] != null )
			{
				TouchAreaUIScript[touchIndex].StopPerfectTimeEffect();
			}
		}
	}


	public void PlayUpdateFeverGaugeEffect()
	{

	}



	//******************************************************
	//Desc : Game Set 출력
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void ShowGameOver()
	{
		SoundManager.Instance.PlaySound(1528, 0, 1, false, 0.0f );

		// Depends on LoadPrefabs having created the GameSet instance.
		GameSetObject.SetActive(true);
	}



	public void ShowFinalKick()
	{
		SoundManager.Instance.PlaySound(1527, 0, 1, false, 0.0f );

		// Depends on LoadPrefabs having created the final kick instance.
		Minigame_Finalkick.SetActive(true);
	}



	//******************************************************
	//Desc : 피버 게이지 업데이트
	//Param : 
	//Start : 130705
	//Update : 130711
	//******************************************************
	public void UpdateFeverGauge( bool up )
	{
		// Maps a fever value of 0 to 100 onto fill 0 to 1; 45 gives 0.45.
		FeverGuage_Sprite.fillAmount = (float)MiniGame.Instance.FeverValue.v / 100;

		//이펙트 처리
		if( up && FeverGauge_EF != null )
		{
			FeverGauge_EF.SetActive(true);
			
			Animation anim = FeverGauge_EF.GetComponent<Animation>();
			if( anim != null )
			{
				// Stopping first makes Play restart the clip from the beginning even if it is
				// already running.
				anim.Stop("Fevergage_EF");
				anim.Play("Fevergage_EF");
			}
		}
	}



	//******************************************************
	//Desc : 에너지바 Update
	//Param : 
	//Start : 130705
	//Update : 130711
	//******************************************************
	public void UpdatePlayerEnergy()
	{
		// Negative ratios are clamped to 0, but no upper clamp is applied. Example: 30 of 150 hp
		// gives 0.2, the label shows "20" and the warning plays because the fill is at most 0.2.
		float hp = (float)MiniGame.Instance.UserHp.v / MiniGame.Instance.GetUserMaxHp();

		if( hp < 0 ) hp = 0.0f;

		// The cast truncates, so 0.199 shows as "19".
		EnergyValue_Label.text = ((int)( hp * 100 )).ToString();
		EnergyBar_Sprite.fillAmount = hp;

		if( EnergyBar_Sprite.fillAmount <= 0.2f )
			PlayEnerygyBarWarningAnimation( true );
		else
			PlayEnerygyBarWarningAnimation( false );
	}



	//******************************************************
	//Desc : 키퍼의 에너지바 Update
	//Param : 
	//Start : 130705
	//Update : 130711
	//******************************************************
	public void UpdateKeeperEnergy()
	{
		// Fill is the keeper's current hp over max hp, with no clamping.
		KeepreEnergyBar_Sprite.fillAmount = (float)MiniGame.Instance.GetKeeperHp() / MiniGame.Instance.GetKeeperMaxHp();
	}



	//******************************************************
	//Desc : 콤보 Update
	//Param : 
	//Start : 130705
	//Update : 130711
	//******************************************************
	public void UpdateCombo(int combocount, bool Up)
	{
		// Zero and negative counts both take the fade-out branch.
		if( combocount > 0 )
		{
			ComboCount_Label.gameObject.SetActive(true);
			ComboCount_Label.text = combocount.ToString();

			ComboCountDown_Label.text = combocount.ToString();

			if( Up )
			{
				//이펙트 처리
				Animation anim = Combo_Panel.GetComponent<Animation>();
				if( anim != null )
				{
					anim.Stop("Combo_Panel");
					anim.Play("Combo_Panel");
				}

				// Background tiers: 1 to 10 uses BG01, 11 to 30 uses BG02, 31 and above uses BG03;
				// a combo of 15 picks BG02.
				if( combocount <= 10 ){
					ComboEffect_Sprite.spriteName = "02_Hit_HUD_Combo_BG01";
				}
				else if( 11 <= combocount && combocount <= 30 ){
					ComboEffect_Sprite.spriteName = "02_Hit_HUD_Combo_BG02";
				}
				else if( 31 <= combocount ){
					ComboEffect_Sprite.spriteName = "02_Hit_HUD_Combo_BG03";
				}

				anim = ComboEffect_Sprite.GetComponent<Animation>();
				if( anim != null )
				{
					anim.Stop("Combo_Panel_Effect_Sprite");
					anim.Play("Combo_Panel_Effect_Sprite");

					//알파처리
					anim.Stop("Combo_Panel_Effect_Sprite_Alpha");
					anim.Play("Combo_Panel_Effect_Sprite_Alpha");
				}
			}		
		}
		else
		{
			// Fading out is skipped when the combo was already zero, so repeated zero updates do
			// not replay the animation.
			if( PrevComboCount == 0 )
				return;

			Animation anim = Combo_Panel.GetComponent<Animation>();
			if( anim != null )
			{
				anim.Play("Combo_Panel_FadeOut");
			}
		}

		// Only reached when the count was positive or the previous count was nonzero.
		PrevComboCount = combocount;
	}



	//******************************************************
	//Desc : 점수 업데이트
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void UpdateScore(float score)
	{
		// The cast drops the fraction toward zero, so 99.9 shows "99".
		Score_Label.text = ((int)score).ToString();
	}



	//******************************************************
	//Desc : 게이지바 Glow 애니매이션 On/Off
	//Param : 
	//Start : 130705
	//Update : 130705
	//******************************************************
	public void PlayEnerygyBarWarningAnimation( bool play )
	{
		if( EnergyBar_Sprite != null )
		{
			Animation anim = EnergyBar_Sprite.GetComponent<Animation>();
			if( anim != null )
			{
				// Called on every energy update, so the glow runs while the bar is at or below 0.2
				// and stops once it rises above that.
				if( play )
					anim.Play("EnergyBar_Panel_Bar_Sprite");
				else
					anim.Stop("EnergyBar_Panel_Bar_Sprite");
			}
		}
	}



	//******************************************************
	//Desc : 볼룬 터치이펙트 재생
	//Param : 
	//Start : 130709
	//Update : 130709
	//******************************************************
	public void PlayBallonTouchEffect( int targetIndex )
	{
		FakeBallTouchEffect_Ballon.SetActive(true);
		
		Animation anim = FakeBallTouchEffect_Ballon.GetComponent<Animation>();
		if( anim != null )
		{
			anim.Stop("Minigame_Obstruction_BallonSplash");
			// The panel moves between Stop and Play so the restarted splash appears at the target
			// slot; targetIndex is used without a range check.
			FakeBallTouchEffect_Panel.transform.localPosition = TouchAreaPosition[targetIndex];
			anim.Play("Minigame_Obstruction_BallonSplash");
		}
	}



	//******************************************************
	//Desc : 폭탄 터치이펙트 재생
	//Param : 
	//Start : 130709
	//Update : 130709
	//******************************************************
	public void PlayerBombTouchEffect()
	{
		// Plays at a fixed location; no slot position is applied.
		Minigame_Obstruction_Explosion.SetActive(true);

		Animation anim = Minigame_Obstruction_Explosion.GetComponent<Animation>();
		if( anim != null )
		{
			anim.Stop("Minigame_Obstruction_Explosion");
			anim.Play("Minigame_Obstruction_Explosion");
		}
	}



	//Pause
	public void Pause()
	{
		// Every entry is dereferenced, so all slots must have a script.
		foreach( MiniGame_UI_TouchArea each in TouchAreaUIScript )
		{
			each.Pause();
		}
	}



	//Resume
	public void Resume()
	{
		foreach( MiniGame_UI_TouchArea each in TouchAreaUIScript )
		{
			// Mirrors Pause over the same slots, with the same requirement that no entry is null.
			each.Resume();
		}
	}
}
