// The platform's achievements service has no sign-in here. The game keeps its achievements itself: each
// Achievement saves its progress through UserData and raises AchievementChanged with DataSource.Local
// when it changes. Synchronize tells the platform (AchievementsPlatform, a stand-in) of each gain once,
// and a gain that the platform answers as new comes back with DataSource.Server. Start has nothing to
// sign in to or fetch, and ShowAchievements has no platform view to show.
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
		/// Sends the achievements gained since the last call to the platform; each that the platform
		/// answers as newly unlocked raises AchievementChanged with DataSource.Server.
		/// </summary>
		public static void Synchronize()
		{
			for (int i = 0; i < _achievements.Count; i++)
				_achievements[i].Synchronize();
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
