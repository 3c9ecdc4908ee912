/*
 * Shows queued in-game notifications one at a time on a single popup made of a header label, a
 * description label and an icon sprite. Callers append kinds through addNotification. When the
 * display timer has run out, Update takes the oldest entry, fills the three widgets from a
 * per-kind switch and restarts the timer at 2.5 seconds. While the timer runs, the popup's local
 * position eases toward y = 300 and, for the last half second, toward y = -150. The queue and the
 * timer are the only state the two methods share, and every enum value has a matching case in the
 * switch.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameNotificationController : MonoBehaviour {
	/// <summary>
	/// Kinds of notification the popup can show. In Update each value picks a header text key, a
	/// description text key and an icon sprite. The values are grouped by source: slot-machine
	/// wins, collected instant powerups, plush dolls, inventory gains and uses, level-up, and
	/// completed missions.
	/// </summary>
	public enum notificationType
	{
		slots_coinShower_50,
		slots_coinShower_100,
		slots_coinShower_150,
		slots_jackpotNumber,
		slots_mysteryBox,
		slots_instantPowerUps,

		collect_instant_walls, //Instant Powerups
		collect_instant_extend,
		collect_instant_speed,
		collect_instant_shower,
		collect_instant_giant,
		collect_instant_XP15,
		collect_instant_XP30,
		collect_instant_XP50,
		collect_egg, //reg powerup

		award_plush_odie,
		award_plush_arlene,
		award_plush_orson,
		collect_plush_odie,
		collect_plush_arlene,
		collect_plush_orson,

		inventoryGet_wall1,
		inventoryGet_wall5,
		inventoryGet_puzzle05,
		inventoryGet_puzzle15,
		inventoryGet_jackpotNumber,
        inventoryGet_spare1,
        inventoryGet_spare3,

		inventoryUse_wall1,
		inventoryUse_wall5,
		inventoryUse_puzzle05,
		inventoryUse_puzzle15,
		inventoryUse_jackpotNumber,
        inventoryUse_spare1,
        inventoryUse_spare3,

		levelUp,
		
		/// <summary>
		/// Most mission values reuse the description key and icon of the matching inventory, plush
		/// or instant-powerup notification, under the header key "mission complete!".
		/// </summary>
		mission_wall1,
		mission_wall3,
		mission_spare1,
		mission_spare3,

		mission_puzzle5,
		mission_puzzle15,
		mission_JPN,
		
		mission_plushOdie,
		mission_plushArlene,
		mission_plushOrson,
		
		mission_Egg,
        mission_Costume,
        mission_InstantJackPot,
		mission_Instant_Extend,
		mission_Instant_Speed,
		mission_Instant_Giant,
		mission_Instant_Wall,
		mission_Instant_Shower,
		mission_Mystery
		
	}
	
	/// <summary>
	/// Header label, set from a localized key for each kind. Like label_desc and sprite_icon, it
	/// must be assigned before the first notification is shown, or Update throws when it sets the
	/// text.
	/// </summary>
	public UILabel label_type;
	public UILabel label_desc;
	public UISprite sprite_icon;
	/// <summary>
	/// Seconds left for the current popup. Zero or less means idle, which lets the next Update take
	/// an entry from the queue.
	/// </summary>
	float _timer = 0f;
	
	
	
	
	/// <summary>
	/// FIFO queue of pending kinds: index 0 is the oldest and is shown first.
	/// </summary>
	List<notificationType> _notifications = new List<notificationType>();
	public void addNotification(notificationType nT)
	{
		// There is no de-duplication, so adding the same kind twice shows it twice, each in its
		// own 2.5-second slot. Four queued entries take about 10 seconds to work through.
		_notifications.Add(nT);
	}
	
	
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	// Update is called once per frame
	void Update ()
	{

		// The timer is only checked here, so after it drops to zero or below, the next entry is
		// taken one frame later, on the following Update.
		if(_timer <= 0)
		{
			// With an empty queue nothing happens, and the popup stays wherever its last slide
			// left it, near y = -150.
			if(_notifications.Count > 0)
			{
				// Take and remove the front entry; RemoveAt(0) shifts the rest down one place, so
				// the next oldest becomes index 0.
				notificationType nT = _notifications[0];
				_notifications.RemoveAt(0);
				// The timer is restarted before the widgets are filled. A value outside the enum
				// would still take a full 2.5-second slot while the previous text stays on screen.
				_timer = 2.5f;
				
				// Looked up for every new entry; if Localization.instance is null at this point,
				// the first Get call below throws.
				Localization loc_file 	= Localization.instance;
				
				// Each case sets the same three widgets: the header from a key shared by its
				// group, the description from a key specific to the kind, and the sprite by its
				// name in the NGUI atlas.
				switch(nT)
				{
					// Level-up reuses the toy-egg description key and the puzzle icon, which
					// collect_egg and mission_Egg also use.
					case notificationType.levelUp 	:
						label_type.text 		= loc_file.Get("level up!");
						label_desc.text 		= loc_file.Get("toy egg awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Puzzle";
						break;
						
					case notificationType.collect_egg :
						label_type.text 		= loc_file.Get("toy egg!");
						label_desc.text 		= loc_file.Get("puzzle piece collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Puzzle";
						break;
						
						/////////////////////////////
						//Slot Machine Powerups//////
						/////////////////////////////
						
					case notificationType.slots_coinShower_50 :
						// The three coin-shower kinds share the header and icon and differ only in
						// the description key, which names 50, 100 or 150 coins.
						label_type.text 		= loc_file.Get("coin shower!");
						label_desc.text 		= loc_file.Get("you won 50 coins!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_CoinShower";
						break;
						
					case notificationType.slots_coinShower_100 :
						label_type.text 		= loc_file.Get("coin shower!");
						label_desc.text 		= loc_file.Get("you won 100 coins!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_CoinShower";
						break;
						
					case notificationType.slots_coinShower_150 :
						label_type.text 		= loc_file.Get("coin shower!");
						label_desc.text 		= loc_file.Get("you won 150 coins!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_CoinShower";
						break;
						
					case notificationType.slots_jackpotNumber :
						label_type.text 		= loc_file.Get("jackpot number!");
						label_desc.text 		= loc_file.Get("jackpot number awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_JackpotNumber";
						break;
						
					// Uses the same description key and icon as mission_Mystery further down.
					case notificationType.slots_mysteryBox :
						label_type.text 		= loc_file.Get("mystery prize!");
						label_desc.text 		= loc_file.Get("mystery prize awarded!");
						sprite_icon.spriteName 	= "UI_Icon_MysteryBox";
						break;
						
					case notificationType.slots_instantPowerUps :
						label_type.text 		= loc_file.Get("instant powerups!");
						label_desc.text 		= loc_file.Get("instant powerups awarded!");
						// Generic item icon, also used by mission_Costume and
						// mission_InstantJackPot.
						sprite_icon.spriteName 	= "UI_Icon_Item";
						break;
						
						
						
						
						///////////////////////////
						//Instant Powerup Nots/////
						///////////////////////////
						
					case notificationType.collect_instant_extend :
						// All instant-powerup cases use the header key "powerup collected!". The
						// mission_Instant_ cases near the end repeat these description keys and
						// icons under the mission header.
						label_type.text 		= loc_file.Get("powerup collected!");
						label_desc.text 		= loc_file.Get("pusher extender!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_PusherExtend";
						break;
						
					case notificationType.collect_instant_giant :
						label_type.text 		= loc_file.Get("powerup collected!");
						label_desc.text 		= loc_file.Get("giant coin awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_GiantCoin";
						break;
						
					case notificationType.collect_instant_shower :
						label_type.text 		= loc_file.Get("powerup collected!");
						// The instant coin shower names a fixed 20 coins in its description key,
						// unlike the slot-machine showers above.
						label_desc.text 		= loc_file.Get("you won 20 coins!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_CoinShower";
						break;
						
					case notificationType.collect_instant_speed :
						label_type.text 		= loc_file.Get("powerup collected!");
						label_desc.text 		= loc_file.Get("pusher speed!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_PusherSpeedUp";
						break;
						
					case notificationType.collect_instant_walls :
						label_type.text 		= loc_file.Get("powerup collected!");
						label_desc.text 		= loc_file.Get("walls up (+15 sec)!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Wall";
						break;
						
					// The three XP bonuses differ only in the amount named by the description key,
					// and use the pizza, hotdog and burger icons for 15, 30 and 50.
					case notificationType.collect_instant_XP15 :
						label_type.text 		= loc_file.Get("powerup collected!");
						label_desc.text 		= loc_file.Get("XP bonus! (+15)");
						sprite_icon.spriteName 	= "UI_Icon_Pizza";
						break;
						
					case notificationType.collect_instant_XP30 :
						label_type.text 		= loc_file.Get("powerup collected!");
						label_desc.text 		= loc_file.Get("XP bonus! (+30)");
						sprite_icon.spriteName 	= "UI_Icon_Hotdog";
						break;
						
					case notificationType.collect_instant_XP50 :
						label_type.text 		= loc_file.Get("powerup collected!");
						label_desc.text 		= loc_file.Get("XP bonus! (+50)");
						sprite_icon.spriteName 	= "UI_Icon_Burger";
						break;
						

						
						
						
						///////////////////////////
						//Inventory Powerup Nots///
						///////////////////////////
						
						//Got
					case notificationType.inventoryGet_wall1 :
						// Inventory gains share the header key "inventory item!" and pick an icon
						// for each item and duration.
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("walls (1 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Wall_1min";
						break;
						
					case notificationType.inventoryGet_wall5 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("walls (3 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Wall_3min";
						break;
						
					case notificationType.inventoryGet_spare1 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("spare (1 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_SpareSlot_1min";
						break;
						
					case notificationType.inventoryGet_spare3 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("spare (3 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_SpareSlot_3min";
						break;
						
						
					case notificationType.inventoryGet_puzzle05 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("extra puzzle (5 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Puzzle_5min";
						break;
						
					case notificationType.inventoryGet_puzzle15 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("extra puzzle (15 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Puzzle_15min";
						break;
						
						
					case notificationType.inventoryGet_jackpotNumber :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("jackpot number collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_JackpotNumber";
						break;
						
						
						
						//Used
					case notificationType.inventoryUse_wall1 :
						// The use cases mirror the gain cases above item for item: same header,
						// same icon, and a description key that ends in "used!" instead of
						// "collected!".
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("walls (1 min) used!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Wall_1min";
						break;
						
					case notificationType.inventoryUse_wall5 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("walls (3 min) used!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Wall_3min";
						break;
						
					case notificationType.inventoryUse_spare1 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("spare (1 min) used!");
						sprite_icon.spriteName 	= "UI_Icon_SpareSlot_1min";
						break;
						
					case notificationType.inventoryUse_spare3 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("spare (3 min) used!");
						sprite_icon.spriteName 	= "UI_Icon_SpareSlot_3min";
						break;
						
						
						
					case notificationType.inventoryUse_puzzle05 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("extra puzzle (5 min) used!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Puzzle_5min";
						break;
						
					case notificationType.inventoryUse_puzzle15 :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("extra puzzle (15 min) used!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Puzzle_15min";
						break;
						
						
					case notificationType.inventoryUse_jackpotNumber :
						label_type.text 		= loc_file.Get("inventory item!");
						label_desc.text 		= loc_file.Get("jackpot number used!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_JackpotNumber";
						break;
						

						
						
						///////////////////////
						//Plush Doll Nots//////
						///////////////////////
						
					case notificationType.award_plush_odie :
						// Each doll has its own icon. The award_ and collect_ cases for a doll set
						// identical keys and sprite, so the two kinds look the same on screen.
						label_type.text 		= loc_file.Get("plush doll!");
						label_desc.text 		= loc_file.Get("odie plush awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Odie";
						break;
						
					case notificationType.award_plush_arlene :
						label_type.text 		= loc_file.Get("plush doll!");
						label_desc.text 		= loc_file.Get("arlene plush awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Arlene";
						break;
						
					case notificationType.award_plush_orson :
						label_type.text 		= loc_file.Get("plush doll!");
						label_desc.text 		= loc_file.Get("orson plush awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Orson";
						break;
						
					case notificationType.collect_plush_odie :
						label_type.text 		= loc_file.Get("plush doll!");
						label_desc.text 		= loc_file.Get("odie plush awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Odie";
						break;
						
					case notificationType.collect_plush_arlene :
						label_type.text 		= loc_file.Get("plush doll!");
						label_desc.text 		= loc_file.Get("arlene plush awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Arlene";
						break;
						
					case notificationType.collect_plush_orson :
						label_type.text 		= loc_file.Get("plush doll!");
						label_desc.text 		= loc_file.Get("orson plush awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Orson";
						break;

						
						
						
						///////////////////////
						//Mission Nots//////////
						///////////////////////
					case notificationType.mission_wall1 :
						// The mission cases for walls, spares, puzzles and the jackpot number
						// reuse the "collected!" description keys and icons of the matching
						// inventoryGet_ cases.
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("walls (1 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Wall_1min";
						break;
						
					case notificationType.mission_wall3 :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("walls (3 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Wall_3min";
						break;
						
					case notificationType.mission_spare1 :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("spare (1 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_SpareSlot_1min";
						break;
						
					case notificationType.mission_spare3 :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("spare (3 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_SpareSlot_3min";
						break;

						
						
					case notificationType.mission_puzzle5 :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("extra puzzle (5 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Puzzle_5min";
						break;
						
					case notificationType.mission_puzzle15 :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("extra puzzle (15 min) collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Puzzle_15min";
						break;
						
					case notificationType.mission_JPN :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("jackpot number collected!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_JackpotNumber";
						break;
						

						
					// Plush missions reuse the doll's "awarded!" description key and icon.
					case notificationType.mission_plushOdie :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("odie plush awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Odie";
						break;
						
					case notificationType.mission_plushArlene :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("arlene plush awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Arlene";
						break;
						
					case notificationType.mission_plushOrson :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("orson plush awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Orson";
						break;

						
						
						
						
					case notificationType.mission_Egg :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("toy egg awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Puzzle";
						break;
                    // The costume and instant-jackpot missions have their own description keys but
                    // use the generic item icon.
                    case notificationType.mission_Costume:
                        label_type.text 		= loc_file.Get("mission complete!");
                        label_desc.text 		= loc_file.Get("costume awarded!");
                        sprite_icon.spriteName 	= "UI_Icon_Item";
                        break;
                    case notificationType.mission_InstantJackPot:
                        label_type.text 		= loc_file.Get("mission complete!");
                        label_desc.text 		= loc_file.Get("instant jackpot awarded!");
                        sprite_icon.spriteName 	= "UI_Icon_Item";
                        break;	
					
					case notificationType.mission_Mystery :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("mystery prize awarded!");
						sprite_icon.spriteName 	= "UI_Icon_MysteryBox";
						break;
						

					
					case notificationType.mission_Instant_Extend :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("pusher extender!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_PusherExtend";
						break;
						
					case notificationType.mission_Instant_Giant :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("giant coin awarded!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_GiantCoin";
						break;
						
					// Uses the same 20-coin description key as collect_instant_shower.
					case notificationType.mission_Instant_Shower :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("you won 20 coins!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_CoinShower";
						break;
						
					case notificationType.mission_Instant_Speed :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("pusher speed!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_PusherSpeedUp";
						break;
						
					case notificationType.mission_Instant_Wall :
						label_type.text 		= loc_file.Get("mission complete!");
						label_desc.text 		= loc_file.Get("walls up (+15 sec)!");
						sprite_icon.spriteName 	= "UI_Icon_Powerup_Wall";
						break;

						

						

						
				}
			}
		}
		else
		{
			// Dividing by Time.timeScale cancels game-time scaling, so the slot lasts about 2.5
			// real seconds. At timeScale 0.5, deltaTime is halved and the division doubles it
			// back.
			_timer -= (Time.deltaTime / Time.timeScale);
			
			// For the first 2 seconds (timer from 2.5 down to 0.5) the popup eases toward y = 300;
			// for the last 0.5 seconds it eases toward y = -150.
			if(_timer > 0.5f)
			{
				// Lerp with a factor of about ten times the frame time covers that share of the
				// remaining gap each frame, for example one sixth at 60 fps, so the motion slows
				// as it nears the target. Unity clamps factors above 1 to 1.
				transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0f, 300f, 0f), Time.deltaTime / Time.timeScale * 10f);
			}
			else
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0f, -150f, 0f), Time.deltaTime / Time.timeScale * 10f);
			}
		}
	}
}
