/*
 * Fades the Image to half-transparent black after Black(true): tb rises by 4 per frame up to 40,
 * and alpha is tb/80, so it reaches 0.5 after ten frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasBlack : MonoBehaviour {

    Image Image;
    Color black = Color.black;
    bool toBlack = false;
    int tb = 0;

	// Use this for initialization
	void Start () {
        Image = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
        if (toBlack && tb < 40)
        {
            tb += 4;
            SetColor(tb);
        }
	}

    public void SetColor(int i)
    {
        black.a = i / 80f;
        Image.color = black;
    }

    public void Black(bool b)
    {
        toBlack = b;
        // Turning the fade off clears it at once and restarts the next fade from zero.
        if (!b) { SetColor(0); tb = 0; }
    }
}
