/*
 * Routes pointer presses on a D-pad to its axes. Each DpadAxis whose rectangle holds the press
 * point gets the position, camera and pointer id, and on release every axis is asked to let go of
 * that id. VirtualAxis pairs a name with a float value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
	public class VirtualAxis
    {
		public VirtualAxis(string name)
        {
            Name = name;
        }
        
        public string Name { get; set; }
        public float Value { get; set; }
    }

    public class Dpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public DpadAxis[] DpadAxis;


        public Camera CurrentEventCamera { get; set; }


        private void Awake()
	    {

	    }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Keeps the last camera when the event brings none, so hit tests still have one.
            CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;
            foreach (var dpadAxis in DpadAxis)
            {
                if (RectTransformUtility.RectangleContainsScreenPoint(dpadAxis.RectTransform, eventData.position, CurrentEventCamera))
                {
                    dpadAxis.Press(eventData.position, CurrentEventCamera, eventData.pointerId);
                }
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            foreach (var dpadAxis in DpadAxis)
            {
                dpadAxis.TryRelease(eventData.pointerId);
            }
        }
    }
}
