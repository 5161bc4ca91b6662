/*
 * Drives one mage enemy through the state behaviours on its child animator, which pick the next
 * integer "state" value. Each frame Update sets the reaction range: 20000 at night for a night
 * hunter with no altar near, otherwise the daytime value. It then copies the ranges, nav agent,
 * target, damage, HP and distance to the target into the idle, patrol, walk-to-player and attack
 * behaviours, which decide from those copies. Awake looks up the target by tag and scatters three
 * random patrol points around the spawn spot. The idle state draws from these points, and
 * waitRespawn moves the mage to one of them.
 */
using System.Collections;
using UnityEngine;

public class AnimatorMage : MonoBehaviour
{
    private AudioSource _as;
    private Animator _anim;
    public float reactionDistance;
    public float attackDistance;
    /// <summary>
    /// Upper bound of the random arrival distance the patrol state draws when
    /// useRandomRemainingDistance is set; the lower bound there is 0.5.
    /// </summary>
    public float maxRemainingDistance = 10;
    public GameObject target;
    public string tagTarget;
    private float distanceToTarget;
    private NavMeshAgent _nav;
    public Vector3[] patrolPoints;
    public string tagPatrolPoints;
    public bool useRandomRemainingDistance;
    public float creepDamage = 80;
    public float creepCurHP;
    public float creepMaxHP;
    public GameObject prefabInit;
    /// <summary>
    /// Gate for chasing in the idle and patrol states. Update sets it to true once the target,
    /// closer than 4 units, is in its attack hero state.
    /// </summary>
    public bool isCanAttack;
    public float delayRespawn;
    public AudioClip patrolSound;
    public AudioClip attackSound;
    public bool isNightHunter = true;
    private float dayReactionDistance;
    private bool tempIsCanAttack;
    public bool isAltarNear;
    public bool isGameOver;


    private void Awake()
    {
        // Keeps the inspector reaction distance as the daytime one, so night hunting can raise
        // the range and later restore it.
        dayReactionDistance = reactionDistance;
        _as = GetComponent<AudioSource>();
        creepCurHP = creepMaxHP;
        _nav = GetComponent<NavMeshAgent>();
        _anim = GetComponentInChildren<Animator>();
        // Three patrol points, each offset from the spawn position by a random vector up to 50
        // units long (unit sphere times 100 * 0.5); the offset has a vertical part too.
        patrolPoints = new Vector3[3];
        for (int i = 0; i < patrolPoints.Length; i++)
        {
            patrolPoints[i] = transform.position + Random.insideUnitSphere * 100 * 0.5f;
        }
        // Update reads this object's position every frame, so an object tagged with tagTarget must
        // exist when Awake runs.
        target = GameObject.FindGameObjectWithTag(tagTarget);
    }

    private void Start()
    {
    }

    public void playAttackSound()
    {
        if (attackSound != null)
        {
            // Any clip already playing blocks this one, so the attack state can call it every
            // frame without restarting the sound each frame.
            if (!_as.isPlaying)
            {
                _as.clip = attackSound;
                _as.Play();
            }
        }
    }

    public void playPatrolSound()
    {
        // Unlike the attack sound, this always restarts the source and cuts off whatever clip is
        // playing; the patrol state calls it once on entry.
        if (patrolSound != null)
        {
            _as.clip = patrolSound;
            _as.Play();
        }
    }

    private void Update()
    {
        isGameOver = MySingletonClass.Instance.isGameOver;
        if (isGameOver)
        {
            // Disabling the component stops further Update calls, so the behaviours keep the last
            // values copied into them.
            enabled = false;
        }
        else
        {
            if (MySingletonClass.Instance.isNight && isNightHunter && !isAltarNear)
            {
                // With a range of 20000, the idle and patrol states chase from almost anywhere at
                // night, but only while isCanAttack is true.
                reactionDistance = 20000;
            }
            else
            {
                reactionDistance = dayReactionDistance;
            }
            // GetBehaviour returns the first matching behaviour on the controller. The values are
            // pushed again every frame because each behaviour keeps its own copy.
            _anim.GetBehaviour<PatrolMageScript>().reactionDistance = reactionDistance;
            _anim.GetBehaviour<PatrolMageScript>().attackDistance = attackDistance;
            _anim.GetBehaviour<PatrolMageScript>()._nav = _nav;
            _anim.GetBehaviour<PatrolMageScript>().maxRemainingDistance = maxRemainingDistance;
            _anim.GetBehaviour<PatrolMageScript>().useRandomRemainingDistance = useRandomRemainingDistance;
            _anim.GetBehaviour<PatrolMageScript>()._player = target;

            _anim.GetBehaviour<IdleMageScript>().reactionDistance = reactionDistance;
            _anim.GetBehaviour<IdleMageScript>().attackDistance = attackDistance;
            _anim.GetBehaviour<IdleMageScript>()._nav = _nav;
            _anim.GetBehaviour<IdleMageScript>()._player = target;
            _anim.GetBehaviour<IdleMageScript>().go = gameObject;

            _anim.GetBehaviour<MageWalkToPlayer>().reactionDistance = reactionDistance;
            _anim.GetBehaviour<MageWalkToPlayer>().attackDistance = attackDistance;
            _anim.GetBehaviour<MageWalkToPlayer>()._nav = _nav;
            _anim.GetBehaviour<MageWalkToPlayer>().player = target;

            _anim.GetBehaviour<MageAttackScript>().reactionDistance = reactionDistance;
            _anim.GetBehaviour<MageAttackScript>().attackDistance = attackDistance;
            _anim.GetBehaviour<MageAttackScript>()._player = target;
            _anim.GetBehaviour<MageAttackScript>().creepDamage = creepDamage;
            // HP is copied as a number, so the attack state sees a change to creepCurHP only after
            // the next Update.
            _anim.GetBehaviour<MageAttackScript>().creepCurHP = creepCurHP;
            _anim.GetBehaviour<MageAttackScript>()._nav = _nav;
            _anim.GetBehaviour<MageAttackScript>().go = gameObject;

            // Measured once per frame and shared by all four states, so they all decide on the
            // same distance.
            distanceToTarget = Vector3.Distance(transform.position, target.transform.position);
            _anim.GetBehaviour<IdleMageScript>().distanceToTarget = distanceToTarget;
            _anim.GetBehaviour<PatrolMageScript>().distanceToTarget = distanceToTarget;
            _anim.GetBehaviour<MageWalkToPlayer>().distanceToTarget = distanceToTarget;
            _anim.GetBehaviour<MageAttackScript>().distanceToTarget = distanceToTarget;

            _anim.GetBehaviour<IdleMageScript>().isCanAttack = isCanAttack;
            _anim.GetBehaviour<PatrolMageScript>().isCanAttack = isCanAttack;
            // Example: at 3.5 units with the target's hero state set to attack, isCanAttack
            // becomes true. The idle and patrol states get it on the next frame, because their
            // copies were already set above.
            if (Vector3.Distance(transform.position, target.gameObject.transform.position) < 4
                && target.GetComponent<TestSoldierAttack>()._heroStat == TestSoldierAttack.HeroState.attack)
            {
                isCanAttack = true;
            }
        }
    }

    private IEnumerator waitRespawn()
    {
        if (prefabInit != null)
        {

            // A prefabInit copy is left where the mage stood before it is moved.
            Instantiate(prefabInit, transform.position, Quaternion.identity);
        }
        // The mage jumps to a random patrol point with its box collider off for delayRespawn
        // seconds. After the wait, "state" 0, the value patrol sets on arrival, is applied and the
        // collider comes back.
        gameObject.transform.position = patrolPoints[Random.Range(0, patrolPoints.Length)];
        GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(delayRespawn);
        _anim.SetInteger("state", 0);
        GetComponent<BoxCollider>().enabled = true;
    }
}
