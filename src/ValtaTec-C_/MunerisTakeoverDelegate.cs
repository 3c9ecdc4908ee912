/*
 * Takeover callback that always allows takeovers and logs request start, load, dismiss and
 * failure; its request-end handler is empty.
 */
using Muneris;
using Muneris.Takeover;
using UnityEngine;

public class MunerisTakeoverDelegate : IMunerisCallback , ITakeoverCallback {
	public MunerisTakeoverDelegate() {
	}

	/// <summary>
	/// Unconditional true, so this callback never blocks a takeover from showing.
	/// </summary>
	public bool ShouldShowTakeover() {
		return true;
	}

    public void OnTakeoverRequestStart(TakeoverEvent takeoverEvent) {
		Debug.Log ("Takeover request has started");
		//Show your ads loading widget here!
    }
	
	public void OnTakeoverLoaded(TakeoverEvent takeoverEvent) {
		Debug.Log ("Takeover has finished loading");
	}
	
	public void OnTakeoverDismiss (TakeoverEvent takeoverEvent) 
	{
		Debug.Log ("Takeover has been dismissed");
	}
	
	public void OnTakeoverFail (TakeoverEvent takeoverEvent, TakeoverException exception) 
	{
		Debug.LogError ("Takeover load has failed");
	}
	
	/// <summary>
	/// Nothing is logged when a request ends.
	/// </summary>
	public void OnTakeoveRequestEnd (TakeoverEvent takeoverEvent) 
	{
		//Hide your loading widget here!
	}
};
