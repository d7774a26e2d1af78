/*
 * Runs two timed field hazards for one special player type: drums that roll across the pitch and
 * hit opponents they pass, and boxes thrown out around the player that others can be steered
 * toward. SetSpecialFunction stores up to three function tables by type code, and each table
 * switches its feature on. Update drives drums and boxes each frame, and each part returns at once
 * while its table is null. Both hazards reuse GameObjects: a Get method takes one from a pool list
 * or instantiates a prefab, and a Return method hides it and pools it again. Motion is worked out
 * in world coordinates and turned into field positions through the ball.
 */
using UnityEngine;
using System.Collections.Generic;

public class OilPlayer : SpecialBasePlayer
{
    public GameManager.SpecialPlayerFunctionTable drumFunctionTable = null;
    public GameManager.SpecialPlayerFunctionTable dropGoldBoxFunctionTable = null;
    
    //심판돈내주기
    public GameManager.SpecialPlayerFunctionTable buyingRefereeFunctionTable = null;

    /// <summary>
    /// One spawn time per drum lane, six lanes in all; -1 marks a lane not yet scheduled, and the
    /// array stays null until a drum table exists.
    /// </summary>
    private float[] nextRollDrumTime = null;
    /// <summary>
    /// Hidden drums ready for reuse; playObjectList holds the drums now moving.
    /// </summary>
    private List<RollDrumInfo> objectPoolList = new List<RollDrumInfo>();
    private List<RollDrumInfo> playObjectList = new List<RollDrumInfo>();

    /// <summary>
    /// Lane x-offsets from the field edge: lanes 0-2 start at startDis1 plus 60 per lane (50, 110,
    /// 170) and lanes 3-5 at startDis2 plus 60 per lane (80, 140, 200).
    /// </summary>
    private float startDis1 = 50f;
    private float startDis2 = 80f;

    private float drumOffset1 = 60f;
    private float drumOffset2 = 60f;
    /// <summary>
    /// One drum's straight path from startPos to endPos in world space, taking moveTime seconds
    /// from startTime.
    /// </summary>
    public class RollDrumInfo
    {
        public GameObject gameObject;
        public float startTime;
        public float moveTime;
        public Vector3 startPos = Vector3.zero;
        public Vector3 endPos = Vector3.zero;
    }

    /// <summary>
    /// Like RollDrumInfo, but worldObjPos caches the box's current world position, which
    /// GetGoldBoxPos reads.
    /// </summary>
    public class GoldBoxInfo
    {
        public GameObject gameObject;
        public float startTime;
        public float moveTime;
        public Vector3 startPos = Vector3.zero;
        public Vector3 endPos = Vector3.zero;
        public Vector3 worldObjPos = Vector3.zero;
    }

    public OilPlayer()
    {
        playerType = SpecialPlayerType.OIL;
    }

    /// <summary>
    /// Static, so it is shared by every instance; a box table sets it and Destructor clears it.
    /// </summary>
    public static bool oilPlayerGoldBox = false;
    public override void Destructor()
    {
        if (!SoundManager.destroyThis)
        {
        }
        OilPlayer.oilPlayerGoldBox = false;
    }

    /// <summary>
    /// Routes by functionType; a null table or any other code is ignored, and a later table of the
    /// same code replaces the earlier one.
    /// </summary>
    public void SetSpecialFunction(GameManager.SpecialPlayerFunctionTable functionTable)
    {
        if (functionTable != null && functionTable.functionType == 1011)
        {
            drumFunctionTable = functionTable;
        }
        else if (functionTable != null && functionTable.functionType == 1010)
        {
            OilPlayer.oilPlayerGoldBox = true;
            dropGoldBoxFunctionTable = functionTable;
        }
        else if (functionTable != null && functionTable.functionType == 1009)
        {
            buyingRefereeFunctionTable = functionTable;
        }
    }

    private List<GoldBoxInfo> goldBoxObjectPoolList = new List<GoldBoxInfo>();
    private List<GoldBoxInfo> goldBoxObjectPlayList = new List<GoldBoxInfo>();

    public override void Update()
    {
        UpdateRollDrum();
        UpdateGoldBox();
    }

    /// <summary>
    /// Built lazily on the first drum update, so the timers exist only once a drum table is set.
    /// </summary>
    private void InitRollDrum()
    {
        if (nextRollDrumTime == null)
        {
            nextRollDrumTime = new float[6];
            for (int i = 0; i < 6; i++)
            {
                this.nextRollDrumTime[i] = -1;
            }
        }
    }

    private void UpdateRollDrum()
    {
        if (drumFunctionTable == null)
        {
            return;
        }

        InitRollDrum();

        // damageRange is in meters and becomes field units through Ball.oneMeter; it is squared so
        // it can be compared with sqrMagnitude without a square root.
        float range = drumFunctionTable.damageRange * Ball.oneMeter.v;
        float sqrRange = range * range;

        for (int i = 0; i < playObjectList.Count; i++)
        {
            RollDrumInfo info = playObjectList[i];
            // t has no upper clamp; with moveTime 4 and 2 seconds elapsed t is 0.5 and the drum
            // sits halfway.
            float t = System.Math.Max(0, (MTime.time - info.startTime) / info.moveTime);

            Vector3 worldObjectPos = (info.endPos - info.startPos) * t + info.startPos;
            Vector3 fieldObjectPos = myPlayer.ball.ConvertFieldPosition(worldObjectPos);
            info.gameObject.transform.localPosition = fieldObjectPos;

            // Targets are the side opposite myPlayer's team.
            Player[] enemyPlayers = null;
            if (myPlayer.bMyTeam == true)
            {
                enemyPlayers = myPlayer.enemy;
            }
            else
            {
                enemyPlayers = myPlayer.player;
            }
            // Walks a fixed 11 entries of the chosen team array.
            for (int j = 0; j < 11; j++)
            {
                Player player = enemyPlayers[j];
                // Skips fallen players, goalkeepers, set-piece takers and anyone already under
                // state 256u, which a hit sets below, so a drum cannot hit the same player again
                // during that penalty.
                if (player.actFSM == Player.ACT_FSM.TACKLEFALL)
                {
                    continue;
                }

                if (player.myPositionType == Player.PositionType.GOALKEEPER)
                {
                    continue;
                }

                if (player.bKickOffKicker || player.bFreeKicker || player.bCornerKicker || player.bPenaltyKicker || player.bThrower)
                {
                    continue;
                }

                if (player.IsSpecailState(256u))
                {
                    continue; 
                }               

                // Distance is measured on the ground plane only, since height is zeroed.
                Vector3 gap = worldObjectPos - player.transform.localPosition;
                gap.y = 0f;

                if (gap.sqrMagnitude < sqrRange)
                {
                        // A ball carrier who is hit loses the ball, and a loss on myPlayer's own
                        // team is counted in the game manager.
                        if (player == myPlayer.ball.owner)
                        {
                            if (player.bMyTeam == true)
                            {
                                GameManager.Instance.myTeamLoseBallByOilDrum.v++;
                            }
                            player.LooseBall(3, 7f * Ball.oneMeter.v, 100f, player.lastDirection, player, 0f, false);
                        }

                        // 디버프 적용
                        float penaltyTime = player.SetSpecialDebuff(drumFunctionTable);
                        // The debuff's returned duration gates the 256u state and, when deubffType
                        // is 1, a TACKLEFALL action of the same length.
                        if (penaltyTime > 0)
                        {
                            player.SetSpecailState(256u, penaltyTime);
                            if (drumFunctionTable.deubffType == 1)
                                player.SetActionInfo(penaltyTime, 0, 0, true, Player.ACT_FSM.TACKLEFALL, Vector3.zero, player.gameObject.transform.localPosition, false);
                        }

                        SoundManager.Instance.PlaySound(1181, 0f, 1f, true, player.gameObject.transform.localPosition.x, null);                    
                }
            }
            // Finished drums go back to the pool; i-- keeps the loop on the element that moved
            // into slot i.
            if (t >= 1)
            {
                ReturnRollDrumInfo(info);
                playObjectList.RemoveAt(i);
                i--;
            }
        }

        // Lanes 0-2 roll from +fieldHalfSizeZ to -fieldHalfSizeZ and lanes 3-5 the other way,
        // measured from the side that bAttackDirectionIsLeft picks.
        for (int i = 0; i < 6; i++)
        {
            // The first pass only schedules a lane, so no drum appears until one interval has
            // passed.
            if (nextRollDrumTime[i] < 0)
            {
                nextRollDrumTime[i] = MTime.time + UnityEngine.Random.Range(drumFunctionTable.obstcleIntervalMin, drumFunctionTable.obstcleIntervalMax);
            }
            if (nextRollDrumTime[i] < MTime.time)
            {
                // With interval 3 to 6 at time 10, the lane next fires somewhere between time 13
                // and 16.
                nextRollDrumTime[i] = MTime.time + UnityEngine.Random.Range(drumFunctionTable.obstcleIntervalMin, drumFunctionTable.obstcleIntervalMax);

                Vector3 startPos;
                Vector3 endPos;
                if (i < 3)
                {
                    if (myPlayer.bAttackDirectionIsLeft == true)
                    {
                        startPos = new Vector3(((float)myPlayer.ball.fieldHalfSizeX) - startDis1 - drumOffset1 * i, 0, (float)myPlayer.ball.fieldHalfSizeZ);
                        endPos = startPos + new Vector3(0, 0, (float)-myPlayer.ball.fieldHalfSizeZ * 2);
                    }
                    else
                    {
                        startPos = new Vector3(-((float)myPlayer.ball.fieldHalfSizeX) + startDis1 + drumOffset1 * i, 0, (float)myPlayer.ball.fieldHalfSizeZ);
                        endPos = startPos + new Vector3(0, 0, (float)-myPlayer.ball.fieldHalfSizeZ * 2);
                    }
                }
                else
                {
                    if (myPlayer.bAttackDirectionIsLeft == true)
                    {
                        startPos = new Vector3(((float)myPlayer.ball.fieldHalfSizeX) - startDis2 - drumOffset2 * (i - 3), 0, (float)-myPlayer.ball.fieldHalfSizeZ);
                        endPos = startPos + new Vector3(0, 0, (float)myPlayer.ball.fieldHalfSizeZ * 2);
                    }
                    else
                    {
                        startPos = new Vector3(-((float)myPlayer.ball.fieldHalfSizeX) + startDis2 + drumOffset2 * (i - 3), 0, (float)-myPlayer.ball.fieldHalfSizeZ);
                        endPos = startPos + new Vector3(0, 0, (float)myPlayer.ball.fieldHalfSizeZ * 2);
                    }
                }

                RollDrumInfo info = GetRollDrumInfo();

                info.gameObject.transform.localRotation = Quaternion.identity;
                info.startTime = MTime.time;
                // moveSpeed is used as the crossing duration in seconds, not as a speed.
                info.moveTime = drumFunctionTable.moveSpeed;
                info.startPos = startPos;
                info.endPos = endPos;

                // The clip matches the roll direction: downward for lanes 0-2, upward for lanes
                // 3-5.
                if(i < 3)
                    info.gameObject.GetComponent<Animator>().Play("Specialemode_Obstruction_OILBarrel_DOWN_EF", 0, 0);
                else
                    info.gameObject.GetComponent<Animator>().Play("Specialemode_Obstruction_OILBarrel_UP_EF", 0, 0);

                playObjectList.Add(info);
                SoundManager.Instance.PlaySound(1180, 0f, 1f, true, info.startPos.x, null);
            }
        }
    }

    /// <summary>
    /// Reuses the oldest pooled drum when one exists; only new drums are parented and scaled, with
    /// scale 100 giving a scale of 1.
    /// </summary>
    private RollDrumInfo GetRollDrumInfo()
    {
        RollDrumInfo result = null;

        if (objectPoolList.Count > 0)
        {
            result = objectPoolList[0];
            objectPoolList.RemoveAt(0);
        }
        else
        {
            result = new RollDrumInfo();
 
            result.gameObject = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_OILBarrel_EF");
            result.gameObject = GameObject.Instantiate(result.gameObject) as GameObject;
            result.gameObject.name = "roll_drum";
            result.gameObject.transform.parent = ObjectManager.Instance.gameObject.transform;
            result.gameObject.transform.localPosition = Vector3.zero;
            result.gameObject.transform.localScale = Vector3.one * this.drumFunctionTable.scale * 0.01f;
            result.gameObject.transform.localRotation = Quaternion.identity;            
       }

        result.gameObject.SetActive(true);            
        return result;
    }

    /// <summary>
    /// Hides the drum instead of destroying it so GetRollDrumInfo can reuse it.
    /// </summary>
    private void ReturnRollDrumInfo(RollDrumInfo info)
    {
        if (info == null)
        {
            return;
        }

        info.gameObject.SetActive(false);
        objectPoolList.Add(info);
    }

    /// <summary>
    /// Runs only while a box table exists; boxes are moved and timed out here, and nothing is hit.
    /// </summary>
    private void UpdateGoldBox()
    {
        if (dropGoldBoxFunctionTable == null)
        {
            return;
        }

        float range = dropGoldBoxFunctionTable.damageRange * Ball.oneMeter.v;
        float sqrRange = range * range;

        for (int i = 0; i < goldBoxObjectPlayList.Count; i++)
        {
            GoldBoxInfo info = goldBoxObjectPlayList[i];
            float t = System.Math.Max(0, (MTime.time - info.startTime) / info.moveTime);
            t = Mathf.Clamp(t, 0, 1);
            // Ease-out on sin(t·π/2): at t = 0.5 the box has covered about 0.707 of its path, and
            // at t = 1 it rests at endPos.
            float y = Mathf.Sin(t * 1.5707963f);

            Vector3 worldObjectPos = (info.endPos - info.startPos) * y + info.startPos;
            Vector3 fieldObjectPos = myPlayer.ball.ConvertFieldPosition(worldObjectPos);
            info.gameObject.transform.localPosition = fieldObjectPos;
            info.worldObjPos = worldObjectPos;

            bool bContinue = false;
                        
            // The looping clip starts only on the frame the flight ends, when the previous frame's
            // time was still before landing.
            if (t >= 1.0f && MTime.time - MTime.deltaTime < info.startTime + info.moveTime)
            {
                info.gameObject.GetComponent<Animator>().Play("Specialemode_Obstruction_MoneyBox_Looping_EF", 0, 0);
            }
            // 제거
            if (bContinue || info.startTime + info.moveTime + 3.0f < MTime.time)
            {
                ReturnGoldBoxInfo(info);
                goldBoxObjectPlayList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Same pooling as GetRollDrumInfo; scale comes from the box table at creation time only.
    /// </summary>
    private GoldBoxInfo GetGoldBox()
    {
        GoldBoxInfo result = null;
        if (goldBoxObjectPoolList.Count > 0)
        {
            result = goldBoxObjectPoolList[0];
            goldBoxObjectPoolList.RemoveAt(0);
        }
        else
        {
            result = new GoldBoxInfo();
            result.gameObject = Resource.Load<GameObject>("Graphic/Effect/Prefab/Specialemode_Obstruction_MoneyBox_EF");
            result.gameObject = GameObject.Instantiate(result.gameObject) as GameObject;
            result.gameObject.name = "goldbox";
            result.gameObject.transform.parent = ObjectManager.Instance.gameObject.transform;
            result.gameObject.transform.localPosition = Vector3.zero;
            result.gameObject.transform.localScale = Vector3.one * this.dropGoldBoxFunctionTable.scale * 0.01f;
            result.gameObject.transform.localRotation = Quaternion.identity;
        }
        result.gameObject.SetActive(true);
        return result;
    }

    private void ReturnGoldBoxInfo(GoldBoxInfo info)
    {
        if (info == null)
        {
            return;
        }

        info.gameObject.SetActive(false);
        goldBoxObjectPoolList.Add(info);
    }

    /// <summary>
    /// Throws a box from myPlayer's spot in a random direction, at a random distance between
    /// moveMinDistance and moveMaxDistance meters, over a fixed 0.495 s flight.
    /// </summary>
    public void DropGold()
    {
        if (dropGoldBoxFunctionTable == null)
        {
            return;
        }

        GoldBoxInfo info = GetGoldBox();
        info.gameObject.transform.localRotation = Quaternion.identity;
        info.startTime = MTime.time;
        info.moveTime = 0.495f;
        info.startPos = myPlayer.transform.localPosition;               
        info.worldObjPos = info.startPos;
        info.endPos = info.startPos + Quaternion.Euler(0, UnityEngine.Random.Range(0f, 360f), 0) * Vector3.right * UnityEngine.Random.Range(dropGoldBoxFunctionTable.moveMinDistance, dropGoldBoxFunctionTable.moveMaxDistance) * Ball.oneMeter.v;

        info.gameObject.GetComponent<Animator>().Play("Specialemode_Obstruction_MoneyBox_EF", 0, 0);
        
        goldBoxObjectPlayList.Add(info);
        SoundManager.Instance.PlaySound(1183, 0f, 1f, true, info.worldObjPos.x, null);
    }

    /// <summary>
    /// Finds the active box nearest playerPos within 10 m and returns its squared distance in dis.
    /// It returns true whenever any box is active; if none lies within range, dis stays
    /// float.MaxValue and destPos keeps the caller's value before the clamp and offset below.
    /// </summary>
    public bool GetGoldBoxPos(Vector3 playerPos, ref Vector3 destPos, ref float dis)
    {
        if (goldBoxObjectPlayList.Count <= 0)
        {
            return false;
        }

        float sqrrange = 10f * Ball.oneMeter.v;
        sqrrange *= sqrrange;

        dis = float.MaxValue;

        for (int i = 0; i < goldBoxObjectPlayList.Count; i++)
        {
            GoldBoxInfo info = goldBoxObjectPlayList[i];
            Vector3 gap = info.worldObjPos - playerPos;
            gap.y = 0f;
            float sqrDIs = gap.sqrMagnitude;
            if (sqrDIs < dis && sqrDIs < sqrrange)
            {
                dis = sqrDIs;
                destPos = info.worldObjPos;
            }
        }

        // Keeps the target inside the field plus a 5 m margin on each side.
        destPos.x = Mathf.Clamp(destPos.x, -(float)myPlayer.ball.fieldHalfSizeX - 5 * Ball.oneMeter.v, (float)myPlayer.ball.fieldHalfSizeX + 5 * Ball.oneMeter.v);
        destPos.z = Mathf.Clamp(destPos.z, -(float)myPlayer.ball.fieldHalfSizeZ - 5 * Ball.oneMeter.v, (float)myPlayer.ball.fieldHalfSizeZ + 5 * Ball.oneMeter.v);

        // Pulls the target back toward the player by damageRange, so the approach stops that far
        // short of the box; if destPos equals playerPos, normalized is zero and nothing moves.
        destPos = destPos - (destPos - playerPos).normalized * dropGoldBoxFunctionTable.damageRange * Ball.oneMeter.v;


        return true;
    }

    /// <summary>
    /// True as soon as a type-1009 table has been stored.
    /// </summary>
    public bool IsBuyingReferee()
    {
        if (buyingRefereeFunctionTable != null)
        {
            return true;
        }
        return false; 
    }
}
