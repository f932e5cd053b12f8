/*
 * Drives the Animator from the enemy's master events. Walking, running, idle, striking, being
 * struck and being knocked down each map to Animator parameters, and death switches both the
 * Animator and this component off. Handlers are attached in OnEnable and detached in OnDisable, so
 * switching this component off on death also drops every subscription. Two public methods are
 * called by animation events on the get-up clip and hand control back through the master, which
 * repositions the enemy and then ends its knockdown physics.
 */
using UnityEngine;

public class Enemy_Animation : MonoBehaviour {
	
	// these get set in the SetInitialReferences function
	private Enemy_Master enemyMaster;
	private Animator myAnimator;
	
	/// <summary>
	/// The Animator is optional. When it is absent, myAnimator stays null and every handler below
	/// does nothing, because each one checks for it first.
	/// </summary>
	private void SetInitialReferences() {
		enemyMaster = GetComponent<Enemy_Master>();
		if(GetComponent<Animator>() != null) {
			myAnimator = GetComponent<Animator>();
		}
	}
	
	private void OnEnable () {
		// References must be resolved before subscribing, because enemyMaster is dereferenced on
		// the next line and needs an Enemy_Master on the same object.
		SetInitialReferences();
		enemyMaster.EnemyDeathEvent += DisableAnimator;
		enemyMaster.EnemyBeginWalkEvent += SetAnimationToWalk;
		enemyMaster.EnemyBeginRunEvent += SetAnimationToRun;
		enemyMaster.EnemyReachedNavTargetEvent += SetAnimationToIdle;
		enemyMaster.EnemyAttackEvent += SetAnimationToAttack;
		enemyMaster.EnemyEndAttackEvent += EndAttackingAnimation;
		enemyMaster.EnemyDeductHealthEvent += SetAnimationToStruck;
		enemyMaster.EnemyKnockdownEvent += SetAnimationToKnockdown;
	}
	
	private void OnDisable () {
		enemyMaster.EnemyDeathEvent -= DisableAnimator;
		enemyMaster.EnemyBeginWalkEvent -= SetAnimationToWalk;
		enemyMaster.EnemyBeginRunEvent -= SetAnimationToRun;
		enemyMaster.EnemyReachedNavTargetEvent -= SetAnimationToIdle;
		enemyMaster.EnemyAttackEvent -= SetAnimationToAttack;
		enemyMaster.EnemyEndAttackEvent -= EndAttackingAnimation;
		enemyMaster.EnemyDeductHealthEvent -= SetAnimationToStruck;
		enemyMaster.EnemyKnockdownEvent -= SetAnimationToKnockdown;
	}
	
	// this function is subscribed to an event and can be called returning the enemy to a walking animation.
	// it is called from the Enemy_Master script
	private void SetAnimationToWalk() {
		// Walking and running are kept mutually exclusive: each setter raises its own bool and
		// clears the other, so the controller never sees both true.
		if(myAnimator != null && myAnimator.enabled == true) {
			myAnimator.SetBool("isWalking", true);
			myAnimator.SetBool("isRunning", false);
		}
	}
	
	// this function is subscribed to an event and can be called causing the enemy to return to idle mode
	// it is also called from the parameter in the animator to kill the other references of the sequence
	// walking to running at the end of a run
	private void SetAnimationToIdle() {
		// Idle has no parameter of its own. It is simply both movement bools being false.
		if(myAnimator != null && myAnimator.enabled == true) {
			myAnimator.SetBool("isWalking", false);
			myAnimator.SetBool("isRunning", false);
		}
	}
	
		// this function is subscribed to an event and can be called returning the enemy to running animation
	// it is called from the parameter in the animator
	private void SetAnimationToRun() {
		if(myAnimator != null && myAnimator.enabled == true) {
			myAnimator.SetBool("isRunning", true);
			myAnimator.SetBool("isWalking", false);
		}
	}
	
	// this function is subscribed to an event and can be called triggering the striking animation
	// it is called from the Enemy_Master script
	private void SetAnimationToAttack() {
		if(myAnimator != null && myAnimator.enabled == true) {
			myAnimator.SetBool("isStriking", true);
		}
	}
	
	// this function is subscribed to an event and can be called ending the striking animation
	private void EndAttackingAnimation() {
		if(myAnimator != null && myAnimator.enabled == true) {
			myAnimator.SetBool("isStriking", false);
		}
	}
	
	// this function is subscribed to the deduct health event and triggers the struck animation
	private void SetAnimationToStruck(int dummy) {
		// The damage amount is ignored, so any deduction fires the trigger, including the one that
		// kills.
		if(myAnimator != null && myAnimator.enabled == true) {
			myAnimator.SetTrigger("wasStruck");
		}
	}
	
	private void SetAnimationToKnockdown() {
		if(myAnimator != null && myAnimator.enabled == true) {
			// This only raises the downed bool. It is cleared in KnockdownAnimationEnd, so the
			// controller stays downed until the get-up clip reports back.
			myAnimator.SetBool("isDowned", true);
		}
	}
	
	// this function is called from within the animation itself. Although it has no references, it is
	// called when the getting up animation is completed
	public void KnockdownAnimationEnd() {
		if(myAnimator != null && myAnimator.enabled == true) {
			// Order matters here. The reset-position event lets Enemy_Knockdown put the enemy back
			// at local zero and clears the master's isDowned before the Animator leaves its downed
			// state.
			enemyMaster.CallEnemyKnockdownResetPositionEvent();
			myAnimator.SetBool("isDowned", false);
		}
	}

	// this function is called from within the animation itself. Although it has no references, it is 
	// called when the animation for getting up is started
	public void GetUpAnimationEnd() {
		if(myAnimator != null && myAnimator.enabled == true) {
			// Through the master this reaches Enemy_Knockdown, which restores navigation and hides
			// the cube. If isTouchingEnvironment is false, it scores and kills the enemy instead.
			enemyMaster.CallEnemyEndKnockdownEffectEvent();
		}
	}
	
	// this function is subscribed to the event that is called on enemy death
	// it is called from the Enemy_Master script
	private void DisableAnimator() {
		if(myAnimator != null) {
			myAnimator.enabled = false;
		}
		// Disabling this component runs OnDisable, which unsubscribes every handler, so no later
		// event can touch the Animator.
		enabled = false;
	}
}
