/*
 * Feeds an Animator-driven warrior. Every frame it passes the NavMeshAgent, target and owning
 * object to the patrol, idle, walk-to-player and attack behaviours. It also writes distances,
 * attack power and isCanAttack into animator parameters, which those behaviours read back to pick
 * the next state. Awake picks three free random patrol points around the spawn position. A night
 * hunter away from an altar gets a huge reaction distance at night, and the component switches
 * itself off once the shared game-over flag is set.
 */
using UnityEngine;
using System.Collections;
using RAIN.Navigation;

public class AnimatorWarrior : MonoBehaviour
{
    //Sound----------------
    private AudioSource _as;
    private Animator _anim;

    public float reactionDistance;
    public float attackDistance;

    public GameObject target;
    public string tagTarget;
    private float distanceToTarget;

    public float attackPower = 60;

    private NavMeshAgent _nav;
    public Vector3[] patrolPoints;

    public string tagPatrolPoints;
    public bool useRandomRemainingDistance;

    public float maxRemainingDistance = 10;

    public float creepHP;
    public float creepMaxHP;
    public GameObject prefabInit;

    public bool isCanAttack;

    public float delayRespawn;

    public AudioClip patrolSound;
    public AudioClip attackSound;

    public bool isNightHunter;

    public bool isAltarNear;

    public bool isGameOver;

    // Use this for initialization
    void Awake () {
        // Keeps the inspector reaction distance, the daytime one restored in Update.
        dayReactionDistance = reactionDistance;
        // The inspector array is replaced, so the patrol points always come from the loop below.
        patrolPoints = new Vector3[3];
        _as = GetComponent<AudioSource>();
        // Health starts full, using creepMaxHP as set in the inspector.
        creepHP = creepMaxHP;
        _nav = GetComponent<NavMeshAgent>();
        _anim = GetComponentInChildren<Animator>();

        // i only advances when a spot is clear. Random.insideUnitSphere * 25 gives a point within
        // 25 units, and CheckSphere with radius 1 rejects any point that overlaps a collider, so
        // the loop keeps drawing until it has three clear points.
        for (int i = 0; i < patrolPoints.Length;)
        {
           
            Vector3 randomPos = transform.position + Random.insideUnitSphere * 25;
            if (!Physics.CheckSphere(randomPos,1))
            {
                patrolPoints[i] = randomPos;
                i++;
            }
        }
    }

    void Start()
    {
      
    }

    public void playAttackSound()
    {
        // The clip is not restarted while any sound is still playing, because the attack state
        // calls this on every frame.
        if (attackSound!=null && !_as.isPlaying)
        {
            _as.clip = attackSound;
            _as.Play();
        }
    }

    public void playPatrolSound()
    {
        // Unlike the attack sound, this replaces whatever is playing. The patrol state calls it
        // once each time it is entered.
        if (patrolSound != null)
        {
            _as.clip = patrolSound;
            _as.Play();
        }
    }

    private float dayReactionDistance;

    void Update () {
        isGameOver = MySingletonClass.Instance.isGameOver;
        if (isGameOver)
        {
            // Disabling the component stops Update, so the animator parameters keep their last
            // values.
            enabled = false;
            return;
        }
        if (creepHP <= 0)
        {
            // After death only isDead is raised, and the behaviour references are no longer
            // refreshed.
            _anim.SetBool("isDead", true);
        }
        else
        {
            // These are written every frame, so a target found further down in this method reaches
            // the behaviours on the next frame.
            _anim.GetBehaviour<PatrolWarriorScript>()._nav = _nav;
            _anim.GetBehaviour<PatrolWarriorScript>().maxRemainingDistance = maxRemainingDistance;
            _anim.GetBehaviour<PatrolWarriorScript>().useRandomRemainingDistance = useRandomRemainingDistance;
            _anim.GetBehaviour<PatrolWarriorScript>()._player = target;

            _anim.GetBehaviour<IdleWarriorScript>()._nav = _nav;
            _anim.GetBehaviour<IdleWarriorScript>()._player = target;
            _anim.GetBehaviour<IdleWarriorScript>().go = gameObject;

            _anim.GetBehaviour<WarriorWalkToPlayer>()._nav = _nav;
            _anim.GetBehaviour<WarriorWalkToPlayer>().player = target;
            
            _anim.GetBehaviour<WarriorAttackScript>()._player = target;
            _anim.GetBehaviour<WarriorAttackScript>()._nav = _nav;
            _anim.GetBehaviour<WarriorAttackScript>().go = gameObject;
        }

        if (target==null)
        {
            target = GameObject.FindGameObjectWithTag(tagTarget);
        }

        // 20000 makes a night hunter chase from nearly anywhere unless isAltarNear is set.
        // Otherwise the reaction distance saved in Awake comes back.
        if (MySingletonClass.Instance.isNight & isNightHunter & !isAltarNear)
        {
            reactionDistance = 20000;
        }
        else
        {
            reactionDistance = dayReactionDistance;
        }

        distanceToTarget = Vector3.Distance(transform.position, target.transform.position);

        // These parameters are how the behaviours learn the distances. Each behaviour reads them
        // back in OnStateUpdate.
        _anim.SetFloat("AttackDistance", attackDistance);
        _anim.SetFloat("ReactionDistance", reactionDistance);
        _anim.SetFloat("DistanceToTarget", distanceToTarget);
        _anim.SetFloat("AttackPower",attackPower);
        _anim.SetBool("isCanAttack", isCanAttack);
        
    }

    /// <summary>
    /// Leaves prefabInit where the warrior stood and moves the warrior to one of its patrol points.
    /// It then keeps the BoxCollider off for delayRespawn seconds before setting state 0 and
    /// turning the collider back on.
    /// </summary>
    private IEnumerator waitRespawn()
    {
        if (prefabInit!=null)
        {
            Instantiate(prefabInit, transform.position, Quaternion.identity);
        }
        gameObject.transform.position = patrolPoints[Random.Range(0, patrolPoints.Length)];
        GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(delayRespawn);
        _anim.SetInteger("state", 0);
        GetComponent<BoxCollider>().enabled = true;
    }
}
