/*
 * Static DateTime helpers that use local time. GetRemainingTime floors the seconds left until a
 * target, so 2.7 s left gives 2 and 0.3 s past gives -1. GetSecSince1970 counts seconds since the
 * Unix epoch.
 */
using System;
using UnityEngine;

public class TimeManager : MonoBehaviour {
	public TimeManager ()
	{
	}

	public static float GetRemainingTime(DateTime targetTime)
	{ 
		float remainingSec = (int)Mathf.Floor((float)(targetTime - DateTime.Now).TotalSeconds);
		return(remainingSec);
	}

	public static DateTime GetTargetDateTime(int secFromNow)
	{
		return DateTime.Now.Add(new TimeSpan(0,0,0,secFromNow));
	}

	
	public static double GetSecSince1970(DateTime targetTime)
	{
		return ((targetTime - new System.DateTime(1970, 1, 1)).TotalSeconds);
	}
	
	public static DateTime GetCurrentDateTime()
	{
		return DateTime.Now;
	}
}
