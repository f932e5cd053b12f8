/*
 * Shared hub for the components of one spawn platform. It holds the platform's spawn transform and
 * activation flag and relays events that take no arguments; each Call method raises its event only
 * when it has subscribers.
 */
using UnityEngine;

public class SpawnPlatform_Master : MonoBehaviour
{
    public Transform mySpawnTransform;
    public bool hasBeenActivated;

    public delegate void GeneralEventHandler();
    public event GeneralEventHandler ActivatePlatformEvent;

    public event GeneralEventHandler SetCurrentSpawnPointEvent;

    public event GeneralEventHandler DestroyPlatformEvent;

    public void CallActivatePlatformEvent()
    {
        if (ActivatePlatformEvent != null)
        {
            ActivatePlatformEvent();
        }
    }

    public void CallSetCurrentSpawnPointEvent()
    {
        if (SetCurrentSpawnPointEvent != null)
        {
            SetCurrentSpawnPointEvent();
        }
    }

    public void CallDestroyPlatformEvent()
    {
        if (DestroyPlatformEvent != null)
        {
            DestroyPlatformEvent();
        }
    }
}
