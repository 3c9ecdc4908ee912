/*
 * Takeover callback that always allows takeovers to show and only logs each request, load, dismiss
 * and failure event; it carries no state.
 */
using System;
using Muneris;
using Muneris.BannerAd;
using Muneris.Takeover;
using UnityEngine;

public class MunerisOfferDelegate : IMunerisCallback , ITakeoverCallback {
	
	public MunerisOfferDelegate() {
	}

	/// <summary>
	/// Answers true unconditionally, so this callback holds back no takeover.
	/// </summary>
	public bool ShouldShowTakeover() {
		//Hide your loading widget here!
		return true;
	}

	public void OnMessagesFailed(String error) {
		Debug.LogError (error);
	}

    public void OnTakeoverRequestStart(TakeoverEvent takeoverEvent) {
		Debug.LogError ("Takeover request has started");
		//Show your ads loading widget here!
    }

	public void OnTakeoverLoaded(TakeoverEvent takeoverEvent) {
		Debug.Log ("Takeover has finished loading");
	}
	
	public void OnTakeoverDismiss (TakeoverEvent takeoverEvent) 
	{
		Debug.Log ("Takeover has been dismissed");
	}
	
	/// <summary>
	/// The exception is not inspected; only a fixed message is logged.
	/// </summary>
	public void OnTakeoverFail (TakeoverEvent takeoverEvent, TakeoverException exception) 
	{
		Debug.LogError ("Takeover load has failed");
	}
	
	public void OnTakeoveRequestEnd (TakeoverEvent takeoverEvent) 
	{
		Debug.LogError ("Takeover request has ended");
	}
}
