// Stand-in for iTween, the third-party tween library (no registry serves it): MoveTo really moves
// the object to the position over the given seconds.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.duration = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, duration > 0 ? elapsed / duration : 1f);
        if (elapsed >= duration) Destroy(this);
    }
}
