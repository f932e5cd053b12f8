/*
 * Runs the start screen. The player types a name and confirms with Return, then picks one of three
 * classes with W and S and confirms with Return again. Choosing a class broadcasts the class name,
 * pushes that class's starting stats and full health, energy and stamina through GameEvent_Master,
 * announces game initialization, and hides the screen together with this object. Progress is
 * tracked in buttonSelected, where 0 means the name step has not passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{
    private GameEvent_Master gameEventMaster;
    private Player_Master playerMaster;

    public Text TitleText;
    public Text FighterText;
    public Text CasterText;
    public Text HunterText;
    public Image FighterButton;
    public Image CasterButton;
    public Image HunterButton;
    public InputField InputFieldValue;

    private bool hasGameStarted;

    /// <summary>
    /// Holds 0 before a name is accepted; 1, 2 and 3 stand for Fighter, Caster and Hunter.
    /// </summary>
    public int buttonSelected;

    void SetInitialReferences()
    {
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
        playerMaster = GameObject.Find("PlayerObject").GetComponent<Player_Master>();
    }

    void OnEnable()
    {
        SetInitialReferences();
        // Focuses the name field so typing starts without a click.
        SetInputFieldToActive();

    }

    void OnDisable()
    {
        
    }

    public void SelectButton(int value)
    {
        // Highlights the chosen button in white and greys the other two; values outside 1 to 3
        // change nothing.
        switch (value)
        {
            case 1:
                FighterButton.color = Color.white;
                CasterButton.color = Color.grey;
                HunterButton.color = Color.grey;
                buttonSelected = 1;
                break;
            case 2:
                FighterButton.color = Color.grey;
                CasterButton.color = Color.white;
                HunterButton.color = Color.grey;
                buttonSelected = 2;
                break;
            case 3:
                FighterButton.color = Color.grey;
                CasterButton.color = Color.grey;
                HunterButton.color = Color.white;
                buttonSelected = 3;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// The stat calls set the values first; the Set...Event calls then pass equal current and max
    /// values so each bar starts full, for example Fighter at 170 / 170 health.
    /// </summary>
    void PushClassStartingStats(string value)
    {
        switch (value)
        {
            case "Fighter":
                gameEventMaster.CallPlayerSetStatHealth(170);
                gameEventMaster.CallPlayerSetStatEnergy(7);
                gameEventMaster.CallPlayerSetStatStamina(15);
                // Shoot.SetDamage maps power 1 to 10 shot and 20 blast damage, and the Caster's
                // power 2 to 15 and 30.
                gameEventMaster.CallPlayerSetStatPower(1);
                gameEventMaster.CallPlayerSetStatRestoration(1);
                gameEventMaster.CallPlayerSetStatResilience(2);
                gameEventMaster.CallPlayerSetHealthEvent(170, 170);
                gameEventMaster.CallPlayerSetEnergyEvent(7, 7);
                gameEventMaster.CallPlayerSetStaminaEvent(15, 15);
                playerMaster.CallPlayerUpdateEquippedWeapon("Fighter");
                break;
            case "Caster":
                gameEventMaster.CallPlayerSetStatHealth(100);
                gameEventMaster.CallPlayerSetStatEnergy(15);
                gameEventMaster.CallPlayerSetStatStamina(10);
                gameEventMaster.CallPlayerSetStatPower(2);
                gameEventMaster.CallPlayerSetStatRestoration(1);
                gameEventMaster.CallPlayerSetStatResilience(1);
                gameEventMaster.CallPlayerSetHealthEvent(100, 100);
                gameEventMaster.CallPlayerSetEnergyEvent(15, 15);
                gameEventMaster.CallPlayerSetStaminaEvent(10, 10);
                playerMaster.CallPlayerUpdateEquippedWeapon("Caster");
                break;
            case "Hunter":
                gameEventMaster.CallPlayerSetStatHealth(140);
                gameEventMaster.CallPlayerSetStatEnergy(10);
                gameEventMaster.CallPlayerSetStatStamina(20);
                gameEventMaster.CallPlayerSetStatPower(1);
                gameEventMaster.CallPlayerSetStatRestoration(2);
                gameEventMaster.CallPlayerSetStatResilience(1);
                gameEventMaster.CallPlayerSetHealthEvent(140, 140);
                gameEventMaster.CallPlayerSetEnergyEvent(10, 10);
                gameEventMaster.CallPlayerSetStaminaEvent(20, 20);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The class and stat events go out before GameInitializedEvent.
    /// </summary>
    public void StartAsFighterPressed()
    {
        gameEventMaster.CallSetPlayerClassEvent("Fighter");
        PushClassStartingStats("Fighter");
        gameEventMaster.CallGameInitializedEvent();
        TurnOffStartScreenElements();
    }

    public void StartAsCasterPressed()
    {
        gameEventMaster.CallSetPlayerClassEvent("Caster");
        PushClassStartingStats("Caster");
        gameEventMaster.CallGameInitializedEvent();
        TurnOffStartScreenElements();
    }

    public void StartAsHunterPressed()
    {
        gameEventMaster.CallSetPlayerClassEvent("Hunter");
        PushClassStartingStats("Hunter");
        gameEventMaster.CallGameInitializedEvent();
        TurnOffStartScreenElements();
    }

    void SetInputFieldToActive()
    {
        InputFieldValue.Select();
        InputFieldValue.ActivateInputField();
    }

    void TurnOffStartScreenElements()
    {
        InputFieldValue.gameObject.SetActive(false);
        FighterButton.gameObject.SetActive(false);
        CasterButton.gameObject.SetActive(false);
        HunterButton.gameObject.SetActive(false);
        TitleText.gameObject.SetActive(false);
        // Deactivating this object stops its Update, which ends keyboard handling for the start
        // screen.
        this.gameObject.SetActive(false);
    }

    void Start()
    {
        SetInputFieldToActive();
        // Resetting to 0 makes the first Return count as name entry.
        buttonSelected = 0;
    }

    void Update()
    {
        // W and S move one step up or down within 1 to 3 with no wrap; while buttonSelected is 0
        // the keys do nothing.
        switch (buttonSelected)
        {
            case 1:
                if (Input.GetKeyDown(KeyCode.S))
                {
                    SelectButton(2);
                }
                break;
            case 2:
                if (Input.GetKeyDown(KeyCode.W))
                {
                    SelectButton(1);
                }
                if (Input.GetKeyDown(KeyCode.S))
                {
                    SelectButton(3);
                }
                break;
            case 3:
                if (Input.GetKeyDown(KeyCode.W))
                {
                    SelectButton(2);
                }
                break;
            default:
                break;
        }

        // Return is read on key release. When a class is selected, that class starts first, and
        // the name check below still runs in the same frame.
        if (Input.GetKeyUp(KeyCode.Return))
        {
            if (buttonSelected == 1)
            {
                StartAsFighterPressed();
            } else if (buttonSelected == 2)
            {
                StartAsCasterPressed();
            } else if (buttonSelected == 3)
            {
                StartAsHunterPressed();
            }

            // An empty name refocuses the field and leaves buttonSelected alone. A non-empty name
            // is sent and selects Fighter, so the next Return release starts Fighter unless W or S
            // changed the choice.
            if (InputFieldValue.text == null)
            {
                Debug.Log("No Text Here");
            }
            else if (InputFieldValue.text == "")
            {
                Debug.Log("Bad Value Entered");
                SetInputFieldToActive();
            }
            else
            {
                gameEventMaster.CallSetPlayerNameEvent(InputFieldValue.text);
                SelectButton(1);
            }
        }
    }
}
