// Stand-in for the CN Controls package: the input manager, where a virtual axis that a control
// registered wins over the engine's Input, and the D-pad axis control.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();
        public static void RegisterVirtualAxis(VirtualAxis axis) => axes[axis.Name] = axis;
        public static void UnregisterVirtualAxis(VirtualAxis axis) { if (axes.TryGetValue(axis.Name, out var a) && a == axis) axes.Remove(axis.Name); }
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var a) ? a.Value : Input.GetAxis(axisName);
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
