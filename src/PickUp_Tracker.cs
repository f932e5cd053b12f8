/*
 * Reactivates every GameObject in collectables each time the respawn event fires on the
 * GameEvent_Master attached to this same GameObject.
 */
using UnityEngine;

public class PickUp_Tracker : MonoBehaviour
{

    public GameObject[] collectables;
    GameEvent_Master gameEventMaster;

    private void SetInitialReferences()
    {
        // This requires GameEvent_Master on this same object, not a lookup by name.
        gameEventMaster = GetComponent<GameEvent_Master>();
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

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnPlayerRespawn()
    {
        foreach (var collectable in collectables)
        {
            collectable.SetActive(true);
        }
    }
}
