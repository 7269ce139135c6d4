/*
 * Stand with fixed offsets for three TVs. Before the puzzle is solved and outside show mode, it
 * adds its offsets to the TVs' digits and asks the controller to check them; in show mode it only
 * blinks the displays. After solving, each Use toggles its detonator light.
 */
using UnityEngine;

public class Level108StandTv : MonoBehaviour 
{
    [SerializeField]private int add1;
    [SerializeField]private int add2;
    [SerializeField]private int add3;
    [SerializeField]private Tv tv1;
    [SerializeField]private Tv tv2;
    [SerializeField]private Tv tv3;
    [SerializeField]private Level108DetonatorLight detLight;
    [SerializeField]private Level108Controller level108Controller;

    public void Use()
    {
        if (!level108Controller.oneTime)
        {
            if (!level108Controller.showMode)
            {
                AddNumber();
            }
            else
            {
                StartCoroutine(level108Controller.Blink());
            }
        }
        else
        {
            StartCoroutine(level108Controller.Blink());
            detLight.Use();
        }
    }

    void AddNumber()
    {
        int num1 = tv1.number + add1;
        // Out-of-range results reset to 0 in both directions: 8 + 3 = 11 gives 0, and 0 - 1 gives
        // 0, not 9.
        if (num1 > 9 || num1 < 0)
        {
            num1 = 0; 
        }
        tv1.Use(num1);
        int num2 = tv2.number + add2;
        if (num2 > 9 || num2 < 0)
        {
            num2 = 0;
        }
        tv2.Use(num2);
        int num3 = tv3.number + add3;
        if (num3 > 9 || num3 < 0)
        {
            num3 = 0;
        }
        tv3.Use(num3);
        // Called after all three TVs are updated, so the check sees the new digits.
        level108Controller.CheckNumbers();
    }
}
