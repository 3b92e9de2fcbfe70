// Stands in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions and the UI module):
// the DO* methods src calls on Transform, Camera, Graphic, CanvasGroup and Slider.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float e, bool snapping = false)
        {
            float v = a + (b - a) * e;
            return snapping ? (float)Math.Round(v) : v;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float e, bool snapping = false)
        {
            return new Vector3(Lerp(a.x, b.x, e, snapping), Lerp(a.y, b.y, e, snapping), Lerp(a.z, b.z, e, snapping));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.position.y, e =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(p.x, Lerp(from, endValue, e, snapping), p.z);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default(Vector3);
            return new Tweener(target, duration, () => from = target.localPosition, e => target.localPosition = Lerp(from, endValue, e, snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.localPosition.x, e =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(Lerp(from, endValue, e, snapping), p.y, p.z);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.localPosition.y, e =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, Lerp(from, endValue, e, snapping), p.z);
            });
        }

        // A linear path from the current local position through the waypoints, at constant speed.
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathType, pathMode, resolution and gizmoColor are never read, so the path is always
            // straight segments; DOTween curves it through the waypoints for PathType.CatmullRom.
            Vector3[] points = new Vector3[path.Length + 1];
            float[] lengths = new float[path.Length];
            float total = 0;
            return new Tweener(target, duration, () =>
            {
                points[0] = target.localPosition;
                path.CopyTo(points, 1);
                for (int i = 0; i < lengths.Length; i++)
                {
                    Vector3 d = points[i + 1] - points[i];
                    lengths[i] = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
                    total += lengths[i];
                }
            }, e =>
            {
                float left = Math.Max(0, Math.Min(1, e)) * total;
                int i = 0;
                while (i < lengths.Length - 1 && left > lengths[i])
                {
                    left -= lengths[i];
                    i++;
                }
                target.localPosition = lengths.Length == 0 ? points[0] : Lerp(points[i], points[i + 1], lengths[i] > 0 ? Math.Min(1, left / lengths[i]) : 1);
            });
        }

        // Fast takes the short way round on each axis; FastBeyond360 turns the full difference.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Any mode other than Fast tweens to endValue as absolute Euler angles, WorldAxisAdd
            // and LocalAxisAdd included, which in DOTween add endValue to the current rotation
            // instead.
            Vector3 from = default(Vector3);
            Vector3 to = endValue;
            return new Tweener(target, duration, () =>
            {
                from = target.eulerAngles;
                if (mode == RotateMode.Fast)
                {
                    to = from + new Vector3(Shortest(endValue.x - from.x), Shortest(endValue.y - from.y), Shortest(endValue.z - from.z));
                }
            }, e => target.eulerAngles = Lerp(from, to, e));
        }

        static float Shortest(float delta)
        {
            delta %= 360;
            return delta > 180 ? delta - 360 : delta < -180 ? delta + 360 : delta;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(target, duration, () => from = target.localScale, e => target.localScale = Lerp(from, endValue, e));
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.orthographicSize, e => target.orthographicSize = Lerp(from, endValue, e));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = default(Color);
            return new Tweener(target, duration, () => from = target.color, e =>
                target.color = new Color(Lerp(from.r, endValue.r, e), Lerp(from.g, endValue.g, e), Lerp(from.b, endValue.b, e), Lerp(from.a, endValue.a, e)));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.alpha, e => target.alpha = Lerp(from, endValue, e));
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.value, e => target.value = Lerp(from, endValue, e, snapping));
        }
    }
}
