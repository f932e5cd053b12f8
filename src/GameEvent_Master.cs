/*
 * Acts as a shared hub on one game object. Other components subscribe to its events and call its
 * Call methods to announce game, input, status, collectable, weapon-slot and spawn-point changes.
 * Each Call method raises its event if it has subscribers, and many then copy the passed values
 * into public fields so others can read the player's state later. Because the field write comes
 * after the event, handlers that read these fields during the callback still see the old values.
 * Sibling components fetch it with GetComponent in OnEnable and unsubscribe in OnDisable.
 */
using UnityEngine;

public class GameEvent_Master : MonoBehaviour {
	public delegate void GameManagerEventHandler();
	/// <summary>
	/// Carries a current value and its maximum, as used for the health, energy, stamina and
	/// recovery bars.
	/// </summary>
	public delegate void GameManagerDuoIntHandler(int curValue, int maxValue);
	public delegate void GameManagerIntHandler(int value);
	public delegate void GameManagerItemHandler(Item item);
	public delegate void GameManagerStringHandler(string value);
	public delegate void GameManagerBoolHandler(bool value);
	/// <summary>
	/// Describes one weapon, sent to one of the four directional slots.
	/// </summary>
	public delegate void GameManagerSetEquipmentHandler(string name, string description, bool canDamageEnvironment, int damage);
	public delegate void GameManagerTransformHandler(Transform transformValue);

	// Spawn Positions (This Section is to Reset Spawn Position in Game instead of current Spawn)
	public Transform playerSpawnPositionCurrent;
	/// <summary>
	/// Handlers of these two events run before playerSpawnPositionCurrent is changed, so they can
	/// still read the previous spawn.
	/// </summary>
	public event GameManagerTransformHandler SetSpawnPointEvent;
	public event GameManagerTransformHandler DestroySpawnPointEvent;

	// Player Status Values
	public string playerName;
	public string playerClass;

	/// <summary>
	/// Only the add, reduce and reset methods change this, and nothing here stops it from going
	/// below zero.
	/// </summary>
	public int playerScore;
	/// <summary>
	/// Counts calls to CallPlayerSetTime rather than summing their arguments.
	/// </summary>
	public int playerTime;
	/// <summary>
	/// Each current value pairs with a maximum below. The health, energy and stamina stat setters
	/// write both, so setting a stat also fills its pool.
	/// </summary>
	public int playerCurHealth;
	public int playerCurEnergy;
	public int playerCurStamina;
	public int playerHealth;
	public int playerEnergy;
	public int playerStamina;
	public int playerPower;
	public int playerRestoration;
	public int playerResilience;
	public int playerAvailableStatPoints;
	/// <summary>
	/// Written together with maxRecoveryCharges only by CallPlayerSetRecoveryBarEvent.
	/// </summary>
	public int curRecoveryCharges;
	public int maxRecoveryCharges;
	
	// Player States
	public bool isGameRunning;
	/// <summary>
	/// Start sets this and isPlayerInputAllowed to true, death clears both and respawn sets them
	/// again; isGameRunning and isMenuOn are not written anywhere in this class.
	/// </summary>
	public bool isPlayerAlive;
	public bool isPlayerInputAllowed;
	public bool isMenuOn;

	// Game-centered Events
	public event GameManagerEventHandler GameInitializedEvent;
	public event GameManagerEventHandler GameOptionQueryEvent;
	public event GameManagerEventHandler GameOptionConfirmEvent;
	public event GameManagerEventHandler GameOptionDeclineEvent;
	public event GameManagerEventHandler GameFinishedEvent;
	// Player-centered Events
	public event GameManagerEventHandler PlayerInputMenuToggleEvent;
	public event GameManagerEventHandler PlayerDeathEvent;
	public event GameManagerEventHandler PlayerRespawnEvent;
	public event GameManagerEventHandler PlayerResetScoreEvent;
	// Player Movement Events
    public event GameManagerEventHandler PlayerInputForwardEvent;
    public event GameManagerEventHandler PlayerInputForwardEndEvent;
    public event GameManagerEventHandler PlayerInputBackwardEvent;
    public event GameManagerEventHandler PlayerInputBackwardEndEvent;
    public event GameManagerEventHandler PlayerInputRightEvent;
    public event GameManagerEventHandler PlayerInputRightEndEvent;
    public event GameManagerEventHandler PlayerInputLeftEvent;
    public event GameManagerEventHandler PlayerInputLeftEndEvent;	

	// Status Text Elements
	public event GameManagerEventHandler AllCollectablesGainedEvent;
	public event GameManagerDuoIntHandler PlayerSetHealthEvent;
	public event GameManagerDuoIntHandler PlayerTakeDamageEvent;
	public event GameManagerDuoIntHandler PlayerTakeHealEvent;
	public event GameManagerDuoIntHandler PlayerSetEnergyEvent;
	public event GameManagerDuoIntHandler PlayerSetStaminaEvent;
	public event GameManagerDuoIntHandler PlayerSetRecoveryBarEvent;
    public event GameManagerIntHandler PlayerSetStatHealth;
    public event GameManagerIntHandler PlayerSetStatEnergy;
    public event GameManagerIntHandler PlayerSetStatStamina;
    public event GameManagerIntHandler PlayerSetStatPower;
    public event GameManagerIntHandler PlayerSetStatRestoration;
    public event GameManagerIntHandler PlayerSetStatResilience;
    public event GameManagerIntHandler PlayerSetAvailableStatPoints;
	public event GameManagerIntHandler PlayerAddScore;
	public event GameManagerIntHandler PlayerReduceScore;
	public event GameManagerIntHandler PlayerSetTime;
	public event GameManagerStringHandler SetPlayerNameEvent;
	public event GameManagerStringHandler SetPlayerClassEvent;	
	// Collectables
	public event GameManagerItemHandler PlayerGainsCollectableEvent;
	public event GameManagerItemHandler PlayerLosesCollectableEvent;
	// Toggle Menu
	public event GameManagerBoolHandler MenuToggleInputEvent;
	// Set Weapon Slots
	public event GameManagerSetEquipmentHandler SetWeaponSlotUpEvent;
	public event GameManagerSetEquipmentHandler SetWeaponSlotLeftEvent;
	public event GameManagerSetEquipmentHandler SetWeaponSlotDownEvent;
	public event GameManagerSetEquipmentHandler SetWeaponSlotRightEvent;

	/// <summary>
	/// Starts the player alive and accepting input; isGameRunning is left unchanged.
	/// </summary>
	void Start() {
		isPlayerAlive = true;
		isPlayerInputAllowed = true;
	}

	public void CallGameInitializedEvent() {
		// Raising an event that has no subscribers would throw a NullReferenceException, so every
		// Call method checks for null first.
		if (GameInitializedEvent != null) GameInitializedEvent();
	}

	public void CallGameOptionQueryEvent() {
		if (GameOptionQueryEvent != null) GameOptionQueryEvent();
	}

	public void CallGameOptionConfirmEvent() {
		if (GameOptionConfirmEvent != null) GameOptionConfirmEvent();
	}

	public void CallGameOptionDeclineEvent() {
		if (GameOptionDeclineEvent != null) GameOptionDeclineEvent();
	}

	public void CallGameFinishedEvent() {
		if (GameFinishedEvent != null) GameFinishedEvent();
	}

	public void CallPlayerInputMenuToggleEvent() {
		if (PlayerInputMenuToggleEvent != null) PlayerInputMenuToggleEvent();
	}

	public void CallPlayerDeathEvent() {
		if (PlayerDeathEvent != null) PlayerDeathEvent();
		// The flags drop only after all death handlers return, so during the event the player
		// still reads as alive with input allowed.
		isPlayerInputAllowed = false;
		isPlayerAlive = false;
	}

	public void CallPlayerRespawnEvent() {
		if (PlayerRespawnEvent != null) PlayerRespawnEvent();
		// Likewise, respawn handlers still see the player as dead until they finish.
		isPlayerInputAllowed = true;
		isPlayerAlive = true;
	}

	public void CallPlayerResetScoreEvent() {
        if(PlayerResetScoreEvent != null) PlayerResetScoreEvent();
        // Subscribers run before the reset, so they can still read the old score.
        playerScore = 0;
    }

	public void CallPlayerInputForwardEvent() {
		if (PlayerInputForwardEvent != null) PlayerInputForwardEvent();
	}

	public void CallPlayerInputForwardEndEvent() {
        if(PlayerInputForwardEndEvent != null) PlayerInputForwardEndEvent();
    }

	public void CallPlayerInputBackwardEvent() {
        if(PlayerInputBackwardEvent != null) PlayerInputBackwardEvent();
    }

	public void CallPlayerInputBackwardEndEvent() {
        if(PlayerInputBackwardEndEvent != null) PlayerInputBackwardEndEvent();
    }

	public void CallPlayerInputRightEvent() {
		if(PlayerInputRightEvent != null) PlayerInputRightEvent();
	}

	public void CallPlayerInputRightEndEvent() {
        if(PlayerInputRightEndEvent != null) PlayerInputRightEndEvent();
    }

	public void CallPlayerInputLeftEvent() {
		if(PlayerInputLeftEvent != null) PlayerInputLeftEvent();
	}

	public void CallPlayerInputLeftEndEvent() {
        if(PlayerInputLeftEndEvent != null) PlayerInputLeftEndEvent();
    }

	public void CallAllCollectablesGainedEvent() {
		if (AllCollectablesGainedEvent != null) AllCollectablesGainedEvent();
	}

	public void CallPlayerSetHealthEvent(int curValue, int maxValue) {
		if (PlayerSetHealthEvent != null) PlayerSetHealthEvent(curValue, maxValue);
		playerCurHealth = curValue;
		playerHealth = maxValue;
	}

	public void CallPlayerTakeDamageEvent(int damage, int maxValue) {
		// Unlike the heal and set-health methods, this only forwards its values and leaves
		// playerCurHealth and playerHealth unchanged.
		if (PlayerTakeDamageEvent != null) PlayerTakeDamageEvent(damage, maxValue);
	}

	public void CallPlayerTakeHealEvent(int curValue, int maxValue) {
		if (PlayerTakeHealEvent != null) PlayerTakeHealEvent(curValue, maxValue);
		playerCurHealth = curValue;
		playerHealth = maxValue;
	}

	public void CallPlayerGainsCollectableEvent(Item item) {
		if (PlayerGainsCollectableEvent != null) PlayerGainsCollectableEvent(item);
	}

	public void CallPlayerLosesCollectableEvent(Item item) {
		if (PlayerLosesCollectableEvent != null) PlayerLosesCollectableEvent(item);
	}

	public void CallPlayerSetEnergyEvent(int curValue, int maxValue) {
		// The energy and stamina bar events store nothing; playerCurEnergy and playerCurStamina
		// change only through the stat setters.
		if (PlayerSetEnergyEvent != null) PlayerSetEnergyEvent(curValue, maxValue);
    }

	public void CallPlayerSetStaminaEvent(int curValue, int maxValue) {
		if (PlayerSetStaminaEvent != null) PlayerSetStaminaEvent(curValue, maxValue);
    }

	public void CallPlayerSetRecoveryBarEvent(int curValue, int maxValue) {
        if (PlayerSetRecoveryBarEvent != null) PlayerSetRecoveryBarEvent(curValue, maxValue);
        curRecoveryCharges = curValue;
        maxRecoveryCharges = maxValue;
    }

	public void CallSetPlayerNameEvent(string value) {
        if (SetPlayerNameEvent != null) SetPlayerNameEvent(value);
        playerName = value;
    }

    public void CallSetPlayerClassEvent(string value) {
        if (SetPlayerClassEvent != null) SetPlayerClassEvent(value);
        playerClass = value;
    }

    public void CallMenuToggleInputEvent(bool value) {
        if(MenuToggleInputEvent != null) MenuToggleInputEvent(value);
    }

    public void CallPlayerSetStatHealth(int value) {
        if(PlayerSetStatHealth != null) PlayerSetStatHealth(value);
        // Setting the stat also refills current health; for example, a value of 120 makes both
        // playerHealth and playerCurHealth 120.
        playerHealth = value;
        playerCurHealth = value;
    }

    public void CallPlayerSetStatEnergy(int value) {
        if(PlayerSetStatEnergy != null) PlayerSetStatEnergy(value);
        playerEnergy = value;
        playerCurEnergy = value;
    }

    public void CallPlayerSetStatStamina(int value) {
        if(PlayerSetStatStamina != null) PlayerSetStatStamina(value);
        playerStamina = value;
        playerCurStamina = value;
    }

    public void CallPlayerSetStatPower(int value) {
        if(PlayerSetStatPower != null) PlayerSetStatPower(value);
        playerPower = value;
    }

    public void CallPlayerSetStatRestoration(int value) {
        if(PlayerSetStatRestoration != null) PlayerSetStatRestoration(value);
        playerRestoration = value;
    }

    public void CallPlayerSetStatResilience(int value) {
        if(PlayerSetStatResilience != null) PlayerSetStatResilience(value);
        playerResilience = value;
    }

    public void CallPlayerSetAvailableStatPoints(int value) {
        if(PlayerSetAvailableStatPoints != null) PlayerSetAvailableStatPoints(value);
        playerAvailableStatPoints = value;
    }

	public void CallPlayerAddScore(int value) {
        if(PlayerAddScore != null) PlayerAddScore(value);
        // Example: a score of 10 plus 5 gives 15, and reducing that by 20 then gives -5.
        playerScore += value;
    }

	public void CallPlayerReduceScore(int value) {
        if(PlayerReduceScore != null) PlayerReduceScore(value);
        playerScore -= value;
    }

	public void CallPlayerSetTime(int value) {
        if(PlayerSetTime != null) PlayerSetTime(value);
        // Whatever value is passed, each call adds exactly one; the value reaches subscribers
        // only. GameTimer passes 1 about once per second.
        playerTime++;
    }

	public void CallSetWeaponSlotUpEvent(string name, string description, bool canDamageEnvironment, int damage) {
        // The weapon-slot methods store nothing, and the four differ only in which event they
        // raise.
        if(SetWeaponSlotUpEvent != null) SetWeaponSlotUpEvent(name, description, canDamageEnvironment, damage);
    }

    public void CallSetWeaponSlotLeftEvent(string name, string description, bool canDamageEnvironment, int damage) {
        if(SetWeaponSlotLeftEvent != null) SetWeaponSlotLeftEvent(name, description, canDamageEnvironment, damage);
    }

    public void CallSetWeaponSlotDownEvent(string name, string description, bool canDamageEnvironment, int damage) {
        if(SetWeaponSlotDownEvent != null) SetWeaponSlotDownEvent(name, description, canDamageEnvironment, damage);
    }

    public void CallSetWeaponSlotRightEvent(string name, string description, bool canDamageEnvironment, int damage) {
        if(SetWeaponSlotRightEvent != null) SetWeaponSlotRightEvent(name, description, canDamageEnvironment, damage);
    }

	public void CallSetSpawnPointEvent(Transform transformValue) {
		if (SetSpawnPointEvent != null) SetSpawnPointEvent(transformValue);
		playerSpawnPositionCurrent = transformValue;
	}

	public void CallDestroySpawnPointEvent(Transform transformValue) {
		if (DestroySpawnPointEvent != null) DestroySpawnPointEvent(transformValue);
		// Clears the current spawn whichever transform is passed, so destroying any spawn point
		// resets it to null.
		playerSpawnPositionCurrent = null;
	}
}
