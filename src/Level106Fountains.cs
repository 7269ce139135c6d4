/*
 * Watches player one and, once they drop below y -15 with x strictly between 2.4 and 9, schedules
 * a one-time show 1.2 seconds later. StartSinging plays the attached audio and fires fountains one
 * to four on an Invoke timeline. It sets the public singingDone flag at 8 seconds and switches to
 * a repeating pattern at 10 seconds. That pattern moves fountains one and two, hides three and
 * four, and loops the small pair and fountain five every 4 seconds through self-scheduling
 * Invokes.
 */
using UnityEngine;
using System.Collections;

public class Level106Fountains : MonoBehaviour 
{   
	[SerializeField]private FountainController FountainController1;	
	[SerializeField]private FountainController FountainController2;	
	[SerializeField]private FountainController FountainController3;	
	[SerializeField]private FountainController FountainController4;	
	[SerializeField]private FountainController FountainController5;	
    /// <summary>
    /// Becomes true 8 seconds after StartSinging and is never reset here.
    /// </summary>
    [HideInInspector]public bool singingDone;

    /// <summary>
    /// Flipped on every SmallFountains call so the two small fountains take turns going first.
    /// </summary>
    bool direction;
    /// <summary>
    /// Latches on entering the trigger zone so StartSinging is scheduled only once.
    /// </summary>
    bool oneTime;
	Transform player1;
	
	void Start()
	{
		player1 = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
	}
	
    void Update()
    {
		if (!oneTime)
		{
	        if (player1.position.y < -15f)
	        {
	            if (player1.position.x > 2.4f)
	            {
	                if (player1.position.x < 9f)
	                {
	                    oneTime = true;
	                    Invoke("StartSinging", 1.2f);
	                }
	            }
			}
        }
    }
	
    void StartSinging()
    {
        audio.Play();
        // Timeline: fountains 1 to 4 half a second apart at 0, 0.5, 1 and 1.5 s, again at 2.5, 3,
        // 3.5 and 4 s, then all four together at 6.3 s.
        F1();
        Invoke("F2", 0.5f);
        Invoke("F3", 1f);
        Invoke("F4", 1.5f);
        Invoke("F1", 2.5f);
        Invoke("F2", 3f);
        Invoke("F3", 3.5f);
        Invoke("F4", 4f); 
        Invoke("F1", 6.3f); 
        Invoke("F2", 6.3f); 
        Invoke("F3", 6.3f); 
        Invoke("F4", 6.3f);
        Invoke("SingingDone", 8f);
        Invoke("StartRegular", 10f);
    }
    void SingingDone()
    {
        singingDone = true;
    }

    void StartRegular()
    {
        FountainController1.transform.position = new Vector3(-4.3f, -17.7f, 0f);
        FountainController2.transform.position = new Vector3(-0.7f, -17.7f, 0f);
        FountainController3.gameObject.SetActive(false);
        FountainController4.gameObject.SetActive(false);
		FountainController1.GetComponent<Sound2D>().workDistance = 2f;  
        FountainController1.GetComponent<Sound2D>().echoDistance = 10;  
        FountainController2.GetComponent<Sound2D>().workDistance = 2f;  
        FountainController2.GetComponent<Sound2D>().echoDistance = 10;
        SmallFountains();
        BigFountain();
    }

    
    void F1()
    {
        FountainController1.StartCoroutine("PlayFountain");
    }
    void F2()
    {
        FountainController2.StartCoroutine("PlayFountain");
    }
    void F3()
    {
        FountainController3.StartCoroutine("PlayFountain");
    }
    void F4()
    {
        FountainController4.StartCoroutine("PlayFountain");
    }
    void SmallFountains()
    {
        // First call: fountain 1 now and fountain 2 one second later; the next call, 4 seconds on,
        // reverses the order.
        if (!direction)
        {
            FountainController1.StartCoroutine("PlayFountain");
            StartCoroutine("SecondSmallFountain", FountainController2);
            
        }
        else
        {
            FountainController2.StartCoroutine("PlayFountain");
            StartCoroutine("SecondSmallFountain", FountainController1);            
        }  
        direction = !direction;
        // Reschedules itself, so the loop repeats every 4 seconds; nothing in this class cancels
        // it.
        Invoke("SmallFountains", 4f);
    }
    /// <summary>
    /// Runs on this component rather than on fc, and delays fc's fountain by one second.
    /// </summary>
    IEnumerator SecondSmallFountain(FountainController fc)
    {
        yield return new WaitForSeconds(1f);
        fc.StartCoroutine("PlayFountain");
    }
    void BigFountain()
    {
        FountainController5.StartCoroutine("PlayFountain");
        // Repeats every 4 seconds, in step with SmallFountains because StartRegular starts both
        // together.
        Invoke("BigFountain", 4f);
    }
}
