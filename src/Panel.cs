/*
 * Sets up scene helpers on wake: it creates the input object if neither name exists and always
 * creates a dialogue object. Each frame it picks the active player from two slots and advances a
 * clock unless stopped. It then writes four readouts to the UI: health as a sprite, bomb count,
 * kills against killsMax, and elapsed time as mm:ss. Health and bomb values come from player1's
 * components, which Start looks up after Awake has assigned the player fields.
 */
using InControl;
using UnityEngine;
using UnityEngine.UI;

public class Panel : MonoBehaviour
{
	
	[SerializeField]
	private GameObject inControl;
	[SerializeField]
	private GameObject dialogue;
	
	[HideInInspector]
	public bool stopCurrentTime;
	[HideInInspector]
	public GameObject activePlayer;
	[HideInInspector]
	public Transform activePlayerTransform;
	
	public float killsMax;
	
	public GameObject player1;
	public GameObject player2;
	public GameObject pauser;
	public GameObject finish;
	
	public Checkpoint Checkpoint;
	public CanvasBlack CanvasBlack;
	
	private ScorePanel ScorePanel;
	private PlayerHealth PlayerHealth;
	private BombDrop BombDrop;
	
	private float time;
	private string currentTime;
	private int currentMinutes;
	private int currentSeconds;
	private int health;
	private int bombCount;
	
	private Transform player1Tr;
	
	[SerializeField]
	private Text uiBombs;
	[SerializeField]
	private Text uiKills;
	[SerializeField]
	private Text uiTime;
	[SerializeField]
	private Image uiHealth;
	[SerializeField]
	private Sprite[] healthSprites;

	private void Awake()
	{
		// Unity names instantiated copies with a "(Clone)" suffix, so both names are checked to
		// avoid creating a second copy.
		if(GameObject.Find("InControl") == null && GameObject.Find("InControl(Clone)") == null)
		{
			Instantiate(inControl, Vector3.zero, Quaternion.identity);
		}
		Instantiate(dialogue, Vector3.zero, Quaternion.identity);
		LanguageController.CheckLanguage();
		activePlayer = player1;
		activePlayerTransform = activePlayer.transform;
		player1Tr = player1.transform;
	}
	
	private void Start()
	{
		ScorePanel = GetComponent<ScorePanel>();
		PlayerHealth = player1.GetComponent<PlayerHealth>();
		BombDrop = player1.GetComponent<BombDrop>();
	}
	
	private void Update()
	{
		ActivePlayer();
		
		// Time.deltaTime is scaled, so a timeScale of 0 also halts the clock even when
		// stopCurrentTime is false.
		if(!stopCurrentTime)
		{
			time += Time.deltaTime;
		}
		UpdatePanel();
	}
	
	private void UpdatePanel()
	{
		if(player1.activeSelf)
		{
			// A position at z -20 or below shows zero health, whatever PlayerHealth reports.
			if(player1Tr.position.z > -20)
			{
				health = PlayerHealth.health;
			}else{
				health = 0;
			}
		}else{
			health = 0;
		}
		// health indexes healthSprites directly, so the array needs one entry for every value from
		// 0 up to the highest health.
		if(uiHealth.sprite != healthSprites[health])
		{
			uiHealth.sprite = healthSprites[health];
		}
		
		// While player1 is inactive, bombCount keeps the last value read.
		if(player1.activeSelf)
		{
			bombCount = BombDrop.bombCount;
		}
		uiBombs.text = "" + bombCount;
		
		uiKills.text = "" + ScorePanel.scoreKills + "/" + killsMax;
		
		// Example: time 125.7 gives minutes 2 and seconds FloorToInt(5.7) = 5, shown as "02:05".
		currentMinutes = Mathf.FloorToInt(time / 60F);
		currentSeconds = Mathf.FloorToInt(time - currentMinutes * 60);
		currentTime = string.Format("{0:00}:{1:00}", currentMinutes, currentSeconds);
		uiTime.text = currentTime;
	}
	
	private void ActivePlayer()
	{
		// The transform is read before activePlayer is reassigned, so activePlayerTransform trails
		// a switch by one frame.
		activePlayerTransform = activePlayer.transform;
		
		if(player1 != null && player2 != null)
		{
			// Whenever player2 is active it wins; otherwise control returns to player1.
			if(!player2.activeSelf)
			{
				activePlayer = player1;
			}else{
				activePlayer = player2;
			}
		}
	}
}
