/*
 * Renders one costume tile in the costume browser, showing costumeInfo's picture, its card count
 * and its stamps in one of three looks. Start caches child widgets by fixed child names and
 * subscribes gameStateChange to GameController.GameStateChanged, and OnDestroy removes that
 * subscription. CostumeController also calls gameStateChange directly after assigning costumeInfo.
 * refreshButton then picks unlocked, next-to-unlock or locked styling, asking costumeController
 * which locked costume of costumeMode comes next.
 */
using UnityEngine;

public class CostumeButtonController : MonoBehaviour
{
    public CostumeController costumeController;
    public CostumeController.CostumeInfo costumeInfo;
    public CostumeController.CostumeMode costumeMode;
    
    public Color labelColorOn, labelColorOff;

    private UISprite _spriteCostume, _spritePanel, _stampA, _stampB;
    private UILabel _labelCards, _labelGotIt;

    private UITexture _UIT_Costume;
    private UITexture _uissQuestionMark;

    // Use this for initialization
    void Start()
    {
        GameController.GameStateChanged += gameStateChange;

        // Each name here must match a child of this object exactly for the lookup and cast to
        // succeed.
        _UIT_Costume = (UITexture)transform.FindChild("sprite_costume").GetComponent(typeof(UITexture));
        _spritePanel = (UISprite)transform.FindChild("sprite_panel").GetComponent(typeof(UISprite));
        _stampA = (UISprite)transform.FindChild("stampA").GetComponent(typeof(UISprite));
        _stampB = (UISprite)transform.FindChild("stampB").GetComponent(typeof(UISprite));

        _uissQuestionMark = (UITexture)transform.FindChild("Sprite_QuestionMark").GetComponent(typeof(UITexture));
        _labelCards = (UILabel)transform.FindChild("Label_Quantity").GetComponent(typeof(UILabel));
        _labelGotIt = (UILabel)transform.FindChild("Label_GOTIT").GetComponent(typeof(UILabel));
    }

    void OnDestroy()
    {
        GameController.GameStateChanged -= gameStateChange;
    }
    void Update()
    {
    }

    public void gameStateChange()
    {
        refreshButton();
    }

    private void refreshButton()
    {
        // The widgets are assigned only in Start, so a refresh that arrives before Start has run
        // does nothing.
        if (_UIT_Costume == null)
        {
            return;
        }
        // The picture is loaded from Resources by spriteIndex; index 3, for example, loads
        // Costume/UI_Costume_3.
        _UIT_Costume.material.mainTexture = (Texture)Resources.Load("Costume/UI_Costume_" + costumeInfo.spriteIndex);
        _labelCards.text = "x"+costumeInfo.stampCardsRequired;

        // Unlocked: full colour with the got-it label showing, and the card count and stamps
        // hidden.
        if (costumeInfo.unlocked)
        {
            _UIT_Costume.color = Color.white;
            _spritePanel.color = Color.white;
            _labelCards.color = labelColorOn;
           
            _uissQuestionMark.transform.gameObject.SetActiveRecursively(false);
            _labelGotIt.transform.gameObject.SetActiveRecursively(true);
            _labelCards.transform.gameObject.SetActiveRecursively(false);
            _stampA.transform.gameObject.SetActiveRecursively(false);
            _stampB.transform.gameObject.SetActiveRecursively(false);
        }
        else 
        {
            // IndexOf matches by reference, so costumeInfo must be an entry of the controller's
            // own list, or the index is -1 and this is false; true means the first locked costume
            // of the mode, shown in full colour with counts and stamps but no question mark.
            if (costumeController.isNext(costumeController.costumeInfo.IndexOf(costumeInfo), costumeMode))
            {
                _UIT_Costume.color = Color.white;
                _spritePanel.color = Color.white;
                _labelCards.color = labelColorOn;

                _uissQuestionMark.transform.gameObject.SetActiveRecursively(false);
                _labelGotIt.transform.gameObject.SetActiveRecursively(false);
                _labelCards.transform.gameObject.SetActiveRecursively(true);
                _stampA.transform.gameObject.SetActiveRecursively(true);
                _stampB.transform.gameObject.SetActiveRecursively(true);
            }
            else
            {
                // Any other locked costume is tinted half-transparent black behind a question
                // mark.
                _UIT_Costume.color = new Color(0f, 0f, 0f, 0.5f);
                _spritePanel.color = new Color(0f, 0f, 0f, 0.5f);
                _labelCards.color = labelColorOff;

                _uissQuestionMark.transform.gameObject.SetActiveRecursively(true);
                _labelGotIt.transform.gameObject.SetActiveRecursively(false);
                _labelCards.transform.gameObject.SetActiveRecursively(true);
                _stampA.transform.gameObject.SetActiveRecursively(true);
                _stampB.transform.gameObject.SetActiveRecursively(true);
            }
        }
    }
}
