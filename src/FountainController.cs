/*
 * Coroutine that plays the fountain particles and sound and enables the fountain object for two
 * seconds; it must be run with StartCoroutine.
 */
using System.Collections;

using UnityEngine;

public class FountainController : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem FountainParticle;
    [SerializeField]
    private GameObject FountainScript;

    public IEnumerator PlayFountain()
    {
		FountainParticle.Play();
        FountainScript.SetActive(true);
        audio.Play();
        yield return new WaitForSeconds(2f);
        FountainScript.SetActive(false);
    }
}
