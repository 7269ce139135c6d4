/*
 * Lowers the table's animation while player 1 is within 3 units horizontally and raises it
 * otherwise, playing the table sound once on each change.
 */
using UnityEngine;

public class DevTable : MonoBehaviour 
{
    [SerializeField]
    AudioClip tableSound;
    Transform myTransform;
    Transform player1Tr;
    Animator tableAnim;

	void Start () 
    {
        myTransform = transform;
        player1Tr = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
        tableAnim = GetComponent<Animator>();
	}

	void Update () 
    {
        TableAnimation();
	}
    void TableAnimation()
    {
        // The bounds are strict: with the table at x = 10, a player at exactly 7 or 13 counts as
        // away.
        if (player1Tr.position.x > myTransform.position.x - 3f && player1Tr.position.x < myTransform.position.x + 3f)
        {
            // Checking the current bool first makes the sound play only on a state change, not
            // every frame.
            if (tableAnim.GetBool("Up"))
            {
                tableAnim.SetBool("Up", false);
                AudioSource.PlayClipAtPoint(tableSound, myTransform.position);
            }
        }
        else if (!tableAnim.GetBool("Up"))
        {
            tableAnim.SetBool("Up", true);
            AudioSource.PlayClipAtPoint(tableSound, myTransform.position);
        }
    }
}
