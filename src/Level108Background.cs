/*
 * Use fires the Animator's "Use" trigger. Sound1 and Sound2 each play a one-shot clip at this
 * position, at this object's AudioSource volume.
 */
using UnityEngine;

public class Level108Background : MonoBehaviour 
{
    [SerializeField]private AudioClip background1;
    [SerializeField]private AudioClip background2;
	
    public void Use()
    {
        GetComponent<Animator>().SetTrigger("Use");
    }
    public void Sound1()
    {
        AudioSource.PlayClipAtPoint(background1, transform.position, audio.volume);
    }
    public void Sound2()
    {
        AudioSource.PlayClipAtPoint(background2, transform.position, audio.volume);
    }
}
