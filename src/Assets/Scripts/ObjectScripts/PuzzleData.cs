/*
 * Tracks one puzzle's atlas and nine owned-piece flags. complete is true only when all nine are
 * set, and empty only when none is. awardPuzzlePiece sets one unset flag at random and announces
 * it through an event pop-up.
 */
using UnityEngine;

[System.Serializable]
public class PuzzleData : MonoBehaviour {
	public UIAtlas puzzleAtlas;
	public bool hasTL;
	public bool hasTM;
	public bool hasTR;
	public bool hasML;
	public bool hasMM;
	public bool hasMR;
	public bool hasBL;
	public bool hasBM;
	public bool hasBR;
	
	
	//==================================================================
	//==============            PUBLIC             ====================
	//==================================================================
	
	public bool complete()
	{
		// Check all
		if(hasTL && hasTM && hasTR && hasML && hasMM && hasMR && hasBL && hasBM && hasBR)
		{
			return true;
		}
		
		return false;
	}
	
	public bool empty()
	{
		// Check all
		if(hasTL || hasTM || hasTR || hasML || hasMM || hasMR || hasBL || hasBM || hasBR)
		{
			return false;
		}
		
		return true;
	}

	public void awardPuzzlePiece()
	{
		// Skip if already have all
		if(complete() == true)
		{
			return;
		}
		
		// Keep assigning random pieces till we get one that doesn't already exist
		bool assigned = false;
		int pick=0;
		// Draws 0 to 8 until it hits an unset flag; the complete check above guarantees one
		// exists, so the loop ends. The announced sprite uses pick+1, so for example pick 4 sets
		// hasMM and names sprite _5.
		while( assigned == false )
		{
			pick = UnityEngine.Random.Range(0,9);
			if(pick == 0 && hasTL == false) { hasTL = true; assigned = true; }
			if(pick == 1 && hasTM == false) { hasTM = true; assigned = true; }
			if(pick == 2 && hasTR == false) { hasTR = true; assigned = true; }
			if(pick == 3 && hasML == false) { hasML = true; assigned = true; }
			if(pick == 4 && hasMM == false) { hasMM = true; assigned = true; }
			if(pick == 5 && hasMR == false) { hasMR = true; assigned = true; }
			if(pick == 6 && hasBL == false) { hasBL = true; assigned = true; }
			if(pick == 7 && hasBM == false) { hasBM = true; assigned = true; }
			if(pick == 8 && hasBR == false) { hasBR = true; assigned = true; }
		}
		
        EventPopUpController.ShowEventPopUp(new EventPopUpClass(EventPopUpType.GetPuzzle, puzzleAtlas.name + "_"+(pick+1), puzzleAtlas));
	}
}
