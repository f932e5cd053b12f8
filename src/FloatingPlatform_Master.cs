/*
 * Provides five parameterless events that announce a platform's current animation direction,
 * keeping the code that moves the platform apart from the code that animates it.
 * FloatingPlatform_Move calls the Call methods and FloatingPlatform_Animator subscribes. Each Call
 * method does nothing when no one has subscribed.
 */
using UnityEngine;

public class FloatingPlatform_Master : MonoBehaviour {
	
	/// <summary>
	/// One signature shared by all five events: subscribers take no arguments and return nothing.
	/// </summary>
	public delegate void GeneralEventHandler();
	
	/// <summary>
	/// Handlers must be removed when their owner is disabled, as FloatingPlatform_Animator does, or
	/// the event keeps a reference to them.
	/// </summary>
	public event GeneralEventHandler AnimateForwardEvent;
	public event GeneralEventHandler AnimateBackwardEvent;
	public event GeneralEventHandler AnimateLeftwardEvent;
	public event GeneralEventHandler AnimateRightwardEvent;
	public event GeneralEventHandler AnimateNeutralEvent;
	
	/// <summary>
	/// Subscribers run in the order they were added, one after another, before this method returns.
	/// </summary>
	public void CallAnimateForwardEvent()
	{
		//any script that is doing "AnimateForwardEvent += MethodName" will repond when CallAnimateForwardEvent() is called
		//if statement determines if any other script actually is subscribed to this event so it doesnt go off into nowhere
		if(AnimateForwardEvent != null)
		{
			//any script that wants this method will trigger
			AnimateForwardEvent();
		}
	}
	public void CallAnimateBackwardEvent()
	{
		//any script that is doing "AnimateBackwardEvent += MethodName" will repond when CallAnimateBackwardEvent() is called
		//if statement determines if any other script actually is subscribed to this event so it doesnt go off into nowhere
		if(AnimateBackwardEvent != null)
		{
			//any script that wants this method will trigger
			AnimateBackwardEvent();
		}
	}
	public void CallAnimateLeftwardEvent()
	{
		//any script that is doing "AnimateLeftwardEvent += MethodName" will repond when CallAnimateLeftwardEvent() is called
		//if statement determines if any other script actually is subscribed to this event so it doesnt go off into nowhere
		if(AnimateLeftwardEvent != null)
		{
			//any script that wants this method will trigger
			AnimateLeftwardEvent();
		}
	}
	public void CallAnimateRightwardEvent()
	{
		//any script that is doing "AnimateRightwardEvent += MethodName" will repond when CallAnimateRightwardEvent() is called
		//if statement determines if any other script actually is subscribed to this event so it doesnt go off into nowhere
		if(AnimateRightwardEvent != null)
		{
			//any script that wants this method will trigger
			AnimateRightwardEvent();
		}
	}
	/// <summary>
	/// Raised when movement stops, so listeners can clear every direction at once.
	/// </summary>
	public void CallAnimateNeutralEvent()
	{
		//any script that is doing "AnimateNeutralEvent += MethodName" will repond when CallAnimateNeutralEvent() is called
		//if statement determines if any other script actually is subscribed to this event so it doesnt go off into nowhere
		if(AnimateNeutralEvent != null)
		{
			//any script that wants this method will trigger
			AnimateNeutralEvent();
		}
	}
}
