/*
 * Keeps player progress, counters, timers and flags in Unity PlayerPrefs. Every stored string goes
 * through Encrypt on write and Decrypt on read, using the one shared key. Each property reads its
 * key when present and parses the decrypted text back to bool, int, float, string or DateTime
 * ticks. Otherwise it returns a fixed default without writing it. Most setters call
 * PlayerPrefs.Save immediately. Costume and mission objects are stored as XML through Serializer,
 * and puzzle progress is packed into a pipe-delimited string, so each save and load pair must
 * agree on key and layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class PlayerData
{
    /// <summary>
    /// Every stored value is written and read with this one key, so data already saved depends on
    /// it staying the same.
    /// </summary>
    private static string _key = "ENCRYPTION_KEY_PLACEHOLDER";

    //Save
    public static string dailyStamp_Date
    {
        get
        {

            if (PlayerPrefs.HasKey("dailystamp_date"))
            {
                return Decrypt(PlayerPrefs.GetString("dailystamp_date"));
            }
            else
            {
                // Falls back to today's date as culture-formatted DateTime text, the same format
                // the setter writes, so comparisons stay consistent only while the culture does.
                return System.DateTime.Today.ToString();
            }
        }
        set
        {
            // Stores today's date text through DateTime.ToString under the current culture. Unlike
            // most setters here, it is not followed by PlayerPrefs.Save.
            PlayerPrefs.SetString("dailystamp_date", Encrypt(System.DateTime.Today.ToString()));
        }

    }

    /// <summary>
    /// Flags round-trip as the "True"/"False" text that bool.ToString writes. bool.Parse throws
    /// FormatException if the decrypted text is anything else.
    /// </summary>
    public static bool dailyStamp_Shop
    {
        get
        {

            if (PlayerPrefs.HasKey("dailyStamp_Shop"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("dailyStamp_Shop")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            // Save writes PlayerPrefs to storage right away, so the flag persists even if the app
            // stops before Unity's own save.
            PlayerPrefs.SetString("dailyStamp_Shop", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }
    /// <summary>
    /// A missing key reads as false, exactly like a stored False, so callers cannot tell "never
    /// set" from "set to false".
    /// </summary>
    public static bool dailyStamp_Visit
    {
        get
        {

            if (PlayerPrefs.HasKey("dailyStamp_Visit"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("dailyStamp_Visit")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("dailyStamp_Visit", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }
    /// <summary>
    /// Same encrypted bool pattern with its own key; defaults to false.
    /// </summary>
    public static bool dailyStamp_Get100Coins
    {
        get
        {

            if (PlayerPrefs.HasKey("dailyStamp_Get100Coins"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("dailyStamp_Get100Coins")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("dailyStamp_Get100Coins", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Defaults to 0. int.Parse throws on decrypted text that is not a whole number.
    /// </summary>
    public static int dailyStamp_coinCount
    {
        get
        {

            if (PlayerPrefs.HasKey("dailyStamp_coinCount"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("dailyStamp_coinCount")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("dailyStamp_coinCount", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }
    /// <summary>
    /// Defaults to false when never written.
    /// </summary>
    public static bool finishedAllCoinsOnce
    {
        get
        {

            if (PlayerPrefs.HasKey("finishedAllCoinsOnce"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("finishedAllCoinsOnce")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("finishedAllCoinsOnce", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// An empty string is returned while no date has been recorded. The setter encrypts the given
    /// text as is, with no date parsing or formatting.
    /// </summary>
    public static string firstTimeLoginDate
    {
        get
        {

            if (PlayerPrefs.HasKey("firstTimeLoginDate"))
            {
                return Decrypt(PlayerPrefs.GetString("firstTimeLoginDate"));
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            PlayerPrefs.SetString("firstTimeLoginDate", Encrypt(value));
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Encrypted bool under the key "dSaveState", false when absent.
    /// </summary>
    public static bool dSaveState
    {
        get
        {

            if (PlayerPrefs.HasKey("dSaveState"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("dSaveState")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("dSaveState", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// A missing key means a new player, reported as level 1 rather than 0.
    /// </summary>
    public static int playerLevel
    {
        get
        {

            if (PlayerPrefs.HasKey("playerLevel"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("playerLevel")));
            }
            else
            {
                return 1;
            }
        }
        set
        {
            PlayerPrefs.SetString("playerLevel", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// XP starts at 0 when no value is stored.
    /// </summary>
    public static int playerXP
    {
        get
        {

            if (PlayerPrefs.HasKey("playerXP"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("playerXP")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("playerXP", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Running count stored as encrypted int text, 0 when absent.
    /// </summary>
    public static int numCoinsPushed
    {
        get
        {

            if (PlayerPrefs.HasKey("numCoinsPushed"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("numCoinsPushed")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("numCoinsPushed", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Saved with float.ToString and read with float.Parse, both culture-sensitive, so the decimal
    /// separator must match between write and read. Defaults to 30 seconds.
    /// </summary>
    public static float coinRegenerationSeconds
    {
        get
        {

            if (PlayerPrefs.HasKey("coinRegenerationSeconds"))
            {
                return float.Parse(Decrypt(PlayerPrefs.GetString("coinRegenerationSeconds")));
            }
            else
            {
                return 30f;
            }
        }
        set
        {
            PlayerPrefs.SetString("coinRegenerationSeconds", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Defaults to 660 seconds. It uses the same culture-sensitive float round trip as
    /// coinRegenerationSeconds.
    /// </summary>
    public static float coinsRegenerationSeconds_offline
    {
        get
        {

            if (PlayerPrefs.HasKey("coinsRegenerationSeconds_offline"))
            {
                return float.Parse(Decrypt(PlayerPrefs.GetString("coinsRegenerationSeconds_offline")));
            }
            else
            {
                return 11 * 60; // 11 minutes
            }
        }
        set
        {
            PlayerPrefs.SetString("coinsRegenerationSeconds_offline", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Encrypted int total, 0 until first written.
    /// </summary>
    public static int coinsDroppedTotal
    {
        get
        {
            if (PlayerPrefs.HasKey("coinsDroppedTotal"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("coinsDroppedTotal")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("coinsDroppedTotal", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Separate key from coinsDroppedTotal. Both start at 0 and are written independently.
    /// </summary>
    public static int coinsDroppedTogether
    {
        get
        {

            if (PlayerPrefs.HasKey("coinsDroppedTogether"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("coinsDroppedTogether")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("coinsDroppedTogether", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Defaults to 10. Neither this setter nor coinsMax clamps the value, so keeping coinsAvailable
    /// within coinsMax is left to callers.
    /// </summary>
    public static int coinsAvailable
    {
        get
        {

            if (PlayerPrefs.HasKey("coinsAvailable"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("coinsAvailable")));
            }
            else
            {
                return 10;

            }
        }
        set
        {
            PlayerPrefs.SetString("coinsAvailable", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Defaults to 70 when never stored.
    /// </summary>
    public static int coinsMax
    {
        get
        {

            if (PlayerPrefs.HasKey("coinsMax"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("coinsMax")));
            }
            else
            {
                return 70;

            }
        }
        set
        {
            PlayerPrefs.SetString("coinsMax", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Starts at 1000 rather than 0 when no value has been saved.
    /// </summary>
    public static int accumulatedJackPot
    {
        get
        {

            if (PlayerPrefs.HasKey("accumulatedJackPot"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("accumulatedJackPot")));
            }
            else
            {
                return 1000;

            }
        }
        set
        {
            PlayerPrefs.SetString("accumulatedJackPot", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Each plush counter has its own key matching the property name and defaults to 0.
    /// </summary>
    public static int _plushCount_Odie
    {
        get
        {

            if (PlayerPrefs.HasKey("_plushCount_Odie"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("_plushCount_Odie")));
            }
            else
            {
                return 0;

            }
        }
        set
        {
            PlayerPrefs.SetString("_plushCount_Odie", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Same pattern as _plushCount_Odie under its own key.
    /// </summary>
    public static int _plushCount_Arlene
    {
        get
        {

            if (PlayerPrefs.HasKey("_plushCount_Arlene"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("_plushCount_Arlene")));
            }
            else
            {
                return 0;

            }
        }
        set
        {
            PlayerPrefs.SetString("_plushCount_Arlene", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Same pattern under its own key; 0 when absent.
    /// </summary>
    public static int _plushCount_Orson
    {
        get
        {

            if (PlayerPrefs.HasKey("_plushCount_Orson"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("_plushCount_Orson")));
            }
            else
            {
                return 0;

            }
        }
        set
        {
            PlayerPrefs.SetString("_plushCount_Orson", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Defaults to 1 when never stored.
    /// </summary>
    public static int winEveryXRolls
    {
        get
        {

            if (PlayerPrefs.HasKey("winEveryXRolls"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("winEveryXRolls")));
            }
            else
            {
                return 1;

            }
        }
        set
        {
            PlayerPrefs.SetString("winEveryXRolls", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Defaults to 0. It is stored separately from winEveryXRolls, and nothing here derives one
    /// from the other.
    /// </summary>
    public static int rollsToNextFixedWin
    {
        get
        {

            if (PlayerPrefs.HasKey("rollsToNextFixedWin"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("rollsToNextFixedWin")));
            }
            else
            {
                return 0;

            }
        }
        set
        {

            PlayerPrefs.SetString("rollsToNextFixedWin", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Encrypted int counter, 0 when absent.
    /// </summary>
    public static int totalSpins
    {
        get
        {

            if (PlayerPrefs.HasKey("totalSpins"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("totalSpins")));
            }
            else
            {
                return 0;

            }
        }
        set
        {

            PlayerPrefs.SetString("totalSpins", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stored as DateTime.Ticks, so the Kind is not kept: the getter rebuilds an Unspecified
    /// DateTime from the ticks. A missing key returns DateTime.Now, so the time elapsed since the
    /// last play reads as about zero on a first run.
    /// </summary>
    public static System.DateTime lastDateTimePlayed
    {
        get
        {

            if (PlayerPrefs.HasKey("lastDateTimePlayed"))
            {
                long time = long.Parse(Decrypt(PlayerPrefs.GetString("lastDateTimePlayed")));
                return new System.DateTime(time);
            }
            else
            {
                return System.DateTime.Now;

            }
        }
        set
        {
            PlayerPrefs.SetString("lastDateTimePlayed", Encrypt(value.Ticks.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// While no value is stored, each read returns a fresh Now plus 10 days. The default therefore
    /// moves forward with every read until the setter saves a fixed time.
    /// </summary>
    public static System.DateTime missionEndTime
    {
        get
        {

            if (PlayerPrefs.HasKey("missionEndTime"))
            {
                long time = long.Parse(Decrypt(PlayerPrefs.GetString("missionEndTime")));
                return new System.DateTime(time);
            }
            else
            {
                return System.DateTime.Now.AddDays(10);

            }
        }
        set
        {
            PlayerPrefs.SetString("missionEndTime", Encrypt(value.Ticks.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Encrypted int, 0 when absent.
    /// </summary>
    public static int missionCoinCount
    {
        get
        {

            if (PlayerPrefs.HasKey("missionCoinCount"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("missionCoinCount")));
            }
            else
            {
                return 0;

            }
        }
        set
        {
            PlayerPrefs.SetString("missionCoinCount", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// False until set, under a key of the same name.
    /// </summary>
    public static bool hasGeneratedCostumeMissionOnce
    {
        get
        {

            if (PlayerPrefs.HasKey("hasGeneratedCostumeMissionOnce"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasGeneratedCostumeMissionOnce")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasGeneratedCostumeMissionOnce", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Encrypted bool, false when absent.
    /// </summary>
    public static bool hasShowMissionHalfStatePopUp
    {
        get
        {

            if (PlayerPrefs.HasKey("hasShowMissionHalfStatePopUp"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasShowMissionHalfStatePopUp")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasShowMissionHalfStatePopUp", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    #region Jackpots

    /// <summary>
    /// hasJackpot_1 through hasJackpot_9 each use their own key of the same name and default to
    /// false. Nothing in this class links them to one another.
    /// </summary>
    public static bool hasJackpot_1
    {
        get
        {

            if (PlayerPrefs.HasKey("hasJackpot_1"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasJackpot_1")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasJackpot_1", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    public static bool hasJackpot_2
    {
        get
        {

            if (PlayerPrefs.HasKey("hasJackpot_2"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasJackpot_2")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasJackpot_2", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    public static bool hasJackpot_3
    {
        get
        {

            if (PlayerPrefs.HasKey("hasJackpot_3"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasJackpot_3")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasJackpot_3", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    public static bool hasJackpot_4
    {
        get
        {

            if (PlayerPrefs.HasKey("hasJackpot_4"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasJackpot_4")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasJackpot_4", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    public static bool hasJackpot_5
    {
        get
        {

            if (PlayerPrefs.HasKey("hasJackpot_5"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasJackpot_5")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasJackpot_5", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    public static bool hasJackpot_6
    {
        get
        {

            if (PlayerPrefs.HasKey("hasJackpot_6"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasJackpot_6")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasJackpot_6", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    public static bool hasJackpot_7
    {
        get
        {

            if (PlayerPrefs.HasKey("hasJackpot_7"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasJackpot_7")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasJackpot_7", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    public static bool hasJackpot_8
    {
        get
        {

            if (PlayerPrefs.HasKey("hasJackpot_8"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasJackpot_8")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasJackpot_8", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Last of the nine jackpot flags; same pattern as the others.
    /// </summary>
    public static bool hasJackpot_9
    {
        get
        {

            if (PlayerPrefs.HasKey("hasJackpot_9"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasJackpot_9")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasJackpot_9", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }


    }

    #endregion

    #region PowerUps

    /// <summary>
    /// Starting stock of 5 when nothing is stored. Among the other power-up counts, Spare_1Min and
    /// JackPotNumber start at 3 and the rest at 0.
    /// </summary>
    public static int powerUpCount_Wall_1Min
    {
        get
        {

            if (PlayerPrefs.HasKey("powerUpCount_Wall_1Min"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("powerUpCount_Wall_1Min")));
            }
            else
            {
                return 5;
            }
        }
        set
        {

            PlayerPrefs.SetString("powerUpCount_Wall_1Min", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Defaults to 0 when absent.
    /// </summary>
    public static int powerUpCount_Wall_3Min
    {
        get
        {

            if (PlayerPrefs.HasKey("powerUpCount_Wall_3Min"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("powerUpCount_Wall_3Min")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("powerUpCount_Wall_3Min", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Starting stock of 3 when nothing is stored.
    /// </summary>
    public static int powerUpCount_Spare_1Min
    {
        get
        {

            if (PlayerPrefs.HasKey("powerUpCount_Spare_1Min"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("powerUpCount_Spare_1Min")));
            }
            else
            {
                return 3;
            }
        }
        set
        {
            PlayerPrefs.SetString("powerUpCount_Spare_1Min", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Defaults to 0 when absent.
    /// </summary>
    public static int powerUpCount_Spare_3Min
    {
        get
        {

            if (PlayerPrefs.HasKey("powerUpCount_Spare_3Min"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("powerUpCount_Spare_3Min")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("powerUpCount_Spare_3Min", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Starting stock of 3 when nothing is stored.
    /// </summary>
    public static int powerUpCount_JackPotNumber
    {
        get
        {

            if (PlayerPrefs.HasKey("powerUpCount_JackPotNumber"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("powerUpCount_JackPotNumber")));
            }
            else
            {
                return 3;
            }
        }
        set
        {
            PlayerPrefs.SetString("powerUpCount_JackPotNumber", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Defaults to 0 when absent.
    /// </summary>
    public static int powerUpCount_Puzzles_05Min
    {
        get
        {

            if (PlayerPrefs.HasKey("powerUpCount_Puzzles_05Min"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("powerUpCount_Puzzles_05Min")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("powerUpCount_Puzzles_05Min", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Defaults to 0 when absent.
    /// </summary>
    public static int powerUpCount_Puzzles_15Min
    {
        get
        {

            if (PlayerPrefs.HasKey("powerUpCount_Puzzles_15Min"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("powerUpCount_Puzzles_15Min")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("powerUpCount_Puzzles_15Min", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    #endregion

    /// <summary>
    /// Defaults to 0, meaning the first costume index.
    /// </summary>
    public static int currentCostumeIndex
    {
        get
        {

            if (PlayerPrefs.HasKey("currentCostumeIndex"))
            {
                return int.Parse(Decrypt(PlayerPrefs.GetString("currentCostumeIndex")));
            }
            else
            {
                return 0;
            }
        }
        set
        {
            PlayerPrefs.SetString("currentCostumeIndex", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Serializes the controller's costumeInfo list to XML through Serializer, encrypts it and
    /// stores it under COSTUMEDATA. loadCostumeData reads it back as the same list type, so the
    /// CostumeInfo shape must stay compatible with XML that is already saved.
    /// </summary>
    public static void saveCostumeData(CostumeController cC)
    {
        PlayerPrefs.SetString("COSTUMEDATA", Encrypt(Serializer.ObjectToXML(cC.costumeInfo)));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// With no COSTUMEDATA key, costumeInfo is left unchanged, so whatever list the controller
    /// already holds serves as the default.
    /// </summary>
    public static void loadCostumeData(CostumeController cC)
    {
        if (PlayerPrefs.HasKey("COSTUMEDATA"))
        {
            cC.costumeInfo = (List<CostumeController.CostumeInfo>)Serializer.XMLToObject(Decrypt(PlayerPrefs.GetString("COSTUMEDATA")), typeof(List<CostumeController.CostumeInfo>));
        }
    }

    //VIP Promotion Data
    public static DateTime nextCoinPromotion
    {
        get
        {

            // The key differs from the property name. The four promotion times use keys of the
            // form nextDateTime...Promote, each stored as encrypted ticks.
            if (PlayerPrefs.HasKey("nextDateTimeCoinPromote"))
            {
                long time = long.Parse(Decrypt(PlayerPrefs.GetString("nextDateTimeCoinPromote")));
                return new System.DateTime(time);
            }
            else
            {
                // A missing key yields the current moment, so with nothing stored the next
                // promotion time is now.
                return System.DateTime.Now;

            }
        }
        set
        {
            PlayerPrefs.SetString("nextDateTimeCoinPromote", Encrypt(value.Ticks.ToString()));
            PlayerPrefs.Save();
        }
    }

    public static DateTime nextWallPromotion
    {
        get
        {

            // Same tick round trip as nextCoinPromotion, under its own key.
            if (PlayerPrefs.HasKey("nextDateTimeWallPromote"))
            {
                long time = long.Parse(Decrypt(PlayerPrefs.GetString("nextDateTimeWallPromote")));
                return new System.DateTime(time);
            }
            else
            {
                return System.DateTime.Now;

            }
        }
        set
        {
            PlayerPrefs.SetString("nextDateTimeWallPromote", Encrypt(value.Ticks.ToString()));
            PlayerPrefs.Save();
        }
    }

    public static DateTime nextJellyBeanPromotion
    {
        get
        {

            // Same tick round trip under its own key; defaults to now.
            if (PlayerPrefs.HasKey("nextDateTimeJellyBeanPromote"))
            {
                long time = long.Parse(Decrypt(PlayerPrefs.GetString("nextDateTimeJellyBeanPromote")));
                return new System.DateTime(time);
            }
            else
            {
                return System.DateTime.Now;

            }
        }
        set
        {
            PlayerPrefs.SetString("nextDateTimeJellyBeanPromote", Encrypt(value.Ticks.ToString()));
            PlayerPrefs.Save();
        }
    }

    public static DateTime nextWildCardPromotion
    {
        get
        {

            // Same tick round trip under its own key; defaults to now.
            if (PlayerPrefs.HasKey("nextDateTimeWildCardPromote"))
            {
                long time = long.Parse(Decrypt(PlayerPrefs.GetString("nextDateTimeWildCardPromote")));
                return new System.DateTime(time);
            }
            else
            {
                return System.DateTime.Now;

            }
        }
        set
        {
            PlayerPrefs.SetString("nextDateTimeWildCardPromote", Encrypt(value.Ticks.ToString()));
            PlayerPrefs.Save();
        }
    }

    //in-app

    public static bool hasBoughtReduceGenCoinTime
    {
        // Purchase flag read as false until stored.
        get
        {

            if (PlayerPrefs.HasKey("hasBoughtReduceGenCoinTime"))
            {
                return bool.Parse(Decrypt(PlayerPrefs.GetString("hasBoughtReduceGenCoinTime")));
            }
            else
            {
                return false;
            }
        }
        set
        {
            PlayerPrefs.SetString("hasBoughtReduceGenCoinTime", Encrypt(value.ToString()));
            PlayerPrefs.Save();
        }
    }

    //MissionData
    public static void saveMissionData(MissionController mC)
    {
        // Only non-null missions are written. A null slot leaves any earlier saved entry for that
        // key untouched, while loadMissionData sets a slot to null only when its key is absent.
        if (mC.missionEasy != null)
        {
            PlayerPrefs.SetString("MISSION_E", Encrypt(Serializer.ObjectToXML(mC.missionEasy)));
        }
        if (mC.missionNormal != null)
        {
            PlayerPrefs.SetString("MISSION_N", Encrypt(Serializer.ObjectToXML(mC.missionNormal)));
        }
        if (mC.missionHard != null)
        {
            PlayerPrefs.SetString("MISSION_H", Encrypt(Serializer.ObjectToXML(mC.missionHard)));
        }
        if (mC.missionExtreme != null)
        {
            PlayerPrefs.SetString("MISSION_X", Encrypt(Serializer.ObjectToXML(mC.missionExtreme)));
        }

        // One Save after all four slots, so they are written to storage together.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Every slot is reassigned, either to decrypted XML deserialized as MissionInfo or to null
    /// when its key is absent. Any in-memory mission is replaced.
    /// </summary>
    public static void loadMissionData(MissionController mC)
    {
        if (PlayerPrefs.HasKey("MISSION_E"))
        {
            mC.missionEasy = (MissionInfo)Serializer.XMLToObject(Decrypt(PlayerPrefs.GetString("MISSION_E")), typeof(MissionInfo));
        }
        else
        {
            mC.missionEasy = null;
        }

        if (PlayerPrefs.HasKey("MISSION_N"))
        {
            mC.missionNormal = (MissionInfo)Serializer.XMLToObject(Decrypt(PlayerPrefs.GetString("MISSION_N")), typeof(MissionInfo));
        }
        else
        {
            mC.missionNormal = null;
        }

        if (PlayerPrefs.HasKey("MISSION_H"))
        {
            mC.missionHard = (MissionInfo)Serializer.XMLToObject(Decrypt(PlayerPrefs.GetString("MISSION_H")), typeof(MissionInfo));
        }
        else
        {
            mC.missionHard = null;
        }

        if (PlayerPrefs.HasKey("MISSION_X"))
        {
            mC.missionExtreme = (MissionInfo)Serializer.XMLToObject(Decrypt(PlayerPrefs.GetString("MISSION_X")), typeof(MissionInfo));
        }
        else
        {
            mC.missionExtreme = null;
        }


    }

    /// <summary>
    /// Builds one string with two '|'-terminated fields per puzzle: the atlas name, then nine
    /// '0'/'1' flags in the order BL, BM, BR, ML, MM, MR, TL, TM, TR. Take puzzle A with only BL
    /// and puzzle B with all nine. They give "A|100000000|B|111111111|".
    /// </summary>
    public static void savePuzzleData(PuzzleController puzzleController)
    {
        string data = string.Empty;

        foreach (PuzzleData puzzleData in puzzleController.puzzles)
        {
            //use atlas name as identifier because container cant be serialized
            data += puzzleData.puzzleAtlas.name + "|";
            data += puzzleData.hasBL ? "1" : "0";
            data += puzzleData.hasBM ? "1" : "0";
            data += puzzleData.hasBR ? "1" : "0";
            data += puzzleData.hasML ? "1" : "0";
            data += puzzleData.hasMM ? "1" : "0";
            data += puzzleData.hasMR ? "1" : "0";
            data += puzzleData.hasTL ? "1" : "0";
            data += puzzleData.hasTM ? "1" : "0";
            data += puzzleData.hasTR ? "1" : "0";
            data += "|";
        }

        // The whole string is encrypted as one value under PUZZLES, so saving always rewrites
        // every puzzle.
        PlayerPrefs.SetString("PUZZLES", Encrypt(data));
        PlayerPrefs.Save();
    }

    public static void loadPuzzleData(PuzzleController puzzleController)
    {
        string data = Decrypt(PlayerPrefs.GetString("PUZZLES"));
        // An empty decrypted result returns early, so the controller's existing puzzles list is
        // kept as it is.
        if (data == string.Empty)
        {
            return;
        }

        // RemoveEmptyEntries drops the empty piece after the trailing '|'. The example above
        // splits into A, 100000000, B, 111111111.
        string[] rows = data.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);

        // The list is replaced, not merged, so a puzzle missing from the saved string is absent
        // after loading.
        puzzleController.puzzles = new List<PuzzleData>();
        // Steps by two because each puzzle takes a name row and a flag row. This pairing holds
        // only while atlas names are non-empty and contain no '|'.
        for (int i = 0; i < rows.Length; i += 2)
        {
            PuzzleData puzzleData = new PuzzleData();
            // List.Find returns null when no atlas in puzzleAtlases has the saved name, so a
            // renamed or removed atlas loads with a null puzzleAtlas.
            puzzleData.puzzleAtlas = puzzleController.puzzleAtlases.Find(a => a.name == rows[i]);

            // Character positions 0 to 8 must follow the same BL-to-TR order that savePuzzleData
            // writes. A flag row shorter than nine characters makes Substring throw
            // ArgumentOutOfRangeException.
            puzzleData.hasBL = rows[i + 1].Substring(0, 1) == "1";
            puzzleData.hasBM = rows[i + 1].Substring(1, 1) == "1";
            puzzleData.hasBR = rows[i + 1].Substring(2, 1) == "1";
            puzzleData.hasML = rows[i + 1].Substring(3, 1) == "1";
            puzzleData.hasMM = rows[i + 1].Substring(4, 1) == "1";
            puzzleData.hasMR = rows[i + 1].Substring(5, 1) == "1";
            puzzleData.hasTL = rows[i + 1].Substring(6, 1) == "1";
            puzzleData.hasTM = rows[i + 1].Substring(7, 1) == "1";
            puzzleData.hasTR = rows[i + 1].Substring(8, 1) == "1";

            puzzleController.puzzles.Add(puzzleData);
        }
    }

    //encodes
    private static string Encrypt(string data)
    {
        // Every setter and save method routes through here. Each call creates a new TEA instance
        // and always uses the shared key.
        TEA t = new TEA();
        return t.Encrypt(data, _key);
    }

    //decodes
    private static string Decrypt(string data)
    {
        // Counterpart of Encrypt with the same key. Getters pass its output straight to Parse
        // methods, which throw if the text is not in the expected form.
        TEA t = new TEA();
        return t.Decrypt(data, _key);
    }
}
