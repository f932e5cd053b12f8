/*
 * Keeps the enemy's hit points and lowers them on each health-deduction event. On reaching zero it
 * raises the death event, awards 20 points through the game event master and schedules the
 * object's removal 10 to 19 seconds later. A player respawn removes the enemy at once.
 */
using UnityEngine;

public class Enemy_Health : MonoBehaviour {
	
	public int enemyHealth = 100;
	
	private GameObject gameEventObject;
	private GameEvent_Master gameEventMaster;
	private Enemy_Master enemyMaster;
	
	private void SetInitialReferences () {
		// Needs a scene object named GameEventObject that carries a GameEvent_Master; otherwise
		// the next line throws.
		gameEventObject = GameObject.Find ("GameEventObject");
		gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
		enemyMaster = GetComponent<Enemy_Master>();
	}
	
	private void OnEnable () {
		SetInitialReferences();
		enemyMaster.EnemyDeductHealthEvent += DeductHealth;
		gameEventMaster.PlayerRespawnEvent += DestroyMeOnPlayerRespawn;
	}
	
	private void OnDisable () {
		enemyMaster.EnemyDeductHealthEvent -= DeductHealth;
		gameEventMaster.PlayerRespawnEvent -= DestroyMeOnPlayerRespawn;
	}
	
	// this function is subscribed to an event that is called whenever the enemy loses health, taking an integer
	// as its argument
	private void DeductHealth (int amount) {
		//take off some enemyHealth
		enemyHealth -= amount;
		// The master copy is written before clamping, so it can go negative. For example, 10
		// health hit for 25 leaves curHealth at -15 while enemyHealth becomes 0.
		enemyMaster.curHealth = enemyHealth;
		
		//if the enemy dies
		if(enemyHealth <= 0) {
			enemyHealth = 0;
			enemyMaster.CallEnemyDeathEvent();
			RewardPointsOnDeath();
			//destroy the object
			Destroy(gameObject, Random.Range(10, 20));
		}
	}
	
	private void DestroyMeOnPlayerRespawn () {
		Destroy(gameObject);
	}
	
	private void RewardPointsOnDeath () {
		gameEventMaster.CallPlayerAddScore(20);
	}
}
