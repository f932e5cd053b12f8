/*
 * Spawns a batch of objects once when the player comes within a set distance. Update polls the
 * distance at a randomized interval. On the first hit, SpawnObject instantiates numberToSpawn
 * copies scattered around the spawner. After that the spawner stays off and its particle effect
 * stops until TurnBackOnAfterPlayerRespawn sets it up again.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	
	public GameObject gameEventObject;
	private GameEvent_Master gameEventMaster;
	private ParticleSystem myParticleSystem;
	public GameObject objectToSpawn;

	public GameObject playerObject;
	
	public int numberToSpawn;

	public float proximity;

	private float checkRate;
	private float nextCheck;

	private Transform myTransform;
	private Transform playerTransform;

	private Vector3 spawnPosition;

	private bool shouldISpawn;
	
	//
	//-----Set Initial References-----
	//
	private void SetInitialReferences()
	{
		myTransform = transform;
		gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
		myParticleSystem = GetComponent<ParticleSystem>();
		// Each spawner draws its own interval between 0.8 and 1.2 seconds, so many spawners spread
		// their distance checks over different frames.
		checkRate = Random.Range(0.8f,1.2f);

		playerObject = GameObject.FindGameObjectWithTag("Player");
		playerTransform = playerObject.transform;

		shouldISpawn = true;
	}
	
	//
	//-----Events-----
	//
	#region Events
	private void OnEnable()
	{
		SetInitialReferences();
		gameEventMaster.PlayerRespawnEvent += TurnBackOnAfterPlayerRespawn;
	}
	private void OnDisable()
	{
		gameEventMaster.PlayerRespawnEvent -= TurnBackOnAfterPlayerRespawn;
	}
	#endregion

	private void Update()
	{
		CheckDistance();
	}

	private void CheckDistance()
	{
		if(shouldISpawn == true)
		{
			if(Time.time > nextCheck)
			{
				nextCheck = Time.time + checkRate;

				if(Vector3.Distance(myTransform.position, playerTransform.position) < proximity)
				{
					SpawnObject();
					// Clearing the flag makes every later CheckDistance return at once, so each
					// arming spawns only one batch.
					shouldISpawn = false;
					myParticleSystem.Stop();
				}
			}
		}
	}

	private void SpawnObject()
	{
		for(var i = 0; i < numberToSpawn; i++)
		{
			// Random.insideUnitSphere has length at most 1, so each copy lands within 5 units of
			// the spawner in any direction, including above or below it.
			spawnPosition = myTransform.position + Random.insideUnitSphere * 5;

			Instantiate(objectToSpawn, spawnPosition, myTransform.rotation);
		}		
	}

	private void TurnBackOnAfterPlayerRespawn()
	{
		shouldISpawn = true;
		myParticleSystem.Play();
	}
}
