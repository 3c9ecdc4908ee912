using UnityEngine;

public class EventPopUpClass {

	public EventPopUpType eventPopUpType;
	public string spriteName;
	public UIAtlas atlasName;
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

	public EventPopUpClass(EventPopUpType ept, string spriteName, UIAtlas atlasName)
		: this(ept, spriteName, atlasName, 0)
	{
	}

	public EventPopUpClass(EventPopUpType ept, string spriteName, UIAtlas atlasName, int ownedStamp)
	{
		this.eventPopUpType = ept;
		this.spriteName = spriteName;
		this.atlasName = atlasName;
		this.ownedStamp = ownedStamp;
	}
}
