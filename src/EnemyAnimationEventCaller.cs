/*
 * Relays an animation event from the enemy model to the Enemy_Master on this object or a parent,
 * so the end of the knockdown clip triggers a position reset.
 */
using UnityEngine;

public class EnemyAnimationEventCaller : MonoBehaviour {
	
	private Enemy_Master enemyMaster;
	
	//
	//-----Set Initial References-----
	//
	private void SetInitialReferences()
	{
		enemyMaster = GetComponentInParent<Enemy_Master>();
	}
	


	//
	//-----Events-----
	//
	#region Events
	private void OnEnable()
	{
		SetInitialReferences();
	}
	private void OnDisable()
	{
		
	}
	
	public void KnockdownAnimationEnd()
	{
		enemyMaster.CallEnemyKnockdownResetPositionEvent();
	}
	
	#endregion
}
