// Stand-in for Unity's local notifications (NotificationServices, LocalNotification): scheduled ones are kept and
// printed; no device shows them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CalendarUnit { None = 0, Day = 16 }

    public sealed class LocalNotification
    {
        public DateTime fireDate;
        public string alertBody;
        public CalendarUnit repeatInterval;
    }

    public static class NotificationServices
    {
        static readonly List<LocalNotification> scheduled = new List<LocalNotification>();

        /// <summary>
        /// Entries stay listed past their fire date, unlike iOS, which drops fired non-repeating
        /// ones.
        /// </summary>
        public static LocalNotification[] scheduledLocalNotifications { get { return scheduled.ToArray(); } }

        public static void ScheduleLocalNotification(LocalNotification n)
        {
            scheduled.Add(n);
            Debug.Log("local notification at " + n.fireDate + (n.repeatInterval == CalendarUnit.Day ? " every day" : "") + ": " + n.alertBody);
        }

        public static void CancelAllLocalNotifications() { scheduled.Clear(); }
    }
}
