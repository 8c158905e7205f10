using UnityEngine;

namespace CALBEVIK
{
    /// <summary>
    /// An easing curve set in the scene; Evaluate maps elapsed 0..1 to progress 0..1.
    /// </summary>
    [System.Serializable]
    public class AISAnimationCurve
    {
        public float Evaluate(float t)
        {
            t = Mathf.Clamp01(t);
            return t * t * (3f - 2f * t);
        }
    }

    /// <summary>
    /// Moves a transform's local position to a target over the given seconds along a curve.
    /// </summary>
    public class Animation2D : MonoBehaviour
    {
        public enum AnimationMode { LocalPosition }

        Vector3 from, to;
        float delay, duration, elapsed;
        AISAnimationCurve curve;

        /// <summary>
        /// The flag and the last vector are not used by a position move.
        /// </summary>
        public static void DoAnimate(Transform target, Vector3 to, AnimationMode mode, bool flag, float delay, AISAnimationCurve curve, float duration, Vector3 unused)
        {
            Animation2D animation = target.gameObject.AddComponent<Animation2D>();
            animation.from = target.localPosition;
            animation.to = to;
            animation.delay = delay;
            animation.curve = curve;
            animation.duration = duration;
        }

        void Update()
        {
            elapsed += Time.deltaTime;
            if (elapsed < delay)
            {
                return;
            }
            float t = duration > 0 ? (elapsed - delay) / duration : 1f;
            transform.localPosition = Vector3.Lerp(from, to, curve.Evaluate(t));
            if (t >= 1f)
            {
                Destroy(this);
            }
        }
    }
}
