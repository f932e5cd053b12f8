/*
 * Calls CallPlayerSetTime about once per elapsed second while the player is in play; game start
 * and respawn begin the count, and death stops it.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {
    // game event references
    GameEvent_Master gameEventMaster;

    // time related variables values
    float gameThreshold = 1;
    float gameTimer;

    bool gameHasStarted;

    void SetInitialReferences() {
        gameEventMaster = GetComponent<GameEvent_Master>();
    }

    void OnEnable() {
        SetInitialReferences();

        gameEventMaster.GameInitializedEvent += BeginGameTimer;
        gameEventMaster.PlayerRespawnEvent += BeginGameTimer;
        gameEventMaster.PlayerDeathEvent += EndGameTimer;
    }

    void OnDisable() {
        gameEventMaster.GameInitializedEvent -= BeginGameTimer;
        gameEventMaster.PlayerRespawnEvent -= BeginGameTimer;
        gameEventMaster.PlayerDeathEvent -= EndGameTimer;
    }

    void FixedUpdate() {
        if (gameHasStarted) {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so at the default 0.02 s
            // about 50 steps pass per tick.
            gameTimer += Time.deltaTime;

            if (gameTimer >= gameThreshold) {
                // Resetting to zero rather than subtracting drops the leftover fraction, and a
                // stopped timer keeps its partial count for the next start.
                gameTimer = 0;
                gameEventMaster.CallPlayerSetTime(1);
            }
        }
    }

    void BeginGameTimer() {
        gameHasStarted = true;
    }

    void EndGameTimer() {
        gameHasStarted = false;
    }
}
