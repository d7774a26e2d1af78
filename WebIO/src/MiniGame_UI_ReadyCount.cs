using UnityEngine;

/// <summary>
/// Ready countdown for stage 1. Later stages skip the count and start after the completion delay.
/// </summary>
public class MiniGame_UI_ReadyCount : MonoBehaviour {

	//******************************************************
	//Desc : 변수
	//Param : 
	//Start : 130529
	//Update : 130703
	//****************************************************** 
	bool					bStart;						//ReadyCount 시작
	bool					CountComplete;				//ReadyCount 완료
	
	float					CountElapsedTime;			//ReadyCount 경과시간
	float					CountCompletedTime;			//ReadyCount 완료시간

	MiniGame				Main;								//MiniGame 스크립트

	//130703 - 텍스쳐 스프라이트 변경
	UISprite				sprite;


	int					Counted;



	//******************************************************
	//Desc : 초기화 / 갱신
	//Start : 130529
	//Update : 130703
	//****************************************************** 

	void Awake()
	{
		sprite = GetComponent<UISprite>();
	}


	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// For later stages, completion is immediate. CountCompletedTime is still 0, so the 0.5 s
		// wait passes at once for any Time.time above 0.5.
		if( bStart && Main.StageCount.v > 1 )
		{
			CountComplete = true;
		}

		if( bStart && Main.StageCount.v == 1 )
		{
			// Steps fire once each: 3 at 0 s, 2 at 1 s, 1 at 2 s, start at 3 s. Counted stops
			// repeats inside each one-second window.
			if( CountElapsedTime == 0.0f && Counted == 0 )
			{
				sprite.spriteName = "IngameETC_03";
				sprite.MakePixelPerfect();
				Counted++;

				SoundManager.Instance.PlaySound(1523, 0, 1, false, 0.0f );
			}
			else if( CountElapsedTime >= 1.0f && CountElapsedTime < 2.0f && Counted == 1 )
			{
				sprite.spriteName = "IngameETC_02";
				sprite.MakePixelPerfect();
				Counted++;

				SoundManager.Instance.PlaySound(1524, 0, 1, false, 0.0f );
			}
			else if( CountElapsedTime >= 2.0f && CountElapsedTime < 3.0f && Counted == 2 )
			{
				sprite.spriteName = "IngameETC_01";
				sprite.MakePixelPerfect();
				Counted++;

				SoundManager.Instance.PlaySound(1525, 0, 1, false, 0.0f );
			}
			else if( CountElapsedTime >= 3.0f )
			{
				sprite.spriteName = "StartMessage";
				CountCompletedTime = Time.time;
				bStart = false;
				CountComplete = true;

				SoundManager.Instance.PlaySound(1526, 0, 1, false, 0.0f );
			}

			// Added after the checks, so the first frame sees exactly 0 and shows the first step.
			CountElapsedTime += Time.deltaTime;
		}

		//완료후 0.5초만큼 기다리다가 UI 제거
		if( CountComplete && Time.time - CountCompletedTime > 0.5f )
		{
			sprite.enabled = false;

			bStart = false;
			CountComplete = false;
			Main.StageStart();
		}
	}



	//******************************************************
	//Desc : UI 관련 초기화
	//Param : main - 미니게임 Main 스크립트
	//Start : 130529
	//Update : 130703
	//****************************************************** 
	public void Initialize( MiniGame main )
	{
		// Must be called before the first Update; Main is dereferenced every frame.
		Main = main;
	}



	//******************************************************
	//Desc : 레디카운트 시작
	//Param -
	//Start : 130529
	//Update : 130703
	//****************************************************** 
	public void CountStart()
	{
		sprite.enabled = true;
		bStart = true;
		CountComplete = false;

		CountElapsedTime = 0.0f;
		CountCompletedTime = 0.0f;
	}
}
