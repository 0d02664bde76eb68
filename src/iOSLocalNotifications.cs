/*
 * Holds an inspector-set notification delay in seconds and message; nothing more.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class iOSLocalNotifications : MonoBehaviour
{
	public int _notifDelaySecs;
	public string _notifMessage;
}
