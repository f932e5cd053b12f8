/*
 * Drives the in-game health display and the inventory screen from events on the GameEvent_Master
 * found on the scene object named "GameEventObject". Those events drive the health-bar scale, the
 * death banner and its message, the collectable count and the weapon-slot detail texts. One
 * menu-toggle event reaches two handlers with opposite meanings: true shows the health display and
 * hides the inventory, and false does the reverse. Selection is shown only by colour: the
 * Change*Selection methods paint the chosen image white and others black, and store the chosen
 * code in public fields. Menu_Input is switched on when the inventory opens and off at start and
 * when it closes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuUI : MonoBehaviour
{
    //Inventory slots
    public int currentSelectedStat;
    /// <summary>
    /// 0 to 3 are the up, left, down and right weapon slots; 10 to 19 are inventorySlots[0] to [9],
    /// the index being the code minus 10.
    /// </summary>
    public int currentSelectedSlot;
    /// <summary>
    /// Tens digit picks the weapon slot (0 up, 1 left, 2 down, 3 right, as in currentSelectedSlot),
    /// units digit picks augment 1 to 3, and 0 means none; e.g. 22 is the down slot's second
    /// augment.
    /// </summary>
    public int currentSelectedAugment;
    //Player stats
    public int curCollectableAmount;
    /// <summary>
    /// The all-collected event fires only on the gain that brings the count exactly to this value;
    /// with 0 it never fires, since the count is raised to 1 before the first check.
    /// </summary>
    public int maxCollectableAmount;

    //Health
    [Header("Health")]
    public Image healthBarSlider;
    public Image healthBarBackground;
    /// <summary>
    /// Shown and hidden by activating its GameObject rather than enabling the Image, so everything
    /// beneath it goes with it.
    /// </summary>
    public Image playerDeathBanner;
    public Text healthText;
    public Text deathMessage;

    //Player stats
    [Header("Player Stats")]
    public Image healthStatImage;
    public Image energyStatImage;
    public Image staminaStatImage;
    public Image powerStatImage;
    public Image restorationStatImage;
    public Image resilienceStatImage;

    //Inventory
    [Header("Inventory")]
    public Image inventoryBackground;
    /// <summary>
    /// Each entry needs at least two Image components in its hierarchy (background/highlight, then
    /// icon) and a Text for the quantity; ChangeSlotSelection reaches index 9, so ten entries are
    /// needed, and positions match menuInventory.items by index.
    /// </summary>
    public GameObject[] inventorySlots;

    //Spells Inventory
    [Header("Spells Inventory")]
    public GameObject characterInformation;

    public Image weaponSlotUp;
    public Image weaponSlotUpAug1;
    public Image weaponSlotUpAug2;
    public Image weaponSlotUpAug3;
    public Text weaponSlotUpDetails;

    public Image weaponSlotLeft;
    public Image weaponSlotLeftAug1;
    public Image weaponSlotLeftAug2;
    public Image weaponSlotLeftAug3;
    public Text weaponSlotLeftDetails;

    public Image weaponSlotDown;
    public Image weaponSlotDownAug1;
    public Image weaponSlotDownAug2;
    public Image weaponSlotDownAug3;
    public Text weaponSlotDownDetails;

    public Image weaponSlotRight;
    public Image weaponSlotRightAug1;
    public Image weaponSlotRightAug2;
    public Image weaponSlotRightAug3;
    public Text weaponSlotRightDetails;

    //HoverOver Spell Inventory
    [Header("Hover Over Spell Inventory")]
    // The boolean that declares whether or not the querying for an item, weapon, player is active
    public bool queryIsActive = false;

    //Event References
    private GameEvent_Master gameEventMaster;
    /// <summary>
    /// Taken from this same GameObject; its items are read by index alongside inventorySlots.
    /// </summary>
    private Menu_Inventory menuInventory;

    /// <summary>
    /// Called from both OnEnable and Start; OnEnable runs first, so the references exist before any
    /// subscription. If no active object named "GameEventObject" exists, Find returns null and the
    /// GetComponent call throws.
    /// </summary>
    private void SetInitialReferences()
    {
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
        menuInventory = GetComponent<Menu_Inventory>();
    }

    private void OnEnable()
    {
        SetInitialReferences();

        // Every handler added here is removed in OnDisable; without that, disabling and enabling
        // again would add a second copy and each event would run the handler twice.
        gameEventMaster.PlayerSetHealthEvent += SetHealthValue;
        gameEventMaster.PlayerDeathEvent += OnPlayerDeath;
        gameEventMaster.PlayerRespawnEvent += OnPlayerRespawn;
        gameEventMaster.PlayerGainsCollectableEvent += OnPlayerGainsCollectable;
        gameEventMaster.PlayerLosesCollectableEvent += OnPlayerLosesCollectable;

        // Both handlers take the same bool with opposite meanings, so true restores the health
        // display and closes the inventory while false does the reverse; they run in subscription
        // order, ToggleGameUI first.
        gameEventMaster.MenuToggleInputEvent += ToggleGameUI;
        gameEventMaster.MenuToggleInputEvent += ToggleInventoryUI;

        gameEventMaster.SetWeaponSlotUpEvent += ChangeWeaponSlotUpInformation;
        gameEventMaster.SetWeaponSlotRightEvent += ChangeWeaponSlotRightInformation;
        gameEventMaster.SetWeaponSlotDownEvent += ChangeWeaponSlotDownInformation;
        gameEventMaster.SetWeaponSlotLeftEvent += ChangeWeaponSlotLeftInformation;

    }

    private void OnDisable()
    {
        // Uses the reference set in OnEnable, which always runs before OnDisable; the list mirrors
        // OnEnable so no handler keeps firing while this component is disabled.
        gameEventMaster.PlayerSetHealthEvent -= SetHealthValue;
        gameEventMaster.PlayerDeathEvent -= OnPlayerDeath;
        gameEventMaster.PlayerRespawnEvent -= OnPlayerRespawn;
        gameEventMaster.PlayerGainsCollectableEvent -= OnPlayerGainsCollectable;
        gameEventMaster.PlayerLosesCollectableEvent -= OnPlayerLosesCollectable;

        gameEventMaster.MenuToggleInputEvent -= ToggleGameUI;
        gameEventMaster.MenuToggleInputEvent -= ToggleInventoryUI;

        gameEventMaster.SetWeaponSlotUpEvent -= ChangeWeaponSlotUpInformation;
        gameEventMaster.SetWeaponSlotRightEvent -= ChangeWeaponSlotRightInformation;
        gameEventMaster.SetWeaponSlotDownEvent -= ChangeWeaponSlotDownInformation;
        gameEventMaster.SetWeaponSlotLeftEvent -= ChangeWeaponSlotLeftInformation;
    }

    /// <summary>
    /// Puts the UI in its in-game state: banner hidden, bar full, Menu_Input off and the inventory
    /// hidden; isMenuOn is not set here.
    /// </summary>
    void Start()
    {
        SetInitialReferences();
        #region Health
        playerDeathBanner.gameObject.SetActive(false);
        // Draws a full bar reading "100  /  100" until a set-health event supplies real values.
        SetHealthValue(100, 100);
        #endregion

        GetComponent<Menu_Input>().enabled = false;

        // true selects the hide branch of ToggleInventoryUI.
        ToggleInventoryUI(true);
    }

    /// <summary>
    /// true shows the health display and returns input to gameplay by turning Menu_Input off and
    /// clearing isMenuOn; false only hides the three health elements.
    /// </summary>
    private void ToggleGameUI(bool value)
    {
        if (value == true)
        {
            healthBarSlider.enabled = true;
            healthBarBackground.enabled = true;
            healthText.enabled = true;

            // Only the stored codes are reset; no image is repainted here, so they keep whatever
            // colours they had.
            currentSelectedSlot = 0;
            currentSelectedAugment = 0;

            GetComponent<Menu_Input>().enabled = false;
            gameEventMaster.isMenuOn = false;
        }
        else
        {
            healthBarSlider.enabled = false;
            healthBarBackground.enabled = false;
            healthText.enabled = false;
        }
    }

    /// <summary>
    /// false opens the inventory: it shows the weapon slots, augment icons, detail texts, character
    /// panel and every slot, resets the highlights, then turns on Menu_Input and sets isMenuOn.
    /// true hides all of these, including every slot's icon and quantity text.
    /// </summary>
    private void ToggleInventoryUI(bool value)
    {
        if (value == false)
        {
            // Walks menuInventory.items in step with inventorySlots, so items needs at least as
            // many entries as there are slots.
            int slotIndex = 0;
            inventoryBackground.enabled = true;
            
            weaponSlotUp.enabled = true;
            weaponSlotUpAug1.enabled = true;
            weaponSlotUpAug2.enabled = true;
            weaponSlotUpAug3.enabled = true;
            weaponSlotUpDetails.enabled = true;
            

            weaponSlotLeft.enabled = true;
            weaponSlotLeftAug1.enabled = true;
            weaponSlotLeftAug2.enabled = true;
            weaponSlotLeftAug3.enabled = true;
            weaponSlotLeftDetails.enabled = true;
            
            weaponSlotDown.enabled = true;
            weaponSlotDownAug1.enabled = true;
            weaponSlotDownAug2.enabled = true;
            weaponSlotDownAug3.enabled = true;
            weaponSlotDownDetails.enabled = true;

            weaponSlotRight.enabled = true;
            weaponSlotRightAug1.enabled = true;
            weaponSlotRightAug2.enabled = true;
            weaponSlotRightAug3.enabled = true;
            weaponSlotRightDetails.enabled = true;

            characterInformation.SetActive(true);

            foreach (var inventorySlot in inventorySlots)
            {
                // GetComponentsInChildren starts with the slot object itself, so [0] is the first
                // Image found (background and highlight) and [1] the next (icon).
                Image inventoryBG = inventorySlot.GetComponentsInChildren<Image>()[0];
                Image inventorySprite = inventorySlot.GetComponentsInChildren<Image>()[1];
                Text inventoryText = inventorySlot.GetComponentInChildren<Text>();

                inventoryBG.enabled = true;
                // Quantity text is shown only for occupied positions; for empty ones it stays
                // disabled from the last close.
                if (menuInventory.items[slotIndex] != null)
                {
                    inventoryText.enabled = true;
                    inventoryText.text = menuInventory.items[slotIndex].itemQuanity.ToString();
                }
                // The icon is enabled only when a sprite is assigned, so an empty slot shows just
                // its background.
                if (inventorySprite.sprite != null)
                {
                    inventorySprite.enabled = true;
                }
                slotIndex++;
            }

            // Lights the up weapon slot (code 0) and paints all twelve augment icons black.
            ChangeSlotSelection(0);
            ChangeAugmentSelection(0);
            // With unspent stat points, the stats take the highlight: all six are cleared, health
            // is lit and the weapon row is darkened, leaving currentSelectedSlot at 0 with no
            // weapon slot white. Otherwise the stats are only cleared and currentSelectedStat
            // stays 0.
            if (gameEventMaster.playerAvailableStatPoints != 0)
            {
                ChangeStatSelection(0);
                ChangeStatSelection(1);
                TurnOffWeaponSlots();
            }
            else
            {
                ChangeStatSelection(0);
            }

            GetComponent<Menu_Input>().enabled = true;

            gameEventMaster.isMenuOn = true;

        }
        else
        {
            // Every slot's icon and quantity are hidden regardless of contents; the open branch
            // decides again from the current items.
            inventoryBackground.enabled = false;

            weaponSlotUp.enabled = false;
            weaponSlotUpAug1.enabled = false;
            weaponSlotUpAug2.enabled = false;
            weaponSlotUpAug3.enabled = false;
            weaponSlotUpDetails.enabled = false;

            weaponSlotLeft.enabled = false;
            weaponSlotLeftAug1.enabled = false;
            weaponSlotLeftAug2.enabled = false;
            weaponSlotLeftAug3.enabled = false;
            weaponSlotLeftDetails.enabled = false;

            weaponSlotDown.enabled = false;
            weaponSlotDownAug1.enabled = false;
            weaponSlotDownAug2.enabled = false;
            weaponSlotDownAug3.enabled = false;
            weaponSlotDownDetails.enabled = false;

            weaponSlotRight.enabled = false;
            weaponSlotRightAug1.enabled = false;
            weaponSlotRightAug2.enabled = false;
            weaponSlotRightAug3.enabled = false;
            weaponSlotRightDetails.enabled = false;

            characterInformation.SetActive(false);

            foreach (var inventorySlot in inventorySlots)
            {

                Image inventoryBG = inventorySlot.GetComponentsInChildren<Image>()[0];
                Image inventorySprite = inventorySlot.GetComponentsInChildren<Image>()[1];
                Text inventoryText = inventorySlot.GetComponentInChildren<Text>();

                inventoryBG.enabled = false;
                inventorySprite.enabled = false;
                inventoryText.enabled = false;
            }
        }
    }
    /// <summary>
    /// Raises the all-collected event only on the gain that makes the count equal
    /// maxCollectableAmount; e.g. with a maximum of 3 the third gain raises it and a fourth does
    /// not.
    /// </summary>
    private void OnPlayerGainsCollectable(Item item)
    {
        curCollectableAmount++;
        if (curCollectableAmount == maxCollectableAmount)
        {
            gameEventMaster.CallAllCollectablesGainedEvent();
        }

    }

    /// <summary>
    /// Any single loss wipes the whole count, e.g. 2 of 3 drops to 0, and all must be gained again.
    /// </summary>
    private void OnPlayerLosesCollectable(Item item)
    {
        curCollectableAmount = 0;
    }

    /// <summary>
    /// Shows the banner and calls CallPlayerSetHealthEvent with 0 as current and playerHealth as
    /// maximum, going through GameEvent_Master rather than calling SetHealthValue directly.
    /// </summary>
    private void OnPlayerDeath()
    {
        playerDeathBanner.gameObject.SetActive(true);
        gameEventMaster.CallPlayerSetHealthEvent(0, gameEventMaster.playerHealth);

        // The message depends only on whether a current spawn position is set, and tells the
        // player what Enter will do.
        if (gameEventMaster.playerSpawnPositionCurrent == null)
        {
            deathMessage.text = "No available respawn points. Press Enter to send score data.";
        }
        else
        {
            deathMessage.text = "Respawn point found. Press Enter to respawn.";
        }

    }

    /// <summary>
    /// Hides the banner and passes playerHealth as both current and maximum, i.e. a full bar.
    /// </summary>
    private void OnPlayerRespawn()
    {
        playerDeathBanner.gameObject.SetActive(false);
        gameEventMaster.CallPlayerSetHealthEvent(gameEventMaster.playerHealth, gameEventMaster.playerHealth);
    }

    /// <summary>
    /// Both ints are cast to float first, since integer division would give 0 for anything below
    /// full. E.g. 30 of 120 gives 0.25, so the bar is a quarter of its width and the text reads "30
    /// /  120".
    /// </summary>
    private void SetHealthValue(int curValue, int maxValue)
    {
        float healthValue = (float)curValue / (float)maxValue;
        healthBarSlider.rectTransform.localScale = new Vector3(healthValue, 1f, 1f);
        healthText.text = string.Format("{0}  /  {1}", curValue.ToString(), maxValue.ToString());
    }

    /// <summary>
    /// Case 0 paints all six stats black; cases 1 to 6 paint one stat white without darkening the
    /// rest, so moving the highlight needs a call with 0 first, as ToggleInventoryUI does. Other
    /// values are stored but change no colours.
    /// </summary>
    public void ChangeStatSelection(int selection)
    {
        currentSelectedStat = selection;
        switch (currentSelectedStat)
        {
            case 0:
                healthStatImage.color = Color.black;
                energyStatImage.color = Color.black;
                staminaStatImage.color = Color.black;
                powerStatImage.color = Color.black;
                restorationStatImage.color = Color.black;
                resilienceStatImage.color = Color.black;
                break;
            case 1:
                healthStatImage.color = Color.white;
                break;
            case 2:
                energyStatImage.color = Color.white;
                break;
            case 3:
                staminaStatImage.color = Color.white;
                break;
            case 4:
                powerStatImage.color = Color.white;
                break;
            case 5:
                restorationStatImage.color = Color.white;
                break;
            case 6:
                resilienceStatImage.color = Color.white;
                break;
        }
    }

    /// <summary>
    /// Codes 0 to 3 light one weapon slot, darken the other three and darken one inventory slot
    /// (index 0 for up and left, 5 for down and right). Codes 10 to 19 light inventorySlots[code -
    /// 10] and darken only the slots at index ±1 and ±5, so the highlight stays single only when
    /// moved one step at a time. E.g. 13 lights slot 3 and darkens 2, 4 and 8. Other values are
    /// stored with no colour change.
    /// </summary>
    public void ChangeSlotSelection(int selection)
    {
        currentSelectedSlot = selection;
        switch (currentSelectedSlot)
        {
            case 0:
                weaponSlotUp.color = Color.white;
                weaponSlotLeft.color = Color.black;
                weaponSlotDown.color = Color.black;
                weaponSlotRight.color = Color.black;
                inventorySlots[0].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 1:
                weaponSlotUp.color = Color.black;
                weaponSlotLeft.color = Color.white;
                weaponSlotDown.color = Color.black;
                weaponSlotRight.color = Color.black;
                inventorySlots[0].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 2:
                weaponSlotUp.color = Color.black;
                weaponSlotLeft.color = Color.black;
                weaponSlotDown.color = Color.white;
                weaponSlotRight.color = Color.black;
                inventorySlots[5].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 3:
                weaponSlotUp.color = Color.black;
                weaponSlotLeft.color = Color.black;
                weaponSlotDown.color = Color.black;
                weaponSlotRight.color = Color.white;
                inventorySlots[5].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            // Codes 10 and 15 also darken the whole weapon row.
            case 10:
                TurnOffWeaponSlots();
                inventorySlots[0].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[1].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[5].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 11:
                inventorySlots[1].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[0].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[2].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[6].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 12:
                inventorySlots[2].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[1].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[3].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[7].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 13:
                inventorySlots[3].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[2].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[4].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[8].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 14:
                inventorySlots[4].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[3].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[5].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[9].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 15:
                TurnOffWeaponSlots();
                inventorySlots[5].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[0].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[6].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 16:
                inventorySlots[6].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[5].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[7].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[1].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 17:
                inventorySlots[7].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[6].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[8].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[2].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            case 18:
                inventorySlots[8].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[7].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[9].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[3].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
            // Only slots 8 and 4 are darkened here, as 10 and 14 would be past the ten entries
            // used.
            case 19:
                inventorySlots[9].GetComponentsInChildren<Image>()[0].color = Color.white;
                inventorySlots[8].GetComponentsInChildren<Image>()[0].color = Color.black;
                inventorySlots[4].GetComponentsInChildren<Image>()[0].color = Color.black;
                break;
        }
    }

    /// <summary>
    /// Darkens the four weapon slot images only; currentSelectedSlot and the augment colours are
    /// left unchanged.
    /// </summary>
    public void TurnOffWeaponSlots()
    {
        weaponSlotUp.color = Color.black;
        weaponSlotLeft.color = Color.black;
        weaponSlotDown.color = Color.black;
        weaponSlotRight.color = Color.black;
    }

    /// <summary>
    /// 0 paints all twelve augment icons black; each other listed code paints one white without
    /// clearing the rest, e.g. 31 is the right slot's first augment. Unlisted codes are stored with
    /// no colour change.
    /// </summary>
    public void ChangeAugmentSelection(int selection)
    {
        currentSelectedAugment = selection;
        switch (currentSelectedAugment)
        {
            case 0:
                weaponSlotUpAug1.color = Color.black;
                weaponSlotUpAug2.color = Color.black;
                weaponSlotUpAug3.color = Color.black;

                weaponSlotLeftAug1.color = Color.black;
                weaponSlotLeftAug2.color = Color.black;
                weaponSlotLeftAug3.color = Color.black;

                weaponSlotDownAug1.color = Color.black;
                weaponSlotDownAug2.color = Color.black;
                weaponSlotDownAug3.color = Color.black;
                
                weaponSlotRightAug1.color = Color.black;
                weaponSlotRightAug2.color = Color.black;
                weaponSlotRightAug3.color = Color.black;
                break;
            case 1:
                weaponSlotUpAug1.color = Color.white;
                break;
            case 2 :
                weaponSlotUpAug2.color = Color.white;
                break;
            case 3:
                weaponSlotUpAug3.color = Color.white;
                break;
            case 11:
                weaponSlotLeftAug1.color = Color.white;
                break;
            case 12 :
                weaponSlotLeftAug2.color = Color.white;
                break;
            case 13 :
                weaponSlotLeftAug3.color = Color.white;
                break;
            case 21:
                weaponSlotDownAug1.color = Color.white;
                break;
            case 22 :
                weaponSlotDownAug2.color = Color.white;
                break;
            case 23 :
                weaponSlotDownAug3.color = Color.white;
                break;
            case 31:
                weaponSlotRightAug1.color = Color.white;
                break;
            case 32 :
                weaponSlotRightAug2.color = Color.white;
                break;
            case 33 :
                weaponSlotRightAug3.color = Color.white;
                break;
        }
    }

    /// <summary>
    /// Builds the up slot's detail line; the four ChangeWeaponSlot*Information handlers differ only
    /// in which Text they write. E.g. "Bolt", "Fast", true, 12 gives "Bolt    Fast    This can
    /// damage the environment    Deals 12 Damage".
    /// </summary>
    private void ChangeWeaponSlotUpInformation(string name, string description, bool canDamageEnvironment, int damage)
    {
        string environmentDamageText;
        if(canDamageEnvironment != false)
        {
            environmentDamageText = "This can damage the environment";
        }
        else
        {
            // The empty string keeps both separators, so the line for a weapon that cannot damage
            // the environment has a wider gap before the damage.
            environmentDamageText = "";
        }

        weaponSlotUpDetails.text = string.Format("{0}    {1}    {2}    Deals {3} Damage", name, description, environmentDamageText, damage.ToString());
    }
    private void ChangeWeaponSlotRightInformation(string name, string description, bool canDamageEnvironment, int damage)
    {
        string environmentDamageText;
        if (canDamageEnvironment != false)
        {
            environmentDamageText = "This can damage the environment";
        }
        else
        {
            environmentDamageText = "";
        }

        weaponSlotRightDetails.text = string.Format("{0}    {1}    {2}    Deals {3} Damage", name, description, environmentDamageText, damage.ToString());
    }
    private void ChangeWeaponSlotDownInformation(string name, string description, bool canDamageEnvironment, int damage)
    {
        string environmentDamageText;
        if (canDamageEnvironment != false)
        {
            environmentDamageText = "This can damage the environment";
        }
        else
        {
            environmentDamageText = "";
        }

        weaponSlotDownDetails.text = string.Format("{0}    {1}    {2}    Deals {3} Damage", name, description, environmentDamageText, damage.ToString());
    }
    private void ChangeWeaponSlotLeftInformation(string name, string description, bool canDamageEnvironment, int damage)
    {
        string environmentDamageText;
        if (canDamageEnvironment != false)
        {
            environmentDamageText = "This can damage the environment";
        }
        else
        {
            environmentDamageText = "";
        }

        // The text is replaced whole on each event, so only the latest weapon details show.
        weaponSlotLeftDetails.text = string.Format("{0}    {1}    {2}    Deals {3} Damage", name, description, environmentDamageText, damage.ToString());
    }
}
