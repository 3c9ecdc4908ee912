/*
 * Spins a prize wheel on tap or click and grants a prize from the colour it stops on. A touch
 * while Ready calls startSpin, which sets a random speed and the Spinning state. Each Update then
 * slows and turns the wheel and samples its colour into COLOUR, clicking on each change. Once the
 * speed is spent, the state becomes Finished and a three-second timeout starts. When it ends, the
 * game returns to the main screen and COLOUR picks the prize.
 */
using UnityEngine;

public class JackPotWheelController : MonoBehaviour {
	
	public enum jackPotWheelState
	{
		Ready,
		Spinning,
		Finished
	}
	
	public GameController gameController;
	public Transform jackPotWheel;
	
	public string COLOUR = string.Empty;
	
	private float spinSpeed;
	public jackPotWheelState spinState = jackPotWheelState.Ready;
	private float _winTimeOut;
	
	public AudioClip audio_wheelClick;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 touchPos = Vector3.zero;
		
        if (touchDetected(ref touchPos) && spinState == jackPotWheelState.Ready)
        {
			startSpin();
		}
		
		// Speed is in degrees per second and falls by 15 each second, so a start of 200–300 spins
		// for about 13 to 20 seconds.
		if (spinSpeed > 0.25f)
		{
			gameController.characterController.playLookAtJackpotWheel();
			spinSpeed -= Time.deltaTime * 15f;
			jackPotWheel.Rotate(new Vector3(0,1,0), Time.deltaTime * spinSpeed,Space.World);
			
			// The 15-degree offset, wrapped into 0–360, splits the angle into twelve 30-degree
			// segments. For example, x = 100 gives 85, segment 2, ORANGE, and x = 5 gives 350,
			// segment 11, PURPLE. Segments 3 to 7 leave the colour empty, so no prize is given.
			float wheelAngle = jackPotWheel.localRotation.eulerAngles.x - 15;
			
			if(wheelAngle < 0f){ wheelAngle += 360f; }
			
			int segment = (int)wheelAngle/30;
			
			string tempColour = string.Empty;
			
			// Green
			if(segment == 0){ tempColour = "GREEN"; }
			// Purple
			if(segment == 1){ tempColour = "PURPLE"; }
			// Orange
			if(segment == 2){ tempColour = "ORANGE"; }
			// Green
			if(segment == 8){ tempColour = "GREEN"; }
			// Purple
			if(segment == 9){ tempColour = "PURPLE"; }
			// Orange
			if(segment == 10){ tempColour = "ORANGE"; }
			// Purple
			if(segment == 11){ tempColour = "PURPLE"; }
			
			// Play the sound effect
			if(tempColour != COLOUR){
				SFXController.PlayOneShot(this.audio_wheelClick);
			}
			COLOUR = tempColour;
		} else if (spinState == jackPotWheelState.Spinning){
			_winTimeOut = 3f;
			spinState = jackPotWheelState.Finished;
			gameController.characterController.playAfterJackPotWheel();
		}
		// Set-up the win state by checking for the colour
		else if (_winTimeOut > 0f)
		{
			// Dividing by timeScale turns frame time into real seconds, so the wait ignores
			// changes to the time scale.
			_winTimeOut -= Time.deltaTime / Time.timeScale;
			if (_winTimeOut <= 0f)
			{
				// We need to set back to the main screen
				gameController.setGameState(GameController.GameState.MainScreen);
				
				switch(COLOUR){
				case "ORANGE":
					FlurryController.LogEvent("Jackpot Wheel - Win", "type", "Jackpot Slot");
					
					gameController.setGameState(GameController.GameState.JackPotSlot);
					break;
				case "GREEN":
					FlurryController.LogEvent("Jackpot Wheel - Win", "type", "Mystery Box");
					
					gameController.bonusDropper.Spawn(CoinController.CoinType.MysteryBox);
					break;
				case "PURPLE":
					FlurryController.LogEvent("Jackpot Wheel - Win", "type", "Jackpot Box");
					
					gameController.setGameState(GameController.GameState.JackPotBox);
					break;
				}
			}
		}
	}
	
	public void startSpin(){
		spinSpeed = 200f + UnityEngine.Random.Range(0f, 100f);
		_winTimeOut = 0f;
		spinState = jackPotWheelState.Spinning;
	}
	
	// Touch Detection
    private bool touchDetected(ref Vector3 touchPos)
    {
        RaycastHit raycastHit = default(RaycastHit);
        Ray ray = new Ray(Camera.main.transform.position, Vector3.forward);
        if (Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.WindowsEditor || 
			Application.platform == RuntimePlatform.WindowsPlayer         
		)
        {
            float x = Input.mousePosition.x;
            float y = Input.mousePosition.y;
            ray = Camera.main.ScreenPointToRay(new Vector3(x, y, 0f));
        }
        else if (Application.platform == RuntimePlatform.Android ||
                 Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                Vector3 position = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f);
                ray = Camera.main.ScreenPointToRay(position);
            }
        }
		
        // The hit is matched by object name, not by reference. On desktop only the frame of the
        // mouse press counts; on mobile any frame with a touch over the wheel counts.
        if (Physics.Raycast(ray, out raycastHit, Mathf.Infinity) && raycastHit.rigidbody != null && raycastHit.rigidbody.gameObject.name == base.gameObject.name)
        {
            touchPos = raycastHit.point;
			if(Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.WindowsPlayer)
			{
				if(Input.GetMouseButtonDown(0))	{ return true; }
				else { return false; }
			}
            return Input.touchCount > 0 || Input.GetMouseButtonDown(0);
        }
        return false;
    }
}
