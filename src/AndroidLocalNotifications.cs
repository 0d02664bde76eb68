/*
 * Schedules one local notification with the app icon, a fixed title, a blue tint and the message
 * icon, after the inspector-set number of seconds.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class AndroidLocalNotifications : MonoBehaviour
{
  public string _notificationMessage;
	public int _notificationDelayTimeSec;


  public void SimpleNotification()
	{
    NotificationManager.SendWithAppIcon( TimeSpan.FromSeconds(_notificationDelayTimeSec),
                                          "God of Magic",
                                          _notificationMessage,
                                          new Color(0, 0.6f, 1),
                                          NotificationIcon.Message);
	}
}
