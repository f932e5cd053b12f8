/*
 * Runs the Fighter's attacks. Fire1 and Fire2 input only raise Player_Master input events; the
 * actual hit and grab happen later, when Player_Master raises the Fire1 and Fire2 animation
 * events. A punch impact spends 1 energy and raycasts forward to damage and knock down enemies,
 * push loose rigidbodies and, once empowered, destroy environment objects. A grab picks up a
 * Throwable and holds it at myHoldingPosition until the Fire2 trigger event throws it for 2
 * energy. Power stat changes set punch and throw damage and copy punch damage into the child
 * PunchDamage collider.
 */
using UnityEngine;

public class Punch : MonoBehaviour
{
    // Used in order to access the Player_Master for getting information about the player and sending player stats
    private Player_Master playerMaster;
    public GameObject punchEffect;
    public GameObject grabEffect;
    public Animator myAnim;
    /// <summary>
    /// Game time after which the next Fire1 press is accepted, set punchRate seconds ahead on each
    /// accepted punch.
    /// </summary>
    private float nextPunch;
    private int punchDamage = 10;
    private float punchPower = 500;
    public float punchRate = 2.5f;
    private int throwDamage = 10;
    private float maimPower = 1000;
    private float maimDistance = 5;
    private float range = 2;
    private RaycastHit hit;
    private Transform myTransform;
    private Vector3 throwDirection;
    public Transform myHoldingPosition;
    /// <summary>
    /// Latches that let start and stop input events be sent once per press and release instead of
    /// every frame.
    /// </summary>
    private bool stoppedPunchingHasBeenSent = false, startPunchingHasBeenSent = false;
    private bool stopGrabbingHasBeenSent = false, startGrabbingHasBeenSent = false;
    private Vector3 fwdDirection;
    private bool canDamageEnvironment;
    private PunchDamage punchDamageScript;
    private ThrowableObject heldObjectScript;

    private GameEvent_Master gameEventMaster;

    private bool amHoldingObject;
    private int counter;

    private void SetInitialReferences()
    {
        playerMaster = GetComponentInParent<Player_Master>();
        punchDamageScript = GetComponentInChildren<PunchDamage>();
        // Found by name, so the scene must contain an object called GameEventObject that carries
        // GameEvent_Master.
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
        myTransform = transform;

        fwdDirection = transform.TransformDirection(Vector3.forward);
    }

    private void OnEnable()
    {
        SetInitialReferences();
        playerMaster.EmpowerWeaponSlotUpEvent += EmpowerWeapon;
        playerMaster.PlayerFire1AnimationEvent += OnPunchImpactEvent;
        playerMaster.PlayerFire2AnimationEvent += OnGrabImpactEvent;
        playerMaster.PlayerFire2TriggerEvent += OnGrabRelease;
        gameEventMaster.PlayerSetStatPower += SetDamage;
        // Power raised while this was off (the menu turns weapons off) is taken up again here.
        if (gameEventMaster.playerPower != 0) SetDamage(gameEventMaster.playerPower);
    }

    private void OnDisable()
    {
        playerMaster.EmpowerWeaponSlotUpEvent -= EmpowerWeapon;
        playerMaster.PlayerFire1AnimationEvent -= OnPunchImpactEvent;
        playerMaster.PlayerFire2AnimationEvent -= OnGrabImpactEvent;
        playerMaster.PlayerFire2TriggerEvent -= OnGrabRelease;
        gameEventMaster.PlayerSetStatPower -= SetDamage;
    }
    /// <summary>
    /// Only power 1 and 2 set new values; any other value keeps the previous damage, though punch
    /// damage is still copied to PunchDamage.
    /// </summary>
    private void SetDamage(int value)
    {
        switch (value)
        {
            case 0:
                Debug.Log("Uh oh, for some reason we set power to 0?");
                break;

            case 1:
                punchDamage = 10;
                throwDamage = 10;
                break;

            case 2:
                punchDamage = 15;
                throwDamage = 15;
                break;
        }
        punchDamageScript.punchDamage = punchDamage;
    }
    void EmpowerWeapon()
    {
        // Once set, environment damage stays on for this component.
        canDamageEnvironment = true;
    }
    void CheckForInput()
    {
        PunchInput();
        GrabInput();
    }

    void PunchInput()
    {
        // Holding Fire1 repeats a punch every punchRate seconds; when PlayerVitals clears canFire1
        // because energy ran out, this branch is skipped.
        if (Input.GetButton("Fire1") && Time.time > nextPunch && playerMaster.canFire1)
        {
            // The direction is captured here, at input time, and the impact later uses it to push
            // objects.
            fwdDirection = transform.TransformDirection(Vector3.forward);
            if (!startPunchingHasBeenSent)
            {
                startPunchingHasBeenSent = true;
                playerMaster.CallPlayerFire1InputEvent();
            }
            stoppedPunchingHasBeenSent = false;
            nextPunch = Time.time + punchRate;
        }
        else if (!stoppedPunchingHasBeenSent && Input.GetButtonUp("Fire1"))
        {
            stoppedPunchingHasBeenSent = true;
            startPunchingHasBeenSent = false;
            playerMaster.CallPlayerNotFire1InputEvent();
        }
    }
    void OnPunchImpactEvent()
    {
        // The energy is spent even when the raycast hits nothing.
        playerMaster.CallPlayerSpendsEnergyEvent(1);
        // The ray starts 1 unit behind the transform and is 2 long, so it reaches about 1 unit in
        // front of the fighter.
        if (Physics.Raycast(myTransform.TransformPoint(0, 0, -1), myTransform.forward, out hit, range))
        {
            if (hit.transform.CompareTag("Enemy"))
            {
                if (hit.transform.GetComponent<Enemy_TakeDamage>() != null)
                {
                    hit.transform.GetComponent<Enemy_TakeDamage>().ProcessDamage(punchDamage);
                }

                if (hit.transform.GetComponentInParent<Enemy_Knockdown>() != null)
                {
                    hit.transform.GetComponentInParent<Enemy_Knockdown>().AddKnockdownCounter();
                }
            }
            //Punchable
            if (hit.rigidbody != null && !hit.transform.CompareTag("FloatingPlatform") && !hit.transform.CompareTag("Environment") && !hit.transform.CompareTag("KillPlayer") && !hit.transform.CompareTag("Player"))
            {
                hit.rigidbody.AddForceAtPosition(fwdDirection * punchPower, hit.point);
            }

            // Environment objects are destroyed in one hit, but only after EmpowerWeapon has run.
            if (hit.transform.gameObject.GetComponentInParent<Environment_Vitals>() != null && canDamageEnvironment)
            {
                hit.transform.gameObject.GetComponentInParent<Environment_Vitals>().EnvironmentDeath();
            }
        }
    }
    void GrabInput()
    {
        // Unlike punching, grabbing has no rate limit.
        if (Input.GetButton("Fire2") && playerMaster.canFire2)
        {
            if (!startGrabbingHasBeenSent)
            {
                startGrabbingHasBeenSent = true;
                playerMaster.CallPlayerFire2InputEvent();
            }
            stopGrabbingHasBeenSent = false;
        }
        else if (Input.GetButtonUp("Fire2") && !stopGrabbingHasBeenSent)
        {
            stopGrabbingHasBeenSent = true;
            startGrabbingHasBeenSent = false;
            playerMaster.CallPlayerNotFire2InputEvent();
        }
    }


    public void OnGrabImpactEvent()
    {
        // Unlike the punch ray, this one starts at the transform's origin, so it reaches 2 units
        // ahead.
        if (Physics.Raycast(myTransform.TransformPoint(0, 0, 0), myTransform.forward, out hit, range))
        {
            if (hit.transform.CompareTag("Throwable"))
            {
                heldObjectScript = hit.transform.GetComponent<ThrowableObject>();
                // The throw damage is passed when the object is grabbed, so a later power change
                // does not affect an object already held.
                heldObjectScript.CallPlayerHoldMe(myHoldingPosition, throwDamage);
                amHoldingObject = true;
                myAnim.SetBool("isHolding", true);
            }
        }
    }

    void OnGrabRelease()
    {
        playerMaster.CallPlayerSpendsEnergyEvent(2);
        // The throw target is a point 20 units ahead of this transform.
        throwDirection = myTransform.position + transform.forward * 20;
        heldObjectScript.CallPlayerThrowMe(throwDirection);
        amHoldingObject = false;
        myAnim.SetBool("isHolding", false);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        CheckForInput();
    }
}
