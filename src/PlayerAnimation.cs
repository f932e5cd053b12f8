/*
 * Drives the player's rig Animator from gameplay events. On enable it finds the game event master
 * by scene object name and the Player_Master on this object, then subscribes handlers that set
 * Animator bools and triggers for shooting, blasting, walking, running and death. The
 * equipped-weapon event decides which Animator receives these changes by pointing playerAnimator
 * at the fighter or caster rig. Until that event has named one of those two, every handler does
 * nothing because playerAnimator is still null. OnDisable removes every subscription that OnEnable
 * adds, so re-enabling does not register handlers twice.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{

    //Store the game event master script
    private GameObject gameEventObject;
    private GameEvent_Master gameEventMaster;

    //Store prefab rigs refrences
    public GameObject fighterRig;
    public GameObject casterRig;
    public GameObject hunterRig;
    public GameObject recoveryRig;

    private Player_Master playerMaster;

    private Animator playerAnimator; //Stores the active rig's animator for playing animation state changes

    //Find game objects in memory to read values from
    private void SetInitialReferences()
    {
        // The object is looked up by name on every enable. It must carry a GameEvent_Master, or
        // the death and respawn subscriptions below will throw.
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
        playerMaster = GetComponent<Player_Master>();
    }

    private void OnEnable()
    {
        SetInitialReferences();
        // The equipped-weapon event is the only place playerAnimator gets assigned.
        playerMaster.PlayerUpdateEquippedWeapon += SwitchCurrentAnimator;
        playerMaster.PlayerFire1InputEvent += BeginShootingAnimation;
        playerMaster.PlayerNotFire1InputEvent += EndShootingAnimation;
        playerMaster.PlayerFire2InputEvent += BeginBlastingAnimation;
        playerMaster.PlayerNotFire2InputEvent += EndBlastingAnimation;
        playerMaster.PlayerFire2TriggerEvent += BlastTriggerAnimation;
        playerMaster.PlayerWalkingInputEvent += BeginWalkAnimation;
        playerMaster.PlayerNotWalkingInputEvent += EndWalkAnimation;
        // Handlers on one event run in subscription order. Turning sprint on sets isRunning and
        // then clears isWalking. Turning it off clears isRunning before the late walk check runs.
        playerMaster.PlayerSprintToggleOnEvent += BeginRunAnimation;
        playerMaster.PlayerSprintToggleOnEvent += EndWalkAnimation;
        playerMaster.PlayerSprintToggleOffEvent += EndRunAnimation;
        playerMaster.PlayerSprintToggleOffEvent += BeginWalkAnimationLateCall;

        gameEventMaster.PlayerDeathEvent += BeginDeathAnimation;
        gameEventMaster.PlayerRespawnEvent += EndDeathAnimation;
    }

    private void OnDisable()
    {
        // These lines must mirror OnEnable exactly, or a handler would keep firing on this
        // disabled component.
        playerMaster.PlayerUpdateEquippedWeapon -= SwitchCurrentAnimator;
        playerMaster.PlayerFire1InputEvent -= BeginShootingAnimation;
        playerMaster.PlayerNotFire1InputEvent -= EndShootingAnimation;
        playerMaster.PlayerFire2InputEvent -= BeginBlastingAnimation;
        playerMaster.PlayerNotFire2InputEvent -= EndBlastingAnimation;
        playerMaster.PlayerFire2TriggerEvent -= BlastTriggerAnimation;
        playerMaster.PlayerWalkingInputEvent -= BeginWalkAnimation;
        playerMaster.PlayerNotWalkingInputEvent -= EndWalkAnimation;
        playerMaster.PlayerSprintToggleOnEvent -= BeginRunAnimation;
        playerMaster.PlayerSprintToggleOnEvent -= EndWalkAnimation;
        playerMaster.PlayerSprintToggleOffEvent -= EndRunAnimation;
        playerMaster.PlayerSprintToggleOffEvent -= BeginWalkAnimationLateCall;

        gameEventMaster.PlayerDeathEvent -= BeginDeathAnimation;
        gameEventMaster.PlayerRespawnEvent -= EndDeathAnimation;
    }

    //-------------------------------------------------------------------------------------------
    //This region of code controls the playing and stopping of animations
    //-------------------------------------------------------------------------------------------
    private void BeginShootingAnimation()
    {
        if (playerAnimator != null)
        {
            // The class string comes from the game event master, not from Player_Master. A Fighter
            // gets a one-shot trigger per press and a Caster gets a held bool. Any other class
            // changes nothing here.
            if(gameEventMaster.playerClass == "Fighter")
                playerAnimator.SetTrigger("isFire1");
            if (gameEventMaster.playerClass == "Caster")
                playerAnimator.SetBool("isFire1", true);
        }
    }

    private void EndShootingAnimation()
    {
        if (playerAnimator != null)
        {
            playerAnimator.SetBool("isFire1", false);
        }
    }

    private void BeginBlastingAnimation()
    {
        if (playerAnimator != null)
        {
            playerAnimator.SetBool("isFire2", true);
        }
    }

    private void EndBlastingAnimation()
    {
        if (playerAnimator != null)
        {
            playerAnimator.SetBool("isFire2", false);
        }
    }

    private void BlastTriggerAnimation()
    {
        if (playerAnimator != null)
        {
            // Raised through Player_Master by the throw-impact callback in
            // PlayerAnimationEventCaller. It is separate from the held isFire2 bool.
            playerAnimator.SetTrigger("blast");
        }
    }

    private void BeginWalkAnimation()
    {
        if (playerAnimator != null)
        {
            playerAnimator.SetBool("isWalking", true);
        }
    }

    private void EndWalkAnimation()
    {
        if (playerAnimator != null)
        {
            playerAnimator.SetBool("isWalking", false);
        }
    }

    private void BeginRunAnimation()
    {
        if (playerAnimator != null)
        {
            playerAnimator.SetBool("isRunning", true);
        }
    }

    private void EndRunAnimation()
    {
        if (playerAnimator != null)
        {
            playerAnimator.SetBool("isRunning", false);
        }
    }

    private void BeginDeathAnimation() {
        if (playerAnimator != null) {
            playerAnimator.SetBool("hasDied", true);
        }
    }

    private void EndDeathAnimation() {
        if (playerAnimator != null) {
            playerAnimator.SetBool("hasDied", false);
        }
    }

    private void BeginWalkAnimationLateCall() {
        // Runs after sprint is switched off. Walking resumes only if Player_Master.isMoving is
        // true, so stopping a sprint while standing still leaves isWalking false.
        if(playerAnimator != null && playerMaster.isMoving)
            playerAnimator.SetBool("isWalking", true);
    }

    //-------------------------------------------------------------------------------------------
    //This region of code controls the swapping of animators used in this script
    //-------------------------------------------------------------------------------------------
    private void SwitchCurrentAnimator(string value) {
        // Only "Fighter" and "Caster" pick an Animator, and it must sit on the rig's root object.
        // An empty string only logs. Any other value keeps the previous Animator, or null if none
        // was ever set.
        switch (value) {
            case "":
                Debug.Log("SwitchCurrentAnimator was called with no value");
                break;
            case "Fighter":
                playerAnimator = fighterRig.GetComponent<Animator>();
                break;
            case "Caster":
                playerAnimator = casterRig.GetComponent<Animator>();
                break;
            default:
                break;
        }
    }
}
