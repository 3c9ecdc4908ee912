/*
 * Spawns coins where the player presses on this object's collider. Drops come from a small
 * refilling supply of ready drops and also from the player's coin total held in gameController.
 * Each Update fades the coinLights to show how many drops are ready and runs down the drop
 * cooldown. It then returns early unless the game is on the main screen with no quit dialog,
 * tutorial, rating or promotion pop-up open, and otherwise checks the pointer through
 * touchDetected. A hit spends one drop and one coin, spawns the coin and its effect, and raises
 * CoinDropped; while not pressing, or pressing with no drops left, handleCoinRegen refills drops.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinDropper : MonoBehaviour
{
    // The delegate type
    public delegate void CoinDropperEvent();
    // The event
    public static event CoinDropperEvent CoinDropped;

    public List<UISprite> coinLights;

    public GameController gameController;
    public GameObject prefab_spawnEffect_Coin;
    public AudioClip audio_dropCoin;
    public AudioClip audio_noCoin;

    public GameObject coinContainer;
    public GameObject coin;

    /// <summary>
    /// Scaled Time.time before which a held press can't drop another coin; zeroed whenever no touch
    /// is down.
    /// </summary>
    private float _nextTouchDetctTime = 0;

    public float zOffset = -9;
    public float coinDropTimeOut = 0.25f;
    public float regenCoinspeed = 1f;
    public int maxCoinsToDrop = 5;
    public float touchDetectInterval = 0.2f;

    public float xOffset = 0.2f;

    /// <summary>
    /// Drops ready right now, from 0 to maxCoinsToDrop; separate from
    /// gameController.coinsAvailable, which is the player's total.
    /// </summary>
    private int _availableCoinsToDrop;
    private float _coinDropTimeOut;

    /// <summary>
    /// Countdown from 1 to 0 toward the next regenerated drop; set back to 1 after each one.
    /// </summary>
    private float _coinDropRegen = 1f;


	void Start ()
	{
        _availableCoinsToDrop = maxCoinsToDrop;
    }

	void Update ()
	{
        // Light i fades toward white while _availableCoinsToDrop is at least i+1, otherwise toward
        // black, so with 3 drops ready lights 0 to 2 are lit.
        for(int i = 0; i < coinLights.Count; i ++)
        {
            if(_availableCoinsToDrop >= i +1)
            {
                // Dividing by Time.timeScale turns the scaled deltaTime back into real seconds
                // (0.01 at timeScale 0.5 becomes 0.02), so the fade speed ignores game speed; each
                // frame closes ten times that fraction of the remaining gap.
                coinLights[i].color = Color.Lerp(coinLights[i].color, Color.white, Time.deltaTime/ Time.timeScale * 10);
            }
            else
            {
                coinLights[i].color = Color.Lerp(coinLights[i].color, Color.black, Time.deltaTime/ Time.timeScale * 10);
            }
        }

	    if( _coinDropTimeOut>0)
        {
            _coinDropTimeOut -= Time.deltaTime/Time.timeScale;
        }

        // The light fades and cooldown above still run when these checks return early; drops and
        // regeneration don't.
        if (gameController.gameState != GameController.GameState.MainScreen) return;
        if(QuitGameDialogController.IsInQuitDialog()) return;
        if(TutorialController.IsInTutorial(true)) return;
        if(RatingViewController.IsRatingPopUp()) return;
        if(PromotionViewController.IsPromotionPopUp()) return;

        // Clearing the next-detect time lets a new touch drop at once instead of waiting out the
        // interval left from the previous press.
        if(Input.touchCount == 0)
        {
            _nextTouchDetctTime = 0;
        }

        Vector3 coinDropPosition = Vector3.zero;

        if(touchDetected(ref coinDropPosition))
		{
            //regen coin drop;
            if(_availableCoinsToDrop == 0)
            {
                // With no drops left, a held press still refills them, so holding keeps dropping
                // at the regen rate; with drops left, pressing pauses regeneration.
                handleCoinRegen();
            }

            if(Time.time > _nextTouchDetctTime)
            {
                // Time.time is scaled, so the real-second interval is multiplied by timeScale: 0.2
                // at timeScale 0.5 gives 0.1 scaled seconds, which is still 0.2 real seconds.
                _nextTouchDetctTime = Time.time + touchDetectInterval * Time.timeScale;

			    if(_coinDropTimeOut <=0 && _availableCoinsToDrop > 0)
                {
                    if(gameController.coinsAvailable > 0)
                    {
                        gameController.coinsAvailable--;
                        // Hitting zero logs an event each time the coins run out; the
                        // finishedAllCoinsOnce flag is set on both PlayerData and gameController
                        // only the first time.
                        if(gameController.coinsAvailable == 0)
                        {
                            FlurryController.LogEvent("Player Behaviour - Finished All Coins");
                            if(!gameController.finishedAllCoinsOnce)
                            {
                                PlayerData.finishedAllCoinsOnce = true;
                                gameController.finishedAllCoinsOnce = true;
                                FlurryController.LogEvent("Player Behaviour - Finished All Coins Once");
                            }
                        }
                        _coinDropTimeOut = coinDropTimeOut;
                        _availableCoinsToDrop--;

                        // X is jittered by up to xOffset either way, y comes from the hit point,
                        // and z is replaced by this object's z plus zOffset, so coins always start
                        // at a fixed depth.
                        coinDropPosition = new Vector3(coinDropPosition.x + Random.Range(-xOffset,xOffset), coinDropPosition.y, transform.position.z + zOffset);
                        GameObject go_coin = (GameObject)Instantiate(coin,coinDropPosition, Quaternion.identity);
                       
                        Instantiate(prefab_spawnEffect_Coin,coinDropPosition, Quaternion.identity);
    
                        // Without a container the coin stays at the scene root.
                        if(coinContainer != null)
                            go_coin.transform.parent = coinContainer.transform;
    
                        if(CoinDropped!= null) 
                            CoinDropped();
                        SFXController.PlayOneShot(audio_dropCoin);
                    }
                    else
                    {
                        // No drop timeout is set in this branch, so while the press is held this
                        // sound and the promotion repeat on every interval tick.
                        SFXController.PlayOneShot(audio_noCoin);
                        gameController.showCoinPromotion();
                    }
                }
            }
        }
        else
        {
            handleCoinRegen();
        }
	}


    void handleCoinRegen()
    {
        // The countdown runs only while below max, so being full freezes it where it stands; with
        // regenCoinspeed 1 a drop returns every real second, and with 2 every half second.
        if(_coinDropRegen>0 && _availableCoinsToDrop < maxCoinsToDrop)
        {
            _coinDropRegen -= Time.deltaTime/Time.timeScale * regenCoinspeed;
        }

        if(_coinDropRegen<=0 && _availableCoinsToDrop < maxCoinsToDrop)
        {
            _availableCoinsToDrop ++;
            _coinDropRegen = 1;
        }
    }

    bool touchDetected( ref Vector3 touchPos)
    {
        RaycastHit hit = new RaycastHit();

        // This default ray, pointing along world z from the camera, is kept on platforms other
        // than the ones checked below.
        Ray ray = new Ray (Camera.main.transform.position, Vector3.forward);


        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{

	        float mouseX = Input.mousePosition.x;
	        float mouseY = Input.mousePosition.y;
			ray = Camera.main.ScreenPointToRay(new Vector3 (mouseX, mouseY, 0));


		}
		else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0)
			{
				Vector3 touchPosition = new Vector3 (Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f);
				ray = Camera.main.ScreenPointToRay (touchPosition);
			}//if
        }


        // Layer mask 1024 is 1<<10, so only colliders on layer 10 can be hit.
        if(Physics.Raycast(ray, out hit, System.Single.PositiveInfinity,1024))
        {
            //detect the selected coin slot
            if(hit.rigidbody!=null)
            {
                // The hit counts only when the rigidbody's GameObject has the same name as this
                // object; touchPos is filled even if the press check below then returns false.
                if(hit.rigidbody.gameObject.name.Equals(gameObject.name))
                {
                    touchPos = hit.point;

                    // On the editors and the Windows player the left mouse button must be held;
                    // elsewhere any touch or held mouse button counts.
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                    {
                        if(Input.GetMouseButton(0))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    }
                    else
                        return Input.touchCount > 0 || Input.GetMouseButton(0);
            
                }
            }
        }
        return false;
    }

}
