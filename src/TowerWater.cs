/*
 * Hides a tower underwater and raises it after a living player has stayed in this trigger for a
 * while. The tower starts 3 units below its placed height and eases toward the target pos every
 * frame with SmoothDamp. Trigger contact schedules GoUpDetection once, and then GoUp either
 * directly or after a second random wait. GoUp raises the tower and enables its Tower component.
 * Once the tower is dead, it settles deadYOffset below its full height.
 */
using UnityEngine;

public class TowerWater : MonoBehaviour
{
    [SerializeField]
    Transform towerWater;
    Tower Tower;
    float pos;
    float pos0;
    float pos1;
    float pos2;
    float dampTime = 0.2f;
    [SerializeField]
    Vector2 waitTime1 = new Vector2(4f, 8f);
    [SerializeField]
    Vector2 waitTime2 = new Vector2(1f, 3f);
    [SerializeField]
    bool secondWait = true;
    bool oneTime;
    bool goUp;
    Vector3 velocity = Vector3.zero;
    [SerializeField]
    float deadYOffset = 0.7f;

    void Start()
    {
        Tower = towerWater.GetComponent<Tower>();

        pos1 = towerWater.position.y;
        // Example: a tower placed at y = 10 starts at 7, rises to 10, and sinks to 9.3 when dead,
        // with the default offset of 0.7.
        pos0 = pos1 - 3;
        pos2 = pos1 - deadYOffset;
        pos = pos0;
        towerWater.position = new Vector3(towerWater.position.x, pos, towerWater.position.z);
    }
    void Update()
    {
        // The movement takes about dampTime seconds and is capped at 10 units per second, which
        // keeps the rise and fall gradual.
        towerWater.position = Vector3.SmoothDamp(towerWater.position, new Vector3(towerWater.position.x, pos, towerWater.position.z), ref velocity, dampTime, 10f);
        if (Tower.dead && pos != pos2)
            pos = pos2;
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.GetComponent<PlayerHealth>().health > 0)
        {
            // oneTime makes the first wait (4–8 s by default) start only on the first contact from
            // a living player.
            if (!oneTime)
            {
                oneTime = true;
                Invoke("GoUpDetection", Random.Range(waitTime1.x, waitTime1.y));
            }
            // goUp is cleared as soon as GoUp is scheduled, so the second wait is queued once per
            // detection.
            if (secondWait && goUp)
            {
                goUp = false;
                Invoke("GoUp", Random.Range(waitTime2.x, waitTime2.y));
            }
        }
    }
    void GoUpDetection()
    {
        goUp = true;
        if (!secondWait)
            GoUp();
    }
    void GoUp()
    {
        pos = pos1;
        Tower.enabled = true;
    }
}
