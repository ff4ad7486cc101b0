// Stand-in for DOTween (DG.Tweening), which no registry serves: Transform.DORotate with SetLoops.
// The tween is a component on its target, so the frame advances it and it ends with its target.
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode
    {
        LocalAxisAdd,
    }

    public class Tweener : MonoBehaviour
    {
        internal Vector3 endValue;
        internal float duration;
        float elapsed;
        int loops = 1;
        int loopsDone;

        /// <summary>
        /// -1 loops forever.
        /// </summary>
        public Tweener SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        void Update()
        {
            float step = Mathf.Min(Time.deltaTime, duration - elapsed);
            elapsed += step;
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + endValue * (step / duration));
            if (elapsed < duration)
                return;
            elapsed = 0;
            loopsDone++;
            if (loops != -1 && loopsDone >= loops)
                Destroy(this);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// LocalAxisAdd: endValue is added to the rotation over duration seconds.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Tweener tween = target.gameObject.AddComponent<Tweener>();
            tween.endValue = endValue;
            tween.duration = duration;
            return tween;
        }
    }
}
