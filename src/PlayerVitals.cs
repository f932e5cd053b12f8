/*
 * Holds the player's health, energy and stamina and keeps GameEvent_Master informed, since every
 * change is followed by one of its Set*Event calls. Starting values come from GameEvent_Master,
 * while damage, healing, spending and stat-point changes arrive as events from GameEvent_Master
 * and Player_Master. Update turns the current amounts into Player_Master's canFire1, canFire2,
 * canSprint and canJump flags, applies burn damage, and refills energy and stamina after a delay.
 * Fire input stops energy regen and releasing it restarts it; sprint-on stops stamina regen, and
 * sprint-off or a jump restarts it. playerMaster.isDead is set on death.
 */
using UnityEngine;

public class PlayerVitals : MonoBehaviour
{
    public GameObject gameEventObject;
    private GameEvent_Master gameEventMaster;
    private Player_Master playerMaster;

    // Set default burn values
    private float burnTimer;
    /// <summary>
    /// While touching a BurnPlayer object the player takes one burn tick each time more than a
    /// second has gone by.
    /// </summary>
    private float burnThreshold = 1;
    private bool isBurning = false;

    // Set default regen values
    private float energyRegenTimer, energyRegenThreshold = 0.5f, energyDelayTimer, energyDelayThreshold = 1.5f;
    /// <summary>
    /// Regen runs in two phases: after a start, the delay timer must reach its threshold, and only
    /// then is a point added each time the regen timer passes its threshold.
    /// </summary>
    private bool hasEnergyDelayHappened, isEnergyRegening = false;

    /// <summary>
    /// Example: stamina at 0 of 10 refills in about 1.5 s of delay plus ten 0.5 s ticks, roughly
    /// 6.5 s, provided nothing stops regen in between.
    /// </summary>
    private float staminaRegenTimer, staminaRegenThreshold = 0.5f, staminaDelayTimer, staminaDelayThreshold = 1.5f;
    private bool hasStaminaDelayHappened, isStaminaRegening = false;

    /// <summary>
    /// Max values are reset from GameEvent_Master's base stats on enable, on game start and on
    /// respawn, and change when a stat-point update arrives.
    /// </summary>
    public int curHealth;
    public int maxHealth;
    public int curEnergy;
    public int maxEnergy;
    public int curStamina;
    public int maxStamina;

    void SetInitialReferences()
    {
        gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
        playerMaster = GetComponent<Player_Master>();
    }

    private void OnEnable()
    {
        SetInitialReferences();
        // Runs on every enable and again on GameInitializedEvent, so each run resets all three
        // vitals to full.
        SetInitialVitalValues();

        gameEventMaster.PlayerTakeDamageEvent += TakeGameDamage;
        playerMaster.PlayerTakesDamageEvent += TakeDamage;
        playerMaster.PlayerHealsDamageEvent += TakeHeal;
        gameEventMaster.PlayerRespawnEvent += OnPlayerRespawn;
        gameEventMaster.GameInitializedEvent += SetInitialVitalValues;
        gameEventMaster.PlayerSetStatHealth += HealthStatUpdateInRealTime;
        gameEventMaster.PlayerSetStatEnergy += EnergyStatUpdateInRealTime;
        gameEventMaster.PlayerSetStatStamina += StaminaStatUpdateInRealTime;
        playerMaster.PlayerSpendsEnergyEvent += SpendEnergy;
        playerMaster.PlayerSpendsStaminaEvent += SpendStamina;
        playerMaster.PlayerNotFire1InputEvent += StartEnergyRegen;
        playerMaster.PlayerNotFire2InputEvent += StartEnergyRegen;
        playerMaster.PlayerFire1InputEvent += StopEnergyRegen;
        playerMaster.PlayerFire2InputEvent += StopEnergyRegen;
        playerMaster.PlayerSprintToggleOnEvent += StopStaminaRegen;
        playerMaster.PlayerSprintToggleOffEvent += StartStaminaRegen;
        playerMaster.PlayerJumpEvent += StartStaminaRegen;

    }

    private void OnDisable()
    {
        gameEventMaster.PlayerTakeDamageEvent -= TakeGameDamage;
        playerMaster.PlayerTakesDamageEvent -= TakeDamage;
        playerMaster.PlayerHealsDamageEvent -= TakeHeal;
        gameEventMaster.PlayerRespawnEvent -= OnPlayerRespawn;
        gameEventMaster.GameInitializedEvent -= SetInitialVitalValues;
        gameEventMaster.PlayerSetStatHealth -= HealthStatUpdateInRealTime;
        gameEventMaster.PlayerSetStatEnergy -= EnergyStatUpdateInRealTime;
        gameEventMaster.PlayerSetStatStamina -= StaminaStatUpdateInRealTime;
        playerMaster.PlayerSpendsEnergyEvent -= SpendEnergy;
        playerMaster.PlayerSpendsStaminaEvent -= SpendStamina;
        playerMaster.PlayerNotFire1InputEvent -= StartEnergyRegen;
        playerMaster.PlayerNotFire2InputEvent -= StartEnergyRegen;
        playerMaster.PlayerFire1InputEvent -= StopEnergyRegen;
        playerMaster.PlayerFire2InputEvent -= StopEnergyRegen;
        playerMaster.PlayerSprintToggleOnEvent -= StopStaminaRegen;
        playerMaster.PlayerSprintToggleOffEvent -= StartStaminaRegen;
        playerMaster.PlayerJumpEvent -= StartStaminaRegen;
    }

    // Update is called once per frame
    void Update()
    {
        // Energy
        if (curEnergy <= 0 && playerMaster.canFire1)
        {
            // Running dry forces regen on and raises NotFire1; this class's own StartEnergyRegen
            // handles that event and restarts the delay from zero.
            isEnergyRegening = true;
            playerMaster.canFire1 = false;
            playerMaster.CallPlayerNotFire1InputEvent();
        }
        else if (curEnergy >= 1 && !playerMaster.canFire1)
        {
            playerMaster.canFire1 = true;
        }

        // Fire2 is cut off at 1 energy or less, so it needs at least 2, which matches the 2 energy
        // Punch spends on a throw.
        if (curEnergy <= 1 && playerMaster.canFire2)
        {
            isEnergyRegening = true;
            playerMaster.canFire2 = false;
            playerMaster.CallPlayerNotFire2InputEvent();
        }
        else if (curEnergy >= 2 && !playerMaster.canFire2)
        {
            playerMaster.canFire2 = true;
        }

        // Stamina
        if (curStamina <= 0 && playerMaster.canSprint)
        {
            // Running out of stamina raises sprint-off, which StartStaminaRegen here also handles,
            // so running dry starts the refill.
            playerMaster.canSprint = false;
            playerMaster.CallPlayerSprintToggleOffEvent();
        }
        else if (curStamina >= 1 && !playerMaster.canSprint)
        {
            playerMaster.canSprint = true;
        }

        // Unlike the other flags, canJump is set to true on every frame that stamina is 1 or more,
        // not only when it changes.
        if (curStamina <= 0 && playerMaster.canJump)
        {
            playerMaster.canJump = false;
        }
        else if (curStamina >= 1)
        {
            playerMaster.canJump = true;
        }

        if (isBurning)
        {
            burnTimer += Time.deltaTime;
            // The comparison is strict, so the first tick comes once contact has lasted just over
            // one second.
            if (burnTimer > burnThreshold)
            {
                // Goes through GameEvent_Master, so TakeGameDamage handles it; that path does not
                // lower the score.
                gameEventMaster.CallPlayerTakeDamageEvent(10, maxHealth); // Hardcoded 10 is the burn damage per tick
                burnTimer = 0;
            }
        }

        if (isEnergyRegening)
        {
            // When energy reaches the maximum, regen ends and the delay state is cleared; with the
            // delay flag now false, no point is added in the rest of this frame.
            if (curEnergy == maxEnergy)
            {
                isEnergyRegening = false;
                hasEnergyDelayHappened = false;
                energyDelayTimer = 0;
            }
            // The delay timer stops counting once it passes the threshold.
            if (energyDelayTimer <= energyDelayThreshold)
            {
                energyDelayTimer += Time.deltaTime;
            }

            // Once the 1.5 s delay has passed, the flag is set and the delay timer is cleared for
            // the next start.
            if (energyDelayTimer >= energyDelayThreshold && !hasEnergyDelayHappened)
            {
                hasEnergyDelayHappened = true;
                energyDelayTimer = 0;
            }

            if (hasEnergyDelayHappened)
            {
                energyRegenTimer += Time.deltaTime;
                // Adds one point per tick; there is no upper clamp here, so regen ends only when
                // the full check at the top of this block sees curEnergy equal to maxEnergy.
                if (energyRegenTimer > energyRegenThreshold)
                {
                    curEnergy += 1;
                    gameEventMaster.CallPlayerSetEnergyEvent(curEnergy, maxEnergy);
                    energyRegenTimer = 0;
                }
            }
        }

        if (isStaminaRegening)
        {
            if (curStamina == maxStamina)
            {
                isStaminaRegening = false;
                hasStaminaDelayHappened = false;
                staminaDelayTimer = 0;
            }

            // Same delay-then-tick scheme as energy, but the else branch keeps adding to
            // staminaDelayTimer after the delay; StartStaminaRegen or a refill sets it back to
            // zero.
            if (staminaDelayTimer >= staminaDelayThreshold && !hasStaminaDelayHappened)
            {
                hasStaminaDelayHappened = true;
                staminaDelayTimer = 0;
            }
            else
            {
                staminaDelayTimer += Time.deltaTime;
            }

            if (hasStaminaDelayHappened)
            {
                staminaRegenTimer += Time.deltaTime;
                if (staminaRegenTimer > staminaRegenThreshold)
                {
                    curStamina += 1;
                    gameEventMaster.CallPlayerSetStaminaEvent(curStamina, maxStamina);
                    staminaRegenTimer = 0;
                }
            }
        }
    }

    /// <summary>
    /// Sets each vital to full from GameEvent_Master's base stats, sends all three to
    /// GameEvent_Master, and grants one stat point on every call.
    /// </summary>
    void SetInitialVitalValues()
    {
        curHealth = gameEventMaster.playerHealth;
        maxHealth = gameEventMaster.playerHealth;

        curEnergy = gameEventMaster.playerEnergy;
        maxEnergy = gameEventMaster.playerEnergy;

        curStamina = gameEventMaster.playerStamina;
        maxStamina = gameEventMaster.playerStamina;

        gameEventMaster.CallPlayerSetHealthEvent(curHealth, maxHealth);
        gameEventMaster.CallPlayerSetEnergyEvent(curEnergy, maxEnergy);
        gameEventMaster.CallPlayerSetStaminaEvent(curStamina, maxStamina);

        gameEventMaster.CallPlayerSetAvailableStatPoints(1);
    }

    /// <summary>
    /// Health is clamped at 0, and the death event is sent only once, guarded by isDead.
    /// </summary>
    void TakeGameDamage(int value, int maxValue)
    {
        curHealth = Mathf.Max(curHealth - value, 0);
        gameEventMaster.CallPlayerSetHealthEvent(curHealth, maxHealth);

        if(curHealth <= 0)
        {
            if (!playerMaster.isDead)
            {
                gameEventMaster.CallPlayerDeathEvent();
                playerMaster.isDead = true;
            }
        }
    }
    /// <summary>
    /// Same as TakeGameDamage, but the killing hit also lowers the score by 50; for example, 15
    /// health and 20 damage gives 0 health, one death event and a 50 point loss.
    /// </summary>
    void TakeDamage(int value)
    {
        curHealth = Mathf.Max(curHealth - value, 0);
        gameEventMaster.CallPlayerSetHealthEvent(curHealth, maxHealth);

        if(curHealth <= 0)
        {
            if (!playerMaster.isDead)
            {
                gameEventMaster.CallPlayerDeathEvent();
                gameEventMaster.CallPlayerReduceScore(50);
                playerMaster.isDead = true;
            }
        }
    }
    /// <summary>
    /// Capped at the maximum: 95 health plus 10 with a maximum of 100 gives 100.
    /// </summary>
    void TakeHeal(int value)
    {
        curHealth += value;
        if (curHealth >= maxHealth)
        {
            curHealth = maxHealth;
        }
        gameEventMaster.CallPlayerSetHealthEvent(curHealth, maxHealth);
    }

    /// <summary>
    /// Clamped at 0, so spending more than is left empties the pool instead of going negative.
    /// </summary>
    void SpendEnergy(int value)
    {
        curEnergy -= value;

        if (curEnergy <= 0)
        {
            curEnergy = 0;
        }
        gameEventMaster.CallPlayerSetEnergyEvent(curEnergy, maxEnergy);
    }

    void SpendStamina(int value)
    {
        curStamina -= value;

        if (curStamina <= 0)
        {
            curStamina = 0;
        }
        gameEventMaster.CallPlayerSetStaminaEvent(curStamina, maxStamina);
    }

    /// <summary>
    /// Needs a current spawn point, because its position is read; PlayerInput raises respawn only
    /// while one exists. Vitals go back to base values and isDead is cleared before the new values
    /// are sent.
    /// </summary>
    void OnPlayerRespawn()
    {
        transform.position = gameEventMaster.playerSpawnPositionCurrent.position;
        curHealth = gameEventMaster.playerHealth;
        maxHealth = gameEventMaster.playerHealth;
        curEnergy = gameEventMaster.playerEnergy;
        maxEnergy = gameEventMaster.playerEnergy;
        curStamina = gameEventMaster.playerStamina;
        maxStamina = gameEventMaster.playerStamina;
        playerMaster.isDead = false;

        // Assuming the current value is now max, but if there are still stat permanentEvent things that carry over without being 
        // set on game manager first and then player, then do not set current here (or you can do the opposite)

        gameEventMaster.CallPlayerSetHealthEvent(curHealth, maxHealth);
        gameEventMaster.CallPlayerSetEnergyEvent(curEnergy, maxEnergy);
        gameEventMaster.CallPlayerSetStaminaEvent(curStamina, maxStamina);

        // Re-equips the weapon that matches the class stored on GameEvent_Master.
        playerMaster.CallPlayerUpdateEquippedWeapon(gameEventMaster.playerClass);
    }

    // Live updates after being set in the game Manager stat localally
    void HealthStatUpdateInRealTime(int value)
    {
        // Keeps the missing amount the same across a new maximum: with max 100 and current 70, a
        // new max of 120 gives current 90.
        int maxMinusCur = maxHealth - curHealth;
        maxHealth = value;
        curHealth = value - maxMinusCur;
        gameEventMaster.CallPlayerSetHealthEvent(curHealth, maxHealth);
    }

    void EnergyStatUpdateInRealTime(int value)
    {
        // Same rule as health: the missing energy is carried over to the new maximum.
        int maxMinusCur = maxEnergy - curEnergy;
        maxEnergy = value;
        curEnergy = value - maxMinusCur;
        gameEventMaster.CallPlayerSetEnergyEvent(curEnergy, maxEnergy);
    }

    void StaminaStatUpdateInRealTime(int value)
    {
        // Same rule as health: the missing stamina is carried over to the new maximum.
        int maxMinusCur = maxStamina - curStamina;
        maxStamina = value;
        curStamina = value - maxMinusCur;
        gameEventMaster.CallPlayerSetStaminaEvent(curStamina, maxStamina);
    }
    void StartEnergyRegen()
    {
        // Restarting clears the delay, so each release of a fire button waits the full 1.5 s again
        // before any point is regained.
        isEnergyRegening = true;
        hasEnergyDelayHappened = false;
        energyDelayTimer = 0;
    }

    void StopEnergyRegen()
    {
        // Does not clear energyDelayTimer; the next StartEnergyRegen does that.
        isEnergyRegening = false;
        hasEnergyDelayHappened = false;
    }

    void StartStaminaRegen()
    {
        isStaminaRegening = true;
        hasStaminaDelayHappened = false;
        staminaDelayTimer = 0;
    }

    void StopStaminaRegen()
    {
        isStaminaRegening = false;
        hasStaminaDelayHappened = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Burning lasts from collision enter until collision exit with the BurnPlayer object.
        if (collision.gameObject.tag == "BurnPlayer")
        {
            isBurning = true;
        }

        if (collision.gameObject.tag == "KillPlayer")
        {
            // The death is sent directly, without changing health and without checking isDead
            // first.
            gameEventMaster.CallPlayerDeathEvent();
            playerMaster.isDead = true;
        }
    }
    void OnCollisionExit(Collision collision)
    {
        if(collision.gameObject.tag == "BurnPlayer")
        {
            isBurning = false;
            // Clearing the timer makes the next contact wait a full second before its first tick.
            burnTimer = 0;
        }
    }
}
