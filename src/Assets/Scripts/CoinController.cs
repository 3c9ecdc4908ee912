/*
 * Controls one piece on the pusher table. It holds the piece's type and may freeze its x position
 * at spawn, then lifts that freeze once the piece passes z 29. It can ease the piece back to lying
 * flat, and it plays collision sounds at most once per kind of contact. An armed giant coin blasts
 * the plain coins around it once it falls low enough. Start looks up the object named PUSHER, so
 * one with a PusherController must exist in the scene.
 */
using System;
using UnityEngine;

public class CoinController : MonoBehaviour {
	
	/// <summary>
	/// BonusDropper picks random bonuses by the int range Function_Extend to MysteryBox, so the
	/// order of these members matters.
	/// </summary>
	public enum CoinType {
		Coin_1,
		Coin_2,
		Coin_3,
		Coin_Giant,
		Function_Extend,
		Function_Giant,
		Function_Shower,
		Function_Speed,
		Function_Wall,
		XP_15,
		XP_30,
		XP_50,
		MysteryBox,
		Plush_Odie,
		Plush_Orson,
		Plush_Arlene,
		Egg
	}
	
	public enum FreezeType {
		None,
		Instant,
		AfterDelay,
		RandomChance
	}
	
	public CoinType coinType = CoinType.Coin_1;
	public FreezeType freezeType = FreezeType.None;
	public AudioClip audio_collideTable;
	public AudioClip audio_collideCoins;
	public bool autoTilt = false;
	public int plushIndex = 0;
	public float freezeChance = 0.1f;
	
	bool _collideSoundPlayed_PUSHER;
	bool _collideSoundPlayed_OTHER;
	float _freezeDelay = 1.5f;
	/// <summary>
	/// True means disarmed. prepareBomb clears it, and the explosion sets it back, so the blast
	/// fires once.
	/// </summary>
	bool _giantBomb = true;
	bool _onPusher;
	PusherController _pusher;
	
	void Start() {
		if ( freezeType == FreezeType.Instant ) {
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX;
		}
		if ( freezeType == FreezeType.RandomChance ) {
			// With the default of 0.1, about one coin in ten starts frozen.
			if ( UnityEngine.Random.Range( 0.0f, 1.0f ) < freezeChance ) {
				rigidbody.constraints = RigidbodyConstraints.FreezePositionX;
			}
		}
		_pusher = ( PusherController )GameObject.Find( "PUSHER" ).GetComponent( typeof( PusherController ) );
	}
	
	// Update is called once per frame
	void Update () {
		// Past z 29 any freeze is lifted so the piece can move freely.
		if ( transform.position.z > 29.0f ) {
			if ( rigidbody.constraints != RigidbodyConstraints.None ) {
				rigidbody.constraints = RigidbodyConstraints.None;
			}
		}
		if ( freezeType == FreezeType.AfterDelay ) {
			if ( _freezeDelay > 0 ) {
				_freezeDelay -= Time.deltaTime / Time.timeScale;
			}
		}
		if ( autoTilt ) {
			// Eases x and z rotation toward the nearer of 0 or 180 degrees when more than 2
			// degrees off; e.g. x at 100 targets 180 and x at 60 targets 0. Lerp by deltaTime
			// closes a fraction of the gap each frame.
			if ( !floatNear( transform.rotation.eulerAngles.x, 0, 2 ) && !floatNear( transform.rotation.eulerAngles.x, 180, 2 ) ) {
				float targetAngle = 0;
				if ( transform.rotation.eulerAngles.x >= 90 && transform.rotation.eulerAngles.x <= 270 ) {
					targetAngle = 180;
				} else {
					targetAngle = 0;
				}
				transform.rotation = Quaternion.Lerp( transform.rotation, Quaternion.Euler( new Vector3( targetAngle, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z ) ), Time.deltaTime );
			}
			if ( !floatNear( transform.rotation.eulerAngles.z, 0, 2 ) && !floatNear( transform.rotation.eulerAngles.z, 180, 2 ) ) {
				float targetAngle = 0;
				if ( transform.rotation.eulerAngles.z >= 90 && transform.rotation.eulerAngles.z <= 270 ) {
					targetAngle = 180;
				} else {
					targetAngle = 0;
				}
				transform.rotation = Quaternion.Lerp( transform.rotation, Quaternion.Euler( new Vector3( transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, targetAngle ) ), Time.deltaTime );
			}
		}
	}
	
	public void prepareBomb() {
		_giantBomb = false;
	}
	
	void OnCollisionEnter( Collision c ) {
		if ( this.coinType == CoinType.Coin_Giant ) {
			if ( !_giantBomb ) {
				Vector3 pos = transform.localPosition;
				if ( pos.y <= -8 ) {
					_giantBomb = true;
					GameObject coins = GameObject.Find( "COINS" );
					// Reaches only children and grandchildren of COINS. Only plain coins with
					// rigidbodies are pushed, with force 250, radius 25 and upward modifier 25.
					foreach ( Transform tran in coins.transform ) {
						foreach ( Transform thisTran in tran.transform ) {
							if ( thisTran.rigidbody != null ) {
								CoinController coinController = ( CoinController )thisTran.GetComponent( typeof( CoinController ) );
								if ( coinController != null ) {
									if ( coinController.coinType == CoinType.Coin_1 || coinController.coinType == CoinType.Coin_2 || coinController.coinType == CoinType.Coin_3 ) {
										thisTran.rigidbody.AddExplosionForce(250, rigidbody.transform.position, 25, 25);
									}
								}
							}
						}
					}
				}
			}
		}
		if ( !_collideSoundPlayed_PUSHER && c.gameObject.name.StartsWith( "PUSHER" ) ) {
			_collideSoundPlayed_PUSHER = true;
			SFXController.PlayOneShot( this.audio_collideTable );
		}
		
		// Stage or coin contact also sets the pusher flag, so no pusher sound plays after it. A
		// pusher hit first still allows one later stage or coin sound.
		if ( !_collideSoundPlayed_OTHER && c.gameObject.name.StartsWith( "bg_stage" ) ) {
			_collideSoundPlayed_PUSHER = true;
			_collideSoundPlayed_OTHER = true;
			SFXController.PlayOneShot( this.audio_collideTable );
		}
		if ( !_collideSoundPlayed_OTHER && c.gameObject.name.StartsWith( "item_coin" ) ) {
			_collideSoundPlayed_PUSHER = true;
			_collideSoundPlayed_OTHER = true;
			SFXController.PlayOneShot( this.audio_collideCoins );
		}
	}
	
	void OnTriggerEnter( Collider other ) {
		if ( other.gameObject.name == "PUSHER" ) {
			_onPusher = true;
		}
	}
	
	void OnTriggerExit( Collider other ) {
		if ( other.gameObject.name == "PUSHER" ) {
			_onPusher = false;
		}
	}
	
	/// <summary>
	/// Open interval: floatNear(1.9, 0, 2) is true but floatNear(2.0, 0, 2) is false.
	/// </summary>
	bool floatNear( float val, float desired, float threshold ) {
		if ( val <= desired - threshold || val >= desired + threshold ) {
			return false;
		}
		return true;
	}
	
}
