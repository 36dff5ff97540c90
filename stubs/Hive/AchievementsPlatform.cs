// Stand-in for the platform's achievements service (Google Play Games, Game Center), a sign-in service
// that cannot be had here. No one signs in and nothing is sent anywhere: the platform keeps the ids of
// the achievements it was told are unlocked, in AchievementsPlatform.unlocked, and answers whether each
// is new to it.
using System.Collections.Generic;

namespace Hive.GameCenter
{
    public static class AchievementsPlatform
    {
        /// <summary>The platform ids of the achievements unlocked for the player.</summary>
        public static readonly HashSet<string> unlocked = new HashSet<string>();

        /// <summary>Unlocks the achievement for the player; true if it was not unlocked before.</summary>
        public static bool Unlock(string platformId)
        {
            return unlocked.Add(platformId);
        }

        internal static void Reset()
        {
            unlocked.Clear();
        }
    }
}
