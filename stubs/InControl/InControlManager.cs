// Stand-in for the InControl input library (not its code): the manager component that the input prefab carries; it lives across scene loads (the engine stand-in updates the library each frame).
using UnityEngine;

namespace InControl
{
	public class InControlManager : MonoBehaviour
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
