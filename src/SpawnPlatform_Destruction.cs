/*
 * Turns a spawn platform into falling debris a fixed delay after the game reports that its spawn
 * point was destroyed. OnDestruction compares the reported transform with the one held by
 * SpawnPlatform_Master and raises that master's DestroyPlatformEvent at once. Update then counts
 * destroyThreshold seconds, hides the intact mesh, and activates and pushes each debris piece with
 * an impulse.
 */
using UnityEngine;

public class SpawnPlatform_Destruction : MonoBehaviour
{
    public GameObject nonDestroyedMesh;
    public GameObject[] destroyedMesh;
    public GameObject destructionParticles;
    Transform myTransform;

    float destroyTimer;
    /// <summary>
    /// Seconds between the matching event and the mesh swap.
    /// </summary>
    float destroyThreshold = 5f;

    SpawnPlatform_Master spawnPlatformMaster;

    /// <summary>
    /// Index into destroyedMesh, advanced by ActualDestruction's loop.
    /// </summary>
    int counter;

    GameEvent_Master gameEventMaster;

    bool isDestroyed;

    void SetInitialReferences()
    {
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
        spawnPlatformMaster = GetComponent<SpawnPlatform_Master>();
        myTransform = GetComponent<Transform>();
    }

    void OnEnable()
    {
        SetInitialReferences();
        gameEventMaster.DestroySpawnPointEvent += OnDestruction;
    }

    void OnDisable()
    {
        gameEventMaster.DestroySpawnPointEvent -= OnDestruction;
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (isDestroyed == true)
        {
            destroyTimer += Time.deltaTime;

            if (destroyTimer >= destroyThreshold)
            {
                ActualDestruction();
                // Clearing the flag stops Update from repeating the swap.
                isDestroyed = false;
            }
        }
        
    }

    void OnDestruction(Transform transformValue)
    {
        // Only the platform whose spawn transform was reported reacts; every other platform
        // ignores the broadcast.
        if (transformValue == spawnPlatformMaster.mySpawnTransform)
        {
           isDestroyed = true;
           spawnPlatformMaster.CallDestroyPlatformEvent();
        }
    }

    void ActualDestruction()
    {
        nonDestroyedMesh.SetActive(false);
        foreach (GameObject g in destroyedMesh)
        {
            destroyedMesh[counter].SetActive(true);
            Transform destroyedTrans = destroyedMesh[counter].transform;
            // The impulse is the vector from the piece to the platform's origin, so its size grows
            // with distance: a piece 2 units away gets an impulse of magnitude 2 pointing inward.
            destroyedMesh[counter].GetComponent<Rigidbody>().AddForce((myTransform.position - destroyedTrans.position), ForceMode.Impulse);
            counter++;
        }
    }
}
