/*
 * Drives a character's animations from game events. Start subscribes to the static coin-kill and
 * slot-machine events and sets up the clips: idle loops play on layer 1, and one-shot happy, sad
 * and slot reactions play on layer 2 over them. Reactions to events fire only while the game is on
 * the main screen, and playAnimation decides whether a new reaction may interrupt one already
 * playing. The int fields are indexes into the clip lists that mark clips reserved for particular
 * moments and kept out of random picks. unHook removes both event handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharController : MonoBehaviour {
	
	public GameController gameController;
	public Animation animationController;
	public List<AnimationClip> clipsIdle;
	public List<AnimationClip> clipsHappy;
	public List<AnimationClip> clipsSad;
	public List<AnimationClip> clipsSlot;
	
	public int idle_watchTable;
	public int idle_watchSlots;
	public int sad_noSlotWin;
	public int happy_jackPot;
	
	public bool titleMode;
	
	// Use this for initialization
	void Start () {
		// The events are static, so these subscriptions keep this instance referenced until unHook
		// runs.
		CoinKiller.CoinKilled += CoinDestroyedEvent;
		SlotMachine.SlotMachineEvent += SlotMachineEvent;
		ConfigureAnimations();
		this.playSpecificAnimation( clipsIdle, idle_watchTable, true );
	}
	
	// Update is called once per frame
	void Update () {
		if ( titleMode ) {
			// About a 0.5% chance per frame, roughly once every 3 s at 60 fps; runs only in title
			// mode.
			if ( UnityEngine.Random.Range( 0.0f, 1.0f ) > 0.995f ) {
				this.playRandomAnimation( clipsHappy, true );
			}
		}
	}
	
	public void unHook() {
		CoinKiller.CoinKilled -= CoinDestroyedEvent;
		SlotMachine.SlotMachineEvent -= SlotMachineEvent;
	}
	
	public void CoinDestroyedEvent( CoinKiller.KillerMode killerMode, CoinController coinController ) {
		if ( gameController.gameState == GameController.GameState.MainScreen ) {
			switch( killerMode ) {
			case CoinKiller.KillerMode.CollectCoin:
				this.playRandomAnimation( this.clipsHappy, true );
				break;
			case CoinKiller.KillerMode.KillCoin:
				// Sad reactions are not forced, so they never cut into a happy or sad clip already
				// playing.
				this.playRandomAnimation( this.clipsSad, false );
				break;
			}
		}
	}
	
	public void SlotMachineEvent( SlotMachine.SlotMachineState state ) {
		if ( gameController.gameState == GameController.GameState.MainScreen ) {
			switch( state ) {
			case SlotMachine.SlotMachineState.Started:
				// Switches the looping idle underneath; the layer-2 reactions that follow play
				// over it.
				animationController.CrossFade( clipsIdle[ idle_watchSlots ].name );
				break;
			case SlotMachine.SlotMachineState.NoWin:
				animationController.CrossFade( clipsIdle[ idle_watchTable ].name );
				break;
			case SlotMachine.SlotMachineState.NearWin:
				animationController.CrossFade( clipsIdle[ idle_watchTable ].name );
				this.playSpecificAnimation( this.clipsSad, this.sad_noSlotWin, true );
				break;
			case SlotMachine.SlotMachineState.Win:
				animationController.CrossFade( clipsIdle[ idle_watchTable ].name );
				this.playRandomAnimation( this.clipsHappy, true );
				break;
			}
		}
	}
	
	public void playSuperHappy() {
		// Plays the reserved jackpot clip directly, bypassing playAnimation, so nothing blocks it.
		this.animationController.CrossFade( this.clipsHappy[ this.happy_jackPot ].name );
	}
	
	public void PlayHappy() {
		animationController.CrossFade( clipsIdle[ idle_watchTable ].name );
		this.playRandomAnimation( this.clipsHappy, true );
	}
	
	public void playLookAtJackpotWheel() {
		this.animationController.CrossFade( clipsIdle[ idle_watchSlots ].name );
	}
	public void playAfterJackPotWheel() {
		this.animationController.CrossFade( clipsIdle[ idle_watchTable ].name );
		this.playRandomAnimation( this.clipsHappy, true );
	}
	public void playSlotsAnim( int index ) {
		this.animationController.CrossFade( this.clipsSlot[index].name );	
	}
	
	/// <summary>
	/// A speed of 1/timeScale keeps clips at normal real-time speed, e.g. timeScale 2 gives speed
	/// 0.5. It is read once at Start, so later timeScale changes are not reflected. Layer-2 clips
	/// override the layer-1 idle while they play, and the idle shows again when they finish.
	/// </summary>
	void ConfigureAnimations() {
		foreach ( AnimationClip clip in this.clipsIdle ) {
			this.animationController[ clip.name ].wrapMode = WrapMode.Loop;
			this.animationController[ clip.name ].speed = 1.0f / Time.timeScale;
			this.animationController[ clip.name ].layer = 1;
		}
		foreach ( AnimationClip clip in this.clipsHappy ) {
			this.animationController[ clip.name ].wrapMode = WrapMode.Once;
			this.animationController[ clip.name ].speed = 1.0f / Time.timeScale;
			this.animationController[ clip.name ].layer = 2;
		}
		foreach ( AnimationClip clip in this.clipsSad ) {
			this.animationController[ clip.name ].wrapMode = WrapMode.Once;
			this.animationController[ clip.name ].speed = 1.0f / Time.timeScale;
			this.animationController[ clip.name ].layer = 2;
		}
		foreach ( AnimationClip clip in this.clipsSlot ) {
			this.animationController[ clip.name ].wrapMode = WrapMode.Once;
			this.animationController[ clip.name ].speed = 1.0f / Time.timeScale;
			this.animationController[ clip.name ].layer = 2; 
		}
	}
	
	public void playRandomAnimation( List<AnimationClip> anims, bool force ) {
		this.playAnimation( this.getRandomAnimation( anims ), force );
	}
	public void playSpecificAnimation( List<AnimationClip> anims, int index, bool force ) {
		this.playAnimation( anims[ index ].name, force ); 
	}
	public void playAnimation( string clip, bool force ) {
		// Unforced requests give way to any happy or sad clip in progress.
		if ( !force ) {
			foreach( AnimationClip tmpClip in this.clipsHappy ) {
				if ( this.animationController.IsPlaying( tmpClip.name ) ) {
					return;
				}
			}
			foreach( AnimationClip tmpClip in this.clipsSad ) {
				if ( this.animationController.IsPlaying( tmpClip.name ) ) {
					return;
				}
			}
		}
		// Even a forced happy clip does not restart over another happy one. The match is on
		// "happy" in the clip name.
		if ( clip.Contains( "happy" ) ) {
			foreach( AnimationClip tmpClip in this.clipsHappy ) {
				if ( this.animationController.IsPlaying( tmpClip.name ) ) {
					return;
				}
			}
		}
		this.animationController.CrossFade( clip );
	}
	
	/// <summary>
	/// Reserved clips (sad_noSlotWin, happy_jackPot) are remapped to index 0, so index 0 is twice
	/// as likely; e.g. with four happy clips and happy_jackPot 2, index 0 comes up half the time.
	/// The lists are compared by reference, so only these exact fields get the exclusion.
	/// </summary>
	string getRandomAnimation( List<AnimationClip> anims ) {
		int index = UnityEngine.Random.Range( 0, anims.Count );
		if ( anims == this.clipsSad ) {
			if ( index == this.sad_noSlotWin ) {
				index = 0;
			}
		}
		if ( anims == this.clipsHappy ) {
			if ( index == this.happy_jackPot ) {
				index = 0;
			}
		}
		return anims[ index ].name;
	}

}
