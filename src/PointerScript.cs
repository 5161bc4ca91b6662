/*
 * Shows a three-point LineRenderer on the first child while isShow is set. The line starts half a
 * unit above this object and ends 2 units toward the target, raised by 1. The child is activated
 * or deactivated to follow isShow.
 */
using UnityEngine;

public class PointerScript : MonoBehaviour
{

    public GameObject target;
    public bool isShow;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The child is switched on first, so the branch below can fill its points in the same
        // frame.
        if (isShow & !transform.GetChild(0).gameObject.activeSelf)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }

        if (isShow & transform.GetChild(0).gameObject.activeSelf)
        {
            // Points 0 and 1 coincide, so the visible segment runs from point 1 to point 2.
            transform.GetChild(0).GetComponent<LineRenderer>().SetPosition(0, transform.position + Vector3.up / 2);
            transform.GetChild(0).GetComponent<LineRenderer>().SetPosition(1, transform.position + Vector3.up / 2);
            if (target != null)
            {
                // The offset is normalised by dividing by the distance, then scaled by 2. Example:
                // a target 10 units ahead on x puts the tip at (2, 1, 0) relative to this object.
                transform.GetChild(0).GetComponent<LineRenderer>().SetPosition(2, transform.position + (target.transform.position - transform.position)
                                                                                 / Vector3.Distance(target.transform.position, transform.position) * 2 + Vector3.up);
            }
            else
            {
                Debug.Log(" Pointer Script target = null");
            }
        }

        // Hiding happens after drawing, so clearing isShow turns the line off within the same
        // frame.
        if (!isShow & transform.GetChild(0).gameObject.activeSelf)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
