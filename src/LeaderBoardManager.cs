using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The score leaderboard and the achievements screen, through Unity's Social API.
/// </summary>
public class LeaderBoardManager : SingeltonBase<LeaderBoardManager>
{
	public const string leaderBoardId = "PlayerScore";

	// The player's best score on the board, as last loaded by GetPlayerScore.
	public long playerScore;

	public void OnAddScoreToLeaderBorad(int score)
	{
		Social.ReportScore(score, leaderBoardId, success => { });
	}

	public void GetPlayerScore()
	{
		Social.LoadScores(leaderBoardId, scores =>
		{
			foreach (IScore score in scores)
			{
				if (score.value > playerScore)
				{
					playerScore = score.value;
				}
			}
		});
	}

	public void OnShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}

	public void OnShowAchievements()
	{
		Social.ShowAchievementsUI();
	}

	public string getUserName()
	{
		return Social.localUser.authenticated ? Social.localUser.userName : string.Empty;
	}
}
