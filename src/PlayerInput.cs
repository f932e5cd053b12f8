/*
 * Turns keyboard input into calls on the shared GameEvent_Master and on this player's
 * Player_Master, which other scripts subscribe to. References are fetched in OnEnable before
 * subscribing, so the object in gameEventObject must carry GameEvent_Master and DataInserter, and
 * this object must carry Player_Master. Tab opens or closes the menu by switching the FPS
 * component and the class weapon script, WASD and Left Shift send begin and end events, and number
 * keys pick weapon slots. While the player is dead, Return either respawns at the current spawn
 * point or, if none is left, submits the score through DataInserter.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    public GameObject gameEventObject;
    private GameEvent_Master gameEventMaster;

    private Player_Master playerMaster;

    private DataInserter dataInserter;

    private bool walkingEventHasBeenSent = false, notWalkingEventHasBeenSent = false;
    /// <summary>
    /// Paired latches that let sprint-on be sent once per hold and sprint-off once per release;
    /// whenever one event is sent, the two flags are set to opposite values.
    /// </summary>
    private bool sprintInputHasBeenSent = false, notSprintInputHasBeenSent = false;

    /// <summary>
    /// Counts up by frame time only once shouldSendData is set.
    /// </summary>
    private float dataSendTimer;
    private float dataSendThreshold = 5;
    /// <summary>
    /// Set when the score is submitted; Return then stops doing anything, so a second press cannot
    /// respawn or submit again.
    /// </summary>
    private bool shouldSendData = false;

    void SetInitialReferences()
    {
        gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
        dataInserter = gameEventObject.GetComponent<DataInserter>();
        playerMaster = GetComponent<Player_Master>();
    }

    private void OnEnable()
    {
        SetInitialReferences();

        // The FPS component is switched on only when the game reports it is initialized, not at
        // enable time.
        gameEventMaster.GameInitializedEvent += OnGameStart;
    }

    private void OnDisable()
    {
        gameEventMaster.GameInitializedEvent -= OnGameStart;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnGameStart()
    {
        GetComponent<FPS>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (shouldSendData)
        {
            dataSendTimer += Time.deltaTime;
        }
        // Tab does nothing while the player is dead.
        if (Input.GetKeyDown(KeyCode.Tab) && gameEventMaster.isPlayerAlive)
        {
            // isMenuOn is read before CallPlayerInputMenuToggleEvent runs, so it describes the
            // state being left: true re-enables movement and weapon, false disables them.
            if (gameEventMaster.isMenuOn)
            {
                GetComponent<FPS>().enabled = true;
                // A class other than Caster or Fighter, such as Hunter, has only FPS toggled here.
                switch (playerMaster.playerClass)
                {
                    case "Caster":
                        GetComponentInChildren<Shoot>().enabled = true;
                        break;

                    case "Fighter":
                        GetComponentInChildren<Punch>().enabled = true;
                        break;
                }
            }
            else
            {
                GetComponent<FPS>().enabled = false;
                switch (playerMaster.playerClass)
                {
                    case "Caster":
                        GetComponentInChildren<Shoot>().enabled = false;
                        break;

                    case "Fighter":
                        GetComponentInChildren<Punch>().enabled = false;
                        break;
                }
            }
            gameEventMaster.CallPlayerInputMenuToggleEvent();
        }

        //Movement
        if (Input.GetKeyDown(KeyCode.W))
        {
            gameEventMaster.CallPlayerInputForwardEvent();
        }

        if (Input.GetKeyUp(KeyCode.W))
        {
            gameEventMaster.CallPlayerInputForwardEndEvent();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            gameEventMaster.CallPlayerInputLeftEvent();
        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            gameEventMaster.CallPlayerInputLeftEndEvent();
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            gameEventMaster.CallPlayerInputRightEvent();
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            gameEventMaster.CallPlayerInputRightEndEvent();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            gameEventMaster.CallPlayerInputBackwardEvent();
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            gameEventMaster.CallPlayerInputBackwardEndEvent();
        }
        // GetKey is true every frame Shift is held, so if the player is standing still the sprint
        // request is retried each frame until isMoving turns true.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (!sprintInputHasBeenSent)
            {
                if (playerMaster.isMoving)
                {
                    playerMaster.CallPlayerSprintToggleOnEvent();
                    sprintInputHasBeenSent = true;
                    notSprintInputHasBeenSent = false;
                }
            }
        }
        if(Input.GetKeyUp(KeyCode.LeftShift))
        {
            // The off flag starts false, so the first Shift release sends sprint-off even if
            // sprint-on was never sent.
            if(!notSprintInputHasBeenSent)
            {
                playerMaster.CallPlayerSprintToggleOffEvent();
                sprintInputHasBeenSent = false;
                notSprintInputHasBeenSent = true;
            }
        }

        // Return acts only while the player is dead and before any score submission.
        if(Input.GetKeyDown(KeyCode.Return) && !gameEventMaster.isPlayerAlive && !shouldSendData)
        {
            if(gameEventMaster.playerSpawnPositionCurrent != null)
            {
                gameEventMaster.CallPlayerRespawnEvent();
                // The used spawn point is destroyed through the event, so each spawn point gives
                // one respawn; once none is current, the next Return submits the score.
                gameEventMaster.CallDestroySpawnPointEvent(gameEventMaster.playerSpawnPositionCurrent);

                GetComponent<FPS>().enabled = true;
                switch (playerMaster.playerClass)
                {
                    case "Caster":
                        GetComponentInChildren<Shoot>().enabled = true;
                        break;

                    case "Fighter":
                        GetComponentInChildren<Punch>().enabled = true;
                        break;
                }
            }
            else
            {
                dataInserter.name = gameEventMaster.playerName;
                
                // Class names map to the codes "1", "2" and "3"; an unrecognised class leaves
                // className with whatever value it already held.
                if(gameEventMaster.playerClass == "Fighter")
                {
                    dataInserter.className = "1";
                }
                else if(gameEventMaster.playerClass == "Caster")
                {
                    dataInserter.className = "2";
                }
                else if(gameEventMaster.playerClass == "Hunter")
                {
                    dataInserter.className = "3";
                }
                dataInserter.score = gameEventMaster.playerScore.ToString();
                dataInserter.timeScore = gameEventMaster.playerTime.ToString();
                shouldSendData = true;
                // The coroutine runs on this component, using the four values just copied into the
                // DataInserter fields.
                StartCoroutine(dataInserter.CreateUser(dataInserter.name, dataInserter.className, dataInserter.score, dataInserter.timeScore));
            }
        }

        // Keys 1 to 4 select weapon slots 0 to 3.
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            playerMaster.CallPlayerChangeEquippedWeapon(0);
        }
        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            playerMaster.CallPlayerChangeEquippedWeapon(1);
        }
        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            playerMaster.CallPlayerChangeEquippedWeapon(2);
        }
        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            playerMaster.CallPlayerChangeEquippedWeapon(3);
        }
    }

    /// <summary>
    /// Raises Player_Master's Fire2 animation event, which Punch handles as the grab impact.
    /// </summary>
    public void CallBlastFullChargeEvent()
    {
        playerMaster.CallPlayerFire2AnimationEvent();
    }
}
