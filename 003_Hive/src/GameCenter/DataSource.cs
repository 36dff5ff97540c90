namespace Hive.GameCenter
{
	/// <summary>
	/// Where a change of an achievement comes from: the game on this device, or the platform's server.
	/// </summary>
	public enum DataSource
	{
		Local,
		Server
	}
}
