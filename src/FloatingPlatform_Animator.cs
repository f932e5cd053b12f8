/*
 * Mirrors a floating platform's movement in its Animator by listening to the five animation events
 * on FloatingPlatform_Master. Each handler sets exactly one of four direction bools true and the
 * rest false, or all false for neutral, so the controller sees at most one direction at a time.
 */
using UnityEngine;

public class FloatingPlatform_Animator : MonoBehaviour {
	
	private Animator myAnim;

	private FloatingPlatform_Master platformMaster;
	
	//
	//-----Set Initial References-----
	//
	private void SetInitialReferences()
	{
		myAnim = GetComponent<Animator>();
		// Both components must sit on the same GameObject, because OnEnable subscribes to
		// platformMaster right after this lookup.
		platformMaster = GetComponent<FloatingPlatform_Master>();
	}
	
	//
	//-----Events-----
	//
	#region Events
	private void OnEnable()
	{
		SetInitialReferences();
		platformMaster.AnimateForwardEvent += AnimateForward;
		platformMaster.AnimateBackwardEvent += AnimateBackward;
		platformMaster.AnimateLeftwardEvent += AnimateLeftward;
		platformMaster.AnimateRightwardEvent += AnimateRightward;
		platformMaster.AnimateNeutralEvent += AnimateNeutral;
	}
	private void OnDisable()
	{
		platformMaster.AnimateForwardEvent -= AnimateForward;
		platformMaster.AnimateBackwardEvent -= AnimateBackward;
		platformMaster.AnimateLeftwardEvent -= AnimateLeftward;
		platformMaster.AnimateRightwardEvent -= AnimateRightward;
		platformMaster.AnimateNeutralEvent -= AnimateNeutral;
	}
	
	private void AnimateForward()
	{
		myAnim.SetBool("forward", true);
		myAnim.SetBool("backward", false);
		myAnim.SetBool("leftward", false);
		myAnim.SetBool("rightward", false);
	}

	private void AnimateBackward()
	{
		myAnim.SetBool("forward", false);
		myAnim.SetBool("backward", true);
		myAnim.SetBool("leftward", false);
		myAnim.SetBool("rightward", false);
	}

	private void AnimateLeftward()
	{
		myAnim.SetBool("forward", false);
		myAnim.SetBool("backward", false);
		myAnim.SetBool("leftward", true);
		myAnim.SetBool("rightward", false);
	}

	private void AnimateRightward()
	{
		myAnim.SetBool("forward", false);
		myAnim.SetBool("backward", false);
		myAnim.SetBool("leftward", false);
		myAnim.SetBool("rightward", true);
	}

	/// <summary>
	/// Clearing all four bools is the only state with no direction set; FloatingPlatform_Move
	/// raises it when the platform pauses.
	/// </summary>
	private void AnimateNeutral()
	{
		myAnim.SetBool("forward", false);
		myAnim.SetBool("backward", false);
		myAnim.SetBool("leftward", false);
		myAnim.SetBool("rightward", false);
	}

	#endregion
}
