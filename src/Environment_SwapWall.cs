/*
 * Swaps a solid-looking wall for a set of separate pieces when the environment death event fires,
 * and swaps back when the player respawns. It subscribes on enable and unsubscribes on disable, so
 * the swap only happens while this component is active.
 */
using UnityEngine;

public class Environment_SwapWall : MonoBehaviour {
	
	public GameObject grapicalWall;
	public GameObject[] rigidbodyWall;
	private Vector3[] rigidbodyWallPositions;

	private int maxHealth;
	private int curHealth;

	public GameObject gameEventObject;
	private GameEvent_Master gameEventMaster;
	
	private Environment_Master enviroMaster;
	
	//
	//-----Set Initial References-----
	//
	private void SetInitialReferences()
	{
		curHealth = 10;
		maxHealth = curHealth;
		enviroMaster = GetComponent<Environment_Master>();
		// gameEventObject must be assigned in the Inspector before enabling, since OnEnable
		// subscribes through it straight away.
		gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
	}
	
	//
	//-----Events-----
	//
	#region Events
	private void OnEnable()
	{
		SetInitialReferences();
		enviroMaster.EnvironmentDeathEvent += ReplaceGrapicalWall;
		gameEventMaster.PlayerRespawnEvent += ResetWall;
	}
	private void OnDisable()
	{
		enviroMaster.EnvironmentDeathEvent -= ReplaceGrapicalWall;
		gameEventMaster.PlayerRespawnEvent -= ResetWall;
	}
	
	private void ReplaceGrapicalWall()
	{
		grapicalWall.SetActive(false);
		foreach(GameObject go in rigidbodyWall)
		{
			go.SetActive(true);
		}
	}

	private void ResetWall()
	{
		grapicalWall.SetActive(true);
		for(int i = 0; i < rigidbodyWall.Length; i++)
		{
			GameObject go = rigidbodyWall[i];
			go.transform.localPosition = rigidbodyWallPositions[i];
			// Each piece goes back to where it stood at start, gets a fixed rotation of -90 degrees
			// about X and is then hidden, ready for the next swap.
			go.transform.localEulerAngles = new Vector3 (-90f, 0f, 0f);
			go.SetActive(false);
		}
	}
	#endregion
	
	//
	//-----Public Methods-----
	//
	#region Public Methods
	private void Start () {
		rigidbodyWallPositions = new Vector3[rigidbodyWall.Length];
		for(int i = 0; i < rigidbodyWall.Length; i++)
		{
			rigidbodyWallPositions[i] = rigidbodyWall[i].transform.localPosition;
		}
	}
	
	private void Update () {
		
	}
	#endregion
}
