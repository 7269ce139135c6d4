/*
 * Drives a gun tower that rises and fires at player 1 only while four checks hold: player 1 is
 * between the vertical limits, in front of the muzzle point, within workDistance horizontally, and
 * in a clear line of sight. The up flag is the central state: the StartShooting coroutine sets it,
 * and the Update loop clears it and stops the TowerGun when any check fails. Update also mirrors
 * up into the animator's Dist bool, with sounds. Hurt lowers HP, and Update calls Death once when
 * HP reaches zero, which adds one to the score panel's kill count.
 */
using UnityEngine;
using System.Collections;

public class Tower : MonoBehaviour 
{
    public bool left;
    [HideInInspector]
    public bool dead;
    [SerializeField]
    float topLimit;
    [SerializeField]
    float bottomLimit;
    [SerializeField]
    float workDistance = 3.5f;
    [SerializeField]
    Transform point;
    [SerializeField]
    AudioClip towerUp;
    [SerializeField]
    AudioClip towerDown;
    [SerializeField]
    AudioClip towerDead;
    [SerializeField]
    bool forceClear;
    bool up;
    Panel Panel;
    Transform myTransform;
    Transform player1;
    TowerGun TowerGun;
    Animator Animator;
    ScorePanel ScorePanel;
    Vector3 lookPos;
    float angle;
    float distance;
    /// <summary>
    /// Hurt never lowers this below 0. Death fires once, when it reaches 0 while the tower is not
    /// dead.
    /// </summary>
    public int HP = 3;

    void Start () 
    {
        myTransform = transform;
        Panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
        TowerGun = GetComponentInChildren<TowerGun>();
        Animator = GetComponentInChildren<Animator>();
        ScorePanel = GameObject.FindGameObjectWithTag("Panel").GetComponent<ScorePanel>();
        player1 = Panel.player1.transform;
        if (left)
        {
            // A 180-degree turn around y makes the rotation quaternion's y component 1, which is
            // the value InFront tests for left-facing towers.
            myTransform.rotation = Quaternion.Euler(0, 180, 0);
            GetComponentInChildren<EnemyHealthBar>().Flip();
        }
    }
	void Update () 
    {
        if (!dead)
        {
            // Only horizontal distance is used here; height is handled separately by
            // VerticalLimits.
            distance = Mathf.Abs(player1.position.x - myTransform.position.x);
            if (!up)
            {
                // StartShooting sets up before its first yield, so the next frame takes the else
                // branch and the coroutine is not started again.
                if (VerticalLimits() && InFront() && Distance() && Clear())
                {
                    StartCoroutine(StartShooting());
                }
            }
            else
            {
                if (!InFront() || !Clear() || !Distance() || !VerticalLimits())
                {
                    up = false;
                    TowerGun.StopShooting();
                }
            }
            // Comparing up with the animator state plays the up or down sound only once per
            // change.
            if (up && !Animator.GetBool("Dist"))
            {
                Animator.SetBool("Dist", true);
                AudioSource.PlayClipAtPoint(towerUp, myTransform.position);
            }
            else if (!up && Animator.GetBool("Dist"))
            {
                Animator.SetBool("Dist", false);
                AudioSource.PlayClipAtPoint(towerDown, myTransform.position);
            }
        }
        if (HP <= 0 && !dead)
        {
            Death();
        }
    }

    IEnumerator StartShooting() 
    {
        up = true;
        yield return new WaitForSeconds(0.75f);
        // up is checked again after the 0.75 s rise, so a target lost during the rise does not
        // start the gun.
        if (up)
            TowerGun.StartShooting();
    }
    bool VerticalLimits()
    {
        return bottomLimit < player1.position.y && player1.position.y < topLimit;
    }
    bool InFront()
    {
        if ((myTransform.localRotation.y == 0 && point.position.x < player1.position.x) ||
           (myTransform.localRotation.y == 1 && point.position.x > player1.position.x))
        {
            return true;
        }
        return false;
    }
    bool Distance()
    {
        return distance < workDistance;
    }
    bool Clear()
    {
        // This is true when no Ground-layer collider lies between the muzzle point and player 1.
        // forceClear skips the test.
        if (!forceClear)
            return !Physics2D.Linecast(point.position, player1.position, 1 << LayerMask.NameToLayer("Ground"));
        else
            return true;
    }
    public void Hurt()
    {
        if (HP > 0)
        {
            HP--;
        }
    }
    void Death()
    {
        dead = true;
        TowerGun.StopShooting();
        Animator.SetTrigger("Dead");
        if (GetComponentInChildren<ParticleSystem>() != null)
            GetComponentInChildren<ParticleSystem>().Stop();
        AudioSource.PlayClipAtPoint(towerDead, myTransform.position);
        ScorePanel.scoreKills += 1;
    }
}
