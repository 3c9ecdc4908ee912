/*
 * Keeps this object active on enable only when the Muneris callbacks report a video offer.
 */
using UnityEngine;

public class FreeCoinVideoButton : MonoBehaviour {

	void OnEnable() {
        if (MunerisCallBacks.Instance.HasVideoOffer()) {
            this.gameObject.SetActive (true);
        } else {
            this.gameObject.SetActive (false);
        }
    }
}
