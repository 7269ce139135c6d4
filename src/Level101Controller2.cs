/*
 * Adds three per-frame rules to level 101: it triggers the lift when player 1 is left of x = 56.4
 * while the lift sits at its maximum height, activates the blind spawner after the first counted
 * kill, and removes the arrow once the bomb box is gone.
 */
using UnityEngine;

public class Level101Controller2 : MonoBehaviour 
{
    [SerializeField]
    Lift lift;
    [SerializeField]
    GameObject blindSpawner;
    [SerializeField]
    GameObject bombBox;
    [SerializeField]
    GameObject arrow;
    Transform player1;
    ScorePanel ScorePanel;
    Transform liftTrs;

	void Start () 
    {
        player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
        ScorePanel = GameObject.FindGameObjectWithTag("Panel").GetComponent<ScorePanel>();
        liftTrs = lift.transform;
    }
	void Update () 
    {
        LiftFix();
        Blind();
        Arrow();
	}
    void LiftFix()
    {
        if (player1.position.x < 56.4f)
        {
            // This is an exact float comparison, so it fires only when the lift's local y equals
            // maxDistance.
            if (lift.maxDistance == liftTrs.localPosition.y)
            {
                lift.Use();
            }
        }
    }
    void Blind()
    {
        if (ScorePanel.scoreKills > 0 && !blindSpawner.activeSelf)
        {
            blindSpawner.SetActive(true);
        }
    }
    void Arrow()
    {
        // Unity's null check is also true for a destroyed object. Checking that the arrow is not
        // null keeps Destroy from being called again after it is gone.
        if (bombBox == null && arrow != null)
            Destroy(arrow);
    }
}
