/// <summary>
/// A leaderboard of the platform's service, which has no sign-in here: nothing is posted to it.
/// </summary>
public class Leaderboard
{
	private readonly string _id;
	private readonly string _platformId;

	public Leaderboard(string id, string platformId)
	{
		_id = id;
		_platformId = platformId;
	}
}
