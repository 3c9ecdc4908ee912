/*
 * Crossfades background music. Each frame it picks the clip for the current mode and fades the
 * playing source out before swapping to that clip. It then eases the volume back up toward 0.5.
 * Playback runs only after enableBGM(true).
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	public AudioClip music_Normal;
	public AudioClip music_Odie;
	public AudioClip music_Arlene;
	public AudioClip music_Orson;
	public AudioClip music_Jackpot;
	public AudioClip music_JackpotTapBox;
	public AudioClip music_JackpotSlot;

	public enum MusicMode{
		Normal,
		Odie,
		Arlene,
		Orson,
		Jackpot,
		JackpotTapBox,
		JackpotSlot,
	}

	public MusicMode musicMode ;

	public AudioSource as_BGM;

	private bool _canPlayBGM;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// _canPlayBGM starts false, so nothing happens each frame until enableBGM(true) is called.
		if (!_canPlayBGM) {
			return;
		}

		AudioClip targetAC = null;

		switch (musicMode) {
			case MusicMode.Normal: targetAC = music_Normal; break;
			case MusicMode.Odie: targetAC = music_Odie; break;
			case MusicMode.Arlene: targetAC = music_Arlene; break;
			case MusicMode.Orson: targetAC = music_Orson; break;
			case MusicMode.Jackpot: targetAC = music_Jackpot; break;
			case MusicMode.JackpotTapBox: targetAC = music_JackpotTapBox; break;
			case MusicMode.JackpotSlot: targetAC = music_JackpotSlot; break;
		}

		if (audio.clip != targetAC) {
			// Fade-out: Lerp with Time.deltaTime moves the volume a fraction of the gap each
			// frame. Once the volume drops to 0.05 or below, the new clip starts.
			if (audio.volume > 0.05f) {
				audio.volume = Mathf.Lerp (audio.volume, 0, Time.deltaTime);
			}else{
				audio.clip = targetAC;
				audio.Play ();
			}
		} else {
			audio.volume = Mathf.Lerp (audio.volume, 0.5f, Time.deltaTime);
			if( !audio.isPlaying ){
				audio.Play();

			}
		}

	}

	public void enableBGM(bool b){
		_canPlayBGM = b;
		if (b) {
			as_BGM.volume = 0.5f;
		} else {
			as_BGM.volume = 0f;
		}
	}
}
