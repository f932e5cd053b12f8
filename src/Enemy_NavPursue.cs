/*
 * Steers the nav agent toward the master's target every 0.1 to 0.2 seconds and alternates between
 * walking and running on randomly sized timers. Each time it re-paths, it raises the matching
 * master event and sets the agent's speed. Reaching the destination forces a return to walking,
 * and death switches off both the agent and this component.
 */
using UnityEngine;

public class Enemy_NavPursue : MonoBehaviour {
	
	private Enemy_Master enemy_Master;
	private UnityEngine.AI.NavMeshAgent navMeshAgent;
	
	private float checkRate;
	private float nextCheck;
	private bool isRunning;
	
	private float runRate;
	private float walkRate;
	
	private float runTimer;
	private float walkTimer;
	
	//finds and sets up the references for the class
	private void SetInitialReferences () {
		enemy_Master = GetComponent<Enemy_Master>();
		if(GetComponent<UnityEngine.AI.NavMeshAgent>() != null) {
			navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		}
		
		// These are randomized per enemy on each enable, so groups re-path at staggered moments
		// and change gait at different times. Walking lasts 5 to 10 seconds and running 2 to 5.
		checkRate = Random.Range(0.1f, 0.2f);
		runRate = Random.Range(2.0f, 5.0f);
		walkRate = Random.Range(5.0f, 10.0f);
	}
	
	private void OnEnable () {
		SetInitialReferences();
		enemy_Master.EnemyDeathEvent += DisableThis;
		enemy_Master.EnemyReachedNavTargetEvent += ForceToWalkOnDestinationReached;
	}
	
	private void OnDisable () {
		enemy_Master.EnemyDeathEvent -= DisableThis;
		enemy_Master.EnemyReachedNavTargetEvent -= ForceToWalkOnDestinationReached;
	}

	//this piece of code continuously updates the destination set for the nav agent
	private void Update () {
		// nextCheck starts at 0, so the first check happens on the first frame. Path updates are
		// skipped while the enemy is downed.
		if(Time.time > nextCheck) {
			nextCheck = Time.time + checkRate;
			if(enemy_Master.isDowned == false) {
				AttemptToChaseTarget();
			}
		}
		//walk for a random time, then switch to running
		if(isRunning == false) {
			// Both blocks run in the same frame, so the frame that switches into running also
			// starts the run timer. With walkRate at 6, the enemy walks for about 6 seconds and
			// then runs for runRate before walking resumes.
			if(walkTimer <= walkRate) {
				walkTimer += Time.deltaTime;
			} else {
				walkTimer = 0.0f;
				isRunning = true;
			}
		}
		//run for a random time, then switch back to walking
		if(isRunning == true) {
			if(runTimer <= runRate) {
				runTimer += Time.deltaTime;
			} else {
				runTimer = 0.0f;
				isRunning = false;
			}
		}
	}
	
	// sets the destination on the nav agent and calls the events that make the enemy be set on his route and call the walk event to set his
	// walking animation remaining set in place. This also sets the isOnRoute flag that is checked by other scripts
	private void AttemptToChaseTarget () {
		if(enemy_Master.myTarget != null && navMeshAgent != null && enemy_Master.isNavPaused == false) {
			navMeshAgent.SetDestination(enemy_Master.myTarget.position);
			// Movement events fire only while the agent is farther away than its stopping
			// distance. Because this runs on every check, the walk or run event is raised again
			// several times a second while on route. isOnRoute is set here but not cleared in this
			// class.
			if(navMeshAgent.remainingDistance > navMeshAgent.stoppingDistance) {
				if(isRunning == false) {
					enemy_Master.CallEnemyBeginWalkEvent();
					navMeshAgent.speed = enemy_Master.walkSpeed;
				} else {
					enemy_Master.CallEnemyBeginRunEvent();
					navMeshAgent.speed = enemy_Master.runSpeed;
				}
				enemy_Master.isOnRoute = true;
			}
		}
	}
	
	//this function is subscribed to an event and it will force the enemy to walk when his destination is reached
	//it is also called from an animation parameter
	private void ForceToWalkOnDestinationReached () {
		// walkTimer was zeroed when running began, so a forced walk lasts a full walkRate.
		if(isRunning == true) {
			isRunning = false;
			runTimer = 0.0f;
			navMeshAgent.speed = enemy_Master.walkSpeed;
		}
	}
	
	//this function is subscribed to the event were an enemy dies and it simply disables the nav agents and this class's functionality
	private void DisableThis () {
		if(navMeshAgent != null) {
			navMeshAgent.enabled = false;
		}
		enabled = false;
	}
}
