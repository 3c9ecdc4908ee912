/*
 * Shows a localized quit confirmation through one scene instance and reports the choice through
 * OnClickedQuitApp, true for Yes and false for No. Opening activates root and plays the scale and
 * color tweens forward. Closing plays them back and clears _InQuitDialog. Root is only deactivated
 * when finishScaling is later called while the dialog is closed.
 */
using UnityEngine;

public class QuitGameDialogController : MonoBehaviour
{
	public static System.Action<bool> OnClickedQuitApp;

	public GameObject root;
	public UILabel uiL_Title;
	public UILabel uiL_Desc;
	public UILabel uiL_Yes;
	public UILabel uiL_No;
	private static QuitGameDialogController _Instance;
	private bool _InQuitDialog;
	public TweenScale ts_root;
	public TweenColor tc_root;
	
	//==================================================================
	//==============             ENGINE            =====================
	//==================================================================
	void Awake()
	{
		// Later duplicates destroy themselves, so _Instance, which every static method uses, stays
		// the first instance.
		if(FindObjectsOfType(typeof(QuitGameDialogController)).Length > 1)
		{
			Debug.LogWarning("More than 1 QuitGameDialogController");
			DestroyImmediate(gameObject);
			return;
		}
		_Instance = this;
	}

	private void enableDialog(bool b)
	{
		root.SetActiveRecursively(b);
	}

	//==================================================================
	//==============             PUBLIC            =====================
	//==================================================================
	public static void OpenQuitDialog()
	{
		_Instance.openQuitDialog();
	}

	public static void CloseQuitDialog()
	{
		_Instance.closeQuitDialog();
	}
	
	//==================================================================
	//==============             ACTIONS           =====================
	//==================================================================
	
	private void updateQuitDialog()
	{
		Localization loc = Localization.instance;
		
		uiL_Title.text = loc.Get("Quit Game");
		uiL_Desc.text = loc.Get("Come back to collect your coins!");
		uiL_Yes.text = loc.Get("Quit");
		uiL_No.text = loc.Get("Not Yet");
	}
	
	private void openQuitDialog()
	{
		enableDialog(true);
		ts_root.Play(true);
		tc_root.Play(true);
		updateQuitDialog();
		_InQuitDialog = true;
	}
	
	private void closeQuitDialog()
	{
		ts_root.Play(false);
		tc_root.Play(false);
		// Clearing the flag here, before the tweens end, is what lets finishScaling deactivate
		// root; a finishScaling call while open leaves it visible.
		_InQuitDialog = false; 
	}

	public static bool IsInQuitDialog()
	{
		return _Instance._InQuitDialog;	
	}
	
	public void finishScaling()
	{
		if(!_InQuitDialog)
		{
			enableDialog(false);
		}
	}

	//==================================================================
	//==============             BTN               =====================
	//==================================================================
	
	public void clickBtn(QuitGameDialogBtnType qgdbt)
	{
		switch(qgdbt)
		{
		case QuitGameDialogBtnType.Yes:
			closeQuitDialog();

			// The dialog starts closing before subscribers hear the choice, and the null check
			// skips the call when no handler is attached.
			if(OnClickedQuitApp != null)
			{
				OnClickedQuitApp(true);	
			}
			
			break;
		case QuitGameDialogBtnType.No:
			Debug.Log("Quit cancelled.");
			closeQuitDialog();

			if(OnClickedQuitApp != null)
			{
				OnClickedQuitApp(false);	
			}
			
			break;
		}
	}
	
}
