/*
 * Turns OriginTransform about its local up axis by horizontal input times RotationSpeed degrees
 * per second, so full input at 15 gives 15 degrees.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Examples.Scenes.TouchpadCamera
{
	public class RotateCamera : MonoBehaviour
	{
		public Transform OriginTransform;
		public float RotationSpeed = 15f;


		public void Update()
		{
			var movementX = CnControls.CnInputManager.GetAxis("Horizontal");
			
			OriginTransform.Rotate(Vector3.up, movementX * Time.deltaTime * RotationSpeed);
		}
	}
}
