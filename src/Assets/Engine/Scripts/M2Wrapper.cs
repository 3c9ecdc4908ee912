/*
 * Loads advertising banners from the "envar" JSON string in Muneris.GetCargo() and downloads a
 * random banner's image. loadAdvBanner must run before a fetch. Until then, or when no valid
 * banner exists, getAdvBanner returns null and the fetch raises OnADTextureFetchedFailed. The
 * static methods forward to _Instance, which Awake sets, so the last instance to wake serves them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Muneris;

public class M2Wrapper : MonoBehaviour
{
	private static M2Wrapper _Instance;
	
	public const string KEY_BANNER_URL = "url";
	public const string KEY_BANNER_IMG_URL = "imgUrl";

	/// <summary>
	/// Each entry holds a click URL and an image URL under the KEY_ constants; the list is
	/// replaced, not appended to, on every load.
	/// </summary>
	List<Dictionary<string, string>> advBanner;

	public static event Action<string, Texture2D> OnADTextureFetchedSucceeded;
	public static event Action OnADTextureFetchedFailed;

	void Awake ()
	{	
		_Instance = this;
	}

	public static void GetAdvBannerTexture ()
	{
		_Instance.StartCoroutine(_Instance.getAdvBannerTexture());
	}

	public IEnumerator getAdvBannerTexture ()
	{
		Dictionary<string, string> banner = getAdvBanner();
		
		if(banner != null)
		{
			WWW www = new WWW(banner [KEY_BANNER_IMG_URL]);

			yield return www;
			// On success the event carries the banner's click URL with the downloaded texture; a
			// download error raises the failure event instead.
			if (www.error != null) {
				if (OnADTextureFetchedFailed != null)
					OnADTextureFetchedFailed ();
			} else {
				if (OnADTextureFetchedSucceeded != null)
					OnADTextureFetchedSucceeded (banner [KEY_BANNER_URL], www.texture);
			}
		}else{
			if (OnADTextureFetchedFailed != null)
				OnADTextureFetchedFailed ();
		}
	}

	public static Dictionary<string, string> GetAdvBanner ()
	{
		return _Instance.getAdvBanner();
	}

	public Dictionary<string, string> getAdvBanner ()
	{
		if(advBanner != null && advBanner.Count > 0)
		{
			// The integer Range excludes its maximum, so with 3 banners rad is 0, 1 or 2, each
			// equally likely.
			int rad = UnityEngine.Random.Range(0, advBanner.Count);
			return advBanner [rad];
		}else{
			return null;
		}

	}

	public static void LoadAdvBanner ()
	{
		_Instance.loadAdvBanner ();
	}

	public void loadAdvBanner()
	{
		Debug.Log("Load Banner....");
		string envarString = string.Empty;
		
		// Any exception here leaves envarString empty, so the list ends up empty and later fetches
		// fail.
		try
		{
			envarString = (string)Muneris.Muneris.GetCargo()["envar"];
		}
		catch(Exception e)
		{
			Debug.LogWarning("Fail to get Envar, " + e.Message);
		}
		
		advBanner = new List<Dictionary<string, string>>();
		
		if(envarString != null && envarString != string.Empty)
		{
			IDictionary envarDict = MiniJSON.jsonDecodeAsTable(envarString);
			
			foreach(string key in envarDict.Keys)
			{
				if(key == "advBanner")
				{
					IDictionary advBannerDict = (IDictionary)envarDict[key];
					
					Dictionary<string, string> bannerDirt = new Dictionary<string, string>();
					
					foreach(string _bId in advBannerDict.Keys)
					{
							if(advBannerDict[_bId] is IDictionary)
							{
								IDictionary _bDict = (IDictionary)advBannerDict[_bId];
								
								// Entries that lack either key, or are not dictionaries
								// themselves, are skipped.
								if(_bDict.Contains(KEY_BANNER_URL) && _bDict.Contains(KEY_BANNER_IMG_URL))
								{
									
									bannerDirt = new Dictionary<string, string>();
									
									bannerDirt.Add(KEY_BANNER_URL, (string)_bDict[KEY_BANNER_URL]);
									bannerDirt.Add(KEY_BANNER_IMG_URL, (string)_bDict[KEY_BANNER_IMG_URL]);
									
									advBanner.Add(bannerDirt);
									
									Debug.Log("add banner id " + _bId + " : " + (string)_bDict[KEY_BANNER_URL] + " : " + (string)_bDict[KEY_BANNER_IMG_URL]);
								}
								else
								{
									Debug.Log("Banner id(" + _bId + ") url or imgUrl is missing, check envar setting");
								}
							}
					}
				}
			}
		}
	}
}
