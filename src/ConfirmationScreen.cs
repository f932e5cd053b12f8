/*
 * Runs the yes/no dialog for spending one stat point on the stat chosen in the parent MenuUI. A
 * query event shows the dialog with Decline highlighted and a prompt giving the stat's current and
 * raised value. A confirm event raises that stat through GameEvent_Master, takes one point away
 * and hides the dialog, while a decline event only hides it. Showing and hiding just switch the
 * images and texts on and off, so this component stays enabled and keeps listening while the
 * dialog is out of sight.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationScreen : MonoBehaviour
{
    public Image backgroundImage;
    public Text OptionPromptText;
    public Image DeclineButton;
    public Image ConfirmButton;

    /// <summary>
    /// 0 is also used, and is set whenever the dialog is hidden.
    /// </summary>
    public int optionSelected;      // 1 -> Confirm || 2 -> Decline

    GameEvent_Master gameEventMaster;
    MenuUI menuUI;

    private void SetInitialReferences()
    {
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
        // MenuUI must sit on this object or a parent; hiding, the prompt and the confirm handler
        // all read or write it.
        menuUI = GetComponentInParent<MenuUI>();
    }

    private void OnEnable()
    {
        // Must run before the subscriptions and the initial hide below, which use both references.
        SetInitialReferences();

        gameEventMaster.GameOptionQueryEvent += ListenForQueryEvent;

        gameEventMaster.GameOptionConfirmEvent += SendConfirmationInformation;
        gameEventMaster.GameOptionDeclineEvent += ListenForDeclineEvent;

        // Starts hidden, which also clears optionSelected and tells MenuUI no query is open.
        ToggleVisibility(false);
    }

    private void OnDisable()
    {
        gameEventMaster.GameOptionQueryEvent -= ListenForQueryEvent;
        gameEventMaster.GameOptionConfirmEvent -= SendConfirmationInformation;
        gameEventMaster.GameOptionDeclineEvent -= ListenForDeclineEvent;
    }

    // Displays the option query
    private void ListenForQueryEvent()
    {
        ToggleVisibility(true);
    }

    // Listens for cancel event and hides option menu
    private void ListenForDeclineEvent()
    {
        ToggleVisibility(false);
    }

    private void ToggleVisibility(bool value)
    {
        // Any false value hides every part of the dialog, including the button labels, which are
        // separate Text components under each button image.
        if (value == false)
        {
            backgroundImage.enabled = false;
            OptionPromptText.enabled = false;
            DeclineButton.enabled = false;
            ConfirmButton.enabled = false;

            DeclineButton.GetComponentInChildren<Text>().enabled = false;
            ConfirmButton.GetComponentInChildren<Text>().enabled = false;
            optionSelected = 0;
            // Lets MenuUI know the dialog is closed; this runs on every hide, whether from
            // decline, confirm or enabling.
            menuUI.queryIsActive = false;
        }
        else
        {
            backgroundImage.enabled = true;
            OptionPromptText.enabled = true;
            DeclineButton.enabled = true;
            ConfirmButton.enabled = true;

            DeclineButton.GetComponentInChildren<Text>().enabled = true;
            ConfirmButton.GetComponentInChildren<Text>().enabled = true;

            // Default to Decline option
            ToggleSelection(2);
            // The prompt is rebuilt each time the dialog opens from the master's current values,
            // so it reflects points spent in earlier confirms.
            ChangeOptionPromptText();
        }
    }

    public void ToggleSelection(int value)
    {
        // 1 selects Confirm and 2 selects Decline: the selected button gets a white background
        // with black text, the other a black background with gray text. Any other value changes
        // neither the colors nor optionSelected.
        if (value == 1)
        {
            optionSelected = 1;
            DeclineButton.color = Color.black;
            DeclineButton.GetComponentInChildren<Text>().color = Color.gray;
            ConfirmButton.color = Color.white;
            ConfirmButton.GetComponentInChildren<Text>().color = Color.black;
        }
        else if (value == 2)
        {
            optionSelected = 2;
            DeclineButton.color = Color.white;
            DeclineButton.GetComponentInChildren<Text>().color = Color.black;
            ConfirmButton.color = Color.black;
            ConfirmButton.GetComponentInChildren<Text>().color = Color.gray;
        }
    }

    // Changes the body text of option based on stat selected
    private void ChangeOptionPromptText()
    {
        // Stat numbers 1 to 6 are Health, Energy, Stamina, Power, Restoration and Resilience; 0
        // and any other value leave the prompt text from the previous opening in place.
        switch (menuUI.currentSelectedStat)
        {
            default:
                break;
            case 0:
                Debug.Log("We're not selecting a stat");
                break;

            case 1:
                // The added amounts here must match those applied in SendConfirmationInformation;
                // with health 100 this reads "Raising 100 to 110".
                OptionPromptText.text = string.Format("Are you sure you want to spend a stat point on Health? Raising {0} to {1}", gameEventMaster.playerHealth, gameEventMaster.playerHealth + 10);
                break;

            case 2:
                OptionPromptText.text = string.Format("Are you sure you want to spend a stat point on Energy? Raising {0} to {1}", gameEventMaster.playerEnergy, gameEventMaster.playerEnergy + 3);
                break;

            case 3:
                OptionPromptText.text = string.Format("Are you sure you want to spend a stat point on Stamina? Raising {0} to {1}", gameEventMaster.playerStamina, gameEventMaster.playerStamina + 5);
                break;

            case 4:
                OptionPromptText.text = string.Format("Are you sure you want to spend a stat point on Power? Raising {0} to {1}", gameEventMaster.playerPower, gameEventMaster.playerPower + 1);
                break;

            case 5:
                OptionPromptText.text = string.Format("Are you sure you want to spend a stat point on Restoration? Raising {0} to {1}", gameEventMaster.playerRestoration, gameEventMaster.playerRestoration + 1);
                break;

            case 6:
                OptionPromptText.text = string.Format("Are you sure you want to spend a stat point on Resilience? Raising {0} to {1}", gameEventMaster.playerResilience, gameEventMaster.playerResilience + 1);
                break;
        }
    }

    // Sends new stat value to game manager
    private void SendConfirmationInformation()
    {
        // For 0 or an unknown stat number nothing is applied and the dialog stays as it is; only
        // the six stat cases spend a point and hide it.
        switch (menuUI.currentSelectedStat)
        {
            default:
                break;

            case 0:
                Debug.Log("We're not selecting a stat");
                break;

            case 1:
                // Health rises by 10 per point, the same step the prompt shows; the new total is
                // built from the master's current value, so 100 becomes 110.
                gameEventMaster.CallPlayerSetStatHealth(gameEventMaster.playerHealth + 10);
                // Spends one point per confirm; with 1 point left the new count is 0 and the reset
                // below runs.
                gameEventMaster.CallPlayerSetAvailableStatPoints(gameEventMaster.playerAvailableStatPoints - 1);

                // Safety reset
                if (gameEventMaster.playerAvailableStatPoints == 0)
                {
                    // On the last point the MenuUI stat and slot selections go back to 0 and the
                    // sibling panel hides its upgrade buttons; that panel is looked up under this
                    // object's parent and is found only if it is active there.
                    menuUI.ChangeStatSelection(0);
                    menuUI.ChangeSlotSelection(0);
                    transform.parent.GetComponentInChildren<CharacterInformationPanel>().CheckStatButtonAvailability(0);
                }

                // Closes the dialog after the point is spent, which also resets optionSelected and
                // MenuUI.queryIsActive.
                ToggleVisibility(false);
                break;

            case 2:
                // Energy rises by 3 per point, e.g. 20 becomes 23; the rest of the case matches
                // Health.
                gameEventMaster.CallPlayerSetStatEnergy(gameEventMaster.playerEnergy + 3);
                gameEventMaster.CallPlayerSetAvailableStatPoints(gameEventMaster.playerAvailableStatPoints - 1);

                // Safety reset
                if (gameEventMaster.playerAvailableStatPoints == 0)
                {
                    menuUI.ChangeStatSelection(0);
                    menuUI.ChangeSlotSelection(0);
                    transform.parent.GetComponentInChildren<CharacterInformationPanel>().CheckStatButtonAvailability(0);
                }

                ToggleVisibility(false);
                break;

            case 3:
                // Stamina rises by 5 per point, e.g. 50 becomes 55.
                gameEventMaster.CallPlayerSetStatStamina(gameEventMaster.playerStamina + 5);
                gameEventMaster.CallPlayerSetAvailableStatPoints(gameEventMaster.playerAvailableStatPoints - 1);

                // Safety reset
                if (gameEventMaster.playerAvailableStatPoints == 0)
                {
                    menuUI.ChangeStatSelection(0);
                    menuUI.ChangeSlotSelection(0);
                    transform.parent.GetComponentInChildren<CharacterInformationPanel>().CheckStatButtonAvailability(0);
                }

                ToggleVisibility(false);
                break;

            case 4:
                // Power rises by 1 per point, as do Restoration and Resilience below.
                gameEventMaster.CallPlayerSetStatPower(gameEventMaster.playerPower + 1);
                gameEventMaster.CallPlayerSetAvailableStatPoints(gameEventMaster.playerAvailableStatPoints - 1);

                // Safety reset
                if (gameEventMaster.playerAvailableStatPoints == 0)
                {
                    menuUI.ChangeStatSelection(0);
                    menuUI.ChangeSlotSelection(0);
                    transform.parent.GetComponentInChildren<CharacterInformationPanel>().CheckStatButtonAvailability(0);
                }

                ToggleVisibility(false);
                break;

            case 5:
                gameEventMaster.CallPlayerSetStatRestoration(gameEventMaster.playerRestoration + 1);
                gameEventMaster.CallPlayerSetAvailableStatPoints(gameEventMaster.playerAvailableStatPoints - 1);

                // Safety reset
                if (gameEventMaster.playerAvailableStatPoints == 0)
                {
                    menuUI.ChangeStatSelection(0);
                    menuUI.ChangeSlotSelection(0);
                    transform.parent.GetComponentInChildren<CharacterInformationPanel>().CheckStatButtonAvailability(0);
                }

                ToggleVisibility(false);
                break;

            case 6:
                gameEventMaster.CallPlayerSetStatResilience(gameEventMaster.playerResilience + 1);
                gameEventMaster.CallPlayerSetAvailableStatPoints(gameEventMaster.playerAvailableStatPoints - 1);

                // Safety reset
                if (gameEventMaster.playerAvailableStatPoints == 0)
                {
                    menuUI.ChangeStatSelection(0);
                    menuUI.ChangeSlotSelection(0);
                    transform.parent.GetComponentInChildren<CharacterInformationPanel>().CheckStatButtonAvailability(0);
                }

                ToggleVisibility(false);
                break;
        }
    }
}
