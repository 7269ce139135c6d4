/*
 * Runs a boss encounter with the Pilot. When player one enters the trigger alive, the door is used
 * and the pilot appears far below. The health bar shows at 3 s, normal speeds return at 6 s and
 * detection starts at 10 s. After the pilot dies, the motorboat activates at 2 s and the
 * achievement is reported at 6.1 s. Reborn restores the pre-fight state.
 */
using UnityEngine;

public class PirateController : MonoBehaviour 
{
	[SerializeField]
	private Door Door;
	[SerializeField]
	private Pilot Pilot;
	[SerializeField]
	private BossHealth BossHealth;
	[SerializeField]
	private GameObject shield;
	[SerializeField]
	private GameObject shieldPrefab;
	
	[SerializeField]
	Level107Motorboat Level107Motorboat;
	
	private Transform player1Trs;
	private bool oneTime;
	
	private bool oneTime2;
	
	SteamStatsAndAchievements SteamStatsAndAchievements;
	
	private Vector3 shieldPos;
	
	private void Start()
	{
		
		player1Trs = GameObject.FindGameObjectWithTag("Panel").GetComponent<Panel>().player1.transform;
		
		if(GameObject.FindGameObjectWithTag("SteamStatsAndAchievements") != null)
		{
			SteamStatsAndAchievements = GameObject.FindGameObjectWithTag("SteamStatsAndAchievements").GetComponent<SteamStatsAndAchievements>();
		}
		
		shieldPos = shield.transform.position;
		
		Reborn();
	}
	
	private void Update()
	{
		// oneTime2 keeps these calls from being scheduled again each frame.
		if(!oneTime2 && Pilot.dead)
		{
			oneTime2 = true;
			Invoke("ActivateMotorboat", 2f);
			Invoke("Achievement", 6.1f);
		}
	}
	
	private void ActivateMotorboat()
	{
		Level107Motorboat.Activate();
	}
	
	private void Achievement()
	{
		if(SteamStatsAndAchievements != null)
		{
			SteamStatsAndAchievements.BlackBeard();
		}
	}
	
	private void OnTriggerEnter2D(Collider2D col)
	{
		// oneTime limits the trigger to once per Reborn.
		if(!oneTime && col.gameObject == player1Trs.gameObject)
		{
			if(player1Trs.GetComponent<PlayerHealth>().health > 0)
			{
				oneTime = true;
			if(!Door.onDuty)
			{
				Door.Use();
			}
			SetPirate();
			}
		}

	}
	
	public void Reborn()
	{
		
		
		// Uses the door without sound only if the fight had started and the door is still on duty.
		if(oneTime && Door.onDuty)
		{
			Door.UseNoSound();
		}
		
		if(Level107Motorboat.ready)
		{
			Level107Motorboat.Reborn();
		}
		
		if(Pilot != null)
		{
			// Hides the pilot with zero speed, no detection and HP 10, and clears its heal flags
			// so every heal can fire again.
			Pilot.gameObject.SetActive(false);
			Pilot.horizont = -10;
			Pilot.MoveSpeed = 0;
			Pilot.allowDetection = false;
			
			Pilot.transform.position = new Vector2(-6.32f, -10);
			Pilot.HP = 10;
			// Only an exact scale of -1 is flipped, so the pilot starts facing +x.
			if(Pilot.transform.localScale.x == -1f)
			{
				Pilot.Flip();
			}
			if(BossHealth.opened)
			{
				BossHealth.Off();
			}
			
			Pilot.hp8 = false;
			Pilot.hp6 = false;
			Pilot.hp5 = false;
			Pilot.hp3 = false;
			
			Shield();
			oneTime = false;
		
			// Cancels pending stages so a reset during the intro cannot re-enable the boss.
			CancelInvoke("StartBossHealth");
			CancelInvoke("StartMoveSpeed");
			CancelInvoke("StartDetection");
			
		}
	}
	
	private void Shield()
	{
		// Recreates the shield at its starting position only when it has been destroyed.
		if(shield == null)
		{
			shield = Instantiate(shieldPrefab, shieldPos, transform.rotation) as GameObject;
		}
	}
	
	private void SetPirate()
	{
		Pilot.gameObject.SetActive(true);
		// With MoveSpeed still zero from Reborn, the pilot only rises slowly, at 0.6, toward this
		// height until StartMoveSpeed runs.
		Pilot.horizont = -16.8f;
		Pilot.verticalOutsideSpeed = 0.6f;
		
		Invoke("StartBossHealth", 3f);
		Invoke("StartMoveSpeed", 6f);
		Invoke("StartDetection", 10f);
	}
	
	private void StartBossHealth()
	{
		BossHealth.On();
	}
	
	private void StartMoveSpeed()
	{
		Pilot.MoveSpeed = 2.4f;
		Pilot.verticalOutsideSpeed = 3f;
	}
	
	private void StartDetection()
	{
		Pilot.allowDetection = true;
	}
}
