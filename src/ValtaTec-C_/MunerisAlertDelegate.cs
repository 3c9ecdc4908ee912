/*
 * Passes the option chosen in a closed alert on to GameController.
 */
using Muneris;
using Muneris.Alert;

class MunerisAlertDelegate {

	public MunerisAlertDelegate() {
	}
	
	public void OnAlertClosed(string option) {
		GameController.IntrepretMunerisAlertOption(option);
	}
}
