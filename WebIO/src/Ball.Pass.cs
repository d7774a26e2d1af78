/*
 * Launches the ball as an ordinary pass (Pass) or a through pass (PassThru), working out the
 * landing point, flight time and speed, then putting the ball into a passing or lobbing state.
 * Both methods do nothing while the ball is already in a pass or shot state, or when
 * SetPassBaseInfo returns false. The landing point is then rolled against the passer's success
 * rate: a hit lands at or near the receiver, or ahead of a running receiver in Pass, and a miss is
 * scattered by GetPassMissRange. Each call also updates the passer's statistics arrays, potential
 * cut-ins, stamina and the shortPassChase value of the first eleven entries of both team arrays.
 */
using UnityEngine;

public partial class Ball : MonoBehaviour
{
  /// <summary>
  /// Sends the ball to scReceiver, or along passDir when there is no receiver. setForceDestPos
  /// makes setForceDestPosVec the target when there is no receiver, and it also drives the height
  /// flags and the start-position shift further down. bPerfectPass skips the success roll and every
  /// scatter.
  /// </summary>
  public void Pass( Player scReceiver
                  , bool   bLobbing, bool bCrossInPenalty_Box, bool bPerfectPass, Vector3 passDir, bool bCornerKick
                  , bool   setForceDestPos = false, Vector3 setForceDestPosVec = new Vector3() )
  {
    
    // A ball already travelling as a pass or shot cannot be passed again, so the call is ignored.
    if (eState == BallState.LOBBING_PASS || eState == BallState.LOBBING_SHOOT || eState == BallState.LOBBING_SHOOT_OUT ||
        eState == BallState.PASSING || eState == BallState.SHOOT || eState == BallState.SHOOT_OUT)
      return;
      
    // The second argument is false for forced-destination passes; when this returns false the pass
    // is abandoned before any state changes.
    if (!SetPassBaseInfo(false, !setForceDestPos))   
      return;
      
    // In these tutorial steps the caller's receiver is replaced by a nearby player of the current
    // owner, and the pass always succeeds.
    if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) == 3
      || TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) == 3
      || TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) == 33) {
      scReceiver = ball.owner.GetNearPlayer(ball.owner.transform.localPosition, true);
      bPerfectPass = true;
    }

    // Throw-ins are always treated as lobbed.
    if( bThrowInPass )
      bLobbing = true;
      
    
    // Remembered here so ResetKickerInfo can clear the set-piece or keeper role once the ball has
    // left.
    bool bSpecialKicker = false;
    if (passer.bKickOffKicker || passer.bFreeKicker || passer.bCornerKicker ||
        passer.bPenaltyKicker || passer.bThrower || passer.myPositionType == Player.PositionType.GOALKEEPER )
    {
      bSpecialKicker = true;
    }

    PotentialManager.POTENTIAL_TYPE potentialUsed = PotentialManager.POTENTIAL_TYPE.NONE;
    // Potentials are tried in order and the first one that is not NONE is kept. Lobbed passes try
    // the two lobbing types first, and every pass falls back to PASS. The chosen type is only
    // shown as a cut-in if the pass succeeds.
    if (bLobbing)
    {
      if( potentialUsed == PotentialManager.POTENTIAL_TYPE.NONE )
        potentialUsed = PotentialManager.Instance.UsePotential(passer, null, PotentialManager.POTENTIAL_TYPE.CROSSPASS_CORNERKICK_LOBBINGPASS);
      if( potentialUsed == PotentialManager.POTENTIAL_TYPE.NONE )
        potentialUsed = PotentialManager.Instance.UsePotential(passer, null, PotentialManager.POTENTIAL_TYPE.LOBBING_PASS);
    }

    if( potentialUsed == PotentialManager.POTENTIAL_TYPE.NONE )
      potentialUsed = PotentialManager.Instance.UsePotential(passer, null, PotentialManager.POTENTIAL_TYPE.PASS);
    
    
    
    FormulaValue fm = GameManager.Instance.fm;







    bool bSuccess = true;
    float passRandom = 0.0f;
    float passSuccessRate = 0.0f;
    

    {
      movingPass = false;
      float movingPassTime = 0.0f;
      // Without a receiver there is no success roll, so bSuccess stays true and distanceOneThird
      // keeps its previous value.
      if (scReceiver == null)
      {
        if (setForceDestPos)
        {
          destXZ = setForceDestPosVec;
        }
        else if (bLobbing)
        {
          // Lobbed blind passes travel a random 25 to 35 m along passDir; ground passes travel 15
          // to 25 m.
          destXZ =
            passer.gameObject.transform.localPosition
            + passDir.normalized * UnityEngine.Random.Range(25.0f, 35.0f) * oneMeter.v;
        }
        else
        {
          destXZ =
            passer.gameObject.transform.localPosition
            + passDir.normalized * UnityEngine.Random.Range(15.0f, 25.0f) * oneMeter.v;
        }
      }
      else
      {
        // The receiver field is set here and read later for the moving-pass speed.
        receiver = scReceiver;
        destXZ = scReceiver.transform.localPosition;
        int passType = GetPassTypeByPassDir(passer.bAttackDirectionIsLeft, passDir);
        int nDefensePlayerCount = 0;
        if (passer.bMyTeam)
        {
          // The defence count comes from element 0 of the opposing side's array, so it always
          // describes the team that is defending against this pass.
          nDefensePlayerCount = enemy[0].GetDefensePlayerCount();
        }
        else
        {
          nDefensePlayerCount = player[0].GetDefensePlayerCount();
        }
        // The last argument is the pass length in metres; dividing by oneMeter.v converts it from
        // world units.
        passSuccessRate = passer.playerInfo.GetPassSuccessRate(passType, bLobbing, nDefensePlayerCount, passer.InEnemyPenaltyArea(), Vector3.Distance(destXZ, transform.localPosition) / oneMeter.v);
        if (bPerfectPass == false)
        {
          // Passes from the goalkeeper to a defender are fixed at 99 percent, and kick-off passes
          // at 100 percent. These override the computed rate.
          if (passer.myPositionType == Player.PositionType.GOALKEEPER && scReceiver.myPositionType == Player.PositionType.DEFENSE)
          {
            passSuccessRate = 99;
          } else if (passer.bKickOffKicker) {
            passSuccessRate = 100;
          }
          // The pass succeeds when a uniform roll in 0 to 100 falls below the rate, so a rate of
          // 60 succeeds about 60 percent of the time.
          bSuccess = (UnityEngine.Random.Range(0.0f, 100.0f) < passSuccessRate);
        }
        

        if (bSuccess)
        {
          if (bPerfectPass == false)

          {
            // Chance in percent of leading a running receiver: it grows linearly with
            // passing_ability and is capped at fm._105402.
            if (UnityEngine.Random.Range(0.0f, 100.0f) < Mathf.Min(passer.playerInfo.passing_ability * fm._105401.v + fm._105403.v, fm._105402.v))
            {
              Vector3 vecReceiverMinusPasser = scReceiver.transform.localPosition - passer.transform.localPosition;
              float distanceReceiverWithPasser = vecReceiverMinusPasser.magnitude;

              // Higher passing_ability lowers the minimum and raises the maximum pass length
              // allowed for a lead pass. The window is then clamped to the fixed bounds fm._105415
              // and fm._105416.
              float distanceMin = (fm._105413.v - passer.playerInfo.passing_ability * fm._105411.v) * oneMeter.v;
              float distanceMax = (fm._105414.v + passer.playerInfo.passing_ability * fm._105412.v) * oneMeter.v;

              if (   distanceReceiverWithPasser > Mathf.Max(distanceMin, fm._105415.v * oneMeter.v)
                  && distanceReceiverWithPasser < Mathf.Min(distanceMax, fm._105416.v * oneMeter.v))
              {
                Vector3 vecGoalPostTo;
                // The lead points toward the goal-line corner on the receiver's half of the pitch:
                // positive z uses +goalPostHalfSizeZ, and zero or negative z uses the negative
                // side. The x sign follows the receiver's attack direction.
                if (scReceiver.transform.localPosition.z > 0)
                {
                  vecGoalPostTo = new Vector3(scReceiver.bAttackDirectionIsLeft ? -fieldHalfSizeX.v : fieldHalfSizeX.v, 0, (float)goalPostHalfSizeZ);
                }
                else
                {
                  vecGoalPostTo = new Vector3(scReceiver.bAttackDirectionIsLeft ? -fieldHalfSizeX.v : fieldHalfSizeX.v, 0, -(float)goalPostHalfSizeZ);
                }
                
                // The angle of random deviation shrinks as ability rises but never drops below
                // fm._105433. It is then rolled symmetrically, for example −8 to +8 degrees when
                // the bound is 8.
                float receiveredAngle = (fm._105432.v - passer.playerInfo.passing_ability * fm._105431.v);
                receiveredAngle = Mathf.Max(receiveredAngle, fm._105433.v);
                receiveredAngle = UnityEngine.Random.Range(-receiveredAngle, receiveredAngle);

                Vector3 vecDestDir = (vecGoalPostTo - scReceiver.transform.localPosition).normalized;
                vecDestDir = Quaternion.Euler(0, receiveredAngle, 0) * vecDestDir;
                
                float distanceRangeMin = (fm._105443.v + passer.playerInfo.passing_ability * fm._105441.v) * oneMeter.v;
                float distanceRangeMax = (fm._105444.v + passer.playerInfo.passing_ability * fm._105442.v) * oneMeter.v;

                // Pass type 0 uses its own upper limit for how far ahead of the receiver the ball
                // may land.
                float maxRange = fm._105446.v;
                if (passType == 0)
                {
                  maxRange = fm._105447.v;
                }
                
                float distanceReceiverDest = UnityEngine.Random.Range(Mathf.Max(distanceRangeMin, fm._105445.v * oneMeter.v), Mathf.Min(distanceRangeMax, maxRange * oneMeter.v));
                destXZ = scReceiver.transform.localPosition + vecDestDir * distanceReceiverDest;

                // A lead point outside the pitch bounds is discarded; the pass then falls back to
                // the ordinary scatter around the receiver.
                if (destXZ.x > -(float)fieldHalfSizeX && destXZ.x < (float)fieldHalfSizeX
                  && destXZ.z > -(float)fieldHalfSizeZ && destXZ.z < (float)fieldHalfSizeZ)
                {
                  // The flight time equals the time the receiver needs to run to the lead point at
                  // move_speed, so ball and receiver arrive together.
                  movingPassTime = (destXZ - scReceiver.transform.localPosition).magnitude  / scReceiver.playerInfo.move_speed;
                  movingPass = true;
                  movingShootCheckTackleDivingType = 0;
                  movingShootByControl = false;
                }
              }
            }
            // A successful pass that is not perfect and not leading lands up to 3 m from the
            // receiver.
            if( !movingPass )
              passRandom = UnityEngine.Random.Range( 0.0f, 3.0f ) * oneMeter.v;
          }
          // Only a successful pass puts the receiver into the receiving act.
          scReceiver.SetAct( Player.ACT_FSM.RECEIVER );
        }
        else
        {
          // A missed pass to a goalkeeper gets no scatter and still ends at the keeper's position.
          if (scReceiver.myPositionType != Player.PositionType.GOALKEEPER)
          {
         passRandom = passer.playerInfo.GetPassMissRange(passSuccessRate, Vector3.Distance(destXZ, transform.localPosition));
          }
        }
        
        
        
        
        if( !movingPass )
        {
          // Builds a random horizontal direction and scales it by passRandom. A passRandom of
          // zero, as in a perfect pass, leaves the target exactly on the receiver.
          Vector3 passRandomVec = new Vector3(Mathf.Sin(UnityEngine.Random.Range(0, 360.0f)), 0, Mathf.Sin(UnityEngine.Random.Range(0, 360.0f)));
          passRandomVec.Normalize();
          passRandomVec *= passRandom;
          destXZ = passRandomVec + scReceiver.transform.localPosition;
      }
        
        
        
        // Corner-kick targets are clipped into the pitch after scatter, so a miss cannot send them
        // out.
        if (bCornerKick)
          ClippingInField( ref destXZ );
      
      
                                      
        if (!bSuccess)
        {
          // Failed passes store a third of the flight distance; successful passes store zero.
          distanceOneThird = Vector3.Distance(gameObject.transform.localPosition, destXZ) / 3;
        }
        else
        {
          distanceOneThird = 0.0f;
        }
        
      }
      
      
      
      
      if (passer.bMyTeam && GameManager.Instance.goldenGoalGame) {
        GoldengoalMissionManager.Instance.PassMinX(1);
      }



      // Each branch turns on at most one height flag, and only for forced-destination passes.
      // Which flag depends on the current bounceGoalPostType.
      if (bounceGoalPostType == BounceGoalPostType.TOP) {
        passBallHeightX2     = setForceDestPos;
        passBallHeightHalf   = false;
        passBallHeightCrossBar = false;
      }
      else if (   bounceGoalPostType == BounceGoalPostType.LEFT_CROSS_INSIDE
               || bounceGoalPostType == BounceGoalPostType.LEFT_CROSS_OUTSIDE
               || bounceGoalPostType == BounceGoalPostType.RIGHT_CROSS_INSIDE
               || bounceGoalPostType == BounceGoalPostType.RIGHT_CROSS_OUTSIDE) {
        passBallHeightX2     = false;
        passBallHeightHalf   = false;
        passBallHeightCrossBar = setForceDestPos;
      }
      else {
        passBallHeightX2     = false;
        passBallHeightHalf   = setForceDestPos;
        passBallHeightCrossBar = false;
      }
      
      passStartPos = gameObject.transform.localPosition;
      destDistance = Vector3.Distance(passStartPos, destXZ);
      float distance = destDistance / oneMeter.v;
      // A moving pass uses the flight time from the lead calculation and the receiver's running
      // speed for the ball.
      if (movingPass)
      {
        passingTime = movingPassTime;

        passBallSpeed = receiver.playerInfo.move_speed;

        passStartTime = MTime.time;
      }
      else
      {
        // The base speed is (passing_ability + fm._103801) / fm._103802 metres per second, because
        // distance cancels out. For example, a sum of 20 with a divisor of 1 moves at 20 m/s, so a
        // 20 m pass takes 1 s before potential bonuses and boosts.
        passingTime = distance / (owner.playerInfo.passing_ability + fm._103801.v) * fm._103802.v;
        passBallSpeed = distance / passingTime;
        passBallSpeed = (passBallSpeed + owner.playerInfo.potential_Value_PASS_SPEED_UP) * owner.playerInfo.potential_Percent_PASS_SPEED_UP;
        
        if (passer.bMyTeam)
        {
          passBallSpeed *= BoostManager.passSpeedUp;
        }
        
        // The flight time is recomputed from the boosted speed, and only then is the speed
        // converted to world units per second.
        passingTime = distance / passBallSpeed;
        
        passBallSpeed *= oneMeter.v;

        passStartTime = MTime.time;
      }

      // For forced destinations, CalcHeadingPosTime's result is used as a fraction of the flight.
      // Start and end points are shifted by the same offset along the direction from the target
      // back to the start, and the start time is moved earlier by the unflown part, passingTime ×
      // (1 − headingTime).
      if (setForceDestPos)
      {
        Vector3 headingPos = Vector3.zero;
        float headingTime = 0.0f;
        CalcHeadingPosTime(ref headingPos, ref headingTime, 10);
        float headinggDistance = destDistance - Vector3.Distance(headingPos, passStartPos);
        Vector3 startPosOffset = passStartPos - destXZ;
        Vector3 posOffset = startPosOffset.normalized * headinggDistance;
        passStartPos += posOffset;
        destXZ += posOffset;
        passStartTime -= passingTime * (1 - headingTime);
      }

      else if (passer.bThrower)
      {
        // Otherwise the flight start waits for the throw-in or kick animation.
        passStartTime += throwinAnimationStartDelayTime;
      }
      else
      {
        passStartTime += passAnimationStartDealayTime;
      }

      
      // Any pass longer than 40 m becomes lobbed. This is decided after the timing, so it only
      // affects the trapping check and the ball state below.
      if (destDistance > 40.0f * oneMeter.v)
        bLobbing = true;

      if (destDistance < shortPassLength * oneMeter.v)
      {
        if (bSuccess)
          passer.recordShortPassSuccessCount[passer.GetRecordIndex()]++;
        passer.recordShortPassTryCount[passer.GetRecordIndex()]++;
        
        SoundManager.Instance.PlaySound(1097, 0, 1);
      }
      else
      {
        if (bSuccess)
          passer.recordLongPassSuccessCount[passer.GetRecordIndex()]++;
        passer.recordLongPassTryCount[passer.GetRecordIndex()]++;
        
        SoundManager.Instance.PlaySound(1098, 0, 1);
      }

      passDirType = GetPassTypeByPassDir(passer.bAttackDirectionIsLeft, destXZ - gameObject.transform.localPosition);

      // Cleared only after the timing above has read owner.playerInfo.
      owner = null;

      // The per-teammate counters are indexed by the receiver's nMyIndex.
      if (receiver != null)
      {
        passer.passToPlayerCount[receiver.nMyIndex]++;
        if (bSuccess)
          passer.passToPlayerSuccessCount[receiver.nMyIndex]++;
      }
      
      
      
      
      
      
      
      
      
      
      
      

      bThroughPass = false;
      bPassMiss = !bSuccess ? true : false;
      
      // −1 means no trapping point; it is set only for long lobbed passes below.
      passTrappingTime = -1;
      if (scReceiver && bSuccess)
      {
        // This simplifies to destDistance / 4. For example, a distance of 20 gives (−100 + 200) /
        // 20 = 5, which is then compared with the height limit.
        float vMaxTraping = (- Mathf.Pow(destDistance * 0.5f, 2) + destDistance * destDistance * 0.5f) / destDistance;

        float heightLimit = 1.0f;

        if (MultiGameManager.IsMultiGame())
        {
          heightLimit = fm._103537.v;
        }
        else
        {
          heightLimit = fm._103517.v;
        }

        // When a lobbed, non-moving pass to an outfield player peaks at or above the height limit,
        // the receiver is sent to where the ball comes down through that height. The returned
        // fraction is turned into an absolute time.
        if (   movingPass == false
            && bLobbing
            && scReceiver.myPositionType != Player.PositionType.GOALKEEPER
            && vMaxTraping >= heightLimit )
        {
          CalcHeadingPosTime(ref passTrappingPos, ref passTrappingTime, heightLimit);
          passTrappingTime = passStartTime + passingTime * passTrappingTime;
          SetReceiver(scReceiver, passTrappingPos);
        }
        else
        {
        // Failed passes never call SetReceiver, so no one is told to collect a miss.
        SetReceiver(scReceiver, destXZ);
        }
        
      }


      // Lobbed passes are driven by the LOBBING_PASS state; ground passes also get a bounce
      // sequence sized by flight time and distance.
      if (bLobbing)
      {
        SetState(BallState.LOBBING_PASS);
        SoundManager.Instance.PlaySound(1099, 0, 1);
      }
      else
      {
        SetState(BallState.PASSING);
        StartPassBounce(passingTime, destDistance);
      }
      
      SoundManager.Instance.PlaySound(1100, 0, 1);
      SoundManager.Instance.PlaySound(1034, 0, 1);
      
      if (bSpecialKicker)
      {
        passer.ResetKickerInfo();
      }
      passer.UpdateStamina_forOnce(EventManager.Type2.PASS_ATTEMP);

      if (bSuccess)
      {
        if (potentialUsed != PotentialManager.POTENTIAL_TYPE.NONE)
          PotentialManager.Instance.ShowCutin(passer, null, potentialUsed);
      }
      
      // Any short-pass chase in progress is cleared for both teams whenever a new pass starts.
      for (int i = 0; i < 11; ++i)
      {
        player[i].shortPassChase = 0;
        enemy[i].shortPassChase = 0;
      }
      
      // Here the minimap gauge splits long and short passes at 40 m, while the statistics and
      // event below use shortPassLength.
      if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && passer.bMyTeam)
      {
        if (destDistance > 40.0f * oneMeter.v)
        {
          PotentialGaugeData.Instance.AddLongPassCount();
        }
        else
        {
          PotentialGaugeData.Instance.AddShortPassCount();
        }
      }

      if (bSuccess)
      {
        passer.recordPassSuccessCount[passer.GetRecordIndex()]++;
      }
      else
      {
        passer.recordPassFailCount[passer.GetRecordIndex()]++;
      }
      
      if (bSuccess && destDistance >= shortPassLength * oneMeter.v)
      {
        EventManager.Instance.Event(passer, null, EventManager.EventType.MY_NICE_LONG_PASS);
      }
      
      // Recorded so replays show a normal pass act.
      passer.replayActFSM = Player.ACT_FSM.PASS;
    
    }
  }
  
  
  

  /// <summary>
  /// Plays a through pass in the direction of vecDest. It picks an outfield teammate ahead of the
  /// ball, aims past that player's nearest opponent, and applies a success roll with scatter.
  /// Unlike Pass, it has no perfect or leading variants and always clears the height flags.
  /// </summary>
  public void PassThru(bool bLobbing, Vector3 vecDest)
  {
    if( eState == BallState.LOBBING_PASS || eState == BallState.LOBBING_SHOOT || eState == BallState.LOBBING_SHOOT_OUT ||
        eState == BallState.PASSING || eState == BallState.SHOOT || eState == BallState.SHOOT_OUT )
      return;
      
    // Uses SetPassBaseInfo's default second argument.
    if( !SetPassBaseInfo(false) )   
      return;
      
    if( bThrowInPass )
      bLobbing = true;
    
    bool bSpecialKicker = false;
    if (passer.bKickOffKicker || passer.bFreeKicker || passer.bCornerKicker ||
        passer.bPenaltyKicker || passer.bThrower || passer.myPositionType == Player.PositionType.GOALKEEPER )
    {
      bSpecialKicker = true;
    }

    
    // Lobbed through passes try the lobbing potential and ground ones try THROUGH_PASS; PASS is
    // the fallback for both.
    PotentialManager.POTENTIAL_TYPE potentialUsed = PotentialManager.POTENTIAL_TYPE.NONE;
    
    if( potentialUsed == PotentialManager.POTENTIAL_TYPE.NONE )
    {
      if (bLobbing)
        potentialUsed = PotentialManager.Instance.UsePotential(passer, null, PotentialManager.POTENTIAL_TYPE.CROSSPASS_CORNERKICK_LOBBINGPASS);
      else
        potentialUsed = PotentialManager.Instance.UsePotential(passer, null, PotentialManager.POTENTIAL_TYPE.THROUGH_PASS);
    }

    
    if( potentialUsed == PotentialManager.POTENTIAL_TYPE.NONE )
      potentialUsed = PotentialManager.Instance.UsePotential(passer, null, PotentialManager.POTENTIAL_TYPE.PASS);
    
    
    // enemyGK is element 0 of the opposing array and serves as the source of GetNearPlayer below.
    Player[] team;
    Player   enemyGK;
    
    if (passer.bMyTeam)
    {
      team = player;
      enemyGK = enemy[0];
    }
    else
    {
      team = enemy;
      enemyGK = player[0];
    }
    
    
    // This local hides the receiver field until SetReceiver is called.
    Player receiver = null;
    float receiverXZDistanceMin = float.MaxValue;
    Vector3 vecDir = vecDest.normalized;
    
    FormulaValue fm = GameManager.Instance.fm;
    
    
    movingPass = false;
    
    // The cosine of half of fm._103401 degrees, so fm._103401 is the full width of the search
    // cone. A width of 60 gives cos 30° ≈ 0.866.
    float receiverAngle = Mathf.Cos(fm._103401.v * 0.5f / 180.0f * Mathf.PI);
    for (int i = 0; i < 11; ++i)
    {
      if( team[i] == passer )
        continue;
        
      if( team[i].myPositionType == Player.PositionType.GOALKEEPER )
        continue;
        
      Vector3 vecToReceiver = team[i].transform.localPosition - owner.transform.localPosition;
      float distance2 = vecToReceiver.magnitude;
      
      // The projection of the teammate onto the pass line. xzDistance is the squared sideways
      // distance from that line.
      Vector3 vecOnLine = passer.transform.localPosition + Vector3.Dot(vecDir, vecToReceiver) * vecDir;
      
      float xzDistance = (vecOnLine - team[i].transform.localPosition).sqrMagnitude;
      
      // A teammate qualifies when inside the cone and 15 to 40 m away. Among those, the one
      // closest to the pass line wins; if none qualifies, the receiver stays null.
      if( (Vector3.Dot(vecDir, vecToReceiver.normalized) >= receiverAngle)
        && distance2 > 15.0f * oneMeter.v && distance2 < 40.0f * oneMeter.v
        && xzDistance < receiverXZDistanceMin)
      {
        receiver = team[i];
        receiverXZDistanceMin = xzDistance;
      }
    }
    
    


    
    Player defender = receiver;
    Player markingDefender = null;
    
    Vector3 fittnessPoint = Vector3.zero;
    
    {
      if (defender != null)
      {
        // The aim is built around the player GetNearPlayer returns for the chosen receiver's
        // position.
        markingDefender = enemyGK.GetNearPlayer(defender.transform.localPosition);
        
        // goalTo starts at the goal line that enemyGK's team defends. It is then moved to the
        // midpoint between that line and the marking player.
        Vector3 goalTo = new Vector3(enemyGK.bAttackDirectionIsLeft ? fieldHalfSizeX.v : -fieldHalfSizeX.v, 0, 0);
        Vector3 vecGoalToMarkingDefender = goalTo - markingDefender.transform.localPosition;
        float distanceGoalToMarkingDefender = vecGoalToMarkingDefender.magnitude * 0.5f;
        
        goalTo = markingDefender.transform.localPosition + vecGoalToMarkingDefender.normalized * distanceGoalToMarkingDefender;
        
        Vector3 passDirection = goalTo - transform.localPosition;
        passDirection.Normalize();


        // The ball's path toward that midpoint is intersected with the pitch-length line at the
        // marking player's x. On a hit, the target is pushed 15 m further along the path.
        bool hasDestPoint = IsIntersectLineToLine( transform.localPosition, transform.localPosition + passDirection * 1000.0f
                                                 , new Vector3(markingDefender.transform.localPosition.x, 0f, -(float)fieldHalfSizeZ)
                                                 , new Vector3(markingDefender.transform.localPosition.x, 0f, (float)fieldHalfSizeZ)
                                                 , ref fittnessPoint );

        if (hasDestPoint)
        {
          fittnessPoint += passDirection * 15.0f * oneMeter.v;
        }
      }
      
      // With no receiver or no intersection, the target falls 15 to 40 m along vecDir.
      if (fittnessPoint == Vector3.zero)
      {
        fittnessPoint = transform.localPosition + vecDir * UnityEngine.Random.Range(15.0f, 40.0f) * oneMeter.v;
      }

      if (passer.bMyTeam && GameManager.Instance.goldenGoalGame) {
        GoldengoalMissionManager.Instance.PassMinX(1);
      }
    }

    
    int passType = GetPassTypeByPassDir(passer.bAttackDirectionIsLeft, vecDest - transform.localPosition);
    int nDefensePlayerCount = 0;
    if (passer.bMyTeam)
    {
      nDefensePlayerCount = enemy[0].GetDefensePlayerCount();
    }
    else
    {
      nDefensePlayerCount = player[0].GetDefensePlayerCount();
    }
    float passSuccessRate = passer.playerInfo.GetPassSuccessRate(passType, bLobbing, nDefensePlayerCount, passer.InEnemyPenaltyArea(), Vector3.Distance(vecDest, transform.localPosition) / oneMeter.v);

    float passRandom = 0.0f;
    bool  bSuccess = UnityEngine.Random.Range(0.0f, 100.0f) < passSuccessRate;
    // Any active CROSS tutorial property forces the through pass to succeed.
    if (TutorialManager.Instance.GetProperty(Tutorial.Category.CROSS) > 0) {
      bSuccess = true;
    }
    if (bSuccess)
    {
      passRandom = UnityEngine.Random.Range(0.0f, 3.0f) * oneMeter.v;
    }
    else
    {
      passRandom = passer.playerInfo.GetPassMissRange(passSuccessRate, Vector3.Distance(vecDest, transform.localPosition));
    }


    Vector3 passRandomVec = new Vector3(Mathf.Sin(UnityEngine.Random.Range(0, 360.0f)), 0, Mathf.Sin(UnityEngine.Random.Range(0, 360.0f)));
    passRandomVec.Normalize();
    
    // Scatter is applied around the aimed point, not around the receiver: up to 3 m on success,
    // and GetPassMissRange on failure.
    destXZ = fittnessPoint + passRandomVec.normalized * passRandom;
    
    
    passBallHeightX2 = false;
    passBallHeightHalf = false;
    passBallHeightCrossBar = false;
    
    passStartPos = gameObject.transform.localPosition;
    destDistance = Vector3.Distance(passStartPos, destXZ);
    float distance = destDistance / oneMeter.v;
    // The same timing as Pass: a base speed from passing_ability, potential and boost adjustments,
    // then a recomputed flight time and world-unit speed.
    passingTime = distance / (owner.playerInfo.passing_ability + fm._103801.v) * fm._103802.v;
    passBallSpeed = distance / passingTime;
    passBallSpeed = (passBallSpeed + owner.playerInfo.potential_Value_PASS_SPEED_UP) * owner.playerInfo.potential_Percent_PASS_SPEED_UP;
    
    if (passer.bMyTeam)
    {
      passBallSpeed *= BoostManager.passSpeedUp;
    }
    
    passingTime = distance / passBallSpeed;
    passBallSpeed *= oneMeter.v;
    passStartTime = MTime.time;
      

    if (passer.bThrower)
    {
      passStartTime += throwinAnimationStartDelayTime;
    }
    else
    {
      passStartTime += passAnimationStartDealayTime;
    }




    passDirType = GetPassTypeByPassDir(passer.bAttackDirectionIsLeft, destXZ - gameObject.transform.localPosition);

    // Cleared only after the timing has read owner.playerInfo.
    owner = null;

    if (destDistance < shortPassLength * oneMeter.v)
    {
      if (bSuccess)
        passer.recordShortPassSuccessCount[passer.GetRecordIndex()]++;
      passer.recordShortPassTryCount[passer.GetRecordIndex()]++;
    }
    else
    {
      if (bSuccess)
        passer.recordLongPassSuccessCount[passer.GetRecordIndex()]++;
      passer.recordLongPassTryCount[passer.GetRecordIndex()]++;
    }

    if (receiver != null)
    {
      passer.passToPlayerCount[receiver.nMyIndex]++;
      if (bSuccess)
        passer.passToPlayerSuccessCount[receiver.nMyIndex]++;
    }

    if (receiver != null)
    {
      // Unlike Pass, the receiver is assigned even when the roll failed.
      SetReceiver(receiver, destXZ);
      
      // 관통 패스
      PotentialManager.POTENTIAL_TYPE receiverPotentialUsed = PotentialManager.POTENTIAL_TYPE.NONE;
      // this.receiver reads the field rather than the local chosen above. Its potential and cut-in
      // do not depend on bSuccess.
      receiverPotentialUsed = PotentialManager.Instance.UsePotential(this.receiver, null, PotentialManager.POTENTIAL_TYPE.THROUGH_PASS_RECEIVER);
      
      if(receiverPotentialUsed != PotentialManager.POTENTIAL_TYPE.NONE)
        PotentialManager.Instance.ShowCutin(this.receiver, null, receiverPotentialUsed);
    }


    if (bLobbing)
    {
      SetState(BallState.LOBBING_PASS);
    }
    else
    {
      SetState(BallState.PASSING);
      StartPassBounce(passingTime, destDistance);
    }
    
    // Marks the flight as a through pass; Pass clears this flag.
    bThroughPass = true;
    bPassMiss = !bSuccess ? true : false;

    SoundManager.Instance.PlaySound(1034, 0, 1);

    if (bSpecialKicker)
    {
      passer.ResetKickerInfo();
    }
    passer.UpdateStamina_forOnce(EventManager.Type2.PASS_ATTEMP);

    if (bSuccess)
    {
      if( potentialUsed != PotentialManager.POTENTIAL_TYPE.NONE )
        PotentialManager.Instance.ShowCutin(passer, null, potentialUsed);
    }
    
    for (int i = 0; i < 11; ++i)
    {
      player[i].shortPassChase = 0;
      enemy[i].shortPassChase = 0;
    }
    
    
    if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && passer.bMyTeam)
    {
      if (destDistance > 40.0f * oneMeter.v)
      {
        PotentialGaugeData.Instance.AddLongPassCount();
      }
      else
      {
        PotentialGaugeData.Instance.AddShortPassCount();
      }
    }


    // Through-pass tries are always counted, and a success also counts toward the overall pass
    // successes.
    passer.recordThroughPassTryCount[passer.GetRecordIndex()]++;
    if (bSuccess)
    {
      passer.recordThroughPassSuccessCount[passer.GetRecordIndex()]++;
      passer.recordPassSuccessCount[passer.GetRecordIndex()]++;
    }
    else
    {
      passer.recordPassFailCount[passer.GetRecordIndex()]++;
    }
    
    if (bSuccess && destDistance >= shortPassLength * oneMeter.v)
    {
      EventManager.Instance.Event(passer, null, EventManager.EventType.MY_NICE_LONG_PASS);
    }

    passer.replayActFSM = Player.ACT_FSM.THROUGH_PASS;

    // The tutorial is notified only when its instance exists.
    if( TutorialSingleGamePlay.Instance != null )
      TutorialSingleGamePlay.Instance.OnReceivePass(TutorialSingleGamePlay.PassType.THROUGH);

  }
}
