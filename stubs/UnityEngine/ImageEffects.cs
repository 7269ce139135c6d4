// Stand-ins for the Standard Assets image effects (not their code): they render, so there is nothing to compute;
// they keep their settings and their enabled state.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
	public int iterations = 3;
	public float blurSpread = 0.6f;
}

public class Vignetting : MonoBehaviour
{
	public float intensity = 0.375f;
	public float blur = 0.1f;
	public float chromaticAberration = 0.2f;
}
