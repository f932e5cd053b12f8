/*
 * Drives a floating platform back and forth with physics and announces its direction for
 * animation. On enable it fills unset Inspector values with defaults, records the start position
 * and gives the Rigidbody one push. Update checks every half second whether the platform has
 * travelled movementDistance; if so it stops the platform, waits pauseThreshold seconds, flips
 * direction and pushes again from the new spot. Every push and stop is reported through
 * FloatingPlatform_Master.
 */
using UnityEngine;

public class FloatingPlatform_Move : MonoBehaviour {
	
	public string movementMode;
	public float movementSpeed;
	public float movementDistance;
	private float pauseTimer;
	public float pauseThreshold;

	private float nextCheck;
	private float checkRate;

	private Vector3 initialPosition;

	public Vector3 movementDirection;
	private Rigidbody myRigid;

	public bool movesLaterally;
	private bool isOnWayBack;
	private bool isPaused;

	private FloatingPlatform_Master platformMaster;
	
	//
	//-----Set Initial References-----
	//
	private void SetInitialReferences()
	{
		platformMaster = GetComponent<FloatingPlatform_Master>();

		if(movementMode == "")
		{
			movementMode = "PingPong";
		}
		// Zero in a numeric field means it was left unset in the Inspector and gets a default, so
		// a real zero speed, distance or pause can't be configured.
		if(movementSpeed == 0f)
		{
			movementSpeed = 700f;
		}
		if(movementDistance == 0f)
		{
			movementDistance = 7.5f;
		}
		if(pauseThreshold == 0f)
		{
			pauseThreshold = 2f;
		}
		if(movementDirection == Vector3.zero)
		{
			movementDirection = Vector3.forward;
		}

		checkRate = 0.5f;
		initialPosition = transform.position;
		myRigid = GetComponent<Rigidbody>();

		// Each stroke gets a single AddForce call and no further force, so the Rigidbody coasts
		// from there; its drag and friction decide how it reaches the distance check.
		AddMovementForce();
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

	private void Update()
	{
		CheckIfHasCompletedMovement();

		if(isPaused == true)
		{
			pauseTimer += Time.deltaTime;
			if(pauseTimer >= pauseThreshold)
			{
				isOnWayBack = !isOnWayBack;
				movementDirection = -movementDirection;
				// The stop position becomes the new origin, so the return stroke is measured from
				// where the platform halted, not from its first start point; an overshoot in one
				// stroke shifts where the next one ends.
				initialPosition = transform.position;
				pauseTimer = 0f;
				isPaused = false;
				AddMovementForce();
			}
		}
	}

	private void CheckIfHasCompletedMovement()
	{
		if(movementMode != "")
		{
			if(Time.time > nextCheck)
			{
				nextCheck = Time.time + checkRate;

				// Distance is only tested every 0.5 seconds, so the platform can pass
				// movementDistance by up to half a second of travel before it stops.
				if(Vector3.Distance(transform.position, initialPosition) >= movementDistance)
				{
					PauseMovement();
				}
			}
		}
	}

	private void PauseMovement()
	{
		myRigid.velocity = Vector3.zero;
		isPaused = true;

		platformMaster.CallAnimateNeutralEvent();
	}

	private void AddMovementForce()
	{
		myRigid.AddForce(movementDirection * movementSpeed);
		// Only the four axis directions along X and Z match a branch; any other movementDirection
		// still gets the push but raises no animation event. The two if-chains are separate, yet
		// at most one of them can match, since a vector can't equal both a Z axis and an X axis.
		if(isOnWayBack == true)
		{
			if(movementDirection == Vector3.forward && movesLaterally == false)
			{
				platformMaster.CallAnimateForwardEvent();
			}
			else if (movementDirection == Vector3.back && movesLaterally == false)
			{
				platformMaster.CallAnimateBackwardEvent();
			}
			else if(movementDirection == Vector3.forward && movesLaterally == true)
			{
				platformMaster.CallAnimateRightwardEvent();
			}
			else if (movementDirection == Vector3.back && movesLaterally == true)
			{
				platformMaster.CallAnimateLeftwardEvent();
			}
			if(movementDirection == Vector3.right && movesLaterally == false)
			{
				platformMaster.CallAnimateForwardEvent();
			}
			else if (movementDirection == Vector3.left && movesLaterally == false)
			{
				platformMaster.CallAnimateBackwardEvent();
			}
			else if(movementDirection == Vector3.right && movesLaterally == true)
			{
				platformMaster.CallAnimateRightwardEvent();
			}
			else if (movementDirection == Vector3.left && movesLaterally == true)
			{
				platformMaster.CallAnimateLeftwardEvent();
			}
		}
		else
		{
			if(movementDirection == Vector3.forward && movesLaterally == false)
			{
				platformMaster.CallAnimateForwardEvent();
			}
			else if (movementDirection == Vector3.back && movesLaterally == false)
			{
				platformMaster.CallAnimateBackwardEvent();
			}
			else if(movementDirection == Vector3.forward && movesLaterally == true)
			{
				platformMaster.CallAnimateRightwardEvent();
			}
			else if (movementDirection == Vector3.back && movesLaterally == true)
			{
				platformMaster.CallAnimateLeftwardEvent();
			}
			if(movementDirection == Vector3.right && movesLaterally == false)
			{
				platformMaster.CallAnimateForwardEvent();
			}
			else if (movementDirection == Vector3.left && movesLaterally == false)
			{
				platformMaster.CallAnimateBackwardEvent();
			}
			else if(movementDirection == Vector3.right && movesLaterally == true)
			{
				platformMaster.CallAnimateRightwardEvent();
			}
			else if (movementDirection == Vector3.left && movesLaterally == true)
			{
				platformMaster.CallAnimateLeftwardEvent();
			}
		}
	}

	#endregion
}
