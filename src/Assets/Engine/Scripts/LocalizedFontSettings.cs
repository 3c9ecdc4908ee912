/*
 * On Awake, copies the inspector font list into a static language-to-font map; a repeated language
 * keeps its last font.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UILocalizedFont
{
	public string language;
	public UIFont font;
	
}

public class LocalizedFontSettings : MonoBehaviour {
	public List<UILocalizedFont> fonts;
	public static Dictionary<string, UIFont> Fonts = new Dictionary<string, UIFont>();
	
	void Awake()
	{
		foreach(UILocalizedFont lF in fonts)
			Fonts[lF.language] = lF.font;
	}
}
