/*
 * Holds the name, description, environment-damage flag and damage for four weapon slots (up, left,
 * down, right) and publishes a slot's values through the game event master whenever they are set.
 * On enable it resolves its references, fills the up slot and subscribes to two events: the
 * all-collectables event, which turns on environment damage for the up slot, and Player_Master's
 * change-weapon event, which selects a slot by index. Start fills the up slot again and fills the
 * down slot. The left and right slots stay null unless their public update methods are called.
 */
using UnityEngine;

public class Player_Equipment : MonoBehaviour {

    /// <summary>
    /// Index of the selected slot. It starts at 0, so a request for slot 0 before any other switch
    /// is reported as already equipped.
    /// </summary>
    private int curWeaponEquipped;
    private string wSUpName;
    private string wSUpDescription;
    private bool wSUpCanDamageEnvironment;
    private int wSUpDamage;
    private string wSLeftName;
    private string wSLeftDescription;
    private bool wSLeftCanDamageEnvironment;
    private int wSLeftDamage;
    private string wSDownName;
    private string wSDownDescription;
    private bool wSDownCanDamageEnvironment;
    private int wSDownDamage;
    private string wSRightName;
    private string wSRightDescription;
    private bool wSRightCanDamageEnvironment;
    private int wSRightDamage;
    public GameObject gameEventObject;
    private GameEvent_Master gameEventMaster;
    private Player_Master playerMaster;

    //Instatiate Variables with references etc.
    private void SetInitialReferences() {
        playerMaster = GetComponent<Player_Master>();
        // gameEventObject must be set before enable, because the slot update just below publishes
        // through gameEventMaster.
        gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
        WeaponSlotUpUpdate("Psychic Poke", "Poke your enemies with psionic power", false, 10);
    }

    private void OnEnable() {
        SetInitialReferences();
        gameEventMaster.AllCollectablesGainedEvent += EmpowerWeaponSlotUp;
        playerMaster.PlayerChangeEquippedWeapon += ChangeCurrentWeapon;
    }

    private void OnDisable() {
        gameEventMaster.AllCollectablesGainedEvent -= EmpowerWeaponSlotUp;
        playerMaster.PlayerChangeEquippedWeapon -= ChangeCurrentWeapon;
    }

    void Start() {
        WeaponSlotUpUpdate("Psychic Poke", "Poke your enemies with psionic power", false, 10);
        WeaponSlotDownUpdate("UrMomGay", "Deadly cringe insult", false, 500);
    }

    void Update() {

    }

    //Buff Weapon Slot One by implementing environmental damage capabilities
    void EmpowerWeaponSlotUp() {
        // Republishes every up-slot value so listeners receive the new flag, then raises
        // Player_Master's empower event. Name, description and damage keep their current values.
        wSUpCanDamageEnvironment = true;
        WeaponSlotUpUpdate(wSUpName, wSUpDescription, wSUpCanDamageEnvironment, wSUpDamage);
        playerMaster.CallEmpowerWeaponSlotUpEvent();
    }

    //Refresh UI display of Weapon Slot One Values
    public void WeaponSlotUpUpdate(string name, string description, bool canDamageEnvironment, int damage) {
        // Each update method overwrites all four fields of its slot. Passing a null name marks
        // that slot as empty for ChangeCurrentWeapon.
        wSUpName = name;
        wSUpDescription = description;
        wSUpCanDamageEnvironment = canDamageEnvironment;
        wSUpDamage = damage;
        gameEventMaster.CallSetWeaponSlotUpEvent(wSUpName, wSUpDescription, wSUpCanDamageEnvironment, wSUpDamage);
    }

    //Refresh UI display of Weapon Slot Left Values
    public void WeaponSlotLeftUpdate(string name, string description, bool canDamageEnvironment, int damage) {
        wSLeftName = name;
        wSLeftDescription = description;
        wSLeftCanDamageEnvironment = canDamageEnvironment;
        wSLeftDamage = damage;
        gameEventMaster.CallSetWeaponSlotLeftEvent(wSLeftName, wSLeftDescription, wSLeftCanDamageEnvironment, wSLeftDamage);
    }

    //Refresh UI display of Weapon Slot Down Values
    public void WeaponSlotDownUpdate(string name, string description, bool canDamageEnvironment, int damage) {
        wSDownName = name;
        wSDownDescription = description;
        wSDownCanDamageEnvironment = canDamageEnvironment;
        wSDownDamage = damage;
        gameEventMaster.CallSetWeaponSlotDownEvent(wSDownName, wSDownDescription, wSDownCanDamageEnvironment, wSDownDamage);
    }

    //Refresh UI display of Weapon Slot Right Values
    public void WeaponSlotRightUpdate(string name, string description, bool canDamageEnvironment, int damage) {
        wSRightName = name;
        wSRightDescription = description;
        wSRightCanDamageEnvironment = canDamageEnvironment;
        wSRightDamage = damage;
        gameEventMaster.CallSetWeaponSlotRightEvent(wSRightName, wSRightDescription, wSRightCanDamageEnvironment, wSRightDamage);
    }

    //Changes equipped weapon presuming it isn't already equipped or empty
    public void ChangeCurrentWeapon(int wepSlot) {
        // Slot indices map 0 to up, 1 to right, 2 to down and 3 to left. A slot counts as empty
        // only when its name is null. An empty slot, or an index outside 0-3, leaves
        // curWeaponEquipped unchanged. Example: Start fills the up and down slots, so a request
        // for 2 selects down, while a request for 1 logs that slot 2 is empty.
        if (wepSlot != curWeaponEquipped) {
            switch (wepSlot) {
                case 0:
                    if (wSUpName == null) {
                        Debug.Log("No Weapon Equipped on Slot 1");
                        break;
                    }
                    Debug.Log("Current Weapon is Weapon 1");
                    curWeaponEquipped = wepSlot;
                    break;
                case 1:
                    if (wSRightName == null) {
                        Debug.Log("No Weapon Equipped on Slot 2");
                        break;
                    }
                    Debug.Log("Current Weapon is Weapon 2");
                    curWeaponEquipped = wepSlot;
                    break;
                case 2:
                    if (wSDownName == null) {
                        Debug.Log("No Weapon Equipped on Slot 3");
                        break;
                    }
                    Debug.Log("Current Weapon is Weapon 3");
                    curWeaponEquipped = wepSlot;
                    break;
                case 3:
                    if (wSLeftName == null) {
                        Debug.Log("No Weapon Equipped on Slot 4");
                        break;
                    }
                    Debug.Log("Current Weapon is Weapon 4");
                    curWeaponEquipped = wepSlot;
                    break;
                default:
                    break;
            }
        }
        else
            Debug.Log("This weapon is already equipped");
    }
}
