// Stand-in for the Android local-notification plug-in (NotificationManager, NotificationIcon). No
// device here: scheduling a notification reports its delay, title and text.
using System;
using UnityEngine;

public enum NotificationIcon { Message }

public static class NotificationManager
{
    public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
    {
        Engine.Report("notification scheduled in " + delay.TotalSeconds + " s: " + title + ": " + message);
        return 0;
    }
}
