/*
 * Tracks a health count for an environment object and raises the death event through
 * Environment_Master once damage brings it to zero or below.
 */
using UnityEngine;

public class Environment_Vitals : MonoBehaviour {
	
	private int curHealth;
	private int maxHealth;

	private Environment_Master enviroMaster;
	
	//
	//-----Set Initial References-----
	//
	private void SetInitialReferences()
	{
		enviroMaster = GetComponent<Environment_Master>();
		curHealth = 10;
		maxHealth = curHealth;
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

	public void EnvironmentDeath()
	{
		enviroMaster.CallEnvironmentDeathEvent();
	}

	public void TakeDamage(int amount){
		curHealth -= amount;
        // Health keeps falling past zero, so each later hit raises the death event again.
        if(curHealth <= 0)
        {
            EnvironmentDeath();
        }
	}

	#endregion
	
	//
	//-----Public Methods-----
	//
	#region Public Methods
	private void Start () {
		
	}
	
	private void Update () {
		
	}
	#endregion
}
