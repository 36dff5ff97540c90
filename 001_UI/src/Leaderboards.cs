/// <summary>
/// Represents game leaderboards.
/// </summary>
public static class Leaderboards
{
    /// <summary>
    /// Creates a leaderboard using its GooglePlayGames id.
    /// </summary>
    private static Leaderboard CreateLeaderboard(string idSuffix, string googlePlayId)
    {
        // The id passed in is used as given; the stored key is always prefixed with
        // "Leaderboards.".
        return new Leaderboard("Leaderboards." + idSuffix, googlePlayId);
    }
    
	private static Leaderboard _myLeaderboard1;
	
	/// <summary>
	/// My Leaderboard
	/// </summary>
	public static Leaderboard MyLeaderboard1
	{
		get	
		{
			// Created on first access and cached, so every caller shares one Leaderboard instance.
			if (_myLeaderboard1 == null) _myLeaderboard1 = CreateLeaderboard("mylb1", "GooglePlayLbId1");
			return _myLeaderboard1;
		}
	}
}
