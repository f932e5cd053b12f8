/*
 * Swaps the active player rig when Player_Master announces an equipped weapon. "Caster" shows the
 * caster rig and enables Shoot, while "Fighter" shows the fighter rig and enables Punch. Either
 * choice hides the other rig and records the class on Player_Master.
 */
using UnityEngine;

public class Player_RigManager : MonoBehaviour {

    public GameObject casterRig;
    public GameObject fighterRig;
    public GameObject hunterRig;

    public string playerClass;
    private string equippedWeapon;
    private Shoot shootScript;
    private Punch punchScript;
    private Player_Master playerMaster;

    private void SetInitialReferences() {
        playerMaster = GetComponent<Player_Master>();
        // GetComponentInChildren skips inactive objects by default, so Shoot and Punch must be on
        // active objects when this runs.
        shootScript = GetComponentInChildren<Shoot>();
        punchScript = GetComponentInChildren<Punch>();
    }

    private void OnEnable() {
        SetInitialReferences();
        playerMaster.PlayerUpdateEquippedWeapon += SetPlayerRigSlotOne;
    }

    private void OnDisable() {
        playerMaster.PlayerUpdateEquippedWeapon -= SetPlayerRigSlotOne;
    }

    private void SetPlayerRigSlotOne(string value) {
        switch (value) {
            // An empty string only logs. Any other unlisted value leaves the rigs, the scripts and
            // the class unchanged.
            case "":
                Debug.Log("SetPlayerRig was called with no value");
                break;
            case "Caster":
                playerMaster.playerClass = value;
                casterRig.SetActive(true);
                shootScript.enabled = true;
                fighterRig.SetActive(false);
                punchScript.enabled = false;
                break;
            case "Fighter":
                playerMaster.playerClass = value;
                fighterRig.SetActive(true);
                punchScript.enabled = true;
                casterRig.SetActive(false);
                shootScript.enabled = false;
                break;
            default:
                break;
        }
    }
}
