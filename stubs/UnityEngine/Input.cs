// Stand-in for the Unity engine's input device, camera and screen. The host plays the device:
// it sets the axes, the mouse position and a mouse button press for the next frame (SetAxis,
// PressMouseButton and mousePosition's setter are not Unity APIs).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<int> pressed = new HashSet<int>(), down = new HashSet<int>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        // True only in the frame after the press.
        public static bool GetMouseButtonDown(int button) => down.Contains(button);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressMouseButton(int button) => pressed.Add(button);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            pressed.Clear();
            down.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        // A ray from the camera's position through the screen point, over the vertical field of view.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float height = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f), width = height * Screen.width / Screen.height;
            Vector3 direction = new Vector3((2f * position.x / Screen.width - 1f) * width, (2f * position.y / Screen.height - 1f) * height, 1f);
            return new Ray(transform.position, transform.rotation * direction);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float height = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * local.z, width = height * Screen.width / Screen.height;
            return new Vector3((local.x / width + 1f) / 2f * Screen.width, (local.y / height + 1f) / 2f * Screen.height, local.z);
        }
    }
}
