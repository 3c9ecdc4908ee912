/*
 * Animates a one-reel slot by scrolling its material texture for spinTime seconds, then snaps the
 * reel to the tile of a result chosen by the caller and pays out. StartSpin fixes the result and
 * starts the spin. Update calls Spin each frame while spinning. When Spin stops the reel, it arms
 * a 2-second delay, after which Update returns the game to the main screen and starts the coin
 * shower for that result. A jackpot also resets gameController.accumulatedJackPot and shows a
 * pop-up 3 seconds later.
 */
using System.Collections;
using UnityEngine;

public class SlotWheelJackPot : MonoBehaviour
{
    public enum SlotState
	{
		Spinning,
		Stopped
	}

    public enum SlotValue
	{
		Win100,
		Win200,
        Win300,
        Win500,
		WinJackPot
	}

	public GameController gameController;
    public AudioClip audio_slotStop;

	private SlotState _slotState = SlotState.Stopped;
    private SlotValue _slotValue;

    public float spinTime = 5.0f;
    private float _currentSpinTime;
	/// <summary>
	/// Each of the five SlotValue tiles covers one fifth of the texture height.
	/// </summary>
	private float _tileFactor = 0.2f;

    private SlotValue _target;
    private float _winTimeOut;

    public SlotValue slotValue
	{
		get { return _slotValue; }
	}

    /// <summary>
    /// True while a spin is running. _currentSpinTime has dropped to zero or below once it stops.
    /// </summary>
    public bool Spinning
    {
        get { return _currentSpinTime > 0.0f; }
    }

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        switch (_slotState)
        {
            case SlotState.Spinning:
                Spin();
                break;
            case SlotState.Stopped:
                break;
        }

        if (_winTimeOut > 0.0f)
        {
            // Dividing by Time.timeScale undoes the scaling of deltaTime, so the delay runs in
            // real time. At timeScale 0.5, a scaled step of 0.01 s counts as 0.02 s.
            _winTimeOut -= Time.deltaTime / Time.timeScale;
            if (_winTimeOut <= 0.0f)
            {
                gameController.setGameState(GameController.GameState.MainScreen);
                switch(_target)
                {
                    case SlotValue.Win100:
                        gameController.bonusDropper.Shower(100);
                        FlurryController.LogEvent("Jackpot Slot - Win", "type", "Shower 100");
                        break;
                    case SlotValue.Win200:
                        gameController.bonusDropper.Shower(200);
                        FlurryController.LogEvent("Jackpot Slot - Win", "type", "Shower 200");
                        break;
                    case SlotValue.Win300:
                        gameController.bonusDropper.Shower(300);
                        FlurryController.LogEvent("Jackpot Slot - Win", "type", "Shower 300");
                        break;
                    case SlotValue.Win500:
                        gameController.bonusDropper.Shower(500);
                        FlurryController.LogEvent("Jackpot Slot - Win", "type", "Shower 500");
                        break;
                    case SlotValue.WinJackPot:
                        FlurryController.LogEvent("Jackpot Slot - Win", "type", "Jackpot");
                        gameController.bonusDropper.Shower(1000);
                        gameController.accumulatedJackPot = 1000;
                        StartCoroutine(showJackpotEffect());
                        break;
                }
            }
        }
	}


    private IEnumerator showJackpotEffect()
    {
        // WaitForSeconds uses scaled time, so this delay stretches when timeScale is below 1.
        yield return new WaitForSeconds(3.0f);
        EventPopUpController.ShowEventPopUp(new EventPopUpClass(EventPopUpType.Jackpot));
    }

    /// <summary>
    /// Start the spin.
    /// </summary>
    /// <param name="targetValue">Target value.</param>
	public void StartSpin(SlotValue targetValue)
	{
		_currentSpinTime = spinTime;
		_slotValue = targetValue;
		_slotState = SlotState.Spinning;
        _target = targetValue;
	}

    /// <summary>
    /// Spin this instance every update call
    /// </summary>	
	private void Spin()
	{
		Vector2 offset = renderer.material.GetTextureOffset("_MainTex");
		// Scrolls half a texture height per second while spinning.
		offset.y += Time.deltaTime * 0.5f;
		if(offset.y <= -1.0f)
		{
			offset.y = 0.0f;
		}
		renderer.material.SetTextureOffset("_MainTex", offset);	

		_currentSpinTime -= Time.deltaTime;
		if(_currentSpinTime <= 0.0f)
		{
			_slotState = SlotState.Stopped;
            SFXController.PlayOneShot(audio_slotStop);
			offset = renderer.material.GetTextureOffset("_MainTex");
			// Snaps to the result's tile with offset = 1 - (index + 1) * 0.2. Win100 (index 0)
			// gives 0.8, Win300 (index 2) gives 0.4, and WinJackPot (index 4) gives 0.
			offset.y = 1.0f - (((int)_slotValue + 1) * _tileFactor);
			renderer.material.SetTextureOffset("_MainTex", offset);	
            // Starts the payout delay that Update counts down. A jackpot gets a different
            // character reaction.
            _winTimeOut = 2;
            if(_target == SlotValue.WinJackPot)
            {
                gameController.characterController.playSuperHappy();
            }
            else
            {
                gameController.characterController.PlayHappy();
            }
		}
	}
}
