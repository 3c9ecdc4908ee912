/*
 * Holds one queued pop-up request: its type plus an optional sprite name, atlas and stamp count.
 * The shorter constructors chain to the four-argument one and default to an empty sprite name, a
 * null atlas and zero stamps.
 */
using UnityEngine;

public class EventPopUpClass {

	public EventPopUpType eventPopUpType;
	public string spriteName;
	public UIAtlas atlas;
	public int ownedStamp;

	public EventPopUpClass (EventPopUpType ept)
		: this (ept, string.Empty, null, 0)
	{
	}

	public EventPopUpClass (EventPopUpType ept, int ownedStamp)
		: this (ept, string.Empty, null, ownedStamp)
	{
	}

	public EventPopUpClass(EventPopUpType ept, string spriteName)
		: this(ept, spriteName, null, 0)
	{
	}

	public EventPopUpClass(EventPopUpType ept, string spriteName, UIAtlas atlas)
		: this(ept, spriteName, atlas, 0)
	{
	}

	public EventPopUpClass(EventPopUpType ept, string spriteName, UIAtlas atlas, int ownedStamp)
	{
		this.eventPopUpType = ept;
		this.spriteName = spriteName;
		this.atlas = atlas;
		this.ownedStamp = ownedStamp;
	}
}
