/*
 * Reads the fire buttons every frame and turns them into hitscan shots along this object's forward
 * axis. Holding Fire1 fires once every fireRate seconds while the parent Player_Master allows it.
 * Each shot spends energy and spawns a flash, and on a hit it damages tagged enemies, pushes
 * rigidbodies and, when canDamageEnvironment is set, destroys environment pieces. Holding Fire2
 * only charges a timer and raises trigger events; the damaging blast runs from OnBlastFullCharge
 * when Player_Master raises its Fire2 animation event. Paired flags let each start and stop event
 * go out once per press, and damage values follow the power stat relayed by GameEvent_Master.
 */
using UnityEngine;

public class Shoot : MonoBehaviour
{
    private Player_Master playerMaster;

    /// <summary>
    /// Shot damage; SetDamage replaces it with 10 for power 1 or 15 for power 2.
    /// </summary>
    int shotDamage = 10;
    float shotPower = 500f;
    /// <summary>
    /// Minimum seconds between Fire1 shots; with 0.5, holding the button fires at most two shots a
    /// second.
    /// </summary>
    float fireRate = 0.5f;
    public GameObject impactEffect;
    public GameObject blastEffect;
    public GameObject beamFlashEffect;
    public Transform beamFlashOrigin;
    /// <summary>
    /// Time.time that must be passed before the next Fire1 shot; it starts at 0, so the first press
    /// fires right away.
    /// </summary>
    float nextFire;
    /// <summary>
    /// Blast damage; it stays 25 until SetDamage sets 20 or 30.
    /// </summary>
    int blastDamage = 25;
    float blastPower = 1000;
    float blastRate = 1.5f;
    /// <summary>
    /// Not a time stamp: it holds the seconds Fire2 has been held since the last trigger, and is
    /// compared with blastRate.
    /// </summary>
    float nextBlast;
    /// <summary>
    /// Raycast length in world units, used by both the shot and the blast.
    /// </summary>
    float range = 300f;
    /// <summary>
    /// Shared by the Fire1 and blast raycasts; each Raycast call overwrites it.
    /// </summary>
    RaycastHit hit;
    private Transform myTransform;

    /// <summary>
    /// Start flags begin false and stop flags begin true, so the first press sends its start event
    /// and a release sends its stop event only after a press.
    /// </summary>
    private bool startShootingHasBeenSent;
    private bool stoppedShootingHasBeenSent = true;
    private bool startBlastingHasBeenSent;
    private bool stoppedBlastingHasBeenSent = true;

    private Vector3 fwdDirection;

    public bool canDamageEnvironment;

    /// <summary>
    /// Incremented on each Fire2 release.
    /// </summary>
    int counter;

    private GameEvent_Master gameEventMaster;

    void Start()
    {
        SetInitialReferences();
        // Only an initial value; the shot and blast code recompute the direction right before they
        // use it.
        fwdDirection = transform.TransformDirection(Vector3.forward);
    }

    void Update()
    {
        CheckForInput();
    }

    void SetInitialReferences()
    {
        playerMaster = GetComponentInParent<Player_Master>();
        // Requires a scene object named GameEventObject that carries GameEvent_Master.
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
        myTransform = transform;
    }

    void OnEnable()
    {
        // References are fetched again here because OnEnable runs before Start, and the
        // subscriptions below need them.
        SetInitialReferences();
        playerMaster.EmpowerWeaponSlotUpEvent += EmpowerWeapon;
        playerMaster.PlayerFire2AnimationEvent += OnBlastFullCharge;
        gameEventMaster.PlayerSetStatPower += SetDamage;
        // Power raised while this was off (the menu turns weapons off) is taken up again here.
        if (gameEventMaster.playerPower != 0) SetDamage(gameEventMaster.playerPower);
    }
    void OnDisable()
    {
        // Drops the same three subscriptions, so a disabled weapon stops reacting to the masters.
        playerMaster.EmpowerWeaponSlotUpEvent -= EmpowerWeapon;
        playerMaster.PlayerFire2AnimationEvent -= OnBlastFullCharge;
        gameEventMaster.PlayerSetStatPower -= SetDamage;
    }

    void EmpowerWeapon()
    {
        // Nothing in this class clears the flag, so once it is set, later shots and blasts keep
        // destroying environment pieces.
        canDamageEnvironment = true;
    }

    void CheckForInput()
    {
        // Both buttons are checked every frame, so Fire1 and Fire2 can both act in the same frame.
        ShootInput();
        BlastInput();
    }

    void SetDamage(int value)
    {
        // Any value other than 1 or 2 leaves both damages unchanged; 0 only logs.
        switch (value)
        {
            case 1:
                shotDamage = 10;
                blastDamage = 20;
                break;
            case 2:
                shotDamage = 15;
                blastDamage = 30;
                break;
            case 0:
                Debug.Log("Uh oh, for some reason we set power to 0?");
                break;
        }
    }

    void ShootInput()
    {
        // All three conditions must hold. Example: a shot at Time.time 3.0 sets nextFire to 3.5,
        // so a held button fires again on the first frame after 3.5.
        if (Input.GetButton("Fire1") && Time.time > nextFire && playerMaster.canFire1)
        {
            fwdDirection = transform.TransformDirection(Vector3.forward);

            // The start event goes out once per press, not once per shot.
            if (startShootingHasBeenSent == false)
            {
                startShootingHasBeenSent = true;
                playerMaster.CallPlayerFire1InputEvent();
            }

            // Each shot costs 1 energy, whether or not the ray hits.
            playerMaster.CallPlayerSpendsEnergyEvent(1);

            Instantiate(beamFlashEffect, beamFlashOrigin.position, Quaternion.identity);
            stoppedShootingHasBeenSent = false;

            // The ray starts one unit ahead on the local z axis and runs range units along
            // forward.
            if (Physics.Raycast(myTransform.TransformPoint(0, 0, 1), myTransform.forward, out hit, range))
            {
                // determine if it's an enemy
                if (hit.transform.CompareTag("Enemy"))
                {
                    // The damage component is looked up on the hit transform itself, not on its
                    // parents.
                    if (hit.transform.GetComponent<Enemy_TakeDamage>() != null)
                    {
                        hit.transform.GetComponent<Enemy_TakeDamage>().ProcessDamage(shotDamage);
                    }
                }
               

                Instantiate(impactEffect, hit.point, Quaternion.LookRotation(hit.normal));
                // Shots push any hit rigidbody except one tagged FloatingPlatform; the blast below
                // has no such exclusion.
                if (hit.rigidbody != null && !hit.transform.CompareTag("FloatingPlatform"))
                {
                    hit.rigidbody.AddForceAtPosition(fwdDirection * shotPower, hit.point);
                }
                // Environment_Vitals is searched for on the hit object and its parents.
                if (hit.transform.gameObject.GetComponentInParent<Environment_Vitals>() != null)
                {
                    if (canDamageEnvironment == true)
                    {
                        hit.transform.gameObject.GetComponentInParent<Environment_Vitals>().EnvironmentDeath();
                    }
                }
            }
            // The cooldown is set after a miss as well as after a hit.
            nextFire = Time.time + fireRate;
        } else if (stoppedShootingHasBeenSent == false)
        {
            // The stop event is sent only on the frame Fire1 is released, and only if a shot went
            // out since the last stop.
            if (Input.GetButtonUp("Fire1"))
            {
                stoppedShootingHasBeenSent = true;
                startShootingHasBeenSent = false;
                playerMaster.CallPlayerNotFire1InputEvent();
            }
        }
    }

    void BlastInput()
    {
        // There is no cooldown gate here; holding the button only charges nextBlast.
        if (Input.GetButton("Fire2") && playerMaster.canFire2 == true)
        {

            if (startBlastingHasBeenSent == false)
            {
                startBlastingHasBeenSent = true;
                playerMaster.CallPlayerFire2InputEvent();
                
            }

            stoppedBlastingHasBeenSent = false;
            // Example: with blastRate 1.5, a 3.2-second hold raises the trigger event at about 1.5
            // and 3.0 seconds.
            nextBlast += Time.deltaTime;

            if (nextBlast >= blastRate)
            {
                // This only announces the trigger; the damaging blast happens when Player_Master
                // later raises PlayerFire2AnimationEvent, which calls OnBlastFullCharge.
                playerMaster.CallPlayerFire2TriggerEvent();
                nextBlast = 0;

            }
        } else if (stoppedBlastingHasBeenSent == false)
        {
            if (Input.GetButtonUp("Fire2"))
            {
                counter++;
                stoppedBlastingHasBeenSent = true;
                startBlastingHasBeenSent = false;
                // Clearing the charge makes the next press start from zero.
                nextBlast = 0;
                playerMaster.CallPlayerNotFire2InputEvent();
            }

        }   
    }

    /// <summary>
    /// Uses the same ray as a shot but spends 2 energy, applies blastDamage, spawns blastEffect and
    /// pushes every hit rigidbody with blastPower.
    /// </summary>
    void OnBlastFullCharge()
    {
        fwdDirection = transform.TransformDirection(Vector3.forward);
        playerMaster.CallPlayerSpendsEnergyEvent(2);

        Instantiate(beamFlashEffect, beamFlashOrigin.position, Quaternion.identity);

        if (Physics.Raycast(myTransform.TransformPoint(0, 0, 1), myTransform.forward, out hit, range))
        {
            // determine if it's an enemy
            if (hit.transform.CompareTag("Enemy"))
            {
                if (hit.transform.GetComponent<Enemy_TakeDamage>() != null)
                {
                    hit.transform.GetComponent<Enemy_TakeDamage>().ProcessDamage(blastDamage);
                }
            }


            Instantiate(blastEffect, hit.point, Quaternion.LookRotation(hit.normal));
            if (hit.rigidbody != null)
            {
                hit.rigidbody.AddForceAtPosition(fwdDirection * blastPower, hit.point);
            }
            if (hit.transform.gameObject.GetComponentInParent<Environment_Vitals>() != null)
            {
                if (canDamageEnvironment == true)
                {
                    hit.transform.gameObject.GetComponentInParent<Environment_Vitals>().EnvironmentDeath();
                }
            }
        }
    }
}
