/*
 * Acts as a trigger volume that removes coins entering it and reports them. OnTriggerEnter looks
 * for a CoinController on the entering collider's object and ignores anything without one. When it
 * finds one, it first raises CoinKilled with this object's killerMode, then plays a collect effect
 * and sound chosen by the coin type, and finally destroys the collider's parent object. Plush and
 * XP types get a particle effect whose texture is loaded from Resources by type, the other special
 * types get only the bonus sound, and every remaining type is handled as a plain coin.
 */
using UnityEngine;

public class CoinKiller : MonoBehaviour
{
    /// <summary>
    /// This class only passes the mode on to CoinKilled subscribers; what each mode means is
    /// decided by them.
    /// </summary>
    public enum KillerMode { KillCoin, CollectCoin, StartSlotMachineL, StartSlotMachineR, KillCoinL,KillCoinR };
    public delegate void CoinKillerEvent(KillerMode killerMode, CoinController coinController);
    public static event CoinKillerEvent CoinKilled;


    public KillerMode killerMode;
    
    public AudioClip audio_BonusCollect;
    public AudioClip audio_CoinCollect;

    public GameObject prefab_collectEffect_Coin;
    public GameObject prefab_collectEffect_Powerup;

    void Start ()
	{
	}

	void Update ()
	{
	}

    void OnTriggerEnter(Collider other)
    {        
        CoinController coinController = (CoinController)other.transform.gameObject.GetComponent(typeof(CoinController));
        if(coinController!=null)
        {
            // Raised before the Destroy below, and Unity defers Destroy to the end of the frame,
            // so subscribers get a live coinController.
            if(CoinKilled!= null)
                CoinKilled(killerMode, coinController);

            // These thirteen types are the special items and take the bonus branch; every other
            // type takes the plain-coin branch.
            if( coinController.coinType == CoinController.CoinType.Function_Extend ||
                coinController.coinType == CoinController.CoinType.Function_Giant ||
                coinController.coinType == CoinController.CoinType.Function_Shower ||
                coinController.coinType == CoinController.CoinType.Function_Speed ||
                coinController.coinType == CoinController.CoinType.Function_Wall ||
                coinController.coinType == CoinController.CoinType.MysteryBox || 
                coinController.coinType == CoinController.CoinType.Plush_Odie ||
                coinController.coinType == CoinController.CoinType.Plush_Arlene ||
                coinController.coinType == CoinController.CoinType.Plush_Orson ||
                coinController.coinType == CoinController.CoinType.Egg ||
                coinController.coinType == CoinController.CoinType.XP_15 ||
                coinController.coinType == CoinController.CoinType.XP_30 ||
                coinController.coinType == CoinController.CoinType.XP_50)
            {
                // Within the special set only the plush and XP types get a visual effect; the
                // Function types, MysteryBox and Egg get the sound alone.
                if(coinController.coinType == CoinController.CoinType.Plush_Odie ||
                    coinController.coinType == CoinController.CoinType.Plush_Arlene ||
                    coinController.coinType == CoinController.CoinType.Plush_Orson ||
                    coinController.coinType == CoinController.CoinType.XP_15 ||
                    coinController.coinType == CoinController.CoinType.XP_30 ||
                    coinController.coinType == CoinController.CoinType.XP_50)
                {

                    if(prefab_collectEffect_Powerup)
                    {
                        // The effect is placed at the coin's x and z but 10 units above this
                        // killer's y.
                        GameObject effect = (GameObject)Instantiate(prefab_collectEffect_Powerup,new Vector3(other.transform.position.x, gameObject.transform.position.y + 10, other.transform.position.z), Quaternion.identity);

                        ParticleSystem ps = effect.GetComponent<ParticleSystem>();

                        string powerupIcon = string.Empty;
                        // Maps each of the six types to a texture name; the enclosing check means
                        // powerupIcon is always set by one of these cases.
                        switch(coinController.coinType)
                        {
                            case CoinController.CoinType.Plush_Odie:
                                powerupIcon= "UI_Icon_Odie";
                                break;
                            case CoinController.CoinType.Plush_Arlene:
                                powerupIcon= "UI_Icon_Arlene";
                                break;
                            case CoinController.CoinType.Plush_Orson:
                                powerupIcon= "UI_Icon_Orson";
                                break;
                            case CoinController.CoinType.XP_15:
                                powerupIcon= "UI_Icon_Pizza";
                                break;
                            case CoinController.CoinType.XP_30:
                                powerupIcon= "UI_Icon_Hotdog";
                                break;
                            case CoinController.CoinType.XP_50:
                                powerupIcon = "UI_Icon_Burger";
                                break;
                        }
                        
                        // Loads the texture from the Powerup folder under Resources and sets it on
                        // the particle renderer's material.
                        ps.renderer.material.mainTexture = (Texture)Resources.Load("Powerup/"+powerupIcon);
                    }
                    
                }

                // Requires both the clip and an audio component on this object, though the sound
                // itself is played through SFXController.
                if(audio_BonusCollect!=null && gameObject.audio != null)
                {
                    SFXController.PlayOneShot( audio_BonusCollect);
                }
            }
            else
            {
                if(prefab_collectEffect_Coin)
                {
                    Instantiate(prefab_collectEffect_Coin,other.transform.position, Quaternion.identity);
                }
                
                if(audio_CoinCollect!=null && gameObject.audio != null)
                {
                    SFXController.PlayOneShot( audio_CoinCollect);                
                }
            }
            
            // Destroys the parent of the collider's object, so the coin's collider must sit one
            // level below the object that should be removed.
            Destroy(other.transform.parent.gameObject);
        }
    }
}
