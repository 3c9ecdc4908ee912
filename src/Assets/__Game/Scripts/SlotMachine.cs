/*
 * Runs a three-reel slot machine whose outcome is decided before the reels spin. StartSlotMachine
 * adds credits, capped at 5, and a 3-second cooldown. Each frame, Update spends one credit
 * whenever the reels are idle and the cooldown has run out. It then chooses a loss, a forced
 * newbie shower or a weighted prize, and tells each SlotWheel the value to stop on. When all
 * wheels have stopped after a spin, Update scores the result, raises the events and pays out
 * through bonusDropper, inventoryController, PlayerData and tutorials. Spin counters are loaded
 * from and saved to PlayerData.
 */
using UnityEngine;

public class SlotMachine : MonoBehaviour {

	/// <summary>
	/// Raised only on a win, with the left reel's value, before the prize is paid.
	/// </summary>
	public static System.Action<SlotWheel.SlotValue> OnGetSlotMachineReward;

	public BonusDropper bonusDropper = null;
	public InventoryController inventoryController = null;
	public GameNotificationController gameNotifications = null;
    public GameController gameController = null;

    public SlotWheel SlotL = null;
    public SlotWheel SlotM = null;
    public SlotWheel SlotR = null;

    public AudioClip audio_startSpin;
    public AudioClip audio_insertCoin;
    public AudioClip audio_win;
	
	/// <summary>
	/// Queued spins; each spin started by Update uses one, and StartSlotMachine caps the total at
	/// 5.
	/// </summary>
	public int _credits = 0;
	public bool isSimulation = false;
	
	/// <summary>
	/// Losses and near wins since the last wild card promotion. It resets at 70 and is not
	/// persisted.
	/// </summary>
	private int _failInSlotMachine = 0;
	/// <summary>
	/// Set by useWallTutorial and cleared by showTutorial once no coins remain to drop.
	/// </summary>
	private bool _needShowTutorial;

    // cool down and spinning
    private float _coolDown = 0f;
    /// <summary>
    /// True from the frame a spin starts until Update has scored it, so each spin is scored exactly
    /// once, on the stop transition.
    /// </summary>
    private bool _spinning = false;

    // spare time
    public float _slotSpareTime = 0;
	
	// probabilities
	public float winChance = 0.5f;
	
	/// <summary>
	/// Upper bounds of cumulative bands over a 0-1 roll in the win branch: jackpot up to 0.1,
	/// bundles 50/100/150 up to 0.3/0.4/0.5, instant power-up up to 0.9 and mystery box up to 1.0.
	/// The comparisons rely on these bounds staying in ascending order.
	/// </summary>
	public float winWeightA_JackpotNumber = 0.1f;
	public float winWeightB_CoinBundle50 = 0.3f;
	public float winWeightC_CoinBundle100 = 0.4f;
	public float winWeightD_CoinBundle150 = 0.5f;
	public float winWeightE_InstantPowerUps = 0.9f;
	public float winWeightF_MysteryBox = 1.0f;
	
	//simulation
	public string simulationResult = string.Empty;
	
	//fixed win case
	int _winEveryXRolls = 4;
	int _rollsToNextFixedWin = 0;
	
	//how many time the player has been played
	int _totalSpins = 0;
	
	/// <summary>
	/// Chance that a prize roll between 0.1 and 0.5 becomes a coin bundle. It grows on every spin
	/// and drops to 0 when a bundle is picked.
	/// </summary>
	float _nextShowerMasterProbability = 0;
	
    public enum SlotMachineState {
        Started,
        NearWin,
        NoWin,
        Win,
    }

    public delegate void SlotMachineNotification(SlotMachineState state);

    public static event SlotMachineNotification SlotMachineEvent;

    // Use this for initialization
    void Start () {
		loadSettings();		
		_failInSlotMachine = 0;
    }
	
	public void loadSettings() {
		_winEveryXRolls = PlayerData.winEveryXRolls;
		_rollsToNextFixedWin = PlayerData.rollsToNextFixedWin;
		_totalSpins = PlayerData.totalSpins;
	}
	
	/// <summary>
	/// Saves the counters that loadSettings reads; this happens only when the application quits.
	/// </summary>
	public void OnApplicationQuit() {
		PlayerData.winEveryXRolls = _winEveryXRolls;
		PlayerData.rollsToNextFixedWin = _rollsToNextFixedWin;
		PlayerData.totalSpins = _totalSpins;
	}
	
	// Update is called once per frame
	void Update () {		
		
		// Shows the pending wall tutorial only after bonusDropper has no coins left to drop.
		showTutorial();
		
		if (_slotSpareTime > 0) {
			// Spare time counts down in unscaled time because of the division by timeScale.
			_slotSpareTime -= Time.deltaTime/Time.timeScale;
		}
		
		
		if (SlotL.Spinning || SlotM.Spinning || SlotR.Spinning) {
			if (_spinning == false) {
				_spinning = true;
			}
		}
		
        // Scoring runs on the first frame in which all wheels are stopped while _spinning is still
        // set.
        if (SlotL.Spinning == false && SlotM.Spinning == false && SlotR.Spinning == false && _spinning == true) {
            _coolDown = 3f;
            _spinning = false;
            // A win needs all three reels to match, or the outer reels to match with Spare in the
            // middle. For example, Bundle100, Spare, Bundle100 pays Bundle100, because the payout
            // reads SlotL.
            if (SlotL.slotValue == SlotM.slotValue && SlotL.slotValue == SlotR.slotValue || (SlotL.slotValue == SlotR.slotValue && SlotM.slotValue == SlotWheel.SlotValue.Spare)) {
                //collected 3 in a row
                FlurryController.LogEvent("Slot Machine - Win", "type", SlotL.slotValue.ToString());
                if (SlotMachineEvent != null) {
                    SlotMachineEvent(SlotMachineState.Win);
                }
				
				if (OnGetSlotMachineReward != null) {
					OnGetSlotMachineReward(SlotL.slotValue);
				}

                SFXController.PlayOneShot(audio_win);

                // Each jackpot case sets both the persisted flag and the inventory flag for its
                // number, relights the jackpot lamps and shows the jelly bean tutorial and
                // promotion.
                switch (SlotL.slotValue) {
                case SlotWheel.SlotValue.MysteryBox:
					
					bonusDropper.Spawn(CoinController.CoinType.MysteryBox);
					TutorialController.ShowTutorial("MysteryBox");
					
					break;
					
				case SlotWheel.SlotValue.Bundle50:
					
                    bonusDropper.Shower(50);
					// Only the 50-coin bundle queues the wall tutorial, and only if that step is
					// not yet finished.
					useWallTutorial();
					
					break;
					
				case SlotWheel.SlotValue.Bundle100:
					
                    bonusDropper.Shower(100);
					
					break;
					
				case SlotWheel.SlotValue.Bundle150:
					
                    bonusDropper.Shower(150);
					
					break;
					
				case SlotWheel.SlotValue.InstantPowerUp:
					
                    bonusDropper.Bonus(3);
					
					break;
					
				case SlotWheel.SlotValue.JackPot1:
					
					PlayerData.hasJackpot_1 = inventoryController.hasJackpot_1 = true;
					inventoryController.SetJackpotLights();
					TutorialController.ShowTutorial("JellyBean");
					gameController.showJellyBeanPromotion();
					
					break;
					
				case SlotWheel.SlotValue.JackPot2:
					
					PlayerData.hasJackpot_2 = inventoryController.hasJackpot_2 = true;
					inventoryController.SetJackpotLights();
					TutorialController.ShowTutorial("JellyBean");
					gameController.showJellyBeanPromotion();
					
					break;
					
				case SlotWheel.SlotValue.JackPot3:
					
					PlayerData.hasJackpot_3 = inventoryController.hasJackpot_3 = true;
					inventoryController.SetJackpotLights();
					TutorialController.ShowTutorial("JellyBean");
					gameController.showJellyBeanPromotion();
					
					break;
					
				case SlotWheel.SlotValue.JackPot4:
					
					PlayerData.hasJackpot_4 = inventoryController.hasJackpot_4 = true;
					inventoryController.SetJackpotLights();
					TutorialController.ShowTutorial("JellyBean");
					gameController.showJellyBeanPromotion();
					
					break;
					
				case SlotWheel.SlotValue.JackPot5:
					
					PlayerData.hasJackpot_5 = inventoryController.hasJackpot_5 = true;
					inventoryController.SetJackpotLights();
					TutorialController.ShowTutorial("JellyBean");
					gameController.showJellyBeanPromotion();
					
					break;
					
				case SlotWheel.SlotValue.JackPot6:
					
					PlayerData.hasJackpot_6 = inventoryController.hasJackpot_6 = true;
					inventoryController.SetJackpotLights();
					TutorialController.ShowTutorial("JellyBean");
					gameController.showJellyBeanPromotion();
					
					break;
					
				case SlotWheel.SlotValue.JackPot7:
					
					PlayerData.hasJackpot_7 = inventoryController.hasJackpot_7 = true;
					inventoryController.SetJackpotLights();
					TutorialController.ShowTutorial("JellyBean");
					gameController.showJellyBeanPromotion();
					
					break;
					
				case SlotWheel.SlotValue.JackPot8:
					
					PlayerData.hasJackpot_8 = inventoryController.hasJackpot_8 = true;
					inventoryController.SetJackpotLights();
					TutorialController.ShowTutorial("JellyBean");
					gameController.showJellyBeanPromotion();
					
					break;
					
				case SlotWheel.SlotValue.JackPot9:
					
					PlayerData.hasJackpot_9 = inventoryController.hasJackpot_9 = true;
					inventoryController.SetJackpotLights();
					TutorialController.ShowTutorial("JellyBean");
					gameController.showJellyBeanPromotion();
					
					break;

				}
				
			} else if (SlotL.slotValue == SlotM.slotValue && SlotL.slotValue != SlotR.slotValue || SlotL.slotValue != SlotM.slotValue && SlotL.slotValue == SlotR.slotValue || SlotL.slotValue != SlotM.slotValue && SlotM.slotValue == SlotR.slotValue) {
		        //collected 2 in a row
                if (SlotMachineEvent != null) {
                    // Exactly two reels match here. The spin is logged and counted as a loss just
                    // like the no-match case below; only the event state differs.
                    SlotMachineEvent(SlotMachineState.NearWin);
                }
                FlurryController.LogEvent("Slot Machine - No Win");
				addNoWinInSlotMachine();
				
            } else {

                //collected nothing in a row
                FlurryController.LogEvent("Slot Machine - No Win");
                addNoWinInSlotMachine();
                if (SlotMachineEvent != null) {
                    SlotMachineEvent(SlotMachineState.NoWin);
                }
            }
        }

        // The cooldown counts down only while idle, so the 3 seconds start after the reels stop.
        if (_coolDown > 0f && _spinning == false) {
            _coolDown -= Time.deltaTime;
        }

        // In simulation on the macOS editor, spinning and the cooldown are cleared every frame. A
        // new outcome is therefore rolled each frame while credits remain and is appended to
        // simulationResult, and the stop-scoring block above does not run for these rolls.
        if (Application.platform == RuntimePlatform.OSXEditor && isSimulation) {
            _spinning = false;
            _coolDown = 0f;
        }

        // A new spin needs idle reels, an expired cooldown and at least one credit.
        if (_spinning == false && _coolDown <= 0f && _credits > 0) {

			// roll counter increased
			_totalSpins++;
			
            _credits--;

            SFXController.PlayOneShot(audio_startSpin);

            //pick one
            float rndValue = Random.Range(0.0f, 1.0f);
			
			// increase nextShowerMasterProbability 
			float coinShowerIncreaseChange = (gameController.coinsAvailable > 150)? 0.01f:0.03f;
			
			// Adds 0.03 per spin while coinsAvailable is 150 or less and 0.01 above that; for
			// example, ten low-coin spins starting from 0 reach 0.30.
			_nextShowerMasterProbability = Mathf.Clamp(_nextShowerMasterProbability + coinShowerIncreaseChange, 0f, 1f);
			
			//D-save
			if (!GameController.SharedInstance.dSaveState && PlayerData.playerLevel == 1 && (UnityEngine.Random.value < 0.25f) && GameController.SharedInstance.coinsAvailable < 150) {
				// Once per player, since the flag is stored in PlayerData: a level-1 player with
				// fewer than 150 coins has a 25% chance of a forced Bundle50 win.
				FlurryController.LogEvent("Slot Machine - Newbie 50-Coin Shower");
				PlayerData.dSaveState = GameController.SharedInstance.dSaveState = true;
                SlotL.StartSpin(SlotWheel.SlotValue.Bundle50);
                SlotR.StartSpin(SlotWheel.SlotValue.Bundle50);

                // With spare time the middle reel shows Spare. If it already shows Spare, it is
                // not respun and keeps its value.
                if (_slotSpareTime > 0) {
                    if (SlotM.slotValue != SlotWheel.SlotValue.Spare) {
                        SlotM.StartSpin(SlotWheel.SlotValue.Spare);
                    }
                } else {
                    SlotM.StartSpin(SlotWheel.SlotValue.Bundle50);
                }
				
            } else if ((bonusDropper.numCoinsToDrop() > 30) || (rndValue > winChance && _slotSpareTime <= 0) || ((_slotSpareTime > 0) && rndValue > 0.3f)) {
                // calculate the win chance
				
                // if lose
				if (UnityEngine.Random.value > 0.5f) {
					// This loss branch is taken when more than 30 coins are still queued to drop,
					// when the roll exceeds winChance without spare time, or when it exceeds 0.3
					// with spare time. The integer Random.Range excludes its max, so one outer
					// reel gets 0-6 and the other 8-13. The ranges never overlap, so the outer
					// reels always differ and the spin cannot win, even with Spare in the middle.
					SlotL.StartSpin((SlotWheel.SlotValue)Random.Range(0, 7));
	                SlotR.StartSpin((SlotWheel.SlotValue)Random.Range(8, 14));
				} else {
					SlotL.StartSpin((SlotWheel.SlotValue)Random.Range(8, 14));
	                SlotR.StartSpin((SlotWheel.SlotValue)Random.Range(0, 7));
				}

                if (_slotSpareTime > 0) {
                    if (SlotM.slotValue != SlotWheel.SlotValue.Spare) {
                        SlotM.StartSpin(SlotWheel.SlotValue.Spare);
                    }
                } else {
                    // Any value from 0 to 13, never Spare; it may match one outer reel, which
                    // scores as a near win.
                    SlotM.StartSpin((SlotWheel.SlotValue)Random.Range(0, 14));
                }
				
				if (isSimulation) {
					simulationResult += "No Win\n";
				}

            } else {
				
                // if win
                float winValue = Random.Range(0.0f, 1.0f);

                // pick from available prize
                SlotWheel.SlotValue winPrize = SlotWheel.SlotValue.InstantPowerUp;
				
				// For example, a winValue of 0.07 gives a random JackPot1-JackPot9, since
				// Random.Range(0, 9) returns 0-8.
				if (winValue <= winWeightD_CoinBundle150) {
                    if (winValue <= winWeightA_JackpotNumber) {
                        winPrize = (SlotWheel.SlotValue)Random.Range(0, 9);
                    } else {
						// A bundle needs a second roll under _nextShowerMasterProbability. With
						// winValue 0.35 and a probability of 0.2, a roll of 0.1 gives Bundle100
						// and resets the probability to 0. A roll of 0.5 instead falls through to
						// a 60/40 split between InstantPowerUp and MysteryBox.
						if (Random.value < _nextShowerMasterProbability) {
	                        if (winValue > winWeightA_JackpotNumber && winValue <= winWeightB_CoinBundle50) {
	                            winPrize = SlotWheel.SlotValue.Bundle50;
								_nextShowerMasterProbability = 0f;
	                        } else if (winValue > winWeightB_CoinBundle50 && winValue <= winWeightC_CoinBundle100) {
	                            winPrize = SlotWheel.SlotValue.Bundle100;
								_nextShowerMasterProbability = 0f;
	                        } else if (winValue > winWeightC_CoinBundle100 && winValue <= winWeightD_CoinBundle150) {
	                            winPrize = SlotWheel.SlotValue.Bundle150;
								_nextShowerMasterProbability = 0f;
							}
						} else {
                            if (Random.value < 0.6f) {
                                winPrize = SlotWheel.SlotValue.InstantPowerUp;
                            } else {
                                winPrize = SlotWheel.SlotValue.MysteryBox;
                            }
						}
					}
                } else if (winValue > winWeightD_CoinBundle150 && winValue <= winWeightE_InstantPowerUps) {
                    // A roll above 0.5 and up to 0.9 always gives InstantPowerUp, and above 0.9
                    // gives MysteryBox; InstantPowerUp is also the starting value.
                    winPrize = SlotWheel.SlotValue.InstantPowerUp;
                } else if (winValue > winWeightE_InstantPowerUps && winValue <= winWeightF_MysteryBox) {
                    winPrize = SlotWheel.SlotValue.MysteryBox;
                }

                // A Spare middle still wins here, because both outer reels get the same prize.
                if (_slotSpareTime > 0) {
                    if (SlotM.slotValue != SlotWheel.SlotValue.Spare) {
                        SlotM.StartSpin(SlotWheel.SlotValue.Spare);
                    }
                } else {
                    SlotM.StartSpin(winPrize);
                }
                SlotL.StartSpin(winPrize);
                SlotR.StartSpin(winPrize);

				if (isSimulation) {
					simulationResult += winPrize + "\n";
				}
            }
            // Set here so that the stop-transition scoring above runs when these wheels finish.
            _spinning = true;
            if (SlotMachineEvent != null) {
                SlotMachineEvent(SlotMachineState.Started);
            }
		}
    }

    /// <summary>
    /// Adds credits up to a total of 5, discarding any beyond that, and restarts the 3-second
    /// cooldown, so the next spin begins about 3 seconds later.
    /// </summary>
    public void StartSlotMachine(int credits) {
        _credits += credits;
        if(_credits > 5){
            _credits = 5;
        }
        _coolDown = 3f;

        SFXController.PlayOneShot(audio_insertCoin);
    }

	public void addSpareTime(int seconds) {
		// While spare time is positive, every new spin puts Spare on the middle reel.
		_slotSpareTime += seconds;
	}

	void addNoWinInSlotMachine () {
		_failInSlotMachine ++;
		// Every 70th loss or near win shows the wild card promotion and restarts the count.
		if (_failInSlotMachine >= 70) {
			//emit promotion event
			gameController.showWildCardPromotion();
			_failInSlotMachine = 0;
		}
	}
	
	
	void useWallTutorial() {
		//show wall tutorial if not completed
		if (TutorialController.IsFinishTutorStep("WallsUPItem")) {
			return;
		}
		_needShowTutorial = true;
	}
	
	void showTutorial() {
		if (!_needShowTutorial) {
			return;
		}
		if (bonusDropper.numCoinsToDrop() <= 0) {
			_needShowTutorial = false;
			TutorialController.ShowTutorial("WallsUPItem");
		}
		
	}
}
