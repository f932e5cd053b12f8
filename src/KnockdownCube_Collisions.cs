/*
 * Drives dust particles and knockdown counts for a cube with trigger colliders. Entering an
 * Environment trigger marks the parent's Enemy_Knockdown as touching and starts the dust and a
 * half-second speed check, and leaving the trigger clears both. While checking runs, the dust
 * plays only if the rigidbody speed is at least 0.5. Once the dust stops, the checks end until the
 * next contact with the environment. Touching an Enemy-tagged collider adds to that enemy's
 * knockdown counter.
 */
using UnityEngine;

public class KnockdownCube_Collisions : MonoBehaviour {
    public GameObject parentObject;
    ParticleSystem myDustParticles;
    Enemy_Knockdown enemyKnockdown;
    Rigidbody myRigidbody;

    bool haveDustParticlesBeenCalled;
    bool shouldBeCheckingTimer;
    float checkRate = 0.5f;
    float checkTimer;

    void SetInitialReferences() {
        // parentObject must be set before this component is enabled, because its Enemy_Knockdown
        // is read here.
        enemyKnockdown = parentObject.GetComponent<Enemy_Knockdown>();
        myDustParticles = GetComponentInChildren<ParticleSystem>();
        myRigidbody = GetComponent<Rigidbody>();
    }

    void OnEnable() {
        SetInitialReferences();
    }

    void OnDisable() {

    }

    void Update() {
        if (shouldBeCheckingTimer) {
            checkTimer += Time.deltaTime;

            // CheckRigidbodyVelocity resets checkTimer, so this runs about every 0.5 s.
            if (checkTimer >= checkRate) {
                CheckRigidbodyVelocity();
            }
        }
    }

    void ToggleDustParticles(bool value) {
        if (value) {
            myDustParticles.Play();
            haveDustParticlesBeenCalled = true;

            checkTimer = 0;
            shouldBeCheckingTimer = true;
        } else {
            myDustParticles.Stop();
            haveDustParticlesBeenCalled = false;

            checkTimer = 0;
            // Stopping the dust also ends the periodic check, so Update stops polling the
            // velocity.
            shouldBeCheckingTimer = false;
        }
    }

    void CheckRigidbodyVelocity() {
        checkTimer = 0;

        if (myRigidbody.velocity.magnitude >= 0.5f) {
            if (!haveDustParticlesBeenCalled) {
                ToggleDustParticles(true);
            }
        } else {
            if (haveDustParticlesBeenCalled) {
                ToggleDustParticles(false);
            }
        }
    }

    void OnTriggerEnter(Collider collider) {
        if (collider.transform.CompareTag("Environment")) {
            enemyKnockdown.isTouchingEnvironment = true;

            if (!haveDustParticlesBeenCalled) {
                ToggleDustParticles(true);
            }
        }

        if (collider.transform.CompareTag("Enemy")) {
            // Finds the component on the other collider or its parents, not on this cube's
            // parentObject.
            collider.transform.GetComponentInParent<Enemy_Knockdown>().AddKnockdownCounter();
        }
    }

    void OnTriggerExit(Collider collider) {
        if (collider.transform.CompareTag("Environment")) {
            enemyKnockdown.isTouchingEnvironment = false;

            if (haveDustParticlesBeenCalled) {
                ToggleDustParticles(false);
            }
        }
    }
}
