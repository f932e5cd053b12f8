/*
 * Plays clips on this object's legacy Animation component when the game event master reports death
 * and respawn: "Death" on death and "Idle" on respawn.
 */
using UnityEngine;

public class Player_PopHeadOff : MonoBehaviour
{
    //Game Event Master Object
    public GameObject gameEventObject;
    private GameEvent_Master gameEventMaster;

    //Components
    Animation myAnim;

    private void SetInitialReferences() {
        gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
        myAnim = GetComponent<Animation>();
    }

    /// <summary>
    /// gameEventObject must be assigned before enable, because references are resolved and
    /// subscriptions are made here.
    /// </summary>
    private void OnEnable() {
        SetInitialReferences();
        gameEventMaster.PlayerDeathEvent += PopOffHead;
        gameEventMaster.PlayerRespawnEvent += ReAttachHead;
    }

    private void OnDisable() {
        gameEventMaster.PlayerDeathEvent -= PopOffHead;
        gameEventMaster.PlayerRespawnEvent -= ReAttachHead;
    }

    private void PopOffHead() {
        myAnim.Play("Death");
    }

    private void ReAttachHead() {
        myAnim.Play("Idle");
    }
}
