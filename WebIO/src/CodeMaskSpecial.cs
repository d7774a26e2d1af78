/*
 * Decides which player uses a special mask ability and with which move pattern, then lets the bomb
 * mask throw bombs on a cool time. MaskBase.GetCurrentMovePattern reads the ball owner from
 * GameManager. It picks the user branch only for a my-team mask in analog or touch mode, otherwise
 * the AI branch. It then picks attack or defense by which side owns the ball. MaskBomb.Update
 * calls it each frame once the cool time has passed and input allows, restarts a random cool time,
 * and spawns one thrown bomb per direction from SpecialBasePlayer.GetObjectDirections.
 */
using UnityEngine;
using System;

public class MaskBase
{
	public enum SpecialMaskType
	{
		NONE			= 0,
		BOMB,
		FRANKEN,
		PUMPKIN,
		RUGBY,
		THUNDER,
		KAKSI,
		OIL,
		SPARTA,
		PHARAOH,
		MUMMY,
	}

	/// <summary>
	/// Defaults to true; selects the user-control branch and decides which ball owner counts as
	/// attacking.
	/// </summary>
	public bool bMyTeam = true;

	public SpecialMaskType maskType;
	public GameManager.SpecialPlayerFunctionTable specialPlayerFunctionTable;
	public virtual void Destructor()
	{}
	public virtual void RefereeTime()
	{}
	public virtual void Update()
	{}
	public virtual float GetCoolTimeRate()
	{
		return 0;
	}

	/// <summary>
	/// Results go out through the ref parameters, and bUserControl is set even when false is
	/// returned later; specialPlayerFunctionTable must be non-null because its move patterns are
	/// read unconditionally.
	/// </summary>
	public bool GetCurrentMovePattern(ref bool bUserControl
	                                  , ref Player specialPlayer
	                                  , ref GameManager.SpecialPlayerFunctionTable.MovePattern movePattern)
	{
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;
		if(ball.owner == null)
			return false;
		
		//현재 상태를 판단해서 몬스태 및 구간 정보를 사용한다.
		if(bMyTeam 
		   && (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.ANALOG_MODE
		    || ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE))
		{
			// User defense takes the camera's pressDefensePlayer, which may be null and then fails
			// the check below.
			bUserControl = true;
			
			if(ball.owner.bMyTeam) //중앙 및 상대방
			{
				specialPlayer = ball.owner;
				movePattern = (GameManager.SpecialPlayerFunctionTable.MovePattern)specialPlayerFunctionTable.movePatternUserAttack;
			}
			else //수비를 하는 중
			{
				specialPlayer = ZoomCameraController.pressDefensePlayer;
				movePattern = (GameManager.SpecialPlayerFunctionTable.MovePattern)specialPlayerFunctionTable.movePatternUserDefense;
			}
		}
		else
		{
			bUserControl = false;
			
			// In the AI branch the mask attacks when the owner is on the mask's own side;
			// otherwise the owner's nearest enemy defends.
			if(ball.owner.bMyTeam == bMyTeam) //중앙 및 상대방
			{
				specialPlayer = ball.owner;
				movePattern = (GameManager.SpecialPlayerFunctionTable.MovePattern)specialPlayerFunctionTable.movePatternAiAttack;
			}
			else //수비를 하는 중
			{
				specialPlayer = ball.owner.GetNearEnemyPlayer();
				movePattern = (GameManager.SpecialPlayerFunctionTable.MovePattern)specialPlayerFunctionTable.movePatternAiDefense;
			}
		}
		
		if(specialPlayer == null)
			return false;
		
		//첫번째 진입 시 공 소유 쪽이 팀 라커룸 밖에 있으면 사용 못한다.
		if (bUserControl 
		   && !SpecialBasePlayer.CheckPreState(specialPlayerFunctionTable.obstcleCreateType
		                                      , (int)movePattern
		                                      , specialPlayer))
		{
			return false;
		}

		// Example: with defense_range 4, the nearest enemy defender must be within 6 units, else
		// the ability is not used.
		if(movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.NEAR_DEFENDER)
		{
			Player defender = specialPlayer.GetNearEnemyDefender();
			if(defender == null)
				return false;
			float distance = Vector3.Distance(defender.transform.localPosition
			                                  , specialPlayer.transform.localPosition);
			
			if(distance > specialPlayer.playerInfo.defense_range * 1.5f)
				return false;
		}
		else if(movePattern == GameManager.SpecialPlayerFunctionTable.MovePattern.BALL_OWNER)
		{
			// In the attack branches specialPlayer is the owner itself, so this distance is zero
			// there.
			float distance = Vector3.Distance(ball.owner.transform.localPosition
			                                  , specialPlayer.transform.localPosition);
			if(distance > specialPlayer.playerInfo.defense_range * 1.5f)
				return false;
		}
		
		return true;
	}

	/// <summary>
	/// True only when a table is set and its create type is THROW.
	/// </summary>
	public bool CheckShowMaskButton()
	{
		if(specialPlayerFunctionTable != null
		   && specialPlayerFunctionTable.obstcleCreateType == (int)SpecialBasePlayer.ObjectCreateType.THROW)
		{
			return true;
		}
		
		return false;
	}
}

public class MaskBomb : MaskBase
{
	private float 	startThrowBombTime;
	/// <summary>
	/// Starts at 0, so the first throw only waits for the other conditions.
	/// </summary>
	private float	nextThrowBombTime; //기룹 시간이 지나면 사용 가능해진다.
	/// <summary>
	/// This and bombThrowDirUp go by ref into GetObjectDirections, so any change it makes carries
	/// over to the next throw.
	/// </summary>
	private int		bombThrowDir;			// da 4방향이다.
	private bool	bombThrowDirUp = true;	// 시작은 오른쪽 위로 던진다.

	public MaskBomb()
	{
		maskType = SpecialMaskType.BOMB;
	}

	public override void Update()
	{
		UpdateThrowBombMan();
	}

	/// <summary>
	/// Example: start 10, next 14, now 12 gives (12-10)/(14-10) = 0.5; a non-positive interval
	/// returns 1 to avoid dividing by zero.
	/// </summary>
	public override float GetCoolTimeRate()
	{
		if(nextThrowBombTime <= MTime.time)
			return 1;

		if(nextThrowBombTime - startThrowBombTime <= 0)
			return 1;

		return (MTime.time - startThrowBombTime) / (nextThrowBombTime - startThrowBombTime);
	}

	void UpdateThrowBombMan()
	{
		Ball ball = GameManager.Instance.m_MiniMapPlay.ball;

		// A zero create count turns throwing off entirely.
		if(specialPlayerFunctionTable.obstcleCreateCount > 0 
		   && nextThrowBombTime < MTime.time && ball.owner != null)
		{
			bool bUserControl = true;
			Player specialPlayer = null;
			GameManager.SpecialPlayerFunctionTable.MovePattern movePattern = 
				GameManager.SpecialPlayerFunctionTable.MovePattern.NONE;

			
			// A my-team mask under user control needs CheckInput; outside user-control mode either
			// side throws without input; an opposing mask in user-control mode never throws.
			bool bInput = false;
			if(bMyTeam && ZoomCameraController.IsUserControllMode()
			   && SpecialBasePlayer.CheckInput(specialPlayerFunctionTable.obstcleCreateType))
			{
				bInput = true;
			}
			else if(!ZoomCameraController.IsUserControllMode())
			{
				bInput = true;
			}
			if(!bInput || !GetCurrentMovePattern(ref bUserControl, ref specialPlayer, ref movePattern))
			{
				return;
			}
			
			// The cool time restarts only after a pattern is found; example: min 3, max 5 at time
			// 20 allows the next throw between 23 and 25.
			startThrowBombTime = MTime.time;
			nextThrowBombTime = MTime.time + UnityEngine.Random.Range(specialPlayerFunctionTable.obstcleIntervalMin
			                                                           , specialPlayerFunctionTable.obstcleIntervalMax);
			
			Player targetPlayer = null;
			Vector3[] bombDirArray = null;
			
			SpecialBasePlayer.GetObjectDirections(specialPlayerFunctionTable
			                                      , (int)movePattern
			                                      , specialPlayer
			                                      , ball.owner
			                                      , specialPlayer.transform.localPosition
			                                      , specialPlayer.currentAvatarDirection
			                                      , ref bombThrowDirUp
			                                      , ref bombThrowDir
			                                      , ref bombDirArray
			                                      , ref targetPlayer);
			
			// Damage range is converted with Ball.oneMeter.v and scale is a percentage, so 100
			// gives 1.0.
			for(int i = 0; i < bombDirArray.Length; i++)
			{
				ObjectManager.Instance.AddThrowBomb(specialPlayer
				                                    , specialPlayerFunctionTable
				                                    , specialPlayer.transform.localPosition
				                                    , bombDirArray[i]
				                                    , specialPlayerFunctionTable.moveSpeed
				                                    , specialPlayerFunctionTable.damageRange * Ball.oneMeter.v
				                                    , specialPlayer.bMyTeam
				                                    , specialPlayerFunctionTable.scale * 0.01f
				                                    );
			}
		}
	}
}
