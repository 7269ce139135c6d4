/*
 * Creates a fixed number of inactive Blind copies in Awake and hands them out. ActivateEnemies
 * takes the first inactive copy, activates and configures it, turns it to the requested direction
 * and reports the spawn to the calling BlindSpawner. When every copy is active, the call does
 * nothing.
 */
using UnityEngine;

public class BlindPool : MonoBehaviour {
	[SerializeField]
	private GameObject blind;

	public int amount = 5;

	GameObject[] enemies;
	Blind newBlind;

	void Awake () {
		enemies = new GameObject[amount];
		InstantiateEnemies();
	}

	void InstantiateEnemies () {
		for(int i = 0; i < amount; i++) {
			enemies[i] = Instantiate(blind, transform.position, transform.rotation) as GameObject;

			SpriteRenderer[] allSprites = enemies[i].GetComponentsInChildren<SpriteRenderer>();
			foreach(SpriteRenderer s in allSprites) {
				// Each copy draws in its own band of sorting orders. For example, copy 2 adds 30
				// to every sprite.
				s.sortingOrder += (i + 1)*10;
			}
			ParticleSystem[] allParticles = enemies[i].GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem p in allParticles) {
				// Particles get the same 10 + i*10 offset as the sprites, so they stay in their
				// copy's band.
				p.renderer.sortingOrder = 10 + p.renderer.sortingOrder + i*10;
			}

			enemies[i].SetActive(false);
		}
	}

	public void ActivateEnemies (Vector3 spawnPos, int direction, GameObject blindSpawner, int mode, bool jump) {
		for(int i = 0; i < amount; i++) {
			if(enemies[i].activeSelf == false) {
				enemies[i].SetActive(true);

				newBlind = enemies[i].GetComponent<Blind>();
				newBlind.Activate(spawnPos, mode, jump);				
				if(direction == 0) {
					// Direction 0 means random: the integer Range(1, 3) gives 1 or 2.
					direction = Random.Range(1,3);
				}
				// Direction 1 ends with a positive x scale, which Blind's velocity turns into
				// leftward motion; direction 2 ends negative and moves right.
				if(direction == 1 && newBlind.FacingRight () == false || direction == 2 && newBlind.FacingRight () == true) {
					newBlind.Flip();
					newBlind.GetComponentInChildren<EnemyHealthBar>().Flip();
				}

				// Spawns are counted only when the caller has a BlindSpawner.
				if(blindSpawner.GetComponent<BlindSpawner>() != null) {
					blindSpawner.GetComponent<BlindSpawner>().IncreaseSpawnedAmount();
				}

				// Only one copy is activated per call.
				break;
			}
		}
	}
}
