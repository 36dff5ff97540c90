// Stand-in for the maker's wrapper of the operating system's local notifications. No system is asked:
// what is scheduled is kept in LocalNotifications.scheduled, where a test or the example can read it.
using System;
using System.Collections.Generic;

namespace Hive
{
    /// <summary>A notification waiting to be shown.</summary>
    public record LocalNotification(string id, string message, DateTime fireDate);

    public static class LocalNotifications
    {
        /// <summary>The notifications scheduled and not cancelled, in order.</summary>
        public static readonly List<LocalNotification> scheduled = new List<LocalNotification>();

        /// <summary>Asks the user for leave to notify; no one is asked here.</summary>
        public static void RequestPermissions()
        {
        }

        public static void CancelAll()
        {
            scheduled.Clear();
        }

        /// <summary>Schedules a notification; one of the same id takes the place of the earlier one.</summary>
        public static void Schedule(string id, string message, DateTime fireDate)
        {
            scheduled.RemoveAll(n => n.id == id);
            scheduled.Add(new LocalNotification(id, message, fireDate));
        }

        internal static void Reset()
        {
            scheduled.Clear();
        }
    }
}
