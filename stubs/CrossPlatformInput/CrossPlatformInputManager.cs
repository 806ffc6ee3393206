// Stand-in for Unity Standard Assets' CrossPlatformInput: virtual axes, set by touch buttons or the host.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string name) { float v; axes.TryGetValue(name, out v); return v; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
	}

	public class AxisTouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public string axisName = "Vertical";
		public float axisValue = 1;
		/// <summary>
		/// Sets the full value at once, while the Standard Assets button moves toward it at
		/// responseSpeed.
		/// </summary>
		public void OnPointerDown(PointerEventData data) { CrossPlatformInputManager.SetAxis(axisName, axisValue); }
		public void OnPointerUp(PointerEventData data) { CrossPlatformInputManager.SetAxis(axisName, 0); }
	}
}
