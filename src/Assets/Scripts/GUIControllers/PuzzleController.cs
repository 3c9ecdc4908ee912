/*
 * Keeps the player's list of nine-piece puzzles and shows one of them in a grid of nine sprites
 * with name, position and sale value labels. It lets pieces be awarded and whole puzzles be sold
 * for coins. Start wires the game-state and coin-killed events, finds the grid sprites, loads
 * saved puzzles unless the game controller resets on play, and draws the first puzzle. Each change
 * to the list made here is saved through PlayerData, and refreshUI redraws on events and sales.
 * The stored index only counts while the list is non-empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleController : MonoBehaviour {
	public List<PuzzleData> puzzles = new List<PuzzleData>();
	public GameController gameController;
    public List<UIAtlas> puzzleAtlases;
    public GameObject puzzleDisplay;
    public UILabel label_PuzzleName;
    public UILabel label_PuzzleSellValue;
    public UILabel label_PuzzleIndex;
    public bool verboseDebug;

	private int _displayedPuzzleIndex = -1;
	/// <summary>
	/// Reading gives -1 whenever the list is empty, whatever the stored index. Writing is ignored
	/// on an empty list; otherwise the value is clamped and the display redrawn. For example, with
	/// 3 puzzles 7 becomes 2 and -3 becomes 0.
	/// </summary>
	public int DisplayedPuzzleIndex
	{
		get { return puzzles.Count > 0 ? _displayedPuzzleIndex : -1; }
		set 
		{ 
			if(puzzles.Count > 0)
			{
                _displayedPuzzleIndex = value;
				_displayedPuzzleIndex = Mathf.Clamp(_displayedPuzzleIndex, 0, puzzles.Count - 1);
				refreshUI();
			}
		}
	}
    private UISprite _puzzleBL;
    private UISprite _puzzleBM;
    private UISprite _puzzleBR;
    private UISprite _puzzleML;
    private UISprite _puzzleMM;
    private UISprite _puzzleMR;
    private UISprite _puzzleTL;
    private UISprite _puzzleTM;
    private UISprite _puzzleTR;

    public AudioClip audio_sellPuzzle;

    void Start () 
	{
        // Watch for external events
        GameController.GameStateChanged += gameStateChange;
        CoinKiller.CoinKilled           += CoinDestroyedEvent;

        // Create puzzle display
        attachPuzzlePieces();

        // The sprites must be attached before refreshUI, which writes to them. With resetOnPlay
        // on, nothing is loaded and the session starts from the list held on this component.
        if (!gameController.resetOnPlay)
		{
			PlayerData.loadPuzzleData(this);
		}

		if(puzzles.Count > 0)
		{
			_displayedPuzzleIndex = 0;
		}

		refreshUI();
    }

    void OnDestroy ()
    {
        GameController.GameStateChanged -= gameStateChange;
        CoinKiller.CoinKilled           -= CoinDestroyedEvent;
    }
    public void OnApplicationQuit()
    {
        PlayerData.savePuzzleData(this);
    }

    public void gameStateChange()
    {
        refreshUI();
    }
    
    public void CoinDestroyedEvent(CoinKiller.KillerMode killerMode, CoinController cC)
    {
        // Killed an egg?
        if (killerMode == CoinKiller.KillerMode.CollectCoin && cC.coinType == CoinController.CoinType.Egg)
        {
            refreshUI();
        }
    }
    public void refreshUI()
    {
        Localization localization = Localization.instance;
        // The atlas name doubles as the localization key, and with no puzzle the key is a single
        // space. As an example, index 0 of 3 puzzles shows "01/03", and a value of 16 shows as
        // "00016".
        label_PuzzleName.text = localization.Get( DisplayedPuzzleIndex == -1 
                  ? " " : puzzles[_displayedPuzzleIndex].puzzleAtlas.name);
        label_PuzzleIndex.text = DisplayedPuzzleIndex == -1 
                  ? "0/0" : (_displayedPuzzleIndex+1).ToString("d2") +"/"+ puzzles.Count.ToString("d2");
        label_PuzzleSellValue.text = calculatePuzzleValue().ToString("d5");

        // Sprite suffixes number the cells _1 to _9, from _TL, _TM and _TR through _BR, matching
        // the pick+1 numbering PuzzleData uses when announcing a piece. Each cell is then shown
        // only if the puzzle owns that piece; with no puzzle all nine are hidden.
        if (DisplayedPuzzleIndex != -1)
        {
            _puzzleBL.atlas = puzzles[_displayedPuzzleIndex].puzzleAtlas;
            _puzzleBL.spriteName = _puzzleBL.atlas.name + "_7";       
            _puzzleBM.atlas = puzzles[_displayedPuzzleIndex].puzzleAtlas;
            _puzzleBM.spriteName = _puzzleBM.atlas.name + "_8";          
            _puzzleBR.atlas = puzzles[_displayedPuzzleIndex].puzzleAtlas;
            _puzzleBR.spriteName = _puzzleBR.atlas.name + "_9";
            _puzzleML.atlas = puzzles[_displayedPuzzleIndex].puzzleAtlas;
            _puzzleML.spriteName = _puzzleML.atlas.name + "_4";
            _puzzleMM.atlas = puzzles[_displayedPuzzleIndex].puzzleAtlas;
            _puzzleMM.spriteName = _puzzleMM.atlas.name + "_5";
            _puzzleMR.atlas = puzzles[_displayedPuzzleIndex].puzzleAtlas;
            _puzzleMR.spriteName = _puzzleMR.atlas.name + "_6";
            _puzzleTL.atlas = puzzles[_displayedPuzzleIndex].puzzleAtlas;
            _puzzleTL.spriteName = _puzzleTL.atlas.name + "_1";            
            _puzzleTM.atlas = puzzles[_displayedPuzzleIndex].puzzleAtlas;
            _puzzleTM.spriteName = _puzzleTM.atlas.name + "_2";
            _puzzleTR.atlas = puzzles[_displayedPuzzleIndex].puzzleAtlas;
            _puzzleTR.spriteName = _puzzleTR.atlas.name + "_3";
            
            _puzzleBL.transform.gameObject.SetActiveRecursively(puzzles[_displayedPuzzleIndex].hasBL);
            _puzzleBM.transform.gameObject.SetActiveRecursively(puzzles[_displayedPuzzleIndex].hasBM);
            _puzzleBR.transform.gameObject.SetActiveRecursively(puzzles[_displayedPuzzleIndex].hasBR);
            _puzzleML.transform.gameObject.SetActiveRecursively(puzzles[_displayedPuzzleIndex].hasML);
            _puzzleMM.transform.gameObject.SetActiveRecursively(puzzles[_displayedPuzzleIndex].hasMM);
            _puzzleMR.transform.gameObject.SetActiveRecursively(puzzles[_displayedPuzzleIndex].hasMR);
            _puzzleTL.transform.gameObject.SetActiveRecursively(puzzles[_displayedPuzzleIndex].hasTL);
            _puzzleTM.transform.gameObject.SetActiveRecursively(puzzles[_displayedPuzzleIndex].hasTM);
            _puzzleTR.transform.gameObject.SetActiveRecursively(puzzles[_displayedPuzzleIndex].hasTR);            
        }
        else
        {
            _puzzleBL.transform.gameObject.SetActiveRecursively(false);
            _puzzleBM.transform.gameObject.SetActiveRecursively(false);
            _puzzleBR.transform.gameObject.SetActiveRecursively(false);
            _puzzleML.transform.gameObject.SetActiveRecursively(false);
            _puzzleMM.transform.gameObject.SetActiveRecursively(false);
            _puzzleMR.transform.gameObject.SetActiveRecursively(false);
            _puzzleTL.transform.gameObject.SetActiveRecursively(false);
            _puzzleTM.transform.gameObject.SetActiveRecursively(false);
            _puzzleTR.transform.gameObject.SetActiveRecursively(false);
        }
	}


	public void addRandomPuzzlePiece()
    {
        // Need a puzzle to add to?
        if(puzzles.Count == 0)
        {
            // With no puzzles, a fresh empty one is made and displayed so the filter below finds
            // it.
            addNewRandomPuzzle();
            _displayedPuzzleIndex = 0;
        }

        // Award eggs to incomplete puzzles
        List<PuzzleData> availablePuzzles = puzzles.FindAll( delegate(PuzzleData obj) 
        {
            return (obj.complete() == false); 
        });
                
        // Find random puzzle with fewer than all pieces
        if(availablePuzzles.Count == 0 || UnityEngine.Random.Range(0.0f, 1.0f) > 0.9f)
        {
            addNewRandomPuzzle();
            availablePuzzles = puzzles.FindAll( delegate(PuzzleData obj) 
            { 
                return (obj.complete() == false); 
            });
        }

        // Select random puzzle
        int index = UnityEngine.Random.Range(0, availablePuzzles.Count);

        // Add piece to puzzle
        availablePuzzles[index].awardPuzzlePiece();

        // Remove any fully collected puzzles - should always be called after awarding a piece
        puzzles.RemoveAll( delegate(PuzzleData obj) 
        { 
            // Drops puzzles with no pieces, such as a new puzzle that was not the one picked. For
            // example, with two incomplete puzzles and a rolled new third, the third survives only
            // if index chose it.
            return obj.empty();
        });

        // Save to disk
        PlayerData.savePuzzleData(this);

        FlurryController.LogEvent("Puzzle - Awarded a Piece");
	}

	public void sellPuzzle()
    {
        if(DisplayedPuzzleIndex == -1)
        {
            return;
        }

        FlurryController.LogEvent("Puzzle - Sold");
        // Both the analytics event and the coin award read calculatePuzzleValue before RemoveAt,
        // while the sold puzzle is still the displayed one.
        FlurryController.LogEvent("Puzzle", "Sold Price", calculatePuzzleValue().ToString());

        // Award value in coins
        gameController.coinsAvailable += calculatePuzzleValue();

        // Destroy the puzzle
        puzzles.RemoveAt(_displayedPuzzleIndex);
        // The index stays put unless it pointed at the last puzzle. For example, selling index 2
        // of 3 leaves 2 puzzles and index 1. Selling the only puzzle leaves 0, which
        // DisplayedPuzzleIndex then reports as -1.
        _displayedPuzzleIndex = Mathf.Min(_displayedPuzzleIndex, Mathf.Max(puzzles.Count - 1, 0));

        // Play sfx
        SFXController.PlayOneShot(audio_sellPuzzle);

        // Refresh
        refreshUI();

        // Save changes
        PlayerData.savePuzzleData(this);
    }

	private void addNewRandomPuzzle()
    {
        FlurryController.LogEvent("Puzzle - Added a New Puzzle");
        PuzzleData puzzle = new PuzzleData();
        // Any atlas is picked with equal chance, so puzzleAtlases must hold at least one entry;
        // the new puzzle starts with no pieces.
        puzzle.puzzleAtlas = puzzleAtlases[UnityEngine.Random.Range(0, puzzleAtlases.Count)];
        puzzles.Add(puzzle);
    }

    private void attachPuzzlePieces()
    {
        // Looks up the nine cells by child name under puzzleDisplay; if it is unset, the sprite
        // fields stay null.
        if(puzzleDisplay != null)
        {
            _puzzleBL = (UISprite)puzzleDisplay.transform.FindChild(@"puzzle_BL").GetComponent(typeof(UISprite));
            _puzzleBM = (UISprite)puzzleDisplay.transform.FindChild(@"puzzle_BM").GetComponent(typeof(UISprite));
            _puzzleBR = (UISprite)puzzleDisplay.transform.FindChild(@"puzzle_BR").GetComponent(typeof(UISprite));
            _puzzleML = (UISprite)puzzleDisplay.transform.FindChild(@"puzzle_ML").GetComponent(typeof(UISprite));
            _puzzleMM = (UISprite)puzzleDisplay.transform.FindChild(@"puzzle_MM").GetComponent(typeof(UISprite));
            _puzzleMR = (UISprite)puzzleDisplay.transform.FindChild(@"puzzle_MR").GetComponent(typeof(UISprite));
            _puzzleTL = (UISprite)puzzleDisplay.transform.FindChild(@"puzzle_TL").GetComponent(typeof(UISprite));
            _puzzleTM = (UISprite)puzzleDisplay.transform.FindChild(@"puzzle_TM").GetComponent(typeof(UISprite));
            _puzzleTR = (UISprite)puzzleDisplay.transform.FindChild(@"puzzle_TR").GetComponent(typeof(UISprite));
        }
    }

	/// <summary>
	/// Starts at 1 for the first owned piece and doubles for each further one, so n pieces are
	/// worth 2^(n-1) coins. For example, 0 pieces give 0, 3 give 4, and all nine give 256. Only the
	/// count matters, not the order of the checks.
	/// </summary>
	private int calculatePuzzleValue()
	{
		int val = 0;
		
		if(DisplayedPuzzleIndex == -1)
		{
			return 0;
		}
		
		// Double for each piece
		if(puzzles[_displayedPuzzleIndex].hasBL) { val = val == 0 ? 1 : val*2; }
		if(puzzles[_displayedPuzzleIndex].hasBM) { val = val == 0 ? 1 : val*2; }
		if(puzzles[_displayedPuzzleIndex].hasBR) { val = val == 0 ? 1 : val*2; }
		if(puzzles[_displayedPuzzleIndex].hasML) { val = val == 0 ? 1 : val*2; }
		if(puzzles[_displayedPuzzleIndex].hasMM) { val = val == 0 ? 1 : val*2; }
		if(puzzles[_displayedPuzzleIndex].hasMR) { val = val == 0 ? 1 : val*2; }
		if(puzzles[_displayedPuzzleIndex].hasTL) { val = val == 0 ? 1 : val*2; }
		if(puzzles[_displayedPuzzleIndex].hasTM) { val = val == 0 ? 1 : val*2; }
		if(puzzles[_displayedPuzzleIndex].hasTR) { val = val == 0 ? 1 : val*2; }
			
		return val;
	}
    
    private void Log( string msg)
    {
        if(verboseDebug)
        {
            Debug.Log(msg);
        }
    }

}
