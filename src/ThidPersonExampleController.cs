/*
 * Moves a CharacterController relative to the camera and faces it along its travel direction, with
 * gravity added as a constant downward velocity each frame.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{
	public float MovementSpeed = 10;
	
	private Transform _mainCameraTransform;
	private Transform _transform;
	private CharacterController _characterController;
	
	private void OnEnable()
	{
		_mainCameraTransform = Camera.main.GetComponent<Transform>();
		_characterController = GetComponent<CharacterController>();
		_transform = GetComponent<Transform>();
	}
	
	public void Update()
	{
		// Vertical goes into y, so the camera's flattened up axis supplies forward motion.
		var direction = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));
		
		var movementVector = Vector3.zero;
		// The 0.001 threshold ignores input shorter than about 0.03.
		if (direction.sqrMagnitude > 0.001f)
		{
			movementVector = _mainCameraTransform.TransformDirection(direction);
			movementVector.y = 0;
			movementVector.Normalize();
			_transform.forward = movementVector;
			movementVector *= MovementSpeed;
		}
		movementVector += Physics.gravity;
		_characterController.Move(movementVector*Time.deltaTime);
	}
}
