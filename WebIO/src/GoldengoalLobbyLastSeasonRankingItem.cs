/*
 * Shows one row of a last-season ranking in either golden goal form, with streak and play time, or
 * supercup form, with a plain score. The scene setter switches which labels are visible, and
 * SetScore formats the score for the current scene.
 */
using UnityEngine;

public class GoldengoalLobbyLastSeasonRankingItem : SeasonResultRankerElement
{
	public const string PREFAB_PATH = "Prefabs/GoldengoalBattleLobby/GoldengoalLobbyLastSeasonRankingItem";

	public enum Scene
	{
		Goldengoal,
		Supercup,
	}

	public UILabel streakLabel;
	public UILabel streakTextLabel;
	public UILabel playTimeLabel;

	Scene mScene;

	/// <summary>
	/// Awake sets the field directly, so the labels keep their prefab state until this setter runs.
	/// </summary>
	public Scene scene
	{
		get
		{
			return mScene;
		}
		set
		{
			if (value == Scene.Goldengoal)
			{
				streakLabel.enabled = true;
				streakTextLabel.enabled = true;

				playTimeLabel.enabled = true;
				scoreLabel.enabled = false;

			}
			else
			{
				streakLabel.enabled = false;
				streakTextLabel.enabled = false;

				playTimeLabel.enabled = false;
				scoreLabel.enabled = true;
			}
			mScene = value;
		}
	}

	public void SetScore(long score)
	{
		if (scene == Scene.Goldengoal)
		{
			int streakCount;
			System.TimeSpan playTime;

			// Hours fold into minutes, so 1 h 5 min 7 s shows as 65분 7초.
			RankingManager.ScoreToStreakAndPlayTime(score, out streakCount, out playTime);

			int min = playTime.Minutes + playTime.Hours * 60;
			
			streakLabel.text = streakCount.ToString();

			playTimeLabel.text = string.Format("{0}분 {1}초", min, playTime.Seconds);

		}
		else
		{
			scoreLabel.text = score.ToString();
		}

	}

	/// <summary>
	/// Ranks 1 to 4 use trophy sprites with two-digit numbers and ranks 5 to 9 use number sprites;
	/// any other rank only logs a warning and leaves the sprite unchanged.
	/// </summary>
	public void SetRanking(int ranking)
	{
		if (0 < ranking && ranking < 10)
		{
			string spriteName;

			if (ranking <= 4)
			{
				if (ranking == 2)
				{
					spriteName = string.Format("Ranking_AllLeft_trophy{0}", ranking.ToString("D02"));
				}
				else
				{
					spriteName = string.Format("Ranking_AllLeft_ trophy{0}", ranking.ToString("D02"));
				}
			}
			else
			{
				spriteName = string.Format("AllLeft_num{0}", ranking);
			}

			this.rankSprite.spriteName = spriteName;
			this.rankSprite.MakePixelPerfect();
		}
		else
		{
			Debug.LogWarning("rank is smaller than 1 or " + "bigger than 9.");
		}
	}

	protected override void Awake()
	{
		base.Awake();

		mScene = Scene.Goldengoal;
	}
}
