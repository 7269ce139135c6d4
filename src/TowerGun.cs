/*
 * Fires rockets sideways from a tower on a random timer. Start begins a self-repeating Invoke loop
 * in Shot, which runs whether or not the tower is shooting and spawns a rocket only while shooting
 * is true. Tower turns shooting on and off through StartShooting and StopShooting. The direction
 * follows Tower.left: rightward with no rotation, or leftward rotated 180 degrees.
 */
using UnityEngine;

public class TowerGun : MonoBehaviour 
{
    [SerializeField]
    float speed = 15;
    [HideInInspector]
    public bool shooting;
    [SerializeField]
    float shotTimeMin = 0.7f;
    [SerializeField]
    float shotTimeMax = 1.5f;
    float shotTime;
    [SerializeField]
    Rigidbody2D rocket;
    [SerializeField]
    GameObject point;
    Transform pointTransform;
    Animator Animator;
    Tower Tower;
    [SerializeField]
    bool towerWater;

    void Start () 
    {
        pointTransform = point.transform;
        Animator = GetComponentInChildren<Animator>();
        Tower = GetComponent<Tower>();
        Shot();
    }
    public void StartShooting()
    {
        // A dead tower cannot be turned back on here.
        if (!Tower.dead)
            shooting = true;
    }
    public void StopShooting()
    {
        shooting = false;
    }
    void Shot()
    {
        // Because shooting is checked only when the timer fires, the first rocket comes up to one
        // interval after StartShooting.
        if (shooting)
        {
            if (!Tower.left)
            {
                Rigidbody2D instance;
                instance = Instantiate(rocket, pointTransform.position, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                instance.velocity = new Vector2(speed, 0);
            }
            else
            {
                Rigidbody2D instance;
                instance = Instantiate(rocket, pointTransform.position, Quaternion.Euler(new Vector3(0, 0, 180))) as Rigidbody2D;
                instance.velocity = new Vector2(-speed, 0);
            }
            if (!towerWater)
                Animator.SetTrigger("Shot");
            else
                Animator.SetTrigger("ShotFast");
            audio.Play();
        }
        // Each shot is followed by a fresh random delay, between 0.7 and 1.5 s with the defaults,
        // so shots are unevenly spaced.
        shotTime = Random.Range(shotTimeMin, shotTimeMax);
        Invoke("Shot", shotTime);
    }
}
