/*
 * Runs the ball side of a shooting mini game: a fixed pool of cloned ball objects is launched on
 * arcs toward touch areas, graded by how close each is to its target when the player shoots, and
 * sent at the keeper. Initialize must run before any other call, because it loads the shared speed
 * table and builds the pool. Start takes the first free ball and launches it. Update advances
 * every ball each frame. Shoot grades and fires one ball by its pool index. Pause and Resume
 * freeze both the frame loop and each ball's sprite animation.
 */
using UnityEngine;

public class MiniGame_Ball : MonoBehaviour {

	const bool
		bParabolaMove = true;

	GameObject
		BallObjectOriginal;

	/// <summary>
	/// Ball is a value type, so its methods change state only when called through Balls[i]; calling
	/// them on a local copy would lose the changes.
	/// </summary>
	struct Ball
	{
		GameObject
			BallObject;

		bool
			isUsing,
			isShooting, 
			bFakeBall, 
			bFinishBall,
			bPause;

        int TouchIndex, FakeBallType;

		Vector3
			MoveDirection,
			TargetPosition,
			ShootTargetPosition;
			
		string BallName;

        // 시간 및 이동 값들
        float StartTime, TargetArrivalTime, MoveDistance;
        float ShootStartTime;
        float ReloadTime;

        // 포물선 이동
        float ParabolaTime, ParabolaGravAccelation, ParabolaSpeedX, ParabolaSpeedY;
        float ParabolaStartPositionX, ParabolaStartPositionY;
        float ParabolaTargetPositionX, ParabolaTargetPositionY;
        float ParabolaMoveElapsedTime;

        float PrevX, PrevY;
        float BallMoveDistance;
        /// <summary>
        /// A ball that is mid-shot and not a finish ball is left alone here, so callers that mean
        /// to end a shot clear isShooting first. The parking spot (-100, 100, 1.5) matches Create.
        /// </summary>
        public void Reset()
        {
			if(!isShooting || bFinishBall)
			{
	            isUsing = false;
	            isShooting = false;
				bFinishBall = false;
				
				iTween.Stop(BallObject);
	            BallObject.transform.localPosition = new Vector3(-100.0f, 100.0f, 1.5f);
				BallObject.SetActive(false);
			}
        }
		
		public void SetBallSprite()
		{
			tk2dAnimatedSprite sprite = BallObject.GetComponent<tk2dAnimatedSprite>();
			if(sprite != null)
			{
				sprite.SetSprite("Boom");
				// Reuses the same component: it switches to the "Boom" sprite and then plays the
				// idle clip.
				tk2dAnimatedSprite aniSprite = BallObject.GetComponent<tk2dAnimatedSprite>();
				if(aniSprite != null)
					aniSprite.Play("Ball Idle");
			}
		}
		
		public void SetFakeBallSprite()
		{
			tk2dAnimatedSprite sprite = BallObject.GetComponent<tk2dAnimatedSprite>();
			if(sprite != null)
			{
				sprite.Stop();
			}
			
			tk2dAnimatedSprite aniSprite = BallObject.GetComponent<tk2dAnimatedSprite>();
			if(aniSprite != null)
			{
				// Random.Range with ints excludes 100, so values 0 to 49 give the "Boom" look
				// (type 0) and 50 to 99 give "balloon" (type 1), an even split.
				int ranValue = Random.Range(0, 100);
				if(ranValue< 50)
				{
					aniSprite.SetSprite("Boom");
					FakeBallType = 0;
				}
				else
				{
					aniSprite.SetSprite("balloon");
					FakeBallType = 1;
				}
			}
		}
		
        public void Create(GameObject original, string name)
        {
            // The clone is placed under the template's parent and parked off to the side until
            // Start activates it.
            BallObject = Instantiate(original) as GameObject;
            BallObject.transform.parent = original.transform.parent;
            BallObject.transform.localPosition = new Vector3(-100.0f, 100.0f, 1.5f);
			BallName = name;
			BallObject.name = BallName;

            // The shot goal takes the keeper's x and mirrors its y, then adds 100; it is computed
            // once here, so later keeper moves don't change it.
            ShootTargetPosition = new Vector3(MiniGame.Instance.KeeperObject.transform.localPosition.x, -1.0f * MiniGame.Instance.KeeperObject.transform.localPosition.y + 100.0f, 1.5f);
            tk2dAnimatedSprite sprite = BallObject.GetComponent<tk2dAnimatedSprite>();
            if (sprite != null)
            {

            }
            // -1 marks a ball that has never been given a touch area.
            TouchIndex = -1;
        }
        /// <summary>
        /// Sets up a linear flight toward target that should take `time` seconds. The "_use" name
        /// suffix marks an active ball in the hierarchy.
        /// </summary>
        public void Start(float time, Vector3 start, Vector3 target, int touchIndex, float reloadTime, bool isFakeBall, bool finishBall)
        {
			bFinishBall = finishBall;
			
			BallObject.SetActive(true);
            BallObject.transform.localPosition = start;
            TargetArrivalTime = time;
            StartTime = Time.time;
            isUsing = true;
            isShooting = false;
            ReloadTime = reloadTime;
			BallObject.name = BallName + "_use";
			MoveDirection = target - start;
			MoveDirection.Normalize();

			MoveDistance = Vector3.Distance(target, start);
			TargetPosition = target;
			TouchIndex = touchIndex;
	
			BallObject.transform.localScale = new Vector3(1f, 1f, 1f);
			
			// 가짜공 세팅
			bFakeBall = isFakeBall;
			if(isFakeBall)
			{
				SetFakeBallSprite();
			}
			else
			{
				SetBallSprite();
			}
        }

        /// <summary>
        /// Launch speeds are chosen so the arc lands on target exactly at `time`. Example: time 1,
        /// gravity 50, equal heights gives a vertical speed of 25 and a peak of 6.25 above the
        /// start at 0.5 s.
        /// </summary>
        public void StartParabola(float time, Vector3 start, Vector3 target, int touchIndex, float reloadTime, bool isFakeBall, bool finishBall)
        {
            Start(time, start, target, touchIndex, reloadTime, isFakeBall, finishBall);
            
            ParabolaStartPositionX = start.x;
            ParabolaStartPositionY = start.y;
            ParabolaTargetPositionX = target.x;
            ParabolaTargetPositionY = target.y;
            ParabolaGravAccelation = 50.0f;
            ParabolaTime = time;

            ParabolaSpeedX = (ParabolaTargetPositionX - ParabolaStartPositionX) / ParabolaTime;
            // Adding g*T/2 cancels the gravity drop of g*T²/2 at t = T, so y(T) equals the target
            // y.
            ParabolaSpeedY = ((ParabolaTargetPositionY - ParabolaStartPositionY) / ParabolaTime) + (ParabolaGravAccelation * ParabolaTime * 0.5f);
            ParabolaMoveElapsedTime = 0.0f;

            PrevX = start.x;
            PrevY = start.y;
        }
        public void UpdateParabolaMove()
        {
            // The ball keeps falling along the curve for one second past its arrival time, then it
            // is freed.
            if (ParabolaMoveElapsedTime >= ParabolaTime + 1.0f)
            {
                isShooting = false;
                Reset();
                return;
            }

            ParabolaMoveElapsedTime += Time.deltaTime;

            float moveX = ParabolaStartPositionX + ((ParabolaTargetPositionX - ParabolaStartPositionX) / ParabolaTime) * ParabolaMoveElapsedTime;
            // The final term subtracts the drop at the elapsed time, so the ball follows the arc
            // that the launch speed was set up for.
            float moveY = ParabolaStartPositionY + (((ParabolaTargetPositionY - ParabolaStartPositionY) / ParabolaTime) + (0.5f * ParabolaGravAccelation * ParabolaTime)) * ParabolaMoveElapsedTime - (0.5f * ParabolaGravAccelation * (ParabolaMoveElapsedTime * ParabolaMoveElapsedTime));

            BallObject.transform.localPosition = new Vector3(moveX, moveY, BallObject.transform.localPosition.z);

            // PrevX and PrevY hold the launch point set by StartParabola, so this is the
            // straight-line distance from there.
            BallMoveDistance = Vector2.Distance(new Vector2(PrevX, PrevY), new Vector2(moveX, moveY));
        }

        public void UpdateLinearMove()
        {
			float waitTime = 1.0f;
			
            // As with the arc, the ball gets one extra second after its arrival time before it is
            // freed.
            if (Time.time - StartTime >= TargetArrivalTime + waitTime)
            {
                isShooting = false;
                Reset();
                return;
            }

            // Each frame covers the deltaTime/TargetArrivalTime share of the whole distance; with
            // 200 units over 2 s, a 0.1 s frame moves 10 units.
            float moveFactor = Time.deltaTime / TargetArrivalTime;
            float dist = MoveDistance * moveFactor;

            BallObject.transform.Translate(MoveDirection * dist);
        }

        public void Update()
        {
			if(bPause) return;
			
			// every update
            if (isUsing && !isShooting)
            {
                // 포물선 처리
                UpdateParabolaMove();
            }
			// 자동 모드에서 공을 막는다.
			if(MiniGame.Instance.bAutoPlay)
			{
	            float d = Vector3.Distance(BallObject.transform.localPosition, TargetPosition);
				// Auto play fires each frame the real ball is within the GREAT radius; fake balls
				// are never shot.
				if(!bFakeBall && d <= MiniGame_UI.Instance.TouchRange[1])
				{
					Vector3 ShootTouchPos = MiniGame_UI.Instance.TouchAreaPosition[TouchIndex];
					// Turns the touch area's position into screen pixels by scaling with ResX/ResY
					// and shifting by the screen centre.
					Vector3 ActivePos = new Vector3(ShootTouchPos.x * MiniGame.Instance.ResX.v + Screen.width / 2, ShootTouchPos.y * MiniGame.Instance.ResY.v + Screen.height / 2);
					MiniGame.Instance.TouchShoot(ActivePos);
				}
			}

        	// Sent every frame while the ball is idle, including before its first launch, when
        	// TouchIndex is -1.
        	if(!isUsing)
        		MiniGame_UI.Instance.StopPerfectTimeEffect(TouchIndex);
			
            // A shot is treated as landing 0.3 s after it starts; the ball is freed first, then
            // the keeper reacts.
            if(isShooting && Time.time - ShootStartTime >= 0.3f)
            {
                isShooting = false;
                Reset();
				
				// Clearing the stage knocks the keeper down and hides his UI; otherwise he only
				// shows a hit.
				if(MiniGame.Instance.StageClearCheck())
				{
                    // Disable keeper's ui area
	                MiniGame_UI.Instance.KeeperUI.SetActive(false);
					
                    // Keeper Down
                    MiniGame.Instance.SetKeeperSprite( MiniGame.Instance.GetKeeperSpriteNameGroggy() );
				
				}
				else
				{
                    // Keeper Hit
                    MiniGame.Instance.SetKeeperSprite( MiniGame.Instance.GetKeeperSpriteNameHit() );
                    MiniGame.Instance.PlayKeeperHitEffect();
											
                    // Keeper damaged animation
                    MiniGame.Instance.PlayKeeperDamageAnim();
					
					SoundManager.Instance.PlaySound(1508);
				}
            }
            
        }

        /// <summary>
        /// Grades the touch and reports it through the ref parameters. A fake ball always reports
        /// TOUCH_NONE and its fake type and never flies. retFakeBallType is written only for fake
        /// balls.
        /// </summary>
        public void ShootMove( ref MiniGame_UI_TouchArea.TOUCH_AREA retTouchArea, ref int retFakeBallType )
        {
            float speedFactor = 0.0f;
            retTouchArea = GetTouchArea(out speedFactor);
			isShooting = (retTouchArea != MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD);
			
			// 처리 분기
			if(bFakeBall)
			{
				retTouchArea  = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_NONE;			// 가짜공일 경우 결정적인 판정을 하지 않는다.
				retFakeBallType = FakeBallType;
				isShooting = false;
			}
			
			if(isShooting)
			{
                
				// The flight takes ReloadTime scaled by the grade's table speed, and the ball
				// shrinks to half size as it goes.
				iTween.MoveTo(BallObject, ShootTargetPosition, ReloadTime * speedFactor);
				iTween.ScaleTo(BallObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 1.0f)));
				
				tk2dAnimatedSprite aniSprite = BallObject.GetComponent<tk2dAnimatedSprite>();
				if(aniSprite != null)
				{
				}
			}
			
			// Stamped even when no shot happens; Update reads it only while isShooting is set.
			ShootStartTime = Time.time;
        }
        /// <summary>
        /// Rings by distance to target, with TouchRange[0] the outer edge and TouchRange[2] the
        /// inner. With ranges 100, 60, 20: d 40 is GREAT with speed[2], d 10 is PERFECT with
        /// speed[3], and d 150 is BAD with speed[0].
        /// </summary>
        public MiniGame_UI_TouchArea.TOUCH_AREA GetTouchArea(out float speedFactor)
        {
            MiniGame_UI_TouchArea.TOUCH_AREA ret = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD;

            Vector3 pos = BallObject.transform.localPosition;
            float d = Vector3.Distance(pos, TargetPosition);
			
			float[] speed = TableData.shooting_speed;

            if (d <= MiniGame_UI.Instance.TouchRange[0] && MiniGame_UI.Instance.TouchRange[1] < d)
            {
                ret = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GOOD;
				speedFactor = speed[1];
            }
            else if (d <= MiniGame_UI.Instance.TouchRange[1] && MiniGame_UI.Instance.TouchRange[2] < d)
            {
                ret = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT;
				speedFactor = speed[2];
            }
            else if (0 <= d && d <= MiniGame_UI.Instance.TouchRange[2])
            {
                ret = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT;
				speedFactor = speed[3];
            }
            else
            {
                ret = MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_BAD;
				speedFactor = speed[0];
            }

            return ret;
        }

        public GameObject GetObject()
        {
            return BallObject;
        }

        public bool IsUsing()
        {
            return isUsing;
        }
		
		public float GetReloadTime()
		{
			return ReloadTime;
		}
		
		public bool IsFakeBall()
		{
			return bFakeBall;
		}
		
		public bool IsFinishBall()
		{
			return bFinishBall;
		}
		
		/// <summary>
		/// -1 means not a fake ball.
		/// </summary>
		public int GetFakeBallType()
		{
			if(bFakeBall)
				return FakeBallType;
			else
				return -1;
		}
		
		/// <summary>
		/// The guard stops a second Pause from pausing the sprite twice.
		/// </summary>
		public void Pause()
		{
			if(!bPause)
			{
                tk2dAnimatedSprite aniSprite = BallObject.GetComponent<tk2dAnimatedSprite>();
                aniSprite.Pause();
				bPause = true;
			}
		}
		
		public void Resume()
		{
			if(bPause)
			{
                tk2dAnimatedSprite aniSprite = BallObject.GetComponent<tk2dAnimatedSprite>();
                aniSprite.Resume();
				bPause = false;
			}
		}
    }
	
    /// <summary>
    /// Pool index doubles as the ball id that Start returns and that Shoot and Hide take.
    /// </summary>
    Ball[] Balls;
	
	/// <summary>
	/// Static, so every instance shares the table from the last Initialize call.
	/// </summary>
	static GameManager.MiniGameData
		TableData;

    bool bPause;

    void Start () {
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While paused, no ball moves, grades or times out.
		if(bPause) return;
		
        for(int i = 0; i < Balls.Length; ++i)
			Balls[i].Update();
		
		if(MiniGame.Instance.isTutorial)
		{
			 
			// In the tutorial, ball 0 and any finish ball report to the game as soon as they reach
			// the GREAT or PERFECT ring, once per frame while they stay there.
			if(watch)
			{
				for(int i = 0; i < Balls.Length; ++i)
				{
					if( i == 0 || Balls[i].IsFinishBall() )
					{
						float speedFactor;
						MiniGame_UI_TouchArea.TOUCH_AREA touchArea =  Balls[i].GetTouchArea(out speedFactor);
						if(touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_GREAT || touchArea == MiniGame_UI_TouchArea.TOUCH_AREA.TOUCH_PERFECT)
						{
							MiniGame.Instance.CheckBallState(i, touchArea);
						}
					}
				}				
			}
		}
	}


    [HideInInspector]
	public bool watch;

	public void Initialize(MiniGame main)
	{
		// The table must be loaded before any ball is graded, because GetTouchArea reads
		// shooting_speed from it.
		TableData = GameManager.Instance.GetMiniGameDataTable(0);
		
        // A scene object named "Ball" serves as the template for every clone.
        BallObjectOriginal = GameObject.Find("Ball");
        Balls = new Ball[MiniGame.Instance.GeMaxBallCount()];
        for (int i = 0; i < Balls.Length; ++i)
            Balls[i].Create(BallObjectOriginal, "Ball_" + i);
	}
	
	public void Reset()
	{
		for(int i=0; i<Balls.Length; i++)
		{
			// Ball.Reset hides each ball it frees, so the object is turned back on right after.
			Balls[i].Reset();
			Balls[i].GetObject().SetActive(true);
		}
	}

    Vector3 GetBallRandomStartPosition()
    {
        Vector3[] pos = new Vector3[4]
        {
            new Vector3(-100, 50.0f, 50),
            new Vector3(-100, -350, 50),
            new Vector3(-100, -650, 50),
            new Vector3(-100, -350, 50),
        };
        // Random.Range with ints excludes its upper bound, so the index is 0, 1 or 2.
        return pos[Random.Range(0, 3)];
    }

    /// <summary>
    /// Returns the index of the first idle ball or -1 when all are busy. With no camera set the
    /// slot is still returned, but no flight is started.
    /// </summary>
    public int Start(float time, int targetIndex, float ballReloadTime, bool isFakeBall, bool isFinishBall, bool isLastBallInGroup)
    {
		Camera cam = null;
		if( MiniGame.Instance.MiniGameCamera != null )
			cam = MiniGame.Instance.MiniGameCamera.camera;
		
        for (int i = 0; i < Balls.Length; ++i)
        {
            if (Balls[i].IsUsing() == false)
            {
                // 타는 공 설정
                var target = MiniGame_UI.Instance.TouchAreaPosition[targetIndex];
				target.z = 50.0f;
				
				if(cam != null)
				{
					// Shifts the touch area position by (640, -360) and starts the ball 1200 units
					// to its left at the same height.
					target.x += 640;
					target.y -= 360;

					Vector3 startPos =new Vector3(target.x - 1200, target.y, 50f);
					
	                Balls[i].StartParabola(time, startPos, target, targetIndex, ballReloadTime, isFakeBall, isFinishBall);
				}
                return i;
            }
        }
        return -1;
    }
	
    public void Shoot(ref MiniGame_UI_TouchArea.TOUCH_AREA touchArea, ref int fakeBallType, ref bool finishBall, int ballIndex)
    {
        // An out-of-range index changes none of the ref results.
        if(0 <= ballIndex && ballIndex < Balls.Length)
		{
            Balls[ballIndex].ShootMove(ref touchArea, ref fakeBallType);
            finishBall = Balls[ballIndex].IsFinishBall();
		}
    }
	
	public void Hide(int ballIndex)
	{
		if(0 <= ballIndex && ballIndex < Balls.Length)
		{
			// Only hides the object; the ball's flags stay as they are.
			Balls[ballIndex].GetObject().SetActive(false);
		}
	}
	
	public void Pause()
	{
        // Sets the flag before pausing the balls, so the frame loop stops at once.
        if (!bPause)
        {
            bPause = true;

            for (int i = 0; i < Balls.Length; ++i)
                Balls[i].Pause();
        }
	}
	
	public void Resume()
	{
        if (bPause)
        {
            bPause = false;

            for (int i = 0; i < Balls.Length; ++i)
                Balls[i].Resume();
        }
	}

}
