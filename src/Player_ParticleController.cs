/*
 * Switches the player's particle system between local and world simulation in response to Fire1
 * input from the Player_Master on this object.
 */
using UnityEngine;

public class Player_ParticleController : MonoBehaviour
{
    //Main component
    public GameObject particleObject;

    //Memory Links
    private Player_Master playerMaster;

    private void SetInitialReferences() {
        playerMaster = GetComponent<Player_Master>();
    }

    private void OnEnable() {
        SetInitialReferences();
        playerMaster.PlayerFire1InputEvent += FollowFingerWhileShooting;
        playerMaster.PlayerNotFire1InputEvent += FollowPathWhileNotShooting;
    }

    private void OnDisable() {
        playerMaster.PlayerFire1InputEvent -= FollowFingerWhileShooting;
        playerMaster.PlayerNotFire1InputEvent -= FollowPathWhileNotShooting;
    }

    private void FollowFingerWhileShooting() {
        var main = particleObject.GetComponent<ParticleSystem>().main;
        // While firing, particles simulate in the emitter's local space and the emitter snaps to
        // its parent's origin, so the particles move with it.
        main.simulationSpace = ParticleSystemSimulationSpace.Local;
        particleObject.transform.localPosition = Vector3.zero;
    }

    private void FollowPathWhileNotShooting() {
        // MainModule is a struct, but it forwards writes to the particle system. In world space,
        // particles already emitted stay where they were spawned.
        var main = particleObject.GetComponent<ParticleSystem>().main;
        main.simulationSpace = ParticleSystemSimulationSpace.World;
    }
}
