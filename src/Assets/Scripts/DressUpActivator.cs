/*
 * Switches the game to dress-up when the player clicks or touches this object while on the main
 * screen with no overlay open. touchDetected builds a ray from the mouse or the first touch, casts
 * it, and accepts a hit on a rigidbody whose object has this object's name.
 */
using UnityEngine;

public class DressUpActivator : MonoBehaviour
{
	public GameController gameController;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 hitPoint = Vector3.zero;
		if (touchDetected (ref hitPoint)) {
			// Every check must pass, so any open tutorial, help page or pop-up blocks the switch
			// even when the touch hit this object.
			if (gameController.gameState == GameController.GameState.MainScreen && !TutorialController.IsInTutorial(false)
			    && !HelpPageController.IsInHelpPage ()  && !CrossPromoteViewController.IsCrossPromoting () 
				&& !PromotionViewController.IsPromotionPopUp()
			    && !OfflineRegenViewController.IsOfflineRegenPopUp ()) {
				gameController.setGameState(GameController.GameState.DressUp);
			}
		}
	}
	
	/// <summary>
	/// Returns true only for a ray hit on a rigidbody with the same object name as this one.
	/// touchPos is written only on such a hit.
	/// </summary>
	bool touchDetected(ref Vector3 touchPos)
	{
		RaycastHit hit;
		hit = new RaycastHit ();
		
		// Initialize ray as center of the screen
		Ray touchRay = new Ray (Camera.main.transform.position, Vector3.forward);
		
		// The editors and Windows builds aim with the mouse, iPhone and Android aim with touch 0,
		// and any other platform keeps the default ray from the camera along world forward.
		if (Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.WindowsPlayer)
		{
			var x = Input.mousePosition.x;
			var y = Input.mousePosition.y;
			touchRay = UnityEngine.Camera.main.ScreenPointToRay(new Vector3 (x, y, 0));
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer ||    
				 Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				Vector3 retriveTouch = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0.0f);
				touchRay = UnityEngine.Camera.main.ScreenPointToRay (retriveTouch);
			}
		}

		// Initialize max distance of the ray as infinity
		float distance = Mathf.Infinity;
		
		// Cast ray
		if (Physics.Raycast (touchRay, out hit, distance) && hit.rigidbody != null && hit.rigidbody.gameObject.name == gameObject.transform.gameObject.name) {
			touchPos = hit.point;
			
			if (Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.WindowsPlayer)
			{
				// On desktop a hit counts only on the frame the left button goes down, so hovering
				// over the object does nothing.
				if (Input.GetMouseButtonDown (0)) {
					return true;
				}
				return false;
			}
			
			// On mobile any touch in progress counts, so a held finger reports true on every
			// frame.
			return Input.touchCount > 0 || Input.GetMouseButtonDown(0);
		}
		
		return false;
	}
}
