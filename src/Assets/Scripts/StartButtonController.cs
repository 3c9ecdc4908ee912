/*
 * Switches the game to the main screen when the player presses on this object. Each frame, Update
 * calls touchDetected. That method casts a ray through Camera.main from the mouse or the first
 * touch and compares the hit rigidbody's GameObject with this one by name.
 */
using UnityEngine;

public class StartButtonController : MonoBehaviour {

	public GameController gameController;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 touchedPos = Vector3.zero;

		if(touchDetected(ref touchedPos))
		{
			gameController.setGameState(GameController.GameState.MainScreen);
		}

	}

	private bool touchDetected(ref Vector3 touchPos)
	{
		
		RaycastHit hit = new RaycastHit();
		
		// Fallback ray pointing straight forward from the camera. It is used on other platforms or
		// when no touch is active.
		Ray tapRay = new Ray(Camera.main.transform.position, Vector3.forward);
		
		if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			float touch_x = Input.mousePosition.x;
			float touch_y = Input.mousePosition.y;
			
			{
				tapRay = Camera.main.ScreenPointToRay(new Vector3(touch_x, touch_y, 0));	
			}
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if(Input.touchCount > 0)
			{
				//Only checks first TouchPhase
				Vector3 tapTouch = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
	            
				tapRay = Camera.main.ScreenPointToRay(tapTouch);
			}
		}
		
		if (Physics.Raycast(tapRay, out hit, Mathf.Infinity))
		{
			// The match is by name only, so another object with the same name also counts.
			if(hit.rigidbody != null && hit.rigidbody.gameObject.name == this.transform.gameObject.name) 
			{
				touchPos = hit.point;
				// With a mouse, this returns true only on the frame the button goes down. On
				// mobile, it returns true on every frame a touch is held.
				if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
				{
					if(Input.GetMouseButtonDown(0))
						return true;
					else
						return false;
				}
				else
					return Input.touchCount > 0 || Input.GetMouseButtonDown(0);
			}
		}
		return false;
	}
}
