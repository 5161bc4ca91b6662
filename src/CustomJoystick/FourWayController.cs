/*
 * Moves the object along whichever of four fixed directions best matches the joystick, at one unit
 * per second. The direction is turned into camera space and flattened onto the ground plane.
 */
using System;
using UnityEngine;

namespace CustomJoystick
{
	public class FourWayController : MonoBehaviour
    {
		private Transform _mainCameraTransform;
	    private readonly Vector3[] directionalVectors =
	    {
		    Vector3.forward, 	Vector3.back, 	Vector3.right, 	Vector3.left
	    };
	    
	    void Awake()
	    {
		    _mainCameraTransform = Camera.main.transform;
	    }

	    void Update()
	    {
		    var direction = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0, CnControls.CnInputManager.GetAxis("Vertical"));
	        
	        // return if the joystick has no direction/sensed no input
	        if (direction.sqrMagnitude < 0.00001f)
	            return;
	        
		    // Highest dot product wins: input (0.6,0,0.8) scores 0.8 forward, -0.8 back, 0.6 right
		    // and -0.6 left, so forward. On a tie the earlier entry stays, since the test is
		    // strict.
		    var bestMatchingVector = directionalVectors[0]; // default to first in list
	        var mostMatchingDotPruduct = Vector3.Dot(direction, bestMatchingVector);
	        
	        for (int i = 1; i < directionalVectors.Length; ++i)
	        {
		        float dotProduct = Vector3.Dot(direction, directionalVectors[i]);
	            if (dotProduct > mostMatchingDotPruduct)
	            {
		            bestMatchingVector = directionalVectors[i];
	                mostMatchingDotPruduct = dotProduct;
	            }
	        }
	        
	        var worldspaceJoystick = _mainCameraTransform.TransformDirection(bestMatchingVector);
	        // Zeroing y removes camera pitch, and Normalize restores unit length.
	        worldspaceJoystick.y = 0;
	        worldspaceJoystick.Normalize();
	        transform.position += worldspaceJoystick * Time.deltaTime;
    	}
	}
}
