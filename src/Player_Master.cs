/*
 * Acts as the player's event hub. Components such as the animation, equipment, recovery and rig
 * scripts subscribe to its public events and raise them through the matching Call methods.
 * Parameterless events cover walking, firing, sprinting, jumping and weapon empowerment. Int
 * events carry damage, energy and stamina amounts and weapon slot indices. A bool event toggles
 * the attack collider, and a string event announces the equipped weapon. The public fields hold
 * shared state, such as class, movement and sprint flags, that other components read or write
 * directly.
 */
using UnityEngine;

public class Player_Master : MonoBehaviour {

    public event PlayerMasterEventHandler PlayerWalkingInputEvent;
    public event PlayerMasterEventHandler PlayerNotWalkingInputEvent;
    public event PlayerMasterEventHandler PlayerFire1InputEvent;
    public event PlayerMasterEventHandler PlayerNotFire1InputEvent;
    /// <summary>
    /// Raised by PlayerAnimationEventCaller at punch impact, not by input.
    /// </summary>
    public event PlayerMasterEventHandler PlayerFire1AnimationEvent;
    public event PlayerMasterEventHandler PlayerFire2InputEvent;
    public event PlayerMasterEventHandler PlayerNotFire2InputEvent;
    public event PlayerMasterEventHandler PlayerFire2TriggerEvent;
    /// <summary>
    /// Raised by PlayerAnimationEventCaller at blast full charge and at grab impact.
    /// </summary>
    public event PlayerMasterEventHandler PlayerFire2AnimationEvent;
    public event PlayerMasterEventHandler PlayerSprintToggleOnEvent;
    public event PlayerMasterEventHandler PlayerSprintToggleOffEvent;
    public event PlayerMasterEventHandler PlayerJumpEvent;

    public event PlayerMasterIntHandler PlayerTakesDamageEvent;
    public event PlayerMasterIntHandler PlayerHealsDamageEvent;
    public event PlayerMasterIntHandler PlayerSpendsEnergyEvent;
    public event PlayerMasterIntHandler PlayerHealsEnergyEvent;
    public event PlayerMasterIntHandler PlayerSpendsStaminaEvent;
    public event PlayerMasterIntHandler PlayerHealsStaminaEvent;

    public event PlayerMasterBoolHandler PlayerAttackColliderToggleEvent;
    /// <summary>
    /// Carries a slot index from 0 to 3, which Player_Equipment maps to its up, right, down and
    /// left slots.
    /// </summary>
    public event PlayerMasterIntHandler PlayerChangeEquippedWeapon;

    public event PlayerMasterEventHandler EmpowerWeaponSlotUpEvent;

    public event PlayerMasterStringHandler PlayerUpdateEquippedWeapon;

    /// <summary>
    /// Written by CallPlayerUpdateEquippedWeapon after its handlers have run.
    /// </summary>
    public string equippedWeapon;
    /// <summary>
    /// Set by Player_RigManager to "Caster" or "Fighter" when the equipped weapon changes.
    /// </summary>
    public string playerClass;
    public bool isDead = false;
    public bool canFire1;
    public bool canFire2;
    public bool canSprint;
    public bool isSprinting;

    public bool canJump;
    /// <summary>
    /// PlayerAnimation reads this when sprint ends to decide whether to resume walking.
    /// </summary>
    public bool isMoving;

    /// <summary>
    /// These delegate types are nested, so code outside this class names them as
    /// Player_Master.PlayerMasterEventHandler and so on.
    /// </summary>
    public delegate void PlayerMasterEventHandler();
    public delegate void PlayerMasterIntHandler(int amount);
    public delegate void PlayerMasterBoolHandler(bool value);
    public delegate void PlayerMasterStringHandler(string value);

    //Method to call the PlayerWalkingInputEvent
    public void CallPlayerWalkingInputEvent() {
        // The null check skips raising the event when no handler is subscribed. Every Call method
        // below uses the same pattern.
        if (PlayerWalkingInputEvent != null) {
            PlayerWalkingInputEvent();
        }
    }
    //Method to call the PlayerNotWalkingInputEvent
    public void CallPlayerNotWalkingInputEvent() {
        if (PlayerNotWalkingInputEvent != null) {
            PlayerNotWalkingInputEvent();
        }
    }
    //Method to call the PlayerFire1InputEvent
    public void CallPlayerFire1InputEvent() {
        if (PlayerFire1InputEvent != null) {
            PlayerFire1InputEvent();
        }
    }
    //Method to call the PlayerNotFire1InputEvent
    public void CallPlayerNotFire1InputEvent() {
        if (PlayerNotFire1InputEvent != null) {
            PlayerNotFire1InputEvent();
        }
    }
    //Method to call the PlayerFire1AnimationEvent
    public void CallPlayerFire1AnimationEvent() {
        if (PlayerFire1AnimationEvent != null) {
            PlayerFire1AnimationEvent();
        }
    }
    //Method to call the PlayerFire2InputEvent
    public void CallPlayerFire2InputEvent() {
        if (PlayerFire2InputEvent != null) {
            PlayerFire2InputEvent();
        }
    }
    //Method to call the PlayerNotFire2InputEvent
    public void CallPlayerNotFire2InputEvent() {
        if (PlayerNotFire2InputEvent != null) {
            PlayerNotFire2InputEvent();
        }
    }
    //Method to call the PlayerFire2TriggerEvent
    public void CallPlayerFire2TriggerEvent() {
        if (PlayerFire2TriggerEvent != null) {
            PlayerFire2TriggerEvent();
        }
    }
    //Method to call the PlayerFire2AnimationEvent
    public void CallPlayerFire2AnimationEvent() {
        if (PlayerFire2AnimationEvent != null) {
            PlayerFire2AnimationEvent();
        }
    }
    //Method to call the PlayerJumpEvent
    public void CallPlayerJumpEvent() {
        if (PlayerJumpEvent != null) {
            PlayerJumpEvent();
        }
    }

    //Method to call PlayerTakesDamageEvent
    public void CallPlayerTakesDamageEvent(int amount) {
        if (PlayerTakesDamageEvent != null) {
            PlayerTakesDamageEvent(amount);
        }
    }
    //Method to call PlayerHealsDamageEvent
    public void CallPlayerHealsDamageEvent(int amount) {
        if (PlayerHealsDamageEvent != null) {
            PlayerHealsDamageEvent(amount);
        }
    }
    //Method to call PlayerSpendsEnergyEvent
    public void CallPlayerSpendsEnergyEvent(int amount) {
        if (PlayerSpendsEnergyEvent != null) {
            PlayerSpendsEnergyEvent(amount);
        }
    }
    //Method to call PlayerHealsEnergyEvent
    public void CallPlayerHealsEnergyEvent(int amount) {
        if (PlayerHealsEnergyEvent != null) {
            PlayerHealsEnergyEvent(amount);
        }
    }
    //Method to call PlayerSpendsStaminaEvent
    public void CallPlayerSpendsStaminaEvent(int amount) {
        if (PlayerSpendsStaminaEvent != null) {
            PlayerSpendsStaminaEvent(amount);
        }
    }
    //Method to call PlayerHealsStaminaEvent
    public void CallPlayerHealsStaminaEvent(int amount) {
        if (PlayerHealsStaminaEvent != null) {
            PlayerHealsStaminaEvent(amount);
        }
    }

    public void CallPlayerAttackColliderToggleEvent(bool value) {
        if (PlayerAttackColliderToggleEvent != null) {
            PlayerAttackColliderToggleEvent(value);
        }
    }

    public void CallPlayerChangeEquippedWeapon(int wepSlot) {
        if (PlayerChangeEquippedWeapon != null) {
            PlayerChangeEquippedWeapon(wepSlot);
        }
    }

    public void CallPlayerSprintToggleOnEvent() {
        if (PlayerSprintToggleOnEvent != null) {
            // isSprinting changes only when at least one handler is subscribed. It is set before
            // the handlers run, so they already see the new state.
            isSprinting = true;
            PlayerSprintToggleOnEvent();
        }
    }

    public void CallPlayerSprintToggleOffEvent() {
        if (PlayerSprintToggleOffEvent != null) {
            isSprinting = false;
            PlayerSprintToggleOffEvent();
        }
    }

    public void CallEmpowerWeaponSlotUpEvent() {
        if (EmpowerWeaponSlotUpEvent != null) {
            EmpowerWeaponSlotUpEvent();
        }
    }

    public void CallPlayerUpdateEquippedWeapon(string value) {
        if (PlayerUpdateEquippedWeapon != null) {
            PlayerUpdateEquippedWeapon(value);
        }
        // Assigned after the handlers run, whether or not any exist. During the event,
        // equippedWeapon still holds the previous value, and handlers get the new one only from
        // the argument.
        equippedWeapon = value;
    }



}
