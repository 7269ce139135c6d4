/*
 * Places two puppet figures mirrored on either side of centre and spreads them further apart as
 * the screen's aspect ratio grows, repositioning them whenever that ratio changes. Two
 * self-rescheduling Invoke loops give each Animator a random state every 2–5 seconds. Once
 * ShowQuote is called, the quote text fades in.
 */
using UnityEngine;
using UnityEngine.UI;

public class Puppet : MonoBehaviour
{
   
    [SerializeField]
    Transform puppet1Trs;
    [SerializeField]
    Transform puppet2Trs;

    Vector3 puppet1EditorPos = new Vector3 (3.6f, 18, 0);
    Vector3 puppet2EditorPos = new Vector3 (-3.6f, 18, 0);
    
	[SerializeField]
    Animator base1Anim;
    [SerializeField]
    Animator base2Anim;

    [SerializeField]
    Text uiText;

    [SerializeField]
    ContentSizeFitter ContentSizeFitter;

    bool showQuote;

    public void ShowQuote ()
    {
        showQuote = true;
    }

    Color newColor = Color.white;

    void Start ()
    {
        ScreenParameters ();
        PuppetPosition ();
        Invoke ("AnimationChange1", 1f);
        Invoke ("AnimationChange2", 1f);
        newColor.a = 0;
    }

    float w;
    float h;
    float f;
    float fCurrent;

    void Update ()
    {
        ScreenParameters ();
        
		// Repositions only when the width/height ratio has changed since the last placement, for
		// example after a resize.
		if (f != fCurrent) {
            PuppetPosition ();
        }
        
		if (showQuote) {
            // Alpha rises by 0.01 per frame from the 0 set in Start, so full opacity takes about
            // 100 frames.
            newColor.a += 0.01f;
            uiText.color = newColor;
            
			if (!ContentSizeFitter.enabled) {
                ContentSizeFitter.enabled = true;
            }
        }
    }

    void ScreenParameters ()
    {
        w = Screen.width;
        h = Screen.height;
        
		f = w / h;
    }

    void PuppetPosition ()
    {
        fCurrent = f;
        
		// x = editorX·f ∓ (f−1)·0.25. At 16:9, f≈1.778, so 3.6·1.778 − 0.194 ≈ 6.21, and the
		// second puppet mirrors this at about −6.21.
		puppet1Trs.localPosition = new Vector3 (puppet1EditorPos.x * fCurrent - (f - 1) * 0.25f, puppet1EditorPos.y, puppet1EditorPos.z);
        puppet2Trs.localPosition = new Vector3 (puppet2EditorPos.x * fCurrent + (f - 1) * 0.25f, puppet2EditorPos.y, puppet2EditorPos.z);
    }

    void AnimationChange1 ()
    {
        // The integer Random.Range excludes its upper bound, so the state is 1–3 and the delay is
        // 2–5 seconds. The method reschedules itself.
        int num = Random.Range (1, 4);
		base1Anim.SetInteger ("i", num);
		
        int time = Random.Range (2, 6);
        Invoke ("AnimationChange1", time);
    }

    void AnimationChange2 ()
    {
        int num = Random.Range (1, 4);
        base2Anim.SetInteger ("i", num);
        
		int time = Random.Range (2, 6);
        Invoke ("AnimationChange2", time);
    }
}
