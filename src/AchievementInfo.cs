/// <summary>
/// The achievements the game counts.
/// </summary>
public class AchievementInfo
{
	public enum AchievementType
	{
		LEVELS,
		PICKUPS,
		CHARACTERUNLOCK,
		OFFLINEKILLS,
		ONLINEBATTLESTART,
		ONLINEBATTLEWON
	}
}
