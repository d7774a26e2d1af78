using UnityEngine;
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;

#if UNITY_EDITOR
using UnityEditor;
#endif

public partial class NetManager : MonoBehaviour {

    // Result
    public void MissionInfoResult(string resString) {
        WebResMissionInfo packet = CheckResult<WebResMissionInfo>("MissionInfoResult", resString, (int)CallBackType.MISSION_INFO);
        if (packet == null) {
            ProcessCallBack(CallBackType.MISSION_INFO, false, -1);
        } else {
            if (packet.m_nResult == WebResultBase.Success) {
                MissionManager.Instance.ClearAllMission();

                // 일일 미션 갱신 일자 갱신(서버시간 변경 대응)
                MissionManager.Instance.dayMissionDate = packet.m_tDailyMissionDate;
                for (int i = 0; i < packet.m_cMissionStateList.Count; i++) {
                    if (packet.m_cMissionStateList[i].m_nMissionType > 0 && packet.m_cMissionStateList[i].m_nMissionType < 21) {
                        GameManager.MissionTable.MISSION_TYPE missionType = (GameManager.MissionTable.MISSION_TYPE)packet.m_cMissionStateList[i].m_nMissionType;
                        GameManager.MissionTable missionTable = GameManager.Instance.GetMissionTable(missionType, packet.m_cMissionStateList[i].m_nNumber);
                        if (missionTable != null) {
                            if (missionType == GameManager.MissionTable.MISSION_TYPE.DAY) {
                                MissionManager.MyMissionInfo temp = AddMissionInfo(ref packet, i);
                                temp.missionTable = GameManager.Instance.GetDayMissionTableData(temp.missionIndex);
                                MissionManager.Instance.dayMissionList.Add(temp);
                                MissionManager.Instance.CheckMissionFor355(temp);
                                Debug.Log(string.Format("Day-{0} = {1}, {2}",
                                    temp.missionTable.name,
                                    (temp.missionState == 0) ? "진행" : ((temp.missionState == 1) ? "성공" : "실패"),
                                    temp.bRewardState ? "보상받음" : "보상안받음"
                                    ));
                            } else if (missionType == GameManager.MissionTable.MISSION_TYPE.BASIC) {
                                MissionManager.MyMissionInfo temp = AddMissionInfo(ref packet, i);
                                temp.missionTable = GameManager.Instance.GetBasicMissionTableData(temp.missionIndex);
                                MissionManager.Instance.basicMissionList.Add(temp);
                                MissionManager.Instance.CheckMissionFor355(temp);
                                Debug.Log(string.Format("Basic-{0} = {1}, {2}",
                                    temp.missionTable.name,
                                    (temp.missionState == 0) ? "진행" : ((temp.missionState == 1) ? "성공" : "실패"),
                                    temp.bRewardState ? "보상받음" : "보상안받음"
                                    ));
                            } else if (missionType == GameManager.MissionTable.MISSION_TYPE.CHALLENGE) {
                                MissionManager.MyMissionInfo temp = AddMissionInfo(ref packet, i);
                                temp.missionTable = GameManager.Instance.GetChallengeMissionTableData(temp.missionIndex);
                                MissionManager.Instance.challengeMissionList.Add(temp);
                                MissionManager.Instance.CheckMissionFor355(temp);
                                Debug.Log(string.Format("Challenge-{0} = {1}, {2}",
                                    temp.missionTable.name,
                                    (temp.missionState == 0) ? "진행" : ((temp.missionState == 1) ? "성공" : "실패"),
                                    temp.bRewardState ? "보상받음" : "보상안받음"
                                    ));
                            } else if (missionType == GameManager.MissionTable.MISSION_TYPE.CLUB) {
                                MissionManager.MyMissionInfo temp = AddMissionInfo(ref packet, i);
                                temp.missionTable = GameManager.Instance.GetClubOwnerMissionTableData(temp.missionIndex);
                                MissionManager.Instance.clubOwnerMissionList.Add(temp);
                                MissionManager.Instance.CheckMissionFor355(temp);
                                Debug.Log(string.Format("ClubOwner-{0} = {1}, {2}",
                                    temp.missionTable.name,
                                    (temp.missionState == 0) ? "진행" : ((temp.missionState == 1) ? "성공" : "실패"),
                                    temp.bRewardState ? "보상받음" : "보상안받음"
                                    ));
                            } else if (missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL) {
                                MissionManager.MyMissionInfo temp = AddMissionInfo(ref packet, i);
                                temp.missionTable = GameManager.Instance.GetRivalMissionTableData(temp.missionIndex);
                                MissionManager.Instance.rivalMissionList.Add(temp);
                                MissionManager.Instance.CheckMissionFor355(temp);
                                Debug.Log(string.Format("Rival-{0} = {1}, {2}",
                                    temp.missionTable.name,
                                    (temp.missionState == 0) ? "진행" : ((temp.missionState == 1) ? "성공" : "실패"),
                                    temp.bRewardState ? "보상받음" : "보상안받음"
                                    ));
                            } else if (missionType == GameManager.MissionTable.MISSION_TYPE.SEASON) {
                                MissionManager.MyMissionInfo temp = AddMissionInfo(ref packet, i);
                                temp.missionTable = GameManager.Instance.GetSeasonMissionTableData(temp.missionIndex);
                                MissionManager.Instance.seasonMissionList.Add(temp);
                                MissionManager.Instance.CheckMissionFor355(temp);
                                Debug.Log(string.Format("Season-{0} = {1}, {2}",
                                    temp.missionTable.name,
                                    (temp.missionState == 0) ? "진행" : ((temp.missionState == 1) ? "성공" : "실패"),
                                    temp.bRewardState ? "보상받음" : "보상안받음"
                                    ));
                            } else if (missionType == GameManager.MissionTable.MISSION_TYPE.EVENT) {
                                MissionManager.MyMissionInfo temp = AddMissionInfo(ref packet, i);
                                temp.missionTable = GameManager.Instance.GetEventMissionTableData(temp.missionIndex);
                                MissionManager.Instance.eventMissionList.Add(temp);
                                MissionManager.Instance.CheckMissionFor355(temp);

                                MissionManager.Instance.eventMissionDate = packet.m_cMissionStateList[i].m_tExpireTime;

                                Debug.Log(string.Format("Event-{0} = {1}, {2}",
                                    temp.missionTable.name,
                                    (temp.missionState == 0) ? "진행" : ((temp.missionState == 1) ? "성공" : "실패"),
                                    temp.bRewardState ? "보상받음" : "보상안받음"
                                    ));
                            } else if (missionType == GameManager.MissionTable.MISSION_TYPE.BINGO) {
                                MissionManager.MyMissionInfo temp = AddMissionInfo(ref packet, i);
                                temp.missionTable = GameManager.Instance.GetBingoMissionTableData(temp.missionIndex);
                                MissionManager.Instance.bingoMissionList.Add(temp);
                                MissionManager.Instance.CheckMissionFor355(temp);
                                Debug.Log(string.Format("Bingo-{0} = {1}, {2}",
                                    temp.missionTable.name,
                                    (temp.missionState == 0) ? "진행" : ((temp.missionState == 1) ? "성공" : "실패"),
                                    temp.bRewardState ? "보상받음" : "보상안받음"
                                    ));
                            } else if (missionType == GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT) {
                                MissionManager.MyMissionInfo temp = AddMissionInfo(ref packet, i);
                                temp.missionTable = GameManager.Instance.GetAchievementMissionTableData(temp.missionIndex);
                                MissionManager.Instance.achievementMissionList.Add(temp);
                                MissionManager.Instance.CheckMissionFor355(temp);
                                Debug.Log(string.Format("Achieve-{0} = {1}, {2}",
                                    temp.missionTable.name,
                                    (temp.missionState == 0) ? "진행" : ((temp.missionState == 1) ? "성공" : "실패"),
                                    temp.bRewardState ? "보상받음" : "보상안받음"
                                    ));
                            }
                        }
                    }
                }

                // 연계 미션에서 정보 갱신해야하는 것들
                for (int i = 0; i < packet.m_cMissionConditionList.Count; i++) {
                    if (packet.m_cMissionConditionList[i].m_nMissionType > 0 && packet.m_cMissionConditionList[i].m_nMissionType < 21) {
                        GameManager.MissionTable.MISSION_TYPE missionType = (GameManager.MissionTable.MISSION_TYPE)packet.m_cMissionConditionList[i].m_nMissionType;
                        if (missionType == GameManager.MissionTable.MISSION_TYPE.DAY) {
                            MissionManager.MyMissionInfo temp = AddConditionInfo(ref MissionManager.Instance.dayMissionList, ref packet, i);
                            if (temp != null) {
                                temp.missionTable = GameManager.Instance.GetDayMissionTableData(temp.missionIndex);
                            }
                        } else if (missionType == GameManager.MissionTable.MISSION_TYPE.BASIC) {
                            MissionManager.MyMissionInfo temp = AddConditionInfo(ref MissionManager.Instance.basicMissionList, ref packet, i);
                            if (temp != null) {
                                temp.missionTable = GameManager.Instance.GetBasicMissionTableData(temp.missionIndex);
                            }
                        } else if (missionType == GameManager.MissionTable.MISSION_TYPE.CHALLENGE) {
                            MissionManager.MyMissionInfo temp = AddConditionInfo(ref MissionManager.Instance.challengeMissionList, ref packet, i);
                            if (temp != null) {
                                temp.missionTable = GameManager.Instance.GetChallengeMissionTableData(temp.missionIndex);
                            }
                        } else if (missionType == GameManager.MissionTable.MISSION_TYPE.CLUB) {
                            MissionManager.MyMissionInfo temp = AddConditionInfo(ref MissionManager.Instance.clubOwnerMissionList, ref packet, i);
                            if (temp != null) {
                                temp.missionTable = GameManager.Instance.GetClubOwnerMissionTableData(temp.missionIndex);
                            }
                        } else if (missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL) {
                            MissionManager.MyMissionInfo temp = AddConditionInfo(ref MissionManager.Instance.rivalMissionList, ref packet, i);
                            if (temp != null) {
                                temp.missionTable = GameManager.Instance.GetRivalMissionTableData(temp.missionIndex);
                            }
                        } else if (missionType == GameManager.MissionTable.MISSION_TYPE.SEASON) {
                            MissionManager.MyMissionInfo temp = AddConditionInfo(ref MissionManager.Instance.seasonMissionList, ref packet, i);
                            if (temp != null) {
                                temp.missionTable = GameManager.Instance.GetSeasonMissionTableData(temp.missionIndex);
                            }
                        } else if (missionType == GameManager.MissionTable.MISSION_TYPE.EVENT) {
                            MissionManager.MyMissionInfo temp = AddConditionInfo(ref MissionManager.Instance.eventMissionList, ref packet, i);
                            if (temp != null) {
                                temp.missionTable = GameManager.Instance.GetEventMissionTableData(temp.missionIndex);
                            }
                        } else if (missionType == GameManager.MissionTable.MISSION_TYPE.BINGO) {
                            MissionManager.MyMissionInfo temp = AddConditionInfo(ref MissionManager.Instance.bingoMissionList, ref packet, i);
                            if (temp != null) {
                                temp.missionTable = GameManager.Instance.GetBingoMissionTableData(temp.missionIndex);
                            }
                        } else if (missionType == GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT) {
                            MissionManager.MyMissionInfo temp = AddConditionInfo(ref MissionManager.Instance.achievementMissionList, ref packet, i);
                            if (temp != null) {
                                temp.missionTable = GameManager.Instance.GetAchievementMissionTableData(temp.missionIndex);
                            }
                        }
                    }
                }

                Dictionary<int, int> recvDic = new Dictionary<int, int>();
                for (int i = 0; i < packet.m_cAccumulateConditionList.Count; i++) {
                    recvDic.Add(packet.m_cAccumulateConditionList[i].m_nConditionNumber, packet.m_cAccumulateConditionList[i].m_nCurCount);
                }

                // 미션 만들 수 있는지 확인
                MissionManager.Instance.CheckCreateMission(ref recvDic);
                MissionManager.Instance.CheckCompleteAllMission();

                ProcessCallBack(CallBackType.MISSION_INFO, true, 1);
            } else if (packet.m_nResult == WebResultBase.Fail) {
                ProcessCallBack(CallBackType.MISSION_INFO, false, -100);
            }
        }
    }
    MissionManager.MyMissionInfo AddMissionInfo(ref WebResMissionInfo resPacket, int i) {
        MissionManager.MyMissionInfo temp = new MissionManager.MyMissionInfo();
        temp.missionIndex = resPacket.m_cMissionStateList[i].m_nNumber;
        if (resPacket.m_cMissionStateList[i].m_nProgressState == 0) {
            temp.missionState = 0;
        } else if (resPacket.m_cMissionStateList[i].m_nProgressState == 1) {
            temp.missionState = 1;
        } else if (resPacket.m_cMissionStateList[i].m_nProgressState == 2) {
            temp.missionState = 2;
        }
        temp.bRewardState = (resPacket.m_cMissionStateList[i].m_nRewardState == 1) ? true : false;

        // 라운드 처리
        GameManager.MissionTable.MISSION_TYPE missionType = (GameManager.MissionTable.MISSION_TYPE)resPacket.m_cMissionStateList[i].m_nMissionType;
        if (missionType == GameManager.MissionTable.MISSION_TYPE.CLUB || missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL || missionType == GameManager.MissionTable.MISSION_TYPE.SEASON) {
            temp.missionRound = resPacket.m_cMissionStateList[i].m_nRound;
        }

        return temp;
    }
    MissionManager.MyMissionInfo AddConditionInfo(ref List<MissionManager.MyMissionInfo> missionList, ref WebResMissionInfo resPacket, int i) {
        MissionManager.MyMissionInfo tempMission = null;
        int missionIndex = resPacket.m_cMissionConditionList[i].m_nNumber;
        for (int j = 0; j < missionList.Count; j++) {
            if (missionList[j].missionIndex == missionIndex) {
                tempMission = missionList[j];
                break;
            }
        }

        // 빙고 라인/완성 보상 수령 컨디션에 대한 처리
        if (tempMission == null) {
            if (resPacket.m_cMissionConditionList[i].m_nMissionType == GameManager.MissionTable.MISSION_TYPE.BINGO.Value() && missionIndex > 9000) {
                if (missionIndex == 9999) {
                    GameManager.Instance.bingoReceivedCompleted = true;
                } else {
                    int tempInt = GameUtils.BingoLineNumberToIndex(missionIndex);
                    if (tempInt > -1) {
                        GameManager.Instance.bingoReceivedLine[tempInt] = true;
                    }
                }
                return null;
            }
        }

        if (tempMission == null) {
            Debug.LogError(string.Format("### 미션이 없는 컨디션이 왔다 : {0} == {1} == {2} == {3}", resPacket.m_cMissionConditionList[i].m_nMissionType, resPacket.m_cMissionConditionList[i].m_nNumber, resPacket.m_cMissionConditionList[i].m_nConditionNumber, resPacket.m_cMissionConditionList[i].m_nCurCount));
            return null;
        } else {
            // 누적 라운드로 처리해야하는 컨디션이더라도 여기는 라운드 표시 처리를 해야한다. 별이나 배팅 마감이나...
            if (resPacket.m_cMissionConditionList[i].m_nMissionType == GameManager.MissionTable.MISSION_TYPE.CLUB.Value() || resPacket.m_cMissionConditionList[i].m_nMissionType == GameManager.MissionTable.MISSION_TYPE.RIVAL.Value() || resPacket.m_cMissionConditionList[i].m_nMissionType == GameManager.MissionTable.MISSION_TYPE.SEASON.Value()) {
                tempMission.missionRound = resPacket.m_cMissionConditionList[i].m_nRound;
            }
        }

        int conditionIndex = resPacket.m_cMissionConditionList[i].m_nConditionNumber;
        int tempMissionValue = 0;
        if (tempMission.conditionInfoMap.TryGetValue(conditionIndex, out tempMissionValue)) {
            tempMission.conditionInfoMap.Remove(conditionIndex);
        }
        tempMission.conditionInfoMap.Add(conditionIndex, resPacket.m_cMissionConditionList[i].m_nCurCount);
        return tempMission;
    }

    public void MissionCreateRequest(CallBackFunc del, GameManager.MissionTable.MISSION_TYPE missionType, int missionIndex) {
        callbackFuncs[(int)CallBackType.MISSION_CREATE] = del;

        WebReqCreateMission packet = new WebReqCreateMission();
        packet.m_Contet.m_nMissionType = (byte)missionType;
        packet.m_Contet.m_nMissionNumber = missionIndex;

        GameManager.MissionTable missionTable = GameManager.Instance.GetMissionTable(missionType, missionIndex);
        Debug.Log(string.Format("@@@ 생성요청 : {0} - {1} - {2}", missionTable.name, missionTable.missionType, missionTable.index));

        SendMessageToServer(packet, MissionCreateResult, (int)CallBackType.MISSION_CREATE);
    }

    public void MissionCreateResult(string resString) {
        WebResCreateMission packet = CheckResult<WebResCreateMission>("MissionCreateResult", resString, (int)CallBackType.MISSION_CREATE);
        if (packet == null) {
            ProcessCallBack(CallBackType.MISSION_CREATE, false, -1);
        } else {
            if (packet.m_nResult == WebResultBase.Success) {
                // 이벤트 미션의 경우 생성되었던 미션의 정보를 갱신해줘야 한다
                if (packet.m_nMissionType == GameManager.MissionTable.MISSION_TYPE.EVENT.Value()) {
                    MissionManager.Instance.UpdateWaitCreateEventMission(packet.m_nMissionNumber, packet.m_tExpireTime);
                    FenretoLogManager.Instance.EventMissionStart(packet.m_nMissionNumber);
                }

                // "만들어진 미션 라운드 번호", 따라서, 3부터 시작일 수 있다
                tempSaveDataString = packet.m_nRound.ToString();
                ProcessCallBack(CallBackType.MISSION_CREATE, true, packet.m_nMissionNumber);
            } else if (packet.m_nResult == WebResultBase.Fail) {
                ProcessCallBack(CallBackType.MISSION_CREATE, false, -100);
            }
        }
    }

    public void MissionUpdateRequest(CallBackFunc del, ref List<MissionManager.ChangeConditionInfo> conditionList, ref List<MissionManager.ChangeConditionInfo> challengeConditionList, ref List<MissionManager.ChangeConditionInfo> achievementChangeConditionList) {
        callbackFuncs[(int)CallBackType.MISSION_UPDATE] = del;

        WebReqMissionConditionUpdate packet = new WebReqMissionConditionUpdate();
        for (int i = 0; i < conditionList.Count; i++) {
            MissionManager.ChangeConditionInfo temp = conditionList[i];
            ACHIEVE_CONDITION tempUpdate = new ACHIEVE_CONDITION();
            tempUpdate.m_nMissionType = (byte)temp.missionType;
            tempUpdate.m_nMissionNumber = temp.missionIndex;
            tempUpdate.m_nConditionNumber = temp.conditionIndex;
            tempUpdate.m_nCurCount = temp.changeValue;
            tempUpdate.m_nRound = temp.round;
            packet.m_Contet.m_cAchieveConditionList.Add(tempUpdate);

            GameManager.MissionTable missionTable = GameManager.Instance.GetMissionTable(temp.missionType, temp.missionIndex);
            if (missionTable != null) {
                Debug.Log(string.Format("AAA 컨디션 갱신 : {0} - {1} - {2} - {3} - {4}", missionTable.name, missionTable.missionType, missionTable.index, temp.conditionIndex, temp.changeValue));
            }
        }
        // 누적 컨디션 갱신
        for (int i = 0; i < challengeConditionList.Count; i++) {
            MissionManager.ChangeConditionInfo temp = challengeConditionList[i];
            ACCUMULATE_CONDITION tempUpdate = new ACCUMULATE_CONDITION();
            tempUpdate.m_nConditionNumber = temp.conditionIndex;
            tempUpdate.m_nCurCount = temp.changeValue;
            packet.m_Contet.m_cAccumulateConditionList.Add(tempUpdate);

            GameManager.MissionTable missionTable = GameManager.Instance.GetMissionTable(temp.missionType, temp.missionIndex);
            if (missionTable != null) {
                Debug.Log(string.Format("AAA 컨디션 갱신 - 도전미션 : {0} - {1} - {2} - {3} - {4}", missionTable.name, missionTable.missionType, missionTable.index, temp.conditionIndex, temp.changeValue));
            }
        }
        // 업적 누적 컨디션 갱신
        for (int i = 0; i < achievementChangeConditionList.Count; i++) {
            MissionManager.ChangeConditionInfo temp = achievementChangeConditionList[i];
            ACCUMULATE_CONDITION tempUpdate = new ACCUMULATE_CONDITION();
            tempUpdate.m_nConditionNumber = temp.conditionIndex;
            tempUpdate.m_nCurCount = temp.changeValue;
            packet.m_Contet.m_cAccumulateConditionList.Add(tempUpdate);

            GameManager.MissionTable missionTable = GameManager.Instance.GetMissionTable(temp.missionType, temp.missionIndex);
            if (missionTable != null) {
                Debug.Log(string.Format("AAA 컨디션 갱신 - 업적 : {0} - {1} - {2} - {3} - {4}", missionTable.name, missionTable.missionType, missionTable.index, temp.conditionIndex, temp.changeValue));
            }
        }

        SendMessageToServer(packet, MissionUpdateResult, (int)CallBackType.MISSION_UPDATE);
    }

    public void MissionUpdateResult(string resString) {
        WebResMissionConditionUpdate packet = CheckResult<WebResMissionConditionUpdate>("MissionUpdateResult", resString, (int)CallBackType.MISSION_UPDATE);
        if (packet == null) {
            ProcessCallBack(CallBackType.MISSION_UPDATE, false, -1);
        } else {
            if (packet.m_nResult == WebResultBase.Success) {
                ProcessCallBack(CallBackType.MISSION_UPDATE, true, 1);
            } else if (packet.m_nResult == WebResultBase.Fail) {
                ProcessCallBack(CallBackType.MISSION_UPDATE, false, -100);
            }
        }
    }

    public void MissionCompleteRequest(CallBackFunc del, ref List<MissionManager.MyMissionInfo> completeList) {
        callbackFuncs[(int)CallBackType.MISSION_COMPLETE] = del;

        WebReqCompleteMission packet = new WebReqCompleteMission();
        for (int i = 0; i < completeList.Count; i++) {
            MissionManager.MyMissionInfo temp = completeList[i];
            COMPLETE_MISSION tempUpdate = new COMPLETE_MISSION();
            tempUpdate.m_nType = (byte)temp.missionTable.missionType;
            tempUpdate.m_nMissionNumber = temp.missionIndex;
            tempUpdate.m_nProgressState = (byte)temp.sendMissionState;
            tempUpdate.m_nRound = temp.missionRound;
            packet.m_Contet.m_cCompleteList.Add(tempUpdate);

            Debug.Log(string.Format("### 완료 요청 : {0} - {1} - {2}", temp.missionTable.name, temp.missionTable.missionType, temp.missionTable.index));
        }

        SendMessageToServer(packet, MissionCompleteResult, (int)CallBackType.MISSION_COMPLETE);
    }

    public void MissionCompleteResult(string resString) {
        WebResCompleteMission packet = CheckResult<WebResCompleteMission>("MissionCompleteResult", resString, (int)CallBackType.MISSION_COMPLETE);
        if (packet == null) {
            ProcessCallBack(CallBackType.MISSION_COMPLETE, false, -1);
        } else {
            if (packet.m_nResult == WebResultBase.Success) {
                if (packet.m_cCompleteMissionList != null) {
                    for (int i = 0; i < packet.m_cCompleteMissionList.Count; i++) {
                        Debug.Log(string.Format("*** 완료 요청 응답 : {0} == {1} == {2}", packet.m_cCompleteMissionList[i].m_nType, packet.m_cCompleteMissionList[i].m_nMissionNumber, packet.m_cCompleteMissionList[i].m_nProgressState));
                    }
                }
                MissionManager.Instance.UpdateWaitCompleteListMissionState(ref packet.m_cCompleteMissionList, false);
                ProcessCallBack(CallBackType.MISSION_COMPLETE, true, 1);
            } else if (packet.m_nResult == WebResultBase.Fail) {
                ProcessCallBack(CallBackType.MISSION_COMPLETE, false, -100);
            }
        }
    }

    public void MissionDayRefreshRequest(CallBackFunc del) {
        callbackFuncs[(int)CallBackType.MISSION_DAY_REFRESH] = del;

        WebReqRefreshDailyMissioin packet = new WebReqRefreshDailyMissioin();

        SendMessageToServer(packet, MissionDayRefreshResult, (int)CallBackType.MISSION_DAY_REFRESH);
    }

    public void MissionDayRefreshResult(string resString) {
        WebResRefreshDailyMissioin packet = CheckResult<WebResRefreshDailyMissioin>("MissionDayRefreshResult", resString, (int)CallBackType.MISSION_DAY_REFRESH);
        if (packet == null) {
            ProcessCallBack(CallBackType.MISSION_DAY_REFRESH, false, -1);
        } else {
            if (packet.m_nResult == WebResultBase.Success) {
                MissionManager.Instance.dayMissionDate = packet.m_tDailyMissionDate;
                MissionManager.Instance.RefreshDayMissionList(ref packet.m_cDailyMissionStateList);
                ProcessCallBack(CallBackType.MISSION_DAY_REFRESH, true, 1);
            } else if (packet.m_nResult == WebResultBase.Fail) {
                ProcessCallBack(CallBackType.MISSION_DAY_REFRESH, false, 0);
            }
        }
    }

    public void MissionRewardRequest(CallBackFunc del, GameManager.MissionTable.MISSION_TYPE missionType, ref List<MissionManager.MyMissionInfo> missionList) {
        callbackFuncs[(int)CallBackType.MISSION_REWARD] = del;

        WebReqMissionReward packet = new WebReqMissionReward();
        for (int i = 0; i < missionList.Count; i++) {
            REWARD_MISSION temp = new REWARD_MISSION();
            temp.m_nType = (byte)missionType;
            temp.m_nMissionNumber = missionList[i].missionIndex;
            temp.m_nRound = missionList[i].missionRound;
            packet.m_Contet.m_cRewardList.Add(temp);
        }

        SendMessageToServer(packet, MissionRewardResult, (int)CallBackType.MISSION_REWARD);
    }

    public void MissionRewardResult(string resString) {
        WebResMissionReward packet = CheckResult<WebResMissionReward>("MissionRewardResult", resString, (int)CallBackType.MISSION_REWARD);
        if (packet == null) {
            ProcessCallBack(CallBackType.MISSION_REWARD, false, -1);
        } else {
            if (packet.m_nResult == WebResultBase.Success) {
                int tempWhistle = packet.m_nFinalBallCount - GameManager.Instance.myWhistleCount.v;
                int tempCash = packet.m_nFinalCash - GameManager.Instance.myCash.v;
                int tempGold = (int)(packet.m_nFinalGold - GameManager.Instance.myGold.v);

                List<int> pushCodeList = new List<int>();

                GameManager.Instance.myWhistleCount.v = packet.m_nFinalBallCount;
                GameManager.Instance.myGold.v = packet.m_nFinalGold;
                GameManager.Instance.myCash.v = packet.m_nFinalCash;
                GameManager.Instance.mySocialCount.v = packet.m_nFinalSocialCount;
                MissionManager.Instance.rewardPacketItemList.Clear();
                bool maskUpdated = false;
                for (int i = 0; i < packet.m_cMissionRewardList.Count; i++) {
                    int rewardCode1 = packet.m_cMissionRewardList[i].m_tRewardItem1.m_tItemCard.m_nCode;
                    int rewardCode1Count = packet.m_cMissionRewardList[i].m_tRewardItem1.m_tItemCard.m_nRemainCount;
                    int rewardCode2 = packet.m_cMissionRewardList[i].m_tRewardItem2.m_tItemCard.m_nCode;
                    int rewardCode2Count = packet.m_cMissionRewardList[i].m_tRewardItem2.m_tItemCard.m_nRemainCount;
                    if (rewardCode1 > 0) 
                    {
                        pushCodeList.Add(rewardCode1);
                    }
                    
                    if (rewardCode2 > 0) 
                    {
                        pushCodeList.Add(rewardCode2);
                    }


                    if (rewardCode1 > 0) {
                        if (packet.m_cMissionRewardList[i].m_tRewardItem1.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT) {
                            if (GameManager.BaseItemCard.GetItemTypeByItemCode(rewardCode1) == GameManager.BaseItemCard.ITEM_TYPE.MASK) {
                                maskUpdated = true;

                                // 마스크 재료셋을 만들어준다
                                GameManager.CollectionTable tempTable = GameManager.Instance.GetCollectionTable(rewardCode1);
                                if (tempTable != null) {
                                    for (int j = 0; j < tempTable.cards.Length; j++) {
                                        GameManager.Instance.AddMaskMaterial(tempTable.cards[j], rewardCode1Count);
                                    }
                                }
                            } else {
                                GameManager.Instance.AddNewMyItemCard(rewardCode1, rewardCode1Count);
                            }
                        }
                    }

                    if (rewardCode2 > 0) {
                        if (packet.m_cMissionRewardList[i].m_tRewardItem2.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT) {
                            if (GameManager.BaseItemCard.GetItemTypeByItemCode(rewardCode2) == GameManager.BaseItemCard.ITEM_TYPE.MASK) {
                                maskUpdated = true;

                                // 마스크 재료셋을 만들어준다
                                GameManager.CollectionTable tempTable = GameManager.Instance.GetCollectionTable(rewardCode2);
                                if (tempTable != null) {
                                    for (int j = 0; j < tempTable.cards.Length; j++) {
                                        GameManager.Instance.AddMaskMaterial(tempTable.cards[j], rewardCode2Count);
                                    }
                                }
                            } else {
                                GameManager.Instance.AddNewMyItemCard(rewardCode2, rewardCode2Count);
                            }
                        }
                    }

                    // 연출 리스트에 넣는다. 한 장으로 보여준다.
                    if (rewardCode1 > 0) {
                        if (GameManager.BaseItemCard.GetItemTypeByItemCode(rewardCode1) == GameManager.BaseItemCard.ITEM_TYPE.MASK) {
                            MissionManager.Instance.rewardPacketItemList.Add(new KeyValuePair<int, int>(rewardCode1, Mathf.Min(20, rewardCode1Count)));
                        } else {
                            MissionManager.Instance.rewardPacketItemList.Add(new KeyValuePair<int, int>(rewardCode1, rewardCode1Count));
                        }
                    }
                    if (rewardCode2 > 0) {
                        if (GameManager.BaseItemCard.GetItemTypeByItemCode(rewardCode2) == GameManager.BaseItemCard.ITEM_TYPE.MASK) {
                            MissionManager.Instance.rewardPacketItemList.Add(new KeyValuePair<int, int>(rewardCode2, Mathf.Min(20, rewardCode2Count)));
                        } else {
                            MissionManager.Instance.rewardPacketItemList.Add(new KeyValuePair<int, int>(rewardCode2, rewardCode2Count));
                        }
                    }
                }

                // 가면 레벨업을 체크한다
                if (maskUpdated) {
                    GameManager.Instance.CheckMaskLevelup(null);
                }

                int[] pushCode = null;
                if(pushCodeList.Count > 0)
                {
                    pushCode = new int[pushCodeList.Count];
                    for(int i = 0; i<pushCodeList.Count; i++)
                    {
                        pushCode[i] = pushCodeList[i];
                    }
                }

                FenretoLogManager.Instance.MissionReward(tempCash, tempGold, tempWhistle, pushCode);

                ProcessCallBack(CallBackType.MISSION_REWARD, true, 1);
            } else if (packet.m_nResult == WebResultBase.Fail) {
                ProcessCallBack(CallBackType.MISSION_REWARD, false, -100);
            }
        }
    }

    public void GroupBattleContinueWinInfoRequest(CallBackFunc del, bool gameEnd) {
        callbackFuncs[(int)CallBackType.GROUP_BATTLE_WINNING_STREAK] = del;

        WebReqGroupBattleWinningStreak packet = new WebReqGroupBattleWinningStreak();
        packet.m_Content.m_bIsWinningUpdate = gameEnd;

        SendMessageToServer(packet, GroupBattleConinueWinInfoResult, (int)CallBackType.GROUP_BATTLE_WINNING_STREAK);
    }
}
