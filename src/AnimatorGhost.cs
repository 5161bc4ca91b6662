/*
 * Drives a chasing enemy each frame: Update measures the distance to the player, setState picks a
 * state from it, switchState sets animator triggers, and setAction moves the NavMeshAgent or
 * drains the player's stats. Start must run first to fill missing references, and it finds the
 * player by the "Player" tag. Once Death is chosen it stays, since setState only reassigns states
 * that are not Death.
 */
using UnityEngine;

public class AnimatorGhost : MonoBehaviour 
{
	public enum GhostState
	{
		WalkToPlayer,
		Attack, 
		Idle,
		Death
	};

	public Animator _animator;
	public float damageScore;
	public float maxHeath;
	public float currentHeath;
	public float attackDistance;
	public float reactionDistance;

	public GameObject referencePlayer;
	private float distanceToTarget;
	public UnityEngine.NavMeshAgent _nav;
	public GhostState _ghostState;

	void Start()
	{
		currentHeath = maxHeath;

		if (_animator == null)
		{
			_animator = GetComponent<Animator>();
		}

		if (referencePlayer == null)
		{
			referencePlayer = GameObject.FindGameObjectWithTag("Player");
		}

		if (_nav == null)
		{
			_nav = GetComponent<UnityEngine.NavMeshAgent>();
		}
	}

	public void setState()
	{		
		if (_ghostState != GhostState.Death)
		{
			// With reaction 10 and attack 2, a distance of 5 gives WalkToPlayer, 1 gives Attack
			// and 12 gives Idle.
			if (reactionDistance >= distanceToTarget)
			{
				if (attackDistance >= distanceToTarget)
				{
					_ghostState = GhostState.Attack;
				}
				else
				{	
					_ghostState = GhostState.WalkToPlayer;
				}
			}
			else
			{
				_ghostState = GhostState.Idle;
			}
		}

		// Checked after the distance choice, so zero health overrides it in the same frame.
		if (currentHeath <= 0)
		{
			_ghostState = GhostState.Death;
		}

	}

	public void switchState()
	{
		switch (_ghostState)
		{

			case GhostState.Attack:
			{
				_animator.Play("BiteAttack");
				_animator.ResetTrigger("Fly Forward");
				_animator.ResetTrigger("Bite Attack");
				_animator.SetTrigger("Bite Attack");
				break;
			}

			case GhostState.Idle:
			{
				_animator.ResetTrigger("Bite Attack");
				_animator.ResetTrigger("Fly Forward");
				break;
			}

			case GhostState.WalkToPlayer:
			{
				_animator.ResetTrigger("Bite Attack"); 
				_animator.SetTrigger("Fly Forward");
				break;
			}

			case GhostState.Death:
			{
				_animator.SetTrigger("Die");
				break;
			}

		}	

	}

	void setAction()
	{
		switch (_ghostState)
		{
			case GhostState.Attack:
			{
				_nav.Stop();
				// Scaling by deltaTime makes damageScore a rate per second: 10 takes 10 health and
				// 2 warmth each second.
				referencePlayer.GetComponent<PlayerStats>().curHealth -= (damageScore * Time.deltaTime);
				referencePlayer.GetComponent<PlayerStats>().curWarmLevel -= ((damageScore / 5) * Time.deltaTime);
				break;
			}

			case GhostState.Idle:
			{

				break;
			}

			case GhostState.WalkToPlayer:
			{
				_nav.Resume();
				_nav.SetDestination(referencePlayer.transform.position);
				break;
			}

			case GhostState.Death:
			{
				_nav.Stop();
				break;
			}
		}

	}

	// Update is called once per frame
	void Update()
	{
		distanceToTarget = Vector3.Distance(referencePlayer.transform.position, transform.position);
		setState();
		if (_animator.GetBool("Die") == false)
		{
			switchState();
		}
		setAction();
	}

}
