/*
 * Plays one-shot sound effects through one scene instance and keeps an on/off setting in
 * PlayerPrefs that defaults to on when unset. Enabling sets the source volume to 1 or 0 and saves
 * the flag. Toggling flips the saved flag, not the current volume, and IsSFXEnable reads only the
 * saved flag.
 */
using UnityEngine;
 
public class SFXController : MonoBehaviour {
	public AudioSource as_sfx;

	private static SFXController _Instance;
	
	void Awake()
	{
		if(FindObjectsOfType(typeof(SFXController)).Length > 1)
		{
			Debug.LogWarning("More than 1 SFXController");
			DestroyImmediate(gameObject);
			return;
		}
		_Instance = this;
	}
	
	public static void ToggeleSFX()
	{
		_Instance.toggleSFX();
	}
	
	public void toggleSFX()
	{
		enableSFX(!(PlayerPrefs.GetInt("EnableSFX", 1) == 1));
	}
	
    public static void PlayOneShot(AudioClip ac)
    {
        _Instance.playOneShot(ac);
    }
    
    private void playOneShot(AudioClip ac)
    {
		as_sfx.PlayOneShot(ac);
    }
    
    public static void EnableSFX(bool b)
    {
        _Instance.enableSFX(b);
    }
    
    private void enableSFX(bool b)
    {
		as_sfx.volume = b ? 1 : 0;
        PlayerPrefs.SetInt("EnableSFX", b ? 1 : 0);	
    }
    
    public static bool IsSFXEnable()
	{		
		if(PlayerPrefs.GetInt("EnableSFX", 1) == 1)
        {
			return true;
        }
		return false;
	}	
}
