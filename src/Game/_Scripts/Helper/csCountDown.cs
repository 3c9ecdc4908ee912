/*
 * Each frame works out the time left until a fixed launch date on the local clock and splits it
 * into days, hours, minutes and seconds. OnGUI draws this text centred on the screen.
 */
using UnityEngine;
using System;

public class csCountDown : MonoBehaviour
{
	public const long TicksPerDay 		= TimeSpan.TicksPerDay;
    public const long TicksPerHour		= TimeSpan.TicksPerHour;
    public const long TicksPerMinute	= TimeSpan.TicksPerMinute;
    public const long TicksPerSecond	= TimeSpan.TicksPerSecond;
	public const long TicksPerMillSec	= TimeSpan.TicksPerMillisecond;
	private string countDown = string.Empty;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		DateTime launchDate		= new DateTime(2013, 1, 1);
		DateTime Now = DateTime.Now;
		
		
		long time = launchDate.Ticks - Now.Ticks;
		// The long division already truncates toward zero before Math.Floor runs. For example,
		// 90,061 seconds left gives 1 day, 1 hour, 1 minute and 1 second; past the date, the parts
		// come out zero or negative.
		long day = (long)Math.Floor((double)(time / TicksPerDay));
		time -= day * TicksPerDay;
		
		long hour = (long)Math.Floor((double)(time / TicksPerHour));
		time -= hour * TicksPerHour;
		
		long minute = (long)Math.Floor((double)(time / TicksPerMinute));
		time -= minute * TicksPerMinute;
		
		long second = (long)Math.Floor((double)(time / TicksPerSecond));
		time -= second * TicksPerSecond;
		
		countDown = string.Format("{0} Days, {1} Hours, {2} Minutes, {3} Seconds til launch.", day, hour, minute, second);





	}
	void OnGUI()
	{
		GUIStyle style = GUI.skin.GetStyle("Label");
		style.alignment = TextAnchor.MiddleCenter;
		
		
		GUI.Label(new Rect(((Screen.width / 2) - (200 / 2f)), (int)((Screen.height / 2) - (100 / 2f)), 200, 100), countDown, style);
	}
}
