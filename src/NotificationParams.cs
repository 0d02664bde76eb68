/*
 * Serializable set of settings for one local notification; sound, vibration and light default to
 * true.
 */
using System;
using UnityEngine;

[Serializable]
public class NotificationParams
{
  public int Id;
  public TimeSpan Delay;
  public string Title;
  public string Message;
  public string Ticker;
  public NotificationIcon SmallIcon;
  public Color SmallIconColor;
  public string LargeIcon;
  public bool Sound = true;
  public bool Vibrate = true;
  public bool Light = true;
}
