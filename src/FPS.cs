/*
 * Handles first-person player control on a Rigidbody. Each frame it reads the movement and mouse
 * axes, moves and turns the body, pitches the camera, handles jumping and extra gravity, updates
 * cursor lock and then re-tests whether the player is grounded. Walking state, sprint state and
 * stamina costs are shared with Player_Master through its flags and Call methods. The player death
 * event turns off this component and the child Shoot and Punch components.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class FPS : MonoBehaviour {
	
	private float speed = 20f;
	private float jumpHeight = 3f;
	private float gravity = 9.81f;
	private float walkSpeed = 5.5f;
	private float runSpeed = 8.5f;
	private float runTimeThreshold = 0.5f;

    private float distanceToGround;
	private float runTimer;
    
	private float m_MovX;
    private float m_MovY;
	private Vector3 m_moveHorizontal;
	private Vector3 m_movVertical;
	private Vector3 m_velocity;
	private Rigidbody m_Rigid;

	private float m_lookSensitivity = 3f;
	private float m_yRot;
	private float m_xRot;
	private Vector3 m_rotation;
	private Vector3 m_cameraRotation;

	private bool isGrounded;

	private bool m_cursorIsLocked = true;
	private bool walkingEventHasBeenSent;
	private bool notWalkingEventHasBeenSent;
	private bool canJump = true;

	public GameObject gameEventObject;
	private GameEvent_Master gameEventMaster;
	
	private Player_Master playerMaster;
	
	[Header("The Camera the player looks through")]
	public Camera m_Camera;

	 
	//
	//-----Custom Start-----
	//
	#region Start
	private void Start()
	{
		m_Rigid = GetComponent<Rigidbody>();
		// Half the collider's height, so a ray from its centre just reaches the bottom;
		// CheckIfGrounded adds 0.1 to reach slightly below.
		distanceToGround = GetComponent<Collider>().bounds.extents.y;
	}
	#endregion
	
	//
	//-----Set Initial References-----
	//
	#region Set Initial References
	private void SetInitialReferences()
	{
		gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
		playerMaster = GetComponent<Player_Master>();
	}
	#endregion

	//
	//-----Events-----
	//
	#region Events
	private void OnEnable()
	{
		SetInitialReferences();
		gameEventMaster.PlayerDeathEvent += DisableThis;
		playerMaster.PlayerSprintToggleOnEvent += ToggleSprintOnInput;
		playerMaster.PlayerSprintToggleOffEvent += ToggleSprintOffInput;
	}
	private void OnDisable()
	{
		gameEventMaster.PlayerDeathEvent -= DisableThis;
		playerMaster.PlayerSprintToggleOnEvent -= ToggleSprintOnInput;
		playerMaster.PlayerSprintToggleOffEvent -= ToggleSprintOffInput;
	}
	#endregion

	#region My Update
	public void Update()
	{
		m_MovX = Input.GetAxis("Horizontal");
		m_MovY = Input.GetAxis("Vertical");

		m_moveHorizontal = transform.right * m_MovX;
		m_movVertical = transform.forward * m_MovY;

		// Final movement vector:
		// (We need our movement to always be the same speed whether we're moving diagonally or straight)
		m_velocity = (m_moveHorizontal + m_movVertical).normalized * speed;

		if ((m_velocity.x != 0) || (m_velocity.z != 0))
		{
			// The two sent flags make each walking or not-walking event fire once per change, not
			// every frame.
			if(walkingEventHasBeenSent == false)
			{
				notWalkingEventHasBeenSent = false;
				walkingEventHasBeenSent = true;
				playerMaster.CallPlayerWalkingInputEvent();
				playerMaster.isMoving = true;
			}
		}
		else
		{
			if(notWalkingEventHasBeenSent == false)
			{
				walkingEventHasBeenSent = false;
				notWalkingEventHasBeenSent = true;
				playerMaster.CallPlayerNotWalkingInputEvent();
				playerMaster.isMoving = false;
			}

			if(playerMaster.isSprinting == true)
			{
				playerMaster.CallPlayerSprintToggleOffEvent();
				playerMaster.isSprinting = false;
			}
		}

		// Calculate rotation as a 3D vector (turning around)
		m_yRot = Input.GetAxisRaw("Mouse X");
		m_rotation = new Vector3(0,m_yRot,0) * m_lookSensitivity;

		// Calculate camera rotation as a 3D vector (turning around)
		m_xRot = Input.GetAxisRaw("Mouse Y");
		m_cameraRotation = new Vector3(m_xRot, 0, 0) * m_lookSensitivity;

		// Apply movement
		if (m_velocity != Vector3.zero)	// Just so we don't do any work if we're not moving
		{
			m_Rigid.MovePosition(m_Rigid.position + m_velocity * Time.deltaTime);
		}

		// Apply rotation
		if (m_rotation != Vector3.zero)
		{
			m_Rigid.MoveRotation(m_Rigid.rotation * Quaternion.Euler(m_rotation));
		}

		// Apply camera rotation
		if (m_Camera != null)
		{
			// Rotate is relative, so pitch builds up frame by frame; the sign is flipped so that
			// moving the mouse up tilts the camera up.
			m_Camera.transform.Rotate(-m_cameraRotation);
		}

		if(canJump == true)
		{
			if (isGrounded == true && Input.GetButtonDown("Jump") && playerMaster.canJump == true)
			{
				// sqrt(2·h·g) is the launch speed that rises h against gravity g: with h = 3 and g
				// = 9.81 that is sqrt(58.86), about 7.67. Horizontal input is kept at half
				// strength for the jump.
				m_Rigid.velocity = new Vector3(m_velocity.x * 0.5f, CalculateJumpVerticalSpeed(), m_velocity.z * 0.5f);
				playerMaster.CallPlayerSpendsStaminaEvent(1);
				playerMaster.CallPlayerJumpEvent();
			}
		}

		// A downward force of mass times 9.81 every frame, on top of any gravity the Rigidbody
		// applies itself.
		m_Rigid.AddForce(new Vector3(0, -gravity * m_Rigid.mass, 0));

		InternalLockUpdate();
		// Grounding is tested after the jump check, so the jump uses the previous frame's result.
		CheckIfGrounded();
	}

	private void ToggleSprintOnInput()
	{
		if(isGrounded == true)
		{
			speed = runSpeed;
		}
	}
	
	private void ToggleSprintOffInput()
	{
		if(isGrounded == true)
		{
			speed = walkSpeed;
		}
	}

	private void InternalLockUpdate()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			m_cursorIsLocked = false;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			m_cursorIsLocked = true;
		}

		if(m_cursorIsLocked)
		{
			LockCursor();
		}
		else if(!m_cursorIsLocked)
		{
			UnlockCursor();
		}
	}

	/// <summary>
	/// Besides setting isGrounded, this picks speed for the next frame and charges sprint stamina.
	/// While grounded, sprinting and allowed to sprint, runTimer counts up, and each time it passes
	/// runTimeThreshold one stamina point is spent and the timer restarts. Example: at 60 fps the
	/// timer passes 0.5 after 31 frames, so a point is spent about every 32 frames.
	/// </summary>
	private void CheckIfGrounded()
	{
		// add a small amount to the distance "distanceGround"
		//True if hit something (transform, start posion, end length)
		if(Physics.Raycast(transform.position, -Vector3.up, distanceToGround + 0.1f))
		{
			isGrounded = true;

			//SPRINTING CHECKER:
			if(playerMaster.isSprinting == false)
			{
				speed = walkSpeed;

				// When not sprinting, the timer counts back down, so leftover sprint time fades
				// after the sprint ends.
				if(runTimer > 0f)
				{
					runTimer -= Time.deltaTime;
				}
			}
			else if(playerMaster.canSprint == true)
			{
				speed = runSpeed;

				if(runTimer <= runTimeThreshold)
				{
					runTimer += Time.deltaTime;
				}
				else
				{
					runTimer = 0f;
					playerMaster.CallPlayerSpendsStaminaEvent(1);
				}
			}
		}
		else
		{
			isGrounded = false;
			speed = walkSpeed;
		}
	}

	private float CalculateJumpVerticalSpeed ()
	{
		return Mathf.Sqrt(2 * jumpHeight * gravity);	
	}

	private void LockCursor()
	{
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
	}

	/// <summary>
	/// Turning this component off also stops its Update, so the dead player can't move, look or
	/// jump. Shoot and Punch must exist on a child, or the null result throws when it is disabled.
	/// </summary>
	private void DisableThis()
	{
		this.enabled = false;
		GetComponentInChildren<Shoot>().enabled = false;
		GetComponentInChildren<Punch>().enabled = false;
	}

	private void UnlockCursor()
	{
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
	}
	#endregion
}
