// Stand-in for NGUI (UI toolkit) Localization: Resources/<language>.txt lines "key = value"; a missing key is itself.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour {
	static Localization mInst;
	Dictionary<string, string> mDict = new Dictionary<string, string>();
	string mLanguage;

	public static Localization instance {
		get {
			if (mInst == null) {
				mInst = FindObjectOfType<Localization>();
				if (mInst == null) {
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<Localization>();
				}
			}
			return mInst;
		}
	}

	void Awake () {
		if (mInst == null) mInst = this;
	}

	public string currentLanguage {
		get { return mLanguage; }
		set {
			if (mLanguage == value) return;
			mLanguage = value;
			mDict.Clear();
			TextAsset asset = Resources.Load(value) as TextAsset;
			if (asset == null) {
				Debug.LogWarning("Localization: no Resources/" + value + ".txt; keys stand for themselves");
				return;
			}
			foreach (string line in asset.text.Split('\n')) {
				int i = line.IndexOf('=');
				if (i > 0) mDict[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim().Replace("\\n", "\n");
			}
		}
	}

	public string Get (string key) {
		string v;
		return key != null && mDict.TryGetValue(key, out v) ? v : key;
	}
}
