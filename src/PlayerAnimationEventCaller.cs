/*
 * Forwards public calls to the Player_Master on this object or an ancestor, so a component on a
 * child rig can raise player events. The punch begin and punch impact calls also switch the attack
 * collider on and off.
 */
using UnityEngine;

public class PlayerAnimationEventCaller : MonoBehaviour {

    //Collider Toggle Counter to track toggle counts per attack
    private int counter;

    //Script Memory Links
    Player_Master playerMaster;

    private void SetInitialReferences() {
        playerMaster = GetComponentInParent<Player_Master>();
    }

    private void OnEnable() {
        SetInitialReferences();
    }

    private void OnDisable() {
        
    }

    public void CallBlastFullChargeEvent() {
        playerMaster.CallPlayerFire2AnimationEvent();
    }

    public void CallPunchImpactEvent() {
        // Impact listeners run before the collider toggle is set to false.
        playerMaster.CallPlayerFire1AnimationEvent();
        playerMaster.CallPlayerAttackColliderToggleEvent(false);
    }

    public void CallPunchBeginEvent() {
        playerMaster.CallPlayerAttackColliderToggleEvent(true);
    }

    public void CallGrabImpactEvent() {
        playerMaster.CallPlayerFire2AnimationEvent();
    }

    public void CallThrowImpactEvent() {
        playerMaster.CallPlayerFire2TriggerEvent();
    }
}
