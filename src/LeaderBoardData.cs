/// <summary>
/// The leaderboard data slot of the HUD; the HUD names it but reads nothing from it.
/// </summary>
public class LeaderBoardData
{
}
