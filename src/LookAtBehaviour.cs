using UnityEngine;

public class LookAtBehaviour : MonoBehaviour
{
    // The target marker.
    public Transform Target;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // With no Target assigned, the object keeps its current rotation.
        if (Target != null)
            transform.LookAt(Target);
    }
}
