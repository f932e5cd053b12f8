/*
 * Handles player contact with collectables: each object tagged Collectable that the player
 * collides with is deactivated, reported to GameEvent_Master as a gained item, and worth 10
 * points. The maximum is read once in Start from the length of PickUp_Tracker's array, and
 * respawning resets the collected count to zero.
 */
using UnityEngine;

public class PlayerPickUp : MonoBehaviour
{
    int curCollectables, maxCollectables;
    public GameObject gameEventObject;
    private GameEvent_Master gameEventMaster;
    private void SetInitialReferences()
    {
        gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
    }

    private void OnEnable()
    {
        SetInitialReferences();
        gameEventMaster.PlayerRespawnEvent += OnPlayerRespawn;
    }

    private void OnDisable()
    {
        gameEventMaster.PlayerRespawnEvent -= OnPlayerRespawn;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Requires PickUp_Tracker on the game-event object.
        maxCollectables = gameEventObject.GetComponent<PickUp_Tracker>().collectables.Length;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnPlayerDeath()
    {
    }

    void OnPlayerRespawn()
    {
        curCollectables = 0;
    }

    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag=="Collectable")
        {
            // Deactivating the object also deactivates its collider, so the same item cannot be
            // picked up a second time.
            collision.gameObject.SetActive(false);
            Item pickedUpItem = collision.gameObject.GetComponent<Item>();
            gameEventMaster.CallPlayerGainsCollectableEvent(pickedUpItem);
            gameEventMaster.CallPlayerAddScore(10);
        }
    }
}
