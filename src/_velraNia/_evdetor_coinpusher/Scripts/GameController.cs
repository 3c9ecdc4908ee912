/*
 * Central controller for a coin-pusher table. Start loads saved player values into fields, and
 * Update then runs per-frame timers for coin regeneration, combo bonuses, themed side-character
 * periods and extra puzzle time. Coin-removal events grant coins, XP, power-ups and plush counts.
 * Screen changes go through setGameState, which stores a pending state and applies it either at
 * once or, for states that need a fade, when the transition reports a blackout through
 * onTransitionShow; usePendingGameState then moves the camera, character, music, ads and UI
 * panels. Coins, XP and jackpot are written back to PlayerData every five seconds, with a full
 * save on pause, quit and vendor rewards; on resume, coins regenerated while away are credited.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using Muneris;
using Muneris.VirtualStore;
using System.Collections.Generic;

/// <summary>
/// Scene-wide singleton. Static members reach it through _SharedInstance, which Awake sets, so
/// static helpers such as GetVenderPoints need Awake to have run before they are called.
/// </summary>
public class GameController : MonoBehaviour {

    static GameController _SharedInstance;
    public static GameController SharedInstance => _SharedInstance;

    /// <summary>
    /// Screens and modes the controller switches between. Interrupt has no case in
    /// usePendingGameState, so applying it only updates gameState and raises GameStateChanged.
    /// </summary>
    public enum GameState {
        MainScreen,
        JackPotWheel,
        JackPotBox,
        JackPotSlot,
        Missions,
        Dolls,
        Store,
        Collections,
        DressUp,
        Stamps,
        Title,
        Options,
        Interrupt,
    };

    /// <summary>
    /// Applied state. Within this class it changes only in usePendingGameState; setGameState first
    /// writes the requested value to _pendingGameState.
    /// </summary>
    public GameState gameState;
    public Camera mainCam;

    public BonusDropper bonusDropper;
    public SlotMachine slotMachine;
    public WallController wallController;
    public PusherController pusherController;
    public InventoryController inventoryController;
    public CharController characterController;
    public MusicController musicController;
    public JackPotWheelController jackPotController;
    public SlotHandleController slotHandleController;
    public BoxesController boxesController;
    public MissionController missions;
    public CostumeController costumes;
    public StampController stamps;
    public FlagsController flags;
    public TableState tableState;
    public CostumeController costumeController;
    public GameNotificationController gameNotifications;
    public PuzzleController puzzleController;
    public GetCoinNotificationViewController getCoinNotificationViewController;

    int gameUsedCoin = 0;
    /// <summary>
    /// Coins collected since Start in this run, reset in Start and never saved. From the 40th
    /// onward, each further collected money coin starts the missions tutorial coroutine.
    /// </summary>
    int getCoinPerGame = 0;

    /// <summary>
    /// UI roots switched as a set by usePendingGameState: each state turns at most one of these on
    /// and the listed others off. uiPromo and uiNotice are not touched there.
    /// </summary>
    public GameObject uiMain, uiCollections, uiMissions, uiDolls, uiShop, uiDressup, uiStamps, uiTitle, uiJackpotWheel, uiOptions, uiOffers, uiPromo, uiNotice;
    /// <summary>
    /// Camera poses copied onto mainCam when a state is applied. camT_game serves both the main
    /// table and the menu panels.
    /// </summary>
    public Transform camT_game, camT_wheel, camT_slot, camT_boxes, camT_dressing, camT_title;
    /// <summary>
    /// Matching character poses. JackPotBox and the menu states leave the character where it is.
    /// </summary>
    public Transform chaT_game, chaT_wheel, chaT_slot, chaT_boxes, chaT_dressing;

    /// <summary>
    /// Themed tables. switchTheme swaps between them, and usePendingGameState picks the main-screen
    /// music from whichever is active.
    /// </summary>
    public GameObject table_Main, table_Odie, table_Arlene, table_Orson;
    public Material mat_pusherMain, mat_pusherOdie, mat_pusherArlene, mat_pusherOrson;
    public GameObject character_Odie, character_Arlene, character_Orson;

    /// <summary>
    /// Colliders at the coin exits. solidizeCoinCollectors makes them solid while the jackpot wheel
    /// is up and turns them back into triggers on the main screen and when a theme starts.
    /// </summary>
    public Collider[] coinCollectors;

    public GameObject prefab_LevelUpEffect;

    public UILabel label_level, label_coins, label_accumulatedJackpot;
    /// <summary>
    /// coinRegenSlider shows progress toward the next regenerated coin and sits full once coinsMax
    /// is reached.
    /// </summary>
    public UISlider slider_levelProgress, coinRegenSlider;
    public UILabel labelMissionTimeLeft;

    public UISlicedSprite uiss_BGM1, uiss_BGM2;
    public UISlicedSprite uiss_SFX1, uiss_SFX2;
    public UISlicedSprite uiss_Notice1, uiss_Notice2;
    public UILabel uiL_BGMState, uiL_SFXState, uiL_NotificationState;
    public UILabel uiL_Version;
    public string btnOffColor = "UI_Shop_c1", btnOnColor = "UI_Shop_c2";

    /// <summary>
    /// Set by increaseXP on every fifth level when the current version is not yet marked reviewed.
    /// Update clears it and starts askForReview only once isMainSceneQuiet holds.
    /// </summary>
    bool _isPendingToAskForReview = false;
    /// <summary>
    /// True while a collection sub panel is open. The back key closes it before any popup or state
    /// change, second only to the native back handler.
    /// </summary>
    bool _isInCollectionSubPanel = false;


    /// <summary>
    /// Spendable coins. Time-based regeneration only raises this up to coinsMax, and offline
    /// regeneration caps at it too. Collected coins and vendor rewards add without any cap.
    /// </summary>
    public int coinsAvailable = 0;
    /// <summary>
    /// Multiplier on how fast the combo window drains in handleCoins. At 1 the window lasts one
    /// second; at 2 it lasts half a second.
    /// </summary>
    public float coinsDroppedTogetherTimeOutSpeed = 1f;
    /// <summary>
    /// Seconds per coin while playing. Start overwrites it from PlayerData, and the reduce-time
    /// purchase halves it, so 30 becomes 15.
    /// </summary>
    public float coinRegenerationSeconds = 30f;
    /// <summary>
    /// Seconds per coin while away, used by handleOfflineCoinRegen and createOfflineNotfication. It
    /// is also loaded from PlayerData and halved by the purchase.
    /// </summary>
    public float coinsRegenerationSeconds_offline = 660f;
    /// <summary>
    /// Cap for online and offline time-based regeneration, and the target the refill reminder
    /// counts toward.
    /// </summary>
    public int coinsMax = 10;
    public float jackPotIncreaseSeconds = 5f;
    /// <summary>
    /// Collected money coins needed before handlePlushGeneration spawns one plush. With 25, every
    /// 25th collected coin triggers a spawn, whatever each coin was worth.
    /// </summary>
    public int coinsForPlush = 25;
    /// <summary>
    /// XP needed to leave a level is the level times this value. At 25, level 1 needs 25 and level
    /// 4 needs 100.
    /// </summary>
    public int xpMultiplier = 25;
    /// <summary>
    /// Jackpot display total. Each collected money coin adds exactly 1, whatever its coin value.
    /// </summary>
    public int accumulatedJackPot = 1000;
    public bool finishedAllCoinsOnce = false;
    /// <summary>
    /// Minimum gap between two showings of the same promotion, in seconds; 28800 seconds is eight
    /// hours.
    /// </summary>
    public int secForShowPromotionOnce = 28800;

    public AudioClip audio_levelUp;
    public AudioClip audio_WinJackpot;

    /// <summary>
    /// Android Java class created in Start. The back key handler calls its static onBackPressed
    /// first and stops there if that returns true.
    /// </summary>
    private AndroidJavaClass jc;

    /// <summary>
    /// Current level. Raised one step at a time by increaseXP and saved to PlayerData at once on
    /// each level-up.
    /// </summary>
    private int _LEVEL = 1;
    /// <summary>
    /// XP within the current level. increaseXP subtracts the threshold on each level-up, so this is
    /// progress toward the next level, not a lifetime total.
    /// </summary>
    private int _XP = 0;
    /// <summary>
    /// Collected money coins toward the next plush spawn. handlePlushGeneration resets it to 0 when
    /// it spawns one.
    /// </summary>
    private int _coinsDroppedTotal = 0;
    /// <summary>
    /// Money coins collected within the current combo window. A count of 5 spawns a bonus Coin_2; a
    /// count of 10 spawns a Coin_3 and resets the count.
    /// </summary>
    private int _coinsDroppedTogether = 0;
    /// <summary>
    /// Reduce-regeneration purchase flag. Every regeneration interval in this class is halved while
    /// it is set.
    /// </summary>
    private bool _boughtReduceGenCoinTime = false;
    /// <summary>
    /// Seconds left in the combo window. Each collected money coin resets it to 1, and handleCoins
    /// drains it and zeroes the combo when it runs out.
    /// </summary>
    private float _coinsDroppedTogetherTimeOut = 0f;
    /// <summary>
    /// Seconds until the next regenerated coin. It starts at 0, so the first handleCoins call
    /// restarts the timer and grants a coin if below coinsMax.
    /// </summary>
    private float _coinsRegenTimeOut = 0f;
    /// <summary>
    /// Plush owned per character. updateSideCharacters spends four of one kind to start that
    /// character's themed period.
    /// </summary>
    private int _plushCount_Odie = 0;
    private int _plushCount_Arlene = 0;
    private int _plushCount_Orson = 0;
    public int plushCount_Odie => _plushCount_Odie;
    public int plushCount_Arlene => _plushCount_Arlene;
    public int plushCount_Orson => _plushCount_Orson;


    /// <summary>
    /// Seconds of extra puzzle time left. Update counts it down in real time, the Orson theme adds
    /// 60 at a time, and while it is positive each level-up spawns a second Egg.
    /// </summary>
    public float _ExtraPuzzleTime = 0;

    /// <summary>
    /// Editor-only switch. When set, Start clears PlayerPrefs before any saved values are read.
    /// </summary>
    public bool resetOnPlay = false;

    /// <summary>
    /// Loaded from and saved back to PlayerData; this class otherwise only passes it through.
    /// </summary>
    private bool _dSaveState = false;
    public bool dSaveState {
        get { return _dSaveState; }
        set {
            _dSaveState = value;
        }
    }

    /// <summary>
    /// Coins reported by CoinDropper. The count is saved, so each milestone report in onCoinDropped
    /// is sent once as the counter passes it.
    /// </summary>
    private int _numCoinsPushed = 0;

    /// <summary>
    /// Seconds left in the current themed period. At 0 or below, the main table is in use and a new
    /// theme may start.
    /// </summary>
    private float _SideCharacterTime = 0f;

    /// <summary>
    /// Requested state waiting to be applied. usePendingGameState resets it to MainScreen each time
    /// it applies it.
    /// </summary>
    private GameState _pendingGameState;

    #region Munerismodification
    /// <summary>
    /// Whether the back key opened the quit dialog, so that a second press closes it. It is reset
    /// when the dialog reports a choice.
    /// </summary>
    bool isQuitDialogOpen = false;
    #endregion
    #region Pickup Game

    /// <summary>
    /// Static reward entry: adds the amount to coins, refreshes labels, shows a popup and saves
    /// everything. With an amount of 0, only the message (or an empty body) is shown. With an
    /// amount such as 50 and message text, the popup shows the text, a blank line, then the
    /// received line with 50 and the coins word.
    /// </summary>
    public static void GetVenderPoints ( int amount, string msg ) {
        Debug.Log ( "- Collected Vendor Points: " + amount );
        _SharedInstance.coinsAvailable += amount;
        _SharedInstance.refreshUI ();
        Localization l = Localization.instance;
        if(amount == 0) {

            NoticePopUpController.ShowNoticePopUp ( new NoticePopUpInfo (
                l.Get ( "Hurray" ), string.IsNullOrEmpty ( msg ) ? string.Empty : msg ), false );
        } else {

            NoticePopUpController.ShowNoticePopUp ( new NoticePopUpInfo (
                l.Get ( "Hurray" ),
                ( string.IsNullOrEmpty ( msg ) ? string.Empty : msg + "\n\n" ) + l.Get ( "You have received" ) + "\n" + amount + " " + l.Get ( "Coins" ) + "!" ), false );
        }
        // Full save, so the reward is kept even if the app is closed right after.
        _SharedInstance.saveAll ();
    }

    /// <summary>
    /// Shows an externally supplied title and message in the notice popup, then saves all progress.
    /// </summary>
    public static void ShowMunerisMSG ( string title, string msg ) {
        Debug.Log ( "- Show Muneris msg" );
        NoticePopUpController.ShowNoticePopUp ( new NoticePopUpInfo (
            title, msg ), false );
        _SharedInstance.saveAll ();
    }

    /// <summary>
    /// Quits only when the chosen option's text equals the configured quit-confirm text and the
    /// game is on the main screen. Any other option or state is ignored.
    /// </summary>
    public static void IntrepretMunerisAlertOption ( string option ) {
        Debug.Log ( "- Alert Option Clicked: " + option );
        if ( option == AppConfigController.GetCurrentAppConfig ().quitAppConfirmText ) {
            switch ( _SharedInstance.gameState ) {
                case GameState.MainScreen:
                    Application.Quit ();
                    break;
            }
        }
    }
    #endregion

    /// <summary>
    /// Raised after usePendingGameState has set camera, UI and music for the new state.
    /// </summary>
    public delegate void GameStateEvent ();
    public static event GameStateEvent GameStateChanged;

    /// <summary>
    /// Sets the singleton before any Start runs, then subscribes to dialog, transition, slot
    /// reward, coin-drop, language and rating events. OnDisable removes these subscriptions.
    /// </summary>
    void Awake () {
        _SharedInstance = this;
        this.addListeners ();
        VirtualStore.QueryProductPackages ();
    }

    /// <summary>
    /// Saved values are copied into fields first because setGameState, offline regeneration,
    /// updateXPBar and the tracking calls below all read them.
    /// </summary>
    void Start () {

        if ( Application.isEditor && resetOnPlay ) {
            PlayerPrefs.DeleteAll ();
        }
        _LEVEL = PlayerData.playerLevel;
        _XP = PlayerData.playerXP;
        _coinsDroppedTotal = PlayerData.coinsDroppedTotal;
        _coinsDroppedTogether = PlayerData.coinsDroppedTogether;
        _boughtReduceGenCoinTime = PlayerData.hasBoughtReduceGenCoinTime;
        coinRegenerationSeconds = PlayerData.coinRegenerationSeconds;
        coinsRegenerationSeconds_offline = PlayerData.coinsRegenerationSeconds_offline;
        coinsAvailable = PlayerData.coinsAvailable;
        accumulatedJackPot = PlayerData.accumulatedJackPot;
        finishedAllCoinsOnce = PlayerData.finishedAllCoinsOnce;
        _plushCount_Odie = PlayerData._plushCount_Odie;
        _plushCount_Arlene = PlayerData._plushCount_Arlene;
        _plushCount_Orson = PlayerData._plushCount_Orson;
        _dSaveState = PlayerData.dSaveState;
        _numCoinsPushed = PlayerData.numCoinsPushed;
        getCoinPerGame = 0;


        // Slot settings and missions are loaded before the first state is applied.
        slotMachine.loadSettings ();
        missions.loadMissions ();

        // gameState starts as MainScreen, so this takes the direct path in setGameState and
        // applies the main screen at once.
        this.setGameState ( GameState.MainScreen );


        // Subscribed here rather than in Awake and removed only in OnDestroy, so coin removal
        // keeps being handled while the component is disabled.
        CoinKiller.CoinKilled += this.CoinDestroyedEvent;

        //calc wait time back as coin
        this.handleOfflineCoinRegen ();

        checkBGM ();
        checkSFX ();

        checkSecondDayLogin ();

        showWarningMsg ();

        // Redraws the level bar from loaded XP. Because it goes through increaseXP(0), it also
        // levels up if the stored XP already reaches the threshold.
        this.updateXPBar ();
        // Starts the five-second critical save loop, which runs for the life of this component.
        this.StartCoroutine ( this.saveGameRegularly () );

        #region Tracking
        Muneris.AppEvent.AppEvents.Report ( "featured" );

        LogStartCoinEvent ();
        #endregion

        #region Munerismodification
        isQuitDialogOpen = false;
        #endregion
        VirtualStore.QueryProductPackages ();

        jc = new AndroidJavaClass("com.chartboost.sdk.Chartboost");
    }

    /// <summary>
    /// Shows the start warning once, then records it under the ShowWarningMsg preference so later
    /// starts skip it.
    /// </summary>
    void showWarningMsg () {
        if ( PlayerPrefs.GetInt ( "ShowWarningMsg", 0 ) == 0 ) {
            Localization l = Localization.instance;
            NoticePopUpController.ShowNoticePopUp ( new NoticePopUpInfo (
                l.Get ( "Notice" ), l.Get ( "game_start_warning" ) ), false );
            PlayerPrefs.SetInt ( "ShowWarningMsg", 1 );
        }
    }

    /// <summary>
    /// Each handler added here has a matching removal in removeListeners.
    /// </summary>
    void addListeners () {
        QuitGameDialogController.OnClickedQuitApp += this.onClickedQuitGame;
        EventPopUpController.OnTransitionShow += this.onTransitionShow;
        SlotMachine.OnGetSlotMachineReward += this.onGetSlotMachineReward;
        CoinDropper.CoinDropped += this.onCoinDropped;
        LocalizationBtn.OnSwitchLanguage += this.onSwitchLanguage;
        #region Pickup Game
        RatingViewController.OnClickedRating += this.onClickedRating;
        #endregion
    }

    void removeListeners () {
        QuitGameDialogController.OnClickedQuitApp -= this.onClickedQuitGame;
        EventPopUpController.OnTransitionShow -= this.onTransitionShow;
        SlotMachine.OnGetSlotMachineReward -= this.onGetSlotMachineReward;
        CoinDropper.CoinDropped -= this.onCoinDropped;
        LocalizationBtn.OnSwitchLanguage -= this.onSwitchLanguage;

        #region Pickup Game
        RatingViewController.OnClickedRating -= this.onClickedRating;

        #endregion
    }

    /// <summary>
    /// Removes the Awake subscriptions only; CoinKilled stays subscribed until OnDestroy.
    /// </summary>
    void OnDisable () {
        this.removeListeners ();
    }

    void OnDestroy () {
        CoinKiller.CoinKilled -= this.CoinDestroyedEvent;
    }

    /// <summary>
    /// On pause, this saves everything, including the last-played time, schedules the refill
    /// reminder and logs the coin bucket. On resume, it credits time away, rechecks login days,
    /// logs again and clears pending status-bar notifications. handleOfflineCoinRegen measures the
    /// time away from the timestamp saved on pause.
    /// </summary>
    void OnApplicationPause ( bool pause ) {
        if ( pause ) {
            this.saveAll ();
            this.createOfflineNotfication ();

            #region Tracking
            this.LogLeaveCoinEvent ();
            #endregion
        } else {
            this.handleOfflineCoinRegen ();
            this.checkSecondDayLogin ();


            #region Tracking
            this.LogStartCoinEvent ();
            #endregion

            NotificationController.StopAllStatusBarNotifications ();
        }
    }

    /// <summary>
    /// Schedules a reminder for when offline regeneration would refill to coinsMax. For example,
    /// with coinsMax 10, 4 coins and a 660 s interval, the delay is 6 × 660 = 3960 s; with the
    /// purchase the interval is 330 s and the delay 1980 s. Nothing is scheduled when notifications
    /// are off or coins are already at or above the cap.
    /// </summary>
    void createOfflineNotfication () {
        if ( NotificationController.IsNotificationOnline () ) {
            int lackCoinCount = this.coinsMax - this.coinsAvailable;
            if ( lackCoinCount > 0 ) {
                // The int cast drops any fractional second from the delay.
                int regenSeconds = ( int ) ( lackCoinCount * ( this._boughtReduceGenCoinTime ? this.coinsRegenerationSeconds_offline / 2 : this.coinsRegenerationSeconds_offline ) );
                Debug.Log ( "Seconds left to have remaingin offline coins: " + regenSeconds );
                NotificationController.ShowStatusBarNotification (
                    String.Empty,
                    Localization.instance.Get ( "remind_fullOfflineCoins" ),
                    regenSeconds,
                    String.Empty );
            } else {
                Debug.Log ( "Coins exceeds offline-gen max" );
            }
        } else {
            Debug.Log ( "Notification is turned off" );
        }
    }


    /// <summary>
    /// Relabels the options buttons with the new language's ON and OFF strings.
    /// </summary>
    void onSwitchLanguage () {
        this.updateBGMBtn ();
        this.updateSFXBtn ();
        this.updateNotificationBtn ();
    }

    /// <summary>
    /// Per-frame order: back key, labels, extra puzzle countdown, themed period, plush spawn, coin
    /// regeneration and combo timers, jackpot check, then the review prompt.
    /// </summary>
    void Update () {
        this.checkBackBtnClicked ();

        this.refreshUI ();

        if ( this._ExtraPuzzleTime > 0 ) {
            // Dividing the scaled deltaTime by timeScale recovers real elapsed seconds, so slow
            // motion or speed-up does not stretch this countdown.
            this._ExtraPuzzleTime -= Time.deltaTime / Time.timeScale;
        }

        this.updateSideCharacters ();
        this.handlePlushGeneration ();
        this.handleCoins ();

        // setGameState re-checks hasAllJackPotNumbers, so the numbers must be cleared only after
        // the call. Clearing them first would make it fall back to MainScreen.
        if ( this.inventoryController.hasAllJackPotNumbers () ) {
            this.setGameState ( GameState.JackPotWheel );
            this.inventoryController.clearJackPotNumbers ();
        }

        #region Pickup Game
        if ( this._isPendingToAskForReview && this.isMainSceneQuiet ()) {
            this._isPendingToAskForReview = false;
            this.StartCoroutine ( this.askForReview ( 5f ) );
        }
        #endregion
    }

    /// <summary>
    /// True only on the main screen with no boost running: no themed period, speed time, extend
    /// uses, queued bonus coins, wall time, slot spare time or extra puzzle time. Used to hold back
    /// the review prompt until play is calm.
    /// </summary>
    public bool isMainSceneQuiet () {
        return this._SideCharacterTime <= 0f
            && this.pusherController.speedTime <= 0
            && this.pusherController.extendCount <= 0
            && this.bonusDropper.numCoinsToDrop () <= 0
            && this.wallController.wallUpTime <= 0f
            && this.slotMachine._slotSpareTime <= 0f
            && this._ExtraPuzzleTime <= 0f
            && this.gameState == GameState.MainScreen;
    }

    #region Pickup Game
    /// <summary>
    /// For Rate, opens the review page and stores a per-version flag, which stops increaseXP from
    /// queuing further prompts for this version. Other button types do nothing here.
    /// </summary>
    private void onClickedRating ( RatingBtnType btnType ) {
        if ( btnType == RatingBtnType.Rate ) {
            Application.OpenURL ( AppConfigController.GetCurrentAppConfig ().reviewURL );
            PlayerPrefs.SetInt ( "reviewed_" + AppConfigController.GetCurrentAppConfig ().version, 1 );
        }
    }
    #endregion
    /// <summary>
    /// Counts coins dropped onto the table and reports the milestones 50, 100, 200 and 500 as
    /// actions 4 to 7. Equality checks make each fire once as the saved counter passes it.
    /// </summary>
    private void onCoinDropped () {
        this._numCoinsPushed++;
        if ( this._numCoinsPushed == 50 ) {
            this.reportCompleteAction ( 4 );
        }
        if ( this._numCoinsPushed == 100 ) {
            this.reportCompleteAction ( 5 );
        }
        if ( this._numCoinsPushed == 200 ) {
            this.reportCompleteAction ( 6 );
        }
        if ( this._numCoinsPushed == 500 ) {
            this.reportCompleteAction ( 7 );
        }
    }

    /// <summary>
    /// Wraps the id in a Hashtable under ActionId and reports it as a CompleteAction app event. Ids
    /// 1 to 3 come from login days, 4 to 7 from pushed-coin milestones.
    /// </summary>
    private void reportCompleteAction ( int actionId ) {
        Hashtable actionInfo = new Hashtable ();
        actionInfo.Add ( "ActionId", actionId );
        Muneris.AppEvent.AppEvents.Report ( "CompleteAction", actionInfo );
    }

    /// <summary>
    /// Handles every coin removed by a CoinKiller. Money coins collected at the front feed the
    /// combo, plush and jackpot counters and grant coins and XP equal to their value: 1, 2, 3, or 5
    /// for Giant. Money coins that fall into a slot hole start the slot machine, and losses off
    /// either side are only logged. Other coin types count only when collected and grant power-ups,
    /// XP, puzzle pieces or plush.
    /// </summary>
    public void CoinDestroyedEvent ( CoinKiller.KillerMode killerMode, CoinController cC ) {
        bool showMissionTutor = false;
        #region Logger
        FlurryController.LogEvent ( "Coin Dozer - Collect Item", "type", cC.coinType.ToString () );
        #endregion
        if ( cC.coinType == CoinController.CoinType.Coin_1 ||
            cC.coinType == CoinController.CoinType.Coin_2 ||
            cC.coinType == CoinController.CoinType.Coin_3 ||
            cC.coinType == CoinController.CoinType.Coin_Giant ) {

            if ( killerMode == CoinKiller.KillerMode.CollectCoin ) {
                #region Logger
                FlurryController.LogEvent ( "Coin Drop", "Drop Side", "Collector" );
                #endregion
                // Each collected money coin reopens the one-second combo window that handleCoins
                // drains.
                this._coinsDroppedTogether++;
                this._coinsDroppedTogetherTimeOut = 1f;
                this._coinsDroppedTotal++;
                this.accumulatedJackPot++;
                getCoinPerGame++;
                if(getCoinPerGame >= 40) {
                    showMissionTutor = true;
                }

                // The count of 10 is checked before 5 and resets the count. For example, ten quick
                // coins spawn a Coin_2 at the fifth and a Coin_3 at the tenth, then counting
                // starts over.
                if ( this._coinsDroppedTogether == 10 ) {
                    this._coinsDroppedTogether = 0;
                    this._coinsDroppedTogetherTimeOut = 0f;
                    this.bonusDropper.Spawn ( CoinController.CoinType.Coin_3 );
                }
                if ( this._coinsDroppedTogether == 5 ) {
                    this.bonusDropper.Spawn ( CoinController.CoinType.Coin_2 );
                }

                switch ( cC.coinType ) {
                    case CoinController.CoinType.Coin_1:
                        this.coinsAvailable += 1;
                        this.increaseXP ( 1 );
                        this.refreshUI ();
                        this.getCoinNotificationViewController.showGetCoinNotification(1);
                        break;
                    case CoinController.CoinType.Coin_2:
                        this.coinsAvailable += 2;
                        this.increaseXP ( 2 );
                        this.refreshUI ();
                        this.getCoinNotificationViewController.showGetCoinNotification(2);
                        break;
                    case CoinController.CoinType.Coin_3:
                        this.coinsAvailable += 3;
                        this.increaseXP ( 3 );
                        this.refreshUI ();
                        this.getCoinNotificationViewController.showGetCoinNotification(3);
                        break;
                    case CoinController.CoinType.Coin_Giant:
                        this.coinsAvailable += 5;
                        this.increaseXP ( 5 );
                        this.refreshUI ();
                        this.getCoinNotificationViewController.showGetCoinNotification(5);
                        break;
                }
            }
            if ( killerMode == CoinKiller.KillerMode.StartSlotMachineR ||
                 killerMode == CoinKiller.KillerMode.StartSlotMachineL ) {
                #region Logger
                if ( killerMode == CoinKiller.KillerMode.StartSlotMachineL )
                    FlurryController.LogEvent ( "Coin Drop", "Slot Hole", "Left" );
                else if ( killerMode == CoinKiller.KillerMode.StartSlotMachineR )
                    FlurryController.LogEvent ( "Coin Drop", "Slot Hole", "Right" );
                FlurryController.LogEvent ( "Slot Machine - Triggered" );
                #endregion
                // Passes the coin type's underlying enum value plus one as the slot machine
                // argument.
                this.slotMachine.StartSlotMachine ( ( int ) cC.coinType + 1 );
            }

            if ( killerMode == CoinKiller.KillerMode.KillCoinL ) {
                #region Logger
                FlurryController.LogEvent ( "Coin Drop", "Drop Side", "Left" );
                #endregion
            }
            if ( killerMode == CoinKiller.KillerMode.KillCoinR ) {
                #region Logger
                FlurryController.LogEvent ( "Coin Drop", "Drop Side", "Right" );
                #endregion
            }
        } else {
            if ( killerMode == CoinKiller.KillerMode.CollectCoin ) {
                // Collected power-ups stack: extend adds one use, speed adds 10 s, wall adds 15 s,
                // giant queues a giant coin and shower drops 20 coins.
                switch ( cC.coinType ) {
                    case CoinController.CoinType.Function_Extend:
                        this.pusherController.extendCount++;
                        break;
                    case CoinController.CoinType.Function_Giant:
                        this.bonusDropper.Spawn ( CoinController.CoinType.Coin_Giant );
                        break;
                    case CoinController.CoinType.Function_Shower:
                        this.bonusDropper.Shower ( 20 );
                        break;
                    case CoinController.CoinType.Function_Speed:
                        this.pusherController.speedTime += 10f;
                        break;
                    case CoinController.CoinType.Function_Wall:
                        this.wallController.addSeconds ( 15 );
                        break;
                    case CoinController.CoinType.MysteryBox:
                        // One draw splits into three roughly equal outcomes. Below 0.34 adds 15
                        // wall seconds, below 0.67 adds a one-minute spare, and the rest adds a
                        // jackpot number with no notification.
                        float rndValue = UnityEngine.Random.value;
                        if ( rndValue < 0.34f ) {
                            this.wallController.addSeconds ( 15 );
                            this.gameNotifications.addNotification ( GameNotificationController.notificationType.collect_instant_walls );
                        } else if ( rndValue < 0.67f ) {
                            this.inventoryController.powerUpCount_Spare_1Min++;
                            this.gameNotifications.addNotification ( GameNotificationController.notificationType.inventoryGet_spare1 );
                        } else {
                            this.inventoryController.powerUpCount_JackPotNumber++;
                        }
                        break;
                    case CoinController.CoinType.XP_15:
                        this.increaseXP ( 15 );
                        break;
                    case CoinController.CoinType.XP_30:
                        this.increaseXP ( 30 );
                        break;
                    case CoinController.CoinType.XP_50:
                        this.increaseXP ( 50 );
                        break;
                    case CoinController.CoinType.Egg:
                        this.puzzleController.addRandomPuzzlePiece ();
                        break;
                    case CoinController.CoinType.Plush_Odie:
                        // The chained assignment raises the field and writes the new total to
                        // PlayerData in one step, so plush gains are stored without waiting for
                        // saveAll.
                        PlayerData._plushCount_Odie = _plushCount_Odie += 1;
                        break;
                    case CoinController.CoinType.Plush_Arlene:
                        PlayerData._plushCount_Arlene = _plushCount_Arlene += 1;
                        break;
                    case CoinController.CoinType.Plush_Orson:
                        PlayerData._plushCount_Orson = _plushCount_Orson += 1;
                        break;
                }
            }
        }
        if ( showMissionTutor )
            StartCoroutine ( missionsTutor () );
    }

    /// <summary>
    /// Waits one frame so the coin event finishes first. It then opens the Missions screen unless
    /// already there or the tutorial step is done, and shows the Missions tutorial.
    /// </summary>
    IEnumerator missionsTutor () {
        yield return null;
        if (this.gameState != GameState.Missions && !TutorialController.IsFinishTutorStep ( "Missions" )) {
            this.setGameState ( GameState.Missions );
        }
        TutorialController.ShowTutorial ( "Missions" );
    }
    

    /// <summary>
    /// true makes the collectors solid (not triggers); false restores trigger behaviour.
    /// </summary>
    void solidizeCoinCollectors ( bool b ) {
        foreach ( Collider c in this.coinCollectors ) {
            c.isTrigger = !b;
        }
    }

    /// <summary>
    /// On the first run, records the first login in invariant culture. It then reports action 1, 2
    /// or 3 when the elapsed time falls in the second, third or fourth day. For example, 30 hours
    /// is 108000 s, which lies in [86400, 172800) and reports action 1. It runs on every start and
    /// resume, so the same window can be reported more than once.
    /// </summary>
    void checkSecondDayLogin () {
        if ( PlayerData.firstTimeLoginDate == string.Empty ) {
            DateTime curTime = DateTime.Now;
            PlayerData.firstTimeLoginDate = curTime.ToString ( CultureInfo.InvariantCulture );
        }

        int targetSec = 86400;
        DateTime firstTimeLogin;
        // A failed parse leaves DateTime.MinValue, which makes the span far longer than four days,
        // so no action is reported.
        DateTime.TryParse ( PlayerData.firstTimeLoginDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out firstTimeLogin );
        TimeSpan span = TimeManager.GetCurrentDateTime () - firstTimeLogin;
        float time_past_Sec = ( float ) span.TotalSeconds;

        if ( time_past_Sec >= targetSec && time_past_Sec < targetSec * 2 ) {
            this.reportCompleteAction ( 1 );
        }
        if ( time_past_Sec >= targetSec * 2 && time_past_Sec < targetSec * 3 ) {
            this.reportCompleteAction ( 2 );
        }
        if ( time_past_Sec >= targetSec * 3 && time_past_Sec < targetSec * 4 ) {
            this.reportCompleteAction ( 3 );
        }
    }

    /// <summary>
    /// Full save: regeneration intervals, critical values, combo and plush progress, the
    /// last-played time used by offline regeneration, and the pushed-coin count.
    /// </summary>
    public void saveAll () {
        PlayerData.coinRegenerationSeconds = coinRegenerationSeconds;
        PlayerData.coinsRegenerationSeconds_offline = coinsRegenerationSeconds_offline;

        this.saveCriticalData ();

        PlayerData.coinsDroppedTotal = this._coinsDroppedTotal;
        PlayerData.coinsDroppedTogether = this._coinsDroppedTogether;
        PlayerData.lastDateTimePlayed = DateTime.Now;

        PlayerData.numCoinsPushed = this._numCoinsPushed;
        PlayerData.dSaveState = _dSaveState;
    }

    /// <summary>
    /// Coins, XP and jackpot total. saveGameRegularly writes these every five seconds between full
    /// saves.
    /// </summary>
    private void saveCriticalData () {
        PlayerData.playerXP = this._XP;
        PlayerData.coinsAvailable = this.coinsAvailable;
        PlayerData.accumulatedJackPot = this.accumulatedJackPot;
    }

    private IEnumerator saveGameRegularly () {
        while ( true ) {
            this.saveCriticalData ();
            yield return new WaitForSeconds ( 5f );
        }
    }

    /// <summary>
    /// Receives the quit dialog's answer; only true starts the quit sequence.
    /// </summary>
    private void onClickedQuitGame ( bool b ) {
        isQuitDialogOpen = false;
        if ( b ) {
            this.StartCoroutine ( this.quitGame () );
        }
    }

    /// <summary>
    /// Saves and schedules the refill reminder. quitGame also calls this directly before ending the
    /// process.
    /// </summary>
    void OnApplicationQuit () {
        this.saveAll ();
        this.createOfflineNotfication ();
        Debug.Log ( "Appilcation Quit" );
    }

    /// <summary>
    /// Saves this controller and each listed subsystem, waits one frame, then ends the process
    /// directly rather than through Application.Quit, except when running in the macOS editor.
    /// </summary>
    private IEnumerator quitGame () {
        Debug.Log ( "! Prepare to quit game" );
        this.OnApplicationQuit ();
        costumes.OnApplicationQuit ();
        inventoryController.OnApplicationQuit ();
        missions.OnApplicationQuit ();
        puzzleController.OnApplicationQuit ();
        slotMachine.OnApplicationQuit ();
        stamps.OnApplicationQuit ();
        tableState.OnApplicationQuit ();

        yield return null;
        if ( Application.platform != RuntimePlatform.OSXEditor ) {
            System.Diagnostics.Process.GetCurrentProcess ().Kill ();
            Debug.Log ( "! Should not show this msg !s" );
        }
    }

    /// <summary>
    /// Back key handling in priority order: the native handler, an open collection sub panel, then
    /// the offline regeneration, cross-promotion, help and promotion popups, each of which consumes
    /// the press. Only when none applies does the current state decide: on the main screen the quit
    /// dialog toggles, and from a menu screen the game returns to the main screen. Jackpot, Title
    /// and Interrupt states ignore the key.
    /// </summary>
    void checkBackBtnClicked () {
        // On Android, the hardware back button arrives as Escape.
        if ( Input.GetKeyDown ( KeyCode.Escape ) ) {
            #region Munerismodification
            if(jc != null && jc.CallStatic<bool> ( "onBackPressed" ))
                return;
            #endregion
            if ( this._isInCollectionSubPanel ) {
                this.enableSubPanel ( false );
                return;
            }
            if ( OfflineRegenViewController.IsOfflineRegenPopUp () ) {
                OfflineRegenViewController.CloseOfflineRegenPopUp ();
                return;
            }
            if ( CrossPromoteViewController.IsCrossPromoting () ) {
                CrossPromoteViewController.ClosePopUp ();
                return;
            }
            if ( HelpPageController.IsInHelpPage () ) {
                HelpPageController.CloseHelpPage ();
                return;
            }
            if ( PromotionViewController.IsPromotionPopUp () ) {
                PromotionViewController.ClosePromotionPage ();
                return;
            }
            switch ( this.gameState ) {
                case GameState.MainScreen:
                    #region Munerismodification
                    if (!isQuitDialogOpen)
                    {
                        Debug.Log("open quit dialogue");
                        QuitGameDialogController.OpenQuitDialog();
                        isQuitDialogOpen = true;
                    }
                    else
                    {
                        QuitGameDialogController.CloseQuitDialog();
                        isQuitDialogOpen = false;
                    }
                    #endregion
                    break;
                case GameState.Missions:
                case GameState.Dolls:
                case GameState.Store:
                case GameState.Collections:
                case GameState.DressUp:
                case GameState.Stamps:
                case GameState.Options:
                    this.setGameState ( GameState.MainScreen );
                    break;
            }
        }
    }

    /// <summary>
    /// Credits whole coins for time away, using the halved interval when the purchase is owned. For
    /// example, 2000 s at 660 s gives 3 coins. With 8 of 10 coins and 5 regenerated, only 2 are
    /// added, and at or above coinsMax nothing is added. A clock set back gives a negative span,
    /// which is clamped to 0.
    /// </summary>
    void handleOfflineCoinRegen () {
        TimeSpan span = DateTime.Now - PlayerData.lastDateTimePlayed;
        int coinsRegenerated = Mathf.Max (
            ( int ) ( span.TotalSeconds / ( this._boughtReduceGenCoinTime ? this.coinsRegenerationSeconds_offline / 2 : this.coinsRegenerationSeconds_offline ) )
            , 0 );
        int coinsAdded = 0;

        if ( this.coinsAvailable < this.coinsMax ) {
            if ( this.coinsAvailable + coinsRegenerated <= this.coinsMax ) {
                this.coinsAvailable += coinsRegenerated;
                coinsAdded = coinsRegenerated;
            } else {
                coinsAdded = this.coinsMax - this.coinsAvailable;
                this.coinsAvailable = this.coinsMax;
            }
        }

        Debug.Log ( span.TotalSeconds + " seconds passed since last login" );
        Debug.Log ( this.coinsRegenerationSeconds_offline + " regeneration interval" );
        Debug.Log ( coinsRegenerated + " coins added from off-line regeneration." );


        #region OfflineRegen Message
        // The popup reports the coins actually added after the cap, not the regenerated count.
        if(coinsAdded >= 1) {
            OfflineRegenViewController.ShowOfflineRegenPopUp ( coinsAdded );
        }
        #endregion
    }

    /// <summary>
    /// Gives the jackpot popup 2.5 s, then requests the fade; the fade's blackout callback applies
    /// JackPotWheel.
    /// </summary>
    IEnumerator gotoJackpotWheel () {
        yield return new WaitForSeconds ( 2.5f );
        EventPopUpController.SceneTransition ( false );
    }

    /// <summary>
    /// Requests a state. Jackpot states, entering DressUp, and leaving a jackpot or DressUp for
    /// MainScreen all go through a scene transition and are applied at its blackout. Every other
    /// request is applied at once. Both paths store the request in _pendingGameState first.
    /// </summary>
    public void setGameState ( GameState state ) {
        #region Logger
        Debug.Log ( "Attempt to set state: " + state.ToString () );
        FlurryController.LogEvent ( "Change Game State - from->to", "from -> to", ( gameState.ToString () + " -> " + state.ToString () ) );
        FlurryController.LogEvent ( "Change Game State - " + state.ToString () );
        #endregion
        this._pendingGameState = state;
        switch ( state ) {
            case GameState.JackPotWheel:
                // The wheel opens only when every jackpot number is held. Otherwise nothing is
                // applied now and the pending state falls back to MainScreen.
                if ( this.inventoryController.hasAllJackPotNumbers () ) {
                    jackPotController.spinState = JackPotWheelController.jackPotWheelState.Ready;
                    EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.JackpotChance ) );
                    this.StartCoroutine ( this.gotoJackpotWheel () );
                    this.solidizeCoinCollectors ( true );
                } else {
                    this._pendingGameState = GameState.MainScreen;
                }
                break;
            case GameState.JackPotBox:
            case GameState.JackPotSlot:
                // Entering the slot resets the handle state to 0 before the fade.
                if ( this._pendingGameState == GameState.JackPotSlot )
                    this.slotHandleController._handleState = 0;
                // state is never MainScreen in this case, so the transition is always called with
                // true.
                EventPopUpController.SceneTransition ( !( state == GameState.MainScreen ) );
                break;

            case GameState.DressUp:
                // Already in DressUp, so the state is applied directly without another fade.
                if ( gameState == GameState.DressUp ) {
                    this.usePendingGameState ();
                } else {
                    EventPopUpController.SceneTransition ( !( state == GameState.MainScreen ) );
                }
                break;
            case GameState.MainScreen:
                //hide ads
                MunerisCallBacks.Instance.HideBottomMunerisBannerAd ();
                switch ( gameState ) {
                    case GameState.JackPotWheel:
                    case GameState.JackPotBox:
                    case GameState.JackPotSlot:
                    case GameState.DressUp:
                        // Here state is MainScreen, so the transition is called with false.
                        EventPopUpController.SceneTransition ( !( state == GameState.MainScreen ) );
                        break;
                    default:
                        this.usePendingGameState ();
                        break;
                }
                break;
            default:
                this.usePendingGameState ();
                break;
        }
    }

    /// <summary>
    /// Transition callback. Only the blackout moment applies the pending state, so the swap happens
    /// while the screen is covered.
    /// </summary>
    void onTransitionShow ( bool blackOut ) {
        if ( blackOut ) {
            this.usePendingGameState ();
        }
    }

    /// <summary>
    /// Applies _pendingGameState and resets it to MainScreen, so a later blackout with no new
    /// request returns to the main screen. Each case sets music, camera pose and field of view (75
    /// for the table view, 60 for the jackpot and dressing close-ups), and in some cases the
    /// character pose, ad calls and the active UI root.
    /// </summary>
    private void usePendingGameState () {
        this.gameState = this._pendingGameState;
        this._pendingGameState = GameState.MainScreen;
        switch ( gameState ) {

            case GameState.MainScreen:
                //ui ads modification
                MunerisCallBacks.Instance.ShowMainMenuTakeOver ();
                MunerisCallBacks.Instance.HideBottomMunerisBannerAd ();
                this.musicController.musicMode = MusicController.MusicMode.Normal;
                // Theme tables are checked in order, so the last active one decides the music.
                if ( this.table_Odie.active ) {
                    this.musicController.musicMode = MusicController.MusicMode.Odie;
                }
                if ( this.table_Arlene.active ) {
                    this.musicController.musicMode = MusicController.MusicMode.Arlene;
                }
                if ( this.table_Orson.active ) {
                    this.musicController.musicMode = MusicController.MusicMode.Orson;
                }
                this.mainCam.transform.position = camT_game.position;
                this.mainCam.transform.rotation = camT_game.rotation;
                this.mainCam.fieldOfView = 75;
                this.characterController.transform.position = chaT_game.position;
                this.characterController.transform.rotation = chaT_game.rotation;

                this.uiMain.SetActiveRecursively ( true );
                this.uiCollections.SetActiveRecursively ( false );
                this.uiMissions.SetActiveRecursively ( false );
                this.uiDolls.SetActiveRecursively ( false );
                this.uiShop.SetActiveRecursively ( false );
                this.uiDressup.SetActiveRecursively ( false );
                this.uiStamps.SetActiveRecursively ( false );
                this.uiTitle.SetActiveRecursively ( false );
                this.uiJackpotWheel.SetActiveRecursively ( false );
                this.uiOptions.SetActiveRecursively ( false );
                this.uiOffers.SetActiveRecursively ( false );

                // Leaving the jackpot wheel turns the collectors back into triggers.
                this.solidizeCoinCollectors ( false );

                this.inventoryController.SetJackpotLights ();

                // Clears any sub panel flag, so the back key acts on the main screen again.
                this.enableSubPanel ( false );

                getCoinNotificationViewController.deactiveNotification();
                // Lets queued event popups show once the player is back on the table.
                EventPopUpController.CheckNextPopUp ();
                break;
            case GameState.JackPotWheel:
                this.musicController.musicMode = MusicController.MusicMode.Jackpot;
                SFXController.PlayOneShot ( this.audio_WinJackpot );
                this.mainCam.transform.position = camT_wheel.position;
                this.mainCam.transform.rotation = camT_wheel.rotation;
                this.mainCam.fieldOfView = 60;
                this.characterController.transform.position = chaT_wheel.position;
                this.characterController.transform.rotation = chaT_wheel.rotation;

                this.uiMain.SetActiveRecursively ( false );
                this.uiCollections.SetActiveRecursively ( false );
                this.uiMissions.SetActiveRecursively ( false );
                this.uiDolls.SetActiveRecursively ( false );
                this.uiShop.SetActiveRecursively ( false );
                this.uiDressup.SetActiveRecursively ( false );
                this.uiStamps.SetActiveRecursively ( false );
                this.uiTitle.SetActiveRecursively ( false );
                this.uiJackpotWheel.SetActiveRecursively ( true );
                this.uiOptions.SetActiveRecursively ( false );
                this.uiOffers.SetActiveRecursively ( false );

                if ( MunerisCallBacks.Instance.ADDelegate.BannerAdView != null )
                    MunerisCallBacks.Instance.ADDelegate.BannerAdView.Hide ();
                break;
            case GameState.JackPotSlot:
                this.musicController.musicMode = MusicController.MusicMode.JackpotSlot;
                this.mainCam.transform.position = camT_slot.position;
                this.mainCam.transform.rotation = camT_slot.rotation;
                this.mainCam.fieldOfView = 60;
                this.characterController.transform.position = chaT_slot.position;
                this.characterController.transform.rotation = chaT_slot.rotation;

                this.uiMain.SetActiveRecursively ( false );
                this.uiCollections.SetActiveRecursively ( false );
                this.uiMissions.SetActiveRecursively ( false );
                this.uiDolls.SetActiveRecursively ( false );
                this.uiShop.SetActiveRecursively ( false );
                this.uiDressup.SetActiveRecursively ( false );
                this.uiStamps.SetActiveRecursively ( false );
                this.uiTitle.SetActiveRecursively ( false );
                this.uiJackpotWheel.SetActiveRecursively ( false );
                this.uiOptions.SetActiveRecursively ( false );
                this.uiOffers.SetActiveRecursively ( false );

                if (MunerisCallBacks.Instance.ADDelegate.BannerAdView != null)
                    MunerisCallBacks.Instance.ADDelegate.BannerAdView.Hide ();
                break;
            case GameState.JackPotBox:
                this.musicController.musicMode = MusicController.MusicMode.JackpotTapBox;
                this.mainCam.transform.position = camT_boxes.position;
                this.mainCam.transform.rotation = camT_boxes.rotation;
                this.mainCam.fieldOfView = 60;

                this.uiMain.SetActiveRecursively ( false );
                this.uiCollections.SetActiveRecursively ( false );
                this.uiMissions.SetActiveRecursively ( false );
                this.uiDolls.SetActiveRecursively ( false );
                this.uiShop.SetActiveRecursively ( false );
                this.uiDressup.SetActiveRecursively ( false );
                this.uiStamps.SetActiveRecursively ( false );
                this.uiTitle.SetActiveRecursively ( false );
                this.uiJackpotWheel.SetActiveRecursively ( false );
                this.uiOptions.SetActiveRecursively ( false );
                this.uiOffers.SetActiveRecursively ( false );

                // The boxes are reset on every entry to the tap-box jackpot.
                this.boxesController.resetBoxes ();

                if (MunerisCallBacks.Instance.ADDelegate.BannerAdView != null)
                    MunerisCallBacks.Instance.ADDelegate.BannerAdView.Hide ();
                break;
            case GameState.DressUp:
                //ui ads modification
                MunerisCallBacks.Instance.ShowTakeOver ();

                this.musicController.musicMode = MusicController.MusicMode.Normal;
                this.mainCam.transform.position = camT_dressing.position;
                this.mainCam.transform.rotation = camT_dressing.rotation;
                this.mainCam.fieldOfView = 60;
                this.characterController.transform.position = chaT_dressing.position;
                this.characterController.transform.rotation = chaT_dressing.rotation;

                this.uiMain.SetActiveRecursively ( false );
                this.uiCollections.SetActiveRecursively ( false );
                this.uiMissions.SetActiveRecursively ( false );
                this.uiDolls.SetActiveRecursively ( false );
                this.uiShop.SetActiveRecursively ( false );
                this.uiDressup.SetActiveRecursively ( true );
                this.uiStamps.SetActiveRecursively ( false );
                this.uiTitle.SetActiveRecursively ( false );
                this.uiJackpotWheel.SetActiveRecursively ( false );
                this.uiOptions.SetActiveRecursively ( false );
                this.uiOffers.SetActiveRecursively ( false );

                TutorialController.ShowTutorial ( "Costume" );

                if ( MunerisCallBacks.Instance.ADDelegate.BannerAdView != null )
                    MunerisCallBacks.Instance.ADDelegate.BannerAdView.Hide ();
                break;
            case GameState.Collections:
                //ui ads modification
                MunerisCallBacks.Instance.ShowBottomMunerisBannerAd ();
                this.musicController.musicMode = MusicController.MusicMode.Normal;
                this.mainCam.transform.position = camT_game.position;
                this.mainCam.transform.rotation = camT_game.rotation;
                this.mainCam.fieldOfView = 75;

                this.uiMain.SetActiveRecursively ( false );
                this.uiCollections.SetActiveRecursively ( true );
                this.uiMissions.SetActiveRecursively ( false );
                this.uiDolls.SetActiveRecursively ( false );
                this.uiShop.SetActiveRecursively ( false );
                this.uiDressup.SetActiveRecursively ( false );
                this.uiStamps.SetActiveRecursively ( false );
                this.uiTitle.SetActiveRecursively ( false );
                this.uiJackpotWheel.SetActiveRecursively ( false );
                this.uiOptions.SetActiveRecursively ( false );
                this.uiOffers.SetActiveRecursively ( false );
                break;
            case GameState.Missions:
                //ui ads modification
                MunerisCallBacks.Instance.ShowBottomMunerisBannerAd ();
                this.musicController.musicMode = MusicController.MusicMode.Normal;
                this.mainCam.transform.position = camT_game.position;
                this.mainCam.transform.rotation = camT_game.rotation;
                this.mainCam.fieldOfView = 75;
                this.uiMain.SetActiveRecursively ( false );
                this.uiCollections.SetActiveRecursively ( false );
                this.uiMissions.SetActiveRecursively ( true );
                this.uiDolls.SetActiveRecursively ( false );
                this.uiShop.SetActiveRecursively ( false );
                this.uiDressup.SetActiveRecursively ( false );
                this.uiStamps.SetActiveRecursively ( false );
                this.uiTitle.SetActiveRecursively ( false );
                this.uiJackpotWheel.SetActiveRecursively ( false );
                this.uiOptions.SetActiveRecursively ( false );
                this.uiOffers.SetActiveRecursively ( false );
                break;
            case GameState.Dolls:
                //ui ads modification
                MunerisCallBacks.Instance.ShowTakeOver ();
                this.musicController.musicMode = MusicController.MusicMode.Normal;
                this.mainCam.transform.position = camT_game.position;
                this.mainCam.transform.rotation = camT_game.rotation;
                this.mainCam.fieldOfView = 75;
                this.uiMain.SetActiveRecursively ( false );
                this.uiCollections.SetActiveRecursively ( false );
                this.uiMissions.SetActiveRecursively ( false );
                this.uiDolls.SetActiveRecursively ( true );
                this.uiShop.SetActiveRecursively ( false );
                this.uiDressup.SetActiveRecursively ( false );
                this.uiStamps.SetActiveRecursively ( false );
                this.uiTitle.SetActiveRecursively ( false );
                this.uiJackpotWheel.SetActiveRecursively ( false );
                this.uiOptions.SetActiveRecursively ( false );
                this.uiOffers.SetActiveRecursively ( false );
                break;
            case GameState.Store:
                // Store products are queried again each time the shop opens.
                VirtualStore.QueryProductPackages ();
                MunerisCallBacks.Instance.ShowBottomMunerisBannerAd ();
                this.musicController.musicMode = MusicController.MusicMode.Normal;
                this.mainCam.transform.position = camT_game.position;
                this.mainCam.transform.rotation = camT_game.rotation;
                this.mainCam.fieldOfView = 75;
                this.uiMain.SetActiveRecursively ( false );
                this.uiCollections.SetActiveRecursively ( false );
                this.uiMissions.SetActiveRecursively ( false );
                this.uiDolls.SetActiveRecursively ( false );
                this.uiShop.SetActiveRecursively ( true );
                this.uiDressup.SetActiveRecursively ( false );
                this.uiStamps.SetActiveRecursively ( false );
                this.uiTitle.SetActiveRecursively ( false );
                this.uiJackpotWheel.SetActiveRecursively ( false );
                this.uiOptions.SetActiveRecursively ( false );
                this.uiOffers.SetActiveRecursively ( false );
                break;
            case GameState.Stamps:
                //ui ads modification
                MunerisCallBacks.Instance.ShowTakeOver ();
                this.musicController.musicMode = MusicController.MusicMode.Normal;
                this.mainCam.transform.position = camT_game.position;
                this.mainCam.transform.rotation = camT_game.rotation;
                this.mainCam.fieldOfView = 75;
                uiMain.SetActiveRecursively ( false );
                uiCollections.SetActiveRecursively ( false );
                uiMissions.SetActiveRecursively ( false );
                uiDolls.SetActiveRecursively ( false );
                uiShop.SetActiveRecursively ( false );
                uiDressup.SetActiveRecursively ( false );
                uiStamps.SetActiveRecursively ( true );
                uiTitle.SetActiveRecursively ( false );
                uiJackpotWheel.SetActiveRecursively ( false );
                uiOptions.SetActiveRecursively ( false );
                uiOffers.SetActiveRecursively ( false );
                // Stamp and costume buttons are refreshed each time the stamps screen opens.
                stamps.refreshUI ();
                costumeController.updateButtons ();
                break;
            case GameState.Title:
                this.musicController.musicMode = MusicController.MusicMode.Jackpot;
                this.mainCam.transform.position = camT_title.position;
                this.mainCam.transform.rotation = camT_title.rotation;
                this.mainCam.fieldOfView = 75;
                uiMain.SetActiveRecursively ( false );
                uiCollections.SetActiveRecursively ( false );
                uiMissions.SetActiveRecursively ( false );
                uiDolls.SetActiveRecursively ( false );
                uiShop.SetActiveRecursively ( false );
                uiDressup.SetActiveRecursively ( false );
                uiStamps.SetActiveRecursively ( false );
                uiTitle.SetActiveRecursively ( true );
                uiJackpotWheel.SetActiveRecursively ( false );
                uiOptions.SetActiveRecursively ( false );
                uiOffers.SetActiveRecursively ( false );
                break;
            case GameState.Options:
                //ui ads modification
                MunerisCallBacks.Instance.ShowTakeOver ();
                this.musicController.musicMode = MusicController.MusicMode.Normal;
                this.mainCam.transform.position = camT_game.position;
                this.mainCam.transform.rotation = camT_game.rotation;
                this.mainCam.fieldOfView = 75;
                uiMain.SetActiveRecursively ( false );
                uiCollections.SetActiveRecursively ( false );
                uiMissions.SetActiveRecursively ( false );
                uiDolls.SetActiveRecursively ( false );
                uiShop.SetActiveRecursively ( false );
                uiDressup.SetActiveRecursively ( false );
                uiStamps.SetActiveRecursively ( false );
                uiTitle.SetActiveRecursively ( false );
                uiJackpotWheel.SetActiveRecursively ( false );
                uiOptions.SetActiveRecursively ( true );
                uiOffers.SetActiveRecursively ( false );

                // Options labels and sprites are brought in line with the current settings on
                // open.
                this.updateSFXBtn ();
                this.updateBGMBtn ();
                this.updateNotificationBtn ();
                this.updateVersionNum ();
                break;
        }

        // Listeners hear about the change only after everything above has been applied.
        if ( GameStateChanged != null ) {
            GameStateChanged ();
        }
    }


    /// <summary>
    /// Real-time coin regeneration and combo decay. When the timer runs out, it restarts at the
    /// current interval (halved if purchased) and adds a coin if below coinsMax.
    /// </summary>
    void handleCoins () {
        this._coinsRegenTimeOut -= Time.deltaTime / Time.timeScale;
        if ( this._coinsRegenTimeOut <= 0 ) {
            this._coinsRegenTimeOut = ( this._boughtReduceGenCoinTime )
                ? ( this.coinRegenerationSeconds / 2 )
                : this.coinRegenerationSeconds;
            if ( this.coinsAvailable < this.coinsMax ) {
                this.coinsAvailable++;
            }
        }
        // Fill toward the next coin. For example, a 30 s interval with 12 s left gives 1 - 12/30 =
        // 0.6; at or above the cap the slider shows full.
        this.coinRegenSlider.sliderValue = ( this.coinsAvailable < this.coinsMax ) ? 1 - ( this._coinsRegenTimeOut )
                                                                                             / ( this._boughtReduceGenCoinTime
                                                                                                 ? this.coinRegenerationSeconds / 2
                                                                                                 : this.coinRegenerationSeconds ) : 1.0f;

        if ( this._coinsDroppedTogetherTimeOut > 0 ) {
            // With speed 1 the window lasts one second; larger values drain it faster. When it
            // empties, the combo count returns to 0.
            this._coinsDroppedTogetherTimeOut -= Time.deltaTime / Time.timeScale * this.coinsDroppedTogetherTimeOutSpeed;
            if ( this._coinsDroppedTogetherTimeOut <= 0 ) {
                this._coinsDroppedTogether = 0;
                this._coinsDroppedTogetherTimeOut = 0;
            }
        }
    }

    /// <summary>
    /// Spawns one random plush for every coinsForPlush collected money coins: 0 is Odie, 1 Arlene,
    /// 2 Orson. Random.Range with ints excludes 3, so each has a one-in-three chance. Checked every
    /// frame from Update.
    /// </summary>
    void handlePlushGeneration () {
        if ( this._coinsDroppedTotal >= this.coinsForPlush ) {
            this._coinsDroppedTotal = 0;
            int rndValue = UnityEngine.Random.Range ( 0, 3 );
            if ( rndValue == 0 ) {
                this.bonusDropper.Spawn ( CoinController.CoinType.Plush_Odie );
            }
            if ( rndValue == 1 ) {
                this.bonusDropper.Spawn ( CoinController.CoinType.Plush_Arlene );
            }
            if ( rndValue == 2 ) {
                this.bonusDropper.Spawn ( CoinController.CoinType.Plush_Orson );
            }
            #region Logger
            FlurryController.LogEvent ( "Plush - Generation", "type", rndValue.ToString () );
            #endregion
        }
    }

    /// <summary>
    /// Runs the themed period. When the 60 s timer ends, it fades and restores the main theme.
    /// While no theme runs, four of one plush start that character's theme, checked Odie, then
    /// Arlene, then Orson. The four are spent and saved at once. The transition and switchTheme
    /// share an index: 3 Odie, 2 Arlene, 1 Orson, 0 main.
    /// </summary>
    void updateSideCharacters () {
        if ( this._SideCharacterTime > 0 ) {
            this._SideCharacterTime -= Time.deltaTime / Time.timeScale;
            if ( this._SideCharacterTime <= 0 ) {
                EventPopUpController.SceneTransition ( true, 0 );
                this.StartCoroutine ( this.switchTheme ( 0, 1f ) );
            }
        }

        if ( this._SideCharacterTime <= 0 ) {
            if ( this._plushCount_Odie >= 4 ) {
                // Collectors are set back to triggers as the theme starts.
                this.solidizeCoinCollectors ( false );
                this._plushCount_Odie -= 4;
                PlayerData._plushCount_Odie = _plushCount_Odie;
                this._SideCharacterTime = 60f;
                EventPopUpController.SceneTransition ( true, 3 );
                this.StartCoroutine ( this.switchTheme ( 3, 1f ) );
            } else if ( this._plushCount_Arlene >= 4 ) {
                this.solidizeCoinCollectors ( false );
                this._plushCount_Arlene -= 4;
                PlayerData._plushCount_Arlene = _plushCount_Arlene;
                this._SideCharacterTime = 60f;
                EventPopUpController.SceneTransition ( true, 2 );
                this.StartCoroutine ( this.switchTheme ( 2, 1f ) );
            } else if ( this._plushCount_Orson >= 4 ) {
                this.solidizeCoinCollectors ( false );
                this._plushCount_Orson -= 4;
                PlayerData._plushCount_Orson = _plushCount_Orson;
                this._SideCharacterTime = 60f;
                EventPopUpController.SceneTransition ( true, 1 );
                this.StartCoroutine ( this.switchTheme ( 1, 1f ) );
            } 
        }
    }

    /// <summary>
    /// After the delay, swaps table, character, wall mode, flags, music and pusher material. Each
    /// character theme also grants 60 s of a boost: Orson extra puzzle time, Arlene slot spare
    /// time, Odie wall time. Index 0 hides every themed table and character and restores the main
    /// look.
    /// </summary>
    IEnumerator switchTheme ( int index, float delay ) {
        #region Logger
        FlurryController.LogEvent ( "Plush - Enough Plush To Switch Theme", "theme", index.ToString () );
        #endregion
        yield return new WaitForSeconds ( delay );
        switch ( index ) {
            case 0:
                this.table_Main.SetActiveRecursively ( true );
                this.table_Odie.SetActiveRecursively ( false );
                this.character_Odie.SetActiveRecursively ( false );
                this.table_Arlene.SetActiveRecursively ( false );
                this.character_Arlene.SetActiveRecursively ( false );
                this.table_Orson.SetActiveRecursively ( false );
                this.character_Orson.SetActiveRecursively ( false );
                this.wallController.setWallMode ( WallController.wallMode.Normal );
                this.flags.setMaterial ( WallController.wallMode.Normal );
                this.musicController.musicMode = MusicController.MusicMode.Normal;
                this.pusherController.gameObject.renderer.material = this.mat_pusherMain;
                break;
            case 1:
                this._ExtraPuzzleTime += 60;
                this.table_Main.SetActiveRecursively ( false );
                this.table_Orson.SetActiveRecursively ( true );
                this.character_Orson.SetActiveRecursively ( true );
                this.wallController.setWallMode ( WallController.wallMode.Orson );
                this.flags.setMaterial ( WallController.wallMode.Orson );
                this.musicController.musicMode = MusicController.MusicMode.Orson;
                this.pusherController.gameObject.renderer.material = this.mat_pusherOrson;
                break;
            case 2:
                this.slotMachine.addSpareTime ( 60 );
                this.table_Main.SetActiveRecursively ( false );
                this.table_Arlene.SetActiveRecursively ( true );
                this.character_Arlene.SetActiveRecursively ( true );
                this.wallController.setWallMode ( WallController.wallMode.Arlene );
                this.flags.setMaterial ( WallController.wallMode.Arlene );
                this.musicController.musicMode = MusicController.MusicMode.Arlene;
                this.pusherController.gameObject.renderer.material = this.mat_pusherArlene;
                break;
            case 3:
                this.wallController.addSeconds ( 60 );
                this.table_Main.SetActiveRecursively ( false );
                this.table_Odie.SetActiveRecursively ( true );
                this.character_Odie.SetActiveRecursively ( true );
                this.wallController.setWallMode ( WallController.wallMode.Odie );
                this.flags.setMaterial ( WallController.wallMode.Odie );
                this.musicController.musicMode = MusicController.MusicMode.Odie;
                this.pusherController.gameObject.renderer.material = this.mat_pusherOdie;
                break;
        }
    }

    /// <summary>
    /// Adding 0 XP recalculates the bar without changing progress.
    /// </summary>
    private void updateXPBar () {
        this.increaseXP ( 0 );
    }

    /// <summary>
    /// Adds XP and levels up at most once per call; the threshold is the level times xpMultiplier.
    /// For example, with 25, level 2, XP 45 and +15: 60 is at least 50, so XP becomes 10, level
    /// becomes 3 and the bar shows 10/75. The new level is saved at once, while XP waits for the
    /// next save.
    /// </summary>
    private void increaseXP ( int amount ) {
        this._XP += amount;
        if ( this._XP >= this._LEVEL * this.xpMultiplier ) {
            this._XP -= this._LEVEL * this.xpMultiplier;
            this._LEVEL++;
            PlayerData.playerLevel = this._LEVEL;

            #region Pickup Game

            // Every fifth level queues a review prompt unless this version is already marked
            // reviewed.
            if ( this._LEVEL % 5 == 0 && PlayerPrefs.GetInt ( "reviewed_" + AppConfigController.GetCurrentAppConfig ().version, 0 ) == 0 ) {
                this._isPendingToAskForReview = true;
            }
            #endregion

            // Each level-up drops an Egg, or two while extra puzzle time remains.
            this.bonusDropper.Spawn ( CoinController.CoinType.Egg );
            if ( this._ExtraPuzzleTime > 0 )
                this.bonusDropper.Spawn ( CoinController.CoinType.Egg );
            Instantiate ( this.prefab_LevelUpEffect, this.characterController.transform.position, Quaternion.identity );
            this.characterController.playSuperHappy ();
            this.gameNotifications.addNotification ( GameNotificationController.notificationType.levelUp );
            if ( this.audio != null && this.audio_levelUp != null ) {
                SFXController.PlayOneShot ( this.audio_levelUp );
            }
            this.refreshUI ();
            #region Logger
            FlurryController.LogEvent ( "Game - Level Up", "level", ( _LEVEL ).ToString () );
            #endregion
        }
        // Bar fraction is XP over the current level's threshold, always computed in float.
        this.slider_levelProgress.sliderValue = ( float ) this._XP / ( float ) ( this._LEVEL * this.xpMultiplier );
    }

    /// <summary>
    /// Zero-padded labels: level 7 shows lv 07, 123 coins show 00000123, and a jackpot of 1000
    /// shows 001000. Update calls this every frame, and reward paths call it right after changes.
    /// </summary>
    private void refreshUI () {
        this.label_level.text = "lv " + this._LEVEL.ToString ( "D2" );
        this.label_coins.text = this.coinsAvailable.ToString ( "D8" );
        this.label_accumulatedJackpot.text = this.accumulatedJackPot.ToString ( "D6" );
        this.labelMissionTimeLeft.text = this.missions.getMissionTimeLeftText ();
    }

    #region Pickup Game
    /// <summary>
    /// Delay before the rating dialog, counted from when the scene became quiet.
    /// </summary>
    IEnumerator askForReview ( float delay ) {
        yield return new WaitForSeconds ( delay );
        RatingViewController.ShowAskForReview ();
    }
    #endregion
    #region BTN LISTENERS

    /// <summary>
    /// Marks a collection sub panel open or closed for the back key; opening one also shows the
    /// Stamp tutorial.
    /// </summary>
    public void enableSubPanel ( bool b ) {
        this._isInCollectionSubPanel = b;
        if(b)
            TutorialController.ShowTutorial ( "Stamp" );
    }

    #region B-GM btn

    /// <summary>
    /// Applies the setting to the music controller and stores 1 or 0 under EnableBGM, which counts
    /// as on when the key is absent.
    /// </summary>
    public void enableBGM ( bool b ) {
        this.musicController.enableBGM ( b );
        PlayerPrefs.SetInt ( "EnableBGM", b ? 1 : 0 );
    }

    /// <summary>
    /// Flips the stored music setting, then updates the button.
    /// </summary>
    public void toggleBGM () {
        if ( PlayerPrefs.GetInt ( "EnableBGM", 1 ) == 1 ) {
            this.enableBGM ( false );
        } else {
            this.enableBGM ( true );
        }
        this.updateBGMBtn ();
    }
    #endregion

    #region S-FX btn

    /// <summary>
    /// SFXController holds the sound effects setting; this only flips it and relabels the button.
    /// </summary>
    public void toggleSFX () {
        SFXController.ToggeleSFX ();
        this.updateSFXBtn ();
    }

    #endregion


    #region check when game start

    /// <summary>
    /// Restores the saved music setting at start, defaulting to on.
    /// </summary>
    void checkBGM () {
        this.enableBGM ( PlayerPrefs.GetInt ( "EnableBGM", 1 ) == 1 );
    }

    /// <summary>
    /// Reapplies the stored sound effects setting at start.
    /// </summary>
    void checkSFX () {
        SFXController.EnableSFX ( SFXController.IsSFXEnable () );
    }
    #endregion


    /// <summary>
    /// Shows localized ON or OFF and sets both button sprites to btnOnColor or btnOffColor to
    /// match.
    /// </summary>
    void updateBGMBtn () {
        Localization l = Localization.instance;
        if ( PlayerPrefs.GetInt ( "EnableBGM", 1 ) == 1 ) {
            this.uiL_BGMState.text = l.Get ( "ON" );
            this.uiss_BGM1.spriteName = this.btnOnColor;
            this.uiss_BGM2.spriteName = this.btnOnColor;
        } else {
            this.uiL_BGMState.text = l.Get ( "OFF" );
            this.uiss_BGM1.spriteName = this.btnOffColor;
            this.uiss_BGM2.spriteName = this.btnOffColor;
        }
    }

    void updateSFXBtn () {
        Localization l = Localization.instance;
        if ( SFXController.IsSFXEnable () ) {
            this.uiL_SFXState.text = l.Get ( "ON" );
            this.uiss_SFX1.spriteName = this.btnOnColor;
            this.uiss_SFX2.spriteName = this.btnOnColor;
        } else {
            this.uiL_SFXState.text = l.Get ( "OFF" );
            this.uiss_SFX1.spriteName = this.btnOffColor;
            this.uiss_SFX2.spriteName = this.btnOffColor;
        }
    }
    #endregion


    #region Notification btn
    /// <summary>
    /// Flips the notification setting and relabels its button; createOfflineNotfication checks the
    /// same setting before scheduling.
    /// </summary>
    public void toggleNotification () {
        NotificationController.ToggleNotification ();
        this.updateNotificationBtn ();
    }

    void updateNotificationBtn () {
        Localization l = Localization.instance;
        if ( NotificationController.IsNotificationOnline () ) {
            this.uiL_NotificationState.text = l.Get ( "ON" );
            this.uiss_Notice1.spriteName = this.btnOnColor;
            this.uiss_Notice2.spriteName = this.btnOnColor;
        } else {
            this.uiL_NotificationState.text = l.Get ( "OFF" );
            this.uiss_Notice1.spriteName = this.btnOffColor;
            this.uiss_Notice2.spriteName = this.btnOffColor;
        }
    }
    #endregion


    /// <summary>
    /// Version label shown on the options screen, prefixed with v.
    /// </summary>
    void updateVersionNum () {
        this.uiL_Version.text = "v" + AppConfigController.GetCurrentAppConfig ().version;
    }

    #region Events

    /// <summary>
    /// Shows a jelly bean popup with the icon matching jackpot values 1 to 9. Other slot values
    /// show nothing here.
    /// </summary>
    private void onGetSlotMachineReward ( SlotWheel.SlotValue swsv ) {
        switch ( swsv ) {
            case SlotWheel.SlotValue.JackPot1: EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.GetJellyBean, "ui_jackpot_slot_icon_1" ) ); break;
            case SlotWheel.SlotValue.JackPot2: EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.GetJellyBean, "ui_jackpot_slot_icon_2" ) ); break;
            case SlotWheel.SlotValue.JackPot3: EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.GetJellyBean, "ui_jackpot_slot_icon_3" ) ); break;
            case SlotWheel.SlotValue.JackPot4: EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.GetJellyBean, "ui_jackpot_slot_icon_4" ) ); break;
            case SlotWheel.SlotValue.JackPot5: EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.GetJellyBean, "ui_jackpot_slot_icon_5" ) ); break;
            case SlotWheel.SlotValue.JackPot6: EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.GetJellyBean, "ui_jackpot_slot_icon_6" ) ); break;
            case SlotWheel.SlotValue.JackPot7: EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.GetJellyBean, "ui_jackpot_slot_icon_7" ) ); break;
            case SlotWheel.SlotValue.JackPot8: EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.GetJellyBean, "ui_jackpot_slot_icon_8" ) ); break;
            case SlotWheel.SlotValue.JackPot9: EventPopUpController.ShowEventPopUp ( new EventPopUpClass ( EventPopUpType.GetJellyBean, "ui_jackpot_slot_icon_9" ) ); break;
        }
    }

    #endregion


    #region Tracking

    #region ReEnglish
    /// <summary>
    /// Logs the coin count on start and resume in range buckets. For example, 70 gets its own
    /// bucket and 71 falls into the next one.
    /// </summary>
    void LogStartCoinEvent () {
        if ( this.coinsAvailable <= 20 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "0-20" );
        } else if ( this.coinsAvailable <= 40 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "21-40" );
        } else if ( this.coinsAvailable <= 69 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "41-69" );
        } else if ( this.coinsAvailable == 70 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "70" );
        } else if ( this.coinsAvailable <= 100 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "71-100" );
        } else if ( this.coinsAvailable <= 180 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "101-180" );
        } else if ( this.coinsAvailable <= 300 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "181-300" );
        } else if ( this.coinsAvailable <= 400 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "301-400" );
        } else if ( this.coinsAvailable <= 500 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "401-500" );
        } else if ( this.coinsAvailable <= 799 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "501-799" );
        } else if ( this.coinsAvailable <= 800 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "800" );
        } else if ( this.coinsAvailable <= 1000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "801-1000" );
        } else if ( this.coinsAvailable <= 2000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "1001-2000" );
        } else if ( this.coinsAvailable <= 3000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "2001-3000" );
        } else if ( this.coinsAvailable <= 4000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "3001-4000" );
        } else if ( this.coinsAvailable <= 5000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "4001-5000" );
        } else if ( this.coinsAvailable <= 10000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "5001-10000" );
        } else if ( this.coinsAvailable <= 200000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "10001-20000" );
        } else if ( this.coinsAvailable > 200000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when start the app", "20000+" );
        }
    }

    /// <summary>
    /// Logs the coin count when the app pauses, with 0 in a bucket of its own.
    /// </summary>
    void LogLeaveCoinEvent () {
        if ( this.coinsAvailable == 0 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "0" );
        } else if ( this.coinsAvailable <= 20 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "1-20" );
        } else if ( this.coinsAvailable <= 40 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "21-40" );
        } else if ( this.coinsAvailable <= 60 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "41-60" );
        } else if ( this.coinsAvailable <= 80 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "61-80" );
        } else if ( this.coinsAvailable <= 100 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "81-100" );
        } else if ( this.coinsAvailable <= 200 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "101-200" );
        } else if ( this.coinsAvailable <= 300 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "201-300" );
        } else if ( this.coinsAvailable <= 400 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "301-400" );
        } else if ( this.coinsAvailable <= 500 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "401-500" );
        } else if ( this.coinsAvailable <= 1000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "501-1000" );
        } else if ( this.coinsAvailable <= 2000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "1001-2000" );
        } else if ( this.coinsAvailable <= 3000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "2001-3000" );
        } else if ( this.coinsAvailable <= 4000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "3001-4000" );
        } else if ( this.coinsAvailable <= 5000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "4001-5000" );
        } else if ( this.coinsAvailable <= 10000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "5001-10000" );
        } else if ( this.coinsAvailable <= 200000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "10001-20000" );
        } else if ( this.coinsAvailable > 200000 ) {
            FlurryController.LogEvent ( "Num Of Coin", "when quit the app", "20000+" );
        }
    }

    #endregion

    #endregion

    #region PopUpPromotion
    /// <summary>
    /// Shows the coin offer once its stored next time has passed, then schedules the next showing
    /// secForShowPromotionOnce seconds later.
    /// </summary>
    public void showCoinPromotion () {
            if ( (PlayerData.nextCoinPromotion - DateTime.Now).TotalSeconds <= 0f) {
                PromotionViewController.ShowPromotionPopUp(ShopButtonController.enShopButtonFunction.Coins210_1);
                PlayerData.nextCoinPromotion = DateTime.Now.Add(new TimeSpan ( 0, 0, 0, secForShowPromotionOnce ));
            }
    }

    /// <summary>
    /// Skipped while the player holds any wall power-up; otherwise uses the same timing as the coin
    /// offer.
    /// </summary>
    public void showWallPromotion () {
        if (PlayerData.powerUpCount_Wall_1Min > 0) {
            return;
        }
            if ((PlayerData.nextWallPromotion - DateTime.Now).TotalSeconds <= 0f) {
                PromotionViewController.ShowPromotionPopUp(ShopButtonController.enShopButtonFunction.WallPack1_6);
                PlayerData.nextWallPromotion = DateTime.Now.Add(new TimeSpan ( 0, 0, 0, secForShowPromotionOnce ));
            }
    }

    /// <summary>
    /// Skipped while the player holds any jackpot number; otherwise uses the same timing as the
    /// coin offer.
    /// </summary>
    public void showJellyBeanPromotion () {
        if (PlayerData.powerUpCount_JackPotNumber > 0) {
            return;
        }
        if ((PlayerData.nextJellyBeanPromotion - DateTime.Now).TotalSeconds <= 0f) {
            PromotionViewController.ShowPromotionPopUp(ShopButtonController.enShopButtonFunction.JellyBean_16);
            PlayerData.nextJellyBeanPromotion = DateTime.Now.Add(new TimeSpan ( 0, 0, 0, secForShowPromotionOnce ));
        }
    }

    /// <summary>
    /// Skipped while the player holds any spare power-up; otherwise uses the same timing as the
    /// coin offer.
    /// </summary>
    public void showWildCardPromotion () {
        
        if (PlayerData.powerUpCount_Spare_1Min > 0) {
            return;
        }
        if ( ( PlayerData.nextWildCardPromotion - DateTime.Now ).TotalSeconds <= 0f) {
            PromotionViewController.ShowPromotionPopUp(ShopButtonController.enShopButtonFunction.Slot_11);
            PlayerData.nextWildCardPromotion = DateTime.Now.Add(new TimeSpan ( 0, 0, 0, secForShowPromotionOnce ));
        }
    }
    #endregion


    #region Billing

    /// <summary>
    /// Grants the reduce-time purchase in memory and in PlayerData. From then on, the online,
    /// offline and reminder intervals all use half their value.
    /// </summary>
    public void buyNonConsumableItem () {
        this._boughtReduceGenCoinTime = true;
        PlayerData.hasBoughtReduceGenCoinTime = true;
    }

    public bool haveBoughtReduceCoinRegenTime () {
        return this._boughtReduceGenCoinTime;
    }
    #endregion
}
