/*
 * Lets the player pick one jackpot box by tapping or clicking it. Each frame it casts a ray from
 * the main camera through the pointer, and when the ray hits a rigidbody whose object has this
 * box's name, it hands itself to BoxesController.awardBox.
 */
using UnityEngine;

public class BoxController : MonoBehaviour {

	public BoxesController boxesController;
	public GameObject specialEffect;
	public int jackPotAmount;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update() {
		if ( this.touchDetected() ) {
			boxesController.awardBox(this);
		}
	}
	
	bool touchDetected() {
		RaycastHit hit = new RaycastHit();
		// Default ray, used on platforms not listed below and on mobile when no finger is down.
		Ray ray = new Ray( Camera.main.transform.position, Vector3.forward );
		if ( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer ) {
			float mousePosX = Input.mousePosition.x;
			float mousePosY = Input.mousePosition.y;
			ray = Camera.main.ScreenPointToRay( new Vector3( mousePosX, mousePosY, 0 ) );
		} else if ( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android ) {
			if ( Input.touchCount > 0 ) {
				Vector3 touchPos = new Vector3( Input.GetTouch( 0 ).position.x, Input.GetTouch( 0 ).position.y, 0 );
				ray = Camera.main.ScreenPointToRay( touchPos );
			}
		}
		if ( Physics.Raycast( ray, out hit, Mathf.Infinity ) ) {
			// The hit is matched by object name rather than by object, so each box needs a
			// distinct name.
			if ( hit.rigidbody != null && hit.rigidbody.gameObject.name == transform.gameObject.name ) {
				if ( Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer ) {
					if ( Input.GetMouseButtonDown( 0 ) ) {
						return true;
					} else {
						return false;
					}
				} else { 
					// On touch platforms a held finger reports true every frame; awardBox ignores
					// every call after the first award.
					return Input.touchCount > 0 || Input.GetMouseButtonDown(0);
				}
			}
		}
		return false;
	}
	
}
