/*
 * Logs, then reports a "customersupport" app event when called.
 */
using UnityEngine;

public class CustomerSupport : MonoBehaviour {

	public void CallCustomerSupport() {
		Debug.Log("CallCustomerSupport");
		Muneris.AppEvent.AppEvents.Report("customersupport");
	}
}
