/*
 * Sends named events through Muneris AppEvents, optionally with a single key and value packed into
 * a Hashtable.
 */
using UnityEngine;
using System.Collections;

public class FlurryController
{
	public static void LogEvent(string eventName)
	{
		Muneris.AppEvent.AppEvents.Report(eventName);
	}

	public static void LogEvent(string eventName, string key, string param)
	{
		System.Collections.Hashtable _params = new System.Collections.Hashtable();
		_params.Add(key, param);
		Muneris.AppEvent.AppEvents.Report(eventName, _params);
	}
}
