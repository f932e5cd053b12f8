/*
 * Sits on the enemy's hit body, below the Enemy_Master, and takes the damage that shots and punches
 * deal to it. The damage goes on to the master while the master allows it: the master lowers
 * canBeDamaged after each deduction and raises it again a quarter second later.
 */
using UnityEngine;

public class Enemy_TakeDamage : MonoBehaviour {
	
	private Enemy_Master enemyMaster;
	
	private void SetInitialReferences () {
		enemyMaster = GetComponentInParent<Enemy_Master>();
	}
	
	private void OnEnable () {
		SetInitialReferences();
	}
	
	// this function is called by Shoot, Punch and PunchDamage with the damage of the hit
	public void ProcessDamage (int amount) {
		if(enemyMaster.canBeDamaged == true) {
			enemyMaster.CallEnemyDeductHealthEvent(amount);
		}
	}
}
