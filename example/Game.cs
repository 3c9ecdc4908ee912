// The example's part of Unity: builds the game's scene in code (as the editor's scene file held it), runs its
// frames with the engine stand-in and takes the player's typed commands (shared/scene.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the whole scene in code through Build, which the constructor hands to Host.LoadScene,
/// then takes typed command lines in Do. Each command acts on the scene (a tap, an OnClick message,
/// a simulated fall into a coin killer, a key, pause, a message) and most then call Host.Frame.
/// Show and TableItems read the scene back as text. Shared state is gc (the GameController wired in
/// Build), coins (the table container), popups (roots that Show reports when active) and prefabs
/// (one holder per coin type). Build must have run before anything reads gc or coins, and once
/// Close sets Ended, Do answers every line with an empty string.
/// </summary>
public class Game {

	/// <summary>
	/// Tutorials makes one inactive root and one TutorialSet per name, in this order; names also in
	/// ManualTutorials get autoClose false and all others true, so "GiantCoin" closes itself while
	/// "Stamp" does not.
	/// </summary>
	static readonly string[] TutorialNames = { "TapToDropCoin", "Missions", "Costume", "Stamp", "ExtendPusher", "GiantCoin",
		"CoinShower", "SpeedPusher", "WallsUP", "WallsUPItem", "Pizza", "Doll", "Puzzle", "MysteryBox", "JellyBean" };
	static readonly string[] ManualTutorials = { "TapToDropCoin", "Missions", "Costume", "Stamp" };

	/// <summary>
	/// Fill adds one of these components only when a field's type is exactly one of them;
	/// GameObject, Transform and UITweener fields are handled separately, and any other type stays
	/// unset.
	/// </summary>
	static readonly Type[] Widgets = { typeof (UILabel), typeof (UISprite), typeof (UISlicedSprite), typeof (UITexture), typeof (UISlider) };

	/// <summary>
	/// Set only by Close; while true, Do returns an empty string for any line.
	/// </summary>
	public bool Ended;
	/// <summary>
	/// Assigned in Build; OnScreen, Show, Button, Character and ShopButton all read it, so none of
	/// them works before Build has run.
	/// </summary>
	public GameController gc;
	/// <summary>
	/// The "COINS" container: each direct child is one item holder, and Push and TableItems walk
	/// the children in child order.
	/// </summary>
	GameObject coins;
	/// <summary>
	/// Cleared at the start of Build and filled by Root, EventPopUp and Tutorials; Show lists each
	/// entry that is active in the hierarchy.
	/// </summary>
	readonly List<GameObject> popups = new List<GameObject> ();
	/// <summary>
	/// One holder per CoinType, made by CoinPrefab; StartItem and the droppers take their items
	/// from here, and Build fills every enum value before any lookup.
	/// </summary>
	readonly Dictionary<CoinController.CoinType, GameObject> prefabs = new Dictionary<CoinController.CoinType, GameObject> ();

	public Game (string prefsPath) {
		// The prefs path is set before LoadScene, so the path is already in place when the scene
		// is built.
		Host.PlayerPrefsPath = prefsPath;
		Host.LoadScene (this.Build);
		// Host.Frame is called once after loading, before any command reaches Do.
		Host.Frame ();
	}

	#region Commands

	/// <summary>
	/// Splitting drops empty entries, so "tap  X" reads the same as "tap X". The result is an empty
	/// string on success and a message on refusal. After any handled command except show, which
	/// returns early, a pending Host.QuitRequested leads to Close.
	/// </summary>
	public string Do (string line) {
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank line, or any line after Close, does nothing; this check comes before the
		// argument count.
		if (w.Length == 0 || this.Ended) {
			return string.Empty;
		}
		// the words each command needs after its name
		int needed = w[0] == "message" ? 2 : new[] { "wait", "tap", "click", "push", "key" }.Contains (w[0]) ? 1 : 0;
		// needed counts the words after the command name. "tap" alone has 1 word, and 1 <= 1 gives
		// "tap needs 1 argument"; "message credits" has 2 words, and 2 <= 2 gives "message needs 2
		// arguments".
		if (w.Length <= needed) {
			return w[0] + " needs " + needed + (needed == 1 ? " argument" : " arguments");
		}
		switch (w[0]) {
		case "wait":
			// The invariant culture makes "0.5" parse the same in every locale; text that is not a
			// number makes float.Parse throw.
			Host.Run (float.Parse (w[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "tap":
			// The reply says "no active object" because GameObject.Find returns only active
			// objects, so inactive popup roots cannot be tapped.
			GameObject tapped = GameObject.Find (w[1]);
			if (tapped == null) {
				return "no active object " + w[1];
			}
			// Found but not on screen: a jackpot or title object is refused outside its own game
			// state.
			if (!this.OnScreen (w[1])) {
				return w[1] + " is not on the screen";
			}
			Host.Tap (tapped);
			Host.Frame ();
			break;
		case "click":
			GameObject button = GameObject.Find (w[1]);
			if (button == null) {
				return "no active object " + w[1];
			}
			// Unlike tap, click does no on-screen check, and DontRequireReceiver lets an object
			// without an OnClick handler pass silently.
			button.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
			Host.Frame ();
			break;
		case "push":
			// Syntax is "push <killer> [type] [count]", so a count needs a type before it. "push
			// COLLECTOR Coin_1 3" runs Push three times, each with its own frame. The first
			// refusal is returned at once, and earlier pushes stay done.
			int count = w.Length > 3 ? int.Parse (w[3]) : 1;
			for (int i = 0; i < count; i++) {
				string refused = this.Push (w[1], w.Length > 2 ? w[2] : null);
				if (refused != null) {
					return refused;
				}
			}
			break;
		case "key":
			// Enum.Parse takes the KeyCode name and throws ArgumentException on a name it does not
			// know.
			Host.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), w[1]));
			Host.Frame ();
			break;
		case "pause":
			// Pausing drops focus before it pauses; resume undoes the two in the reverse order.
			Host.Focus (false);
			Host.Pause (true);
			Host.Frame ();
			break;
		case "resume":
			Host.Pause (false);
			Host.Focus (true);
			Host.Frame ();
			break;
		case "quit":
			Application.Quit ();
			break;
		case "message":
			// Syntax is "message <kind> <word> [text...]", and the text is every word from the
			// fourth on, joined by single spaces. "message credits 50 daily bonus" sends Credits
			// 50 with "daily bonus" as both Reason and Text; any other kind sends the third word
			// as Subject.
			string text = string.Join (" ", w.Skip (3));
			if (w[1] == "credits") {
				Muneris.StandIn.PushMessage (Muneris.MessageType.Credits, new Hashtable { { "Credits", int.Parse (w[2]) }, { "Reason", text }, { "Text", text } });
			} else {
				Muneris.StandIn.PushMessage (Muneris.MessageType.Text, new Hashtable { { "Subject", w[2] }, { "Text", text } });
			}
			Host.Frame ();
			break;
		case "show":
			return this.Show ();
		default:
			return "unknown command " + w[0];
		}
		// quit reaches this point as well, so a quit request raised during the command is handled
		// here by Close.
		if (Host.QuitRequested) {
			this.Close ();
		}
		return string.Empty;
	}

	// the end of the input: the player has closed the game
	public void Close () {
		// Close can be called more than once; only the first call sets Ended and calls
		// Host.SendQuit.
		if (!this.Ended) {
			this.Ended = true;
			Host.SendQuit ();
		}
	}

	// the jackpot wheel, boxes, slot handle and title's start are seen (so touched) only on their own screen, where the camera looks at them
	bool OnScreen (string name) {
		switch (name) {
		case "TITLE_START":
			return this.gc.gameState == GameController.GameState.Title;
		case "JACKPOT_WHEEL":
			return this.gc.gameState == GameController.GameState.JackPotWheel;
		case "SLOT_HANDLE":
			return this.gc.gameState == GameController.GameState.JackPotSlot;
		default:
			// Any other name counts as on screen unless it starts with "BOX_": "BOX_3" can be
			// tapped only in JackPotBox, while "COINSLOT" can always be tapped.
			return !name.StartsWith ("BOX_") || this.gc.gameState == GameController.GameState.JackPotBox;
		}
	}

	// physics' part: the oldest item on the table (of that type) slides into the named coin killer
	string Push (string killerName, string type) {
		GameObject killer = GameObject.Find (killerName);
		// The named object must carry a CoinKiller; the five killers made in Build are named
		// COLLECTOR, KILL_L, KILL_R, SLOT_HOLE_L and SLOT_HOLE_R.
		if (killer == null || killer.GetComponent<CoinKiller> () == null) {
			return "no coin killer " + killerName;
		}
		// Objects made by Solid carry a non-trigger BoxCollider, so naming one of them is refused
		// here.
		if (!killer.GetComponent<Collider> ().isTrigger) {
			return killerName + " is solid: nothing falls in";
		}
		// The first holder in child order whose CoinController matches is taken. The type is
		// compared with the enum's name, so it must be written exactly, such as "Coin_1".
		foreach (Transform holder in this.coins.transform) {
			CoinController item = holder.GetComponentInChildren<CoinController> ();
			if (item != null && (type == null || item.coinType.ToString () == type)) {
				// Both sides of the contact are told: first the killer, with the item's collider,
				// then the item, with the killer's collider. Only the item's message may lack a
				// receiver, and a single frame follows.
				killer.SendMessage ("OnTriggerEnter", item.GetComponent<Collider> ());
				item.gameObject.SendMessage ("OnTriggerEnter", killer.GetComponent<Collider> (), SendMessageOptions.DontRequireReceiver);
				Host.Frame ();
				return null;
			}
		}
		// With no type given, the message reads "no item on the table".
		return "no " + (type ?? "item") + " on the table";
	}

	public string Show () {
		// Lines come in a fixed order: state, labels, popups, table, theme, slot, jackpot lights,
		// then the optional jackpot wheel, jackpot slot, sprites and costume.
		List<string> lines = new List<string> { "state: " + this.gc.gameState };
		foreach (UILabel label in Object.FindObjectsOfType (typeof (UILabel))) {
			if (label.enabled && !string.IsNullOrEmpty (label.text)) {
				// Each label stays on one line: "\r" is dropped and "\n" becomes " / ", so
				// "LEVEL\r\n5" shows as "LEVEL / 5".
				lines.Add (label.name + ": " + label.text.Replace ("\r", "").Replace ("\n", " / "));
			}
		}
		foreach (GameObject popup in this.popups) {
			if (popup.activeInHierarchy) {
				// Roots made in Tutorials carry the "tutorial_" prefix and are reported as
				// tutorials; every other popup root is reported as a popup.
				lines.Add ((popup.name.StartsWith ("tutorial_") ? "tutorial: " : "popup: ") + popup.name);
			}
		}
		// Items are grouped by type and ordered by the enum's value. At the start the table holds
		// 20 Coin_1 and one each of Coin_2, Coin_3 and XP_15, shown as entries like "Coin_1 x20".
		lines.Add ("table: " + string.Join (", ", this.TableItems ().GroupBy (t => t).OrderBy (g => g.Key)
			.Select (g => g.Key + " x" + g.Count ())));
		// the table's 3D parts: its theme, the slot machine's flags (up at y 6, down at 3.5) and wheels, the jackpot wheel and slot
		lines.Add ("theme: " + new[] { this.gc.table_Main, this.gc.table_Odie, this.gc.table_Arlene, this.gc.table_Orson }.First (t => t.activeSelf).name);
		SlotMachine slot = this.gc.slotMachine;
		// 4.75 lies halfway between the up height 6 and the down height 3.5; Build places all five
		// flags at y 6, so a new game shows "flags 5".
		lines.Add ("slot: flags " + this.gc.flags.flagTransforms.Count (f => f.position.y > 4.75f) + ", wheels "
			+ string.Join (" ", new[] { slot.SlotL, slot.SlotM, slot.SlotR }.Select (w => w.Spinning ? "spinning" : w.slotValue.ToString ())));
		UISprite[] lights = this.gc.inventoryController.jackpotLights;
		// Lights are numbered 1 to 9 against array slots 0 to 8, and only enabled, active ones are
		// listed: slots 0 and 2 on give "1 3". The array must therefore hold nine entries.
		lines.Add ("jackpot lights: " + string.Join (" ", Enumerable.Range (1, 9).Where (i => lights[i - 1].enabled && lights[i - 1].gameObject.activeInHierarchy)));
		if (this.gc.gameState == GameController.GameState.JackPotWheel) {
			lines.Add ("jackpot wheel: " + this.gc.jackPotController.spinState + " " + this.gc.jackPotController.COLOUR);
		}
		if (this.gc.gameState == GameController.GameState.JackPotSlot) {
			SlotWheelJackPot jackpotSlot = this.gc.slotHandleController.slotWheel;
			lines.Add ("jackpot slot: " + (jackpotSlot.Spinning ? "spinning" : jackpotSlot.slotValue.ToString ()));
		}
		// the open sub-screen's pictures (dolls, mission icons and stars, stamps on the card, puzzle pieces) and the costume worn
		List<string> sprites = new List<string> ();
		// Only sprites whose direct parent is puzzleDisplay, uiMissions, uiDolls or uiStamps are
		// listed, so sprites nested deeper are not; an empty spriteName lists the object's name
		// alone.
		foreach (UISprite sprite in Object.FindObjectsOfType (typeof (UISprite))) {
			Transform parent = sprite.transform.parent;
			if (sprite.enabled && parent != null && (parent.gameObject == this.gc.puzzleController.puzzleDisplay
				|| new[] { this.gc.uiMissions, this.gc.uiDolls, this.gc.uiStamps }.Contains (parent.gameObject))) {
				sprites.Add (string.IsNullOrEmpty (sprite.spriteName) ? sprite.name : sprite.name + " " + sprite.spriteName);
			}
		}
		if (sprites.Count > 0) {
			lines.Add ("sprites: " + string.Join (", ", sprites));
		}
		if (this.gc.gameState == GameController.GameState.DressUp) {
			// The main character starts out named "character" (see Character).
			lines.Add ("costume: " + this.gc.characterController.name);
		}
		return string.Join ("\n", lines);
	}

	/// <summary>
	/// One entry per holder that contains a CoinController, in child order; holders without one are
	/// skipped.
	/// </summary>
	public List<CoinController.CoinType> TableItems () {
		List<CoinController.CoinType> items = new List<CoinController.CoinType> ();
		foreach (Transform holder in this.coins.transform) {
			CoinController item = holder.GetComponentInChildren<CoinController> ();
			if (item != null) {
				items.Add (item.coinType);
			}
		}
		return items;
	}

	#endregion

	#region Scene helpers

	/// <summary>
	/// The parent is set before SetActive, and an object made inactive here cannot be found by
	/// GameObject.Find until something activates it.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.SetActive (active);
		return go;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component {
		return Obj (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Every tween starts disabled with a 0.3 second duration; receiver and callback name the
	/// object and method it reports to when finished, and both may stay null.
	/// </summary>
	static T Tween<T> (string name, GameObject parent, GameObject receiver = null, string callback = null) where T : UITweener {
		T tween = Add<T> (name, parent);
		tween.duration = 0.3f;
		tween.enabled = false;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = callback;
		return tween;
	}

	// every unset widget, tween, object or transform field: a child named after the field
	static void Fill (Component c, GameObject parent) {
		// Only public instance fields are read. Fields already set, arrays and generic types such
		// as lists are skipped, so a value assigned before Fill (stampLabels, notice.uiFreeButton)
		// is kept. Each new child takes the field's name as its own.
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			Object value = f.GetValue (c) as Object;
			if (value != null || f.FieldType.IsArray || f.FieldType.IsGenericType) {
				continue;
			}
			if (f.FieldType == typeof (GameObject)) {
				f.SetValue (c, Obj (f.Name, parent));
			} else if (f.FieldType == typeof (Transform)) {
				f.SetValue (c, Obj (f.Name, parent).transform);
			} else if (typeof (UITweener).IsAssignableFrom (f.FieldType)) {
				// Made like Tween's output but without a receiver; Callback wires the receiver
				// afterwards for the tweens that need one.
				UITweener tween = (UITweener)Obj (f.Name, parent).AddComponent (f.FieldType);
				tween.duration = 0.3f;
				tween.enabled = false;
				f.SetValue (c, tween);
			} else if (Widgets.Contains (f.FieldType)) {
				f.SetValue (c, Obj (f.Name, parent).AddComponent (f.FieldType));
			}
		}
	}

	/// <summary>
	/// Called after Fill, because the tweens it wires are the ones Fill has just created.
	/// </summary>
	static void Callback (UITweener tween, Component receiver, string method) {
		tween.eventReceiver = receiver.gameObject;
		tween.callWhenFinished = method;
	}

	ButtonController Button (GameObject panel, ButtonController.ButtonAction action) {
		// Names repeat across panels: btn_ReturnMainGame sits on eight panels, so a click by name
		// reaches only the one that GameObject.Find returns.
		ButtonController b = Add<ButtonController> ("btn_" + action, panel);
		b.buttonAction = action;
		b.gameController = this.gc;
		return b;
	}

	GameObject Root (Component controller, string prefix) {
		// The root starts inactive under its controller and is listed in popups, so Show reports
		// it only once something activates it.
		GameObject root = Obj (prefix + "_root", controller.gameObject, false);
		this.popups.Add (root);
		return root;
	}

	static GameObject Solid (string name, Vector3 position, GameObject parent = null) {
		GameObject go = Obj (name, parent);
		go.transform.position = position;
		// A kinematic Rigidbody with a non-trigger BoxCollider: this is what tap targets are built
		// from, and Push refuses them as killers.
		go.AddComponent<Rigidbody> ().isKinematic = true;
		go.AddComponent<BoxCollider> ();
		return go;
	}

	#endregion

	#region The scene

	void Build () {
		// Both lists are cleared so that a second load does not keep roots and prefabs from the
		// previous scene.
		this.popups.Clear ();
		this.prefabs.Clear ();

		// 1. loading objects
		GameObject muneris = Obj ("MunerisGameObject");
		muneris.AddComponent<Muneris.MunerisGameObject> ();
		muneris.AddComponent<MunerisCallBacks> ();
		Add<PurchaseController> ("PurchaseController");
		GameObject localization = Obj ("Localization");
		localization.AddComponent<Localization> ();
		localization.AddComponent<LocalizationManager> ();
		LocalizedFontSettings fonts = localization.AddComponent<LocalizedFontSettings> ();
		foreach (string language in new[] { "English", "Japanese", "Korean", "Chinese" }) {
			// One UIFont per language, each as a child of the Localization object.
			fonts.fonts.Add (new UILocalizedFont { language = language, font = Add<UIFont> ("font_" + language, localization) });
		}
		localization.AddComponent<DontDestroy> ();
		SFXController sfx = Add<SFXController> ("SFXController");
		sfx.as_sfx = sfx.gameObject.AddComponent<AudioSource> ();
		MusicController music = Add<MusicController> ("MusicController");
		music.as_BGM = music.gameObject.AddComponent<AudioSource> ();
		Add<M2Wrapper> ("M2Wrapper");

		// 2. the game controller and the controllers it names
		this.gc = Add<GameController> ("GameController");
		// The local alias must be set before Button, Character or ShopButton run, because those
		// read this.gc.
		GameController gc = this.gc;
		gc.musicController = music;

		GameObject camera = Obj ("Main Camera");
		gc.mainCam = camera.AddComponent<Camera> ();
		foreach (string anchor in new[] { "camT_game", "camT_wheel", "camT_slot", "camT_boxes", "camT_dressing", "camT_title",
			"chaT_game", "chaT_wheel", "chaT_slot", "chaT_boxes", "chaT_dressing" }) {
			// Each anchor is set by reflection, so each name must be a public field of
			// GameController; otherwise GetField returns null and SetValue throws.
			typeof (GameController).GetField (anchor).SetValue (gc, Obj (anchor).transform);
		}

		// UI panels
		GameObject uiMain = gc.uiMain = Obj ("uiMain");
		gc.uiCollections = Obj ("uiCollections");
		gc.uiMissions = Obj ("uiMissions");
		gc.uiDolls = Obj ("uiDolls");
		gc.uiShop = Obj ("uiShop");
		gc.uiDressup = Obj ("uiDressup");
		gc.uiStamps = Obj ("uiStamps");
		gc.uiTitle = Obj ("uiTitle");
		gc.uiJackpotWheel = Obj ("uiJackpotWheel");
		gc.uiOptions = Obj ("uiOptions");
		gc.uiOffers = Obj ("uiOffers");
		// uiPromo and uiNotice sit under uiShop, so they follow that panel's active state.
		gc.uiPromo = Obj ("uiPromo", gc.uiShop);
		gc.uiNotice = Obj ("uiNotice", gc.uiShop);
		// Eight panels get a ReturnMainGame button; uiMain, uiTitle, uiJackpotWheel, uiPromo and
		// uiNotice get none.
		foreach (GameObject panel in new[] { gc.uiCollections, gc.uiMissions, gc.uiDolls, gc.uiShop, gc.uiDressup, gc.uiStamps, gc.uiOffers, gc.uiOptions }) {
			this.Button (panel, ButtonController.ButtonAction.ReturnMainGame);
		}

		// main HUD
		gc.label_level = Add<UILabel> ("label_level", uiMain);
		gc.label_coins = Add<UILabel> ("label_coins", uiMain);
		gc.label_accumulatedJackpot = Add<UILabel> ("label_accumulatedJackpot", uiMain);
		gc.labelMissionTimeLeft = Add<UILabel> ("labelMissionTimeLeft", uiMain);
		gc.slider_levelProgress = Add<UISlider> ("slider_levelProgress", uiMain);
		gc.coinRegenSlider = Add<UISlider> ("coinRegenSlider", uiMain);
		foreach (ButtonController.ButtonAction action in new[] { ButtonController.ButtonAction.ShowMissions, ButtonController.ButtonAction.ShowDolls,
			ButtonController.ButtonAction.ShowStore, ButtonController.ButtonAction.ShowCollections, ButtonController.ButtonAction.ShowStamps,
			ButtonController.ButtonAction.ShowOptions }) {
			this.Button (uiMain, action);
		}
		foreach (ButtonController.InventoryButtonType item in new[] { ButtonController.InventoryButtonType.Wall1,
			ButtonController.InventoryButtonType.Spare1, ButtonController.InventoryButtonType.JPN }) {
			// Named btn_UseInventoryItem_Wall1, btn_UseInventoryItem_Spare1 and
			// btn_UseInventoryItem_JPN, each with its own quantity label child.
			ButtonController b = Add<ButtonController> ("btn_UseInventoryItem_" + item, uiMain);
			b.buttonAction = ButtonController.ButtonAction.UseInventoryItem;
			b.inventoryItem = item;
			b.gameController = gc;
			b.quantityLabel = Add<UILabel> ("label_" + item, b.gameObject);
		}
		foreach (GameObject panel in new[] { uiMain, gc.uiOffers }) {
			// uiMain and uiOffers each get an OfferWall and an OfferVideo button with the same
			// names, so a click by name reaches only one of each pair.
			this.Button (panel, ButtonController.ButtonAction.OfferWall).gameObject.AddComponent<FreeCoinButtonEnable> ();
			this.Button (panel, ButtonController.ButtonAction.OfferVideo).gameObject.AddComponent<FreeCoinVideoButton> ();
		}
		foreach (PopUpController.popupType type in new[] { PopUpController.popupType.Walls, PopUpController.popupType.Slots, PopUpController.popupType.Eggs }) {
			// Named popUp_Walls, popUp_Slots and popUp_Eggs, each with its own type and time
			// labels.
			PopUpController p = Add<PopUpController> ("popUp_" + type, uiMain);
			p.gameController = gc;
			p.popUpType = type;
			p.labelType = Add<UILabel> ("labelType_" + type, p.gameObject);
			p.labelTime = Add<UILabel> ("labelTime_" + type, p.gameObject);
		}
		HUDFPS fps = Add<HUDFPS> ("HUDFPS", uiMain);
		fps.label = Add<UILabel> ("label_FPS", fps.gameObject);

		// inventory, walls, notifications
		InventoryController inventory = gc.inventoryController = Add<InventoryController> ("InventoryController");
		inventory.gameController = gc;
		// Nine lights, because Show reads slots 0 to 8 by index.
		inventory.jackpotLights = new UISprite[9];
		for (int i = 0; i < 9; i++) {
			inventory.jackpotLights[i] = Add<UISprite> ("jackpotLight_" + (i + 1), uiMain);
		}
		WallController walls = gc.wallController = Add<WallController> ("WallController");
		foreach (string side in new[] { "wall_L", "wall_R" }) {
			GameObject wall = Obj (side, walls.gameObject);
			// wall_L at x -6 and wall_R at x 6, both at y -3, z 10.
			wall.transform.position = new Vector3 (side == "wall_L" ? -6 : 6, -3, 10);
			wall.AddComponent<MeshRenderer> ();
			walls.walls.Add (wall.transform);
		}
		GameNotificationController notifications = gc.gameNotifications = Add<GameNotificationController> ("GameNotificationController");
		Fill (notifications, uiMain);
		GetCoinNotificationViewController getCoins = gc.getCoinNotificationViewController = Add<GetCoinNotificationViewController> ("GetCoinNotificationViewController");
		for (int i = 0; i < 5; i++) {
			// Five notification slots, each with its own children. The Callbacks follow Fill
			// because Fill creates tt_root and tc_root, and from and to are set on the transform
			// tween afterwards.
			GetCoinInfo info = Add<GetCoinInfo> ("getCoin_" + i, uiMain);
			info.getCoinNotificationViewController = getCoins;
			Fill (info, info.gameObject);
			Callback (info.tt_root, info, "finishTransformAnimation");
			Callback (info.tc_root, info, "finishColorAnimation");
			info.tt_root.from = Obj ("from", info.gameObject).transform;
			info.tt_root.to = Obj ("to", info.gameObject).transform;
			getCoins.getCoinList.Add (info);
		}

		// table: the coins' container, prefabs, dropper, pusher, killers
		this.coins = Obj ("COINS");
		BonusDropper bonus = gc.bonusDropper = Add<BonusDropper> ("BonusDropper");
		bonus.transform.position = new Vector3 (0, 8, 12);
		bonus.coinContainer = this.coins;
		bonus.prefab_spawnEffect_Coin = Host.Prefab ("effect_spawnCoin");
		bonus.prefab_spawnEffect_Other = Host.Prefab ("effect_spawnOther");
		bonus.prefab_Coin_restore = this.CoinPrefab (CoinController.CoinType.Coin_1, "coin_restore");
		// Every CoinType gets a holder named coin_<type>; the restore coin above is a separate
		// Coin_1 holder.
		foreach (CoinController.CoinType type in Enum.GetValues (typeof (CoinController.CoinType))) {
			this.prefabs[type] = this.CoinPrefab (type, "coin_" + type);
		}
		bonus.prefab_Coin1 = this.prefabs[CoinController.CoinType.Coin_1];
		bonus.prefab_Coin2 = this.prefabs[CoinController.CoinType.Coin_2];
		bonus.prefab_Coin3 = this.prefabs[CoinController.CoinType.Coin_3];
		bonus.prefab_CoinGiant = this.prefabs[CoinController.CoinType.Coin_Giant];
		bonus.prefab_Function_Extend = this.prefabs[CoinController.CoinType.Function_Extend];
		bonus.prefab_Function_Giant = this.prefabs[CoinController.CoinType.Function_Giant];
		bonus.prefab_Function_Shower = this.prefabs[CoinController.CoinType.Function_Shower];
		bonus.prefab_Function_Speed = this.prefabs[CoinController.CoinType.Function_Speed];
		bonus.prefab_Function_Wall = this.prefabs[CoinController.CoinType.Function_Wall];
		bonus.prefab_XP_15 = this.prefabs[CoinController.CoinType.XP_15];
		bonus.prefab_XP_30 = this.prefabs[CoinController.CoinType.XP_30];
		bonus.prefab_XP_50 = this.prefabs[CoinController.CoinType.XP_50];
		bonus.prefab_Box = this.prefabs[CoinController.CoinType.MysteryBox];
		bonus.prefab_Egg = this.prefabs[CoinController.CoinType.Egg];
		bonus.prefabs_Plush_Odie.Add (this.prefabs[CoinController.CoinType.Plush_Odie]);
		bonus.prefabs_Plush_Odie.Add (this.CoinPrefab (CoinController.CoinType.Plush_Odie, "coin_Plush_Odie_2"));	// Odie's second plush
		// Only the second Odie holder gets plushIndex 1; the first keeps the default value.
		bonus.prefabs_Plush_Odie[1].transform.GetComponentInChildren<CoinController> ().plushIndex = 1;
		bonus.prefabs_Plush_Arlene.Add (this.prefabs[CoinController.CoinType.Plush_Arlene]);
		bonus.prefabs_Plush_Orson.Add (this.prefabs[CoinController.CoinType.Plush_Orson]);
		walls.bonusDropper = bonus;

		TableState table = gc.tableState = Add<TableState> ("TableState");
		table.CoinsContainer = this.coins;
		table.bonusDropper = bonus;
		// StartItem puts indices 0 to 19 on a 5-wide grid at z 6 to 9. Coin_2, Coin_3 and XP_15
		// take indices 20 to 22, at x -2, -1 and 0 on row z 10.
		for (int i = 0; i < 20; i++) {
			this.StartItem (CoinController.CoinType.Coin_1, i);
		}
		this.StartItem (CoinController.CoinType.Coin_2, 20);
		this.StartItem (CoinController.CoinType.Coin_3, 21);
		this.StartItem (CoinController.CoinType.XP_15, 22);

		GameObject pusher = Solid ("PUSHER", Vector3.zero);
		pusher.AddComponent<MeshRenderer> ();
		PusherController pusherController = gc.pusherController = pusher.AddComponent<PusherController> ();
		// The pusher controller has retracted, normal and extended positions 0, 4 and 8, while
		// PusherMovement runs between z 0 and 4 at speed 1.5.
		pusherController.positionRetracted = 0;
		pusherController.positionNormal = 4;
		pusherController.positionExtended = 8;
		pusherController.tweenPosition = Tween<TweenPosition> ("tweenPosition", pusher);
		PusherMovement movement = pusherController.pusherMovement = pusher.AddComponent<PusherMovement> ();
		movement.retractedZ = 0;
		movement.extendedZ = 4;
		movement.moveSpeed = 1.5f;

		GameObject slot = Solid ("COINSLOT", new Vector3 (0, 10, 20));
		slot.layer = 10;
		CoinDropper dropper = slot.AddComponent<CoinDropper> ();
		dropper.gameController = gc;
		dropper.coinContainer = this.coins;
		dropper.coin = this.prefabs[CoinController.CoinType.Coin_1];
		dropper.prefab_spawnEffect_Coin = bonus.prefab_spawnEffect_Coin;
		for (int i = 0; i < 5; i++) {
			// Five coin lights, named coinLight_1 to coinLight_5 under the coin slot.
			dropper.coinLights.Add (Add<UISprite> ("coinLight_" + (i + 1), slot));
		}

		GameObject collectEffect = Host.Prefab ("effect_collectPowerup");
		collectEffect.AddComponent<ParticleSystem> ();
		collectEffect.AddComponent<MeshRenderer> ();
		List<Collider> collectors = new List<Collider> ();
		// Each killer gets a trigger BoxCollider, so Push accepts it, and its own mode. No
		// position is set, so all five sit at the origin. The collected colliders become
		// gc.coinCollectors.
		foreach (KeyValuePair<string, CoinKiller.KillerMode> k in new Dictionary<string, CoinKiller.KillerMode> {
			{ "COLLECTOR", CoinKiller.KillerMode.CollectCoin }, { "KILL_L", CoinKiller.KillerMode.KillCoinL }, { "KILL_R", CoinKiller.KillerMode.KillCoinR },
			{ "SLOT_HOLE_L", CoinKiller.KillerMode.StartSlotMachineL }, { "SLOT_HOLE_R", CoinKiller.KillerMode.StartSlotMachineR } }) {
			GameObject killerObject = Obj (k.Key);
			Collider trigger = killerObject.AddComponent<BoxCollider> ();
			trigger.isTrigger = true;
			collectors.Add (trigger);
			CoinKiller killer = killerObject.AddComponent<CoinKiller> ();
			killer.killerMode = k.Value;
			killer.prefab_collectEffect_Coin = Host.Prefab ("effect_collectCoin");
			killer.prefab_collectEffect_Powerup = collectEffect;
		}
		gc.coinCollectors = collectors.ToArray ();

		gc.table_Main = Obj ("table_Main");
		// Only table_Main starts active; the other themes and characters start inactive.
		gc.table_Odie = Obj ("table_Odie", null, false);
		gc.table_Arlene = Obj ("table_Arlene", null, false);
		gc.table_Orson = Obj ("table_Orson", null, false);
		gc.character_Odie = Obj ("character_Odie", null, false);
		gc.character_Arlene = Obj ("character_Arlene", null, false);
		gc.character_Orson = Obj ("character_Orson", null, false);
		gc.prefab_LevelUpEffect = Host.Prefab ("effect_levelUp");

		// slot machine and flags
		SlotMachine slotMachine = gc.slotMachine = Add<SlotMachine> ("SlotMachine");
		slotMachine.gameController = gc;
		slotMachine.bonusDropper = bonus;
		slotMachine.inventoryController = inventory;
		slotMachine.gameNotifications = notifications;
		slotMachine.SlotL = this.Wheel ("SlotL", slotMachine.gameObject);
		slotMachine.SlotM = this.Wheel ("SlotM", slotMachine.gameObject);
		slotMachine.SlotR = this.Wheel ("SlotR", slotMachine.gameObject);
		FlagsController flags = gc.flags = Add<FlagsController> ("FlagsController");
		flags.slotMachine = slotMachine;
		// Flags stand at x -4, -2, 0, 2 and 4, all at y 6, which Show counts as up.
		for (int i = 0; i < 5; i++) {
			GameObject flag = Obj ("flag_" + (i + 1), flags.gameObject);
			flag.transform.position = new Vector3 (i * 2 - 4, 6, 24);
			flags.flagTransforms.Add (flag.transform);
			flags.flagRenderers.Add (flag.AddComponent<MeshRenderer> ());
		}

		// missions
		MissionController missions = gc.missions = Add<MissionController> ("MissionController");
		missions.gameController = gc;
		Fill (missions, gc.uiMissions);

		// costumes, stamps, dolls, puzzles
		CostumeController costumes = gc.costumes = gc.costumeController = Add<CostumeController> ("CostumeController");
		costumes.gameController = gc;
		costumes.ui_costumes = gc.uiDressup;
		// Costume 0 is unlocked; 1 to 3 are stamp costumes, and 4 and 5 are mission costumes.
		CostumeController.CostumeMode[] modes = { CostumeController.CostumeMode.UNLOCKED, CostumeController.CostumeMode.Stamps,
			CostumeController.CostumeMode.Stamps, CostumeController.CostumeMode.Stamps, CostumeController.CostumeMode.Missions,
			CostumeController.CostumeMode.Missions };
		for (int i = 0; i < modes.Length; i++) {
			// stampCardsRequired equals the index for stamp costumes and 0 otherwise, so costumes
			// 1, 2 and 3 need 1, 2 and 3 cards.
			costumes.costumeInfo.Add (new CostumeController.CostumeInfo { unlocked = i == 0, costumeMode = modes[i], spriteIndex = i,
				stampCardsRequired = modes[i] == CostumeController.CostumeMode.Stamps ? i : 0 });
			costumes.costumePrefabs.Add (this.Character ("character_" + i, Host.Prefab ("costume_" + i)).gameObject);
		}
		gc.characterController = this.Character ("character", Obj ("character"));
		// Five dressing-room buttons in UNLOCKED mode; the stamp panel gets another five below in
		// Stamps mode, all tied to the same costume controller.
		costumes.cbMAIN = this.CostumeButton ("cbMAIN", gc.uiDressup, costumes, CostumeController.CostumeMode.UNLOCKED);
		costumes.cbL1 = this.CostumeButton ("cbL1", gc.uiDressup, costumes, CostumeController.CostumeMode.UNLOCKED);
		costumes.cbL2 = this.CostumeButton ("cbL2", gc.uiDressup, costumes, CostumeController.CostumeMode.UNLOCKED);
		costumes.cbR1 = this.CostumeButton ("cbR1", gc.uiDressup, costumes, CostumeController.CostumeMode.UNLOCKED);
		costumes.cbR2 = this.CostumeButton ("cbR2", gc.uiDressup, costumes, CostumeController.CostumeMode.UNLOCKED);
		this.Button (gc.uiDressup, ButtonController.ButtonAction.Costume_ScrollLeft);
		this.Button (gc.uiDressup, ButtonController.ButtonAction.Costume_ScrollRight);

		StampController stamps = gc.stamps = Add<StampController> ("StampController");
		stamps.gameController = gc;
		stamps.ui_stamps = gc.uiStamps;
		stamps.cbMAIN = this.CostumeButton ("stamp_cbMAIN", gc.uiStamps, costumes, CostumeController.CostumeMode.Stamps);
		stamps.cbL1 = this.CostumeButton ("stamp_cbL1", gc.uiStamps, costumes, CostumeController.CostumeMode.Stamps);
		stamps.cbL2 = this.CostumeButton ("stamp_cbL2", gc.uiStamps, costumes, CostumeController.CostumeMode.Stamps);
		stamps.cbR1 = this.CostumeButton ("stamp_cbR1", gc.uiStamps, costumes, CostumeController.CostumeMode.Stamps);
		stamps.cbR2 = this.CostumeButton ("stamp_cbR2", gc.uiStamps, costumes, CostumeController.CostumeMode.Stamps);
		for (int i = 0; i < 10; i++) {
			// The ten stamp sprites are added before Fill, which skips generic list fields anyway.
			stamps.stampLabels.Add (Add<UISlicedSprite> ("stamp_" + (i + 1), gc.uiStamps));
		}
		Fill (stamps, gc.uiStamps);
		this.Button (gc.uiStamps, ButtonController.ButtonAction.Stamp_ScrollLeft);
		this.Button (gc.uiStamps, ButtonController.ButtonAction.Stamp_ScrollRight);

		DollUIController dolls = Add<DollUIController> ("DollUIController");
		dolls.gameController = gc;
		Fill (dolls, gc.uiDolls);

		PuzzleController puzzles = gc.puzzleController = Add<PuzzleController> ("PuzzleController");
		puzzles.gameController = gc;
		foreach (string atlas in new[] { "Odie Puzzle", "Arlene Puzzle", "Orson Puzzle" }) {
			puzzles.puzzleAtlases.Add (Add<UIAtlas> (atlas, puzzles.gameObject));
		}
		// puzzleDisplay sits under uiCollections, and its nine pieces, TL to BR, are the sprites
		// Show lists for the puzzle.
		puzzles.puzzleDisplay = Obj ("puzzleDisplay", gc.uiCollections);
		foreach (string piece in new[] { "TL", "TM", "TR", "ML", "MM", "MR", "BL", "BM", "BR" }) {
			Add<UISprite> ("puzzle_" + piece, puzzles.puzzleDisplay);
		}
		Fill (puzzles, gc.uiCollections);
		foreach (ButtonController.ButtonAction action in new[] { ButtonController.ButtonAction.Puzzle_Sell, ButtonController.ButtonAction.Puzzle_ScrollLeft,
			ButtonController.ButtonAction.Puzzle_ScrollRight, ButtonController.ButtonAction.ShowChestPanel, ButtonController.ButtonAction.HideChestPanel }) {
			this.Button (gc.uiCollections, action);
		}

		// shop
		foreach (ShopButtonController.enShopButtonFunction function in Enum.GetValues (typeof (ShopButtonController.enShopButtonFunction))) {
			// One shop button per enum value, named shop_<value>.
			this.ShopButton ("shop_" + function, gc.uiShop, function);
		}

		// options
		foreach (ButtonController.ButtonAction action in new[] { ButtonController.ButtonAction.ToggleBGM, ButtonController.ButtonAction.ToggleSFX,
			ButtonController.ButtonAction.Notification, ButtonController.ButtonAction.HelpPage, ButtonController.ButtonAction.Support,
			ButtonController.ButtonAction.PrivacyPolicy, ButtonController.ButtonAction.CrossPromotion }) {
			this.Button (gc.uiOptions, action);
		}
		foreach (string language in new[] { "English", "Japanese", "Korean", "Chinese" }) {
			Add<LocalizationBtn> ("lang_" + language, gc.uiOptions).language = language;
		}
		Add<RenewLocaliationLabel> ("options_labels", gc.uiOptions);
		// Runs after every assignment above, so only the GameController fields still unset get
		// children under uiOptions.
		Fill (gc, gc.uiOptions);

		// jackpot wheel, boxes, jackpot slot
		GameObject wheelObject = Solid ("JACKPOT_WHEEL", new Vector3 (0, 5, 40));
		JackPotWheelController wheel = gc.jackPotController = wheelObject.AddComponent<JackPotWheelController> ();
		wheel.gameController = gc;
		GameObject turned = Obj ("wheel_axis", wheelObject);
		// The wheel transform hangs under an axis turned 90 degrees about z, so it turns in the
		// axis's frame.
		turned.transform.localRotation = Quaternion.Euler (0, 0, 90);
		wheel.jackPotWheel = Obj ("wheel", turned).transform;

		BoxesController boxes = gc.boxesController = Add<BoxesController> ("BoxesController");
		boxes.gameController = gc;
		boxes.prefab_boxEffect = Host.Prefab ("effect_box");
		boxes.labelJackPotAward = Add<UILabel> ("labelJackPotAward", boxes.gameObject);
		for (int i = 1; i <= 5; i++) {
			// BOX_1 to BOX_5 stand at x -6, -3, 0, 3 and 6; OnScreen lets them be tapped only in
			// the JackPotBox state.
			BoxController box = Solid ("BOX_" + i, new Vector3 (i * 3 - 9, 0, 60)).AddComponent<BoxController> ();
			box.boxesController = boxes;
			boxes.boxes.Add (box);
		}

		SlotWheelJackPot slotWheel = Add<SlotWheelJackPot> ("SlotWheelJackPot");
		slotWheel.gameController = gc;
		slotWheel.gameObject.AddComponent<MeshRenderer> ();
		GameObject handle = Solid ("SLOT_HANDLE", new Vector3 (6, 2, 80));
		SlotHandleController handleController = gc.slotHandleController = handle.AddComponent<SlotHandleController> ();
		handleController.slotWheel = slotWheel;

		Solid ("DRESSUP", new Vector3 (0, 4, 30)).AddComponent<DressUpActivator> ().gameController = gc;
		Solid ("TITLE_START", new Vector3 (0, 0, -20)).AddComponent<StartButtonController> ().gameController = gc;
		Add<csCountDown> ("csCountDown");
		Add<CustomerSupport> ("CustomerSupport");

		// pop-ups
		this.EventPopUps ();
		this.Tutorials ();

		QuitGameDialogController quit = Add<QuitGameDialogController> ("QuitGameDialogController");
		// Root, then Fill under that root, then Callback on ts_root, which Fill has just created;
		// the dialog buttons are named quit_Yes and quit_No.
		quit.root = this.Root (quit, "quit");
		Fill (quit, quit.root);
		Callback (quit.ts_root, quit, "finishScaling");
		foreach (QuitGameDialogBtnType type in new[] { QuitGameDialogBtnType.Yes, QuitGameDialogBtnType.No }) {
			QuitGameDialogBtn b = Add<QuitGameDialogBtn> ("quit_" + type, quit.root);
			b.quitGameDialogController = quit;
			b.quitGameDialogBtnType = type;
		}

		RatingViewController rating = Add<RatingViewController> ("RatingViewController");
		rating.root = this.Root (rating, "rating");
		Fill (rating, rating.root);
		Callback (rating.ts_PopUp, rating, "finishAnimateClosePopUp");
		foreach (RatingBtnType type in new[] { RatingBtnType.Rate, RatingBtnType.AskLater }) {
			RatingBtn b = Add<RatingBtn> ("rating_" + type, rating.root);
			b.ratingViewController = rating;
			b.ratingBtnType = type;
		}

		NoticePopUpController notice = Add<NoticePopUpController> ("NoticePopUpController");
		notice.root = this.Root (notice, "notice");
		// uiFreeButton is assigned before Fill, so Fill leaves it as it is.
		notice.uiFreeButton = this.ShopButton ("uiFreeButton", notice.root, ShopButtonController.enShopButtonFunction.EarnFreeCoin).gameObject;
		Fill (notice, notice.root);
		Callback (notice.ts_PopUp, notice, "finishAnimateClosePopUp");
		NoticePopUpBtn close = Add<NoticePopUpBtn> ("notice_Close", notice.root);
		close.noticePopUpController = notice;
		close.noticePopUpButtonType = NoticePopUpButtonType.Close;

		PromotionViewController promotion = Add<PromotionViewController> ("PromotionViewController");
		promotion.root = this.Root (promotion, "promotion");
		// The promotion's shop button is assigned before Fill, so Fill leaves it as it is.
		promotion.shopButtonController = this.ShopButton ("promotion_item", promotion.root, ShopButtonController.enShopButtonFunction.Coins210_1);
		Fill (promotion, promotion.root);
		Callback (promotion.ts_PopUp, promotion, "finishAnimateClosePopUp");
		PromotionBtn ok = Add<PromotionBtn> ("promotion_OK", promotion.root);
		ok.promotionViewController = promotion;
		ok.promotionBtnType = PromotionBtnType.OK;

		OfflineRegenViewController regen = Add<OfflineRegenViewController> ("OfflineRegenViewController");
		regen.root = this.Root (regen, "offlineRegen");
		Fill (regen, regen.root);
		Callback (regen.ts_PopUp, regen, "finishAnimateClosePopUp");
		OfflineRegenBtn regenClose = Add<OfflineRegenBtn> ("offlineRegen_CLOSE", regen.root);
		regenClose.offlineRegenViewController = regen;
		regenClose.offlineRegenBtnType = OfflineRegenBtnType.CLOSE;

		HelpPageController help = Add<HelpPageController> ("HelpPageController");
		help.root = this.Root (help, "help");
		Fill (help, help.root);
		Callback (help.ts_root, help, "finishTweening");
		// The help page's transform tween runs between its own from and to children.
		help.tt_root.from = Obj ("from", help.root).transform;
		help.tt_root.to = Obj ("to", help.root).transform;
		HelpPageBtn helpClose = Add<HelpPageBtn> ("help_Close", help.root);
		helpClose.helpPageController = help;
		helpClose.helpPageBtnType = HelpPageBtnType.Close;

		CrossPromoteViewController cross = Add<CrossPromoteViewController> ("CrossPromoteViewController");
		cross.root = this.Root (cross, "crossPromote");
		for (int i = 0; i < 3; i++) {
			// Three color tweens, each reporting finishLoadingAnimation to the cross-promotion
			// controller; Fill skips this list because it is generic.
			cross.tc_LoadingIcon.Add (Tween<TweenColor> ("tc_LoadingIcon_" + i, cross.root, cross.gameObject, "finishLoadingAnimation"));
		}
		Fill (cross, cross.root);
		Callback (cross.ts_PopUp, cross, "finishAnimateClosePopUp");
		foreach (CrossPromoteBtnType type in new[] { CrossPromoteBtnType.Close, CrossPromoteBtnType.App }) {
			CrossPromoteBtn b = Add<CrossPromoteBtn> ("crossPromote_" + type, cross.root);
			b.crossPromoteViewController = cross;
			b.crossPromoteBtnType = type;
		}
	}

	GameObject CoinPrefab (CoinController.CoinType type, string name) {
		// Each holder comes from Host.Prefab and gets one child, item_<type>, with a Rigidbody, a
		// BoxCollider and the CoinController; Push and TableItems rely on this shape when they
		// call GetComponentInChildren on the holder.
		GameObject holder = Host.Prefab (name);
		GameObject item = Obj ("item_" + type, holder);
		item.AddComponent<Rigidbody> ();
		item.AddComponent<BoxCollider> ();
		item.AddComponent<CoinController> ().coinType = type;
		return holder;
	}

	// the coins the table starts with
	void StartItem (CoinController.CoinType type, int i) {
		// x = i % 5 - 2 and z = i / 5 + 6 with integer division, so i = 7 lands at x 0, z 7. The
		// copy goes under COINS, so Push and TableItems see it.
		GameObject item = (GameObject)Object.Instantiate (this.prefabs[type], new Vector3 (i % 5 - 2, 0, i / 5 + 6), Quaternion.identity);
		item.transform.parent = this.coins.transform;
	}

	// tests only: an item of that type on the table, placed as the start items are
	public void PlaceItem (CoinController.CoinType type) {
		// Index 0 places it at (-2, 0, 6), the spot of the first start coin.
		this.StartItem (type, 0);
	}

	SlotWheel Wheel (string name, GameObject parent) {
		SlotWheel wheel = Add<SlotWheel> (name, parent);
		wheel.gameObject.AddComponent<MeshRenderer> ();
		return wheel;
	}

	CharController Character (string name, GameObject go) {
		// The object is renamed first, so a costume prefab ends up named character_<i>.
		go.name = name;
		CharController character = go.AddComponent<CharController> ();
		character.gameController = this.gc;
		character.animationController = go.AddComponent<Animation> ();
		character.clipsIdle.Add (new AnimationClip { name = "idle_watchTable" });
		character.clipsIdle.Add (new AnimationClip { name = "idle_watchSlots" });
		character.clipsHappy.Add (new AnimationClip { name = "happy_jump" });
		character.clipsHappy.Add (new AnimationClip { name = "happy_jackpot" });
		character.clipsSad.Add (new AnimationClip { name = "sad_shrug" });
		character.clipsSad.Add (new AnimationClip { name = "sad_noSlotWin" });
		character.clipsSlot.Add (new AnimationClip { name = "slot_pull" });
		// Each index is 1, the position of the clip of the same name in its list (idle_watchSlots,
		// sad_noSlotWin, happy_jackpot), so the list order must stay as it is.
		character.idle_watchSlots = 1;
		character.sad_noSlotWin = 1;
		character.happy_jackPot = 1;
		return character;
	}

	CostumeButtonController CostumeButton (string name, GameObject panel, CostumeController costumes, CostumeController.CostumeMode mode) {
		CostumeButtonController b = Add<CostumeButtonController> (name, panel);
		b.costumeController = costumes;
		b.costumeMode = mode;
		b.labelColorOn = Color.white;
		b.labelColorOff = Color.black;
		// Every costume button gets the same fixed child names, so finding one of these children
		// by name is ambiguous across buttons.
		Add<UITexture> ("sprite_costume", b.gameObject);
		Add<UITexture> ("Sprite_QuestionMark", b.gameObject);
		Add<UISprite> ("sprite_panel", b.gameObject);
		Add<UISprite> ("stampA", b.gameObject);
		Add<UISprite> ("stampB", b.gameObject);
		Add<UILabel> ("Label_Quantity", b.gameObject);
		Add<UILabel> ("Label_GOTIT", b.gameObject).text = "GOT IT!";
		return b;
	}

	ShopButtonController ShopButton (string name, GameObject parent, ShopButtonController.enShopButtonFunction function) {
		ShopButtonController b = Add<ShopButtonController> (name, parent);
		b.gameObject.AddComponent<UIButton> ();
		b.gameController = this.gc;
		b.buttonFunction = function;
		// Child names are prefixed with the button's name, so shop_<value>_itemCost is unique for
		// each button.
		b.icon = Add<UISlicedSprite> (name + "_icon", b.gameObject);
		b.itemName = Add<UILabel> (name + "_itemName", b.gameObject);
		b.itemDescription = Add<UILabel> (name + "_itemDescription", b.gameObject);
		b.itemCost = Add<UILabel> (name + "_itemCost", b.gameObject);
		b.itemCount = Add<UILabel> (name + "_itemCount", b.gameObject);
		b.itemAmount = Add<UILabel> (name + "_itemAmount", b.gameObject);
		b.uis_itemSetBG = Add<UISprite> (name + "_itemSetBG", b.gameObject);
		return b;
	}

	void EventPopUps () {
		EventPopUpController e = Add<EventPopUpController> ("EventPopUpController");
		// Each go_ root is inactive and listed in popups. Each scale tween reports a finish
		// callback to the event controller, while the background color tweens and the dialog
		// tweens report to nothing.
		e.tt_Transition = Tween<TweenTransform> ("tt_Transition", e.gameObject, e.gameObject, "finishTransition");
		e.transition_Right = Obj ("transition_Right", e.gameObject);
		e.transition_Center = Obj ("transition_Center", e.gameObject);
		e.transition_Left = Obj ("transition_Left", e.gameObject);
		e.uis_transitionIcon = Add<UISprite> ("uis_transitionIcon", e.tt_Transition.gameObject);
		e.go_LevelUp = this.EventPopUp ("go_LevelUp", e);
		e.ts_LevelUp = Tween<TweenScale> ("ts_LevelUp", e.go_LevelUp, e.gameObject, "finishLevelUpTransition");
		e.go_Jackpot = this.EventPopUp ("go_Jackpot", e);
		e.ts_Jackpot = Tween<TweenScale> ("ts_Jackpot", e.go_Jackpot, e.gameObject, "finishJackPotTransition");
		e.tc_JackpotBG = Tween<TweenColor> ("tc_JackpotBG", e.go_Jackpot);
		e.go_GetPuzzle = this.EventPopUp ("go_GetPuzzle", e);
		e.ts_GetPuzzleIcon = Tween<TweenScale> ("ts_GetPuzzleIcon", e.go_GetPuzzle, e.gameObject, "finishPuzzleTransition");
		e.ts_GetPuzzleDialog = Tween<TweenScale> ("ts_GetPuzzleDialog", e.go_GetPuzzle);
		e.tc_GetPuzzleBG = Tween<TweenColor> ("tc_GetPuzzleBG", e.go_GetPuzzle);
		e.uis_GetPuzzle = Add<UISprite> ("uis_GetPuzzle", e.ts_GetPuzzleIcon.gameObject);
		e.go_GetJellyBean = this.EventPopUp ("go_GetJellyBean", e);
		e.ts_GetJellyBeanIcon = Tween<TweenScale> ("ts_GetJellyBeanIcon", e.go_GetJellyBean, e.gameObject, "finishJellyBeanTransition");
		e.ts_GetJellyBeanDialog = Tween<TweenScale> ("ts_GetJellyBeanDialog", e.go_GetJellyBean);
		e.tc_GetJellyBeanBG = Tween<TweenColor> ("tc_GetJellyBeanBG", e.go_GetJellyBean);
		e.uis_GetJellyBean = Add<UISprite> ("uis_GetJellyBean", e.ts_GetJellyBeanIcon.gameObject);
		e.go_JackpotChance = this.EventPopUp ("go_JackpotChance", e);
		e.ts_JackpotChance = Tween<TweenScale> ("ts_JackpotChance", e.go_JackpotChance, e.gameObject, "finishJackPotChanceTransition");
		e.tc_JackpotChanceBG = Tween<TweenColor> ("tc_JackpotChanceBG", e.go_JackpotChance);
		e.go_TimesUp = this.EventPopUp ("go_TimesUp", e);
		e.ts_TimesUp = Tween<TweenScale> ("ts_TimesUp", e.go_TimesUp, e.gameObject, "finishTimesUpTransition");
		e.go_GetStampCard = this.EventPopUp ("go_GetStampCard", e);
		e.ts_StampCard = Tween<TweenScale> ("ts_StampCard", e.go_GetStampCard, e.gameObject, "finishStampCardTransition");
		e.ts_StampCardDialog = Tween<TweenScale> ("ts_StampCardDialog", e.go_GetStampCard);
		e.go_GetCostume = this.EventPopUp ("go_GetCostume", e);
		e.ts_Costume = Tween<TweenScale> ("ts_Costume", e.go_GetCostume, e.gameObject, "finishCostumeTransition");
		e.ts_CostumeDialog = Tween<TweenScale> ("ts_CostumeDialog", e.go_GetCostume);
		e.uiT_GetCostume = Add<UITexture> ("uiT_GetCostume", e.ts_Costume.gameObject);
		e.go_GetOneStamp = this.EventPopUp ("go_GetOneStamp", e);
		e.ts_GetOneStamp = Tween<TweenScale> ("ts_GetOneStamp", e.go_GetOneStamp, e.gameObject, "finishOneStamp");
		e.tc_GetOneStamp = Tween<TweenColor> ("tc_GetOneStamp", e.go_GetOneStamp);
		e.uiLabel_OneStamp = Add<UILabel> ("uiLabel_OneStamp", e.go_GetOneStamp);
		e.go_StampSet = this.EventPopUp ("go_StampSet", e);
		// Ten stamp tweens, ts_Stamp_1 to ts_Stamp_10, all reporting finishStampAnimation.
		for (int i = 0; i < 10; i++) {
			e.ts_Stamp.Add (Tween<TweenScale> ("ts_Stamp_" + (i + 1), e.go_StampSet, e.gameObject, "finishStampAnimation"));
		}
	}

	GameObject EventPopUp (string name, EventPopUpController e) {
		// Inactive under the event controller and listed in popups, so Show reports it as "popup:
		// go_<name>" once something activates it.
		GameObject go = Obj (name, e.gameObject, false);
		this.popups.Add (go);
		return go;
	}

	void Tutorials () {
		TutorialController t = Add<TutorialController> ("TutorialController");
		t.gameObject.AddComponent<TutorialListener> ();
		// The click button starts inactive; the tutorial icon and labels are its children, so they
		// are hidden along with it.
		TutorialBtn click = t.tutorialBtn = Add<TutorialBtn> ("tutorial_click", t.gameObject, false);
		click.tutorialController = t;
		click.tutorialBtnType = TutorialBtnType.click;
		t.uis_TutorialIcon = Add<UISprite> ("tutorial_icon", click.gameObject);
		t.uiLabel_Title = Add<UILabel> ("tutorial_title", click.gameObject);
		t.uiLabel_Desc = Add<UILabel> ("tutorial_desc", click.gameObject);
		foreach (string name in TutorialNames) {
			GameObject root = Obj ("tutorial_" + name, t.gameObject, false);
			this.popups.Add (root);
			// Each tutorial has one step, using title and description keys derived from its name
			// and its own scale tween with no receiver; saveName repeats the root's name.
			TutorialInfo step = new TutorialInfo { title = "tutorial_" + name, desc = "tutorial_" + name + "_desc", spriteName = string.Empty, root = root,
				ts_root = Tween<TweenScale> ("ts_root", root), autoClose = !ManualTutorials.Contains (name) };
			t.tutorialSet.Add (new TutorialSet { tutorialName = name, saveName = "tutorial_" + name, tutorialInfo = new List<TutorialInfo> { step } });
		}
	}

	#endregion
}
