/*
 * Counts qualifying hits, and once two land close enough together it throws the enemy onto a
 * physics cube. The enemy is parented under the cube, its nav agent is switched off and the cube
 * is pushed away from the target. Animation events on the get-up clip come back through the
 * master: first they snap the enemy to the cube's origin, then they detach it and re-enable
 * navigation. Timers in Update allow at most one counted hit per quarter second and let the count
 * decay by one every four seconds.
 */
using UnityEngine;

public class Enemy_Knockdown : MonoBehaviour {
	
	public GameObject knockdownCube;
	
	public bool isTouchingEnvironment = true;
	
	private int knockdownCounter;
	private int knockdownThreshold = 2; // # of hits needed to activate the knockdown
	
	private float cooldownThreshold = 4.0f;
	private float cooldownTime;

	private float checkThreshold = 1.0f;
	private float checkTime;

	private float knockdownForce = 30.0f;
	
	private float canKnockdownThreshold = 0.25f;
	private float canKnockdownTimer;
	
	private bool notBeenRepositioned;
	private bool canAddKnockdownCounter;
	
	private Vector3 direction;
	
	private Rigidbody myRigid;
	
	private Enemy_Master enemyMaster;
	private GameEvent_Master gameEventMaster;
	private UnityEngine.AI.NavMeshAgent navMeshAgent;

	private void SetInitialReferences () {
		enemyMaster = GetComponent<Enemy_Master>();
		gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
		navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		myRigid = knockdownCube.GetComponent<Rigidbody>();
	}
	
	private void OnEnable () {
		SetInitialReferences();
		// With isTouchingEnvironment at its default of true, this parks the cube as a disabled
		// child of the enemy. If the flag were false here, the enemy would be scored and killed
		// instead.
		ToggleKnockdownCube(false);
		enemyMaster.EnemyKnockdownResetPositionEvent += SetGetUpPosition;
		enemyMaster.EnemyEndKnockdownEffectEvent += EndKnockdownEffect;
	}
	
	private void OnDisable () {
		enemyMaster.EnemyKnockdownResetPositionEvent -= SetGetUpPosition;
		enemyMaster.EnemyEndKnockdownEffectEvent -= EndKnockdownEffect;
	}
	
	private void Update () {
		// canAddKnockdownCounter starts false, so hits in the first quarter second after enabling
		// are ignored as well.
		if(!canAddKnockdownCounter) {
			canKnockdownTimer += Time.deltaTime;
			if(canKnockdownTimer >= canKnockdownThreshold) {
				canKnockdownTimer = 0.0f;
				canAddKnockdownCounter = true;
			}
		}
		// With one hit counted, four seconds without another hit drops the count back to zero, so
		// two hits must fall within four seconds to cause a knockdown.
		if(knockdownCounter > 0) {
			cooldownTime += Time.deltaTime;
			if(cooldownTime >= cooldownThreshold) {
				RemoveKnockdownCounter();
			}
		}
		if(notBeenRepositioned) {
			checkTime += Time.deltaTime;
			if(checkTime >= checkThreshold) {
				checkTime = 0.0f;
				notBeenRepositioned = false;
			}
		}
	}
	
	private void RemoveKnockdownCounter () {
		knockdownCounter -= 1;
		cooldownTime = 0.0f;
	}
	
	private void Knockdown () {
		// Clearing the counter and cooldown here means the next knockdown needs two fresh hits.
		knockdownCounter = 0;
		cooldownTime = 0.0f;
		ToggleKnockdownCube(true);
		enemyMaster.CallEnemyKnockdownEvent();
		notBeenRepositioned = true;
	}
	
	// this function is subscribed to an event and can be called to end the enemy's knockdown state
	private void EndKnockdownEffect () {
		ToggleKnockdownCube(false);
	}
	
	// this function is used to toggle the knockdown cube
	// it will toggle itself based on value, and it can be called to end the knockdown state
	private void ToggleKnockdownCube (bool value) {
		if(value == true) {
			// The cube is detached before the enemy is parented to it; otherwise each would be the
			// other's ancestor. The nav agent is disabled so that the parenting and the cube's
			// physics decide the enemy's position.
			knockdownCube.transform.SetParent(null);
			knockdownCube.SetActive(true);
			transform.SetParent(knockdownCube.transform);
			navMeshAgent.enabled = false;
			SetKnockdownPosition();
			AddKnockdownForce();
		} else {
			// isTouchingEnvironment is read at get-up time. When it is false, the enemy is not
			// restored but is scored and killed while still parented to the cube.
			if(isTouchingEnvironment == true) {
				navMeshAgent.enabled = true;
				transform.SetParent(null);
				knockdownCube.transform.SetParent(transform);
				knockdownCube.SetActive(false);
			} else {
				gameEventMaster.CallPlayerAddScore(20);
				enemyMaster.CallEnemyDeathEvent();
			}
		}
	}
	
	// this function is used to add force to the knockdown cube based on an initial vector increased by a
	// float variable
	private void AddKnockdownForce () {
		// The push points away from the target. For example, an enemy at (0,0,5) with its target
		// at the origin gives direction (0,0,1) and a force of 30 along z. myTarget must be set
		// when a knockdown happens.
		direction = transform.position - enemyMaster.myTarget.position;
		direction = direction.normalized;
		myRigid.AddForce(direction * knockdownForce);
	}
	
	// position the enemy in place when entering the knockdown state
	private void SetKnockdownPosition () {
		// These values are local to the cube after reparenting, so the enemy sits one unit below
		// the cube's origin with no rotation relative to it.
		transform.localPosition = new Vector3(0.0f, -1.0f, 0.0f);
		transform.localRotation = Quaternion.identity;
	}
	
	// position the enemy in place when ending the knockdown state
	private void SetGetUpPosition () {
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}
	
	// this function is called from the Enemy_Vulnerability script
	// it can increase the counter of times the enemy can be made to go to the knockdown state
	public void AddKnockdownCounter () {
		// A hit counts only while the enemy is alive, after the quarter-second gate has reopened
		// and while the count is below the threshold. For example, hits at 0 s and 0.3 s give 1
		// then 2 and trigger Knockdown, while a second hit at 0.1 s is ignored.
		if(enemyMaster.curHealth > 0 && canAddKnockdownCounter == true && knockdownCounter < knockdownThreshold) {
			knockdownCounter += 1;
			canAddKnockdownCounter = false;
			if(knockdownCounter >= knockdownThreshold) {
				Knockdown();
			}
		}
	}
}
