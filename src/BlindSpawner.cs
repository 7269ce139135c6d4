/*
 * Spawns Blind enemies from the pool at its child spawnPos. Spawning starts after a delay, either
 * on Start or the first time the player enters its trigger. The inspector enums are mapped to the
 * integer codes that the pool and Blind expect, where 0 means random. Spawn then repeats at random
 * intervals between timeMin and timeMax until the pool has reported amount spawns.
 */
using UnityEngine;
using System.Collections;

public class BlindSpawner: MonoBehaviour {
	public enum SwitchMode {
		RandomMode,
		Simple,
		Sprinter,
		Bulldozer
	}
	public SwitchMode blindMode = SwitchMode.RandomMode;	
	public enum SwitchDirection {
		RandomDirection,
		Left,
		Right
	}
	public SwitchDirection blindDirection = SwitchDirection.RandomDirection;

	[SerializeField]
	private int amount;
	[SerializeField]
	private float timeMin = 2.0f;
	[SerializeField]
	private float timeMax = 5.0f;
	[SerializeField]
	private float delay;
	[SerializeField]
	private bool jump = true;
	[SerializeField]
	private bool spawnOnStart;
	int mode;
	int direction;
	Vector3 spawnPos;

	/// <summary>
	/// The pool increments this only when it actually activated a copy, so calls made while the
	/// pool is full don't count.
	/// </summary>
	int spawnedAmount;
	float spawnTime;
	bool oneTime;

	BlindPool blindPool;

	void Start () {
		blindPool = GameObject.Find("BlindPool").GetComponent<BlindPool>();
		spawnPos = transform.Find("spawnPos").transform.position;

		switch(blindMode) {
		case SwitchMode.RandomMode:
			mode = 0;
			break;
		case SwitchMode.Simple:
			mode = 1;
			break;
		case SwitchMode.Sprinter:
			mode = 2;
			break;
		case SwitchMode.Bulldozer:
			mode = 3;
			break;
		}

		switch(blindDirection) {
		case SwitchDirection.RandomDirection:
			direction = 0;
			break;
		case SwitchDirection.Left:
			direction = 1;
			break;
		case SwitchDirection.Right:
			direction = 2;
			break;
		}

		if(spawnOnStart == true) {
			StartCoroutine("SpawnDelay");
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		// When spawnOnStart is set, the trigger is ignored; otherwise oneTime lets it start
		// spawning only once.
		if(col.gameObject.tag == "Player" && oneTime == false && spawnOnStart == false) {
			oneTime = true;

			StartCoroutine("SpawnDelay");
		}
	}
	
	IEnumerator SpawnDelay() {
		yield return new WaitForSeconds(delay);
		Spawn ();
	}

	void Spawn () {
		blindPool.ActivateEnemies(spawnPos, direction, gameObject, mode, jump);

		// The count is checked after spawning. With amount 3, the third successful spawn stops the
		// loop; with amount 0, one spawn still happens.
		if(spawnedAmount < amount) {
			spawnTime = Random.Range(timeMin, timeMax);
			Invoke("Spawn", spawnTime);
		}
	}
	
	public void IncreaseSpawnedAmount () {
		spawnedAmount += 1;
	}
}
