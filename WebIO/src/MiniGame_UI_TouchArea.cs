/*
 * Drives one touch target of a timing minigame. Initialize runs once: it sizes the guide rings
 * from minigame table 0 and instantiates five effect objects as children. Start then arms the
 * target for one ball, starting a tween that shrinks the timing ring and a timer set to the ball's
 * arrival time. Update calls TimeOut once the ball is more than 0.1 s late; TimeOut hides the
 * target and reports a miss to MiniGame unless CheckTouchPosition already registered a hit. Pause
 * and Resume freeze the timers, the tween and the active effect animations.
 */
using UnityEngine;



public class MiniGame_UI_TouchArea : MonoBehaviour {

	private bool bStart;			// 미니게임 시작여부
	private SecurityFloat BallArrivalTime = new SecurityFloat(0);	// 준비 -> 차는 지점으로 오는 시간
	private SecurityFloat StartTime = new SecurityFloat(0);		// 터치되야 하는 시각
	/// <summary>
	/// Ring scale that TimeOut restores; Initialize multiplies it by MiniGame's horizontal
	/// resolution factor.
	/// </summary>
	private float TimingSpriteMaxScale = 200.0f;	// 터치 원 크기
	private SecurityFloat CheckTime = new SecurityFloat(0);		// 터치시도 성공시각
	public UnityEngine.GameObject TouchAreaSprite_0;
	public UnityEngine.GameObject TouchAreaSprite_1;
	public UnityEngine.GameObject TouchAreaSprite_2;
	public UnityEngine.GameObject TouchAreaSprite_3;
	public UnityEngine.GameObject TouchAreaSprite_4;
	public UnityEngine.GameObject TouchTimingSprite;
	public UnityEngine.GameObject TouchMessage;
	public Vector3 TouchTimingPosition = Vector3.zero;
	private static string[] TouchAreaSpriteName = {
		"pointer_circle_LV1",
		"pointer_circle_LV2",
		"pointer_circle_LV3",
		"pointer_circle_LV4",
		"pointer_circle_LV5",
		"pointer_circle_LV6"
	};

	private GameObject LastAreaEffect;
	private GameObject GoodEffect;
	private GameObject PerfectEffect;
	private GameObject CriticalEffect;
	private GameObject FeverAreaEffect;

	/// <summary>
	/// Holds the five instantiated effects so Pause and Resume can walk them.
	/// </summary>
	private GameObject[] Effects;

	public enum TOUCH_AREA {
		TOUCH_NONE = 0,
		TOUCH_MISS,
		TOUCH_BAD,
		TOUCH_GOOD,
		TOUCH_GREAT,
		TOUCH_PERFECT,
	}

	private SecurityInt BallIndexLookatMe = new SecurityInt (0);		// 나에게 오는 공의 인덱스 값
	public UILabel TestCounter = null;
	private SecurityInt MyIndex = new SecurityInt (-1);				// 나의 Touch_Area 인덱스
	/// <summary>
	/// Target count shown in TestCounter and passed to MiniGame.TouchMiss;
	/// ResetTouchAreaTargetCount keeps it at 1 or more.
	/// </summary>
	private SecurityInt CreateCount = new SecurityInt (0);
	private bool bTimingChecked;						// 성공하면 성공, 시간이 넘어가면 실패 (true 면 둘중 하나는 확실히 끝낫다는 표시)
	// Data
	private GameManager.MiniGameData tableData;
	bool bPerfectTimeEffectPlaying;

	public bool bTouchAreaGuide = false;
	public float TouchTimingModifyValue = 0.0f;


	bool bFakeBallIsComming;
	bool bFinishBallIsComming;
	bool bLastTouchArea;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// While paused, StartTime and CheckTime advance by each frame's delta, so Time.time minus each
	/// stays fixed and neither timeout fires; 0.3 s elapsed before a 2 s pause is still 0.3 s after
	/// it.
	/// </summary>
	void Update () {
		if (bPause) {
			float deltaTime = Time.deltaTime;
			if (bStart)
				StartTime.v += deltaTime;
			if (bTimingChecked)
				CheckTime.v += deltaTime;
			return;
		}

		// Fires when the ball is more than 0.1 s past BallArrivalTime; TimeOut clears bStart, so
		// this runs once per Start.
		if (bStart && Time.time - StartTime.v > BallArrivalTime.v + 0.1f)
			TimeOut();

		if (bTimingChecked && Time.time - CheckTime.v > 0.5f)
			TouchMessage.SetActive(false);
	}

	bool bPause = false;

	public void Initialize(Transform parentTransform, Vector3 position) {
		bStart = false;
		BallIndexLookatMe.v = -1;
		transform.parent = parentTransform;
		transform.localScale = new Vector3 (1, 1, 1);

		TimingSpriteMaxScale *= MiniGame.Instance.ResX.v;
		// 나의 게임 데이터
		this.tableData = GameManager.Instance.GetMiniGameDataTable (0);
		// 터치 타이밍 범위 ( 마지막 범위가 제일 클 수 있음 )
		TouchAreaSprite_1.transform.localScale = new UnityEngine.Vector3(this.tableData.touch_range[2],this.tableData.touch_range[2],1.0f);
		TouchAreaSprite_2.transform.localScale = new UnityEngine.Vector3(this.tableData.touch_range[1],this.tableData.touch_range[1],1.0f);
		TouchAreaSprite_3.transform.localScale = new UnityEngine.Vector3(this.tableData.touch_range[0],this.tableData.touch_range[0],1.0f);
		// The guide rings are offset along x by TouchTimingModifyValue; Start reapplies this
		// offset, so SetTouchTimingUp and SetTouchTimingDown take effect on the next ball.
		TouchAreaSprite_1.transform.localPosition = new Vector3(TouchTimingModifyValue, 0 , 0);
		TouchAreaSprite_2.transform.localPosition = new Vector3(TouchTimingModifyValue, 0, 0);
		TouchAreaSprite_3.transform.localPosition = new Vector3(TouchTimingModifyValue, 0, 0);

		// Each effect prefab is loaded and instantiated under this object, on its layer, at the
		// local origin and unit scale, and starts hidden.
		LastAreaEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Minigame_Lastshot_EF");
		LastAreaEffect = GameObject.Instantiate(LastAreaEffect) as GameObject;
		LastAreaEffect.layer = gameObject.layer;
		LastAreaEffect.transform.parent = this.transform;
		LastAreaEffect.transform.localPosition = Vector3.zero;
		LastAreaEffect.transform.localScale = Vector3.one;
		LastAreaEffect.SetActive(false);

		GoodEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Kicker_Good_EF");
		GoodEffect = GameObject.Instantiate(GoodEffect) as GameObject;
		GoodEffect.layer = gameObject.layer;
		GoodEffect.transform.parent = this.transform;
		GoodEffect.transform.localPosition = Vector3.zero;
		GoodEffect.transform.localScale = Vector3.one;
		GoodEffect.SetActive(false);

		PerfectEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Kicker_Perfect_EF");
		PerfectEffect = GameObject.Instantiate(PerfectEffect) as GameObject;
		PerfectEffect.layer = gameObject.layer;
		PerfectEffect.transform.parent = this.transform;
		PerfectEffect.transform.localPosition = Vector3.zero;
		PerfectEffect.transform.localScale = Vector3.one;
		PerfectEffect.SetActive(false);

		CriticalEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Kicker_Criticle_EF");
		CriticalEffect = GameObject.Instantiate(CriticalEffect) as GameObject;
		CriticalEffect.layer = gameObject.layer;
		CriticalEffect.transform.parent = this.transform;
		CriticalEffect.transform.localPosition = Vector3.zero;
		CriticalEffect.transform.localScale = Vector3.one;
		CriticalEffect.SetActive(false);

		FeverAreaEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Minigame_Fevertimeshot_EF");
		FeverAreaEffect = GameObject.Instantiate(FeverAreaEffect) as GameObject;
		FeverAreaEffect.layer = gameObject.layer;
		FeverAreaEffect.transform.parent = this.transform;
		FeverAreaEffect.transform.localPosition = Vector3.zero;
		FeverAreaEffect.transform.localScale = Vector3.one;
		FeverAreaEffect.SetActive(false);

		Effects = new GameObject[]{
			LastAreaEffect,
			GoodEffect,
			PerfectEffect,
			CriticalEffect,
			FeverAreaEffect
		};
	}

	/// <summary>
	/// Arms the target for one ball. time is the seconds until the ball arrives, ballCount is the
	/// number shown in the counter, and comboSuccessGroupCount picks the area sprite.
	/// </summary>
	public void Start (float time, Vector3 position, int ballIndexLookatMe, int ballCount, int myIndex, int comboSuccessGroupCount, bool bLastTarget, bool isFakeBall, bool isFinishBall) {
		bFakeBallIsComming = isFakeBall;
		bFinishBallIsComming = isFinishBall;
		bLastTouchArea = bLastTarget;

		CreateCount.v = ballCount;
		CriticalEffect.SetActive(false);
		GoodEffect.SetActive(false);
		PerfectEffect.SetActive(false);
		LastAreaEffect.SetActive(false);
		FeverAreaEffect.SetActive(false);
		
        TestCounter.gameObject.SetActive(true);
        TouchAreaSprite_0.SetActive(true);
		// The three timing guide rings appear only when bTouchAreaGuide is set; TimeOut hides them
		// again.
		if(bTouchAreaGuide)
		{
			TouchAreaSprite_1.SetActive(true);
			TouchAreaSprite_2.SetActive(true);
			TouchAreaSprite_3.SetActive(true);
		}
		TouchTimingSprite.SetActive(true);
		transform.localPosition = new Vector3(position.x, position.y, 100.0f);
		TouchAreaSprite_1.transform.localPosition = new Vector3(TouchTimingModifyValue, 0 , 0);
		TouchAreaSprite_2.transform.localPosition = new Vector3(TouchTimingModifyValue, 0, 0);
		TouchAreaSprite_3.transform.localPosition = new Vector3(TouchTimingModifyValue, 0, 0);
		BallArrivalTime.v = time;
		StartTime.v = Time.time;
		bStart = true;
		BallIndexLookatMe.v = ballIndexLookatMe;
        // In fever time the counter wraps at GetMaxTouchCount and shows the max instead of 0: with
        // a max of 5, ballCount 7 shows 2, 10 shows 5 and 3 shows 3.
        if (MiniGame.Instance.bFeverTimeStart)
        {
            if (ballCount > MiniGame.Instance.GetMaxTouchCount())
            {
                TestCounter.text = (ballCount % MiniGame.Instance.GetMaxTouchCount()).ToString();
            }
            else
            {
                TestCounter.text = ballCount.ToString();
            }
            if (ballCount % MiniGame.Instance.GetMaxTouchCount() == 0)
            {
                TestCounter.text = MiniGame.Instance.GetMaxTouchCount().ToString();
            }
        }
        else
        {
            TestCounter.text = ballCount.ToString();
        }

		MyIndex.v = myIndex;

		// The timing ring shrinks linearly to 135 over at most 1.5 s, after a delay of time - 1.5;
		// with time 2.0 it waits 0.5 s, then runs 1.5 s and reaches 135 when the ball arrives.
		object[] param = new object[]{
			"easetype", "linear", 
			"scale", new Vector3(135,135,1),
			"time", Mathf.Min(time, 1.5f),
			"delay", time-1.5f,
        };
        iTween.ScaleTo(TouchTimingSprite,iTween.Hash(param));
		this.bTimingChecked = false;
		UISprite sprite = this.TouchAreaSprite_0.GetComponent<UISprite>();
		if(sprite != null)
		{
			if(bLastTarget)
				LastAreaEffect.SetActive(true);
			if(MiniGame.Instance.bFeverTimeStart)
				FeverAreaEffect.SetActive(true);

			// Counts at or above MaxComboSuccessGroupCount are clamped to its last level before
			// indexing TouchAreaSpriteName.
			if (comboSuccessGroupCount >= MiniGame.Instance.MaxComboSuccessGroupCount.v)
				comboSuccessGroupCount = MiniGame.Instance.MaxComboSuccessGroupCount.v - 1;

			sprite.spriteName = TouchAreaSpriteName[comboSuccessGroupCount];
		}
    }

	public void ResetTouchAreaSpriteColor() {
		UISprite sprite = this.TouchAreaSprite_0.GetComponent<UISprite>();
		if(sprite != null)
		sprite.spriteName = TouchAreaSpriteName[0];
	}

	/// <summary>
	/// Acts only while the target is armed; CreateCount 3 with missCount 5 becomes 1, not -2.
	/// </summary>
	public void ResetTouchAreaTargetCount(int missCount) {
		if (IsUsing ()) {
			CreateCount.v -= missCount;
			if(CreateCount.v < 1)		CreateCount.v = 1;
			TestCounter.text = CreateCount.v.ToString();
		}
	}

	/// <summary>
	/// Moves the guide ring offset one unit right; the next Start applies it.
	/// </summary>
	public void SetTouchTimingUp()
	{
		TouchTimingModifyValue += 1.0f;
	}

	public void SetTouchTimingDown()
	{
		TouchTimingModifyValue -= 1.0f;
	}

	/// <summary>
	/// The flag is set only when an Animation component exists; it stops repeated calls from
	/// restarting the clip until StopPerfectTimeEffect.
	/// </summary>
	public void PlayPerfectTimeEffect() {
		if(bPerfectTimeEffectPlaying)
			return;

		Animation LastAreaEffectAnimation = LastAreaEffect.GetComponent<Animation>();
		if(LastAreaEffectAnimation != null) {
			LastAreaEffectAnimation.Play("Push_LastAreaEffect");
			bPerfectTimeEffectPlaying = true;
		}
	}
	public void StopPerfectTimeEffect() {
		bPerfectTimeEffectPlaying = false;
		Animation LastAreaEffectAnimation = LastAreaEffect.GetComponent<Animation>();
		if(LastAreaEffectAnimation != null) {
			LastAreaEffectAnimation.Stop("Push_LastAreaEffect");
		}
	}
    public void TimeOut()
    {
        // Stopping the tween and restoring the ring to TimingSpriteMaxScale means the next Start's
        // tween shrinks it from full size.
        iTween.Stop(TouchTimingSprite);
        TouchTimingSprite.transform.localScale = new Vector3(TimingSpriteMaxScale, TimingSpriteMaxScale, 1);
        StartTime.v = 0.0f;
        bStart = false;
        
        TestCounter.gameObject.SetActive(false);
        TouchAreaSprite_0.SetActive(false);
		TouchAreaSprite_1.SetActive(false);
		TouchAreaSprite_2.SetActive(false);
		TouchAreaSprite_3.SetActive(false);
		TouchTimingSprite.SetActive(false);

		// A hit has already set bTimingChecked in CheckTouchPosition, so only an untouched target
		// is reported. The miss text is skipped for fake balls and in fever time, but
		// MiniGame.TouchMiss is still called, and CheckTime starts Update's 0.5 s message timeout.
		if (!bTimingChecked)
		{
			bTimingChecked = true;
			if(!bFakeBallIsComming && !MiniGame.Instance.bFeverTimeStart)
				ShowTouchMessage (TOUCH_AREA.TOUCH_MISS);
			CheckTime.v = Time.time;
			MiniGame.Instance.TouchMiss(MyIndex.v, bFakeBallIsComming, bFinishBallIsComming, CreateCount.v);
		}
	}
	
	// 활성화 되어있는 것들 모양 초기화
	private void EtcClear()
	{
		this.TouchMessage.SetActive(false);
	}
	
	public bool IsUsing()
	{
		return bStart;
	}

	/// <summary>
	/// Returns true at most once per armed ball: a tap counts when its distance from this target is
	/// under half of TouchAreaSprite_0's x scale. CheckTime is stamped even when the tap misses.
	/// </summary>
	public bool CheckTouchPosition(Vector2 mousePosition)
	{
		if (bTimingChecked)
			return false;

		float TargetRadius = this.TouchAreaSprite_0.transform.localScale.x/2;
		// Screen pixels become UI units by moving the origin to the screen centre and dividing by
		// MiniGame's resolution factors; on a 1280-wide screen with ResX 2, x 840 maps to (840 -
		// 640) / 2 = 100.
		Vector2 MousePositionTemp = new Vector2((mousePosition.x - Screen.width/2) / MiniGame.Instance.ResX.v, (mousePosition.y - Screen.height/2) / MiniGame.Instance.ResY.v);
		float TouchDistance = Vector2.Distance(MousePositionTemp, new Vector2(transform.localPosition.x, transform.localPosition.y));
		
		CheckTime.v = Time.time;
		
		if (TouchDistance < TargetRadius)
		{
			// Stopping the tween freezes the ring at its current scale, and bTimingChecked blocks
			// further hits and the miss report in TimeOut.
			bTimingChecked = true;
			LastAreaEffect.SetActive(false);
			iTween.Stop(TouchTimingSprite);
			return true;
		}
        
		return false;
	}
	
	/// <summary>
	/// TOUCH_MISS reuses the BAD text; TOUCH_NONE keeps whatever sprite was shown last.
	/// </summary>
	public void ShowTouchMessage(TOUCH_AREA touchArea)
	{
		TouchMessage.SetActive(true);
		UISprite sprite = TouchMessage.GetComponent<UISprite>();

		if(sprite != null)
		{
			sprite.gameObject.SetActive(true);
			if(touchArea == TOUCH_AREA.TOUCH_BAD)
				sprite.spriteName = "01_IngameHUD_hitText_BAD";
			else if(touchArea == TOUCH_AREA.TOUCH_GOOD)
				sprite.spriteName = "01_IngameHUD_hitText_GOOD";
			else if(touchArea == TOUCH_AREA.TOUCH_GREAT)
				sprite.spriteName = "01_IngameHUD_hitText_GREAT";
			else if(touchArea == TOUCH_AREA.TOUCH_PERFECT)
				sprite.spriteName = "01_IngameHUD_hitText_PERFECT";
			else if(touchArea == TOUCH_AREA.TOUCH_MISS)
				sprite.spriteName = "01_IngameHUD_hitText_BAD";
			sprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// A critical GOOD, GREAT or PERFECT plays only the critical effect. Otherwise GREAT reuses the
	/// good effect, and BAD, MISS and NONE play nothing.
	/// </summary>
	public void ShowTouchEffect(TOUCH_AREA touchArea, bool critical) {
		if (touchArea == TOUCH_AREA.TOUCH_GOOD ||
			touchArea == TOUCH_AREA.TOUCH_GREAT ||
			touchArea == TOUCH_AREA.TOUCH_PERFECT) {
			if(critical) {
				CriticalEffect.SetActive(true);
				Animation anim = CriticalEffect.GetComponent<Animation>();
				if(anim != null) {
					anim.Play("Kicker_Criticle_EF");
				}
				return;
			}
		}

		if (touchArea == TOUCH_AREA.TOUCH_GOOD) {
			GoodEffect.SetActive(true);
			Animation anim = GoodEffect.GetComponent<Animation>();
			if(anim != null) {
				anim.Play("Kicker_Good_EF");
			}
		} else if (touchArea == TOUCH_AREA.TOUCH_GREAT) {
			GoodEffect.SetActive(true);
			Animation anim = GoodEffect.GetComponent<Animation>();
			if(anim != null) {
				anim.Play("Kicker_Good_EF");
			}
		} else if (touchArea == TOUCH_AREA.TOUCH_PERFECT) {
			PerfectEffect.SetActive(true);
			Animation anim = PerfectEffect.GetComponent<Animation>();
			if(anim != null) {
				anim.Play("Kicker_Perfect_EF");
			}
		}
	}
	
	public int GetBallIndexLookatMe()
	{
		return BallIndexLookatMe.v;
	}
	
	public void LastAreaEffectOff()
	{
		LastAreaEffect.SetActive(false);
	}

	public bool IsLast() {
		return bLastTouchArea;
	}

	public int GetCreateCount() {
		return CreateCount.v;
	}

	/// <summary>
	/// Repeated calls do nothing until Resume. Only effects active at this moment are frozen, by
	/// setting every AnimationState speed to 0; Resume restores speed 1 on the effects active when
	/// it runs.
	/// </summary>
	public void Pause() {
		if (bPause == false) {
			bPause = true;
			iTween.Pause(TouchTimingSprite);

			foreach (var item in Effects) {
				if (item.activeSelf) {
					Animation ani = item.animation;
					foreach (AnimationState state in ani) {
						state.speed = 0;
					}
				}
			}
		}
	}
	
	public void Resume() {
		if (bPause == true) {
			bPause = false;
			iTween.Resume(TouchTimingSprite);

			foreach (var item in Effects) {
				if (item.activeSelf) {
					Animation ani = item.animation;
					foreach (AnimationState state in ani) {
						state.speed = 1;
					}
				}
			}
		}
	}
}
