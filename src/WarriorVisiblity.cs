/*
 * Switches a warrior off while no camera renders it and the player is not near: its NavMeshAgent,
 * AnimatorWarrior and first child are disabled. They are switched back on when it becomes visible.
 * A trigger marks the player as near. At night a night hunter is always treated as near and is
 * forced visible.
 */
using UnityEngine;

public class WarriorVisiblity : MonoBehaviour
{

    public AnimatorWarrior animW;
    public GameObject child;

    public bool isPlayerNear;

    public bool isVisible;

    public NavMeshAgent _navAgent;

    // Use this for initialization
    void Start()
    {
        animW = GetComponent<AnimatorWarrior>();
        child = transform.GetChild(0).gameObject;
        _navAgent = GetComponent<NavMeshAgent>();
        // Start applies the invisible handling at once to a warrior that begins out of view,
        // without waiting for a visibility change.
        if (!GetComponent<Renderer>().isVisible)
        {
            OnBecameInvisible();
        }
    }

    void Update()
    {
        if (MySingletonClass.Instance.isNight & animW.isNightHunter)
        {
            // Nothing here clears isPlayerNear, so after nightfall the warrior stays enabled until
            // the player leaves the trigger.
            isPlayerNear = true;
            if (!isVisible)
            {
                OnBecameVisible();
            }
        }
    }

    void OnTriggerEnter(Collider _collider) {
        if (_collider.tag=="Player")
        {

            isPlayerNear = true;
        }
    }



    void OnTriggerExit(Collider _collider)
    {
        if (_collider.tag == "Player")
        {
            isPlayerNear = false;
        }
    }


    void OnBecameVisible() {
        isVisible = true;
        _navAgent.enabled = true;
            animW.enabled = true;
            child.SetActive(true);
      
    }

    void OnBecameInvisible()
    {
        // While the player is inside the trigger, the warrior stays active even out of view.
        if (!isPlayerNear)
        {
            _navAgent.enabled = false;
            isVisible = false;
            animW.enabled = false;
            child.SetActive(false);
        }
      
    }
}
