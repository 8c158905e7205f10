// Stand-in for the device's notifications (Android): a scheduled notification is recorded and logged.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager
{
    public static AndroidNotificationManager instance = new AndroidNotificationManager();
    public List<string> Scheduled = new List<string>();

    public void SetNotification(int id, int delay, string icon, string title, string message, string tag)
    {
        Scheduled.Add(title + ": " + message);
        Debug.Log("Notification " + id + " in " + delay + ": " + title + " - " + message);
    }
}
