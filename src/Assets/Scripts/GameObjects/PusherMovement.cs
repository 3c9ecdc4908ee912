/*
 * Slides the rigidbody back and forth along Z between retractedZ and extendedZ at moveSpeed per
 * second. Direction flips only after a step crosses a bound, so the pusher can overshoot by up to
 * one step.
 */
using UnityEngine;

public class PusherMovement : MonoBehaviour {
	public float extendedZ=0;
	public float retractedZ=0;
	public float moveSpeed=15;

	private bool _isExtending=true;

	void FixedUpdate () {
		float newZ = transform.position.z;
			if (_isExtending) {
				newZ += moveSpeed * Time.deltaTime;
				 
				if (newZ > extendedZ) {
					_isExtending = false;
				}
			} else {
				newZ -= moveSpeed * Time.deltaTime;
				if (newZ < retractedZ) {
					
					_isExtending = true;
				}
			}	
			rigidbody.MovePosition(new Vector3(transform.position.x, transform.position.y, newZ));
	
	}


		void LateUpdate () {

	}

}
