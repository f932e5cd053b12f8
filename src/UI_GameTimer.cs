/*
 * Shows elapsed game time as two-digit minutes and seconds. Each PlayerSetTime event adds its
 * value to a seconds counter, rolls it into minutes, and redraws the digits. MenuToggleInputEvent
 * shows or hides the minutes, seconds and colon together.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameTimer : MonoBehaviour
{

    public Text gameTimeSecondsText;
    public Text gameTimeMinutesText;
    public Text gameTimeColonText;

    private int timeInSeconds;
    private int timeInMinutes;



    private GameEvent_Master gameEventMaster;

    void SetInitialReferences()
    {
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
    }

    void OnEnable()
    {
        SetInitialReferences();
        gameEventMaster.PlayerSetTime += AddToSeconds;
        gameEventMaster.MenuToggleInputEvent += ToggleGameUI;
    }

    void OnDisable()
    {
        gameEventMaster.PlayerSetTime -= AddToSeconds;
        gameEventMaster.MenuToggleInputEvent -= ToggleGameUI;
    }

    void AddToSeconds(int value)
    {
        timeInSeconds += value;
        // Rollover happens only when the total equals exactly 60; with steps of 1, 59 + 1 resets
        // seconds to 0 and adds one minute.
        if (timeInSeconds == 60)
        {
            timeInSeconds = 0;
            timeInMinutes++;
        }
        DisplayGameTime();
    }

    void DisplayGameTime()
    {
        // Single digits get a leading zero: 5 shows as "05" and 12 stays "12"; minutes above 99
        // show three digits.
        if (timeInSeconds <= 9)
        {
            gameTimeSecondsText.text = "0" + timeInSeconds;
        }
        else
        {
            gameTimeSecondsText.text = timeInSeconds.ToString();
        }

        if (timeInMinutes <= 9)
        {
            gameTimeMinutesText.text = "0" + timeInMinutes;
        }
        else
        {
            gameTimeMinutesText.text = timeInMinutes.ToString();
        }
    }

    void ToggleGameUI(bool value)
    {
        if (value == true)
        {
            gameTimeSecondsText.enabled = true;
            gameTimeMinutesText.enabled = true;
            gameTimeColonText.enabled = true;
        }
        else
        {
            gameTimeSecondsText.enabled = false;
            gameTimeMinutesText.enabled = false;
            gameTimeColonText.enabled = false;
        }
    }

}
