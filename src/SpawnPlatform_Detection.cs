/*
 * Polls a sphere around the platform for the player and, on contact, makes this platform's spawn
 * transform the current spawn point through GameEvent_Master. Each platform gets its own random
 * poll interval between 0.8 and 1.2 seconds. The component also publishes its spawn transform to
 * SpawnPlatform_Master, where the other platform components compare against it, and it switches
 * itself off when that master's DestroyPlatformEvent fires.
 */
using UnityEngine;

public class SpawnPlatform_Detection : MonoBehaviour
{
    Transform myTransform;
    public Transform mySpawnTransform;

    public LayerMask playerLayer;

    float detectRadius = 2f;
    float checkRate;
    float nextCheck;

    GameEvent_Master gameEventMaster;
    SpawnPlatform_Master spawnPlatformMaster;

    void SetInitialReferences()
    {
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
        spawnPlatformMaster = GetComponent<SpawnPlatform_Master>();
        myTransform = transform;
        // With a random interval, platforms placed together usually poll on different frames.
        checkRate = UnityEngine.Random.Range(0.8f, 1.2f);
        // Set on each enable; the other components compare their event arguments with this value.
        spawnPlatformMaster.mySpawnTransform = mySpawnTransform;
    }

    void OnEnable()
    {
        SetInitialReferences();
        spawnPlatformMaster.DestroyPlatformEvent += DisableThis;
    }

    void OnDisable()
    {
        spawnPlatformMaster.DestroyPlatformEvent -= DisableThis;
    }

    void Update()
    {
        if (Time.time > nextCheck)
        {
            nextCheck = Time.time + checkRate;

            // Only colliders on playerLayer within 2 units are returned; the tag check below
            // narrows them further.
            Collider[] colliders = Physics.OverlapSphere(myTransform.position, detectRadius, playerLayer);

            if (colliders.Length != 0)
            {
                foreach (Collider c in colliders)
                {
                    if (c.CompareTag("Player"))
                    {
                        // If the player already spawns here, only a log line is written, so
                        // standing on the platform does not raise SetSpawnPointEvent again.
                        if (gameEventMaster.playerSpawnPositionCurrent == mySpawnTransform)
                        {
                            Debug.Log("This is the player's current spawn point");
                        } else
                        {
                            spawnPlatformMaster.hasBeenActivated = true;
                            gameEventMaster.CallSetSpawnPointEvent(spawnPlatformMaster.mySpawnTransform);
                        }

                    }
                }
            }
        }
    }

    void DisableThis()
    {
        // Disabling the component stops Update, so a destroyed platform can no longer become the
        // spawn point; OnDisable then drops the subscription.
        this.enabled = false;
    }
}
