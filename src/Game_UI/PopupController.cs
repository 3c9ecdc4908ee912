/*
 * Shows a countdown popup for one of three timed effects (walls, slots or extra puzzle), chosen by
 * popUpType. Each frame it writes a localized title and reads the matching timer from
 * gameController as "MM:SS" text. It then eases the popup on screen while time remains and off
 * screen at zero. The Localization instance is cached in Start, which runs before the first
 * Update.
 */
using UnityEngine;

public class PopUpController : MonoBehaviour
{
    public GameController gameController;
    public popupType popUpType;
    public enum popupType
    {
        Walls,
        Slots,
        Eggs,
    }
    public UILabel labelType;
    public UILabel labelTime;

    public float offsetY;
    public float offsetX;

    Localization loc;
    // Use this for initialization
    void Start()
    {
        loc = Localization.instance;
    }

    // Update is called once per frame
    void Update()
    {
        switch (popUpType)
        {
            case popupType.Walls:
                {
                    
                    labelType.text = loc.Get("walls up!");
                    labelTime.text = calculateTimeText(gameController.wallController.wallUpTime);
                }
                break;

            case popupType.Slots:
                {
                    labelType.text =  loc.Get("slot chance!");
                    labelTime.text = calculateTimeText(gameController.slotMachine._slotSpareTime);
                }
                break;

            case popupType.Eggs:
                {
                    labelType.text =  loc.Get("extra puzzle!");
                    labelTime.text = calculateTimeText(gameController._ExtraPuzzleTime);
                }
                break;

        }

        // Hidden and shown depend only on the label text: "00:00" targets y = -100, anything else
        // y = 21. Lerp by deltaTime moves a fraction of the remaining distance each frame, so the
        // motion eases out.
        Vector3 target = new Vector3(offsetX, labelTime.text == "00:00" ? -100 : 21f  , 0f);
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, Time.deltaTime);
    }

    /// <summary>
    /// Whole minutes are counted by subtracting 60 repeatedly. For example, 125.7 goes through two
    /// passes, which leaves 5.7 and gives "02:05". Seconds are truncated, so any time under one
    /// second shows "00:00".
    /// </summary>
    string calculateTimeText(float time)
    {
        int minutes = 0;
        while (time >= 60)
        {
            time -= 60;
            minutes++;
        }

        return minutes.ToString("D2") + ":" + ((int)time).ToString("D2");
    }
}
