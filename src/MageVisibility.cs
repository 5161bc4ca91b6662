/*
 * Turns a mage's nav agent, AnimatorMage and first child off when its renderer goes out of view,
 * and back on when it is seen again. A player inside the trigger, tracked by enter and exit, keeps
 * the mage active. At night a night-hunting mage is marked as near and forced visible, so it keeps
 * hunting off-screen.
 */
using UnityEngine;

public class MageVisibility : MonoBehaviour
{
    public AnimatorMage animM;
    public GameObject child;
    public bool isPlayerNear;
    public bool isVisible;
    public NavMeshAgent _navAgent;

    // Use this for initialization
    void Start()
    {
        animM = GetComponent<AnimatorMage>();
        child = transform.GetChild(0).gameObject;
        _navAgent = GetComponent<NavMeshAgent>();
        // Applies the hidden setup at once to a mage that starts out of view.
        if (GetComponent<Renderer>().isVisible == false)
        {
            OnBecameInvisible();
        }
    }

    void Update()
    {
        if (MySingletonClass.Instance.isNight && animM.isNightHunter)
        {
            isPlayerNear = true;
            if (!isVisible)
            {
                OnBecameVisible();
            }
        }

    }

    void OnTriggerEnter(Collider _collider)
    {
        if (_collider.tag == "Player")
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

    void OnBecameVisible()
    {
        isVisible = true;
        _navAgent.enabled = true;
        animM.enabled = true;
        child.SetActive(true);
    }

    void OnBecameInvisible()
    {
        if (!isPlayerNear)
        {
            _navAgent.enabled = false;
            isVisible = false;
            animM.enabled = false;
            child.SetActive(false);
        }

    }
}
