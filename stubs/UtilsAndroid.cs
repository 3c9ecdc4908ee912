// Stand-in for UtilsAndroid (Android status-bar notification plug-in): logs and keeps what is scheduled.
using System.Collections.Generic;
using UnityEngine;

public static class UtilsAndroid {
	public static List<(string Title, string Message, int Seconds, string Type)> Scheduled = new List<(string Title, string Message, int Seconds, string Type)>();

	public static void ShowStatusBarNotification (string title, string message, int timeInSecAfter, string notificationType) {
		Debug.Log("Notification scheduled in " + timeInSecAfter + " s: " + title + " / " + message + " (" + notificationType + ")");
		Scheduled.Add((title, message, timeInSecAfter, notificationType));
	}

	public static void StopAllStatusBarNotifications () {
		Debug.Log("Notifications stopped");
		Scheduled.Clear();
	}
}
