/*
 * Runs a three-digit TV puzzle, a detonator sequence and a lift override. Use toggles show mode,
 * which displays sprite 5 on the three number displays or else each TV's current number. Stands
 * call CheckNumbers after changing digits; once all three TVs read 5 outside show mode, it latches
 * oneTime and runs the camera action. Use2 sets off a timed chain of explosions and a barricade
 * swap once all four detonator lights are off red. Update calls Use on the lift while it rises or
 * sits at its maximum with player one below it.
 */
using UnityEngine;
using System.Collections;

public class Level108Controller : MonoBehaviour 
{
	[SerializeField]private Lift Lift;
    [SerializeField]private CameraAction CameraAction;
    [SerializeField]private Level108DetonatorLight light1;
    [SerializeField]private Level108DetonatorLight light2;
    [SerializeField]private Level108DetonatorLight light3;
    [SerializeField]private Level108DetonatorLight light4;
    [SerializeField]private Tv tv1;
    [SerializeField]private Tv tv2;
    [SerializeField]private Tv tv3;
    [SerializeField]private SpriteRenderer numberSprite1;
    [SerializeField]private SpriteRenderer numberSprite2;
    [SerializeField]private SpriteRenderer numberSprite3;
    [SerializeField]private SpriteRenderer[] Numbers;
    [SerializeField]private GameObject barricadeNew;
    [SerializeField]private GameObject barricadeOld;
    [SerializeField]private GameObject bombExplosion;
    [SerializeField]private GameObject bombCircle;
    [SerializeField]private AudioClip boom;
    [SerializeField]private Vector3[] BoomPos;
    [HideInInspector]public bool showMode;
    /// <summary>
    /// Once true, stands stop editing digits and toggle detonator lights instead.
    /// </summary>
    [HideInInspector]public bool oneTime;
    [HideInInspector]public bool oneTime2;
    Transform LiftTrs;
    Transform player1;
    PlayerHealth PlayerHealth;
    int current1;
    int current2;
    int current3;
    /// <summary>
    /// Index into BoomPos, advanced by each Explosion; four calls need at least four entries.
    /// </summary>
    int i;
	Panel Panel;
    void Start()
	{
		Panel = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>();
        LiftTrs = Lift.transform;
        player1 = Panel.player1.transform;
        PlayerHealth = player1.GetComponent<PlayerHealth>();
    }
    void Update()
    {
        // Reads as (moving and rising) or at max. The active player must also be below y -17, the
        // lift above local -8.5, and player one below the lift and alive. Lift.Use can fire on
        // consecutive frames while all of this holds.
        if (Lift.liftMoving && Lift.direction > 0 || LiftTrs.localPosition.y == Lift.maxDistance)
        { 
            if (Panel.activePlayerTransform.position.y < -17f)
            {
                if (Lift.transform.localPosition.y > -8.5)
                {
                    if (player1.position.y < LiftTrs.position.y && PlayerHealth.health > 0)
                    {
                        Lift.Use();
                    }
                }
            }
        }
    }
    public void Use()
    {
        // Every press blinks the displays, but show mode toggles only before the puzzle is solved.
        StartCoroutine(Blink());
        if (!oneTime)
        {
            showMode = !showMode;
            if (showMode)
            {
                // Sprite 5 is shown regardless of the TVs' values; the else branch indexes Sprites
                // by number, which stands keep within 0 to 9.
                numberSprite1.sprite = tv1.Sprites[5];
                numberSprite2.sprite = tv2.Sprites[5];
                numberSprite3.sprite = tv3.Sprites[5];
            }
            else
            {
                numberSprite1.sprite = tv1.Sprites[tv1.number];
                numberSprite2.sprite = tv2.Sprites[tv2.number];
                numberSprite3.sprite = tv3.Sprites[tv3.number];
            }
        }
    }

    public void CheckNumbers()
    {
        if (!oneTime && !showMode && tv1.number == 5 && tv2.number == 5 && tv3.number == 5)
        {
            oneTime = true;
            CameraAction.Use(); 
        }
    }

    /// <summary>
    /// Public so that stands can start it on their own components; it hides all Numbers renderers
    /// for 0.1 s.
    /// </summary>
    public IEnumerator Blink()
    {
        for(int i = 0; i < Numbers.Length; i++)
        {
            Numbers[i].enabled = false;
        }
        yield return new WaitForSeconds(.1f);
        for (int i = 0; i < Numbers.Length; i++)
        {
            Numbers[i].enabled = true;
        }
    }

    public void Use2()
    {
        // All four lights must be off red; oneTime2 makes the explosion chain run once.
        if (!oneTime2 && !light1.red && !light2.red && !light3.red && !light4.red)
        {
            oneTime2 = true;
            Boom();
        }
    }
    /// <summary>
    /// Explosions go off at 0.6, 0.8, 1.0 and 1.1 s, and the barricade swaps at 1.05 s, between the
    /// third and fourth.
    /// </summary>
    void Boom()
    {
        Invoke("Explosion", .6f);
        Invoke("Explosion", .8f);
        Invoke("Explosion", 1f);
        Invoke("ChangeBarricade", 1.05f);
        Invoke("Explosion", 1.1f);
    }
    void ChangeBarricade()
    {
        barricadeNew.SetActive(false);
        barricadeOld.SetActive(true);
    }
    void Explosion()
    {
        // Each call uses BoomPos[i] and then increments i, so the fourth call uses BoomPos[3].
        Instantiate(bombExplosion, BoomPos[i], Quaternion.identity);
        Instantiate(bombCircle, BoomPos[i], Quaternion.identity);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>().Shake(new Vector2(0, -0.2f), 0.12f, false);
        AudioSource.PlayClipAtPoint(boom, BoomPos[i]);
        i += 1;
    }
}
