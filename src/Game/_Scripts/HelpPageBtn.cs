/*
 * Forwards its button type to HelpPageController once per enable; later clicks are ignored until
 * the object is re-enabled.
 */
using UnityEngine;

public class HelpPageBtn : MonoBehaviour {

	public HelpPageController helpPageController;
	public HelpPageBtnType helpPageBtnType;
	
	bool _canClick = false;
	
	private void OnEnable() {
		_canClick = true;		
	}
	
	void OnClick()
	{
		if(_canClick == false)
		{
			return;
		}
		
        helpPageController.clicked(helpPageBtnType);
		
		
		_canClick = false;
	}
	
	
}
