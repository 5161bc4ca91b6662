// Stand-in for the CN Controls package: the input manager, where a virtual axis that a control
// registered wins over the engine's Input, and the D-pad axis control.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly List<VirtualAxis> axes = new List<VirtualAxis>();
        public static void RegisterVirtualAxis(VirtualAxis axis) => axes.Add(axis);
        public static void UnregisterVirtualAxis(VirtualAxis axis) => axes.Remove(axis);
        /// <summary>The value of a pressed control's axis of that name, else the engine's.</summary>
        public static float GetAxis(string axisName) =>
            axes.Find(a => a.Name == axisName && a.Value != 0)?.Value ?? Input.GetAxis(axisName);
        public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
    }

    public class DpadAxis : MonoBehaviour
    {
        public string AxisName;
        public float AxisMultiplier = 1f;
        public RectTransform RectTransform { get; private set; }
        VirtualAxis axis;
        int lastFingerId = -1;

        void Awake() => RectTransform = GetComponent<RectTransform>();
        void OnEnable() => CnInputManager.RegisterVirtualAxis(axis ??= new VirtualAxis(AxisName));
        void OnDisable() => CnInputManager.UnregisterVirtualAxis(axis);

        public void Press(Vector2 screenPoint, Camera eventCamera, int pointerId)
        {
            axis.Value = AxisMultiplier;
            lastFingerId = pointerId;
        }

        public void TryRelease(int pointerId)
        {
            if (pointerId != lastFingerId) return;
            axis.Value = 0f;
            lastFingerId = -1;
        }
    }
}
