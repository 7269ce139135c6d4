/*
 * Turns toward the Player-tagged object every frame and fires rockets along its facing. After a 2
 * s start delay, the Shot coroutine waits a random 1–8 s, fires only if the player object is
 * active, and then restarts itself, so the loop runs for as long as this component does.
 */
using UnityEngine;
using System.Collections;

public class WallTower : MonoBehaviour 
{
    float spawnDelay = 2;
    float shotTimeMin = 1;
    float shotTimeMax = 8;
    float speed = 15;
    [SerializeField]
    Rigidbody2D rocket;
    [SerializeField]
    GameObject towerGunPoint;
    Vector3 lookPos;
    float angle;
    Transform myTransform;
    GameObject player;
    Transform playerTransform;
	
	public void Start () 
    {
        myTransform = transform;
	    player = GameObject.FindGameObjectWithTag("Player");
	    playerTransform = player.transform;
        StartCoroutine("StartShot");
	}

	void Update () 
    {
        lookPos = playerTransform.position - myTransform.position;
        // Atan2 gives the angle of the direction to the player. For example, a player straight
        // above gives 90 degrees, so the tower's right axis points up.
        angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg;
        myTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}
    IEnumerator StartShot()
    {
        yield return new WaitForSeconds(spawnDelay);
        StartCoroutine("Shot");
    }
    IEnumerator Shot()
    {
        yield return new WaitForSeconds(Random.Range(shotTimeMin, shotTimeMax));
        if (player.activeSelf)
        {
            Rigidbody2D bulletInstance = Instantiate(rocket, towerGunPoint.transform.position, myTransform.rotation) as Rigidbody2D;
            // Rotating the right vector by the tower's rotation sends the rocket the way the tower
            // faces, at speed 15.
            bulletInstance.velocity = transform.rotation * Vector3.right * speed;
            // The rocket is marked as an enemy rocket.
            bulletInstance.GetComponent<Rocket>().enemy = true;
            audio.Play();
        }
        StartCoroutine("Shot");
    }
}
