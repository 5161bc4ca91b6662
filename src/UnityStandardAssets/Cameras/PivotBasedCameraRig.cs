using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	// This script is designed to be placed on the root object of a camera rig,
	// comprising 3 gameobjects, each parented to the next:
	// 	Camera Rig
	// 		Pivot
	// 			Camera

	public abstract class PivotBasedCameraRig : AbstractTargetFollower
    {
		// This script provides a basic structure for more specific
	    // camera rig types, containing the protected references
	    // to the pivot and camera transforms.

	    protected Transform m_Cam;                  // the transform of the camera
	    protected Transform m_Pivot;                // the point at which the camera pivots around
	    protected Vector3 m_LastTargetPosition;


	    /// <summary>
	    /// Needs a Camera among the children, whose direct parent becomes the pivot; with no camera
	    /// found this throws.
	    /// </summary>
	    protected virtual void Awake()
	    {
			// find the camera in the object hierarchy
		    m_Cam = GetComponentInChildren<Camera>().transform;
	        m_Pivot = m_Cam.parent;
	    }
	}
}
