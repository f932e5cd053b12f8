/*
 * Acts as the event hub for one environment object: other components on it subscribe to the death
 * and damage events, and the Call methods raise them to every subscriber. Environment_Vitals
 * raises the death event and Environment_SwapWall listens for it, so those two only meet through
 * this class.
 */
using UnityEngine;

public class Environment_Master : MonoBehaviour {
	
	//These two statements allow other classes to "subscribe" to said events
	public event EnvironmentMasterEventHandler EnvironmentDeathEvent;
	public event EnvironmentMasterIntHandler EnvironmentDamageEvent;

	//Delegates (from MSDN): Allows methods of compatible types to be passed as parameters
	public delegate void EnvironmentMasterEventHandler();
	public delegate void EnvironmentMasterIntHandler(int amount);

	//
	//-----Events-----
	//
	#region Events

	public void CallEnvironmentDeathEvent()
	{
		//any script that is doing "EnvironmentDeathEvent += MethodName" will repond when CallEnvironmentDeathEvent() is called
		//if statement determines if any other script actually is subscribed to this event so it doesnt go off into nowhere
		if(EnvironmentDeathEvent != null)
		{
			//any script that wants this method will trigger
			EnvironmentDeathEvent();
		}
	}

	/// <summary>
	/// The amount is passed unchanged to each subscriber; nothing here checks its sign or size.
	/// </summary>
	public void CallEnvironmentDamageEvent(int amount)
	{
		//any script that is doing "EnvironmentDamageEvent += MethodName" will repond when CallEnvironmentDamageEvent() is called
		//if statement determines if any other script actually is subscribed to this event so it doesnt go off into nowhere
		if(EnvironmentDamageEvent != null)
		{
			//any script that wants this method will trigger
			EnvironmentDamageEvent(amount);
		}
	}

	#endregion
}
