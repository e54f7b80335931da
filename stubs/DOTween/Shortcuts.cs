// Stand-in for DOTween's shortcut extensions on engine and UI types (each tween's target is the object it moves).
using System;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static T On<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        static Tweener Float(object target, DOGetter<float> g, DOSetter<float> s, float end, float d) { return DOTween.To(g, s, end, d).On(target); }
        static Tweener Vec3(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float d) { return DOTween.To(g, s, end, d).On(target); }

        /// <summary>
        /// snapping is ignored by this and every other shortcut in this stub, unlike DOTween, which
        /// rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float d, bool snapping = false) { return Vec3(t, () => t.position, v => t.position = v, end, d); }
        public static Tweener DOMoveX(this Transform t, float end, float d, bool snapping = false) { return Float(t, () => t.position.x, v => { var p = t.position; p.x = v; t.position = p; }, end, d); }
        public static Tweener DOMoveY(this Transform t, float end, float d, bool snapping = false) { return Float(t, () => t.position.y, v => { var p = t.position; p.y = v; t.position = p; }, end, d); }
        public static Tweener DOMoveZ(this Transform t, float end, float d, bool snapping = false) { return Float(t, () => t.position.z, v => { var p = t.position; p.z = v; t.position = p; }, end, d); }
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float d, bool snapping = false) { return Vec3(t, () => t.localPosition, v => t.localPosition = v, end, d); }
        public static Tweener DOLocalMoveX(this Transform t, float end, float d, bool snapping = false) { return Float(t, () => t.localPosition.x, v => { var p = t.localPosition; p.x = v; t.localPosition = p; }, end, d); }
        public static Tweener DOLocalMoveY(this Transform t, float end, float d, bool snapping = false) { return Float(t, () => t.localPosition.y, v => { var p = t.localPosition; p.y = v; t.localPosition = p; }, end, d); }
        public static Tweener DOLocalMoveZ(this Transform t, float end, float d, bool snapping = false) { return Float(t, () => t.localPosition.z, v => { var p = t.localPosition; p.z = v; t.localPosition = p; }, end, d); }
        public static Tweener DOScale(this Transform t, Vector3 end, float d) { return Vec3(t, () => t.localScale, v => t.localScale = v, end, d); }
        public static Tweener DOScale(this Transform t, float end, float d) { return DOScale(t, new Vector3(end, end, end), d); }
        public static Tweener DOScaleX(this Transform t, float end, float d) { return Float(t, () => t.localScale.x, v => { var s = t.localScale; s.x = v; t.localScale = s; }, end, d); }
        public static Tweener DOScaleY(this Transform t, float end, float d) { return Float(t, () => t.localScale.y, v => { var s = t.localScale; s.y = v; t.localScale = s; }, end, d); }
        /// <summary>Euler angles tweened from the current ones; Fast takes the shortest way round.</summary>
        static Tweener Rotate(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d, RotateMode mode)
        {
            return Vec3(t, () =>
            {
                var from = get();
                // Any mode other than Fast tweens the Euler values straight from the current ones
                // to end, unlike DOTween, where WorldAxisAdd and LocalAxisAdd add end as a
                // rotation and FastBeyond360 can turn more than a full circle.
                if (mode != RotateMode.Fast) return from;
                for (int i = 0; i < 3; i++) { float diff = Mathf.DeltaAngle(from[i], end[i]); from[i] = end[i] - diff; }
                return from;
            }, v => set(v), end, d);
        }
        public static Tweener DORotate(this Transform t, Vector3 end, float d, RotateMode mode = RotateMode.Fast) { return Rotate(t, () => t.eulerAngles, v => t.eulerAngles = v, end, d, mode); }
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float d, RotateMode mode = RotateMode.Fast) { return Rotate(t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, d, mode); }
        public static Tweener DOLocalRotateQuaternion(this Transform t, Quaternion end, float d)
        {
            Quaternion from = Quaternion.identity;
            return DOTween.To(() => 0f, f => t.localRotation = Quaternion.SlerpUnclamped(from, end, f), 1f, d).OnStart(() => from = t.localRotation).On(t);
        }
        public static Tweener DORotateQuaternion(this Transform t, Quaternion end, float d)
        {
            Quaternion from = Quaternion.identity;
            return DOTween.To(() => 0f, f => t.rotation = Quaternion.SlerpUnclamped(from, end, f), 1f, d).OnStart(() => from = t.rotation).On(t);
        }
        public static Tweener DOLookAt(this Transform t, Vector3 towards, float d) { return DORotate(t, Quaternion.LookRotation(towards - t.position).eulerAngles, d); }
        /// <summary>Random offsets that fade out, then back to where it was.</summary>
        public static Tweener DOShakePosition(this Transform t, float d, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 origin = Vector3.zero;
            Tweener tw = null;
            tw = DOTween.To(() => 0f, f =>
            {
                if (f >= 1) { t.localPosition = origin; return; }
                float k = fadeOut ? 1 - f : 1;
                // vibrato and randomness are ignored in this stub, unlike DOTween, which uses them
                // to set how many shakes happen and how their directions vary; here a new random
                // offset is applied on every update.
                t.localPosition = origin + Vector3.Scale(UnityEngine.Random.insideUnitSphere, strength) * k;
            }, 1f, d).SetEase(Ease.Linear).OnStart(() => origin = t.localPosition).On(t);
            return tw;
        }
        public static Tweener DOShakePosition(this Transform t, float d, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) { return DOShakePosition(t, d, Vector3.one * strength, vibrato, randomness, snapping, fadeOut); }
        /// <summary>
        /// Does not shake in this stub, unlike DOTween: it tweens the scale to the value it already
        /// has, so the object does not visibly change.
        /// </summary>
        public static Tweener DOShakeScale(this Transform t, float d, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true) { return DOScale(t, t.localScale, d); }
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float d, int vibrato = 10, float elasticity = 1)
        {
            Vector3 origin = Vector3.one;
            // vibrato and elasticity are ignored here, unlike DOTween, which springs back and
            // forth several times; this gives one sine swell out to punch and back to the start
            // scale.
            return DOTween.To(() => 0f, f => t.localScale = origin + punch * Mathf.Sin(f * Mathf.PI), 1f, d).SetEase(Ease.Linear).OnStart(() => origin = t.localScale).On(t);
        }
        /// <summary>Moves along the waypoints from where it is (Catmull-Rom through them, or straight lines).</summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float d, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] pts = null;
            // pathMode, resolution and gizmoColor are ignored in this stub; each segment also
            // takes an equal share of the time whatever its length, unlike DOTween, which moves
            // along the path at a speed set by its length.
            return DOTween.To(() => 0f, f => t.position = PathPoint(pts, pathType, f), 1f, d)
                .OnStart(() => pts = new[] { t.position }.Concat(path).ToArray()).On(t);
        }
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float d, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] pts = null;
            return DOTween.To(() => 0f, f => t.localPosition = PathPoint(pts, pathType, f), 1f, d)
                .OnStart(() => pts = new[] { t.localPosition }.Concat(path).ToArray()).On(t);
        }
        internal static Vector3 PathPoint(Vector3[] p, PathType type, float f)
        {
            if (p == null || p.Length == 0) return Vector3.zero;
            if (p.Length == 1 || f <= 0) return p[0];
            if (f >= 1) return p[p.Length - 1];
            int segs = p.Length - 1;
            float x = f * segs; int i = Math.Min((int)x, segs - 1); float u = x - i;
            if (type == PathType.Linear) return Vector3.LerpUnclamped(p[i], p[i + 1], u);
            Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, segs)];
            return 0.5f * (2 * p1 + (-p0 + p2) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (-p0 + 3 * p1 - 3 * p2 + p3) * (u * u * u));
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float d, bool snapping = false) { return DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = v, end, d).On(t); }
        public static Tweener DOAnchorPosX(this RectTransform t, float end, float d, bool snapping = false) { return Float(t, () => t.anchoredPosition.x, v => t.anchoredPosition = new Vector2(v, t.anchoredPosition.y), end, d); }
        public static Tweener DOAnchorPosY(this RectTransform t, float end, float d, bool snapping = false) { return Float(t, () => t.anchoredPosition.y, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v), end, d); }
        public static Tweener DOSizeDelta(this RectTransform t, Vector2 end, float d, bool snapping = false) { return DOTween.To(() => t.sizeDelta, v => t.sizeDelta = v, end, d).On(t); }

        public static Tweener DOFade(this CanvasGroup g, float end, float d) { return Float(g, () => g.alpha, v => g.alpha = v, end, d); }
        public static Tweener DOFade(this Graphic g, float end, float d) { return DOTween.ToAlpha(() => g.color, c => g.color = c, end, d).On(g); }
        public static Tweener DOColor(this Graphic g, Color end, float d) { return DOTween.To(() => g.color, c => g.color = c, end, d).On(g); }
        public static Tweener DOFillAmount(this Image i, float end, float d) { return Float(i, () => i.fillAmount, v => i.fillAmount = v, end, d); }
        public static Tweener DOValue(this Slider s, float end, float d, bool snapping = false) { return Float(s, () => s.value, v => s.value = v, end, d); }
        public static Tweener DONormalizedPos(this ScrollRect s, Vector2 end, float d, bool snapping = false) { return DOTween.To(() => s.normalizedPosition, v => s.normalizedPosition = v, end, d).On(s); }
        public static Tweener DOHorizontalNormalizedPos(this ScrollRect s, float end, float d, bool snapping = false) { return Float(s, () => s.horizontalNormalizedPosition, v => s.horizontalNormalizedPosition = v, end, d); }
        public static Tweener DOVerticalNormalizedPos(this ScrollRect s, float end, float d, bool snapping = false) { return Float(s, () => s.verticalNormalizedPosition, v => s.verticalNormalizedPosition = v, end, d); }
        /// <summary>Types the new text in, one character after another.</summary>
        public static Tweener DOText(this Text t, string end, float d, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            // richTextEnabled, scrambleMode and scrambleChars are ignored in this stub, unlike
            // DOTween, which keeps rich-text tags whole and can show scrambled characters before
            // the text settles.
            return DOTween.To(() => 0f, f => t.text = end.Substring(0, Mathf.Clamp(Mathf.RoundToInt(f * end.Length), 0, end.Length)), 1f, d).SetEase(Ease.Linear).On(t);
        }
        public static Tweener DOFade(this Material m, float end, float d) { return DOTween.ToAlpha(() => m.color, c => m.color = c, end, d).On(m); }
        public static Tweener DOColor(this Material m, Color end, float d) { return DOTween.To(() => m.color, c => m.color = c, end, d).On(m); }
        public static Tweener DOFade(this SpriteRenderer r, float end, float d) { return DOTween.ToAlpha(() => r.color, c => r.color = c, end, d).On(r); }
        public static Tweener DOColor(this SpriteRenderer r, Color end, float d) { return DOTween.To(() => r.color, c => r.color = c, end, d).On(r); }
        public static Tweener DOFade(this AudioSource a, float end, float d) { return Float(a, () => a.volume, v => a.volume = v, end, d); }

        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
        public static int DOKill(this Material target, bool complete = false) { return DOTween.Kill(target, complete); }
        public static int DOComplete(this Component target) { return DOTween.Complete(target); }
        public static int DOPause(this Component target) { return DOTween.Pause(target); }
        public static int DOPlay(this Component target) { return DOTween.Play(target); }
    }
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }
}
