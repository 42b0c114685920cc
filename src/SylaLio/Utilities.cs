using System;
using System.Collections.Generic;
using UnityEngine;

namespace SylaLio {
    public static class maths {
        public static float Clamp01(float value) {
            return Math.Clamp(value, 0, 1);
        }

        /// <summary>
        /// Maps value from from1..to1 onto from2..to2, so 0.25 from 0..1 onto -10..10 gives -5.
        /// </summary>
        public static float Remap(this float value, float from1, float to1, float from2, float to2) {
            return from2 + (value - from1) / (to1 - from1) * (to2 - from2);
        }

        /// <summary>
        /// Remap that stays within from2..to2.
        /// </summary>
        public static float RemapClamped(float value, float from1, float to1, float from2, float to2) {
            return from2 + Clamp01((value - from1) / (to1 - from1)) * (to2 - from2);
        }
    }

    public static class Vector {
        /// <summary>
        /// Each axis held between min and max.
        /// </summary>
        public static Vector3 Clamp(Vector3 value, Vector3 min, Vector3 max) {
            return new Vector3(Math.Max(min.x, Math.Min(max.x, value.x)), Math.Max(min.y, Math.Min(max.y, value.y)), Math.Max(min.z, Math.Min(max.z, value.z)));
        }

        /// <summary>
        /// The line shows exactly these points; an empty list clears it.
        /// </summary>
        public static void SetPositionsList(this LineRenderer lineRenderer, List<Vector3> positions) {
            lineRenderer.positionCount = positions.Count;
            lineRenderer.SetPositions(positions.ToArray());
        }
    }

    public static class Debog {
        /// <summary>
        /// Logs the message, named by its type unless it is a plain log.
        /// </summary>
        public static void Log(object message, LogType type) {
            Debug.Log(type == LogType.Log ? message : type + ": " + message);
        }
    }

    /// <summary>
    /// An editor button that calls the method with argument; a method may have several.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ButtonAttribute : Attribute {
        public ButtonAttribute(string label, object argument) {
        }
    }
}
