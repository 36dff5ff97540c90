using System.Collections.Generic;

namespace Hive.GameCenter
{
	/// <summary>
	/// The achievements in the order they were added; an achievement's index is its place in that order.
	/// </summary>
	public class AchievementsCollection
	{
		private readonly List<Achievement> _achievements = new List<Achievement>();

		public void Add(Achievement achievement)
		{
			_achievements.Add(achievement);
		}

		internal int Count
		{
			get { return _achievements.Count; }
		}

		public int IndexOf(Achievement achievement)
		{
			return _achievements.IndexOf(achievement);
		}

		public Achievement this[int index]
		{
			get { return _achievements[index]; }
		}
	}
}
