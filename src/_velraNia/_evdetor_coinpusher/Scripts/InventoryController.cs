/*
 * Keeps the player's power-up counts and nine jackpot flags as fields, copied in from PlayerData
 * on Awake and written back by saveAll on pause, on quit and after every change made here.
 * usePowerUp spends one item through useOne, which also posts the notification. It then applies
 * the item's effect to the GameController's wall, slot machine or puzzle time, or shows a
 * promotion when none is left. Jackpot flags travel as a bool array ordered 1 to 9, and
 * setJackpotFlags always repaints the lights after storing them.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryController : MonoBehaviour {

    public GameController gameController;
    public UISprite[] jackpotLights;

    public int powerUpCount_Wall_1Min = 0;
    public int powerUpCount_Wall_3Min = 0;
    public int powerUpCount_Spare_1Min = 0;
    public int powerUpCount_Spare_3Min = 0;
    public int powerUpCount_Puzzles_05Min = 0;
    public int powerUpCount_Puzzles_15Min = 0;
    public int powerUpCount_JackPotNumber = 0;

    /// <summary>
    /// Flag n belongs to jackpotLights[n - 1], and jackpotFlags and setJackpotFlags keep this
    /// order.
    /// </summary>
    public bool hasJackpot_1, hasJackpot_2, hasJackpot_3, hasJackpot_4, hasJackpot_5, hasJackpot_6, hasJackpot_7, hasJackpot_8, hasJackpot_9;

    // loaded here: GameController.Start already lights the jackpot numbers
    void Awake () {
        this.powerUpCount_Wall_1Min = PlayerData.powerUpCount_Wall_1Min;
        this.powerUpCount_Wall_3Min = PlayerData.powerUpCount_Wall_3Min;
        this.powerUpCount_Spare_1Min = PlayerData.powerUpCount_Spare_1Min;
        this.powerUpCount_Spare_3Min = PlayerData.powerUpCount_Spare_3Min;
        this.powerUpCount_Puzzles_05Min = PlayerData.powerUpCount_Puzzles_05Min;
        this.powerUpCount_Puzzles_15Min = PlayerData.powerUpCount_Puzzles_15Min;
        this.powerUpCount_JackPotNumber = PlayerData.powerUpCount_JackPotNumber;
        this.setJackpotFlags ( new bool[] { PlayerData.hasJackpot_1, PlayerData.hasJackpot_2, PlayerData.hasJackpot_3,
            PlayerData.hasJackpot_4, PlayerData.hasJackpot_5, PlayerData.hasJackpot_6,
            PlayerData.hasJackpot_7, PlayerData.hasJackpot_8, PlayerData.hasJackpot_9 } );
    }

    /// <summary>
    /// Saves only when the app goes into pause, not when it comes back.
    /// </summary>
    void OnApplicationPause ( bool pause ) {
        if ( pause ) {
            this.saveAll ();
        }
    }

    public void OnApplicationQuit () {
        this.saveAll ();
    }

    /// <summary>
    /// Copies every field back into PlayerData, the same set that Awake reads, so a field added to
    /// one of the two must be added to the other.
    /// </summary>
    public void saveAll () {
        PlayerData.powerUpCount_Wall_1Min = this.powerUpCount_Wall_1Min;
        PlayerData.powerUpCount_Wall_3Min = this.powerUpCount_Wall_3Min;
        PlayerData.powerUpCount_Spare_1Min = this.powerUpCount_Spare_1Min;
        PlayerData.powerUpCount_Spare_3Min = this.powerUpCount_Spare_3Min;
        PlayerData.powerUpCount_Puzzles_05Min = this.powerUpCount_Puzzles_05Min;
        PlayerData.powerUpCount_Puzzles_15Min = this.powerUpCount_Puzzles_15Min;
        PlayerData.powerUpCount_JackPotNumber = this.powerUpCount_JackPotNumber;
        PlayerData.hasJackpot_1 = this.hasJackpot_1;
        PlayerData.hasJackpot_2 = this.hasJackpot_2;
        PlayerData.hasJackpot_3 = this.hasJackpot_3;
        PlayerData.hasJackpot_4 = this.hasJackpot_4;
        PlayerData.hasJackpot_5 = this.hasJackpot_5;
        PlayerData.hasJackpot_6 = this.hasJackpot_6;
        PlayerData.hasJackpot_7 = this.hasJackpot_7;
        PlayerData.hasJackpot_8 = this.hasJackpot_8;
        PlayerData.hasJackpot_9 = this.hasJackpot_9;
    }

    #region Jackpot numbers (jelly beans)

    /// <summary>
    /// Builds a fresh array on each call, so changing it alters no field until it is passed to
    /// setJackpotFlags.
    /// </summary>
    bool[] jackpotFlags () {
        return new bool[] { this.hasJackpot_1, this.hasJackpot_2, this.hasJackpot_3, this.hasJackpot_4, this.hasJackpot_5,
            this.hasJackpot_6, this.hasJackpot_7, this.hasJackpot_8, this.hasJackpot_9 };
    }

    /// <summary>
    /// Needs at least nine entries: with fewer it throws IndexOutOfRangeException after the earlier
    /// flags are already stored, and the lights are not repainted. Entries past the ninth are
    /// ignored.
    /// </summary>
    void setJackpotFlags ( bool[] flags ) {
        this.hasJackpot_1 = flags[0];
        this.hasJackpot_2 = flags[1];
        this.hasJackpot_3 = flags[2];
        this.hasJackpot_4 = flags[3];
        this.hasJackpot_5 = flags[4];
        this.hasJackpot_6 = flags[5];
        this.hasJackpot_7 = flags[6];
        this.hasJackpot_8 = flags[7];
        this.hasJackpot_9 = flags[8];
        this.SetJackpotLights ();
    }

    public void SetJackpotLights () {
        bool[] flags = this.jackpotFlags ();
        // Stops at the shorter of the two, so with six lights only flags 1 to 6 are shown and
        // flags 7 to 9 stay unseen.
        for ( int i = 0; i < this.jackpotLights.Length && i < flags.Length; i++ ) {
            this.jackpotLights[i].enabled = flags[i];
        }
    }

    public bool hasAllJackPotNumbers () {
        return this.hasJackpot_1 && this.hasJackpot_2 && this.hasJackpot_3 && this.hasJackpot_4 && this.hasJackpot_5
            && this.hasJackpot_6 && this.hasJackpot_7 && this.hasJackpot_8 && this.hasJackpot_9;
    }

    public void clearJackPotNumbers () {
        // A new bool[9] is all false, which turns every light off.
        this.setJackpotFlags ( new bool[9] );
        this.saveAll ();
    }

    /// <summary>
    /// Lights one unlit number chosen at random, then saves. With all nine already lit, it changes
    /// and saves nothing.
    /// </summary>
    public void AwardJackPotLight () {
        bool[] flags = this.jackpotFlags ();
        List<int> lightsOff = new List<int> ();
        for ( int i = 0; i < flags.Length; i++ ) {
            if ( !flags[i] ) {
                lightsOff.Add ( i );
            }
        }
        if ( lightsOff.Count > 0 ) {
            // Random.Range with int bounds excludes the upper one, so each unlit index is equally
            // likely. With flags 1, 4 and 7 unlit, lightsOff is {0, 3, 6}, Range(0, 3) gives 0, 1
            // or 2, and a 1 lights flag 4.
            flags[lightsOff[Random.Range ( 0, lightsOff.Count )]] = true;
            this.setJackpotFlags ( flags );
            this.saveAll ();
        }
    }

    public void AwardAllJackPotLights () {
        this.setJackpotFlags ( new bool[] { true, true, true, true, true, true, true, true, true } );
        this.saveAll ();
    }

    #endregion

    // one item used (true), or none left (false)
    bool useOne ( ref int count, GameNotificationController.notificationType used ) {
        // Leaves count and the notifications alone when nothing is left, a negative count
        // included.
        if ( count <= 0 ) {
            return false;
        }
        // count is passed by ref, so this decrements the caller's field itself.
        count--;
        this.gameController.gameNotifications.addNotification ( used );
        return true;
    }

    // with one or more left: one used, its effect and notification; with none left: the item's promotion
    public void usePowerUp ( ButtonController.InventoryButtonType item ) {
        GameController gc = this.gameController;
        // The Puzzle cases show no promotion when empty, and an item type not listed here changes
        // nothing.
        switch ( item ) {
            case ButtonController.InventoryButtonType.Wall1:
                if ( this.useOne ( ref this.powerUpCount_Wall_1Min, GameNotificationController.notificationType.inventoryUse_wall1 ) ) {
                    gc.wallController.addSeconds ( 60 );
                } else {
                    gc.showWallPromotion ();
                }
                break;
            case ButtonController.InventoryButtonType.Wall3:
                if ( this.useOne ( ref this.powerUpCount_Wall_3Min, GameNotificationController.notificationType.inventoryUse_wall5 ) ) {
                    gc.wallController.addSeconds ( 180 );
                } else {
                    gc.showWallPromotion ();
                }
                break;
            case ButtonController.InventoryButtonType.Spare1:
                if ( this.useOne ( ref this.powerUpCount_Spare_1Min, GameNotificationController.notificationType.inventoryUse_spare1 ) ) {
                    gc.slotMachine.addSpareTime ( 60 );
                } else {
                    gc.showWildCardPromotion ();
                }
                break;
            case ButtonController.InventoryButtonType.Spare3:
                if ( this.useOne ( ref this.powerUpCount_Spare_3Min, GameNotificationController.notificationType.inventoryUse_spare3 ) ) {
                    gc.slotMachine.addSpareTime ( 180 );
                } else {
                    gc.showWildCardPromotion ();
                }
                break;
            case ButtonController.InventoryButtonType.JPN:
                if ( this.useOne ( ref this.powerUpCount_JackPotNumber, GameNotificationController.notificationType.inventoryUse_jackpotNumber ) ) {
                    this.AwardJackPotLight ();
                } else {
                    gc.showJellyBeanPromotion ();
                }
                break;
            case ButtonController.InventoryButtonType.Puzzle5:
                if ( this.useOne ( ref this.powerUpCount_Puzzles_05Min, GameNotificationController.notificationType.inventoryUse_puzzle05 ) ) {
                    gc._ExtraPuzzleTime += 300;
                }
                break;
            case ButtonController.InventoryButtonType.Puzzle15:
                if ( this.useOne ( ref this.powerUpCount_Puzzles_15Min, GameNotificationController.notificationType.inventoryUse_puzzle15 ) ) {
                    gc._ExtraPuzzleTime += 900;
                }
                break;
        }
        // Saves even when nothing was used, so a press with none left still writes every field to
        // PlayerData.
        this.saveAll ();
    }
}
