using System;
using System.Collections.Generic;
using UnityEngine;

namespace SylaLio {
    /// <summary>
    /// Runs tweens on unscaled time, so they go on while time is stopped. They live on one object,
    /// made when first needed and kept across scene loads.
    /// </summary>
    public class Tween : MonoBehaviour {
        class Job {
            public Action<float> onUpdate;
            public Action onComplete;
            public float duration, time;
            public object owner;
        }

        static Tween runner;
        readonly List<Job> jobs = new List<Job>();

        /// <summary>
        /// Calls onUpdate with the progress 0..1 each frame, ending on exactly 1, then onComplete.
        /// </summary>
        public static void DoTween(Action<float> onUpdate, float duration, Action onComplete = null) {
            DoTween(onUpdate, duration, 0, onComplete, null);
        }

        /// <summary>
        /// A tween with an owner replaces the one running for that owner.
        /// </summary>
        internal static void DoTween(Action<float> onUpdate, float duration, float delay, Action onComplete, object owner) {
            if (!runner) {
                GameObject host = new GameObject("Tween");
                DontDestroyOnLoad(host);
                runner = host.AddComponent<Tween>();
            }
            if (owner != null) runner.jobs.RemoveAll(job => job.owner == owner);
            runner.jobs.Add(new Job { onUpdate = onUpdate, onComplete = onComplete, duration = duration, time = -delay, owner = owner });
        }

        void Update() {
            foreach (Job job in jobs.ToArray()) {
                job.time += Time.unscaledDeltaTime;
                if (job.time < 0) continue;
                float progress = job.duration > 0 ? maths.Clamp01(job.time / job.duration) : 1;
                job.onUpdate(progress);
                if (progress < 1) continue;
                jobs.Remove(job);
                if (job.onComplete != null) job.onComplete();
            }
        }
    }

    /// <summary>
    /// Scale tweens; a new one on a transform replaces the one running on it.
    /// </summary>
    public static class TransformTween {
        /// <summary>
        /// Out to scale and back to the scale it had, on the Cloche ease.
        /// </summary>
        public static void Bump(this Transform transform, Vector3 scale, float duration = 0.15f, float delay = 0, EaseType type = EaseType.Cloche, EaseFunc func = EaseFunc.Quard) {
            ReScale(transform, scale, duration, delay, type, func);
        }

        public static void ReScale(this Transform transform, Vector3 scale, float duration = 0.15f, float delay = 0, EaseType type = EaseType.InOut, EaseFunc func = EaseFunc.Quard) {
            Vector3 start = transform.localScale;
            Tween.DoTween(delegate (float time) { transform.localScale = Vector3.Lerp(start, scale, time.EaseBrush(0, type, func)); }, duration, delay, null, transform);
        }

        /// <summary>
        /// Back to one at once, ending any scale tween on the transform.
        /// </summary>
        public static void ResetScale(this Transform transform) {
            transform.localScale = Vector3.one;
            ReScale(transform, Vector3.one, 0);
        }

        /// <summary>
        /// Widens by x and flattens by y, then back.
        /// </summary>
        public static void BumpSqueezed(this Transform transform, float x, float y, float duration = 0.15f, float delay = 0, EaseFunc func = EaseFunc.Quard, EaseType type = EaseType.Cloche) {
            Vector3 scale = transform.localScale;
            Bump(transform, new Vector3(scale.x + x, scale.y - y, scale.z), duration, delay, type, func);
        }
    }
}

/// <summary>
/// InOut eases from 0 to 1; Cloche goes out and back: 0, 1 at the middle, then 0.
/// </summary>
public enum EaseType { InOut, Cloche }

/// <summary>
/// The power of the ease: Quard squares, Quart takes the fourth power.
/// </summary>
public enum EaseFunc { Quard, Quart }

public static class Ease {
    /// <summary>
    /// Eases x (0..1); brush blends the eased value toward the plain one, 0 keeping the ease and
    /// 1 giving the plain value.
    /// </summary>
    public static float EaseBrush(this float x, float brush, EaseType type, EaseFunc func) {
        float plain = type == EaseType.Cloche ? 1 - Math.Abs(2 * x - 1) : x;
        float power = func == EaseFunc.Quart ? 4 : 2;
        float eased = plain < 0.5f ? 0.5f * MathF.Pow(2 * plain, power) : 1 - 0.5f * MathF.Pow(2 - 2 * plain, power);
        return eased + (plain - eased) * brush;
    }
}
