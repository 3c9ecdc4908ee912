/*
 * Handles clicks on UI buttons, each set up in the scene with one ButtonAction and, for inventory
 * buttons, an InventoryButtonType. OnClick first runs the offer and return-to-game actions
 * unconditionally. It then stops if a pop-up, tutorial, help page or transition is showing, and
 * otherwise routes the action to GameController, its sub-controllers or the app-event reporter.
 * After an inventory item is used, refreshUI rewrites the button's quantity label from PlayerData.
 */
using UnityEngine;
using Muneris.AppEvent;
public class ButtonController : MonoBehaviour {

	/// <summary>
	/// Unity stores enum fields by their integer value, so inserting or reordering members shifts
	/// the action already chosen on existing buttons; the same holds for InventoryButtonType.
	/// </summary>
	public enum ButtonAction {
		UseInventoryItem,
		ShowMissions,
		ShowDolls,
		ShowStore,
		ShowCollections,
		ShowStamps,
		ShowDressUp,
		ButtonController,
		ReturnMainGame,
		Puzzle_Sell,
		Puzzle_ScrollLeft,
		Puzzle_ScrollRight,
		Costume_ScrollLeft,
		Costume_ScrollRight,
		Stamp_ScrollLeft,
		Stamp_ScrollRight,
		ShowChestPanel,
		HideChestPanel,
		ToggleBGM,
		ShowOptions,
		ToggleSFX,
		HelpPage,
		Support,
		PrivacyPolicy,
		Notification,
		CrossPromotion,
		OfferWall,
		OfferVideo
	}
	
	public enum InventoryButtonType {
		Wall1,
		Wall3,
		Spare1,
		Spare3,
		JPN,
		Puzzle5,
		Puzzle15
	}
	
	public ButtonAction buttonAction;
	public InventoryButtonType inventoryItem;
	public UILabel quantityLabel;
	
	public GameController gameController;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick () {

		// These three actions run before the blocking checks below, so they still work while a
		// dialog or tutorial is open.
		switch( this.buttonAction ) {
		case ButtonAction.OfferWall:
			Debug.Log("MunerisCallBacks.Instance.ShowOfferWall();");
			MunerisCallBacks.Instance.ShowOfferWall();
			break;
		case ButtonAction.OfferVideo:
			Debug.Log("MunerisCallBacks.Instance.ShowBottomMunerisOfferAd();");
			MunerisCallBacks.Instance.ShowBottomMunerisOfferAd();
			break;
		case ButtonAction.ReturnMainGame:
			gameController.setGameState( GameController.GameState.MainScreen );
			break;
		default:
			break;
		}

		// Each check returns early, so a button under an overlay does nothing; only the actions
		// handled above get through.
		if (QuitGameDialogController.IsInQuitDialog ())
						return;
		if ( EventPopUpController.IsInTransitioning () ) {
			return;
		}
		if ( TutorialController.IsInTutorial( true ) ) {
			return;
		}
		if ( RatingViewController.IsRatingPopUp() ) {
			return;
		}
		if(CrossPromoteViewController.IsCrossPromoting())
		{
			return;
		}
		
		if ( HelpPageController.IsInHelpPage() ) {
			return;
		}

		if(PromotionViewController.IsPromotionPopUp()){
			return;
		}
		if(OfflineRegenViewController.IsOfflineRegenPopUp())
		{
			return;
		}
		
		// ReturnMainGame, OfferWall and OfferVideo were handled above and have no case here.
		switch( this.buttonAction ) {
		case ButtonAction.ShowCollections:
			gameController.setGameState( GameController.GameState.Collections );
			break;
		case ButtonAction.ShowMissions:
			gameController.setGameState( GameController.GameState.Missions );
			break;
		case ButtonAction.ShowDolls:
			gameController.setGameState( GameController.GameState.Dolls );
			break;
		case ButtonAction.ShowStore:
			gameController.setGameState( GameController.GameState.Store );
			break;
		case ButtonAction.ShowStamps:
			gameController.setGameState( GameController.GameState.Stamps );
			break;
		case ButtonAction.ShowOptions:
			gameController.setGameState( GameController.GameState.Options );
			break;
		case ButtonAction.ShowDressUp:
			gameController.setGameState( GameController.GameState.DressUp );
			break;
		case ButtonAction.UseInventoryItem:
			// Refreshed straight after use so the shown count matches PlayerData.
			gameController.inventoryController.usePowerUp( this.inventoryItem );
			refreshUI();
			break;
		case ButtonAction.Puzzle_ScrollLeft:
			gameController.puzzleController.DisplayedPuzzleIndex--;
			break;
		case ButtonAction.Puzzle_ScrollRight:
			gameController.puzzleController.DisplayedPuzzleIndex++;
			break;
		case ButtonAction.Puzzle_Sell:
			gameController.puzzleController.sellPuzzle();
			break;
		case ButtonAction.Costume_ScrollRight:
			gameController.costumes.ScrollRight();
			break;
		case ButtonAction.Costume_ScrollLeft:
			gameController.costumes.ScrollLeft();
			break;
		case ButtonAction.Stamp_ScrollLeft:
			gameController.stamps.scrollCostumeLeft();
			break;
		case ButtonAction.Stamp_ScrollRight:
			gameController.stamps.scrollCostumeRight();
			break;
		case ButtonAction.ShowChestPanel:
			gameController.enableSubPanel( true );
			break;
		case ButtonAction.HideChestPanel:
			gameController.enableSubPanel( false );
			break;
		case ButtonAction.ToggleBGM:
			gameController.toggleBGM();
			break;
		case ButtonAction.ToggleSFX:
			gameController.toggleSFX();
			break;
		case ButtonAction.HelpPage:
			HelpPageController.OpenHelpPage();
			break;
		case ButtonAction.Support:
			Debug.Log("Calling customer support");
			// Support and CrossPromotion only report a named app event; what follows is left to
			// the AppEvents handlers.
			AppEvents.Report("customersupport");
			break;
		case ButtonAction.PrivacyPolicy:
			Application.OpenURL(AppConfigController.GetCurrentAppConfig().privacyPolicyLink);
			break;
		case ButtonAction.Notification:
			gameController.toggleNotification();
			break;
		case ButtonAction.CrossPromotion:
			AppEvents.Report("moreapps");
			break;
		}
	}
	
	/// <summary>
	/// Only Wall1, Spare1 and JPN map to a count, so other inventory types keep their current text.
	/// D2 pads to two digits, e.g. 7 shows as 07.
	/// </summary>
	void refreshUI() {
		if ( quantityLabel != null ) {
			if ( buttonAction == ButtonAction.UseInventoryItem ) {
				switch( this.inventoryItem ) {
				case InventoryButtonType.Wall1:
					quantityLabel.text = PlayerData.powerUpCount_Wall_1Min.ToString( "D2" );
					break;
				case InventoryButtonType.Spare1:
					quantityLabel.text = PlayerData.powerUpCount_Spare_1Min.ToString( "D2" );
					break;
				case InventoryButtonType.JPN:
					quantityLabel.text = PlayerData.powerUpCount_JackPotNumber.ToString( "D2" );
					break;
				}
			}
		}
	}
}
