/*
 * Shows the player's name, class and stats as text lines, and shows or hides the six stat upgrade
 * buttons, reading every value from the shared GameEvent_Master. On enable it finds that master,
 * fills the texts and sets the buttons at once. It then subscribes so the texts refresh on each
 * confirmed option and the buttons update whenever the available stat points are set. Nothing is
 * kept between refreshes except the formatted strings, so the master is the only source of the
 * values shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterInformationPanel : MonoBehaviour
{
    // Game object text boxes
    public Text characterText;
    public Text classText;
    public Text healthText;
    public Text energyText;
    public Text staminaText;
    public Text powerText;
    public Text restorationText;
    public Text resilienceText;
    public Text abilitiesText;
    public Text statPointText;

    public Image healthStatButton;
    public Image energyStatButton;
    public Image staminaStatButton;
    public Image powerStatButton;
    public Image restorationStatButton;
    public Image resilienceStatButton;

    // Information that should be taken from game manager
    // When the option is confirmed 
    private string characterName;
    private string characterClass;
    private string healthValue;
    private string energyValue;
    private string staminaValue;
    private string powerValue;
    private string restorationValue;
    private string resilienceValue;
    private string abilities;
    private string statPointValue;

    // Event system
    private GameEvent_Master gameEventMaster;

    private void SetInitialReferences()
    {
        // Looks up the master by its object name each time the panel is enabled; if no active
        // object has that name, Find returns null and the GetComponent call throws.
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
    }

    private void OnEnable()
    {
        // Must come first, since the refresh and the subscriptions below dereference
        // gameEventMaster.
        SetInitialReferences();

        GetStatsFromGameMaster();
        CheckStatButtonAvailability(0);

        gameEventMaster.GameOptionConfirmEvent += GetStatsFromGameMaster;
        gameEventMaster.PlayerSetAvailableStatPoints += CheckStatButtonAvailability;
    }

    private void OnDisable()
    {
        // Removes the handlers added in OnEnable; each enable adds them again, so without this a
        // re-enabled panel would be refreshed twice per event.
        gameEventMaster.GameOptionConfirmEvent -= GetStatsFromGameMaster;
        gameEventMaster.PlayerSetAvailableStatPoints -= CheckStatButtonAvailability;
    }

    private void GetStatsFromGameMaster()
    {
        // Name and Class
        characterName = gameEventMaster.playerName;
        characterClass = gameEventMaster.playerClass;

        // Strings for stats
        healthValue = string.Format("Health  :  {0} / {1}", gameEventMaster.playerCurHealth, gameEventMaster.playerHealth);
        energyValue = string.Format("Energy  :  {0} / {1}", gameEventMaster.playerCurEnergy, gameEventMaster.playerEnergy);
        staminaValue = string.Format("Stamina  :  {0} / {1}", gameEventMaster.playerCurStamina, gameEventMaster.playerStamina);
        powerValue = string.Format("Power   :  {0}", gameEventMaster.playerPower);
        restorationValue = string.Format("Restoration   :  {0}", gameEventMaster.playerRestoration);
        resilienceValue = string.Format("Resilience   :  {0}", gameEventMaster.playerResilience);

        // Available Stat Points
        statPointValue = string.Format("Available Stat Points:     {0}", gameEventMaster.playerAvailableStatPoints);

        // Get references to the text components so that it can be filled.
        characterText.text = characterName;
        classText.text = characterClass;

        // Stats
        healthText.text = healthValue;
        energyText.text = energyValue;
        staminaText.text = staminaValue;
        powerText.text = powerValue;
        restorationText.text = restorationValue;
        resilienceText.text = resilienceValue;

        statPointText.text = statPointValue;
    }

    // Toggles display of stat button upgrade if the player has stat points to assign
    public void CheckStatButtonAvailability(int dummy)
    {
        // The int argument is ignored and the count is always read from the master, so one point
        // or more shows all six buttons and zero or less hides them all.
        if (gameEventMaster.playerAvailableStatPoints >= 1)
        {
            healthStatButton.gameObject.SetActive(true);
            energyStatButton.gameObject.SetActive(true);
            staminaStatButton.gameObject.SetActive(true);
            powerStatButton.gameObject.SetActive(true);
            restorationStatButton.gameObject.SetActive(true);
            resilienceStatButton.gameObject.SetActive(true);
        }
        else
        {
            healthStatButton.gameObject.SetActive(false);
            energyStatButton.gameObject.SetActive(false);
            staminaStatButton.gameObject.SetActive(false);
            powerStatButton.gameObject.SetActive(false);
            restorationStatButton.gameObject.SetActive(false);
            resilienceStatButton.gameObject.SetActive(false);
        }
    }
}
