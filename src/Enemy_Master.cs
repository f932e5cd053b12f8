/*
 * Serves as the enemy's event hub and shared state. Sibling components subscribe to its events in
 * OnEnable and raise them through the Call methods, so animation, health, knockdown and pursuit
 * never reference each other directly. It also holds the values they share: the current target,
 * the speeds, health and the downed and on-route flags. Several Call methods change that state
 * only after invoking the handlers, so handlers still see the previous value.
 */
using UnityEngine;

public class Enemy_Master : MonoBehaviour {
	
	public delegate void GeneralEventHandler();
	/// <summary>
	/// Carries the amount of health to remove.
	/// </summary>
	public delegate void HealthEventHandler(int amount);

	public delegate void NavTargetEventHandler(Transform targetTransform);
	
	//these events are subscribed to and allow various actions to take place in the class. They are invoked
	//in various locations with the call functions below based on the particular conditions that should trigger them
	//a particular example is the EnemyDeathEvent that disables all the other actions taking place with these enemies since they should all
	//happen exclusively from eachother
	public event GeneralEventHandler EnemyDeathEvent;
	public event GeneralEventHandler EnemyBeginWalkEvent;
	public event GeneralEventHandler EnemyEndWalkEvent;
	public event GeneralEventHandler EnemyBeginRunEvent;
	public event GeneralEventHandler EnemyEndRunEvent;
	public event GeneralEventHandler EnemyAttackEvent;
	public event GeneralEventHandler EnemyEndAttackEvent;
	public event GeneralEventHandler EnemyLostTargetEvent;
	public event GeneralEventHandler EnemyReachedNavTargetEvent;
	
	public event GeneralEventHandler EnemyKnockdownEvent;
	public event GeneralEventHandler EnemyKnockdownResetPositionEvent;
	public event GeneralEventHandler EnemyEndKnockdownEffectEvent;
	
	public event HealthEventHandler EnemyDeductHealthEvent;
	
	public event NavTargetEventHandler EnemySetNavTargetEvent; 
	
	//public bool to toggle whether or not damage can take place. Sometimes this triggers multiple times 
	//and toggling this will keep the enemy invincible for a fraction of a moment after being struck
	public bool canBeDamaged = true;
	
	//the current transform that the nav agent is set to go for
	 public Transform myTarget;
	
	//bool that checks if the enemy is on route to a nav target, used in other scripts
	 public bool isOnRoute;
	
	//bool that disables the nav agent if true
	 public bool isNavPaused;
	
	//bool that flags whether the enemy is in the knockdown state or not
	 public bool isDowned;
	
	//used by the damage functions. This allows the enemy to always be damagable after a set time from being struck
	private float damageRate = 0.25f;
	/// <summary>
	/// Counts up only while canBeDamaged is false and is reset when it reaches damageRate.
	/// </summary>
	private float damageTimer;
	
	//the seek speed of the enemy
	public float walkSpeed = 12.0f;
	
	//the pursue speed of the enemy
	public float runSpeed = 20.0f;
	
	//the enemy's health
	public int curHealth;
	
	private void Update () {
		// canBeDamaged is lowered by CallEnemyDeductHealthEvent and restored here 0.25 seconds
		// later, which is about 15 frames at 60 frames per second.
		if(canBeDamaged == false) {
			damageTimer += Time.deltaTime;
			if(damageTimer >= damageRate) {
				damageTimer = 0.0f;
				canBeDamaged = true;
			}
		}
	}
	
	// these Call functions all trigger an event if it is not null. They may also do other operations. Each is called from different
	// scripts within the enemy components
	public void CallEnemyDeathEvent () {
		// The null check is needed because invoking an event with no subscribers would throw a
		// NullReferenceException.
		if(EnemyDeathEvent != null) {
			EnemyDeathEvent();
		}
	}
	public void CallEnemyBeginWalkEvent () {
		if(EnemyBeginWalkEvent != null) {
			EnemyBeginWalkEvent();
		}
	}
	public void CallEnemyEndWalkEvent () {
		if(EnemyEndWalkEvent != null) {
			EnemyEndWalkEvent();
		}
	}
	public void CallEnemyBeginRunEvent () {
		if(EnemyBeginRunEvent != null) {
			EnemyBeginRunEvent();
		}
	}
	public void CallEnemyEndRunEvent () {
		if(EnemyEndRunEvent != null) {
			EnemyEndRunEvent();
		}
	}
	public void CallEnemyAttackEvent () {
		if(EnemyAttackEvent != null) {
			EnemyAttackEvent();
		}
	}
	public void CallEnemyEndAttackEvent () {
		if(EnemyEndAttackEvent != null) {
			EnemyEndAttackEvent();
		}
	}
	public void CallEnemyLostTargetEvent () {
		if(EnemyLostTargetEvent != null) {
			EnemyLostTargetEvent();
		}
		// The target is cleared after the handlers run, so they can still read the target being
		// lost.
		myTarget = null;
	}
	public void CallEnemyReachedNavTargetEvent () {
		if(EnemyReachedNavTargetEvent != null) {
			EnemyReachedNavTargetEvent();
		}
	}
	public void CallEnemyKnockdownEvent () {
		if(EnemyKnockdownEvent != null) {
			EnemyKnockdownEvent();
		}
		// Set after the handlers run. Enemy_NavPursue reads isDowned to stop chasing until
		// CallEnemyKnockdownResetPositionEvent clears it.
		isDowned = true;
	}
	public void CallEnemyKnockdownResetPositionEvent () {
		if(EnemyKnockdownResetPositionEvent != null) {
			EnemyKnockdownResetPositionEvent();
		}
		isDowned = false;
	}
	public void CallEnemyEndKnockdownEffectEvent () {
		if(EnemyEndKnockdownEffectEvent != null) {
			EnemyEndKnockdownEffectEvent();
		}
	}
	public void CallEnemyDeductHealthEvent (int amount) {
		if(EnemyDeductHealthEvent != null) {
			EnemyDeductHealthEvent(amount);
		}
		// Every subscriber handles the deduction first, and only then is the flag lowered. This
		// method does not check canBeDamaged itself.
		canBeDamaged = false;
	}
	public void CallEnemySetNavTargetEvent (Transform targetTransform) {
		if(EnemySetNavTargetEvent != null) {
			EnemySetNavTargetEvent(targetTransform);
		}
		// Handlers receive the new target as an argument while myTarget still holds the old one.
		myTarget = targetTransform;
	}
}
