/*
 * Queues and spawns falling pieces onto the table. Shower and Bonus add to two counters, and
 * Update drains them one piece at a time on separate timers. Spawn turns a coin type into a prefab
 * instance with a random offset, a spawn effect and a sound. Coins drop ten per second and bonuses
 * one per second; because both timers start at zero, the first piece of each queue appears on the
 * next frame. Shower clears usedWallAtBonus, and an analytics event reports the flag once the last
 * queued coin has dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusDropper : MonoBehaviour {

	public GameObject prefab_spawnEffect_Coin;
	public GameObject prefab_spawnEffect_Other;
	public GameObject prefab_Coin_restore;
	public GameObject prefab_Coin1;
	public GameObject prefab_Coin2;
	public GameObject prefab_Coin3;
	public GameObject prefab_CoinGiant;
	public GameObject prefab_Function_Extend;
	public GameObject prefab_Function_Giant;
	public GameObject prefab_Function_Shower;
	public GameObject prefab_Function_Speed;
	public GameObject prefab_Function_Wall;
	public GameObject prefab_XP_15;
	public GameObject prefab_XP_30;
	public GameObject prefab_XP_50;
	public GameObject prefab_Box;
	public List< GameObject > prefabs_Plush_Odie;
	public List< GameObject > prefabs_Plush_Arlene;
	public List< GameObject > prefabs_Plush_Orson;
	public GameObject prefab_Egg;
	public AudioClip audio_dropBonus;
	public AudioClip audio_dropCoin;
	public GameObject coinContainer;
	
	int _coinsToDrop = 0;
	float _showerTimeOut = 0;
	
	int _bonusesToDrop = 0;
	float _bonusTimeOut = 0;
	
	/// <summary>
	/// Cleared by Shower and read when the shower's last coin drops. Kept out of Unity
	/// serialization, so its value never comes from the scene.
	/// </summary>
	[System.NonSerializedAttribute]
	public bool usedWallAtBonus;
	
	public int numCoinsToDrop() {
		return _coinsToDrop;
	}
	
	public void Shower( int coinCount ) {
		// Counts add up, so a second shower started mid-drop extends the current queue instead of
		// replacing it.
		_coinsToDrop += coinCount;
		this.usedWallAtBonus = false;
	}
	
	public void Bonus( int bonusCount ) {
		_bonusesToDrop += bonusCount;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if ( _coinsToDrop > 0 ) {
			// Scaled by ten against a reset value of 1.0, so one coin drops every 0.1 s of game
			// time; e.g. 150 queued coins take about 15 s.
			_showerTimeOut -= Time.deltaTime * 10.0f;
			if ( _showerTimeOut <= 0.0f ) {
				_showerTimeOut = 1.0f;
				Spawn( CoinController.CoinType.Coin_1 );
				_coinsToDrop--;
				// True only on the frame the last queued coin drops, so the event is logged once
				// per emptied queue.
				if ( _coinsToDrop <= 0 ) {
					if ( usedWallAtBonus ){
						FlurryController.LogEvent("Powerup - Used Wall During Shower", "YES/NO", "YES");
					}else {
						FlurryController.LogEvent("Powerup - Used Wall During Shower", "YES/NO", "NO");
					}
				}
			}
		}
		if ( _bonusesToDrop > 0 ) {
			_bonusTimeOut -= Time.deltaTime;
			if ( _bonusTimeOut <= 0.0f ) {
				_bonusTimeOut = 1.0f;
				// The int overload of Random.Range excludes its upper bound, so this picks among
				// Function_Extend through XP_50 (values 4 to 11). MysteryBox, plushes and eggs are
				// never chosen here, and reordering CoinType changes this pool.
				Spawn( ( CoinController.CoinType )( Random.Range( ( int )CoinController.CoinType.Function_Extend, ( int )CoinController.CoinType.MysteryBox ) ) );
				_bonusesToDrop--;
			}
		}
	}
	
	public void Spawn( CoinController.CoinType coinType ){
		// Logged on every call, including types whose prefab is unassigned.
		FlurryController.LogEvent("Coin Dozer - Bonus Spawed", "type", coinType.ToString() );
		GameObject g = null;
		int ind = 0;
		// Each case picks the prefab and, for non-coin items, asks for that item's tutorial. The
		// plush cases choose a random variant, so each plush list needs at least one entry or the
		// index 0 lookup throws.
		switch( coinType ) {
		case CoinController.CoinType.Coin_1:
			g = prefab_Coin1;
			break;
		case CoinController.CoinType.Coin_2:
			g = prefab_Coin2;
			break;
		case CoinController.CoinType.Coin_3:
			g = prefab_Coin3;
			break;
		case CoinController.CoinType.Coin_Giant:
			g = prefab_CoinGiant;
			break;
		case CoinController.CoinType.Function_Extend:
			g = prefab_Function_Extend;
			TutorialController.ShowTutorial( "ExtendPusher" );
			break;
		case CoinController.CoinType.Function_Giant:
			g = prefab_Function_Giant;
			TutorialController.ShowTutorial( "GiantCoin" );
			break;
		case CoinController.CoinType.Function_Shower:
			g = prefab_Function_Shower;
			TutorialController.ShowTutorial( "CoinShower" );
			break;
		case CoinController.CoinType.Function_Speed:
			g = prefab_Function_Speed;
			TutorialController.ShowTutorial( "SpeedPusher" );
			break;
		case CoinController.CoinType.Function_Wall:
			g = prefab_Function_Wall;
			TutorialController.ShowTutorial( "WallsUP" );
			break;
		case CoinController.CoinType.XP_15:
			g = prefab_XP_15;
			TutorialController.ShowTutorial( "Pizza" );
			break;
		case CoinController.CoinType.XP_30:
			g = prefab_XP_30;
			TutorialController.ShowTutorial( "Pizza" );
			break;
		case CoinController.CoinType.XP_50:
			g = prefab_XP_50;
			TutorialController.ShowTutorial( "Pizza" );
			break;
		case CoinController.CoinType.MysteryBox:
			g = prefab_Box;
			break;
		case CoinController.CoinType.Plush_Odie:
			ind = Random.Range( 0, prefabs_Plush_Odie.Count );
			g = prefabs_Plush_Odie[ ind ];
			TutorialController.ShowTutorial( "Doll" );
			break;
		case CoinController.CoinType.Plush_Arlene:
			ind = Random.Range( 0, prefabs_Plush_Arlene.Count );
			g = prefabs_Plush_Arlene[ ind ];
			TutorialController.ShowTutorial( "Doll" );
			break;
		case CoinController.CoinType.Plush_Orson:
			ind = Random.Range( 0, prefabs_Plush_Orson.Count );
			g = prefabs_Plush_Orson[ ind ];
			TutorialController.ShowTutorial( "Doll" );
			break;
		case CoinController.CoinType.Egg:
			g = prefab_Egg;
			TutorialController.ShowTutorial( "Puzzle" );
			break;
		}
		// An unassigned prefab leaves g null, so nothing spawns and no effect or sound plays,
		// though the event and tutorial above have already run.
		if ( g != null ) {
			// Plain coins spread up to 4.5 units either side on x at the dropper's own depth.
			// Everything else, Coin_Giant included, lands nearer the middle and 3 to 8 units
			// further along z.
			Vector3 spawnOffset = new Vector3( Random.Range( -4.5f, 4.5f ), 0, 0 );
			if ( coinType != CoinController.CoinType.Coin_1 && coinType != CoinController.CoinType.Coin_2 && coinType != CoinController.CoinType.Coin_3 ) {
				spawnOffset = new Vector3( Random.Range( -2.5f, 2.5f ), 0, Random.Range( 3.0f, 8.0f ) );
			}
			GameObject instantiatedObj = ( GameObject )GameObject.Instantiate( g, this.transform.position +spawnOffset , g.transform.rotation );
			// Groups spawned pieces under the container; without one they stay at the scene root.
			if ( this.coinContainer != null ) {
				instantiatedObj.transform.parent = this.coinContainer.transform;
			}
			// prepareBomb arms the giant coin's one-time explosion. This line throws if the prefab
			// has no CoinController in its hierarchy.
			if ( coinType == CoinController.CoinType.Coin_Giant ) {
				CoinController coinController = ( CoinController )instantiatedObj.GetComponentInChildren( typeof( CoinController ) );
				coinController.prepareBomb();
			}
			if ( coinType != CoinController.CoinType.Coin_1 && coinType != CoinController.CoinType.Coin_2 && coinType != CoinController.CoinType.Coin_3 ) {
				GameObject.Instantiate( prefab_spawnEffect_Other, this.transform.position +spawnOffset  , Quaternion.identity );
				SFXController.PlayOneShot( audio_dropBonus );
			} else {
				GameObject.Instantiate( prefab_spawnEffect_Coin, this.transform.position +spawnOffset  , Quaternion.identity );
				SFXController.PlayOneShot( audio_dropCoin );
			}
		}
	}
	
}
