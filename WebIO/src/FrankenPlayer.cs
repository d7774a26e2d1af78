/*
 * Runs a special player with two alternative modes, picked by whichever function table
 * SetSpecialFunction stored. In angry mode it periodically shows a steam effect, and through
 * UpdateAngryAI it grabs a nearby opponent and throws him along an arc that ends in a bounce. In
 * fence mode it builds five pylons joined by four electric segments beside one goal; the segments
 * switch on at random intervals to blind opposing players and knock passing balls loose. Update
 * runs every frame and routes to one mode; the AI entry points are called from outside. Throws are
 * pooled ThrowPlayerInfo records, and most timers use -1 to mean inactive and compare against
 * MTime.time.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrankenPlayer : SpecialBasePlayer
{
	/// <summary>
	/// Chosen by SetSpecialFunction when functionType is 1005; while non-null it takes precedence
	/// over the fence table in Update, and UpdateAngryAI reads it without a null check.
	/// </summary>
	public GameManager.SpecialPlayerFunctionTable angryFrankenFunctionTable = null;
	/// <summary>
	/// Chosen when functionType is 1004; used only when the angry table is null.
	/// </summary>
	public GameManager.SpecialPlayerFunctionTable fenceFrankenFunctionTable = null;

	private GameObject electricShockEffect = null;
	/// <summary>
	/// Absolute MTime.time at which the shock effect is hidden, or -1 when no shock is showing.
	/// </summary>
	private float electricShockEffectTime = -1.0f;

	private GameObject angryEffectObject = null;
	/// <summary>
	/// Absolute time of the next steam effect, or -1 when nothing is scheduled; it is scheduled
	/// only while no effect is playing.
	/// </summary>
	private float nextAngryTime = -1.0f;
	/// <summary>
	/// Absolute end time of the current steam effect, or -1; any value of 0 or above makes
	/// IsAngryFranken return true.
	/// </summary>
	private float angryEffectPlayTime = -1.0f;
	/// <summary>
	/// Unique sound id of the looping steam sound, 0 when none; ShowAngryEffect and Destructor use
	/// it to stop that exact instance.
	/// </summary>
	private int angrySoundId = 0;

	/// <summary>
	/// Throws in progress; an entry stays here until its move has ended and its dust effect time
	/// has passed, then moves to the pool list.
	/// </summary>
	private List<ThrowPlayerInfo>	throwPlayerInfoList = new List<ThrowPlayerInfo>();
	/// <summary>
	/// Finished records kept with their shadow and dust objects so later throws need not
	/// instantiate them again.
	/// </summary>
	private List<ThrowPlayerInfo>	throwPlayerInfoPoolList = new List<ThrowPlayerInfo>();

	/// <summary>
	/// Per-throw state. Times are absolute MTime.time values, positions are local positions on the
	/// field, and the record owns one shadow object and one dust effect object that move with it
	/// between the active and pool lists.
	/// </summary>
	public class ThrowPlayerInfo
	{
		public Player throwPlayer = null;

		public float throwPlayerStartTime = -1.0f;
		public Vector3 throwPlayerStartPos = Vector3.zero;
		public Vector3 throwPlayerEndPos = Vector3.zero;
		public GameObject throwPlayerShadowObject = null;
		/// <summary>
		/// Length of the airborne arc in seconds; the horizontal slide spreads over this plus
		/// bounceTime.
		/// </summary>
		public float throwPlayerMoveTime = 0.0f;

		/// <summary>
		/// Straight-line distance from start to end position; the horizontal position advances
		/// along it in proportion to overall progress.
		/// </summary>
		public float throwMoveDistance = 0.0f;

		public float bounceStartTime = -1.0f;
		public float bounceY = 0.0f;
		/// <summary>
		/// Peak offset used by UpdateBounce; its result is written into miniPlayerObjHeight after
		/// landing.
		/// </summary>
		public float bounceHeight = 0.0f;
		public float bounceTime = 0.0f;
		/// <summary>
		/// Absolute time the dust effect hides, set one second after landing; -1 until the landing
		/// happens.
		/// </summary>
		public float bounceEffectTime = -1.0f;

		public GameObject bounceEffectObj = null;

		/// <summary>
		/// Set once the thrown player has been placed at the end position, so later updates return
		/// true at once.
		/// </summary>
		public bool endMove = false;
	}

	/// <summary>
	/// Five pylon positions, with four segments between them: segment i runs from pylon i to pylon
	/// i+1, so every per-segment array below has 4 entries and pylon arrays have 5.
	/// </summary>
	private Vector3[] fencePylonPos = null;
	private Rect[] fenceElectricRect = null;
	/// <summary>
	/// Per segment, the absolute time the electric wall turns on, or -1 while it is on.
	/// </summary>
	private float[] nextFenceTime = null;
	/// <summary>
	/// Per segment, the absolute time the wall turns off, or -1 while it is off.
	/// </summary>
	private float[] showFenceTime = null;
	/// <summary>
	/// Per segment, true once the two end pylons have started their warning clip, so the clip is
	/// not restarted each frame.
	/// </summary>
	private bool[] lightPylon = null;

	private GameObject[] fenceElectricObject = null;
	private GameObject[] fencePylonObject = null;
	private GameObject fenceParentObject = null;
	private int fenceParentType = 0; // 0 : none , 1 : left , 2 : right
	/// <summary>
	/// Unique ids of the fence sounds; this array exists only after fence mode has initialised,
	/// which is why Destructor checks it for null.
	/// </summary>
	private int[] fenceSoundId = null;

	/// <summary>
	/// Ball position from the previous fence update, used to test whether the ball crossed a
	/// segment between two frames.
	/// </summary>
	private Vector3 prevBallPos = Vector3.zero;

	public FrankenPlayer() : base()
	{
		playerType = SpecialPlayerType.FRANKEN;
	}

	/// <summary>
	/// Stops the steam sound and any fence sounds by their unique ids. When
	/// SoundManager.destroyThis is set, no sound calls are made, but the stored ids are still
	/// cleared.
	/// </summary>
	public override void Destructor()
	{
		if( !SoundManager.destroyThis )
		{
			if( angrySoundId > 0 )
			{
				SoundManager.Instance.ReserveStopSoundByUniqId( angrySoundId );
			}
			if( fenceSoundId != null )
			{
				for( int i = 0; i < fenceSoundId.Length; ++i )
				{
					if( fenceSoundId[i] > 0 )
					{
						SoundManager.Instance.ReserveStopSoundByUniqId( fenceSoundId[i] );
					}
					fenceSoundId[i] = 0;
				}
			}
		}
		angrySoundId = 0;
	}

	/// <summary>
	/// Stores the table by its functionType; a null table or any other type leaves both fields
	/// unchanged, and a later call with the same type replaces the earlier table.
	/// </summary>
	public void SetSpecialFunction( GameManager.SpecialPlayerFunctionTable functionTable )
	{
		if( functionTable != null )
		{
			if( functionTable.functionType == 1005 )
			{
				angryFrankenFunctionTable = functionTable;
			}
			else if( functionTable.functionType == 1004 )
			{
				fenceFrankenFunctionTable = functionTable;
			}
		}
	}

	/// <summary>
	/// Skips all work while the mini map reports it is waiting for the kick-off pass. The shock
	/// effect timer updates in both modes, and only one special mode runs per frame.
	/// </summary>
	public override void Update()
	{
		if( GameManager.Instance.m_MiniMapPlay != null )
		{
			if( GameManager.Instance.m_MiniMapPlay.WaitKickOffKickerPass() == true )
			{
				return;
			}
		}

		UpdateElectricShockEffect();

		if( angryFrankenFunctionTable != null )
		{
			UpdateAngryFrankenMan();
		}
		else if( fenceFrankenFunctionTable != null )
		{
			UpdateFenceFranken();
		}
	}

	/// <summary>
	/// Creates the shock effect as a hidden child of parentObj at zero local offset; if the prefab
	/// fails to load, the field stays null.
	/// </summary>
	public void InitElectricShockEffect( GameObject parentObj )
	{
		GameObject prefab = Resource.Load<GameObject>( "Graphic/Effect/Prefab/Specialemode_Obstruction_EShock_EF" );
		if( prefab != null )
		{
			electricShockEffect = Object.Instantiate( prefab, Vector3.zero, Quaternion.identity ) as GameObject;
			electricShockEffect.transform.parent = parentObj.transform;
			electricShockEffect.transform.localPosition = Vector3.zero;
			electricShockEffect.transform.localScale = Vector3.one;
			electricShockEffect.transform.localRotation = Quaternion.identity;

			electricShockEffect.SetActive( false );
		}
	}

	/// <summary>
	/// Showing creates the effect on first use. It only ever extends the end time: if the effect
	/// already ends at 5.0 and a call at 3.0 asks for 1.0 second, the end stays 5.0. Hiding uses
	/// electricShockEffect directly; UpdateElectricShockEffect calls it only after a show has set
	/// the timer.
	/// </summary>
	public void ShowElectricShockEffect( bool bShow , float showTime )
	{
		if( bShow == true )
		{
			if( electricShockEffect == null )
			{
				InitElectricShockEffect( myPlayer.miniPlayerObj );
			}
			electricShockEffectTime = Mathf.Max( electricShockEffectTime , MTime.time + showTime );
			electricShockEffect.SetActive( true );
			myPlayer.avatarComponent.SetAlpha( 0.0f ); // 몸통을 투명하게 만들어주자.
			SoundManager.Instance.PlaySound( 1079 );
		}
		else
		{
			electricShockEffect.SetActive( false );
			myPlayer.avatarComponent.SetAlpha( 1.0f ); // 원래 몸통으로 되돌려주자.
		}
	}

	/// <summary>
	/// The -1 reset comes before the hide call, so the effect is hidden once per expiry and not
	/// again on later frames.
	/// </summary>
	private void UpdateElectricShockEffect()
	{
		if( electricShockEffectTime >= 0.0f && electricShockEffectTime < MTime.time )
		{
			electricShockEffectTime = -1.0f;
			ShowElectricShockEffect( false , 0.0f );
		}
	}

	/// <summary>
	/// The table scale is a percentage: a scale of 150 gives a local scale of 1.5.
	/// </summary>
	public void InitAngryEffect( GameObject parentObj )
	{
		GameObject prefab = Resource.Load<GameObject>( "Graphic/Effect/Prefab/Specialemode_Obstruction_FrankenSteam_EF" );
		if( prefab != null )
		{
			angryEffectObject = Object.Instantiate( prefab, Vector3.zero, Quaternion.identity ) as GameObject;
			angryEffectObject.transform.parent = parentObj.transform;
			angryEffectObject.transform.localPosition = Vector3.zero;
			angryEffectObject.transform.localScale = Vector3.one * angryFrankenFunctionTable.scale * 0.01f; //...스케일 적용
			angryEffectObject.transform.localRotation = Quaternion.identity;

			angryEffectObject.SetActive( false );
		}
	}

	/// <summary>
	/// Like the shock effect, the end time only grows. Any previous steam sound is stopped before a
	/// new one plays, so at most one tracked instance exists. Its id is read from
	/// lastPlayEffectSoundUniqId right after PlaySound.
	/// </summary>
	public void ShowAngryEffect( bool bShow , float showTime )
	{
		if( bShow == true )
		{
			if( angryEffectObject == null )
			{
				InitAngryEffect( myPlayer.avatarComponent.GetFaceObject() );
			}
			angryEffectPlayTime = Mathf.Max( angryEffectPlayTime , MTime.time + showTime );
			angryEffectObject.SetActive( true );

			if( angrySoundId > 0 )
			{
				SoundManager.Instance.StopSoundByUniqId( angrySoundId );
			}
			SoundManager.Instance.PlaySound( 1076 );
			angrySoundId = SoundManager.Instance.lastPlayEffectSoundUniqId;
		}
		else
		{
			angryEffectObject.SetActive( false );
			SoundManager.Instance.StopSoundByUniqId( angrySoundId );
			angrySoundId = 0;
		}
	}

	/// <summary>
	/// True from the moment a steam effect starts until UpdateAngryFrankenMan resets
	/// angryEffectPlayTime to -1.
	/// </summary>
	public bool IsAngryFranken()
	{
		return ( angryEffectPlayTime >= 0.0f ) ? true : false;
	}

	/// <summary>
	/// Acts only in angry mode. While angry, part 5 is enlarged and tinted red; otherwise only the
	/// tint goes back to white, and the scale call is not undone here.
	/// </summary>
	public void UpdateFace()
	{
		if( angryFrankenFunctionTable != null )
		{
			if( angryEffectPlayTime >= 0.0f )
			{
				myPlayer.avatarComponent.ChangeScale( 5 , ZoomCameraController.headScaleMul * 1.3f );
				myPlayer.avatarComponent.ChangePartColor( 5 , Color.red , true );
			}
			else
			{
				myPlayer.avatarComponent.ChangePartColor( 5 , Color.white , true );
			}
		}
	}

	/// <summary>
	/// Steam cycle: a running effect ends early when this player owns the ball. With min 5, max 10
	/// and holding 3, an effect ending at t=100 schedules the next one for 105 to 110, and it lasts
	/// 3 seconds. A due effect waits while this player has the ball.
	/// </summary>
	private void UpdateAngryFrankenMan()
	{
		if( angryEffectPlayTime >= 0.0f )
		{
			if( myPlayer.bOwnBall == true || angryEffectPlayTime < MTime.time )
			{
				angryEffectPlayTime = -1.0f;
				ShowAngryEffect( false , 0.0f );
			}
		}
		if( angryEffectPlayTime < 0.0f && nextAngryTime < 0.0f )
		{
			nextAngryTime = MTime.time + Random.Range( angryFrankenFunctionTable.obstcleIntervalMin , angryFrankenFunctionTable.obstcleIntervalMax );
		}
		if( nextAngryTime >= 0.0f && nextAngryTime < MTime.time && myPlayer.bOwnBall == false )
		{
			nextAngryTime = -1.0f;
			ShowAngryEffect( true , angryFrankenFunctionTable.holdingTime );
		}

		// process throw player info
		for( int i = 0; i < throwPlayerInfoList.Count; i++ )
		{
			// An entry is removed only when its move has finished and its dust time has passed.
			// Because bounceEffectTime is never cleared, bounceEnd stays true on later frames. The
			// i-- keeps the loop from skipping the entry that shifts into slot i.
			ThrowPlayerInfo getInfo = throwPlayerInfoList[i];

			bool bounceEnd = false;
			if( getInfo.bounceEffectTime >= 0.0f && getInfo.bounceEffectTime < MTime.time )
			{
				bounceEnd = true;
				getInfo.bounceEffectObj.SetActive( false );
			}

			if( UpdateThrowPlayerInfo( getInfo ) == true )
			{
				if( bounceEnd == true )
				{
					ReturnThrowPlayerInfo( getInfo );
					throwPlayerInfoList.RemoveAt( i );
					i--;
				}
			}
		}
	}

	private bool UpdateThrowPlayerInfo( ThrowPlayerInfo getInfo )
	{
		if( getInfo.endMove == true )
		{
			return true;
		}

		// Overall progress over arc plus bounce. With a move of 0.7 and a bounce of 0.5, 0.6
		// seconds in gives 0.5. The Max clamps the negative values that occur during the ready
		// delay before throwPlayerStartTime.
		float progressTime = Mathf.Max( 0.0f , ( MTime.time - getInfo.throwPlayerStartTime ) / ( getInfo.throwPlayerMoveTime + getInfo.bounceTime ) );

		if( progressTime >= 1.0f )
		{
			// move end
			getInfo.throwPlayer.miniPlayerObjHeight = 0.0f;
			// Landing: height goes to zero, the player is placed at the end position, and a short
			// struggle and SIZE_MIX_UP state of 0.5 seconds follow. SIZE_MIX_UP also makes
			// UpdateAngryAI skip this player.
			getInfo.throwPlayer.gameObject.transform.localPosition = getInfo.throwPlayerEndPos;
			getInfo.throwPlayer.SetActionInfo( 0.5f , 0.0f , 0.0f , true , Player.ACT_FSM.PLAYER_STRUGGLING , Vector3.zero , getInfo.throwPlayerEndPos , false ); // PLAYER_SOFT_KNOCK_OUT 으로 하려고 했는데 PLAYER_SOFT_KNOCK_OUT 에서 일어나면 무장애 판정이 안나옴.
			getInfo.throwPlayer.SetSpecailState( (uint)SpecialState.SIZE_MIX_UP , 0.5f );

			getInfo.throwPlayerShadowObject.SetActive( false );

			getInfo.throwPlayer.avatarComponent.SetAlpha( 0 , 1.0f );

			getInfo.endMove = true;

			// The trail fades, and one final point is added at the landed position.
			TrailSprite playerTrailSprite = getInfo.throwPlayer.miniPlayerObj.GetComponent<TrailSprite>();

			if( playerTrailSprite != null )
			{
				playerTrailSprite.FadeOut();
				playerTrailSprite.AddPoint( getInfo.throwPlayer.GetMiniPlayerObjPos( false ) , false );
			}

			SoundManager.Instance.PlaySound( 1077 );

			return true;
		}

		// control height by trail
		float startHeightTrail = 10.0f;
		// An extra lift of 10 that shrinks linearly to 0 as overall progress reaches 1.
		startHeightTrail *= ( 1.0f - progressTime );

		float curMoveDistance = getInfo.throwMoveDistance * progressTime;

		Vector3 getPos = Vector3.zero;

		// xy movement - move bound
		{
			// The horizontal position slides along the start-to-end direction over the whole
			// move-plus-bounce time, so it keeps advancing during the bounce.
			getPos = getInfo.throwPlayerStartPos + ( ( getInfo.throwPlayerEndPos - getInfo.throwPlayerStartPos ).normalized ) * curMoveDistance;
		}

		getInfo.throwPlayer.gameObject.transform.localPosition = getPos;

		// The shadow follows the ground position, converted with the ball's field conversion.
		getInfo.throwPlayerShadowObject.transform.localPosition = getInfo.throwPlayer.ball.ConvertFieldPosition( getPos );

		// z movement - current position applied
		{
			// Arc progress uses only the move time, so it reaches 1 at bounceStartTime while
			// overall progress is still below 1.
			float throwMoveProgressTime = Mathf.Max( 0.0f , ( MTime.time - getInfo.throwPlayerStartTime ) / getInfo.throwPlayerMoveTime );

			if( throwMoveProgressTime < 1.0f )
			{
				//..와리가리 조정
				float depthDistance = Vector3.Distance( getInfo.throwPlayerStartPos , getPos );//...던진 캐릭이랑 포물선 사이 거리
				// The arc maps t in [0,1) to x = (t - 0.5) / 2.75. Then 7.5625·x² + 0.75 runs from
				// 1 down to 0.75 and back, so the height goes 0, then 800·0.25 = 200 at t = 0.5,
				// then 0.
				float height = 800.0f;

				float step1 = 1.0f / 2.75f; //노랑 금 위치
				float step2 = 2.0f / 2.75f;//빨강 금 위치

				throwMoveProgressTime = step1 + throwMoveProgressTime * ( step2 - step1 );
				throwMoveProgressTime -= ( 1.5f / 2.75f );//...원점

				float lastHeightTrail = -height * ( 7.5625f * throwMoveProgressTime * throwMoveProgressTime + 0.75f ) + height;	//...바로 전 y

				// With startHeightTrail added, the height at t = 0 is 0 + 10 = 10.
				getInfo.throwPlayer.miniPlayerObjHeight = lastHeightTrail / Ball.oneMeter.v * 2.0f + startHeightTrail; // 미니 플레이어 오브젝트는 2배로 스케일이 곱해져서 시작하기 때문에 2를 곱해준다.
			}
			else
			{
				// On the first frame past the arc, the dust effect is placed at the shadow and
				// shown for one second. The -1 check keeps that from repeating.
				if( getInfo.bounceEffectTime < 0.0f )
				{
					getInfo.bounceEffectTime = MTime.time + 1.0f;

					getInfo.bounceEffectObj.transform.localPosition = getInfo.throwPlayerShadowObject.transform.localPosition;
					getInfo.bounceEffectObj.SetActive( true );
				}
				UpdateBounce( getInfo );
				getInfo.throwPlayer.miniPlayerObjHeight = getInfo.bounceY;
			}
		}

		// Every airborne frame adds a trail point at the mini player's current position.
		TrailSprite throwPlayerTrailSprite = getInfo.throwPlayer.miniPlayerObj.GetComponent<TrailSprite>();

		if( throwPlayerTrailSprite != null )
		{
			throwPlayerTrailSprite.AddPoint( getInfo.throwPlayer.GetMiniPlayerObjPos( false ) , true );
		}
		return false;
	}

	/// <summary>
	/// Maps time since bounceStartTime onto a piecewise parabola, with height given as totalHeight
	/// minus a scaled curve. With bounceTime 0.5: totalTime = 0.5·2.75/1.75 ≈ 0.786 and initialTime
	/// ≈ 0.286, so procTime starts at 1/2.75 and the first segment is skipped.
	/// </summary>
	private void UpdateBounce( ThrowPlayerInfo getInfo )
	{
		float totalHeight = getInfo.bounceHeight;
		float totalDistance = 0.0f;
		float overshootConstant = 2.75f;
		float restitutionConstant = 1.0f;
		float totalTime = getInfo.bounceTime * overshootConstant / ( overshootConstant - restitutionConstant );
		float initialTime = ( totalTime - getInfo.bounceTime );
		float procTime = ( ( MTime.time - getInfo.bounceStartTime ) + initialTime ) / totalTime;
		// After bounceTime seconds, procTime reaches 1, and the height rests at 0 with the start
		// time cleared to -1.
		if( procTime >= 1.0f )
		{
			getInfo.bounceStartTime = -1.0f;
			getInfo.bounceY = totalDistance;
		}
		else
		{
			// totalDistance becomes -totalHeight, so each branch yields bounceHeight·(1 - curve).
			totalDistance = totalDistance - totalHeight;

			if( procTime < 1.0f / overshootConstant )
			{
				getInfo.bounceY = totalDistance * ( 7.5625f * procTime * procTime ) + totalHeight;
			}
			else if( procTime < 2.0f / overshootConstant )
			{
				procTime -= ( 1.5f / overshootConstant );
				getInfo.bounceY = totalDistance * ( 7.5625f * procTime * procTime + 0.75f ) + totalHeight;
			}
			else if( procTime < 2.5f / overshootConstant )
			{
				procTime -= ( 2.25f / overshootConstant );
				getInfo.bounceY = totalDistance * ( 7.5625f * procTime * procTime + 0.9375f ) + totalHeight;
			}
			else
			{
				procTime -= ( 2.625f / overshootConstant );
				getInfo.bounceY = totalDistance * ( 7.5625f * procTime * procTime + 0.984375f ) + totalHeight;
			}
		}
	}

	/// <summary>
	/// Attack and defence both use the same grab logic.
	/// </summary>
	public void UpdateAttackAI()
	{
		UpdateAngryAI();
	}
	public void UpdateDefenseAI()
	{
		UpdateAngryAI();
	}

	/// <summary>
	/// Looks at the 11 opposing players, skipping goalkeepers, anyone outside this player's move
	/// rect (x, z against the Rect x, y), and anyone still in SIZE_MIX_UP. The first one found
	/// within damage range is grabbed at once. Otherwise the nearest one is chased, and with no
	/// candidate, an idle player wanders to a random point in the rect.
	/// </summary>
	private void UpdateAngryAI()
	{
		Rect moveRectInCenter = new Rect();
		myPlayer.GetMoveBoundRect( ref moveRectInCenter );

		Player[] oppPlayerList = null;
		if( myPlayer.bMyTeam == true )
		{
			oppPlayerList = myPlayer.enemy;
		}
		else
		{
			oppPlayerList = myPlayer.player;
		}

		Player teleportPlayer = null;
		Player moveToPlayer = null;
		float minDistance = float.MaxValue;

		Vector2 getPos = Vector2.zero;
		{
			// The damage range is in meters scaled by Ball.oneMeter.v and then squared, so it can
			// be compared with sqrMagnitude without a square root. sqrLength is measured in 3D.
			float sqrDamageDistance = angryFrankenFunctionTable.damageRange * Ball.oneMeter.v;
			sqrDamageDistance *= sqrDamageDistance;

			for( int i = 0; i < 11; i++ )
			{
				Player getPlayer = oppPlayerList[i];

				if( getPlayer.myPositionType == Player.PositionType.GOALKEEPER )
				{
					continue;
				}

				getPos.x = getPlayer.transform.localPosition.x;
				getPos.y = getPlayer.transform.localPosition.z;

				if( moveRectInCenter.Contains( getPos ) == true )
				{
					float sqrLength = ( getPlayer.transform.localPosition - myPlayer.gameObject.transform.localPosition ).sqrMagnitude;

					// franken action cool time
					{
						if( getPlayer.IsSpecailState( (uint)SpecialState.SIZE_MIX_UP ) == true )
						{
							continue;
						}
					}

					if( sqrLength < sqrDamageDistance ) // damage distance
					{
						moveToPlayer = null;
						teleportPlayer = getPlayer;
						break; // have highest priority
					}
					else if( sqrLength < minDistance )
					{
						minDistance = sqrLength;
						moveToPlayer = getPlayer;
					}
				}
			}
		}

		if( teleportPlayer != null )
		{
			// teleport behavior
			float readyTime = 0.27f;
			// The victim is held for 0.27 + 0.7 + 0.5 = 1.47 seconds in total, and each of the
			// three state calls below gets this same sum.
			float throwMoveTime = 0.7f;//...공격!(이동 시간)
			float throwActionTime = 0.5f;//...공격 끝나고 모션VS대기 시간

			Vector3 randomMoveDistance = Vector3.zero;
			{
				// The base direction is left or right, set by this player's attack direction and
				// whether the victim is attacking. It is then turned by a random angle between -60
				// and 60 degrees about the vertical axis and scaled by a random distance from the
				// table's range, in meters.
				if( myPlayer.bAttackDirectionIsLeft == true )
				{
					if( teleportPlayer.bAttacking == true )
					{
						randomMoveDistance = Vector3.left;
					}
					else
					{
						randomMoveDistance = Vector3.right;
					}
				}
				else
				{
					if( teleportPlayer.bAttacking == true )
					{
						randomMoveDistance = Vector3.right;
					}
					else
					{
						randomMoveDistance = Vector3.left;
					}
				}

				randomMoveDistance = Quaternion.Euler( 0 , Random.Range( -60.0f , 60.0f ) , 0 ) * randomMoveDistance;
				randomMoveDistance = randomMoveDistance * Random.Range( angryFrankenFunctionTable.moveMinDistance , angryFrankenFunctionTable.moveMaxDistance ) * Ball.oneMeter.v;
			}

			// Every field the throw uses is assigned here, because a pooled record still holds the
			// values from its last throw.
			ThrowPlayerInfo newInfo = GetThrowPlayerInfo();

			newInfo.throwPlayer = teleportPlayer;

			newInfo.throwPlayerStartTime = MTime.time + readyTime;
			newInfo.throwPlayerMoveTime = throwMoveTime;
			float heightInCenter = 0.0f ;
			// A small z offset of ±0.1 is added to the start position based on the direction code;
			// codes outside 0–4 leave it 0.
			int dirr = Player.GetDirrectionByDirVec( randomMoveDistance );
			switch( dirr ) // 캐릭터 방향과 던지는 캐릭터 위치에 따라 수정 
			{
				case 0 :
				heightInCenter = 0.1f;
				break;
				case 1 :
				heightInCenter = 0.1f;
				break;
				case 2 :
				heightInCenter = -0.1f;
				break;
				case 3 :
				heightInCenter = -0.1f;
				break;
				case 4 :
				heightInCenter = -0.1f;
				break;
			}
			newInfo.throwPlayerStartPos = myPlayer.gameObject.transform.localPosition + new Vector3( 0.0f , 0.0f , heightInCenter );
			newInfo.throwPlayerEndPos = newInfo.throwPlayerStartPos + randomMoveDistance;

			newInfo.throwMoveDistance = Vector3.Distance( newInfo.throwPlayerEndPos , newInfo.throwPlayerStartPos );

			// The bounce starts exactly when the arc ends, which is when UpdateThrowPlayerInfo
			// switches from the arc to UpdateBounce.
			newInfo.bounceStartTime = newInfo.throwPlayerStartTime + newInfo.throwPlayerMoveTime;
			newInfo.bounceY = 0.0f;
			newInfo.bounceHeight = 50.0f;
			newInfo.bounceTime = throwActionTime;
			newInfo.bounceEffectTime = -1.0f;

			newInfo.endMove = false;

			// A trail sprite is created the first time a player is thrown, with its sprite object
			// named after the player index and parented beside the mini player. Later throws reuse
			// it after ClearPoint.
			TrailSprite playerTrailSprite = newInfo.throwPlayer.miniPlayerObj.GetComponent<TrailSprite>();

			if( playerTrailSprite == null )
			{
				GameObject newTrailObject = new GameObject( "playertrail_" + newInfo.throwPlayer.nMyIndex );
				GameObject atlasObject = Resource.Load<GameObject>( "Graphic/2DAtlas/SpecialPlayer_Franken/SpecialPlayer_Franken" );
				tk2dBaseSprite.AddComponent<tk2dSprite>( newTrailObject , atlasObject.GetComponent<tk2dSpriteCollectionData>() , "player_trail_" + newInfo.throwPlayer.nMyIndex );
				newTrailObject.transform.localPosition = Vector3.zero;
				newTrailObject.transform.localScale = Vector3.one;
				newTrailObject.transform.localRotation = Quaternion.identity;
				newTrailObject.transform.parent = newInfo.throwPlayer.miniPlayerObj.transform.parent;

				playerTrailSprite = newInfo.throwPlayer.miniPlayerObj.AddComponent<TrailSprite>();
				playerTrailSprite.InitTrail( 100 , newTrailObject , false , true , 4.0f , 4.0f , 0.0f , 1.0f , 250.0f , -1.0f );
			}
			playerTrailSprite.ClearPoint();

			throwPlayerInfoList.Add( newInfo );

			//..공또는 놔라!
			if( myPlayer.ball.owner == teleportPlayer )
			{
				// The ball is dropped only if the victim owns it.
				teleportPlayer.LooseBall( 3 , 0.0f , 0.0f , Vector3.zero , teleportPlayer , 0.0f , false );
			}

			// ready time + move time + action time
			teleportPlayer.SetBlindTime( readyTime + throwMoveTime + throwActionTime );

			// The same duration is given to blindness, the struggle action toward the end
			// position, and SIZE_MIX_UP. Because of SIZE_MIX_UP, this loop will not pick the same
			// victim again until he lands and his 0.5-second post-landing state runs out.
			teleportPlayer.SetActionInfo( readyTime + throwMoveTime + throwActionTime , 0.0f , 0.0f , false , Player.ACT_FSM.PLAYER_STRUGGLING , Vector3.zero , newInfo.throwPlayerEndPos , false );
			teleportPlayer.SetSpecailState( (uint)SpecialState.SIZE_MIX_UP , readyTime + throwMoveTime + throwActionTime );

			myPlayer.vectorForPotential = newInfo.throwPlayerEndPos - newInfo.throwPlayerStartPos;
			// The thrower plays a 0.45-second throw-in action in place, and vectorForPotential is
			// set to the throw vector.
			myPlayer.SetActionInfo( 0.45f , 0.0f , 0.0f , true , Player.ACT_FSM.NO_HEAD_THROW_IN , Vector3.zero , myPlayer.gameObject.transform.localPosition , false );

			// hide throw player body
			teleportPlayer.avatarComponent.SetAlpha( 0 , 0.0f );

			// One immediate update places the hidden body, the shadow and the first trail point
			// before the next frame.
			UpdateThrowPlayerInfo( newInfo );

			// immediately show angry effect
			angryEffectPlayTime = 0.0f;
		}
		else if( moveToPlayer != null )
		{
			// Only the nearest candidate outside damage range is chased; a later grab clears
			// moveToPlayer so that no move is issued.
			myPlayer.Set_DestXZ( moveToPlayer.transform.localPosition );
			myPlayer.SetAct( Player.ACT_FSM.MOVE );
		}
		else if( myPlayer.actFSM == Player.ACT_FSM.IDLE )
		{
			// Wandering is only started from IDLE, so an ongoing move is not replaced every frame.
			myPlayer.Set_DestXZ( new Vector3( moveRectInCenter.x + Random.Range( 0.0f , moveRectInCenter.width ) , 0.0f , moveRectInCenter.y + Random.Range( 0.0f , moveRectInCenter.height ) ) );
			myPlayer.SetAct( Player.ACT_FSM.MOVE );
		}
	}

	/// <summary>
	/// Takes the oldest pooled record, or builds a new one with its own shadow and dust objects
	/// under ObjectManager. In both cases the shadow is shown and the dust is hidden before the
	/// record is handed out.
	/// </summary>
	private ThrowPlayerInfo GetThrowPlayerInfo()
	{
		ThrowPlayerInfo ret = null;

		if( throwPlayerInfoPoolList.Count > 0 )
		{
			ret = throwPlayerInfoPoolList[0];
			throwPlayerInfoPoolList.RemoveAt( 0 );
		}
		else
		{
			ret = new ThrowPlayerInfo();

			ret.throwPlayerShadowObject = Resource.Load<GameObject>( "Prefabs/SpecialPlayer/FrankenShadowObject" );

			ret.throwPlayerShadowObject = Object.Instantiate( ret.throwPlayerShadowObject ) as GameObject;
			ret.throwPlayerShadowObject.transform.parent = ObjectManager.Instance.gameObject.transform;
			ret.throwPlayerShadowObject.transform.localPosition = Vector3.zero;
			// The shadow is scaled by 1.3.
			ret.throwPlayerShadowObject.transform.localScale = Vector3.one * 1.3f;
			ret.throwPlayerShadowObject.transform.localRotation = Quaternion.identity;

			ret.bounceEffectObj = Resource.Load<GameObject>( "Graphic/Effect/Prefab/Specialemode_Obstruction_Dust_EF" );
			ret.bounceEffectObj = Object.Instantiate( ret.bounceEffectObj ) as GameObject;
			ret.bounceEffectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
			ret.bounceEffectObj.transform.localPosition = Vector3.zero;
			ret.bounceEffectObj.transform.localScale = Vector3.one;
			ret.bounceEffectObj.transform.localRotation = Quaternion.identity;
		}

		ret.throwPlayerShadowObject.SetActive( true );

		ret.bounceEffectObj.SetActive( false );

		return ret;
	}

	/// <summary>
	/// Hides the owned objects and drops the player reference. Timing fields are left as they are;
	/// the next user overwrites them.
	/// </summary>
	private void ReturnThrowPlayerInfo( ThrowPlayerInfo info )
	{
		info.throwPlayerShadowObject.SetActive( false );

		info.bounceEffectObj.SetActive( false );

		info.throwPlayer = null;

		throwPlayerInfoPoolList.Add( info );
	}

	/// <summary>
	/// Arrays are allocated once, keyed on nextFenceTime being null. The pylon prefab is rebuilt
	/// only when the attack side differs from fenceParentType. A rebuild destroys the old parent,
	/// finds the four walls and five pylons by name, restarts every segment timer, and recomputes
	/// pylon positions and hit rects.
	/// </summary>
	private void InitFenceFranken()
	{
		if( nextFenceTime == null )
		{
			fencePylonPos = new Vector3[5];

			fenceElectricRect = new Rect[4];

			nextFenceTime = new float[4];
			showFenceTime = new float[4];
			lightPylon = new bool[4];
			fenceSoundId = new int[4];
			for( int i = 0; i < 4; ++i )
			{
				// Each segment gets its own random first activation time, so the four segments
				// switch independently.
				nextFenceTime[i] = MTime.time + Random.Range( fenceFrankenFunctionTable.obstcleIntervalMin , fenceFrankenFunctionTable.obstcleIntervalMax );
				showFenceTime[i] = -1.0f;
				lightPylon[i] = false;
				fenceSoundId[i] = 0;
			}
		}

		if( GameManager.Instance.bMyTeamAttackDirectionIsLeft == true )
		{
			if( fenceParentType != 1 )
			{
				fenceParentType = 1;
				if( fenceParentObject != null )
				{
					Object.Destroy( fenceParentObject );
				}
				fenceParentObject	= Resource.Load<GameObject>( "Graphic/Effect/Prefab/Specialemode_Obstruction_ElecFillar_L_EF" );
				fenceParentObject	= Object.Instantiate( fenceParentObject ) as GameObject;
				fenceParentObject.transform.parent = ObjectManager.Instance.gameObject.transform;
				// The parent is placed at the negative half field length on x, converted to field
				// position.
				fenceParentObject.transform.localPosition = myPlayer.ball.ConvertFieldPosition( new Vector3( -( myPlayer.ball.fieldHalfSizeX.v ) , 0.0f , 0.0f ) );
				fenceParentObject.transform.localScale = Vector3.one;
				fenceParentObject.transform.localRotation = Quaternion.identity;

				if( fenceElectricObject == null )
				{
					fenceElectricObject = new GameObject[4];
				}

				fenceElectricObject[0] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_LightningWall01_EF" ).gameObject;
				fenceElectricObject[1] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_LightningWall02_EF" ).gameObject;
				fenceElectricObject[2] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_LightningWall03_EF" ).gameObject;
				fenceElectricObject[3] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_LightningWall04_EF" ).gameObject;

				fenceElectricObject[0].transform.localPosition = new Vector3( fenceElectricObject[0].transform.localPosition.x , fenceElectricObject[0].transform.localPosition.y ,-1.9f );
				fenceElectricObject[1].transform.localPosition = new Vector3( fenceElectricObject[1].transform.localPosition.x , fenceElectricObject[1].transform.localPosition.y ,-1.9f );
				fenceElectricObject[2].transform.localPosition = new Vector3( fenceElectricObject[2].transform.localPosition.x , fenceElectricObject[2].transform.localPosition.y , 0.1f );
				fenceElectricObject[3].transform.localPosition = new Vector3( fenceElectricObject[3].transform.localPosition.x , fenceElectricObject[3].transform.localPosition.y , 2.1f );

				// Timers are drawn again after a side change, and all walls start hidden.
				for( int i = 0; i < 4; ++i )
				{
					nextFenceTime[i] = MTime.time + Random.Range( fenceFrankenFunctionTable.obstcleIntervalMin , fenceFrankenFunctionTable.obstcleIntervalMax );
					showFenceTime[i] = -1.0f;
					lightPylon[i] = false;
					fenceElectricObject[i].SetActive( false );
				}

				if( fencePylonObject == null )
				{
					fencePylonObject = new GameObject[5];
				}

				fencePylonObject[0] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_L01_EF" ).gameObject;
				fencePylonObject[1] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_L02_EF" ).gameObject;
				fencePylonObject[2] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_L03_EF" ).gameObject;
				fencePylonObject[3] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_L04_EF" ).gameObject;
				fencePylonObject[4] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_L05_EF" ).gameObject;

				fencePylonObject[0].transform.localPosition = new Vector3( fencePylonObject[0].transform.localPosition.x , fencePylonObject[0].transform.localPosition.y , -2.0f );
				fencePylonObject[1].transform.localPosition = new Vector3( fencePylonObject[1].transform.localPosition.x , fencePylonObject[1].transform.localPosition.y , -2.0f );
				fencePylonObject[2].transform.localPosition = new Vector3( fencePylonObject[2].transform.localPosition.x , fencePylonObject[2].transform.localPosition.y , 0.0f );
				fencePylonObject[3].transform.localPosition = new Vector3( fencePylonObject[3].transform.localPosition.x , fencePylonObject[3].transform.localPosition.y , 2.0f );
				fencePylonObject[4].transform.localPosition = new Vector3( fencePylonObject[4].transform.localPosition.x , fencePylonObject[4].transform.localPosition.y , 2.0f );

				for( int i = 0; i < 5; ++i )
				{
					if( fencePylonObject[i].animation != null )
					{
						fencePylonObject[i].animation.Stop();
					}
				}

				// Pylons 0→1 and 4→3 share a z value (horizontal segments), while 1→2→3 share x =
				// -280 (vertical segments).
				fencePylonPos[0] = new Vector3( -336.0f , 0.0f , -91.0f );
				fencePylonPos[1] = new Vector3( -280.0f , 0.0f , -91.0f );
				fencePylonPos[2] = new Vector3( -280.0f , 0.0f ,  -1.0f );
				fencePylonPos[3] = new Vector3( -280.0f , 0.0f ,  91.0f );
				fencePylonPos[4] = new Vector3( -337.0f , 0.0f ,  91.0f );

				// Each hit rect covers its segment plus d = damageRange·oneMeter.v on both sides
				// across it. Segment 0 is x from -336 over width 56, z from -91-d over height 2d.
				// Segment 1 is x from -280-d over width 2d, z from -91 over height 90.
				fenceElectricRect[0].Set( fencePylonPos[0].x , fencePylonPos[0].z - fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v , fencePylonPos[1].x - fencePylonPos[0].x , fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v * 2.0f );
				fenceElectricRect[1].Set( fencePylonPos[1].x - fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v , fencePylonPos[1].z , fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v * 2.0f , fencePylonPos[2].z - fencePylonPos[1].z );
				fenceElectricRect[2].Set( fencePylonPos[2].x - fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v , fencePylonPos[2].z , fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v * 2.0f , fencePylonPos[3].z - fencePylonPos[2].z );
				fenceElectricRect[3].Set( fencePylonPos[4].x , fencePylonPos[4].z - fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v , fencePylonPos[3].x - fencePylonPos[4].x , fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v * 2.0f );
			}
		}
		else
		{
			if( fenceParentType != 2 )
			{
				fenceParentType = 2;
				if( fenceParentObject != null )
				{
					Object.Destroy( fenceParentObject );
				}
				fenceParentObject	= Resource.Load<GameObject>( "Graphic/Effect/Prefab/Specialemode_Obstruction_ElecFillar_R_EF" );
				fenceParentObject	= Object.Instantiate( fenceParentObject ) as GameObject;
				fenceParentObject.transform.parent = ObjectManager.Instance.gameObject.transform;
				fenceParentObject.transform.localPosition = myPlayer.ball.ConvertFieldPosition( new Vector3( myPlayer.ball.fieldHalfSizeX.v , 0.0f , 0.0f ) );
				fenceParentObject.transform.localScale = Vector3.one;
				fenceParentObject.transform.localRotation = Quaternion.identity;

				if( fenceElectricObject == null )
				{
					fenceElectricObject = new GameObject[4];
				}

				fenceElectricObject[0] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_LightningWall_R01_EF" ).gameObject;
				fenceElectricObject[1] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_LightningWall_R02_EF" ).gameObject;
				fenceElectricObject[2] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_LightningWall_R03_EF" ).gameObject;
				fenceElectricObject[3] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_LightningWall_R04_EF" ).gameObject;

				fenceElectricObject[0].transform.localPosition = new Vector3( fenceElectricObject[0].transform.localPosition.x , fenceElectricObject[0].transform.localPosition.y ,-1.9f );
				fenceElectricObject[1].transform.localPosition = new Vector3( fenceElectricObject[1].transform.localPosition.x , fenceElectricObject[1].transform.localPosition.y ,-1.9f );
				fenceElectricObject[2].transform.localPosition = new Vector3( fenceElectricObject[2].transform.localPosition.x , fenceElectricObject[2].transform.localPosition.y , 0.1f );
				fenceElectricObject[3].transform.localPosition = new Vector3( fenceElectricObject[3].transform.localPosition.x , fenceElectricObject[3].transform.localPosition.y , 2.1f );

				for( int i = 0; i < 4; ++i )
				{
					nextFenceTime[i] = MTime.time + Random.Range( fenceFrankenFunctionTable.obstcleIntervalMin , fenceFrankenFunctionTable.obstcleIntervalMax );
					showFenceTime[i] = -1.0f;
					lightPylon[i] = false;
					fenceElectricObject[i].SetActive( false );
				}

				if( fencePylonObject == null )
				{
					fencePylonObject = new GameObject[5];
				}

				fencePylonObject[0] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_R01_EF" ).gameObject;
				fencePylonObject[1] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_R02_EF" ).gameObject;
				fencePylonObject[2] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_R03_EF" ).gameObject;
				fencePylonObject[3] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_R04_EF" ).gameObject;
				fencePylonObject[4] = fenceParentObject.transform.FindChild( "Specialemode_Obstruction_ElecFillar_R05_EF" ).gameObject;

				fencePylonObject[0].transform.localPosition = new Vector3( fencePylonObject[0].transform.localPosition.x , fencePylonObject[0].transform.localPosition.y , -2.0f );
				fencePylonObject[1].transform.localPosition = new Vector3( fencePylonObject[1].transform.localPosition.x , fencePylonObject[1].transform.localPosition.y , -2.0f );
				fencePylonObject[2].transform.localPosition = new Vector3( fencePylonObject[2].transform.localPosition.x , fencePylonObject[2].transform.localPosition.y , 0.0f );
				fencePylonObject[3].transform.localPosition = new Vector3( fencePylonObject[3].transform.localPosition.x , fencePylonObject[3].transform.localPosition.y , 2.0f );
				fencePylonObject[4].transform.localPosition = new Vector3( fencePylonObject[4].transform.localPosition.x , fencePylonObject[4].transform.localPosition.y , 2.0f );

				for( int i = 0; i < 5; ++i )
				{
					if( fencePylonObject[i].animation != null )
					{
						fencePylonObject[i].animation.Stop();
					}
				}

				// Right-side pylons mirror the left ones in x, so the rects below start from the
				// smaller x of each pair to keep widths positive.
				fencePylonPos[0] = new Vector3(  336.0f , 0.0f , -91.0f );
				fencePylonPos[1] = new Vector3(  280.0f , 0.0f , -91.0f );
				fencePylonPos[2] = new Vector3(  280.0f , 0.0f ,  -1.0f );
				fencePylonPos[3] = new Vector3(  280.0f , 0.0f ,  91.0f );
				fencePylonPos[4] = new Vector3(  337.0f , 0.0f ,  91.0f );

				fenceElectricRect[0].Set( fencePylonPos[1].x , fencePylonPos[1].z - fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v , fencePylonPos[0].x - fencePylonPos[1].x , fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v * 2.0f );
				fenceElectricRect[1].Set( fencePylonPos[1].x - fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v , fencePylonPos[1].z , fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v * 2.0f , fencePylonPos[2].z - fencePylonPos[1].z );
				fenceElectricRect[2].Set( fencePylonPos[2].x - fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v , fencePylonPos[2].z , fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v * 2.0f , fencePylonPos[3].z - fencePylonPos[2].z );
				fenceElectricRect[3].Set( fencePylonPos[3].x , fencePylonPos[3].z - fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v , fencePylonPos[4].x - fencePylonPos[3].x , fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v * 2.0f );
			}
		}
	}

	/// <summary>
	/// Calls InitFenceFranken first on every frame, so a side change rebuilds the fence before it
	/// is used. Per segment, the pylons warn 2 seconds ahead; the wall then stays on for
	/// holdingTime before being rescheduled. Pylon proximity is checked every frame whether walls
	/// are on or not.
	/// </summary>
	private void UpdateFenceFranken()
	{
		InitFenceFranken();

		Ball playBall = myPlayer.ball;
		for( int i = 0; i < 4; ++i )
		{
			// Switching off: the next activation is drawn from the interval range, and the wall
			// sound is stopped.
			if( showFenceTime[i] >= 0.0f && showFenceTime[i] < MTime.time )
			{
				showFenceTime[i] = -1.0f;
				nextFenceTime[i] = MTime.time + Random.Range( fenceFrankenFunctionTable.obstcleIntervalMin , fenceFrankenFunctionTable.obstcleIntervalMax );
				lightPylon[i] = false;
				fenceElectricObject[i].SetActive( false );
				SoundManager.Instance.StopSoundByUniqId( fenceSoundId[i] );
				fenceSoundId[i] = 0;
			}
			// With nextFenceTime at 50, both end pylons start their warning clip at 48 and the
			// wall turns on at 50; lightPylon keeps the clip from restarting.
			if( lightPylon[i] == false && nextFenceTime[i] >= 0.0f && nextFenceTime[i] - 2.0f < MTime.time )
			{
				lightPylon[i] = true;
				fencePylonObject[i].animation.Stop();
				fencePylonObject[i].animation.Play( "Specialemode_Obstruction_ElecFillar_L_EF" );
				fencePylonObject[i+1].animation.Stop();
				fencePylonObject[i+1].animation.Play( "Specialemode_Obstruction_ElecFillar_L_EF" );
			}
			if( nextFenceTime[i] >= 0.0f && nextFenceTime[i] < MTime.time )
			{
				nextFenceTime[i] = -1.0f;
				// The wall stays on until now + holdingTime.
				showFenceTime[i] = MTime.time + fenceFrankenFunctionTable.holdingTime;
				fenceElectricObject[i].SetActive( true );
				fencePylonObject[i].animation.Stop();
				fencePylonObject[i].animation.Play( "Specialemode_Obstruction_ElecFillar_L_L_EF" );
				fencePylonObject[i+1].animation.Stop();
				fencePylonObject[i+1].animation.Play( "Specialemode_Obstruction_ElecFillar_L_L_EF" );

				if( fenceSoundId[i] > 0 )
				{
					SoundManager.Instance.StopSoundByUniqId( fenceSoundId[i] );
				}
				// The id of the sound just played is stored so that switching off or Destructor
				// can stop it.
				SoundManager.Instance.PlaySound( 1078 , 0.0f , 1f , true , fencePylonPos[2].x );
				fenceSoundId[i] = SoundManager.Instance.lastPlayEffectSoundUniqId;
			}
			if( showFenceTime[i] >= 0.0f ) // 전기 담장이 활성화 상태일 때만
			{
				// 전기 담장과 선수 충돌 확인
				Player[] oppPlayerList = null;
				if( myPlayer.bMyTeam == true )
				{
					oppPlayerList = myPlayer.enemy;
				}
				else
				{
					oppPlayerList = myPlayer.player;
				}
				// While a segment is on, opposing outfield players who are not taking a kick-off,
				// free kick, corner, penalty or throw-in are hit whenever their x, z lies in the
				// segment's rect, and the hit is applied again on every frame they stay inside.
				for( int j = 0; j < 11; j++ )
				{
					Player getPlayer = oppPlayerList[j];

					if( getPlayer.myPositionType == Player.PositionType.GOALKEEPER )
					{
						continue;
					}
					if( getPlayer.bKickOffKicker == true || getPlayer.bFreeKicker == true || getPlayer.bCornerKicker == true || getPlayer.bPenaltyKicker == true || getPlayer.bThrower == true )
					{
						continue;
					}
					Vector2 getPlayerPos =  new Vector2( getPlayer.transform.localPosition.x , getPlayer.transform.localPosition.z );
					if( fenceElectricRect[i].Contains( getPlayerPos ) == true )
					{
						if( getPlayer == playBall.owner )
						{
							// The ball is knocked 3·oneMeter.v along the player's facing
							// direction.
							getPlayer.LooseBall( 3 , 3.0f * Ball.oneMeter.v , 30.0f , getPlayer.currentAvatarDirection , getPlayer , 0.0f , false );
						}

						// SetSpecialDebuff returns the blind duration, which is used both for the
						// BLIND state and for the shock effect on a victim who is himself a
						// Franken player.
						float blindTime = getPlayer.SetSpecialDebuff( fenceFrankenFunctionTable , -1.0f );

						getPlayer.SetSpecailState( (uint)SpecialState.BLIND , blindTime );

						FrankenPlayer getPlayerFranken = getPlayer.GetSpecialPlayer<FrankenPlayer>();

						if( getPlayerFranken != null )
						{
							getPlayerFranken.ShowElectricShockEffect( true , blindTime );
						}
					}
				}

				//공도 선 위치 확인
				bool		isFenceCollision = false;
				// Only a moving or loose ball last touched by the other team is blocked.
				if( ( playBall.eState == Ball.BallState.PASSING || playBall.eState == Ball.BallState.LOBBING_PASS || 
					playBall.eState == Ball.BallState.SHOOT || playBall.eState == Ball.BallState.SHOOT_OUT || 
					playBall.eState == Ball.BallState.LOBBING_SHOOT || playBall.eState == Ball.BallState.LOOSE ) &&
					playBall.ballLastTouchPlayer != null && 
					playBall.ballLastTouchPlayer.bMyTeam != myPlayer.bMyTeam )
				{
					if( i == 0 || i == 3 )
					{
						// 수직 선과의 충돌 확인
						if( ( prevBallPos.z > fencePylonPos[i].z && playBall.gameObject.transform.localPosition.z <= fencePylonPos[i].z )||
							( prevBallPos.z < fencePylonPos[i].z && playBall.gameObject.transform.localPosition.z >= fencePylonPos[i].z ) )
						{
							// For segments 0 and 3, whose pylons share z, the cheap test first
							// checks that the ball crossed that z since the last frame. The exact
							// segment intersection is then tested.
							if( Ball.IsIntersectLineToLine( prevBallPos , playBall.gameObject.transform.localPosition , fencePylonPos[i] , fencePylonPos[i+1] ) == true )
							{
								isFenceCollision = true;
							}
						}
					}
					else
					{
						// 수평 선과의 충돌 확인
						if( ( prevBallPos.x > fencePylonPos[i].x && playBall.gameObject.transform.localPosition.x <= fencePylonPos[i].x )||
							( prevBallPos.x < fencePylonPos[i].x && playBall.gameObject.transform.localPosition.x >= fencePylonPos[i].x ) )
						{
							// Segments 1 and 2 share x, so the same test is done on x.
							if( Ball.IsIntersectLineToLine( prevBallPos , playBall.gameObject.transform.localPosition , fencePylonPos[i] , fencePylonPos[i+1] ) == true )
							{
								isFenceCollision = true;
							}
						}
					}
				}
				if( isFenceCollision == true )
				{
					// The ball is dropped along its original direction with a speed limited to 3
					// meters: a destination 10 meters away gives 3·oneMeter.v, one 1 meter away
					// gives oneMeter.v. cantOwnLooseBall is set afterwards.
					Vector3 destDistance = playBall.destXZ - playBall.gameObject.transform.localPosition;
					destDistance.y = 0.0f;
					float lockPower = Mathf.Min( destDistance.magnitude , 3.0f * Ball.oneMeter.v );
					myPlayer.SetAttack( true );
					playBall.LooseBall( destDistance.normalized * lockPower , 30.0f , playBall.ballLastTouchPlayer , 0.0f , false );
					playBall.cantOwnLooseBall = true;
				}
			}
		}

		// Pylons hit players within damageRange meters of any of the five pylons, squared as in
		// UpdateAngryAI, and regardless of whether a wall is on.
		float sqrDamageDistance = fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v;
		sqrDamageDistance *= sqrDamageDistance;
		for( int j = 0; j < 5; j++ )
		{
			// 전기 담장과 선수 충돌 확인
			Player[] oppPlayerList = null;
			if( myPlayer.bMyTeam == true )
			{
				oppPlayerList = myPlayer.enemy;
			}
			else
			{
				oppPlayerList = myPlayer.player;
			}
			for( int i = 0; i < 11; i++ )
			{
				Player getPlayer = oppPlayerList[i];

				if( getPlayer.myPositionType == Player.PositionType.GOALKEEPER )
				{
					continue;
				}
				if( getPlayer.bKickOffKicker == true || getPlayer.bFreeKicker == true || getPlayer.bCornerKicker == true || getPlayer.bPenaltyKicker == true || getPlayer.bThrower == true )
				{
					continue;
				}
				if( ( fencePylonPos[j] - getPlayer.transform.localPosition ).sqrMagnitude < sqrDamageDistance )
				{
					if( getPlayer == playBall.owner )
					{
						getPlayer.LooseBall( 3 , 3.0f * Ball.oneMeter.v , 30.0f , getPlayer.currentAvatarDirection , getPlayer , 0.0f , false );
					}

					float blindTime = getPlayer.SetSpecialDebuff( fenceFrankenFunctionTable , -1.0f );
					getPlayer.SetSpecailState( (uint)SpecialState.BLIND , blindTime );
					// The player is also pushed into a 0.3-second electric shock action toward a
					// point damageRange meters behind his facing direction.
					getPlayer.SetActionInfo( 0.3f , 0.0f , 0.0f , true , Player.ACT_FSM.PLAYER_ELECTRONIC_SHOCK , Vector3.zero , 
						getPlayer.transform.localPosition + -getPlayer.currentAvatarDirection.normalized * fenceFrankenFunctionTable.damageRange * Ball.oneMeter.v , false );

					FrankenPlayer getPlayerFranken = getPlayer.GetSpecialPlayer<FrankenPlayer>();

					if( getPlayerFranken != null )
					{
						getPlayerFranken.ShowElectricShockEffect( true , blindTime );
					}
				}
			}
			if( fencePylonObject[j].animation != null )
			{
				// Pylon j borders segments j-1 and j, and the short circuit keeps pylons 0 and 4
				// from reading past the array ends. The third clip starts only when every segment
				// touching the pylon is off and not warning, and not while it is already playing.
				if( ( j == 0 || ( showFenceTime[j-1] < 0.0f && !lightPylon[j-1] ) ) &&
					( j == 4 || ( showFenceTime[j] < 0.0f && !lightPylon[j] ) ) )
				{
					if( !fencePylonObject[j].animation.IsPlaying( "Specialemode_Obstruction_ElecFillar_L_L_L_EF" ) )
					{
						fencePylonObject[j].animation.Stop();
						fencePylonObject[j].animation.Play( "Specialemode_Obstruction_ElecFillar_L_L_L_EF" );
					}
				}
			}
		}

		// Stored last so that next frame's crossing test compares against this frame's ball
		// position. Before the first fence update this is Vector3.zero.
		prevBallPos = playBall.gameObject.transform.localPosition;
	}
}
