/*
 * Drives the big puzzle wheel. Use shows the symbols, plays a sound and, after 1.2 seconds, starts
 * a slow rotation along with the parent's Sound2D and audio. While working, each frame it compares
 * the three dials' angles to the serialized answers and runs the camera action once when all three
 * match.
 */
using UnityEngine;

public class Level109WheelBig : MonoBehaviour {
	

	[SerializeField]
	private float answer1;
	[SerializeField]
	private float answer2;
	[SerializeField]
	private float answer3;
	[SerializeField]
	private Level109Wheel Level109Wheel1;
	[SerializeField]
	private Level109Wheel Level109Wheel2;
	[SerializeField]
	private Level109Wheel Level109Wheel3;
	[SerializeField]
	private CameraAction CameraAction;
	[SerializeField]
	private GameObject[] Symbols;
	[SerializeField]
	private AudioClip symbolsSound;
	
	Transform myTransform;
	bool oneTime;
	
	
	
	
	bool working;
	float rotation;

	void Start()
	{
		myTransform = transform;
	
	}
	
	void Update() {
		if (working) {
						Rotation();
						CheckAnswer();
				}
   }


	public void Use(){
		if(!working){
			for(var i = 0; i < Symbols.Length; i++){
				if(Symbols[i] != null){
					Symbols[i].SetActive(true);
				}
			}
			AudioSource.PlayClipAtPoint(symbolsSound, myTransform.position);
			Invoke("StartWorking", 1.2f);
		}		
	}
	
	void StartWorking(){
		working = true;
		myTransform.parent.GetComponent<Sound2D>().enabled = true;
		myTransform.parent.audio.Play();
	}
	
	void Rotation(){
		// At 0.08 degrees per frame, a full turn takes 4500 frames.
		if(rotation < 360){
			rotation += 0.08f;
		}
		else{
			rotation = 0f;
		}
		myTransform.rotation = Quaternion.Euler (0,0,rotation);
	}

	void CheckAnswer(){

		// The dial angles are whole steps of 36, so exact equality only works when the answers are
		// set to such values; oneTime keeps the camera action from repeating.
		if (!oneTime && Level109Wheel1.angle == answer1 && Level109Wheel2.angle == answer2 && Level109Wheel3.angle == answer3) {
			oneTime = true;
			CameraAction.Use ();
		}
	}
}
