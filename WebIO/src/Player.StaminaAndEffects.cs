/*
 * Part of a football player component that spends and restores stamina, finds defenders, attackers
 * and cross zones on the pitch, starts headers, and drives the on-screen labels and effects that
 * follow the player. Stamina changes all go through calc_stamina, which applies debuffs,
 * active-card cuts and recovery boosts and then clamps. They come either per frame from
 * UpdateStamina or once per match event from UpdateStamina_forOnce, and both then call
 * resetStaminaPenalty. The Init methods create each label or effect object once, and the matching
 * Play, Show and Update methods position them in screen space each frame. Several of them return
 * early or queue work in a multiplayer game outside its set state.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

using GooglePlayGames;

using com.dortedor.chaguapp;
using ChaGuPacketLib;

public partial class Player : MonoBehaviour
{
	public void	SetUnbeatableTime( float unbeatableTime )
	{
		// Keeps the later of the current end time and the new one, so a short window never cuts a
		// longer one already running. For example, an end of 10 with time 8 and a 1 s request
		// stays at 10.
		ownerUnbeatableTime = Mathf.Max(ownerUnbeatableTime, MTime.time + unbeatableTime);
	}

	/// <summary>
	/// Returns the multiplier for stamina costs from the debuff map, or 1 when no cost-increase
	/// debuff is present. Because the map is keyed by effect type, at most one entry can match.
	/// </summary>
	public float GetDebuffStaminaDecreaseUp()
	{
		foreach ( KeyValuePair<int,DebuffInfo> debuffData in myDeBuffMap )
		{
			if ( debuffData.Key == (int)DebuffProtocol.EffectType.STAMINA_COST_INCREASE )
			{
				DebuffInfo data = debuffData.Value;
				return data.debuffPercent;
			}
		}
		return 1f;
	}

	public void calc_stamina(float fStamina)		// 스테미너 계산 : 감소(음수), 증가(양수)
	{		
		// Only costs (negative values) are scaled by debuffs and cards. For example, -10 with a
		// 1.2 debuff becomes -12, and a card with percent1 20 then makes it -12 × 0.8 = -9.6.
		if ( fStamina < 0f )
		{
			fStamina *= GetDebuffStaminaDecreaseUp();

			//ACTIVE 카드 1 : 팀 스태미나 소진비율 감소 적용
			GameManager.MultiSetDeckTable srcData = null;
			// The active card is looked up in the deck of this player's own side, which is the
			// user's side when bMyTeam is set and the opponent's otherwise.
			if ( bMyTeam )
				srcData = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType( (int)CotosProtocol.EffectType.STAMINA_COST_DECREASE );
			else
				srcData = GameManager.Instance.GetEnemyActiveMultiSetDeckByEffectType( (int)CotosProtocol.EffectType.STAMINA_COST_DECREASE );
			if ( srcData != null )
				fStamina *= (1f - (srcData.percent1 * 0.01f));
		}

		// The recovery boost only applies to gains for the user's team. Opponents recover at the
		// plain rate.
		if ( bMyTeam && fStamina > 0f )
		{
			fStamina *= BoostManager.staminaRecoveryUp;
		}

		playerInfo.stamina_now += fStamina;
		// Stamina always stays within 0 and stamina_max, whatever the sign or size of the change.
		playerInfo.stamina_now = Mathf.Clamp( playerInfo.stamina_now, 0, playerInfo.stamina_max );
	}


	/// <summary>
	/// Keeps the stamina penalty in step with stamina. At or below half of stamina_max, the penalty
	/// is updated each time stamina changes. Above half, it is reset to 1 once. prevStamina_now
	/// stops repeat updates while stamina holds still.
	/// </summary>
	public void	resetStaminaPenalty()
	{
		// For example, with stamina_max 100 this branch covers stamina_now from 0 up to 50.
		if( playerInfo.stamina_now <= playerInfo.stamina_max * 0.5f)
		{
			if ( prevStamina_now != playerInfo.stamina_now )
			{
	        	playerInfo.UpdateStaminaPenalty(false, 0.0f);
				prevStamina_now = playerInfo.stamina_now;
			}
		}
		else if( playerInfo.stamina_penalty != 1.0f )
		{
			playerInfo.UpdateStaminaPenalty(true, 1.0f);
			prevStamina_now = playerInfo.stamina_now;
		}
	}

	public void	SetFullStamina()
	{
		playerInfo.stamina_now = playerInfo.stamina_max;
		playerInfo.UpdateStaminaPenalty(true, 1.0f);
		// Recording the new value here means resetStaminaPenalty makes no further update until
		// stamina changes again.
		prevStamina_now = playerInfo.stamina_now;
	}
	
	/// <summary>
	/// Runs each frame. At most one of the per-second rates below is charged to this player,
	/// because bApply records that one was used. The drain on the opposing player at index 0 is not
	/// counted by bApply. Each rate is multiplied by the frame time, and the sign of the formula
	/// value decides whether calc_stamina treats it as cost or gain.
	/// </summary>
	public void	UpdateStamina()
	{
		if( playerInfo==null ) return;
		
		FormulaValue	fm = GameManager.Instance.fm;	// 최고로 빠른 access 방법

		float dt = MTime.deltaTime;

		bool bApply = false;
		if( bAttacking && ball.owner==this )
		{
			if( actFSM==ACT_FSM.DRIBBLE )
			{
				calc_stamina(fm._102601.v*dt);
				bApply = true;
			}		
			// While this player owns the ball in the opponent's penalty area, the player at index
			// 0 of the opposing array is charged as well, in addition to any dribble cost.
			if( InEnemyPenaltyArea() )		// 상대 골대앞에서 dribble, idle, sliding, etc. 하면 수비 스태미너 감소
			{
				if( bMyTeam )
					enemy[0].calc_stamina(fm._102663.v*dt);
				else
					player[0].calc_stamina(fm._102663.v*dt);
			}
		}
		else 
		if( !bAttacking )
		{
			if( actFSM==ACT_FSM.CHASE_BALL )
			{
				float stamina = fm._102621.v;
				
				// A defending goalkeeper chasing an owned ball uses the other rate only when two
				// things hold. The attack must have lasted longer than fm._102625 × 60 in scaled
				// time, and the ball owner must be within 35 m of the end of the field it is
				// attacking.
				if( ball.owner!=null && myPositionType==Player.POSITION_TYPE.GK && IsDefensePlayer() )
				{
					if ( (MTime.time - ball.changeAttackTeamTime) * MiniMapPlay.time_variable.v > fm._102625.v * 60 )
					{
						if( ball.owner.bAttackDirectionIsLeft && ball.owner.transform.localPosition.x < -ball.fieldHalfSizeX.v + 35.0f*Ball.oneMeter.v
							|| !ball.owner.bAttackDirectionIsLeft && ball.owner.transform.localPosition.x > ball.fieldHalfSizeX.v - 35.0f*Ball.oneMeter.v )
						{
							stamina = fm._102626.v;
						}
					}
				}
				
				calc_stamina(stamina*dt);
				bApply = true;
			}			
		}

		bool bMoveBound = InMoveBoundRange();
		
		// Fallback for moving outside the move-bound range when no action rate was charged this
		// frame.
		if( !bApply && !bMoveBound && actFSM==ACT_FSM.MOVE )
		{
			calc_stamina(fm._102641.v*dt);
			bApply = true;
		}							

		// The rate here is a fraction of stamina_max per second. For example, max 100, _102642 of
		// 0.05 and dt of 0.02 give 100 × 0.05 × 0.02 = 0.1 for this frame.
		if( !bApply && bMoveBound && !IsDefensePlayer() && actionTime<0 )
		{
			calc_stamina((playerInfo.stamina_max*fm._102642.v)*dt);
			bApply = true;
		}
		
		resetStaminaPenalty();
	}
	
	/// <summary>
	/// Charges a one-off, unscaled amount for a single match event. Lobbing-pass and low-pass
	/// blocks share one formula value. Event types not listed change no stamina, but the penalty
	/// check still runs.
	/// </summary>
	public void	UpdateStamina_forOnce( EventManager.Type2 type2 )
	{
		FormulaValue	fm = GameManager.Instance.fm;	// 최고로 빠른 access 방법

		float preStamina = playerInfo.stamina_now;
		
		switch( type2 )
		{
		case EventManager.Type2.BREAKTHROUGH_ATTEMP :			calc_stamina(fm._102602.v);		break;

		case EventManager.Type2.TACKLE_ATTEMP :					calc_stamina(fm._102622.v);		break;
		case EventManager.Type2.BLOCK_ATTEMP :					calc_stamina(fm._102623.v);		break;
		case EventManager.Type2.LOBBINGPASS_BLOCK_ATTEMP :		calc_stamina(fm._102624.v);		break;
		case EventManager.Type2.LOWPASS_BLOCK_ATTEMP :			calc_stamina(fm._102624.v);		break;

		case EventManager.Type2.SHOOTFAIL_CATCHING :			calc_stamina(fm._102662.v);		break;
		case EventManager.Type2.SHOOTFAIL_PUNCHING :			calc_stamina(fm._102661.v);		break;

		case EventManager.Type2.SHOOT_ATTEMP :					calc_stamina(fm._102603.v);		break;
		case EventManager.Type2.PASS_ATTEMP :					calc_stamina(fm._102604.v);		break;

		case EventManager.Type2.POTENTIAL_ATTEMP :				calc_stamina(fm._102605.v);		break;
		}
		
		resetStaminaPenalty();
	}

	/// <summary>
	/// Ignored outside active play and when this player does not hold the ball.
	/// </summary>
	public void	touch_PassThru( Vector3 vecDest, bool bLobbing )
	{
		if( !GameManager.Instance.gamePlay ) return;

		if( ball.owner!=this ) return;		// 내 공이 아님
		Attack_PassThru(bLobbing, vecDest);
	}
	
	/// <summary>
	/// Scans the opposing array from index 1 to 10 and skips index 0. It returns the first player
	/// in index order, not the nearest, who has any defense flag set and stands ahead of this
	/// player along the attack direction. It returns null if none qualifies.
	/// </summary>
	public Player IsThereAnyDefenderInFrontOfMe( )
	{
		Player[] enemy;

		if( bMyTeam )
			enemy = this.enemy;
		else
			enemy = player;

		for(int i=1; i<11; ++i )
		{
			Player pd = enemy[i];

			if ( pd.bCurrentBallDefense == false
				&& pd.bCurrentLineDefense == false
				&& pd.bCurrentPersonDefense == false)
				continue;

			// Attacking left means the goal lies toward smaller x, so a defender with a smaller x
			// is ahead.
			if( bAttackDirectionIsLeft )
			{
				if( transform.localPosition.x > pd.transform.localPosition.x )
				{
					return pd;
				}
			}
			else
			{
				if( transform.localPosition.x < pd.transform.localPosition.x )
				{
					return pd;
				}	
			}			
		}
		return null;
	}
	

	/// <summary>
	/// Tests the ball's position, not the player's, against the two cross zones for the current
	/// attack direction. With bCheckHalf, it further requires the ball to be in the goal-side half.
	/// That half's midpoint is taken from the left cross-zone rect for both zones.
	/// </summary>
	public bool IsInCrossZone(bool bCheckHalf = false)	// 크로스 존에 위치했는가?
	{		
		Vector2 vPos = new Vector2(ball.transform.localPosition.x, ball.transform.localPosition.z);

		if( bAttackDirectionIsLeft )
		{
			if( ball.leftCrossZone_LeftAttack.Contains(vPos) || ball.rightCrossZone_LeftAttack.Contains(vPos) )
			{
				if ( bCheckHalf == false )
					return true;
				else
				{
					//체크 타입에 맞게 체크한다면
					if ( vPos.x < (ball.leftCrossZone_LeftAttack.x + ball.leftCrossZone_LeftAttack.width * 0.5f) )
						return true;
				}
			}				
		}
		else
		{
			if( ball.leftCrossZone_RightAttack.Contains(vPos) || ball.rightCrossZone_RightAttack.Contains(vPos) )
			{
				if ( bCheckHalf == false )
					return true;
				else
				{
					//체크 타입에 맞게 체크한다면
					if ( vPos.x > (ball.leftCrossZone_RightAttack.x + ball.leftCrossZone_RightAttack.width * 0.5f) )
						return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Builds the wing strip beside the opponent's penalty area, and tests the player's own
	/// position against it. The strip is as wide as the penalty area from the goal end, and it runs
	/// in z from the penalty area's edge to the touchline. For example, a half-size z of 50 and a
	/// penalty height of 40 give z from 20 to 50 for the top zone and from -50 to -20 for the
	/// bottom.
	/// </summary>
	public bool IsInEnemyCrossZone(bool bTopZone)	// 상대방 크로스 존 안에 들어왔는지
	{
		Vector2 vPos = new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z);
		Rect zone = new Rect();	// 상대방 페널티박스

		if( bAttackDirectionIsLeft && bTopZone )
		{
			zone.Set(-ball.fieldHalfSizeX.v, (ball.leftPenaltyArea.height*0.5f),   ball.leftPenaltyArea.width, ball.fieldHalfSizeZ.v-(ball.leftPenaltyArea.height*0.5f));			
		}
		else if( !bAttackDirectionIsLeft && bTopZone )
		{
			zone.Set(ball.fieldHalfSizeX.v-ball.rightPenaltyArea.width, (ball.rightPenaltyArea.height*0.5f),   ball.rightPenaltyArea.width, ball.fieldHalfSizeZ.v-(ball.rightPenaltyArea.height*0.5f));
		}
		else if( bAttackDirectionIsLeft && !bTopZone )
		{
			zone.Set(-ball.fieldHalfSizeX.v, -ball.fieldHalfSizeZ.v,   ball.leftPenaltyArea.width, ball.fieldHalfSizeZ.v-(ball.leftPenaltyArea.height*0.5f));			
		}
		else if( !bAttackDirectionIsLeft && !bTopZone )
		{
			zone.Set(ball.fieldHalfSizeX.v-ball.rightPenaltyArea.width, -ball.fieldHalfSizeZ.v,   ball.rightPenaltyArea.width, ball.fieldHalfSizeZ.v-(ball.rightPenaltyArea.height*0.5f));
		}

		if( zone.Contains(vPos) ) return true;

		return false;
	}
	
	/// <summary>
	/// Looks for players from this player's own side, other than itself, inside the penalty box
	/// being attacked and more than 25 m away from it. A null list returns true at the first hit.
	/// Otherwise every hit is appended. The result is then true if the list is non-empty, which
	/// includes entries the caller put in before the call.
	/// </summary>
	public bool AreThereAnyAttackersInPenaltyBox( ref List<Player> inPenaltyList, float offsetX = 0 )
	{
		Player[] enemy = null;

		if( bMyTeam )
			enemy = player;
		else
			enemy = this.enemy;
		
		float offsetDir = 1;

		Rect penaltyBox;
		// offsetX widens the box toward the centre of the field. The left box grows rightward
		// through its width, and the right box moves its x left by the same amount it grows, so
		// its goal-side edge stays put.
		if( bAttackDirectionIsLeft ) 
		{
			offsetDir = 1;
			penaltyBox = ball.leftPenaltyArea;
			penaltyBox.width += offsetX;
		}
		else
		{
			offsetDir = -1;
			penaltyBox = ball.rightPenaltyArea;
			penaltyBox.x -= offsetX;
			penaltyBox.width += offsetX;
		}

		for ( int i=0; i<enemy.Length; ++i)
		{
			if ( i != nMyIndex )
			{
				if ( penaltyBox.Contains( new Vector2(enemy[i].transform.localPosition.x, enemy[i].transform.localPosition.z) ) )
				{
					if ( Vector3.Distance( gameObject.transform.localPosition, enemy[i].transform.localPosition) > 25f * Ball.oneMeter.v )
					{
						if ( null == inPenaltyList )
							return true;

						inPenaltyList.Add( enemy[i] );
					}					
				}
			}
		}

		if ( null != inPenaltyList && inPenaltyList.Count > 0 )
			return true;
		return false;
	}

	/// <summary>
	/// Picks the jump start point and then starts a header action that lasts 1.2 × HEADING_FRAME.
	/// Diving headers start from the diving start position plus the offset. A non-diving header
	/// uses plus the offset for the designated ball.header and minus the offset for any other
	/// player.
	/// </summary>
	public void SetHeading(bool bSuccess, bool bDiving = false)
	{		
		Vector3 vecPos;
		Vector3 vecDir;		
		
		if( bDiving )
		{
			Vector3 vec = ball.headerDivingJumpStartPos + ball.headerJumpStartOffset;
			vecPos = vec;
			vecDir = gameObject.transform.localPosition - vec;
			vecDir.y = 0f;
		}
		else
		{
			if( ball.header==this )
			{
				Vector3 vec = ball.headerJumpStartPos + ball.headerJumpStartOffset;
				vecPos = vec;
				vecDir = gameObject.transform.localPosition - vec;
				vecDir.y = 0f;
			}
			else
			{
				Vector3 vec = ball.headerJumpStartPos - ball.headerJumpStartOffset;
				vecPos = vec;
				vecDir = gameObject.transform.localPosition - vec;
				vecDir.y = 0f;
			}
		}
		
		// Only successful headers set replayActFSM. Failed ones leave its previous value.
		if( bDiving )
		{
			if( bSuccess )
			{
				SetActionInfo( 1.2f*HEADING_FRAME, 0.0f, 0, true, ACT_FSM.DIVING_HEADING_SHOOT, Vector3.zero, vecPos, false );
				replayActFSM = ACT_FSM.DIVING_HEADING_SHOOT;
			}
			else
			{
				SetActionInfo( 1.2f*HEADING_FRAME, 0.0f, 0, true, ACT_FSM.DIVING_HEADING,       Vector3.zero, vecPos, false );	// 슛실패
			}				
		}
		else
		{
			if( bSuccess )
			{
				SetActionInfo( 1.2f*HEADING_FRAME, 0.0f, 0, true, ACT_FSM.HEADING_SHOOT, Vector3.zero, vecPos, false );
				replayActFSM = ACT_FSM.HEADING_SHOOT;
			}
			else
			{
				SetActionInfo( 1.2f*HEADING_FRAME, 0.0f, 0, true, ACT_FSM.HEADING,       Vector3.zero, vecPos, false );	// 헤딩실패
			}				
		}
	}
	
	/// <summary>
	/// Shows makeCount clone avatars under the mini player, reusing the list when it is long enough
	/// and otherwise creating only the shortfall. For example, 2 existing and a request for 5
	/// create 3 new ones.
	/// </summary>
	public void CloneAvatar( int makeCount )		// 플레이어 복사
	{
		// Reuse path. The first makeCount clones are shown and the rest hidden. Entries without an
		// object are skipped. In a multiplayer game, clones are not toggled directly; only the
		// show flags are set, outside the set state.
		if ( playerCloneAvatarList.Count >= makeCount )
		{
			for( int i = 0; i < playerCloneAvatarList.Count; ++i )
			{
				PlayerCloneAvatar cloneAvatar = playerCloneAvatarList[i];

				if ( null == cloneAvatar.miniPlayerCloneObj )
					continue;

				if ( i < makeCount )
				{
					if ( !MultiGameManager.IsMultiGame() )
					{
						cloneAvatar.miniPlayerCloneObj.SetActive(true);
						cloneAvatar.avatarCloneComponent.SetAlpha(1f);				
						cloneAvatar.clonePlayerPos = gameObject.transform.localPosition;					
					}
					else
					{						
						if ( !MultiGameManager.IsMultiGameSetState() )
						{
							multiShowCloneAvatar = true;
							multiCloneAlpha = 1f;
						}
					}
				}
				else
				{
					if ( !MultiGameManager.IsMultiGame() )
					{
						cloneAvatar.miniPlayerCloneObj.SetActive(false);
					}
				}
			}

			UpdateMiniPlayerInfo();			
			return;
		}

		// Creation path. Clones that already exist are not re-shown here.
		makeCount -= playerCloneAvatarList.Count;

		for( int i = 0; i < makeCount; ++i )
		{
			PlayerCloneAvatar cloneAvatar = new PlayerCloneAvatar();

			cloneAvatar.miniPlayerCloneObj = new GameObject("clone_avatar");
			cloneAvatar.miniPlayerCloneObj.transform.parent = miniPlayerObj.transform;
			cloneAvatar.miniPlayerCloneObj.transform.localPosition = Vector3.zero;
			cloneAvatar.miniPlayerCloneObj.transform.localScale = Vector3.one;
			cloneAvatar.miniPlayerCloneObj.transform.localRotation = Quaternion.identity;
			cloneAvatar.avatarCloneComponent = cloneAvatar.miniPlayerCloneObj.AddComponent<AvatarComponent>();

			// Each new clone copies the source avatar's parts, current animation clip, uniform
			// colours and position, scale and flip.
			avatarComponent.ClonePartIndexStringInfo( cloneAvatar.avatarCloneComponent );
			cloneAvatar.avatarCloneComponent.ChangeAnimation( avatarComponent.clipName, true );
			avatarComponent.CloneUniformColor( cloneAvatar.avatarCloneComponent );			
			avatarComponent.ClonePosAndScaleAndFlip( cloneAvatar.avatarCloneComponent );
			
			cloneAvatar.clonePlayerPos = gameObject.transform.localPosition;
			playerCloneAvatarList.Add( cloneAvatar );

			// In a multiplayer game outside the set state, new clones start hidden and the show
			// flags are raised instead.
			if ( MultiGameManager.IsMultiGame() )
			{				
				if ( !MultiGameManager.IsMultiGameSetState() )
				{
					cloneAvatar.miniPlayerCloneObj.SetActive(false);
					multiShowCloneAvatar = true;
					multiCloneAlpha = 1f;
				}
			}
		}

		UpdateMiniPlayerInfo();
	}

	/// <summary>
	/// Creates the name label once, hidden, under PotentialNamePanel. Every call then refreshes its
	/// text from the player's card.
	/// </summary>
	public void InitPlayerNameLabel()
	{
		if (null == playerNameLabel)
		{
			GameObject prefab = Resource.Load<GameObject>("Prefabs/PlayerName");
			if (prefab != null)
			{
				GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
				obj.transform.parent = GameObject.Find("PotentialNamePanel").transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = new Vector3(ZoomCameraController.playerNameMul, ZoomCameraController.playerNameMul, 1f);
				obj.transform.localRotation = Quaternion.identity;
				playerNameLabel = obj.GetComponent<UILabel>();
				obj.SetActive(false);
			}
		}

		if (null != playerNameLabel)
		{
			playerNameLabel.text = playerInfo.tableOriginCardInfo.targetName;
		}
	}

	public void UpdatePlayerNameLabel()
	{
		// Skipped in a multiplayer game outside its set state.
		if ( MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState() )
		{
			return;
		}

		if (null != playerNameLabel )
		{
			// The label stays fully visible while this player owns the ball or all names are
			// shown. Otherwise it fades at 2 alpha per second, so from 1 to 0 in 0.5 s. Once it
			// reaches 0, it is deactivated below.
			if (bOwnBall || ( playerNameLabel.gameObject.activeSelf && playerNameLabel.alpha > 0f || ZoomCameraController.showAllPlayerName))
			{
					if (bOwnBall || ZoomCameraController.showAllPlayerName)
					{
						if (!playerNameLabel.gameObject.activeSelf)
						{
							playerNameLabel.gameObject.SetActive(true);		
						}
						playerNameLabel.alpha = 1f;
					}
					else
					{
						playerNameLabel.alpha = Mathf.Max(0f, playerNameLabel.alpha - MTime.deltaTime * 2f);
					}

					// Only the two minimap modes reposition the label. In other modes the zoom
					// factor stays 1 and the position is left unchanged.
					float zoomValue = 1.0f;					
					if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
					{
						zoomValue  = ZoomCameraController.zoomValue / baseZoomValue;
						Vector3 ofs = new Vector3(0f, -7.5f, 0f);
						playerNameLabel.transform.localPosition = GameManager.Instance.zoomCameraController.GetWorldToScreenPointByMiniObjPos(GetMiniPlayerObjPos(false) + ofs);
					}
					else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
					{
						zoomValue = CutinPlayer.zoomValue / baseZoomValue;
						Vector3 ofs = new Vector3(0f, -9f, 0f);
                        playerNameLabel.transform.localPosition = EventManager.Instance.cutinPlayer.GetWorldToScreenPointByMiniObjPos(GetMiniPlayerObjPos(false) + ofs);						
					}
					playerNameLabel.transform.localScale = new Vector3(ZoomCameraController.playerNameMul * zoomValue, ZoomCameraController.playerNameMul * zoomValue, 1f);					
			}
			else if (!bOwnBall && playerNameLabel.gameObject.activeSelf && playerNameLabel.alpha <= 0f)
			{
				playerNameLabel.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Creates the potential-name effect once. It sits under a parent at scale 1.5 that starts
	/// inactive, and the parent is what the Play and Update methods toggle.
	/// </summary>
	public void InitPotentialNameEffect()
	{
		if (null != potentialNameEffectParentObj)
			return;

		GameObject prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/PotentialName");
		if (null != prefab)
		{
			potentialNameEffectParentObj = new GameObject("PotentialNameParent");
			potentialNameEffectParentObj.transform.parent = GameObject.Find("PotentialNamePanel").transform;
			potentialNameEffectParentObj.transform.localPosition = Vector3.zero;
			potentialNameEffectParentObj.transform.localScale = Vector3.one * 1.5f;
			potentialNameEffectParentObj.transform.localRotation = Quaternion.identity;

			potentialNameEffectObj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			potentialNameEffectObj.transform.parent = potentialNameEffectParentObj.transform;
			potentialNameEffectObj.transform.localPosition = Vector3.zero;
			potentialNameEffectObj.transform.localScale = Vector3.one;			
			potentialNameEffectObj.transform.localRotation = Quaternion.identity;
			potentialNameScript = potentialNameEffectObj.GetComponentInChildren<PotentialName>();
			potentialNameEffectParentObj.SetActive(false);
		}
	}

	void InitFriendIcon()
	{
		if ( null != friendIcon )
			return;

		// The icon is attached only to the player whose uniqId matches a non-zero loaned-friend
		// UID. The image URL stays empty when no friend info is found for the loaned friend's PID.
		if ( ( GameManager.Instance.specialModeLoaned_FriendPlayerUID.v != 0 )
			&& ( GameManager.Instance.specialModeLoaned_FriendPlayerUID.v == playerInfo.uniqId ) )
		{
			Transform parent = GameObject.Find("PotentialNamePanel").transform;

			string specialModeLoaned_FriendPlayerProfileImageUrl = string.Empty;
            GameManager.MyFriendInfo myFriendInfo = GameManager.Instance.GetMyFriendInfo( GameManager.Instance.specialModeLoaned_FriendPID );
            if (null != myFriendInfo)
            {
                specialModeLoaned_FriendPlayerProfileImageUrl = myFriendInfo.kakaoProfileImageURL;
            }
			
			friendIcon = MiniFriendIcon.Attach(parent, specialModeLoaned_FriendPlayerProfileImageUrl, new Vector3());
		}
	}

	/// <summary>
	/// Only positions the icon in single minimap mode. It sits 25 units above the mini player, with
	/// z forced to 5 and scale following the zoom ratio.
	/// </summary>
	void UpdateFriendIcon()
	{
		if ( null != friendIcon )
		{
			if ( GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE )
			{
				float zoomValue = ZoomCameraController.zoomValue / baseZoomValue;

				Vector3 ofs = new Vector3( 0f, 25f, 0f );
				Vector3 pos = GameManager.Instance.zoomCameraController.GetWorldToScreenPointByMiniObjPos(GetMiniPlayerObjPos(false) + ofs);

				pos.z = 5f;
				
				friendIcon.transform.localPosition = pos; 

				friendIcon.transform.localScale = new Vector3(zoomValue, zoomValue, 1f);
			}
		}
	}
	
	public	bool IsActivePotentialNameEffect()
	{
		if( potentialNameScript==null || potentialNameEffectObj.animation==null )
			return false;

		if ( potentialNameEffectParentObj.activeSelf == true )
			return true;
		return false;
	}

	/// <summary>
	/// Does nothing in any multiplayer game. Otherwise it shows the text through a coroutine for
	/// playTime seconds.
	/// </summary>
	public void PlayPlayerText(string text, float offsetX = 0f, float offsetY = 0f, float effectScale = 1f, float playTime = 1f)
	{
		if ( MultiGameManager.IsMultiGame() )
		{
			return;
		}
		StartCoroutine(ShowPlayerText(text, offsetX, offsetY, effectScale, playTime));
	}

	public void StopPlayerText()
	{
		if ( null != playerTextObj && playerTextObj.activeSelf )
		{
			playerTextObj.SetActive(false);
		}
	}

	IEnumerator ShowPlayerText(string text, float offsetX, float offsetY, float effectScale, float playTime)
	{
		// playerTextObj first holds the loaded prefab and is then replaced by the instance. That
		// keeps the later null check valid when either step fails.
		if (null == playerTextObj)
		{
			playerTextObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/PlayerText");
			if (null != playerTextObj)
			{
				playerTextObj = Instantiate( playerTextObj ) as GameObject;
				playerTextObj.transform.parent = GameObject.Find("PotentialNamePanel").transform;
				playerTextObj.transform.localPosition = Vector3.zero;
				playerTextObj.transform.localScale = Vector3.one;
				playerTextObj.transform.localRotation = Quaternion.identity;
				playerTextObj.SetActive(true);
				playerTextLabel = playerTextObj.transform.FindChild("Label").GetComponent<UILabel>();
				playerTextBgObj = playerTextObj.transform.FindChild("bgScale").gameObject;				
			}
		}

		if ( null == playerTextObj || null == playerTextLabel )
		{
			yield break;
		}

		// Toggling off and on restarts the object, so a new text replaces one already shown.
		playerTextObj.SetActive(false);
		playerTextObj.SetActive(true);
		playerTextObj.transform.localScale = Vector3.one * effectScale;
		playerTextLabel.text = text;
		playerTextOffsetX = offsetX;
		playerTextOffsetY = offsetY;

		UpdatePlayerTextEffect();

		yield return new WaitForSeconds(playTime);

		playerTextObj.SetActive(false);
	}

	/// <summary>
	/// Ignored while a potential-text effect is still showing. In a multiplayer game outside its
	/// set state, the request is handed to MultiGameManager instead of played. Otherwise the
	/// offsets are stored for UpdatePotentialNameEffect, and the effect is placed, labelled and
	/// restarted.
	/// </summary>
	public void PlayPotentialNameEffect(int type, string txt, bool potentialText = false, float offsetX = 0f, float offsetY = 0f, int offsetType = 0, float effectScale = 1f)
	{
		if (null == potentialNameScript || potentialNameEffectObj.animation==null)
			return;

		if ( potentialNameEffectParentObj.activeSelf == true && true == isPotentialNameText)
			return;

		if (MultiGameManager.IsMultiGame() && false == MultiGameManager.IsMultiGameSetState() )
		{
			MultiGameManager.Instance.AddPlayerNameEffect(this, txt, potentialText, offsetX, offsetY, offsetType, effectScale);
		}
		else
		{
			isPotentialNameText = potentialText;
			potentialNameOffsetX = offsetX;
			potentialNameOffsetY = offsetY - 10f;	// 캐릭터 나오는 타이밍과 이펙트 리소스에 의한 선천적인 offset 수정
			potentialNameOffsetType = offsetType;

			if (false == potentialNameEffectParentObj.activeSelf)
				potentialNameEffectParentObj.SetActive(true);

			Vector3 ofs = new Vector3(potentialNameOffsetX, potentialNameOffsetY, 0f);
			// Offset type 1 mirrors the x offset when the avatar is not flipped, and type 2 when
			// it is, so the side the effect appears on follows facing.
			if (1 == potentialNameOffsetType && false == IsFlipX())
			{
				ofs.x *= -1f;
			}
			else if (2 == potentialNameOffsetType && true == IsFlipX())
			{
				ofs.x *= -1f;
			}

			float zoomScale = 1.5f;
			if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
			{
				zoomScale = 1.2f;
			}

			potentialNameEffectParentObj.transform.localScale = Vector3.one * zoomScale * effectScale;
			potentialNameEffectParentObj.transform.localPosition = GetAvatarBodyCameraViewLocation() + new Vector3(0, 60f, 0) + ofs;

			// 카드 정보를 읽어 텍스트 표기
			potentialNameScript.SetLabelText(txt, type);

			// Stopping first makes Play restart from the beginning even if the animation is
			// mid-play.
			if (potentialNameEffectObj.animation.isPlaying)
			{
				potentialNameEffectObj.animation.Stop();
			}
			potentialNameEffectObj.animation.Play();
		}
	}

	/// <summary>
	/// Hides the parent once the animation stops. While it plays, the parent follows the avatar
	/// body each frame with the same 60-unit lift and mirrored offset that PlayPotentialNameEffect
	/// applies.
	/// </summary>
	public void UpdatePotentialNameEffect()
	{
		if ( MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState() )
		{
			return;
		}

		if ( null == potentialNameScript || potentialNameEffectObj.animation == null || !potentialNameEffectParentObj.activeSelf ) 
			return;

		if (false == potentialNameEffectObj.animation.isPlaying)
		{
			potentialNameEffectParentObj.SetActive(false);
		}
		else
		{
			potentialNameEffectParentObj.transform.localPosition = GetAvatarBodyCameraViewLocation();
		}

		Vector3 ofs = new Vector3(potentialNameOffsetX, potentialNameOffsetY, 0f);
		if (1 == potentialNameOffsetType && false == IsFlipX())
		{
			ofs.x *= -1f;
		}
		else if (2 == potentialNameOffsetType && true == IsFlipX())
		{
			ofs.x *= -1f;
		}

		potentialNameEffectParentObj.transform.localPosition += new Vector3(0f, 60f, 0f) + ofs;		
	}

	/// <summary>
	/// The x offset is mirrored when the avatar is not flipped. The background's x scale takes the
	/// flip's sign, so the bubble faces the same way as the avatar.
	/// </summary>
	void UpdatePlayerTextEffect()
	{		
		if ( null == playerTextObj || !playerTextObj.activeSelf )
			return;

		Vector3 ofs = new Vector3(playerTextOffsetX, playerTextOffsetY, 0f);		
		if ( false == IsFlipX())
		{
			ofs.x *= -1f;
		}
		
		Vector3 scale = playerTextBgObj.transform.localScale;
		scale.x = Mathf.Abs(scale.x) * ( IsFlipX() ? -1f : 1f );
		playerTextBgObj.transform.localScale = scale;

		playerTextObj.transform.localPosition = GetAvatarBodyCameraViewLocation() + ofs + new Vector3(0f, 60f, 0f);
	}

	/// <summary>
	/// Only runs for potential tables of type 1 outside multiplayer. The effect is created lazily
	/// on the first show, and the active state is only set when it differs.
	/// </summary>
	public void ShowPotentialActiveEffect( bool bShow )
	{
		if ( MultiGameManager.IsMultiGame() )
		{
			return;
		}

		if (null == myPotentialTable || myPotentialTable.type != 1)
			return;

		if (bShow && null == potentialActiveEffectObj)
		{
			potentialActiveEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Ability_EF");
			if (null != potentialActiveEffectObj)
			{
				potentialActiveEffectObj = Instantiate(potentialActiveEffectObj) as GameObject;
				potentialActiveEffectObj.transform.parent = miniPlayerObj.transform;
				potentialActiveEffectObj.transform.localPosition = Vector3.zero;
				potentialActiveEffectObj.transform.localScale = Vector3.one;
				potentialActiveEffectObj.transform.localRotation = Quaternion.identity;
			}
		}

		if ( null != potentialActiveEffectObj && bShow != potentialActiveEffectObj.activeSelf )
			potentialActiveEffectObj.SetActive(bShow);
	}

	/// <summary>
	/// Converts the avatar body position, scaled by the mini player's x scale on both axes, into
	/// the screen position used by the label and effect methods. Modes other than the two minimap
	/// modes return Vector3.zero.
	/// </summary>
	public Vector3 GetAvatarBodyCameraViewLocation()
	{
		Vector3 vPos = Vector3.zero;

		Vector3 localPos = avatarComponent.GetBodyObject().transform.localPosition;
		localPos.x *= miniPlayerObj.transform.localScale.x;
		localPos.y *= miniPlayerObj.transform.localScale.x;
		if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
		{
			vPos = GameManager.Instance.zoomCameraController.GetWorldToScreenPointByMiniObjPos(GetMiniPlayerObjPos(false) + localPos);
		}
		else if ( GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE )
		{
            vPos = EventManager.Instance.cutinPlayer.GetWorldToScreenPointByMiniObjPos(GetMiniPlayerObjPos(false) + localPos);						
		}
		return vPos;
	}

	/// <summary>
	/// Copies a preloaded scene object once, and the call with 1 hides it at start.
	/// ShowLowStaminaEffect expects this to have run, since it reads lowStaminaAnimatedSprite
	/// without a null check.
	/// </summary>
	public void InitLowStaminaEffect()
	{
		if ( null != lowStaminaAnimatedSprite )
			return;

		GameObject srcObj = GameObject.Find("LowStaminaEffect_preload");
		if ( srcObj != null )
		{
			GameObject obj = Instantiate(srcObj) as GameObject;
			obj.name = "LowStaminaEffect";
			obj.transform.parent = miniPlayerObj.transform;
			obj.transform.localPosition = new Vector3(55, 75, -0.0001f);
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;

			lowStaminaAnimatedSprite = obj.GetComponent<tk2dAnimatedSprite>();
			ShowLowStaminaEffect(1f);
		}
	}

	public void ShowLowStaminaEffect(float scaleMul)
	{
		if ( MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState() )
		{
			return ;
		}

		// A scaleMul of 1 or more hides the effect. Below 1, the effect grows as scaleMul falls.
		bool bShow = true;
		if (scaleMul >= 1f)
			bShow = false;

		if(lowStaminaAnimatedSprite.gameObject.activeSelf != bShow)
		{
			lowStaminaAnimatedSprite.gameObject.SetActive(bShow);
		}

		if (bShow)
		{
			// Maps scaleMul 1 to 0 onto size 0.3 to 1. For example, 0.5 gives 0.3 + 0.5 × 0.7 =
			// 0.65 and an x of 55 × 0.65 = 35.75.
			float scaleOffset = 0.3f + (1f - scaleMul) * 0.7f;

			Vector3 localPos = lowStaminaAnimatedSprite.gameObject.transform.localPosition;
			localPos.x = 55f * scaleOffset;
			// The x position is negated when the sprite's scale is positive, which keeps the
			// effect on the same side as the sprite's facing.
			if (lowStaminaAnimatedSprite.scale.x > 0f)
				localPos.x *= -1f;

			lowStaminaAnimatedSprite.gameObject.transform.localPosition = localPos;
			lowStaminaAnimatedSprite.gameObject.transform.localScale = new Vector3(scaleOffset, scaleOffset, 1f);
		}
	}
}
