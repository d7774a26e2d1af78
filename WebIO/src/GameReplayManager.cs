using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 리플레이 기록. While a match runs it samples both teams and the ball twenty times a second,
/// and marks the frame at which each side scores, so the result screen can replay the goals.
/// </summary>
public class GameReplayManager
{
	public class FrameInfo
	{
		public float playTime;							// Time.time of the sample
		public Vector2[] myPlayerPos = new Vector2[11];		// pitch x, z
		public Vector2[] enemyPlayerPos = new Vector2[11];
		public sbyte[] myFaceDir = new sbyte[11];			// 1 when the avatar is flipped, else -1
		public sbyte[] enemyFaceDir = new sbyte[11];
		/// <summary>
		/// A potential just used is its table index (above 0); otherwise minus the action state.
		/// </summary>
		public short[] myPlayerState = new short[11];
		public short[] enemyPlayerState = new short[11];
		public Vector2 ballPos;
		public float ballScale;
		public sbyte ballState;							// -1 free, 0..10 my player, 100..110 enemy
	}

	const float RECORD_INTERVAL = 0.05f;

	public List<FrameInfo> frameInfoList = new List<FrameInfo>();
	public List<int> myGoalinFrameIndex = new List<int>();
	public List<int> enemyGoalinFrameIndex = new List<int>();

	bool bRecord = false;
	float lastRecordTime = 0f;
	int lastMyScore = 0;
	int lastEnemyScore = 0;

	public void StartGamePlay()
	{
		Clear();
		bRecord = true;
		lastRecordTime = -RECORD_INTERVAL;
		lastMyScore = GameManager.Instance.myTeamScore.v;
		lastEnemyScore = GameManager.Instance.enemyTeamScore.v;
	}

	public void EndGamePlay()
	{
		bRecord = false;
	}

	public void Clear()
	{
		bRecord = false;
		frameInfoList.Clear();
		myGoalinFrameIndex.Clear();
		enemyGoalinFrameIndex.Clear();
	}

	public void Update()
	{
		MiniMapPlay miniMap = GameManager.Instance.m_MiniMapPlay;
		if (bRecord == false || miniMap == null || miniMap.ball == null)
			return;

		if (Time.time - lastRecordTime >= RECORD_INTERVAL)
		{
			lastRecordTime = Time.time;
			frameInfoList.Add(MakeFrame(miniMap));
		}

		// A goal is marked on the latest frame, the one the replay clip is built around.
		int myScore = GameManager.Instance.myTeamScore.v;
		int enemyScore = GameManager.Instance.enemyTeamScore.v;
		if (myScore > lastMyScore && frameInfoList.Count > 0)
			myGoalinFrameIndex.Add(frameInfoList.Count - 1);
		if (enemyScore > lastEnemyScore && frameInfoList.Count > 0)
			enemyGoalinFrameIndex.Add(frameInfoList.Count - 1);
		lastMyScore = myScore;
		lastEnemyScore = enemyScore;
	}

	FrameInfo MakeFrame(MiniMapPlay miniMap)
	{
		FrameInfo frame = new FrameInfo();
		frame.playTime = Time.time;
		frame.ballState = -1;

		Ball ball = miniMap.ball;
		for (int i = 0; i < 11; i++)
		{
			RecordPlayer(miniMap.player[i], out frame.myPlayerPos[i], out frame.myFaceDir[i], out frame.myPlayerState[i]);
			RecordPlayer(miniMap.enemy[i], out frame.enemyPlayerPos[i], out frame.enemyFaceDir[i], out frame.enemyPlayerState[i]);

			if (ball.owner != null && ball.owner == miniMap.player[i])
				frame.ballState = (sbyte)i;
			else if (ball.owner != null && ball.owner == miniMap.enemy[i])
				frame.ballState = (sbyte)(100 + i);
		}

		Vector3 ballPos = ball.transform.localPosition;
		frame.ballPos = new Vector2(ballPos.x, ballPos.z);
		frame.ballScale = ball.ballScale;
		return frame;
	}

	void RecordPlayer(Player player, out Vector2 pos, out sbyte faceDir, out short state)
	{
		if (player == null)
		{
			pos = Vector2.zero;
			faceDir = -1;
			state = 0;
			return;
		}

		Vector3 playerPos = player.transform.localPosition;
		pos = new Vector2(playerPos.x, playerPos.z);
		faceDir = (sbyte)(player.avatarComponent != null && player.avatarComponent.bFlipX ? 1 : -1);

		// A potential shows once, on the first frame after it was used.
		if (player.replayPotentialIndex > 0)
		{
			state = (short)player.replayPotentialIndex;
			player.replayPotentialIndex = 0;
		}
		else
		{
			state = (short)-(int)player.GetAct();
		}
	}
}
