/*
 * Deactivates this object whenever it is enabled while the device has no internet connection.
 */
using UnityEngine;


public class FreeCoinButtonEnable : MonoBehaviour {
    
	void OnEnable() {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            this.gameObject.SetActive (false);
        } else {
            this.gameObject.SetActive (true);
        }
    }
}
