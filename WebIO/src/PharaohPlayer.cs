/*
 * Runs three special effects for one player, each on its own timers. StartTornadoBuff lifts and
 * carries this player. The star gate, enabled by a table passed to SetSpecialFunction, opens at
 * random intervals near one end of the field, pushes opponents back and teleports shots. The
 * curse, enabled the same way, throws projectiles and drags attached players behind this one.
 * Update drives everything each frame in a fixed order: tornado, star gate, shock timer, curse
 * throw, curse effect follow. Timers hold absolute MTime.time stamps, with -1 meaning inactive,
 * and effect prefabs are loaded from Resource on first use and then reused.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Works through SpecialBasePlayer's myPlayer; effects on other players are shown by fetching their
/// own PharaohPlayer via GetSpecialPlayer&lt;PharaohPlayer&gt;() and calling into it.
/// </summary>
public class PharaohPlayer : SpecialBasePlayer
{

	//メモリ開放用

	//--------------------------------------

    public override void Destructor()
    {
		// Drops the tornado references and empties the curse list; the gate sound stop is only
		// reserved while SoundManager.destroyThis is false.
		tornadoAnimObj = null;
		tornadoObj = null;
		if ((curseAttachPlayerList != null)) {
			curseAttachPlayerList.Clear();
		}
		if (false==SoundManager.destroyThis) {
			if (this.starGateSoundId > 0) {
				SoundManager.Instance.ReserveStopSoundByUniqId(this.starGateSoundId);
			}
		}
		// Reset even when no stop was reserved, because UpdateStarGate treats 0 as no gate sound
		// playing.
		this.starGateSoundId = 0;
	}

	//雷電情報 //
	public GameManager.SpecialPlayerFunctionTable starGateFunctionTable;

	//反鎌鼬情報//
	public GameManager.SpecialPlayerFunctionTable curseFunctionTable;

	//鎌鼬
	private GameObject tornadoAnimObj;
	private GameObject tornadoObj;

	//反鎌鼬
	private float tornadoStartTime = -1.0f;
	private Vector3 lastTornadoPos = Vector3.zero;

	//反雷電
	private GameObject starGateEffectObj;

	/// <summary>
	/// Starts at 0, so the first InitStarGate call always takes one of its two branches and places
	/// the gate.
	/// </summary>
	private int starGateDir ; //1:→ 2:←
	/// <summary>
	/// These rects are in field x/z terms and are tested against players' localPosition x and z.
	/// </summary>
	private Rect starGateTopRect ;
	private Rect starGateBottomRect ;
	private Rect starGateEffectRect ;

	/// <summary>
	/// Both gate timestamps use MTime.time, and a negative value means that phase is not scheduled.
	/// </summary>
	private float starGateNextStartTime = -1.0f;
	/// <summary>
	/// Set when the gate opens; the zone becomes active 1.6 s later and the gate closes after 4.5
	/// s.
	/// </summary>
	private float starGateShowStartTime = -1.0f;

	private GameObject electricShockEffect;
	/// <summary>
	/// Absolute end of the shock effect; -1 once UpdateElectricShockEffect has hidden it.
	/// </summary>
	private float electricShockEffectTime = -1.0f;

	private GameObject starGateAppearEffectObj;
	/// <summary>
	/// End of the 0.5 s phase in which the swallowed ball is held in place.
	/// </summary>
	private float starGateDisAppearTime = -1.0f;
	/// <summary>
	/// End of the 0.7 s phase in which the ball waits at its new spot.
	/// </summary>
	private float starGateAppearTime = -1.0f;

	/// <summary>
	/// Holds the entry point during disappearance, then is reused for the respawn point during the
	/// appear phase.
	/// </summary>
	private Vector3 starGateDisAppearPos = Vector3.zero;
	private Vector3 starGateAppearPos = Vector3.zero;

	/// <summary>
	/// Unique id of the looping gate sound; 0 means none is playing.
	/// </summary>
	private int starGateSoundId = 0;	//await音

	//反投網//
	private float curseNextThrowTime;
	private GameObject curseAppearEffectObj;
	private GameObject curseAttachPlayerEffectObj;
	/// <summary>
	/// Created lazily by AttachPlayer; the entry order decides each dragged player's slot behind
	/// this one.
	/// </summary>
	private List<CurseAttachPlayerInfo> curseAttachPlayerList = null;

	/// <summary>
	/// Time the wind-up ends; -1 means no wind-up, and every failed throw precondition resets it.
	/// </summary>
	private float curseThrowDelayTime = -1.0f;
	/// <summary>
	/// Passed by ref to GetObjectDirections together with curseThrowDirUp, so the direction state
	/// carries over between throws.
	/// </summary>
	private int curseThrowDir = 2;
	private bool curseThrowDirUp = true;

	//情報受信系
	public void SetSpecialFunction (GameManager.SpecialPlayerFunctionTable functionTable)
	{
		// A table with functionType 1020 becomes the star gate table and one with 1019 the curse
		// table; null or any other type is ignored. A non-null table is what lets UpdateStarGate
		// and UpdateCurse run.
		if( functionTable != null && functionTable.functionType == 1020 ) {
			starGateFunctionTable = functionTable;
		} else if( functionTable != null && functionTable.functionType == 1019 ) {
			curseFunctionTable = functionTable;
		}
	}

	//--	Update日常処理

	public override void Update ()
	{
		// Goalkeeper or set-piece roles cancel the tornado before it updates, matching the roles
		// StartTornadoBuff refuses.
		if ((tornadoObj != null)) {
			//ゴール偵GKに変わった,蹴る
			if (this.myPlayer.myPositionType == Player.PositionType.GOALKEEPER) {
				StopTornado();
			}
			if ((this.myPlayer.bKickOffKicker || this.myPlayer.bFreeKicker || this.myPlayer.bCornerKicker || this.myPlayer.bPenaltyKicker || this.myPlayer.bThrower)) {
				StopTornado();
			}
			// Checked again because StopTornado above may have cleared tornadoObj.
			if ((tornadoObj != null)) {
				this.UpdateTornado();
			}
		}

		// These run every frame whatever the tornado state; each returns early without its
		// function table.
		this.UpdateStarGate ();		//反雷電更新
		this.UpdateElectricShockEffect ();

		this.UpdateCurse ();
		this.UpdateCurseAttachEffect();
	}

	/// <summary>
	/// Refuses goalkeepers and set-piece takers. Otherwise it records the start time and position
	/// and sets the TORNADO state and a PLAYER_STRUGGLING action for debuffTime; UpdateTornado ends
	/// the effect when that state lapses.
	/// </summary>
	public void StartTornadoBuff (float debuffTime , GameObject _tornadoObj)
	{

		if (this.myPlayer.myPositionType == Player.PositionType.GOALKEEPER) {
			return;
		}
		if ((this.myPlayer.bKickOffKicker || this.myPlayer.bFreeKicker || this.myPlayer.bCornerKicker || this.myPlayer.bPenaltyKicker || this.myPlayer.bThrower)) {
			return;
		}

		this.tornadoObj = _tornadoObj;
		this.tornadoStartTime = MTime.time;
		this.lastTornadoPos = this.myPlayer.gameObject.transform.localPosition;

		this.myPlayer.showGradeCircle = false;
		this.myPlayer.SetSpecailState(Player.specailStateType.TORNADO, debuffTime);
		this.myPlayer.SetActionInfo (debuffTime, 0, 0, true, Player.ACT_FSM.PLAYER_STRUGGLING, Vector3.zero, this.myPlayer.gameObject.transform.localPosition, true);

		this.InitTornado ();
		// Deactivating first makes the activation an off-to-on change even if the animation object
		// was already active.
		this.tornadoAnimObj.SetActive (false);
		this.tornadoAnimObj.SetActive (true);

		// The player's x position is passed to the sound call.
		SoundManager.Instance.PlaySound (SoundManager.eSE.TORNADO, 0.0f, 1.0f, true, this.myPlayer.gameObject.transform.localPosition.x);
	}
	/// <summary>
	/// Hides the animation and restores the grade circle; only when a tornado was set does it drop
	/// the player to y = 0 and zero the mini-player height. It can be called with no tornado
	/// active, as RefereeTime does.
	/// </summary>
	void StopTornado ()
	{
		if ((this.tornadoAnimObj != null)) {
			this.tornadoAnimObj.SetActive (false);
		}
		this.myPlayer.showGradeCircle = true;
		if ((this.tornadoObj != null)) {
			Vector3 loPos = this.myPlayer.gameObject.transform.localPosition;
			loPos.y = 0.0f;
			this.myPlayer.gameObject.transform.localPosition = loPos;
			myPlayer.miniPlayerObjHeight = 0.0f;
		}
		this.tornadoObj = null;
	}
	//初期化処理
	void InitTornado ()
	{
		// Built once and left inactive so that StartTornadoBuff's toggle starts it.
		if ((this.tornadoAnimObj == null)) {
			this.tornadoAnimObj = (Resource.Load<GameObject> ("Graphic/Effect/Prefab/Specialmode_SandStorm_human_EF"));
			this.tornadoAnimObj = UnityEngine.Object.Instantiate (this.tornadoAnimObj) as UnityEngine.GameObject;
			this.tornadoAnimObj.name = ("pharaoh_tornado_anim");
			this.tornadoAnimObj.transform.localPosition = Vector3.zero;
			this.tornadoAnimObj.transform.localScale = Vector3.one;
			this.tornadoAnimObj.transform.localRotation = Quaternion.identity;
			this.tornadoAnimObj.SetActive (false);
		}
	}

	void UpdateTornado ()
	{
		if (((this.tornadoObj != null) && (this.tornadoAnimObj != null))
			&& this.tornadoAnimObj.activeSelf) {
			//計算に基づいて位置をずれた、遅い-ファイルvの -
			if ((this.tornadoStartTime+1.5f) > MTime.time) {

				// For the first 1.5 s the player follows tornadoObj, offset by 70% of the
				// animation's x, and the height is 80% of its y. For example, an animation at x
				// 10, y 5 gives an offset of 7 and a height of 4.
				this.myPlayer.gameObject.transform.localPosition = this.tornadoObj.transform.localPosition+new Vector3(this.tornadoAnimObj.transform.localPosition.x*0.7f,0.0f,0.0f);
				myPlayer.miniPlayerObjHeight = this.tornadoAnimObj.transform.localPosition.y*0.8f;
				this.lastTornadoPos = this.myPlayer.gameObject.transform.localPosition;

			} else {
				// After 1.5 s the position freezes at the last tracked point while the height
				// keeps following the animation.
				this.myPlayer.gameObject.transform.localPosition = this.lastTornadoPos;
				myPlayer.miniPlayerObjHeight = this.tornadoAnimObj.transform.localPosition.y*0.8f;
			}

			// Ends the effect once the TORNADO state set in StartTornadoBuff has expired.
			if ((myPlayer.IsSpecailState(Player.specailStateType.TORNADO) == false)) {
				Vector3 loPos = this.myPlayer.gameObject.transform.localPosition;
				loPos.y = 0.0f;
				this.myPlayer.gameObject.transform.localPosition = loPos;
				myPlayer.miniPlayerObjHeight = 0.0f;
				this.myPlayer.showGradeCircle = true;
				StopTornado ();
			}
		}
	}

	/******反雷電更新***************/

	//初期化処理
	void InitStarGateAppearEffect ()
	{
		// One object serves both appear and disappear coroutines; it is parented under
		// ObjectManager, so localPosition is in that space.
		if ((this.starGateAppearEffectObj == null)) {
			this.starGateAppearEffectObj = (Resource.Load<GameObject> ("Graphic/Effect/Prefab/Specialemode_Pharaoh_Ballappear_EF"));
			this.starGateAppearEffectObj = UnityEngine.Object.Instantiate (this.starGateAppearEffectObj) as GameObject;
			this.starGateAppearEffectObj.name = "pharaoh_appear";
			this.starGateAppearEffectObj.transform.parent = (ObjectManager.Instance.gameObject.transform);
			this.starGateAppearEffectObj.transform.localPosition = Vector3.zero;
			this.starGateAppearEffectObj.transform.localScale = Vector3.one;
			this.starGateAppearEffectObj.transform.localRotation = Quaternion.identity;
			this.starGateAppearEffectObj.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the appear clip at showPos with z forced to 40 and hides it after 1 s. Both coroutines
	/// share one object, so a second call inside that second moves it, and the earlier timeout
	/// still hides it.
	/// </summary>
	IEnumerator ShowStarGateAppearEffect(Vector3 showPos)
	{
		this.starGateAppearEffectObj.SetActive(true);
		Animator ani = this.starGateAppearEffectObj.GetComponent<Animator>();
		ani.Play( "Specialemode_Pharaoh_Ballappear_Apper_EF", 0, 0.0f);
		showPos.z = 40.0f;
		this.starGateAppearEffectObj.transform.localPosition = showPos;
		yield return new WaitForSeconds(1.0f);
		this.starGateAppearEffectObj.SetActive(false);
	}

	IEnumerator ShowStarGateDisappearEffect(Vector3 showPos)
	{
		this.starGateAppearEffectObj.SetActive(true);
		Animator ani = this.starGateAppearEffectObj.GetComponent<Animator>();
		ani.Play( "Specialemode_Pharaoh_Ballappear_Disapper_EF", 0, 0.0f);
		showPos.z = 40.0f;
		this.starGateAppearEffectObj.transform.localPosition = showPos;
		yield return new WaitForSeconds(1.0f);
		this.starGateAppearEffectObj.SetActive(false);
	}

	//初期化処理
	void InitStarGate ()
	{
		// On first call it creates the gate, plays idle and schedules the first opening at a
		// random time between obstcleIntervalMin and obstcleIntervalMax from now.
		if ((this.starGateEffectObj == null)) {
			this.starGateEffectObj = (Resource.Load<GameObject> ("Graphic/Effect/Prefab/Specialemode_Obstruction_StarGate_EF"));
			this.starGateEffectObj = UnityEngine.Object.Instantiate (this.starGateEffectObj) as GameObject;
			this.starGateEffectObj.transform.parent = (ObjectManager.Instance.gameObject.transform);
			this.starGateEffectObj.transform.localPosition = Vector3.zero;
			this.starGateEffectObj.transform.localScale = Vector3.one;
			this.starGateEffectObj.transform.localRotation = Quaternion.identity;
			this.starGateEffectObj.SetActive(true);
			Animator ani = this.starGateEffectObj.GetComponent<Animator>();
			ani.Play( "Specialemode_Obstruction_StarGate_Idle_EF", 0, 0.0f);
			this.starGateNextStartTime = MTime.time + UnityEngine.Random.Range(this.starGateFunctionTable.obstcleIntervalMin, this.starGateFunctionTable.obstcleIntervalMax);
		} 

		// Runs every frame but only rebuilds when the attack direction no longer matches
		// starGateDir; attacking right puts the gate at the -fieldHalfSizeX end.
		if( this.starGateDir != 1 && !this.myPlayer.bAttackDirectionIsLeft ) {		//右に攻撃
			this.starGateDir = 1;
			this.starGateTopRect = new Rect(-295.0f,79.0f,26.0f,26.0f);
			this.starGateBottomRect = new Rect(-295.0f,-105.0f,26.0f,26.0f);
			// The effect rect widens the bottom rect by 20 on each side and reaches the top rect's
			// upper edge: x = -315, width = 66, y = -105, height = 79 + 26 + 105 = 210.
			this.starGateEffectRect = new Rect(starGateBottomRect.x-20.0f,starGateBottomRect.y,40.0f+starGateBottomRect.width,starGateTopRect.y+starGateTopRect.height-starGateBottomRect.y);
			this.starGateEffectObj.transform.localPosition = this.myPlayer.ball.ConvertFieldPosition( new Vector3(-this.myPlayer.ball.fieldHalfSizeX.v,0.0f,0.0f) );
		} else if( this.starGateDir != 2 && this.myPlayer.bAttackDirectionIsLeft ){ 										//左に攻撃
			this.starGateDir = 2;
			this.starGateTopRect = new Rect(269.0f,79.0f,26.0f,26.0f);
			this.starGateBottomRect = new Rect(269.0f,-105.0f,26.0f,26.0f);
			this.starGateEffectRect = new Rect(starGateBottomRect.x-20.0f,starGateBottomRect.y,40.0f+starGateBottomRect.width,starGateTopRect.y+starGateTopRect.height-starGateBottomRect.y);
			// The mirrored gate at the +fieldHalfSizeX end, with the effect object shifted a
			// further -180 in x.
			this.starGateEffectObj.transform.localPosition = this.myPlayer.ball.ConvertFieldPosition( new Vector3(this.myPlayer.ball.fieldHalfSizeX.v,0.0f,0.0f) ) + new Vector3(-180.0f,0.0f,0.0f);
		}
	}

	/// <summary>
	/// Each frame it ensures the gate, advances the open/close cycle, manages the sound, strikes
	/// opponents in the gate areas and runs the ball teleport phases.
	/// </summary>
	void UpdateStarGate()
	{
		if( this.starGateFunctionTable == null ) {return;}

		InitStarGate();

		// Idle until the scheduled time passes, then it opens; 4.5 s after opening it returns to
		// idle and schedules the next random opening. The else-if allows one transition per frame.
		if( this.starGateNextStartTime >= 0.0f && this.starGateNextStartTime < MTime.time ) {
			this.starGateNextStartTime = -1.0f;
			this.starGateShowStartTime = MTime.time;
			Animator ani = this.starGateEffectObj.GetComponent<Animator>();
			ani.Play( "Specialemode_Obstruction_StarGate_EF", 0, 0.0f);
		} else if( this.starGateShowStartTime >= 0.0f && this.starGateShowStartTime+4.5f < MTime.time ) {
			this.starGateShowStartTime = -1.0f;
			this.starGateNextStartTime = MTime.time + UnityEngine.Random.Range(this.starGateFunctionTable.obstcleIntervalMin, this.starGateFunctionTable.obstcleIntervalMax);
			Animator ani = this.starGateEffectObj.GetComponent<Animator>();
			ani.Play( "Specialemode_Obstruction_StarGate_Idle_EF", 0, 0.0f);
		}

		// Opponents are the enemy array for my-team players and the player array otherwise.
		Player[] enemies = null;
		if( this.myPlayer.bMyTeam ) {
			enemies = this.myPlayer.enemy;
		} else {
			enemies = this.myPlayer.player;
		}

		bool bCheck = false;
		// The zone is active from 1.6 s after opening until it closes; opened at t = 10, it is
		// active from 11.6 to 14.5.
		if( this.starGateShowStartTime >= 0.0f && this.starGateShowStartTime+1.6f < MTime.time ) {
			bCheck = true;
		}

		// Starts the looping sound once when the zone becomes active and stops it once it is not;
		// the stored id prevents a second instance.
		if( bCheck && this.starGateSoundId == 0 ) {
			// The sound position is 10 m inside the half-field, negated when attacking right so it
			// matches the gate's end.
			float pos = this.myPlayer.ball.fieldHalfSizeX - 10.0f*Ball.oneMeter.v;
			if( !this.myPlayer.bAttackDirectionIsLeft ) pos = -pos;
			SoundManager.Instance.PlaySound (SoundManager.eSE.GATE, 0.0f, 0.1f,true, pos);
			this.starGateSoundId = SoundManager.Instance.lastPlayEffectSoundUniqId;
		} else if( !bCheck && this.starGateSoundId > 0 ) {
			SoundManager.Instance.StopSoundByUniqId(this.starGateSoundId);
			this.starGateSoundId = 0;;
		}

		// Walks the first eleven entries and skips players already in TAKEBIGICE, so a struck
		// player is not struck again every frame.
		for( int i=0; i<11; i++ ) {
			Player enemyPlayer = enemies[i];
			if( enemyPlayer.myPositionType == Player.PositionType.GOALKEEPER ) { continue; }
			if( enemyPlayer.bKickOffKicker || enemyPlayer.bFreeKicker || enemyPlayer.bCornerKicker || enemyPlayer.bPenaltyKicker || enemyPlayer.bThrower ) { continue;}
			if( enemyPlayer.IsSpecailState( Player.specailStateType.TAKEBIGICE)) {continue;}

			// 判定
			Vector2 pos2d = new Vector2( enemyPlayer.gameObject.transform.localPosition.x, enemyPlayer.gameObject.transform.localPosition.z);
			// The two post rects always strike, and the whole effect rect strikes only while the
			// zone is active.
			if( this.starGateTopRect.Contains(pos2d) || this.starGateBottomRect.Contains(pos2d) || (bCheck && this.starGateEffectRect.Contains(pos2d)) ) {
				// 弾く
				if ((enemyPlayer.bOwnBall)) {
					// A struck ball owner loses the ball before the debuff.
					enemyPlayer.LooseBall (3, 3.0f * Ball.oneMeter.v, 30.0f, enemyPlayer.currentAvatarDirection, enemyPlayer);
				}
				// The duration from SetSpecialDebuff sets TAKEBIGICE, an IDLE action aimed 5 m
				// back against lastDirection, and the shock effect on that player's own component.
				float retValue = enemyPlayer.SetSpecialDebuff (this.starGateFunctionTable);
				enemyPlayer.SetSpecailState(Player.specailStateType.TAKEBIGICE,retValue);
				enemyPlayer.SetActionInfo( retValue,0,0,true,Player.ACT_FSM.IDLE,Vector3.zero,enemyPlayer.gameObject.transform.localPosition - enemyPlayer.lastDirection.normalized*5.0f*Ball.oneMeter.v,false);
				PharaohPlayer pp = enemyPlayer.GetSpecialPlayer<PharaohPlayer>();
				if (pp != null) {
					pp.ShowElectricShockEffect(true,retValue);
				}
			}
		}

		// ボールが雷電エリアに入った場合
		Ball ball = this.myPlayer.ball;
		// A SHOOT or LOBBING_SHOOT ball inside the active zone is swallowed; shots by a my-team
		// shooter add to myTeamLoseBallByPharaoStargate.
		Vector2 ballPos2d = new Vector2( ball.gameObject.transform.localPosition.x, ball.gameObject.transform.localPosition.z);
		if( this.starGateShowStartTime >= 0.0f && this.starGateShowStartTime+1.6f < MTime.time && this.starGateEffectRect.Contains( ballPos2d) ) {
			if( ball.eState == Ball.BallState.SHOOT || ball.eState == Ball.BallState.LOBBING_SHOOT) {
				if( ball.shooter && ball.shooter.bMyTeam ) {
					GameManager.Instance.myTeamLoseBallByPharaoStargate.v ++;
				}
				InitStarGateAppearEffect();
				this.myPlayer.StartCoroutine(ShowStarGateDisappearEffect(ball.GetMiniBallObjPos()));

				// Starts a 0.5 s disappear phase: the mini ball is hidden and the ball is held at
				// its entry point.
				this.starGateDisAppearTime = MTime.time + 0.5f;
				this.starGateDisAppearPos = ball.gameObject.transform.localPosition;
				ball.LooseBall( Vector3.zero , 0.0f , ball.ballLastTouchPlayer , 0.0f, false);
				ball.miniBallObj.SetActive(false);
				SoundManager.Instance.PlaySound (SoundManager.eSE.GATE_APPEAR_DISAPPEAR, 0.0f, 1.0f,true, ball.gameObject.transform.localPosition.x);
			}
		}
		if( this.starGateDisAppearTime >= 0.0f ) {
			if( this.starGateDisAppearTime >= MTime.time ) {
				// While the ball is held it keeps bouncing and cannot be owned.
				ball.gameObject.transform.localPosition = this.starGateDisAppearPos;
				ball.StartBounce(1.0f,2.0f);
				ball.cantOwnBounceBall = true;
			} else {
				// When the hold ends, a ball at negative x respawns at x between 0 and halfX - 20
				// m, and otherwise between -halfX + 20 m and 0. z stays 5 m inside
				// ±fieldHalfSizeZ. The 0.7 s appear phase follows.
				this.starGateDisAppearTime = -1.0f;
				this.starGateAppearTime = MTime.time + 0.7f;
				Vector3 pos = Vector3.zero;
				if( ball.gameObject.transform.localPosition.x < 0 ) {
					pos.x = UnityEngine.Random.Range( 0, ball.fieldHalfSizeX-20.0f*Ball.oneMeter.v );
					pos.z = UnityEngine.Random.Range( -ball.fieldHalfSizeZ+5.0f*Ball.oneMeter.v, ball.fieldHalfSizeZ-5.0f*Ball.oneMeter.v );
				} else {
					pos.x = UnityEngine.Random.Range( -ball.fieldHalfSizeX+20.0f*Ball.oneMeter.v, 0 );
					pos.z = UnityEngine.Random.Range( -ball.fieldHalfSizeZ+5.0f*Ball.oneMeter.v, ball.fieldHalfSizeZ-5.0f*Ball.oneMeter.v );
				}

				this.myPlayer.SetAttack(true);
				ball.gameObject.transform.localPosition = pos;
				ball.LooseBall( Vector3.zero , 0.0f , ball.ballLastTouchPlayer , 0.0f, false);
				this.starGateDisAppearPos = pos;
				SoundManager.Instance.PlaySound (SoundManager.eSE.GATE_APPEAR_DISAPPEAR, 0.0f, 1.0f,true, ball.gameObject.transform.localPosition.x);
			}
		}
		// During the appear phase the ball waits, unownable, at the new point. At the end the mini
		// ball reappears, bounces for 2 s, and LockBall keeps it unownable for those 2 s.
		if( this.starGateAppearTime >= 0.0f ) {
			float time = 2.0f;
			float time_reqest = 2.0f;
			if( this.starGateAppearTime >= MTime.time ) {
				ball.gameObject.transform.localPosition = this.starGateDisAppearPos;
				ball.StartBounce(100.0f,time_reqest);
				ball.cantOwnBounceBall = true;
			} else {
				this.starGateAppearTime = -1.0f;
				ball.miniBallObj.SetActive(true);
				ball.StartBounce(100.0f,time);
				ball.cantOwnBounceBall = true;
				ball.UpdateMiniBallInfo();
				this.myPlayer.StartCoroutine(LockBall(ball,time));
				this.myPlayer.StartCoroutine(ShowStarGateAppearEffect(ball.GetMiniBallObjPos()));
			}
		}

	}

	/// <summary>
	/// Started on myPlayer; it clears cantOwnBounceBall after waitTime.
	/// </summary>
	IEnumerator LockBall(Ball ball,float waitTime) 
	{
		yield return new WaitForSeconds(waitTime);
		ball.cantOwnBounceBall = false;
	}

	/*雷電(obstruction)情報*/
	public void InitElectricShockEffect( GameObject parentObj )
	{
		// If the prefab fails to load, electricShockEffect stays null.
		GameObject tmp = (Resource.Load<GameObject> ("Graphic/Effect/Prefab/Specialemode_Obstruction_EShock_EF"));
		if( tmp != null ) {
			this.electricShockEffect = UnityEngine.Object.Instantiate (tmp) as GameObject;
			this.electricShockEffect.transform.parent = parentObj.transform;
			this.electricShockEffect.transform.localPosition = Vector3.zero;
			this.electricShockEffect.transform.localScale = Vector3.one;
			this.electricShockEffect.transform.localRotation = Quaternion.identity;
			this.electricShockEffect.SetActive(false);
		}
	}

	/// <summary>
	/// Showing creates the effect under miniPlayerObj if needed, extends the end time, sets the
	/// avatar alpha to 0 and plays the hit sound. Hiding restores alpha 1, and
	/// UpdateElectricShockEffect calls it when the time passes.
	/// </summary>
	public void ShowElectricShockEffect(bool bShow, float showTime )
	{
		if( bShow ) {
			if( this.electricShockEffect == null ) {
				this.InitElectricShockEffect( this.myPlayer.miniPlayerObj );
			}
			// Keeps the later end: a 2 s show at t = 10 and then a 1 s show at t = 10.5 still end
			// at 12.
			this.electricShockEffectTime = Mathf.Max( this.electricShockEffectTime , MTime.time+showTime );
			this.electricShockEffect.SetActive( true );
			this.myPlayer.avatarComponent.SetAlpha(0f);
			SoundManager.Instance.PlaySound (SoundManager.eSE.ELECTRIC_HIT, 0.0f, 1.0f);
		} else {
			this.electricShockEffect.SetActive( false );
			this.myPlayer.avatarComponent.SetAlpha(1f);
		}
	}

	void UpdateElectricShockEffect()
	{
		// The time is reset first, so the hide runs once per timed show.
		if( this.electricShockEffectTime >= 0.0f && this.electricShockEffectTime < MTime.time ) {
			this.electricShockEffectTime = -1.0f;
			this.ShowElectricShockEffect( false, 0.0f );
		}
	}

	//反投網アタッチ中の表示
	void UpdateCurseAttachEffect()
	{
		// While the effect is visible it follows this player, converted through
		// ConvertFieldPosition.
		if( this.curseAttachPlayerEffectObj != null && this.curseAttachPlayerEffectObj.activeSelf) {
			this.curseAttachPlayerEffectObj.transform.localPosition = this.myPlayer.ball.ConvertFieldPosition( this.myPlayer.gameObject.transform.localPosition );
		}
	}

	/// <summary>
	/// Tints the eHed_oil part with a fixed color while the attach effect is visible and white when
	/// it is hidden; it does nothing if the effect was never created.
	/// </summary>
	public void UpdateFace()
	{
		if( this.curseAttachPlayerEffectObj != null ) {
			if( this.curseAttachPlayerEffectObj.activeSelf ) {
				this.myPlayer.avatarComponent.ChangePartColor(AvatarComponent.ePartsNo.eHed_oil, new Color(0.454901960784314f,0.0f,0.866666666666667f,1.0f) );
			} else {
				this.myPlayer.avatarComponent.ChangePartColor(AvatarComponent.ePartsNo.eHed_oil, Color.white );
			}
		}
	}

	/// <summary>
	/// Skipped without a curse table or during a KICKOFF action; first it moves attached players,
	/// then it handles throwing.
	/// </summary>
	void UpdateCurse()
	{
		if( this.curseFunctionTable == null ) {return;}
		if( this.myPlayer.actFSM == Player.ACT_FSM.KICKOFF ) { return; }
		if( this.curseAttachPlayerList != null) {
			// Expired entries show the disappearance on that player and are removed, with i
			// stepped back so none is skipped. Live entries sit behind this player against its
			// facing at 1.3 m per slot (slot 0 at 1.3 m, slot 1 at 2.6 m), so later ones move up
			// after a removal.
			for( int i=0; i<this.curseAttachPlayerList.Count; ++i ) {
				CurseAttachPlayerInfo info = this.curseAttachPlayerList[i];
				if( info.attachEndTime < MTime.time ) {
					PharaohPlayer pp = info.player.GetSpecialPlayer<PharaohPlayer>();
					if ( pp != null) {
						pp.ShowCurseDisAppearEffect();
					}
					this.curseAttachPlayerList.RemoveAt(i);
					--i;
				} else {
					Vector3 nextPos = this.myPlayer.gameObject.transform.localPosition + 
									( -this.myPlayer.currentAvatarDirection.normalized * (1.3f+i*1.3f)*Ball.oneMeter.v );
					info.player.gameObject.transform.localPosition = nextPos;
					info.player.vectorForPotential = this.myPlayer.currentAvatarDirection;
					// Holds the player in PLAYER_TAIL for the remaining attach time; bFirst shows
					// the appear effect once.
					info.player.SetActionInfo (info.attachEndTime-MTime.time,0,0,true,Player.ACT_FSM.PLAYER_TAIL,Vector3.zero,nextPos,false);
					if( info.bFirst ) {
						info.bFirst = false;
						PharaohPlayer pp = info.player.GetSpecialPlayer<PharaohPlayer>();
						if ( pp != null) {
							pp.ShowCurseAppearEffect();
						}
					}
				}
			}
		}
		// Throws only with a positive obstcleCreateCount and once the next throw time has passed.
		if (this.curseFunctionTable.obstcleCreateCount > 0 && this.curseNextThrowTime < MTime.time) {
			int movePatternAiAttackDefense = this.myPlayer.bAttacking ? this.curseFunctionTable.movePatternAiAttack : this.curseFunctionTable.movePatternAiDefense;
			if (SpecialBasePlayer.CheckPreState (this.curseFunctionTable.obstcleCreateType, movePatternAiAttackDefense, this.myPlayer) == false) {
				this.curseThrowDelayTime = -1f;
				return;
			}
			// With a ball owner farther than 1.5 × defense_range (beyond 15 for a range of 10),
			// the throw is called off and the wind-up resets.
			if (this.myPlayer.ball.owner) {
				float distance = Vector3.Distance (this.myPlayer.ball.owner.gameObject.transform.localPosition, this.myPlayer.gameObject.transform.localPosition);
				if (distance > this.myPlayer.playerInfo.defense_range * 1.5f) {
					this.curseThrowDelayTime = -1f;
					return;
				}
			}
			// The first frame that passes every check starts a wind-up of spairValue seconds, and
			// the throw fires on the first frame after it.
			if (this.curseThrowDelayTime < 0f) {
				this.curseThrowDelayTime = MTime.time + this.curseFunctionTable.spairValue;
			}
			if (this.curseThrowDelayTime > MTime.time) {
				return;
			} else {
				this.curseThrowDelayTime = -1f;
			}

			// 反鎌鼬状態チェック
			this.curseNextThrowTime = MTime.time + UnityEngine.Random.Range(this.curseFunctionTable.obstcleIntervalMin, this.curseFunctionTable.obstcleIntervalMax);
			Player controlHuman = null;
			Vector3[] paths = null;
			// GetObjectDirections fills paths with target points and updates the by-ref direction
			// state.
			GetObjectDirections(this.curseFunctionTable, movePatternAiAttackDefense, this.myPlayer, this.myPlayer.ball.owner
				, this.myPlayer.gameObject.transform.localPosition, this.myPlayer.currentAvatarDirection, ref this.curseThrowDirUp, ref this.curseThrowDir, ref paths, ref controlHuman);

			// One curse projectile per path; the damage range is converted with Ball.oneMeter and
			// the scale times 0.01 (150 becomes 1.5). The first path also sets vectorForPotential.
			for( int i=0; i<paths.Length; ++i ) {
				if( i==0 ) this.myPlayer.vectorForPotential = paths[i] - this.myPlayer.gameObject.transform.localPosition;
				ObjectManager.Instance.AddThrowCurse(this.myPlayer,this.curseFunctionTable,this.myPlayer.gameObject.transform.localPosition , paths[i],this.curseFunctionTable.moveSpeed , this.curseFunctionTable.damageRange*Ball.oneMeter.v , this.myPlayer.bMyTeam , this.curseFunctionTable.scale*0.01f);
			}

			// A 0.45 s NO_HEAD_THROW_IN action plus the throw sound at this player's x.
			this.myPlayer.SetActionInfo(0.45f,0,0,true,Player.ACT_FSM.NO_HEAD_THROW_IN,Vector3.zero,this.myPlayer.gameObject.transform.localPosition,false);
			SoundManager.Instance.PlaySound (SoundManager.eSE.SPECIAL_THROWING, 0.0f, 1.0f,true, this.myPlayer.gameObject.transform.localPosition.x);
		}
	}

	/// <summary>
	/// Called on the attached player's own component; it starts the portal effect and shows the
	/// lasting attach effect, created under ObjectManager on first use.
	/// </summary>
	public void ShowCurseAppearEffect()
	{
		this.myPlayer.StartCoroutine(ShowCurseAppearEffectObj());
		if( this.curseAttachPlayerEffectObj == null ) {
			this.curseAttachPlayerEffectObj = (Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialmode_Pharaoh_CurseBall02_EF"));
			this.curseAttachPlayerEffectObj = UnityEngine.Object.Instantiate ( this.curseAttachPlayerEffectObj ) as GameObject;
			this.curseAttachPlayerEffectObj.name = "curse_attach";
			this.curseAttachPlayerEffectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
			this.curseAttachPlayerEffectObj.transform.localPosition = Vector3.zero;
			this.curseAttachPlayerEffectObj.transform.localScale = Vector3.one;
			this.curseAttachPlayerEffectObj.transform.localRotation = Quaternion.identity;
			this.curseAttachPlayerEffectObj.SetActive(false);
		}
		this.curseAttachPlayerEffectObj.SetActive(true);
	}

	/// <summary>
	/// Hides the attach effect, sets blindTime to -1 and replaces the current action with a 0.001 s
	/// IDLE_DIR action.
	/// </summary>
	public void ShowCurseDisAppearEffect()
	{
		if( this.curseAttachPlayerEffectObj != null && this.curseAttachPlayerEffectObj.activeSelf ) {
			this.curseAttachPlayerEffectObj.SetActive(false);
		}
		this.myPlayer.blindTime = -1;
		this.myPlayer.SetActionInfo(0.001f,0,0,true,Player.ACT_FSM.IDLE_DIR,Vector3.zero,this.myPlayer.gameObject.transform.localPosition,false);
	}

	// 反投網（反鎌鼬機の反投網表示
	private IEnumerator ShowCurseAppearEffectObj()
	{
		// Built once; the off-on toggle restarts the activation, which is placed at the player's
		// converted position and hidden after 1 s.
		if( this.curseAppearEffectObj == null ) {
			this.curseAppearEffectObj = (Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_Portalopen_EF"));
			this.curseAppearEffectObj = UnityEngine.Object.Instantiate ( this.curseAppearEffectObj ) as GameObject;
			this.curseAppearEffectObj.name = "curse_appear";
			this.curseAppearEffectObj.transform.parent = ObjectManager.Instance.gameObject.transform;
			this.curseAppearEffectObj.transform.localPosition = Vector3.zero;
			this.curseAppearEffectObj.transform.localScale = Vector3.one;
			this.curseAppearEffectObj.transform.localRotation = Quaternion.identity;
			this.curseAppearEffectObj.SetActive(false);
		}
		this.curseAppearEffectObj.SetActive(false);
		this.curseAppearEffectObj.SetActive(true);
		this.curseAppearEffectObj.transform.localPosition = this.myPlayer.ball.ConvertFieldPosition( this.myPlayer.gameObject.transform.localPosition );
		yield return new WaitForSeconds(1.0f);
		this.curseAppearEffectObj.SetActive(false);
	}

	/// <summary>
	/// Each call adds a new entry, even for a player already attached, ending debuffTime from now;
	/// bFirst is true until the first UpdateCurse frame.
	/// </summary>
	public void AttachPlayer (Player attachPlayer , float debuffTime)
	{
		if( this.curseAttachPlayerList == null) {this.curseAttachPlayerList = new List<CurseAttachPlayerInfo>();}
		CurseAttachPlayerInfo info = new CurseAttachPlayerInfo();
		info.player = attachPlayer;
		info.attachEndTime = MTime.time + debuffTime;
		this.curseAttachPlayerList.Add(info);
	}

	/// <summary>
	/// Releases every attached player at once, counting it in myTeamLiberatePharaoCurse when this
	/// player is not on my team; it does nothing for a null or empty list.
	/// </summary>
	public void LiberateAllAttachPlayer()
	{
		if( this.curseAttachPlayerList != null && this.curseAttachPlayerList.Count > 0 ) {
			if( !this.myPlayer.bMyTeam ) { // 自分でない
				 GameManager.Instance.myTeamLiberatePharaoCurse.v ++;
			}

			for( int i=0; i<this.curseAttachPlayerList.Count; ++i ) {
				CurseAttachPlayerInfo info = this.curseAttachPlayerList[i];
				PharaohPlayer pp = info.player.GetSpecialPlayer<PharaohPlayer>();
				if ( pp != null) {
					pp.ShowCurseDisAppearEffect();
				}
			}
			this.curseAttachPlayerList.Clear();
		}
	}

	/// <summary>
	/// Stops the tornado and resets this player's own curse effect and action, then clears
	/// attachments without calling the disappearance on the attached players.
	/// </summary>
	public override void RefereeTime()
	{
		//反鎌鼬
		this.StopTornado();

		//反投網 反鎌鼬機の反投網表示
		this.ShowCurseDisAppearEffect();
		if( this.curseAttachPlayerList != null) {
			this.curseAttachPlayerList.Clear();
		}

	}

	/// <summary>
	/// attachEndTime is an absolute MTime.time; bFirst is cleared on the first UpdateCurse frame.
	/// </summary>
	class CurseAttachPlayerInfo
	{
		public Player player;
		public float attachEndTime = -1.0f; 
		public bool bFirst = true;
	}

}
