/*
 * Heals the player while R is held. A hold passes through a pre-glow stage and a full-glow stage
 * of 2.5 seconds each, then a glow that heals recoveryAmount through Player_Master and spends one
 * charge. The new charge count is then published to the recovery bar. Update runs this as a
 * per-frame state machine with Time.deltaTime timers. Releasing R at any point resets the stages
 * and starts a cooldown. A stat-restoration event changes the heal amount and the charge counts.
 */
using UnityEngine;

public class Player_Recovery : MonoBehaviour {
    public GameObject gameEventObject;
    private GameEvent_Master gameEventMaster;
    private int recoveryAmount;
    private int recoveryCharges;
    private int maxRecoveryCharges;

    //Time Variables & Thresholds
    private float preGlowTime;
    private float preGlowThreshold;
    private float fullGlowTime;
    private float fullGlowThreshold;
    private float glowTime;
    private float glowThreshold;
    private float noGlowTime;
    private float noGlowThreshold;

    //Boolians
    public bool canGlow;
    public bool isPreGlow;
    public bool isFullGlow;
    public bool glow;

    //Components
    private Player_Master playerMaster;
    public Animator playerAnimator;

    /// <summary>
    /// Runs on every enable, so re-enabling resets the heal to 25 and the charges to 1, then
    /// republishes the bar.
    /// </summary>
    private void SetInitialReferences() {
        gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
        playerMaster = GetComponent<Player_Master>();
        recoveryAmount = 25;
        recoveryCharges = 1;
        maxRecoveryCharges = 1;
        gameEventMaster.CallPlayerSetRecoveryBarEvent(recoveryCharges, maxRecoveryCharges);
        preGlowThreshold = 2.5f;
        fullGlowThreshold = 2.5f;
        glowThreshold = 2.0f;
        noGlowThreshold = 5.0f;
    }

    /// <summary>
    /// A value of 1 resets to a 25 heal and one charge. A value of 2 sets the heal to 40 and adds
    /// one to both current and maximum charges, so repeated 2s keep adding. A value of 0 only logs,
    /// and any other value is ignored.
    /// </summary>
    private void SetRecovery(int value) {
        switch (value) {
            case 0:
                Debug.Log("Uh, oh, somehow we set our recovery stat to 0");
                break;
            case 1:
                recoveryAmount = 25;
                recoveryCharges = 1;
                maxRecoveryCharges = 1;
                break;
            case 2:
                recoveryAmount = 40;
                recoveryCharges += 1;
                maxRecoveryCharges += 1;
                break;
            default:
                break;
        }
    }

    //Subscribe to game events
    private void OnEnable() {
        SetInitialReferences();
        gameEventMaster.PlayerDeathEvent += BeginDeathAnimation;
        gameEventMaster.PlayerRespawnEvent += EndDeathAnimation;
        gameEventMaster.PlayerSetStatRestoration += SetRecovery;
    }

    //Unsubscribe from game events
    private void OnDisable() {
        gameEventMaster.PlayerDeathEvent -= BeginDeathAnimation;
        gameEventMaster.PlayerRespawnEvent -= EndDeathAnimation;
        gameEventMaster.PlayerSetStatRestoration -= SetRecovery;
    }


    private void Update() {
        //Controlling Reset cooldown on Recovery Glow
        if (!canGlow) {
            // Cooldown: canGlow returns on the first frame after noGlowTime exceeds 5 seconds, and
            // the counter then restarts at 0.
            if (noGlowTime <= noGlowThreshold) {
                noGlowTime += Time.deltaTime;
            }
            else {
                noGlowTime = 0;
                canGlow = true;
            }
        }

        //Controlling Pre-Glow, Full-Glow, and Glow events based on hold threshold times
        if (Input.GetKey(KeyCode.R) && !glow && canGlow && recoveryCharges != 0) {
            // The hold requires R down, no active glow, a finished cooldown and at least one
            // charge. The first held frame starts pre-glow and counts that frame's time. Example:
            // after 2.5 s held, full glow begins; after 2.5 s more, TriggerGlow fires, about 5 s
            // in total.
            if (!isPreGlow)
                TriggerPreGlow();
            if (isPreGlow) {
                preGlowTime += Time.deltaTime;
                if (preGlowTime >= preGlowThreshold) {
                    TriggerFullGlow();
                    Debug.Log("fullGlowing");
                }
            }
            if (isFullGlow) {
                fullGlowTime += Time.deltaTime;
                if (fullGlowTime >= fullGlowThreshold) {
                    TriggerGlow();
                    Debug.Log("Glowing");
                }
            }
        }
        else {
            // This branch runs whenever the hold branch is skipped, even while R stays held during
            // a glow. An active glow ends after 2 seconds.
            if (glow) {
                glowTime += Time.deltaTime;
                if (glowTime >= glowThreshold) {
                    glow = false;
                    glowTime = 0;
                    Debug.Log("End Glow Effect");
                }
            }
        }

        //Controlling reset on Pre-Glow, Full-Glow, and Glow events based on release threshold times
        if (Input.GetKeyUp(KeyCode.R)) {
            // Any release clears both stages and their timers and starts the cooldown, even if no
            // glow was reached. InterruptGlowAnimation also ends an active glow early.
            isPreGlow = false;
            preGlowTime = 0;
            isFullGlow = false;
            fullGlowTime = 0;
            canGlow = false;
            InterruptGlowAnimation();
        }
    }

    private void TriggerPreGlow() {
        isPreGlow = true;
        playerAnimator.SetBool("isPreGlow", true);
    }

    private void TriggerFullGlow() {
        isFullGlow = true;
        playerAnimator.SetBool("isFullGlow", true);
    }

    private void TriggerGlow() {
        glow = true;
        // Clearing canGlow and setting glow blocks another heal until the cooldown finishes. Once
        // charges reach 0, the hold branch stays closed.
        canGlow = false;
        noGlowTime = 0;
        isPreGlow = false;
        preGlowTime = 0;
        isFullGlow = false;
        fullGlowTime = 0;
        playerAnimator.SetTrigger("glow");
        playerAnimator.SetBool("isPreGlow", false);
        playerAnimator.SetBool("isFullGlow", false);
        playerMaster.CallPlayerHealsDamageEvent(recoveryAmount);
        recoveryCharges -= 1;
        gameEventMaster.CallPlayerSetRecoveryBarEvent(recoveryCharges, maxRecoveryCharges);
    }

    private void InterruptGlowAnimation() {
        isPreGlow = false;
        isFullGlow = false;
        glow = false;
        playerAnimator.SetBool("isPreGlow", false);
        playerAnimator.SetBool("isFullGlow", false);
    }

    private void BeginDeathAnimation() {
        playerAnimator.SetBool("hasDied", true);
        playerAnimator.SetBool("isPreGlow", false);
    }

    private void EndDeathAnimation() {
        playerAnimator.SetBool("hasDied", false);
    }

}
