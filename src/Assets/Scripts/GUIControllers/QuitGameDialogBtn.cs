/*
 * Forwards a click with this button's type to the quit dialog controller, at most once until the
 * button is enabled again.
 */
using UnityEngine;

public class QuitGameDialogBtn : MonoBehaviour {
	public QuitGameDialogController quitGameDialogController;
	public QuitGameDialogBtnType quitGameDialogBtnType;
	private bool _canClick;
	
	void OnEnable()
	{
		_canClick = true;
	}

	void OnClick()
	{
		if(!_canClick) { return; }
		
		quitGameDialogController.clickBtn(quitGameDialogBtnType);
		_canClick = false;
	}
}
