// The platform's achievements service has no sign-in here and nothing comes from a server. The game
// keeps its achievements itself: each Achievement saves its progress through UserData and raises
// AchievementChanged with DataSource.Local when it changes. Start and Synchronize have nothing to sign
// in to, send or fetch, ShowAchievements has no platform view to show, and no change ever comes with
// DataSource.Server.
using System;

namespace Hive.GameCenter
{
	public delegate void AchievementChangedHandler(Achievement achievement, DataSource source);

	public static class GameCenter
	{
		private static readonly AchievementsCollection _achievements = new AchievementsCollection();

		/// <summary>
		/// The app adds its achievements here at launch.
		/// </summary>
		public static AchievementsCollection Achievements
		{
			get { return _achievements; }
		}

		public static event AchievementChangedHandler AchievementChanged;

		/// <summary>
		/// Would sign the player in to the platform and fetch the achievements from its server.
		/// </summary>
		public static void Start()
		{
		}

		/// <summary>
		/// Would send the progress saved since the last call to the platform's server.
		/// </summary>
		public static void Synchronize()
		{
		}

		/// <summary>
		/// Would show the platform's achievements view. There is none: onClosed, if given, is called at
		/// once.
		/// </summary>
		public static void ShowAchievements(Action onClosed)
		{
			if (onClosed != null)
				onClosed();
		}

		internal static void OnAchievementChanged(Achievement achievement, DataSource source)
		{
			if (AchievementChanged != null)
				AchievementChanged(achievement, source);
		}
	}
}
