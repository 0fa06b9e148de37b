// Stand-in for Ultimate Mobile's UM_NotificationController: local notifications are kept in a public
// list and printed, never delivered.
using System;
using System.Collections.Generic;

public class UM_NotificationController : SA_Singleton<UM_NotificationController> {
    public class LocalNotification {
        public int Id;
        public string Title;
        public string Message;
        public int Seconds;
    }

    public readonly List<LocalNotification> notifications = new List<LocalNotification>();
    private int lastId;

    public int ScheduleLocalNotification(string title, string message, int seconds) {
        // Ids come from a per-controller counter that starts at 1; the seconds value is only
        // stored.
        LocalNotification n = new LocalNotification { Id = ++lastId, Title = title, Message = message, Seconds = seconds };
        notifications.Add(n);
        Console.WriteLine("Notification " + n.Id + " in " + seconds + " s: " + title + " - " + message);
        return n.Id;
    }

    public void CancelAllLocalNotifications() {
        notifications.Clear();
        Console.WriteLine("Notifications: all cancelled");
    }
}
