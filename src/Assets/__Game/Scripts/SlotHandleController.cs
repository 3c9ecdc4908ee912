/*
 * Lever for the jackpot wheel. When it is clicked or touched while idle, it plays a sound and
 * starts slotWheel spinning toward a randomly weighted prize, then animates the handle down and
 * back up. _handleState goes from 0 (idle) to 1 (pulling), 2 (returning) and 3 (done). This class
 * never sets it back to 0, so another pull needs it reset from outside.
 */
using UnityEngine;

public class SlotHandleController : MonoBehaviour {
	public SlotWheelJackPot slotWheel = null;
	public int _handleState = 0;
	float _handleTimeOut = 0f;
	public AudioClip audio_slotSpin;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (touchDetected()) {
			if (_handleState == 0) {
				SFXController.PlayOneShot(audio_slotSpin);
				_handleState = 1;
				_handleTimeOut = 1f;
				// Random.value lies in [0,1], giving Win100 50%, Win200 25%, Win300 10%, Win500
				// 10% and WinJackPot 5%.
				float rnd = Random.value;
				
				if (rnd <= 0.5f) {
					slotWheel.StartSpin(SlotWheelJackPot.SlotValue.Win100);
				} else if (rnd <= 0.75f) {
					slotWheel.StartSpin(SlotWheelJackPot.SlotValue.Win200);
				} else if (rnd <= 0.85f) {
					slotWheel.StartSpin(SlotWheelJackPot.SlotValue.Win300);
				} else if (rnd <= 0.95f) {
					slotWheel.StartSpin(SlotWheelJackPot.SlotValue.Win500);
				} else {
					slotWheel.StartSpin(SlotWheelJackPot.SlotValue.WinJackPot);
				}
			}
		}
		
		if (_handleState == 1) {
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(90,0,0), Time.deltaTime * 5f);
			// Dividing by timeScale makes the countdown follow unscaled time, and the extra *2
			// makes this phase last about half a second.
			_handleTimeOut -= Time.deltaTime/Time.timeScale*2;
			
			if (_handleTimeOut <= 0) {
				_handleState = 2;
				_handleTimeOut = 1f;
			}
		}

		if (_handleState == 2) {
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,0,0), Time.deltaTime);
			// Returning takes about one unscaled second. The lerp eases toward upright, so the
			// handle may not fully reach 0 degrees before the state ends.
			_handleTimeOut -= Time.deltaTime/Time.timeScale;
			
			if (_handleTimeOut <= 0) {
				_handleState = 3;
				_handleTimeOut = 0f;
			}	
		}
	}

	bool touchDetected() {
		RaycastHit m_hit = new RaycastHit();
		// Fallback ray from the camera along world forward, used when no mouse or touch position
		// applies.
		Ray m_ray = new Ray(Camera.main.transform.position, Vector3.forward);
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
			
            float mousePositionX = Input.mousePosition.x;
            float mousePositionY = Input.mousePosition.y;
            m_ray = Camera.main.ScreenPointToRay(new Vector3(mousePositionX, mousePositionY, 0));
        } else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			if (Input.touchCount > 0){
				Vector3 touchPosition = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
				m_ray = Camera.main.ScreenPointToRay(touchPosition);
			}
        }
		
		if (Physics.Raycast(m_ray, out m_hit, Mathf.Infinity) && m_hit.rigidbody != null) {
			// Matches by object name, not by reference, so any rigidbody whose object has the same
			// name also counts.
			if (m_hit.rigidbody.gameObject.name == transform.gameObject.name) {
				if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
					if (Input.GetMouseButtonDown(0)) {
						return true;
					}
					return false;
				} else {
					// On mobile this is true on every frame a touch is held, not only when the
					// touch starts; Update's state check is what prevents repeated pulls.
					return Input.touchCount > 0 || Input.GetMouseButtonDown(0);
				}
			}
		}
		return false;
	}
}
