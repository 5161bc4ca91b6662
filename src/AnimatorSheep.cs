/*
 * Runs a sheep enemy. Each frame it copies its tuning values, its NavMeshAgent, its target and the
 * current distance to that target into the state-machine behaviours on its child Animator, and
 * those behaviours set the "state" integer. Awake builds three random patrol points around the
 * spawn position; the patrol behaviour and waitRespawn pick from them. The sheep turns aggressive
 * (isCanAttack) only after the tagged target comes within 4 units while that target's
 * TestSoldierAttack state is attack. When the shared singleton reports game over, the component
 * disables itself and stops feeding the behaviours.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class AnimatorSheep : MonoBehaviour
{
    private AudioSource _as;
    private Animator _anim;
    public float reactionDistance;
    public float attackDistance;

    public GameObject target;
    public string tagTarget;
    private float distanceToTarget;

    private NavMeshAgent _nav;

    /// <summary>
    /// Whatever is assigned in the inspector is replaced in Awake.
    /// </summary>
    public Vector3[] patrolPoints;                      //колличество и размер обьектов
    public string tagPatrolPoints;
    public float maxRemainingDistance = 10.0f;
    public bool useRandomRemainingDistance = false;

    public float creepCurHP;
    public float creepMaxHP;
    public float creepDamage;
    public GameObject prefabInit;
    public bool isCanAttack;
    public bool isGameOver;
    public float delayRespawn;

    public AudioClip patrolSound;
    public AudioClip attackSound;

    void Awake()
    {
        // Always three entries, whatever was assigned before.
        patrolPoints = new Vector3[3];
        _as = GetComponent<AudioSource>();
        // The starting health is copied to SheepAttackScript every frame, and that script moves to
        // state 5 once it reaches zero or less.
        creepCurHP = creepMaxHP;

        _nav = GetComponent<NavMeshAgent>();
        _anim = GetComponentInChildren<Animator>();

        for (int pp = 0; pp < patrolPoints.Length; pp++)
        {
            //рандомные точки для случайного перемещения возле точки респавна
            patrolPoints[pp] = transform.position + Random.insideUnitSphere * 25.0f;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    public void playAttackSound()
    {
        // It starts only when nothing is playing. SheepAttackScript calls it every update, so this
        // check keeps the clip from restarting each frame.
        if (attackSound != null && !_as.isPlaying)
        {
            _as.clip = attackSound;
            _as.Play();
        }
    }

    public void playPatrolSound()
    {
        // There is no isPlaying check, so this cuts off any clip already playing on the shared
        // AudioSource.
        if (patrolSound != null)
        {
            _as.clip = patrolSound;
            _as.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is read from the singleton every frame. Once it is true, disabling the
        // component stops all the pushes below.
        isGameOver = MySingletonClass.Instance.isGameOver;
        if (isGameOver)
            this.enabled = false;
        else
        {

            // The tag lookup repeats each frame for as long as no target is set.
            if (target == null)
            {
                target = GameObject.FindGameObjectWithTag(tagTarget);
            }
            // GetBehaviour returns the first behaviour of that type on the controller. The values
            // are pushed every frame, so changes made here reach the behaviours on the next
            // update.
            _anim.GetBehaviour<PatrolSheepScript>().reactionDistance = reactionDistance;
            _anim.GetBehaviour<PatrolSheepScript>().attackDistance = attackDistance;

            _anim.GetBehaviour<PatrolSheepScript>()._nav = _nav;
            _anim.GetBehaviour<PatrolSheepScript>().maxRemainingDistance = maxRemainingDistance;
            _anim.GetBehaviour<PatrolSheepScript>().useRandomRemainingDistance = useRandomRemainingDistance;
            _anim.GetBehaviour<PatrolSheepScript>()._player = target;

            _anim.GetBehaviour<IdleSheepScript>().reactionDistance = reactionDistance;
            _anim.GetBehaviour<IdleSheepScript>().attackDistance = attackDistance;

            _anim.GetBehaviour<IdleSheepScript>()._nav = _nav;
            _anim.GetBehaviour<IdleSheepScript>()._player = target;

            _anim.GetBehaviour<SheepWalkToPlayer>().reactionDistance = reactionDistance;
            _anim.GetBehaviour<SheepWalkToPlayer>().attackDistance = attackDistance;

            _anim.GetBehaviour<SheepWalkToPlayer>()._nav = _nav;
            _anim.GetBehaviour<SheepWalkToPlayer>().player = target;


            _anim.GetBehaviour<SheepAttackScript>().reactionDistance = reactionDistance;
            _anim.GetBehaviour<SheepAttackScript>().attackDistance = attackDistance;

            _anim.GetBehaviour<SheepAttackScript>()._player = target;
            _anim.GetBehaviour<SheepAttackScript>().creepDamage = creepDamage;
            // Health is forwarded so the attack state's death check sees the current value.
            _anim.GetBehaviour<SheepAttackScript>().creepCurHP = creepCurHP;

            _anim.GetBehaviour<SheepAttackScript>()._nav = _nav;

            // One distance is computed per frame and shared by all four behaviours.
            distanceToTarget = Vector3.Distance(transform.position, target.transform.position);

            _anim.GetBehaviour<IdleSheepScript>().distanceToTarget = distanceToTarget;
            _anim.GetBehaviour<PatrolSheepScript>().distanceToTarget = distanceToTarget;
            _anim.GetBehaviour<SheepWalkToPlayer>().distanceToTarget = distanceToTarget;
            _anim.GetBehaviour<SheepAttackScript>().distanceToTarget = distanceToTarget;

            // These copies run before the check below, so a change of isCanAttack in this frame
            // reaches Idle and Patrol one frame later. SheepWalkToPlayer and SheepAttackScript
            // never receive it.
            _anim.GetBehaviour<IdleSheepScript>().isCanAttack = isCanAttack;
            _anim.GetBehaviour<PatrolSheepScript>().isCanAttack = isCanAttack;
            // The non-short-circuit & evaluates both sides every frame. Example: at 3.5 units with
            // the hero in attack, isCanAttack becomes true and stays true until waitRespawn clears
            // it.
            if (Vector3.Distance(transform.position, target.gameObject.transform.position) < 4 &
                target.GetComponent<TestSoldierAttack>()._heroStat == TestSoldierAttack.HeroState.attack)
            {
                isCanAttack = true;
            }
        }
    }
    /// <summary>
    /// The coroutine drops prefabInit at the current spot and teleports the sheep to a random
    /// patrol point. It hides the collider for delayRespawn seconds, then resets the animator to
    /// state 0 and clears aggression. It must be run with StartCoroutine.
    /// </summary>
    IEnumerator waitRespawn()
    {
        if (prefabInit != null)
        {
            Instantiate(prefabInit, transform.position, Quaternion.identity);
        }
        gameObject.transform.position = patrolPoints[Random.Range(0, patrolPoints.Length)];
        GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(delayRespawn);
        _anim.SetInteger("state", 0);
        isCanAttack = false;
        GetComponent<BoxCollider>().enabled = true;
    }
}
