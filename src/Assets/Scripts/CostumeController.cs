/*
 * Holds the costume list and the player's unlock progress, swaps the worn character, and drives
 * the costume browser tiles. Start snapshots the scene's list, loads saved data through
 * PlayerData, restores the required card counts from the snapshot, wears the saved costume and
 * then subscribes to stamp pop-ups. Progress comes from awardStamp, where ten stamps make one card
 * and enough cards unlock the first locked Stamps costume, or from awardCostume, which unlocks the
 * first locked costume of a mode outright, and both save through PlayerData. Scrolling moves only
 * between unlocked costumes and refreshes the main tile plus up to two neighbours on each side.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CostumeController : MonoBehaviour
{
    /// <summary>
    /// UNLOCKED serves as a filter in getCostumeInfoSubSet rather than as the mode of a costume.
    /// </summary>
    public enum CostumeMode { Stamps, Missions, UNLOCKED }
    [System.Serializable]
    public class CostumeInfo
    {
        public bool unlocked;

        public int stampCardsRequired;
        public int stampCardsGot;
        public int stampsGot;

        public CostumeMode costumeMode; 
        public int spriteIndex; 
    }
    
    public GameController gameController;
    
    public GameObject ui_costumes;
    public List<GameObject> costumePrefabs;
    public List<CostumeInfo> costumeInfo;
    /// <summary>
    /// Index into costumeInfo of the costume being worn.
    /// </summary>
    public int costumeIndex;


    public CostumeButtonController cbMAIN, cbL1, cbL2, cbR1, cbR2;

    /// <summary>
    /// Counts the frames of repeated tile refreshes; see Update.
    /// </summary>
    private int _dirtyHack = 0;

    /// <summary>
    /// Copy of costumeInfo as it stood before loading, kept index-aligned with costumeInfo.
    /// </summary>
    private List<CostumeInfo> orgCostumeInfo;


	// Use this for initialization
	void Start ()
	{
        // Runs before loadCostumeData so the snapshot holds the scene values, which
        // updateRequirement then puts back.
        copyCostumeInfo();
		PlayerData.loadCostumeData(this);
        costumeIndex = PlayerData.currentCostumeIndex;
        updateRequirement();
		wearCostume(costumeIndex);
        addListener();
	}

    private void OnDestroy()
    {
        removeListener();
    }

    private void addListener()
    {
        EventPopUpController.OnFinishShowGetStamp += onFinishShowGetStamp;
    }

    private void removeListener()
    {
        EventPopUpController.OnFinishShowGetStamp -= onFinishShowGetStamp;
    }
    
    private void onFinishShowGetStamp(int ownedStamp)
    {
        // The coin reward grows by 5 per owned stamp: 1 stamp gives 10 coins, and 4 give 25.
        gameController.coinsAvailable += 10 + (ownedStamp-1)*5;
    }

    private void copyCostumeInfo()
    {
        orgCostumeInfo = new List<CostumeInfo>();
        for(int i = 0; i < costumeInfo.Count; i ++)
        {
           // Copied field by field into new objects, so later changes to the live entries don't
           // reach the snapshot.
           CostumeInfo theInfo = costumeInfo[i];          
           CostumeInfo copyInfo = new CostumeInfo();
           copyInfo.costumeMode = theInfo.costumeMode;
           copyInfo.spriteIndex = theInfo.spriteIndex;
           copyInfo.unlocked = theInfo.unlocked;
           copyInfo.stampCardsGot = theInfo.stampCardsGot;
           copyInfo.stampCardsRequired = theInfo.stampCardsRequired;
           copyInfo.stampsGot = theInfo.stampsGot;

           orgCostumeInfo.Add(copyInfo);
        }
    }

    private void updateRequirement()
    {
        int updateCount = 0;
        for(int i = 0; i < costumeInfo.Count; i++)
        {
            // Only stampCardsRequired is restored; unlock state and collected stamps and cards
            // keep their loaded values, and the data is saved only if at least one count changed.
            if(costumeInfo[i].stampCardsRequired != orgCostumeInfo[i].stampCardsRequired)
            {
                costumeInfo[i].stampCardsRequired = orgCostumeInfo[i].stampCardsRequired; 
                updateCount ++;
            }
        }

        if(updateCount < 1) return;
        Debug.Log("have update "+updateCount);
        
        PlayerData.saveCostumeData(this);
    }


	// Update is called once per frame
	void Update ()
	{
		// Refreshes the tiles on each of the first 10 frames the costume UI is active; hiding the
		// UI or scrolling resets the count, so each showing gets 10 more.
		if(ui_costumes.activeInHierarchy && _dirtyHack < 10)
        {
            updateButtons();
            _dirtyHack++;
        }
        if(!ui_costumes.activeInHierarchy)
        {
            _dirtyHack = 0;
        }
	}
    

    /// <summary>
    /// Saves when the app is paused as well as on quit.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            PlayerData.saveCostumeData(this);
        }

    }

    public void OnApplicationQuit()
    {
        PlayerData.saveCostumeData(this);
    }

    /// <summary>
    /// UNLOCKED returns every unlocked costume whatever its mode; any other mode returns all
    /// costumes of that mode, locked or not, in list order.
    /// </summary>
    public List<CostumeInfo> getCostumeInfoSubSet(CostumeMode cM)
    {
        if(cM == CostumeMode.UNLOCKED)
        {
            return costumeInfo.FindAll(cI => cI.unlocked);
        }
        return costumeInfo.FindAll(cI => {return cI.costumeMode == cM;});
    }

    public void awardStamp(string stampType)
    {
        // Stamp progress always goes to the first locked Stamps costume.
        int curObjIndex = currentObjectiveIndex(CostumeMode.Stamps);
           
		costumeInfo[curObjIndex].stampsGot ++;
        EventPopUpController.ShowEventPopUp(new EventPopUpClass(EventPopUpType.GetOneStamp, costumeInfo[curObjIndex].stampsGot));
        
        // Exactly 10 stamps turn into one card and the count restarts at 0; with 3 cards required,
        // the third completed card unlocks the costume. Data is saved only on this conversion.
        if(costumeInfo[curObjIndex].stampsGot == 10)
        {
            FlurryController.LogEvent("Stamp - Collection Completed", "type", curObjIndex.ToString());
            costumeInfo[curObjIndex].stampsGot = 0;
			costumeInfo[curObjIndex].stampCardsGot ++;
            EventPopUpController.ShowEventPopUp(new EventPopUpClass(EventPopUpType.GetStampCard));

            if(costumeInfo[curObjIndex].stampCardsGot >= costumeInfo[curObjIndex].stampCardsRequired)
            {
                costumeInfo[curObjIndex].unlocked = true;
                EventPopUpController.ShowEventPopUp(new EventPopUpClass(EventPopUpType.GetCostume, "UI_Costume_"+costumeInfo[curObjIndex].spriteIndex));
            }

            PlayerData.saveCostumeData(this);
        }
    }

    public void awardCostume(CostumeMode costumeMode)
    {
        FlurryController.LogEvent("Costume - Award", "type", currentObjectiveIndex(costumeMode).ToString());

        EventPopUpController.ShowEventPopUp(new EventPopUpClass(EventPopUpType.GetCostume, "UI_Costume_"+costumeInfo[currentObjectiveIndex(costumeMode)].spriteIndex));

        // Each line recomputes the objective index, so unlocked must be set last: once it is true,
        // the index moves on to the next locked costume.
        costumeInfo[currentObjectiveIndex(costumeMode)].stampsGot = 0;
        costumeInfo[currentObjectiveIndex(costumeMode)].stampCardsGot = costumeInfo[currentObjectiveIndex(costumeMode)].stampCardsRequired;
        costumeInfo[currentObjectiveIndex(costumeMode)].unlocked = true;
        PlayerData.saveCostumeData(this);
    }

    public void wearCostume(int index)
    {
        FlurryController.LogEvent("Costume - Wear", "type", index.ToString());
        
        gameController.characterController.unHook();
        // Unity defers Destroy to the end of the frame, so the old character object still exists
        // while the new one is created.
        Destroy(gameController.characterController.gameObject);
                
        // The prefab is picked by spriteIndex, not by the costume's position in costumeInfo.
        GameObject go_character = (GameObject)Instantiate(costumePrefabs[costumeInfo[index].spriteIndex]);
        gameController.characterController = (CharController)go_character.GetComponent(typeof(CharController));
        gameController.characterController.gameController = gameController;
        
        // Re-sets the current, unchanged game state now that characterController points at the new
        // character.
        gameController.setGameState(gameController.gameState);     

        PlayerData.currentCostumeIndex = index;

        updateButtons();
    }

    public void ScrollRight()
    {
        // Steps right with wraparound and skips locked costumes; with 5 costumes, starting at
        // index 4 with costume 0 locked and 1 unlocked, it goes 4 to 0 to 1.
        costumeIndex ++;
        if(costumeIndex >= costumePrefabs.Count)
		{
			costumeIndex = 0;
		}

		while(costumeInfo[costumeIndex].unlocked == false)
		{
            costumeIndex ++;
            if(costumeIndex >= costumePrefabs.Count)
			{
				costumeIndex = 0;
			}
		}

        wearCostume(costumeIndex);
        gameController.characterController.playRandomAnimation(gameController.characterController.clipsHappy,true);
        // Gives the tiles another 10 frames of refreshes after the swap.
        _dirtyHack = 0;
    }

    public void ScrollLeft()
    {
        // Mirrors ScrollRight: steps left, wrapping from 0 to the last index.
        costumeIndex --;
        if(costumeIndex < 0)
		{
			costumeIndex = costumePrefabs.Count-1;
		}


		while(costumeInfo[costumeIndex].unlocked == false)
		{
            costumeIndex --;
            if(costumeIndex < 0)
		    {
			    costumeIndex = costumePrefabs.Count-1;
		    }
		}

        wearCostume(costumeIndex);
        gameController.characterController.playRandomAnimation(gameController.characterController.clipsHappy,true);
        _dirtyHack = 0;
    }

    public bool isNext(int index, CostumeMode costumeMode)
    {
        // Index 0 is never reported as next.
        if (index == 0) return false;

        // Only the first locked costume of the mode decides: if costumes 2 and 5 are the locked
        // Stamps costumes, index 2 gives true and index 5 gives false.
        for (int i = 0; i < costumeInfo.Count; i++)
        {
            if (costumeInfo[i].costumeMode == costumeMode && !costumeInfo[i].unlocked)
            {
                if (i == index)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return false;
    }

    public CostumeInfo currentObjective(CostumeMode costumeMode)
    {
		for(int i = 0; i < costumeInfo.Count; i ++)
        {
            if(costumeInfo[i].unlocked == false && costumeInfo[i].costumeMode == costumeMode)
            {
                return costumeInfo[i];
            }
        }

        // Returns null when every costume of the mode is unlocked.
        return null;
    } 
    
    public int currentObjectiveIndex(CostumeMode costumeMode)
    {
        for(int i = 0; i < costumeInfo.Count; i ++)
        {
            if(costumeInfo[i].unlocked == false && costumeInfo[i].costumeMode == costumeMode)
            {
                return i;
            }
        }
        
        // Returns -1 under the same condition.
        return -1;
    }


    public void updateButtons()
    {     
        if(ui_costumes.activeInHierarchy == false) return;
        
        cbMAIN.costumeInfo = costumeInfo[costumeIndex];
        cbMAIN.gameStateChange();
        
        List<CostumeInfo> subsetInfo = getCostumeInfoSubSet(CostumeMode.UNLOCKED);
        // Position of the worn costume among the unlocked ones; L1 and L2 show the one or two
        // before it, R1 and R2 the ones after, each hidden past the end. With 4 unlocked and the
        // worn one at position 1, L1 shows 0, L2 is hidden, and R1 and R2 show 2 and 3.
        int cIndexInSubset = subsetInfo.IndexOf(costumeInfo[costumeIndex]);

        if(cIndexInSubset > 0)
        {
            cbL1.transform.gameObject.SetActiveRecursively(true);
            cbL1.costumeInfo = subsetInfo[cIndexInSubset -1];
            cbL1.gameStateChange();
        }
        else
        {
            cbL1.transform.gameObject.SetActiveRecursively(false);
        }

        if(cIndexInSubset > 1)
        {
            cbL2.transform.gameObject.SetActiveRecursively(true);
            cbL2.costumeInfo = subsetInfo[cIndexInSubset -2];
            cbL2.gameStateChange();
        }
        else
        {
            cbL2.transform.gameObject.SetActiveRecursively(false);
        }

        if(cIndexInSubset < subsetInfo.Count -1)
        {
            cbR1.transform.gameObject.SetActiveRecursively(true);
            cbR1.costumeInfo = subsetInfo[cIndexInSubset +1];
            cbR1.gameStateChange();
        }
        else
        {
            cbR1.transform.gameObject.SetActiveRecursively(false);
        }

        if(cIndexInSubset < subsetInfo.Count -2)
        {
            cbR2.transform.gameObject.SetActiveRecursively(true);
            cbR2.costumeInfo = subsetInfo[cIndexInSubset +2];
            cbR2.gameStateChange();
        }
        else
        {
            cbR2.transform.gameObject.SetActiveRecursively(false);
        }
    }
}
