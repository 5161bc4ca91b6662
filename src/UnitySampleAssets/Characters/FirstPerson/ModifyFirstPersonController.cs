using UnityEngine;

namespace UnitySampleAssets.Characters.FirstPerson
{
    /// <summary>
    /// Touch first-person controller: moves by the Horizontal/Vertical axes and turns the view by the
    /// touch axes times the settings' sensitivity, unless locked.
    /// </summary>
    public class ModifyFirstPersonController : MonoBehaviour
    {
        public bool isLock;
        public float walkSpeed = 5f;
        public Transform cameraTransform;

        private void Update()
        {
            if (isLock)
            {
                return;
            }
            var move = transform.forward * CnControls.CnInputManager.GetAxis("Vertical")
                + transform.right * CnControls.CnInputManager.GetAxis("Horizontal");
            move.y = 0;
            transform.position += move * walkSpeed * Time.deltaTime;

            float sensitivity = MySingletonClass.Instance.senstitivity;
            transform.Rotate(0, CnControls.CnInputManager.GetAxis("MouseTouchX") * sensitivity, 0);
            if (cameraTransform != null)
            {
                cameraTransform.Rotate(-CnControls.CnInputManager.GetAxis("MouseTouchY") * sensitivity, 0, 0);
            }
        }
    }
}
