/*
 * Base class for special players, with empty virtual hooks (Destructor, RefereeTime, Update) that
 * subclasses can override, plus static helpers that gate and aim special-object throws.
 * CheckPreState first runs CheckInput, then for move patterns 5 and 6 also requires the ball to be
 * held by the other team. GetObjectDirections picks a base angle from the move pattern, fans
 * obstcleCreateCount directions around it and turns them into destination points. Callers must
 * keep throwDirUp and thorwDir between calls so the FIX pattern's sweep continues where it left
 * off.
 */
using UnityEngine;
using System;

/// <summary>
/// 게임잼 기준 특수 아이템 기본 기능 처리.
/// </summary>
public class SpecialBasePlayer
{
	// 마스크 버튼(기능키)으로 던지는 특수 능력 (CheckInput 의 4)
	public enum ObjectCreateType
	{
		THROW = (int)GameManager.SpecialPlayerFunctionTable.ObjectCreateType.FUNCTION_KEY_CREATE,
	}

	public enum SpecialPlayerType
	{
		/// <summary>
		/// Members take consecutive values from 0, so BOMB is 1 and MUMMY is 7.
		/// </summary>
		NONE			= 0,
		BOMB				,		// 폭탄 소환.
		PUMPKIN				,		// 호박 대포.
		FRANKEN				,		// 프랑켄슈타인.
		RUGBY				,		// 럭비공.
		OIL					,		// 오일리.
		SPARTA				,		// 스파르타쿠스.
		MUMMY               ,       // 미라.
	}

	// Variables.
	public SpecialPlayerType playerType = SpecialPlayerType.NONE;				// SpecialPlayer 타입.
		
	// SpecialPlayer가 있는 Player.
	public Player myPlayer = null;

	/// <summary>
	/// Destructor.
	/// </summary>
	public virtual void Destructor()
	{
	}

	/// <summary>
	/// 심판 UI 업데이트에 필요합니다.
	/// </summary>
	public virtual void RefereeTime()
	{
	}

	/// <summary>
	/// Update.
	/// </summary>
	public virtual void Update()
	{
	}

    // SpecialObject 생성전 조건 검사.
    public static bool CheckInput(int objectCreateType)
    {
		// Type 1 always passes, type 4 depends on the control mode, and any other value returns
		// false.
		bool bValue = false;

		if( objectCreateType == 1 )
        {
			bValue = true;
		}
		else if( objectCreateType == 4 )
        {
			if( ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE )
            {
				// GetMouseButtonDown(1) is the right button and is true only on the frame it goes
				// down, so holding it does not repeat throws.
				if( Input.GetMouseButtonDown( 1 ) == true )
                {
					bValue = true;
				}
			}
			else if( ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE )
            {
				// The controller is null-checked before its mask-button flag is read; a missing
				// controller simply blocks the throw.
				if( (GameManager.Instance.zoomCameraController != null) && (GameManager.Instance.zoomCameraController.bPressMaskButton == true) )
                {
					bValue = true;
				}
			}
		}

        return bValue;
    }

	// SpecialObject 생성전 사전조건 검사.
	public static bool CheckPreState( int objectCreateType, 
		int movePattern, 
		Player specialPlayer )
	{
		if( CheckInput( objectCreateType ) == false ) {
			return false;
		}

		// 공격 자세를 했을 때만.
		if( (movePattern == 5) || (movePattern == 6) ) {
			// specialPlayer is dereferenced here, so it must be non-null for patterns 5 and 6; a
			// loose ball or one held by a teammate blocks the throw.
			if( (specialPlayer.ball.owner == null) || (specialPlayer.ball.owner.bMyTeam == specialPlayer.bMyTeam) ) {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// 발사체 방향 정보 계산.
	/// </summary>
	public static void GetObjectDirections( 
		GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable,
		int _movePattern,
        Player specialPlayer,
        Player ballOwner,
        Vector3 specialPlayerPos,
        Vector3 specialPlayerDir,
        ref bool throwDirUp,
        ref int thorwDir,
        ref Vector3[] throwDestPos,
		ref Player nearDefender )
	{
		float throwAngle = 0.0f;
		// 타겟팅 계산을 하기 위해옵니다.
		Vector3 differenceVector = Vector3.zero;
		// true일때는 방향 정보를 보정 해줍니다.
		bool bDirReversExcute = false;

		GameManager.SpecialPlayerFunctionTable.MovePattern movePattern = (GameManager.SpecialPlayerFunctionTable.MovePattern)_movePattern;

		// FIX ping-pongs thorwDir between 0 and 4: starting at 3 going up gives 4 and turns down,
		// then 3, 2, 1, 0, where it turns up again.
		if( movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.FIX ) {
			if( throwDirUp == true ) {
				++thorwDir;
			}
			else {
				--thorwDir;
			}

			if( thorwDir == 4 ) {
				throwDirUp = false;
			}
			else if( thorwDir == 0 ) {
				throwDirUp = true;
			}
			bDirReversExcute = true;
		}
		else if( movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.RANDOM ) {
			// The integer Range excludes its upper bound, so this yields one of the five fixed
			// lanes 0 to 4.
			thorwDir = UnityEngine.Random.Range( 0, 5 );
			bDirReversExcute = true;
		}
		else if( movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.PLAYER_DIR ) {
			// Negative codes select the computed-angle cases in the switch below instead of a
			// fixed lane.
			thorwDir = -1;
			bDirReversExcute = false;
		} 
		else if( movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.FORWARD_FIX ) {
			thorwDir = 2;
			bDirReversExcute = true;
		}
		else if( movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.BALL_OWNER ) {
			thorwDir = -2;
			// ballOwner is used without a null check in both ball-owner patterns.
			differenceVector = ballOwner.transform.localPosition - specialPlayerPos;
			bDirReversExcute = false;
		}
		else if( movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.BALL_OWNER_DIR ) {
			thorwDir = -3;
			differenceVector = ballOwner.transform.localPosition - specialPlayerPos;
			bDirReversExcute = false;
		} 
		else if( movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.NEAR_DEFENDER ) {
			thorwDir = -4;
			if( specialPlayer != null ) {
				nearDefender = specialPlayer.GetNearEnemyDefender();
			}
			else {
				nearDefender = null;
			}

			// Without a nearby defender, the aim falls back to the player's facing direction.
			if( nearDefender == null ) {
				thorwDir = -1;
			}
			else {
				differenceVector = nearDefender.transform.localPosition - specialPlayerPos;
			}

			bDirReversExcute = false;
		}

		// Angles are Y rotations in degrees. Negating Atan2 makes Euler(0, angle, 0) * right point
		// along the source vector: direction (0,0,1) gives atan2 = π/2, so -90°, which rotates
		// right onto +z. A thorwDir outside these cases leaves the angle at 0.
		switch( thorwDir ) {
			case 0:
				// 가장 위쪽 끝.
				throwAngle = -60;
				break;
			case 1:
				// 끝에서 2번째.
				throwAngle = -30;
				break;
			case 2:
				// 중앙.
				throwAngle = 0;
				break;
			case 3:
				// 끝에서 2번째.
				throwAngle = 30;
				break;
			case 4:
				// 가장 아래쪽 끝.
				throwAngle = 60;
				break;
			case -1:
				// 선수가 바라보는 방향으로 이동. 
				throwAngle = Mathf.Atan2( specialPlayerDir.z, specialPlayerDir.x ) * -180 / 3.1415926535897932384626433832795f;
				break;
			case -2:
				// 소지자 방향으로 이동.
				throwAngle = Mathf.Atan2( differenceVector.z, differenceVector.x ) * -180 / 3.1415926535897932384626433832795f;
				break;
			case -3:
				// 소지자 방향 대치 캐릭터 축 방향으로 이동.
				throwAngle = Mathf.Atan2( differenceVector.z, differenceVector.x ) * -180 / 3.1415926535897932384626433832795f;
				break;
			case -4:
				// 가장 가까운 수비자.
				throwAngle = Mathf.Atan2( differenceVector.z, differenceVector.x ) * -180 / 3.1415926535897932384626433832795f;
				break;
		}

		// One destination per created object; a count of 0 yields an empty array and no loop runs.
		throwDestPos = new Vector3[ specialPlayerFunctionTable.obstcleCreateCount ];

		// 인원수 만큼 생성.
		if( throwDestPos.Length % 2 == 1 ) {
			// 중앙 위치에 한명 생성.
			throwDestPos[0] = Quaternion.Euler( 0, throwAngle, 0 ) * Vector3.right;

			float reverseAngle = throwAngle;
			float reverseAngle2 = throwAngle;

			// Odd count: index 0 takes the base angle, and each pair (1,2), (3,4)… moves a further
			// 15–30° out on each side. For a count of 3, index 1 is at angle − r1 and index 2 is
			// at angle + r2.
			for( int i = 0; i < throwDestPos.Length / 2; ++i ) {
				reverseAngle -= UnityEngine.Random.Range( 15.0f, 30.0f );
				reverseAngle2 += UnityEngine.Random.Range( 15.0f, 30.0f );

				throwDestPos[i * 2 + 1] = Quaternion.Euler( 0, reverseAngle, 0 ) * Vector3.right;
				throwDestPos[i * 2 + 2] = Quaternion.Euler( 0, reverseAngle2, 0 ) * Vector3.right;
			}
		}
		else {
			// 짝수는 약간 틀어진 위치에 생성.
			float reverseAngle = throwAngle + UnityEngine.Random.Range( 15.0f, 30.0f ) * 0.5f;
			// Even count: one walk starts 7.5–15° above the base, and the other starts a further
			// 15–30° below that. Each loop step then moves the two walks by fresh 15–30° amounts
			// and fills indices 2i and 2i+1.
			float reverseAngle2 = reverseAngle - UnityEngine.Random.Range( 15.0f, 30.0f );

			for( int i = 0; i < throwDestPos.Length / 2; ++i ) {
				reverseAngle -= UnityEngine.Random.Range( 15.0f, 30.0f );
				reverseAngle2 += UnityEngine.Random.Range( 15.0f, 30.0f );

				throwDestPos[i * 2] = Quaternion.Euler( 0, reverseAngle, 0 ) * Vector3.right;
				throwDestPos[i * 2 + 1] = Quaternion.Euler( 0, reverseAngle2, 0 ) * Vector3.right;
			}
		}

		// 선수가 반대 방향을 보고 있으면 반대로 처리.
		for( int i = 0; i < throwDestPos.Length; ++i ) {
			// Only FIX, RANDOM and FORWARD_FIX set bDirReversExcute, so only their lanes mirror on
			// x when the player attacks to the left.
			if( bDirReversExcute == true && specialPlayer != null && specialPlayer.bAttackDirectionIsLeft == true ) {
				throwDestPos[i].x = -throwDestPos[i].x;
			}

			// 소지자 방향으로 왔는지 확인.
			if( movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.BALL_OWNER && ballOwner != null ) {
				float targetDistance = Vector3.Distance( ballOwner.transform.localPosition, specialPlayerPos );
				// Directions are unit length, so each point lands at the ball owner's distance. It
				// is then pushed along the owner's facing by a random targetFront distance scaled
				// by Ball.oneMeter.v.
				throwDestPos[i] = specialPlayerPos + throwDestPos[i].normalized * targetDistance;

				throwDestPos[i] +=
					ballOwner.currentAvatarDirection.normalized * UnityEngine.Random.Range( specialPlayerFunctionTable.targetFrontMinDistance, specialPlayerFunctionTable.targetFrontMaxDistance ) * Ball.oneMeter.v;
			}
			else if( movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.NEAR_DEFENDER && nearDefender != null ) {
				float targetDistance = Vector3.Distance( nearDefender.transform.localPosition, specialPlayerPos );
				// Same placement as the ball-owner case, using the nearest defender's distance and
				// facing.
				throwDestPos[i] = specialPlayerPos + throwDestPos[i].normalized * targetDistance;

				throwDestPos[i] += 
					nearDefender.currentAvatarDirection.normalized * UnityEngine.Random.Range( specialPlayerFunctionTable.targetFrontMinDistance, specialPlayerFunctionTable.targetFrontMaxDistance ) * Ball.oneMeter.v;
			}
			else {
				// All other patterns, BALL_OWNER_DIR included, travel a random moveMin–moveMax
				// distance along the direction, scaled by Ball.oneMeter.v.
				throwDestPos[i] = specialPlayerPos + throwDestPos[i] * UnityEngine.Random.Range( specialPlayerFunctionTable.moveMinDistance, specialPlayerFunctionTable.moveMaxDistance ) * Ball.oneMeter.v;
			}
		}
	}
}
