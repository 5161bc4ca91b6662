/*
 * Drives one enemy with a hand-written state machine held in _aiStat. Each frame, Update picks a
 * state from the creep's hit points and its distance to the object tagged TagAttack, then the
 * switch plays the matching clip and stops or resumes the NavMeshAgent. Idle waits for its clip to
 * end through animationEndCallBack, which raises isAnimationEnd, and then switches to patrol
 * toward a point from points. Patrol goes back to idle once the agent is close enough, and a
 * dragon first plays a landing clip. At night a night hunter reacts from much farther away.
 */
using UnityEngine;
using System.Collections;
using RAIN.Navigation;

public class AINAVMESH : MonoBehaviour
{
	public string TagAttack;
	private GameObject target;
	private float timer;
	public float attackDistance;
	private float curDistance;
	public int normalReactionDistance;
	private  int reactionDistance;

	public bool randomRemaningDistance;

	public bool isCanAttack;


	private GameObject dayNightController;

	public bool nightHunter;
	public AnimationClip a_Idle;
	public AnimationClip a_Walk;
	public AnimationClip a_Attack;
	public AnimationClip a_Death;
	public AnimationClip a_JumpDragon;
	public AnimationClip a_LandingDragon;


	public float a_IdleSpeed = 1;
	public float a_WalkSpeed = 1;
	public float a_AttackSpeed = 1;
	public float a_DeathSpeed = 1;
	public float a_JumpSpeed = 1;
	public float a_LandingSpeed = 1;
	private NavMeshAgent nav;
	
	private Animation _animation;

	private bool canStartIdleTimer=true;

	public AIStat _aiStat;

	public GameObject [] points;
	private int destPoint;

	public bool isAnimationEnd;

	public string tagPoint;

	// Use this for initialization
	void Awake ()
	{
		// Falls back to a child Animation for a model whose clips sit on a child object.
		_animation = GetComponent<Animation>();
		// Found by object name, and Update reads DayNightController from it every frame, so the
		// scene needs an object with this exact name.
		dayNightController = GameObject.Find ("DayNightController");
		if (_animation == null)
		{
			_animation = GetComponentInChildren<Animation>();
		}

	}

	void Start () {
		target = GameObject.FindGameObjectWithTag (TagAttack);
		nav = GetComponent<NavMeshAgent> ();
		
		
		// Speeds are set here, after Awake has found _animation. animationEndCallBack divides clip
		// length by these speeds, so they set how long idle waits.
		_animation[a_Idle.name].speed = a_IdleSpeed;
		_animation[a_Walk.name].speed = a_WalkSpeed;
		_animation[a_Attack.name].speed = a_AttackSpeed;

		_aiStat = AIStat.idle;
	}
	
	// Update is called once per frame
	void Update () {
		if (dayNightController.GetComponent<DayNightController>().isNight& nightHunter)
		{
			// Any target closer than 10000 units starts the chase, so at night a night hunter
			// reacts from far beyond normalReactionDistance.
			reactionDistance = 10000;
		}
		else
		{
			reactionDistance = normalReactionDistance;
		}
		curDistance = Vector3.Distance (target.transform.position, transform.position);

		// Death is checked before the state choice and is never undone here. Once _aiStat is
		// death, the distance logic below is skipped on every later frame.
		if (GetComponent<DamageType>().creepCurHP<=0)
		{
			nav.Stop ();
			_aiStat = AIStat.death;
		}
		
		if (_aiStat!=AIStat.death)
		{

			// Attack wins over walkPlayer. For example, with reaction 30 and attack 3, a distance
			// of 2 gives attack and a distance of 10 gives walkPlayer.
			if (curDistance < reactionDistance && isCanAttack) {
			_aiStat = AIStat.walkPlayer;
			if (attackDistance > curDistance) {
				_aiStat = AIStat.attack;
			}
		} else
		
		if (_aiStat != AIStat.patrol)
		{
			// When the target is out of range or attacking is off, an ongoing patrol is kept, and
			// every other state, attack and walkPlayer included, drops back to idle.
			_aiStat = AIStat.idle;
		}
		}
		switch (_aiStat)
		{
			case AIStat.idle:
				nav.Stop ();
				_animation.CrossFade(a_Idle.name);
			// canStartIdleTimer makes sure only one end-of-animation timer runs per idle period; patrol
			// and attack set it again.
			if (canStartIdleTimer)
			{
				StartCoroutine(animationEndCallBack(a_Idle.name));
				canStartIdleTimer = false;
			}
				if (isAnimationEnd)
				{
					// Cleared at once so that the same finished wait cannot end the next idle
					// period.
					isAnimationEnd = false;
					timer = Time.timeSinceLevelLoad;
					_aiStat = AIStat.patrol;
					GotoNextPoint();
				}
				break;

			case AIStat.walkPlayer:
				timer = Time.timeSinceLevelLoad;
				Debug.DrawLine (target.transform.position, transform.position, Color.red);
				nav.Resume ();
					_animation.CrossFade(a_Walk.name);

				// The destination is refreshed every frame, so the agent follows a moving target.
				nav.SetDestination (target.transform.position);
				break;

			case AIStat.attack:
			// Clearing the flag stops a wait that finished before the attack from ending the next
			// idle period at once.
			isAnimationEnd = false;
			canStartIdleTimer = true;
				timer = Time.timeSinceLevelLoad;
				Debug.DrawLine (target.transform.position, transform.position, Color.red);
				nav.Stop ();
					_animation.CrossFade (a_Attack.name);
				break;
			case AIStat.death:
				nav.Stop ();
				_animation.CrossFade(a_Death.name);
				StartCoroutine(animationEndCallBack(a_Death.name));
				break;
			case AIStat.patrol:
				nav.Resume ();
				_animation.CrossFade(a_Walk.name);
				canStartIdleTimer = true;
				// This is how close counts as arrived. With randomRemaningDistance a new value
				// between 0.1 and 20 is drawn every frame, so a patrol can stop well short of its
				// point.
				float arrivalDistance;
				if (randomRemaningDistance)
				{
					arrivalDistance = Random.Range(0.1f, 20);
				}
				else
				{
					arrivalDistance = 0.1f;
				}
				// pathPending is checked so that a path still being computed is not read as
				// arrival.
				if (!nav.pathPending && nav.remainingDistance<arrivalDistance)
				{
					// A dragon plays its landing clip first and goes to idle only after that
					// clip's timer has raised isAnimationEnd.
					if (GetComponent<DamageType>()._currType==DamageType.TypeOfEnemy.dragon)
					{
						_animation.CrossFade(a_LandingDragon.name);
						StartCoroutine(animationEndCallBack(a_LandingDragon.name));
						if (isAnimationEnd)
						{
							_aiStat = AIStat.idle;
						}
				}
				else
				{
						_aiStat = AIStat.idle;
				}
				}
				break;
		}
	}
	
	
	/// <summary>
	/// Sends the agent to the point chosen on the previous call, then draws the next one at random.
	/// destPoint starts at 0, so the first trip goes to points[0], and the same point can come up
	/// twice in a row.
	/// </summary>
	void GotoNextPoint() {
		// Returns if no points have been set up
		if (points.Length == 0) {
			return;
		}
		
		// Set the agent to go to the currently selected destination.
		nav.SetDestination(points[destPoint].transform.position);
		
		// Choose a random point as the next destination.
		destPoint = Random.Range(0, points.Length);
	}

	/// <summary>
	/// Raises isAnimationEnd after one play of the named clip, computed as length over speed. For
	/// example, a 2-second clip at speed 0.5 waits 4 seconds. The state cases read the flag and
	/// clear it.
	/// </summary>
	IEnumerator animationEndCallBack(string animationName)
	{
		yield return new WaitForSeconds(_animation[animationName].length / _animation[animationName].speed);
		isAnimationEnd = true;
	}


	public enum AIStat{idle, walkPlayer, walkPoint, attack, death,patrol}
}
