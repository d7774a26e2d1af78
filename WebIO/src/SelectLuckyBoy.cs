/*
 * Runs the pre-kickoff roulette: it scrolls the own team's 11 player cards, stops on the player at
 * myLuckyBoyIndex, marks that player on the minimap, and starts the first half. Awake builds the
 * card objects once. Initialize either skips straight to kickoff for certain tutorial states, or
 * resets the sequence and schedules the spin after a ready delay. Update then steps through its
 * flags in order: spin, fade the other cards, drop the chosen card, spawn the minimap effect and
 * mark, and after a wait start the first half and deactivate.
 */
using UnityEngine;

public class SelectLuckyBoy : MonoBehaviour {

	public UIPanel LuckyBoyRoulettePanel;
	public UISprite RouletteBackSprite0;
	public UISprite RouletteBackSprite1;
	public UISprite RouletteCardBoarder;	
	public UISprite LeftShadow;
	public UISprite RightShadow;
	
	public GameObject cardParentObj;
	
	Vector3[] RouletteCardPosition;
	CardBase[] RouletteCardBase;
    int[] PlayerCardIndex = new int[11];
	GameObject minimapCamera;
	GameObject playerAndBallObj;

    private bool bRouletteStop = false;
	private bool bFadeOutStart = false;
    private float FadeOutAlpha = 1.0f;
	
	private bool bSelected = false;
	private bool bShowLyckyLight = false;
	private bool bKickOff = false;
	private float KickOffTime = 0.0f;
	
	private float SelectedElapsedTime = 0.0f;

    /// <summary>
    /// Wait before the spin begins: 2 seconds, or in single mode at least 3 seconds or the ready
    /// announcement's length.
    /// </summary>
    float rouletteReadyTime = 2.0f;
	float rouletteStartTime = 0;
	float rouletteMoveLength = 0;
	
	private int luckyboyCount;
	private float cardOffsetX = 188;
	
	private bool bWaitHide = false;
	
	/// <summary>
	/// Last card step seen by UpdateRoulette; -1 stops a tick sound on the first frame.
	/// </summary>
	int curMoveRouletteIndex = -1;
	
	private GameObject LuckyBoyMiniMapEffect;

    private void Awake()
    {
        // Eleven cards at 0.6 scale under cardParentObj, which must be assigned before Awake; they
        // stay hidden until Initialize fills them.
        RouletteCardBase = new CardBase[11];
        GameObject o = Resource.Load<GameObject>("Prefabs/CardBaseObject");
        for (int i = 0; i < 11; ++i)
        {
            GameObject a = GameObject.Instantiate(o, Vector3.zero, Quaternion.identity) as GameObject;
            RouletteCardBase[i] = a.GetComponent<CardBase>();
            RouletteCardBase[i].gameObject.name = "RuletteCard_" + i;
            RouletteCardBase[i].gameObject.transform.parent = cardParentObj.transform;
            RouletteCardBase[i].gameObject.transform.localPosition = Vector3.zero;
            RouletteCardBase[i].gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
            RouletteCardBase[i].gameObject.transform.localRotation = Quaternion.identity;
            RouletteCardBase[i].gameObject.SetActive(false);
        }
    }

    private void Start()
    {
		minimapCamera = GameObject.Find("MinimapCamera");
		playerAndBallObj = GameObject.Find("Player_And_Ball");
	}

    public void Initialize()
    {

		//check fastload tutorial
		bool bFastLoad = false;
		// Single mode outside special games with any listed tutorial property above zero, or
		// battle mode in either battle-league tutorial, skips the roulette entirely.
		if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && GameManager.Instance.specialModeGame == false)
		{
			if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) > 0)
			{
				bFastLoad = true;
			}
			else if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) > 0)
			{
				bFastLoad = true;
			}
			else if (TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0)
			{
				bFastLoad = true;
			}
		}
		
		if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			if (TutorialManager.Instance.category == Tutorial.Category.BATTLE_LEAGUE || TutorialManager.Instance.category == Tutorial.Category.BATTLE_LEAGUE2)
			{
				bFastLoad = true;
			}
		}
		
		if (bFastLoad)
		{
			GameManager.Instance.m_MiniMapPlay.StartFirstHalf(true);
			EventManager.Instance.Referee(null, null, EventManager.Type2.GAMESTART);

            if (GameManager.Instance.zoomCameraController != null)
            {
                GameManager.Instance.zoomCameraController.UnSetLuckyBoyEvent();
            }


            this.gameObject.SetActive(false);
            
			
			
			return;
		}
		
		
        if (GameManager.Instance.zoomCameraController != null)
        {
            GameManager.Instance.zoomCameraController.SetLuckyBoyEvent();
        }

        bRouletteStop = false;
		bSelected = false;
		bShowLyckyLight = false;
		bKickOff = false;
		KickOffTime = 0;
		SelectedElapsedTime = 0;
		bFadeOutStart = false;
		rouletteMoveLength = 0;
		curMoveRouletteIndex = -1;
		
		// Card i is built from slot i of gamePlayMyTeamCardList, so it matches minimap player i,
		// which is the index myLuckyBoyIndex picks.
		for (int i = 0; i < 11; ++i)
        {
            int teamIndex = GameManager.Instance.myTeamUniformIndex.v;
            int cardIndex = GameManager.Instance.gamePlayMyTeamCardList[i].index;
            int cardLevel = GameManager.Instance.gamePlayMyTeamCardList[i].level;
            int cardCondition = GameManager.Instance.gamePlayMyTeamCardList[i].condition;

            RouletteCardBase[i].MakePlayerCard(cardIndex, cardLevel, cardCondition, teamIndex,false,0,0);
			RouletteCardBase[i].allChildAlpha = 1.0f;
			RouletteCardBase[i].gameObject.SetActive(true);

        }

		// Two full laps of 11 plus the lucky index, so the spin ends with that card centered.
		luckyboyCount = GameManager.Instance.myLuckyBoyIndex + 22;
		if (LuckyBoyMiniMapEffect != null)
		{
			LuckyBoyMiniMapEffect.SetActive(true);
		}
		
		
		if (LuckyBoyRoulettePanel != null)
		{
			LuckyBoyRoulettePanel.gameObject.SetActive( true );			
		}
		
		LuckyBoyRoulettePanel.alpha = 1.0f;
		RouletteBackSprite0.alpha = 1.0f;
		RouletteBackSprite1.alpha = 1.0f;

        if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
        {
            rouletteReadyTime = Mathf.Max(3.0f, AnnounceMentSoundPlayer.GetMentTime(AnnounceMentSoundPlayer.AnnounceMentType.READY_GAME));
        }

        // Until this time Update passes 0 to UpdateRoulette, so the cards hold their start layout,
        // with card 0 centered.
        rouletteStartTime = MTime.time + rouletteReadyTime;

        UpdateRoulette (0.0f);
		
	}
	
	void Update()
	{
        if (bWaitHide)
        {
            if (TimeLineDock.Instance.bAnnounceOn == true)
            {
            }
            else
            {
                this.gameObject.SetActive(false);
                return;
            }
        }


		if ( bRouletteStop == false )
        {
			UpdateRoulette (MTime.time>= rouletteStartTime ? (MTime.time - rouletteStartTime) : 0.0f);
		}
		
		int luckyboyIndex = GameManager.Instance.myLuckyBoyIndex;
		// Alpha falls by the frame time, so the fade lasts about one second and the chosen card
		// stays opaque. At zero the other cards and roulette graphics are turned off, the
		// announcement plays, and SelectedElapsedTime restarts.
		if (bFadeOutStart)
		{
			if (FadeOutAlpha > 0.0f) 
			{
				FadeOutAlpha -= MTime.deltaTime;
				RouletteBackSprite0.alpha = FadeOutAlpha;
				RouletteBackSprite1.alpha = FadeOutAlpha;
				
				for(int i= 0; i < 11; i++)
				{
					
					if (i != luckyboyIndex)
					{
						RouletteCardBase[i].allChildAlpha = FadeOutAlpha;
					}
				}
				
			}
			else 
			{
				bSelected = true;
				bFadeOutStart = false;
				SelectedElapsedTime = 0;
				
				RouletteBackSprite0.gameObject.SetActive(false);
				RouletteBackSprite1.gameObject.SetActive(false);
				RouletteCardBoarder.gameObject.SetActive(false);
				
				for(int i= 0; i < 11; i++)
				{
					
					if (i != luckyboyIndex)
					{
						RouletteCardBase[i].gameObject.SetActive(false);
					}
				}
				
				LeftShadow.gameObject.SetActive(false);
				RightShadow.gameObject.SetActive(false);
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.SELECT_LUCKYBOY, 0);
			}
			
		}
		
		
		// Counted from the end of the fade: the card drop starts after 1 second and the minimap
		// effect after 1.8.
		SelectedElapsedTime += MTime.deltaTime;
		
		if (bSelected && SelectedElapsedTime > 1.0f)
		{
			iTween.MoveTo(RouletteCardBase[luckyboyIndex].gameObject, iTween.Hash("position", new Vector3(RouletteCardBase[luckyboyIndex].transform.localPosition.x, -100, RouletteCardBase[luckyboyIndex].transform.localPosition.z),
		                                                                      "time", 1.5f, "easetype", "easeInCubic"));
			
			iTween.MoveTo(RouletteCardBoarder.gameObject, iTween.Hash("position", new Vector3(RouletteCardBoarder.transform.localPosition.x, -100, RouletteCardBoarder.transform.localPosition.z),
		                                                                      "time", 1.5f, "easetype", "easeInCubic"));
			
			iTween.MoveTo(RouletteCardBase[luckyboyIndex].gameObject, iTween.Hash("position", new Vector3(RouletteCardBase[luckyboyIndex].transform.localPosition.x, -100, RouletteCardBase[luckyboyIndex].transform.localPosition.z),
		                                                                      "time", 1.5f, "easetype", "easeInCubic"));
			
			bShowLyckyLight = true;
			bSelected = false;
		}
		
		if (bShowLyckyLight && SelectedElapsedTime > 1.8f )
		{
			
			// The effect is parented under Player_And_Ball and moved to the lucky player, but only
			// if MinimapCamera was found in Start.
			LuckyBoyMiniMapEffect = Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/LuckyBoyMinimap_EF"), Vector3.zero, Quaternion.identity) as GameObject;
			
			if (LuckyBoyMiniMapEffect != null && minimapCamera != null)
			{
				
				if (playerAndBallObj != null)
				{
					LuckyBoyMiniMapEffect.transform.parent = playerAndBallObj.transform;
				}
                if (0 <= luckyboyIndex && luckyboyIndex < 11)
                {
                    Player p = GameManager.Instance.m_MiniMapPlay.player[luckyboyIndex];
                    LuckyBoyMiniMapEffect.transform.localPosition = p.GetMiniPlayerObjPos(false);
                }
                SoundManager.Instance.PlaySound(SoundManager.Sound.SE_MENU_45_1_0);
			}
			bShowLyckyLight = false;
			bKickOff = true;
			RouletteCardBase[luckyboyIndex].gameObject.SetActive(false);
			SetMark();
		}
		
		// Waits 2 seconds after the effect, or in single mode at least 3 seconds or the selection
		// announcement's length. Battle mode also waits until the announcement is off.
		if (bKickOff)
		{
		
			KickOffTime += MTime.deltaTime;
            float length = 2.0f;
            if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
            {
                length = Mathf.Max(3.0f, AnnounceMentSoundPlayer.GetMentTime(AnnounceMentSoundPlayer.AnnounceMentType.SELECT_LUCKYBOY));
            }
            if (KickOffTime > length)
			{
            
                if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE ||
                    TimeLineDock.Instance.bAnnounceOn == false)
                {
                    GameManager.Instance.m_MiniMapPlay.StartFirstHalf(true);
                    EventManager.Instance.Referee(null, null, EventManager.Type2.GAMESTART);

                    if (GameManager.Instance.zoomCameraController != null)
                    {
                        GameManager.Instance.zoomCameraController.UnSetLuckyBoyEvent();
                    }



                    LuckyBoyMiniMapEffect.SetActive(false);


                    if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
                    {
                        bWaitHide = true;
                    }
                    else if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
                    {
                        this.gameObject.SetActive(false);
                    }

                }
			}
		}
		
	}
	
	
	/// <summary>
	/// Scroll distance follows the ease-out curve L·(2n − n²), where L = luckyboyCount × 188 and n
	/// = moveTime / (luckyboyCount × 0.12 × timeScale), capped at 1. Example: index 3 gives 25
	/// cards, L = 4700 and 3 seconds; at 1.5 seconds n = 0.5 and the strip has moved 3525.
	/// </summary>
	void UpdateRoulette(float moveTime)
	{
        // At time scale zero the strip freezes, which also avoids a zero spin time.
        if (Time.timeScale <= 0.0f)
        {
            return;
        }

		float rouletteMoveMaxLength = luckyboyCount * cardOffsetX;
        float rouletteTime = luckyboyCount * 0.12f * Time.timeScale;
		float normalized = Mathf.Min(1.0f, moveTime / rouletteTime);
		
		rouletteMoveLength = -rouletteMoveMaxLength * normalized * (normalized - 2.0f);
		
		// 3525 gives front 18 and pos 141; each new front plays a tick.
		int front = (int)(rouletteMoveLength / cardOffsetX);
		float pos = rouletteMoveLength - front * cardOffsetX;


        if ( curMoveRouletteIndex != front )
        {
            if (curMoveRouletteIndex >= 0)
            {
                SoundManager.Instance.PlaySound(SoundManager.Sound.SE_MENU_38);
            }
            curMoveRouletteIndex = front;
        }


		// The card at slot j = 0 (x = -pos) is (front + 7 + 4) mod 11, which is front mod 11. At
		// the end front = index + 22, so for index 3, (25 + 7) % 11 = 10 sits at j = -4 and card 3
		// sits at x 0.
		front = (front+7) % 11;
		
		int j = -4;
		for(int i=front; i < (front+11); i++)
		{
			RouletteCardBase[i%11].transform.localPosition = new Vector3(cardOffsetX*j - pos, 0, 0);
			j++;
		}
		
		// Runs once, since bRouletteStop then stops further calls, and the fade stage takes over.
		if (moveTime >= rouletteTime)
		{
			//finishted
			bFadeOutStart = true;
			bRouletteStop = true;
			LuckyBoySelected();
			
		}
	}
	

	
	void LuckyBoySelected()
	{
		GameObject RouletteSelected = Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/LuckyBoyRoulette_EF"), Vector3.zero, Quaternion.identity) as GameObject;
		
		if (RouletteSelected != null)
		{
			RouletteSelected.transform.parent = LuckyBoyRoulettePanel.transform;
			RouletteSelected.transform.localPosition = Vector3.zero;
		}
		
        SoundManager.Instance.PlaySound(SoundManager.Sound.SE_MENU_39);
	}


    /// <summary>
    /// myLuckyBoyIndex must be a valid player index here.
    /// </summary>
    void SetMark()
    {
        Player p = GameManager.Instance.m_MiniMapPlay.player[GameManager.Instance.myLuckyBoyIndex];
        p.SetLuckyBoyMark();
    }
}
