/*
 * Replays the lead-up to a chosen goal from the match replay on a UI-drawn pitch. OpenReplayPanel
 * runs InitData once to set up the field mapping and sprites, then StartGoalIn picks a window of
 * recorded frames around the goal's frame index and resets the clock. Each Update advances a
 * timer, finds the two recorded frames around the current time, and interpolates players and ball
 * into UI space. It also fires name and action labels for newly crossed frames, which expire
 * through per-player deadline arrays. Button handlers change team, goal, speed or pause and then
 * restart the window; a press on the pitch selects the nearest player and fills the info panel.
 */
using UnityEngine;
using System;

public class GameResultReplayGoalinPanel : MonoBehaviour 
{
	public Camera nguiCamera;
	public tk2dSprite ballSprite;
	public GameObject[] myPlayerObj;
	public tk2dSprite[] myPlayerSprite;
	public tk2dSprite[] myCircleSprite;
	public tk2dSprite[] enemyPlayerSprite;
	public UILabel[] myPlayerNameLabel;
	public UILabel[] enemyPlayerNameLabel;
	public UILabel[] myPlayerActionLabel;
	public UILabel[] enemyPlayerActionLabel;
	public UIButton prevButton;
	public UIButton nextButton;
	public UILabel goalinCountLabel;
	public UIButton myTeamButton;
	public UIButton enemyTeamButton;
	public UISprite myTeamButtonSprite;
	public UISprite enemyTeamButtonSprite;
	public GameObject selectPlayerInfoPanelObj;
	public GameObject selectPlayerNormalObj;
	public GameObject selectPlayerGoalkeeperObj;
	public CardBaseGlobal selectPlayerCardGlobal;
	public UILabel staminaLabel;
	public UILabel shootLabel;
	public UILabel dribbleLabel;
	public UILabel passLabel;
	public UILabel defenseLabel;
	public UILabel speedLabel;
	public UILabel catchLabel;
	public UILabel staminaAddLabel;
	public UILabel shootAddLabel;
	public UILabel dribbleAddLabel;
	public UILabel passAddLabel;
	public UILabel defenseAddLabel;
	public UILabel speedAddLabel;
	public UILabel catchAddLabel;
	public GameObject mySelectMarkObj;
	public GameObject enemySelectMarkObj;
	
	private bool bInit = false;

	/// <summary>
	/// One head name per lineup slot, filled once by InitData; the size 11 matches every per-player
	/// loop in this class.
	/// </summary>
	private string[] myPlayerFaceName = new string[11];
	private string[] enemyPlayerFaceName = new string[11];

	// notes about UI field
	// field start position on UI system from centerLine LZ => goalline left zone
	private Vector2 fieldLeftTopPos = new Vector2(-550.0f,228.0f);
	private Vector2 fieldLeftBottomPos = new Vector2(-550.0f,-301.0f);
	// field end position on UI system from centerLine RZ => goalline right zone
	private Vector2 fieldRightTopPos = new Vector2(310.0f,228.0f);
	private Vector2 fieldRightBottomPos = new Vector2(310.0f,-301.0f);
	// field center position on UI System which is half of field positions
	private Vector2 fieldCenterPos = Vector2.zero;

	/// <summary>
	/// Action labels for positive (potential table) states use potentialColor; the fixed
	/// negative-state actions use normalColor.
	/// </summary>
	private Color potentialColor = new Color(255.0f/255.0f,195.0f/255.0f,0.0f/255.0f);
	private Color normalColor = new Color(0.0f/255.0f,149.0f/255.0f,255.0f/255.0f);
	
	// notes about Game field
	private float uiFieldHalfSizeX = 1.0f;
	/// <summary>
	/// Placeholders until InitData computes them from the corner constants: (310 - -550) * 0.5 =
	/// 430 and (228 - -301) * 0.5 = 264.5.
	/// </summary>
	private float uiFieldHalfSizeY = 1.0f;
	/// <summary>
	/// ConvertPos divides game coordinates by these, so a game x of ±349 lands on a UI offset of
	/// ±430 from the field centre.
	/// </summary>
	private float gameFieldHalfSizeX = 349.0f;
	private float gameFieldHalfSizeZ = 217.0f;
	
	/// <summary>
	/// Zero-based position in the shown team's goal list; UpdateGoalInCount displays it plus one.
	/// </summary>
	private int goalinIndex = 0;
	/// <summary>
	/// startFrame and endFrame bound the replay window inside frameInfoList; curFrame is the last
	/// frame whose time has been reached and never moves backward during a window.
	/// </summary>
	private int startFrame = 0;
	private int endFrame = 0;
	private int curFrame = 0;
	/// <summary>
	/// Holds the curFrame of the previous Update, so each frame's label events fire exactly once.
	/// </summary>
	private int prevCurFrame = 0;
	
	/// <summary>
	/// A negative startTime means no window is playing, and Update then skips all interpolation.
	/// replayTime is the playTime of startFrame and is subtracted so that frame times count from
	/// the window start.
	/// </summary>
	private float startTime = -1.0f;
	private float replayTime = -1.0f;
	
	private GameReplayManager replayManager = null;
	
	private bool bShowMyTeamGoalin = true;
	
	private bool bShowSlow = false;
	private bool bShowPause = false;
	/// <summary>
	/// Starts at Time.time in StartGoalIn and advances by deltaTime, halved when slow, frozen when
	/// paused; label deadlines are measured on this clock too.
	/// </summary>
	private float playTimer = 0.0f;
	
	/// <summary>
	/// Deadlines on the playTimer clock; -1 means the label is not showing.
	/// </summary>
	private float[] myPlayerNameShowTime = new float[ 11 ];
	private float[] enemyPlayerNameShowTime = new float[ 11 ];
	private float[] myPlayerActionShowTime = new float[ 11 ];
	private float[] enemyPlayerActionShowTime = new float[ 11 ];
	
	/// <summary>
	/// -1 means no selection; set by PressSelectPlayerButton and cleared by ShowPlayers(false).
	/// </summary>
	private int selectPlayerType = -1; // 0 ~ 10 : my player index , 100 ~ 110 : enemy player index

	private void Start() 
	{
		
	}

	private void Update () 
	{
		// Interpolation runs only while a goal window is active.
		if(startTime >= 0f)
		{
			if(bShowPause == false)
			{
				if(bShowSlow)
				{
					playTimer += Time.deltaTime * 0.5f;
				}
				else
				{
					playTimer += Time.deltaTime;
				}
			}

			// Both frames start at curFrame, so with no later frame in range they coincide and
			// lerpValue stays 1.
			GameReplayManager.FrameInfo prevFrame = replayManager.frameInfoList[curFrame];
			GameReplayManager.FrameInfo curFrame2 = replayManager.frameInfoList[curFrame];
			float curTime = playTimer - startTime;
			int nextIndex = 0;
			
			// Walks forward and stops at the first frame whose relative time is at or past
			// curTime, leaving prevFrame one step behind. Example: relative times 0, 0.1, 0.2 with
			// curTime 0.15 stop at index 2, with prevFrame at 0.1. If the clock is past endFrame,
			// the loop runs out with the last two frames of the window.
			for(nextIndex = curFrame;nextIndex <= endFrame;nextIndex++)
			{
				if(replayManager.frameInfoList[nextIndex].playTime - replayTime == curTime)
				{
					prevFrame = curFrame2;
					curFrame2 = replayManager.frameInfoList[nextIndex];
					break;
				}
				else if(replayManager.frameInfoList[nextIndex].playTime - replayTime > curTime)
				{
					prevFrame = curFrame2;
					curFrame2 = replayManager.frameInfoList[nextIndex];
					break;
				}
				else
				{
					prevFrame = curFrame2;
					curFrame2 = replayManager.frameInfoList[nextIndex];
				}
			}
			
			// nextIndex-1 is the frame before the one the loop stopped on; in the example that is
			// index 1. Max keeps curFrame from moving back; past the window end it settles at
			// endFrame.
			curFrame = Mathf.Max(curFrame,nextIndex-1);
			float lerpValue = 1.0f;
			if(prevFrame.playTime != curFrame2.playTime)
			{
				// Example: (0.15 - 0.1) / (0.2 - 0.1) = 0.5. Once the clock has passed the last
				// frame, this exceeds 1.
				lerpValue = (curTime - (prevFrame.playTime - replayTime)) / (curFrame2.playTime - prevFrame.playTime);
			}
			
			Vector3 convertPos;
			for(int i = 0;i < 11;i++)
			{
				convertPos = GetConvertPos(prevFrame.myPlayerPos[i],curFrame2.myPlayerPos[i],prevFrame.playTime,curFrame2.playTime,lerpValue);
				myPlayerObj[i].transform.localPosition = convertPos;
				// Facing comes from prevFrame; my sprites flip when faceDir is positive, enemy
				// sprites when it is zero or negative.
				myPlayerSprite[i].FlipX(prevFrame.myFaceDir[i] > 0);
				
				convertPos = GetConvertPos(prevFrame.enemyPlayerPos[i],curFrame2.enemyPlayerPos[i],prevFrame.playTime,curFrame2.playTime,lerpValue);
				enemyPlayerSprite[i].transform.localPosition = convertPos;
				enemyPlayerSprite[i].FlipX(prevFrame.enemyFaceDir[i] <= 0);
				
				// Enemy selections are coded 100–110, so subtracting 100 gives the slot; -1 (no
				// selection) gives -101 and matches nothing.
				if(i == selectPlayerType - 100)
				{
					// The mark sits 30 units above the player but keeps its own z, so its draw
					// depth stays fixed.
					convertPos = enemyPlayerSprite[i].transform.localPosition + new Vector3(0.0f,30.0f,0.0f);
					convertPos.z = enemySelectMarkObj.transform.localPosition.z;
					enemySelectMarkObj.transform.localPosition = convertPos;
					
					if(enemySelectMarkObj.activeSelf == false)
					{
						enemySelectMarkObj.SetActive(true);
					}
					mySelectMarkObj.SetActive(false);
				}
				else if(i == selectPlayerType)
				{
					convertPos = myPlayerObj[i].transform.localPosition + new Vector3(0.0f,30.0f,0.0f);
					convertPos.z = mySelectMarkObj.transform.localPosition.z;
					mySelectMarkObj.transform.localPosition = convertPos;
					
					if(mySelectMarkObj.activeSelf == false)
					{
						mySelectMarkObj.SetActive(true);
					}
					enemySelectMarkObj.SetActive(false);
				}
			}
			
			convertPos = GetConvertPos(prevFrame.ballPos,curFrame2.ballPos,prevFrame.playTime,curFrame2.playTime,lerpValue);
			float scale = Mathf.Lerp(prevFrame.ballScale,curFrame2.ballScale,lerpValue);
			ballSprite.transform.localScale = new Vector3(scale,scale,1.0f);
			// ballState codes: negative means a loose ball, 0–99 is my player's slot, and 100–199
			// is the enemy slot plus 100. A loose ball is pulled 1 unit forward in z.
			if(prevFrame.ballState < 0)
			{
				ballSprite.transform.localPosition = new Vector3(convertPos.x,convertPos.y,convertPos.z - 1.0f);
			}
			else if(prevFrame.ballState < 100)
			{
				// A ball held by my player sits 10 units to the facing side and 10 down, with a z
				// 0.0001 in front of the carrier's sprite.
				if(prevFrame.myFaceDir[prevFrame.ballState] > 0)
				{
					convertPos += new Vector3(10.0f,-10.0f,0.0f);
				}
				else
				{
					convertPos += new Vector3(-10.0f,-10.0f,0.0f);
				}
				ballSprite.transform.localPosition = new Vector3(convertPos.x,convertPos.y,myPlayerSprite[(int)prevFrame.ballState].transform.localPosition.z - 0.0001f);
			}
			else if(prevFrame.ballState < 200)
			{
				// An enemy carrier's ball is shifted only sideways, with no vertical drop.
				if(prevFrame.enemyFaceDir[prevFrame.ballState - 100] > 0)
				{
					convertPos += new Vector3(10.0f,0.0f,0.0f);
				}
				else
				{
					convertPos += new Vector3(-10.0f,0.0f,0.0f);
				}
				ballSprite.transform.localPosition = new Vector3(convertPos.x,convertPos.y,enemyPlayerSprite[prevFrame.ballState - 100].transform.localPosition.z - 0.0001f);
			}
		
			// Every frame crossed since the last Update is processed, from prevCurFrame+1 to
			// curFrame, so a long deltaTime still fires each skipped frame's labels.
			if(prevCurFrame != curFrame)
			{
				for(int i = prevCurFrame+1;i <= curFrame;i++)
				{
					GameReplayManager.FrameInfo myFrame = replayManager.frameInfoList[i];
					
					for(int j = 0;j < 11;j++)
					{
						ShowName(true,j,GameManager.Instance.gamePlayMyTeamCardList[j].player,myFrame.myPlayerState[j],myFrame.ballState);
						ShowName(false,j,GameManager.Instance.gamePlayEnemyTeamCardList[j].player,myFrame.enemyPlayerState[j],myFrame.ballState);
						
						ShowAction(true,j,GameManager.Instance.gamePlayMyTeamCardList[j].player,myFrame.myPlayerState[j]);
						ShowAction(false,j,GameManager.Instance.gamePlayEnemyTeamCardList[j].player,myFrame.enemyPlayerState[j]);
						
					}
				}
			}

			prevCurFrame = curFrame;
			
		}
		
		// Runs every Update, even with no window playing. It hides labels whose deadline has
		// passed and keeps live ones following their player, with names 50 below and actions 20
		// above. Enemy labels get 18 more in y.
		float nameOffsetY = -50.0f;
		float actionOffsetY = 20.0f;
		for(int i = 0;i < 11;i++)
		{
			if(myPlayerNameShowTime[i] >= 0f && myPlayerNameShowTime[i] < playTimer)
			{				
				myPlayerNameShowTime[i] = -1f;
				myPlayerNameLabel[i].gameObject.SetActive(false);
			}
			else if(myPlayerNameShowTime[i] >= 0f)
			{
				// My players are a holder object with a sprite inside it, so the two local
				// positions are added; enemy sprites are placed directly.
				myPlayerNameLabel[i].transform.localPosition = myPlayerObj[i].transform.localPosition + myPlayerSprite[i].transform.localPosition + new Vector3(0.0f,nameOffsetY,0.0f);
			}
			
			if(enemyPlayerNameShowTime[i] >= 0f && enemyPlayerNameShowTime[i] < playTimer)
			{
				enemyPlayerNameShowTime[i] = -1f;
				enemyPlayerNameLabel[i].gameObject.SetActive(false);
			}
			else if(enemyPlayerNameShowTime[i] >= 0f)
			{
				enemyPlayerNameLabel[i].transform.localPosition = enemyPlayerSprite[i].transform.localPosition + new Vector3(0.0f,nameOffsetY+18.0f,0.0f);
			}
			
			if(myPlayerActionShowTime[i] >= 0f && myPlayerActionShowTime[i] < playTimer)
			{				
				myPlayerActionShowTime[i] = -1f;
				myPlayerActionLabel[i].gameObject.SetActive(false);
			}
			else if(myPlayerActionShowTime[i] >= 0f)
			{
				myPlayerActionLabel[i].transform.localPosition = myPlayerObj[i].transform.localPosition + myPlayerSprite[i].transform.localPosition + new Vector3(0.0f,actionOffsetY,0.0f);
			}
			
			if(enemyPlayerActionShowTime[i] >= 0f && enemyPlayerActionShowTime[i] < playTimer)
			{
				enemyPlayerActionShowTime[i] = -1f;
				enemyPlayerActionLabel[i].gameObject.SetActive(false);
			}
			else if(enemyPlayerActionShowTime[i] >= 0f)
			{
				enemyPlayerActionLabel[i].transform.localPosition = enemyPlayerSprite[i].transform.localPosition + new Vector3(0.0f,actionOffsetY+18.0f,0.0f);
			}
		}
	}
	
	/// <summary>
	/// Linear interpolation from pos1 toward pos2 by lerpValue, then mapped to UI space. The times
	/// are used only to detect equal timestamps, where pos1 is returned unchanged.
	/// </summary>
	private Vector3 GetConvertPos(Vector2 pos1,Vector2 pos2,float time1,float time2,float lerpValue)
	{
		Vector2 pos = pos2 - pos1;
		
		if(time2 == time1)
		{
			pos = pos1;
		}
		else
		{
			pos = pos1 + (pos * lerpValue);
		}
		
		return ConvertPos(pos);
	}
	
	/// <summary>
	/// Example with centre (-120, -36.5): the game point (349, 217) gives x = -120 + 430 = 310 and
	/// y = -36.5 + 264.5 = 228, the right-top corner. Its z is 40 + 10 = 50, so z runs from 30 to
	/// 50 with the game's second axis.
	/// </summary>
	private Vector3 ConvertPos(Vector2 pos)
	{
		float x = (pos.x / gameFieldHalfSizeX) * uiFieldHalfSizeX;
		float y = (pos.y / gameFieldHalfSizeZ) * uiFieldHalfSizeY;

		return new Vector3(fieldCenterPos.x + x, fieldCenterPos.y + y,40.0f + ((pos.y / gameFieldHalfSizeZ) * 10.0f));
	}
	
	/// <summary>
	/// Runs only once per component, guarded by bInit; later opens reuse this data.
	/// </summary>
	private void InitData()
	{
		bInit = true;

		replayManager = GameManager.Instance.gameReplayManager;
		
		// field center pos on ui system
		fieldCenterPos.x = fieldLeftTopPos.x + ((fieldRightTopPos.x - fieldLeftTopPos.x) * 0.5f);
		// Example: centre x = -550 + 430 = -120, centre y = -301 + 264.5 = -36.5.
		fieldCenterPos.y = fieldLeftBottomPos.y + ((fieldLeftTopPos.y - fieldLeftBottomPos.y) * 0.5f);
		// field half size x,y on ui system		
		uiFieldHalfSizeX = (fieldRightTopPos.x - fieldLeftTopPos.x) * 0.5f;
		uiFieldHalfSizeY = (fieldRightTopPos.y - fieldRightBottomPos.y) * 0.5f;

		for(int i = 0;i < 11;i++)
		{
			// With the mask option on and a mask code above zero, all eleven of my players get the
			// same mask face instead of each card's own head.
			if(GameManager.Instance.gameOption.showMask && GameManager.Instance.myMaskDeckCode.v > 0)
			{
				GameManager.ItemMaskCard myCard = GameManager.Instance.GetItemMaskCard(GameManager.Instance.myMaskDeckCode.v);
				myPlayerFaceName[i] = myCard.myFaceName;
			}
			else
			{
				myPlayerFaceName[i] = GameManager.Instance.gamePlayMyTeamCardList[i].tableOriginCardInfo.headName;
			}
			
			// 적은 설정이 on일 때만 보여준다
			if(GameManager.Instance.enemyMaskShowOption && GameManager.Instance.enemyTeamMaskItemIndex.v > 0)
			{
				GameManager.ItemMaskCard enemyCard = GameManager.Instance.GetItemMaskCard(GameManager.Instance.enemyTeamMaskItemIndex.v);
				enemyPlayerFaceName[i] = enemyCard.enemyFaceName;
			}
			else
			{
				enemyPlayerFaceName[i] = GameManager.Instance.gamePlayEnemyTeamCardList[i].tableOriginCardInfo.headName;
			}
			
			// Grades not listed here leave the circle sprite as it was.
			switch(GameManager.Instance.gamePlayMyTeamCardList[i].tableOriginCardInfo.grade)
			{
			case (int)BaseCardInfo.Grade.NORMAL :
				myCircleSprite[i].SetSprite("character_position-circle_normal_normal");
				break;
			case (int)BaseCardInfo.Grade.STRONG :
			case (int)BaseCardInfo.Grade.FASCINATE :
				myCircleSprite[i].SetSprite("character_position-circle_normal_special");
				break;
			case (int)BaseCardInfo.Grade.RARE :
			case (int)BaseCardInfo.Grade.HERO :
				myCircleSprite[i].SetSprite("character_position-circle_normal_rare");
				break;
			case (int)BaseCardInfo.Grade.STAR :
			case (int)BaseCardInfo.Grade.SUPERSTAR :
				myCircleSprite[i].SetSprite("character_position-circle_normal_elite");
				break;
			case (int)BaseCardInfo.Grade.SUPERRARE :
			case (int)BaseCardInfo.Grade.MOSTRARE :
				myCircleSprite[i].SetSprite("character_position-circle_normal_master");
				break;
			case (int)BaseCardInfo.Grade.ULTIMATE :
				myCircleSprite[i].SetSprite("character_position-circle_normal_legend");
				break;
			default :
				break;
			}
			
			myPlayerSprite[i].SetSprite(string.Format("head_90+{0}",myPlayerFaceName[i]));
			
			myPlayerNameLabel[i].text = GameManager.Instance.gamePlayMyTeamCardList[i].tableOriginCardInfo.targetName;
			enemyPlayerNameLabel[i].text = GameManager.Instance.gamePlayEnemyTeamCardList[i].tableOriginCardInfo.targetName;
		}

		// Every component starts on the first goal, and the counter label is filled right away.
		goalinIndex = 0;

		UpdateGoalInCount();
	}
	
	/// <summary>
	/// Shows the 1-based goal number and the team's total, using NGUI colour tags. With a score of
	/// zero it shows localized text 935 and disables both step buttons.
	/// </summary>
	private void UpdateGoalInCount()
	{
		// display my goalin index
		if(bShowMyTeamGoalin)
		{
			if(GameManager.Instance.myTeamScore.v > 0)
			{
				goalinCountLabel.text = string.Format("{0} [000000]/[-] [00ffff]{1}[-]",goalinIndex+1,GameManager.Instance.myTeamScore.v);
				prevButton.isEnabled = true;
				nextButton.isEnabled = true;
			}
			else
			{
				goalinCountLabel.text = GameManager.Instance.GetLocalizationSystemTxt(935);
				prevButton.isEnabled = false;
				nextButton.isEnabled = false;
			}
		}
		// display enemy goalin index
		else
		{
			if(GameManager.Instance.enemyTeamScore.v > 0)
			{
				goalinCountLabel.text = string.Format("{0} [000000]/[-] [00ffff]{1}[-]",goalinIndex+1,GameManager.Instance.enemyTeamScore.v);
				prevButton.isEnabled = true;
				nextButton.isEnabled = true;
			}
			else
			{
				goalinCountLabel.text = GameManager.Instance.GetLocalizationSystemTxt(935);
				prevButton.isEnabled = false;
				nextButton.isEnabled = false;
			}
		}
	}
	
	/// <summary>
	/// Entry point. InitData must run first because StartGoalIn reads replayManager. The team and
	/// goal index from a previous open are kept.
	/// </summary>
	public void OpenReplayPanel()
	{
		if(bInit == false)
		{
			InitData();
		}

		selectPlayerInfoPanelObj.SetActive(false);

		StartGoalIn();
		UpdateTeamButton();
	}
	
	private void ClickPrevButton()
	{
		selectPlayerInfoPanelObj.SetActive(false);
		// The decrement assigns before the clamp, so from 0 the index goes to -1 and Max brings it
		// back to 0.
		goalinIndex = Mathf.Max(0,goalinIndex -= 1);
		UpdateGoalInCount();
		StartGoalIn();
	}
	
	private void ClickNextButton()
	{
		selectPlayerInfoPanelObj.SetActive(false);
		if(bShowMyTeamGoalin)
		{
			// Clamped to the last goal; for example, with 3 goals index 2 stays at 2.
			goalinIndex = Mathf.Min(GameManager.Instance.myTeamScore.v-1,goalinIndex += 1);
		}
		else
		{
			goalinIndex = Mathf.Min(GameManager.Instance.enemyTeamScore.v-1,goalinIndex += 1);
		}
		
		UpdateGoalInCount();
		StartGoalIn();
	}
	
	/// <summary>
	/// The score can be higher than the number of recorded goal frames. An index without a frame
	/// hides the pitch and stops playback by setting startTime to -1.
	/// </summary>
	private void StartGoalIn()
	{
		if(bShowMyTeamGoalin && goalinIndex >= replayManager.myGoalinFrameIndex.Count)
		{
			startTime = -1.0f;
			ShowPlayers(false);
			return;
		}
		else if(bShowMyTeamGoalin == false && goalinIndex >= replayManager.enemyGoalinFrameIndex.Count)
		{
			startTime = -1.0f;
			ShowPlayers(false);
			return;
		}
		
		ShowPlayers(true);
		
		int startIndex = 0;
		if(bShowMyTeamGoalin)
		{
			startIndex = replayManager.myGoalinFrameIndex[goalinIndex];
		}
		else
		{
			startIndex = replayManager.enemyGoalinFrameIndex[goalinIndex];
		}
		
		// The window spans 150 frames before the goal frame through 15 after, clamped to the list.
		// Example: a goal at frame 100 gives frames 0 to 115.
		startFrame = Mathf.Max(0,startIndex - 150);
		curFrame = startFrame;
		prevCurFrame = curFrame;
		endFrame = Mathf.Min(replayManager.frameInfoList.Count - 1,startIndex + 15);
		
		// Setting playTimer and startTime to the same value makes curTime start at 0, matching
		// replayTime at startFrame.
		playTimer = Time.time;
		startTime = Time.time;
		replayTime = replayManager.frameInfoList[curFrame].playTime;
		
		// Clears all deadlines and labels so nothing from the previous window carries over.
		for(int i = 0;i < 11;i++)
		{
			myPlayerNameShowTime[i] = -1.0f;
			enemyPlayerNameShowTime[i] = -1.0f;
			myPlayerActionShowTime[i] = -1.0f;
			enemyPlayerActionShowTime[i] = -1.0f;
			
			myPlayerNameLabel[i].gameObject.SetActive(false);
			enemyPlayerNameLabel[i].gameObject.SetActive(false);
			myPlayerActionLabel[i].gameObject.SetActive(false);
			enemyPlayerActionLabel[i].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Decides whether to show a player's name for one frame. While ballState is positive, only the
	/// carrier's name is shown and every other player is skipped. A ballState of 0 falls through to
	/// the state checks. A shown name lasts one second of playTimer. A false result does not hide a
	/// label that is already showing.
	/// </summary>
	private void ShowName(bool bMyTeam,int index,Player player,short playerState,sbyte ballState)
	{
		bool bActive = false;
		
		if(ballState > 0)
		{
			// This branch is reached only for ballState 1 and above; enemy carriers are coded 100
			// upward, which still fits in an sbyte.
			if(bMyTeam && index == ballState)
			{
				bActive = true;
			}
			else if(bMyTeam == false && index == ballState - 100)
			{
				bActive = true;
			}
		}
		else if(playerState > 0)
		{
			// Positive states are potential-table entries, so they always show the name.
			bActive = true;
		}
		else if(-playerState == 27)
		{
			bActive = false;
		}
		else if(-playerState == 25)
		{
			bActive = true;
		}
		else if(-playerState == 21)
		{
			bActive = true;
		}
		else if(-playerState == 8)
		{
			bActive = false;
		}
		else if(-playerState == 11)
		{
			bActive = false;
		}
		else if(-playerState == 13)
		{
			bActive = false;
		}
		else if(-playerState == 12)
		{
			bActive = true;
		}
		else if(-playerState == 17)
		{
			bActive = true;
		}
		else if(-playerState == 47)
		{
			bActive = true;
		}
		else if(-playerState == 50)
		{
			bActive = true;
		}
		else if(-playerState == 41)
		{
			bActive = true;
		}
		
		if(bActive)
		{
			float duration = 1.0f;
			float[] showTime = null;
			UILabel[] nameLabel = null;
			if(bMyTeam)
			{
				showTime = myPlayerNameShowTime;
				nameLabel = myPlayerNameLabel;
			}
			else
			{
				showTime = enemyPlayerNameShowTime;
				nameLabel = enemyPlayerNameLabel;
			}
			nameLabel[index].gameObject.SetActive(true);
			showTime[index] = playTimer + duration;
		}
	}
	
	/// <summary>
	/// Labels one frame's action. Positive states take their text from the potential table; if the
	/// lookup returns null, the label still shows with empty text in white. The listed negative
	/// states use localized texts 922 to 932. Any other state returns without touching the label.
	/// </summary>
	private void ShowAction(bool bMyTeam,int index,Player player,short playerState)
	{
		string labelText = string.Empty;
		Color actionColor = Color.white;
		
		if(playerState > 0)
		{
			GameManager.PotentialTable potentialTable = GameManager.Instance.GetPotentialTable(playerState);
			if(potentialTable != null)
			{
				labelText = potentialTable.name;
				actionColor = potentialColor;
			}
		}
		else if(-playerState == 27)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(922);
			actionColor = normalColor;
		}
		else if(-playerState == 25)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(923);
			actionColor = normalColor;
		}
		else if(-playerState == 21)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(924);
			actionColor = normalColor;
		}
		else if(-playerState == 8)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(925);
			actionColor = normalColor;
		}
		else if(-playerState == 11)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(926);
			actionColor = normalColor;
		}
		else if(-playerState == 13)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(927);
			actionColor = normalColor;
		}
		else if(-playerState == 12)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(928);
			actionColor = normalColor;
		}
		else if(-playerState == 17)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(929);
			actionColor = normalColor;
		}
		else if(-playerState == 47)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(930);
			actionColor = normalColor;
		}
		else if(-playerState == 50)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(931);
			actionColor = normalColor;
		}
		else if(-playerState == 41)
		{
			labelText = GameManager.Instance.GetLocalizationSystemTxt(932);
			actionColor = normalColor;
		}
		else
		{
			return;
		}
		
		// Each new action replaces the label's text and colour and pushes its deadline one second
		// past the current playTimer.
		float duration = 1.0f;
		float[] showTime = null;
		UILabel[] actionLabel = null;
		if(bMyTeam)
		{
			showTime = myPlayerActionShowTime;
			actionLabel = myPlayerActionLabel;
		}
		else
		{
			showTime = enemyPlayerActionShowTime;
			actionLabel = enemyPlayerActionLabel;
		}
		
		actionLabel[index].gameObject.SetActive(true);
		actionLabel[index].text = labelText;
		actionLabel[index].color = actionColor;
		showTime[index] = playTimer + duration;
	}
	
	/// <summary>
	/// Switching team always restarts at that team's first goal and refreshes the tab look.
	/// </summary>
	private void ClickShowMyTeamButton()
	{
		selectPlayerInfoPanelObj.SetActive(false);
		bShowMyTeamGoalin = true;
		goalinIndex = 0;
		UpdateGoalInCount();
		StartGoalIn();
		
		UpdateTeamButton();
	}
	
	/// <summary>
	/// Same as the my-team handler, for the enemy's goals.
	/// </summary>
	private void ClickShowEnemyTeamButton()
	{
		selectPlayerInfoPanelObj.SetActive(false);
		bShowMyTeamGoalin = false;
		goalinIndex = 0;
		UpdateGoalInCount();
		StartGoalIn();
		
		UpdateTeamButton();
	}
	
	/// <summary>
	/// Only sets the flag; Update then halves the timer step.
	/// </summary>
	private void ClickSlowSpeedButton()
	{
		bShowSlow = true;
	}
	
	private void ClickNormalSpeedButton()
	{
		bShowSlow = false;
	}
	
	/// <summary>
	/// Freezes playTimer, but Update keeps redrawing the same interpolated frame.
	/// </summary>
	private void ClickPauseButton()
	{
		bShowPause = true;
	}
	
	private void ClickResumeButton()
	{
		bShowPause = false;
		// Resume restarts the window from its first frame rather than continuing from the paused
		// point.
		StartGoalIn();
	}
	
	/// <summary>
	/// Hiding also drops the selection and clears every label and deadline; showing restores only
	/// the ball and the player objects.
	/// </summary>
	private void ShowPlayers(bool bShow)
	{
		if(bShow == false)
		{
			selectPlayerType = -1;
			mySelectMarkObj.SetActive(false);
			enemySelectMarkObj.SetActive(false);
		}
		
		ballSprite.gameObject.SetActive(bShow);
		for(int i = 0;i < 11;i++)
		{
			myPlayerObj[i].SetActive(bShow);
			enemyPlayerSprite[i].gameObject.SetActive(bShow);
			
			if(bShow == false)
			{
				myPlayerNameShowTime[i] = -1.0f;
				enemyPlayerNameShowTime[i] = -1.0f;
				myPlayerActionShowTime[i] = -1.0f;
				enemyPlayerActionShowTime[i] = -1.0f;
				
				myPlayerNameLabel[i].gameObject.SetActive(false);
				enemyPlayerNameLabel[i].gameObject.SetActive(false);
				myPlayerActionLabel[i].gameObject.SetActive(false);
				enemyPlayerActionLabel[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The active tab is disabled so it cannot be pressed again while selected.
	/// </summary>
	private void UpdateTeamButton()
	{
		if(bShowMyTeamGoalin)
		{
			myTeamButtonSprite.spriteName = "Replay_tab_b_on2";
			enemyTeamButtonSprite.spriteName = "Replay_tab_b_off2";
			myTeamButton.isEnabled = false;
			enemyTeamButton.isEnabled = true;
		}
		else
		{
			myTeamButtonSprite.spriteName = "Replay_tab_b_off2";
			enemyTeamButtonSprite.spriteName = "Replay_tab_b_on2";
			myTeamButton.isEnabled = true;
			enemyTeamButton.isEnabled = false;
		}
	}
	
	/// <summary>
	/// Goalkeepers show catch in place of dribble. Each "+n" bonus label appears only when its
	/// bonus is above zero.
	/// </summary>
	private void ShowPlayerInfo(Player selectPlayer)
	{
		int addValue = 0;
		if(selectPlayer.myPositionType == Player.PositionType.GOALKEEPER)
		{
			selectPlayerGoalkeeperObj.SetActive(true);
			selectPlayerNormalObj.SetActive(false);
			catchLabel.gameObject.SetActive(true);
			dribbleLabel.gameObject.SetActive(false);
			catchLabel.text = ((int)selectPlayer.playerInfo.tableOriginCardInfo.catch_ability).ToString();
			catchAddLabel.gameObject.SetActive(true);
			dribbleAddLabel.gameObject.SetActive(false);
			addValue = (int)selectPlayer.playerInfo.add_catch_ability.v;
			catchAddLabel.text = "+" + addValue.ToString();
			catchAddLabel.gameObject.SetActive(addValue > 0);
		}
		else
		{
			selectPlayerGoalkeeperObj.SetActive(false);
			selectPlayerNormalObj.SetActive(true);
			catchLabel.gameObject.SetActive(false);
			dribbleLabel.gameObject.SetActive(true);
			dribbleLabel.text = ((int)selectPlayer.playerInfo.tableOriginCardInfo.dribble_ability).ToString();
			catchAddLabel.gameObject.SetActive(false);
			dribbleAddLabel.gameObject.SetActive(true);
			addValue = (int)selectPlayer.playerInfo.add_dribble_ability.v;
			dribbleAddLabel.text = "+" + addValue.ToString();
			dribbleAddLabel.gameObject.SetActive(addValue > 0);
		}
		
		staminaLabel.text = ((int)selectPlayer.playerInfo.tableOriginCardInfo.stamina_ability).ToString();
		shootLabel.text = ((int)selectPlayer.playerInfo.tableOriginCardInfo.shoot_ability).ToString();
		dribbleLabel.text = ((int)selectPlayer.playerInfo.tableOriginCardInfo.dribble_ability).ToString();
		passLabel.text = ((int)selectPlayer.playerInfo.tableOriginCardInfo.passing_ability).ToString();
		defenseLabel.text = ((int)selectPlayer.playerInfo.tableOriginCardInfo.defensive_ability).ToString();
		speedLabel.text = ((int)selectPlayer.playerInfo.tableOriginCardInfo.speed_ability).ToString();
		
		addValue = (int)selectPlayer.playerInfo.add_stamina_ability.v;
		staminaAddLabel.text = "+" + addValue.ToString();
		staminaAddLabel.gameObject.SetActive(addValue > 0);
		addValue = (int)selectPlayer.playerInfo.add_shoot_ability.v;
		shootAddLabel.text = "+" + addValue.ToString();
		shootAddLabel.gameObject.SetActive(addValue > 0);
		addValue = (int)selectPlayer.playerInfo.add_passing_ability.v;
		passAddLabel.text = "+" + addValue.ToString();
		passAddLabel.gameObject.SetActive(addValue > 0);
		addValue = (int)selectPlayer.playerInfo.add_defensive_ability.v;
		defenseAddLabel.text = "+" + addValue.ToString();
		defenseAddLabel.gameObject.SetActive(addValue > 0);
		addValue = (int)selectPlayer.playerInfo.add_speed_ability.v;
		speedAddLabel.text = "+" + addValue.ToString();
		speedAddLabel.gameObject.SetActive(addValue > 0);
		
		// The card is built with my team's uniform index for both teams.
		selectPlayerCardGlobal.MakePlayerCard(selectPlayer.playerInfo,GameManager.Instance.myTeamUniformIndex.v,false,-1.0f);

		// The panel is made visible only after every label and the card are filled.
		selectPlayerInfoPanelObj.SetActive(true);
	}
	
	/// <summary>
	/// Works only while the ball is visible, which ShowPlayers ties to an active goal window.
	/// </summary>
	private void PressSelectPlayerButton()
	{
		if(ballSprite.gameObject.activeSelf)
		{
			selectPlayerType = -1;
			
			// The NGUI camera's world point is scaled by 360 before being compared with the
			// sprites' local positions.
			Vector3 pressPos = nguiCamera.ScreenToWorldPoint(Input.mousePosition);
			pressPos *= 360.0f;
			
			// Distance is measured in x and y only. Because the search starts at float.MaxValue,
			// the first player checked is always taken, and strict < keeps the earlier one on a
			// tie.
			float diffLength = float.MaxValue;
			
			for(int i = 0;i < 11;i++)
			{
				Vector3 playerPos = myPlayerObj[i].transform.localPosition - pressPos;
				playerPos.z = 0.0f;
				
				float length = playerPos.magnitude;
				
				if(length < diffLength)
				{
					diffLength = length;
					selectPlayerType = i;
				}
				
				playerPos = enemyPlayerSprite[i].transform.localPosition - pressPos;
				playerPos.z = 0.0f;
				
				length = playerPos.magnitude;
				
				if(length < diffLength)
				{
					diffLength = length;
					selectPlayerType = i + 100;
				}
			}
			
			// The mark itself is positioned by Update from selectPlayerType on later frames.
			if(selectPlayerType >= 100)
			{
				ShowPlayerInfo( GameManager.Instance.gamePlayEnemyTeamCardList[selectPlayerType-100].player );
			}
			else if(selectPlayerType >= 0)
			{
				ShowPlayerInfo( GameManager.Instance.gamePlayMyTeamCardList[selectPlayerType].player );
			}
			else
			{
				selectPlayerInfoPanelObj.SetActive(false);
			}
		}
	}

}
