// Stand-in for DOTween (DG.Tweening): tweens and sequences advanced by the engine's frames in virtual time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
    }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum UpdateType { Normal, Late, Fixed, Manual }

    public abstract class Tween
    {
        internal float m_duration, m_delay, m_elapsed, m_delayElapsed;
        internal int m_loops = 1, m_completedLoops;
        internal LoopType m_loopType;
        internal Ease m_ease = Ease.Unset;
        internal bool m_relative, m_playing = true, m_started, m_active = true, m_autoKill = true, m_unscaled, m_complete, m_nested;
        internal TweenCallback m_onComplete, m_onUpdate, m_onKill, m_onStart, m_onStepComplete;
        public object id;
        public object target;
        public float timeScale = 1;
        public bool active { get { return m_active; } }
        internal Tween() { DOTween.Add(this); }
        internal Ease EaseOrDefault { get { return m_ease == Ease.Unset ? DOTween.defaultEaseType : m_ease; } }
        internal float FullDuration { get { return m_delay + (m_loops < 0 ? float.PositiveInfinity : m_duration * m_loops); } }

        /// <summary>Captures start values the first time the tween runs.</summary>
        internal virtual void Begin() { }
        /// <summary>Applies the value for time t (0..duration) within the current loop.</summary>
        internal abstract void Apply(float t, int loop);

        /// <summary>Moves the tween to a position in time (delay included); fires callbacks it passes.</summary>
        internal void Goto(float time)
        {
            if (!m_active) return;
            if (time < m_delay) { m_delayElapsed = time; return; }
            if (!m_started) { m_started = true; Begin(); Fire(m_onStart); }
            float t = time - m_delay;
            int loop = m_duration <= 0 ? (m_loops < 0 ? 0 : m_loops - 1) : (int)(t / m_duration);
            if (m_loops >= 0 && loop >= m_loops) loop = m_loops - 1;
            float local = m_duration <= 0 ? m_duration : t - loop * m_duration;
            if (m_loops >= 0 && t >= m_duration * m_loops) local = m_duration;
            while (m_completedLoops < loop) { Apply(m_duration, m_completedLoops); m_completedLoops++; Fire(m_onStepComplete); }
            Apply(Math.Min(local, m_duration), loop);
            m_elapsed = t;
            Fire(m_onUpdate);
            if (m_loops >= 0 && t >= m_duration * m_loops - 1e-6f && !m_complete)
            {
                m_complete = true;
                Fire(m_onComplete);
                if (m_autoKill && !m_nested) Kill(false);
            }
        }
        internal void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); } catch (Exception e) { Debug.LogException(e); }
        }
        internal void Tick(float dt)
        {
            if (!m_playing || m_complete) return;
            if (target is UnityEngine.Object o && !o) { Kill(false); return; }
            float now = (m_started ? m_delay + m_elapsed : m_delayElapsed) + dt * timeScale;
            Goto(now);
        }
        internal void Kill(bool complete)
        {
            if (!m_active) return;
            if (complete && !m_complete && m_loops >= 0) Goto(FullDuration);
            m_active = false;
            DOTween.Remove(this);
            Fire(m_onKill);
        }
        internal virtual void Restart()
        {
            m_active = true; m_playing = true; m_complete = false; m_started = false;
            m_elapsed = m_delayElapsed = 0; m_completedLoops = 0;
            DOTween.Add(this);
        }
    }

    public class Tweener : Tween
    {
        readonly Action m_beginAction;
        readonly Action<float, int> m_apply;
        internal Tweener(Action begin, Action<float, int> apply) { m_beginAction = begin; m_apply = apply; }
        internal override void Begin() { m_beginAction?.Invoke(); }
        internal override void Apply(float t, int loop) { m_apply(t, loop); }
        /// <summary>The eased fraction at time t of a loop, reversed on odd Yoyo loops.</summary>
        internal float Fraction(float t, int loop)
        {
            float f = m_duration <= 0 ? 1 : Mathf.Clamp01(t / m_duration);
            if (m_loopType == LoopType.Yoyo && loop % 2 == 1) f = 1 - f;
            return EaseCurve.Evaluate(EaseOrDefault, f);
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween, TweenCallback cb)> m_items = new List<(float, Tween, TweenCallback)>();
        internal float m_lastStart;
        readonly HashSet<int> m_fired = new HashSet<int>();
        internal Sequence() { }
        internal void Add(float at, Tween t, TweenCallback cb)
        {
            if (t != null) { t.m_nested = true; DOTween.Remove(t); m_duration = Math.Max(m_duration, at + t.FullDuration); }
            else m_duration = Math.Max(m_duration, at);
            m_items.Add((at, t, cb));
        }
        internal override void Apply(float t, int loop)
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                var it = m_items[i];
                if (t + 1e-6f < it.at) continue;
                if (it.tween != null) it.tween.Goto(t - it.at);
                else if (m_fired.Add(i)) Fire(it.cb);
            }
            if (t >= m_duration - 1e-6f) m_fired.Clear();
        }
        internal override void Restart()
        {
            base.Restart();
            m_fired.Clear();
            foreach (var it in m_items) if (it.tween != null) { it.tween.m_active = true; it.tween.m_complete = false; it.tween.m_started = false; it.tween.m_completedLoops = 0; it.tween.m_elapsed = 0; }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> s_tweens = new List<Tween>();
        static bool s_hooked;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;
        public static LoopType defaultLoopType = LoopType.Restart;
        internal static void Add(Tween t)
        {
            if (!s_hooked) { s_hooked = true; UnityEngine.Engine.AddFrameHook(Update); }
            if (!s_tweens.Contains(t)) s_tweens.Add(t);
        }
        internal static void Remove(Tween t) { s_tweens.Remove(t); }
        static void Update()
        {
            foreach (var t in s_tweens.ToArray())
                if (t.m_active && !t.m_nested) t.Tick(t.m_unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
        }
        public static DG.Tweening.Sequence Sequence() { return new Sequence(); }
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) { return Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, (a, b) => b - a); }
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) { return Make(getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - a) * f), (a, b) => a + b, (a, b) => b - a); }
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) { return Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, (a, b) => b - a); }
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) { return Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, (a, b) => b - a); }
        public static Tweener To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration) { return Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b, (a, b) => b - a); }
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) { return Make(getter, setter, endValue, duration, Color.LerpUnclamped, (a, b) => a + b, (a, b) => b - a); }
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Make(getter, setter, new Color(0, 0, 0, endValue), duration, (a, b, f) => new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * f), (a, b) => new Color(a.r, a.g, a.b, a.a + b.a), (a, b) => b);
        }
        /// <summary>A tweener from the getter's value at start to the end value (or start + end when relative).</summary>
        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> diff)
        {
            T start = default(T), end = endValue;
            Tweener tw = null;
            tw = new Tweener(() =>
            {
                start = getter();
                end = tw.m_relative ? add(start, endValue) : endValue;
            }, (t, loop) =>
            {
                T s = start, e = end;
                if (tw.m_loopType == LoopType.Incremental && loop > 0)
                    for (int i = 0; i < loop; i++) { var d = diff(s, e); s = e; e = add(e, d); }
                setter(lerp(s, e, tw.Fraction(t, loop)));
            });
            tw.m_duration = duration;
            tw.m_autoKill = defaultAutoKill;
            return tw;
        }
        /// <summary>Kills the tweens whose id or target is the given object; with complete, they first jump to their end.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in s_tweens.ToArray())
                if (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)) { t.Kill(complete); n++; }
            return n;
        }
        public static int KillAll(bool complete = false) { int n = s_tweens.Count; foreach (var t in s_tweens.ToArray()) t.Kill(complete); return n; }
        public static int Complete(object targetOrId) { int n = 0; foreach (var t in s_tweens.ToArray()) if (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)) { t.Goto(t.FullDuration); n++; } return n; }
        public static int Pause(object targetOrId) { int n = 0; foreach (var t in s_tweens) if (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)) { t.m_playing = false; n++; } return n; }
        public static int Play(object targetOrId) { int n = 0; foreach (var t in s_tweens) if (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)) { t.m_playing = true; n++; } return n; }
        public static bool IsTweening(object targetOrId) { return s_tweens.Any(t => t.m_active && t.m_playing && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))); }
        public static int TotalPlayingTweens() { return s_tweens.Count(t => t.m_active && t.m_playing); }
        /// <summary>
        /// Empty in this stub, unlike DOTween, which sets up its manager here; the frame hook is
        /// added instead by the first tween that is created.
        /// </summary>
        public static void Init() { }
        /// <summary>
        /// Ignored here, unlike DOTween, which preallocates room for that many tweeners and
        /// sequences.
        /// </summary>
        public static void SetTweensCapacity(int a, int b) { }
        internal static void Reset() { s_tweens.Clear(); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_ease = ease; return t; }
        /// <summary>
        /// The overshoot argument is ignored in this stub, unlike DOTween, which uses it to shape
        /// the Back and Elastic eases; only the ease is stored.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.m_ease = ease; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.m_delay = delay; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.m_relative = true; return t; }
        public static T SetRelative<T>(this T t, bool relative) where T : Tween { t.m_relative = relative; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.m_loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType type) where T : Tween { t.m_loops = loops == 0 ? 1 : loops; t.m_loopType = type; return t; }
        public static T SetAutoKill<T>(this T t) where T : Tween { t.m_autoKill = true; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.m_autoKill = autoKill; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_unscaled = isIndependentUpdate; return t; }
        /// <summary>
        /// The update type is ignored here, unlike DOTween, which moves the tween to the late,
        /// fixed or manual update; every tween is stepped by the same frame hook.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType type) where T : Tween { return t; }
        /// <summary>
        /// Only the independent-update flag is kept; the update type is dropped as in the overload
        /// above.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType type, bool isIndependentUpdate) where T : Tween { t.m_unscaled = isIndependentUpdate; return t; }
        /// <summary>
        /// Does nothing in this stub, unlike DOTween, where the flag decides whether the tween is
        /// pooled for reuse after it is killed.
        /// </summary>
        public static T SetRecyclable<T>(this T t, bool r) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.m_onUpdate = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.m_onStart = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.m_onKill = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_onStepComplete = action; return t; }
        /// <summary>
        /// Returns the tween unchanged, unlike DOTween, where From makes the tween run from the
        /// given value back to the current one, so here it still runs toward the end value.
        /// </summary>
        public static Tweener From(this Tweener t) { return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.m_lastStart = s.m_duration; s.Add(s.m_duration, t, null); return s; }
        public static Sequence Prepend(this Sequence s, Tween t)
        {
            float d = t.FullDuration;
            for (int i = 0; i < s.m_items.Count; i++) { var it = s.m_items[i]; s.m_items[i] = (it.at + d, it.tween, it.cb); }
            s.m_duration += d; s.Add(0, t, null);
            return s;
        }
        public static Sequence Join(this Sequence s, Tween t) { s.Add(s.m_lastStart, t, null); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t, null); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.m_duration += interval; return s; }
        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            for (int i = 0; i < s.m_items.Count; i++) { var it = s.m_items[i]; s.m_items[i] = (it.at + interval, it.tween, it.cb); }
            s.m_duration += interval;
            return s;
        }
        public static Sequence AppendCallback(this Sequence s, TweenCallback cb) { s.Add(s.m_duration, null, cb); return s; }
        public static Sequence PrependCallback(this Sequence s, TweenCallback cb) { s.Add(0, null, cb); return s; }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback cb) { s.Add(atPosition, null, cb); return s; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t) { t.Kill(false); }
        public static void Kill(this Tween t, bool complete) { t.Kill(complete); }
        public static T Play<T>(this T t) where T : Tween { t.m_playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.m_playing = false; return t; }
        public static void Restart(this Tween t) { t.Restart(); }
        /// <summary>
        /// includeDelay is ignored here, unlike DOTween; the delay is always replayed, because
        /// Restart resets the elapsed delay to zero.
        /// </summary>
        public static void Restart(this Tween t, bool includeDelay) { t.Restart(); }
        public static void Complete(this Tween t) { t.Goto(t.FullDuration); }
        public static void Rewind(this Tween t) { t.Goto(0); t.m_playing = false; }
        public static void PlayForward(this Tween t) { t.m_playing = true; }
        public static void TogglePause(this Tween t) { t.m_playing = !t.m_playing; }
        public static void Goto(this Tween t, float to, bool andPlay = false) { t.Goto(to); t.m_playing = andPlay; }
        public static bool IsPlaying(this Tween t) { return t.m_active && t.m_playing && !t.m_complete; }
        public static bool IsActive(this Tween t) { return t != null && t.m_active; }
        public static bool IsComplete(this Tween t) { return t.m_complete; }
        public static float Duration(this Tween t, bool includeLoops = true) { return includeLoops ? t.FullDuration - t.m_delay : t.m_duration; }
        /// <summary>
        /// includeLoops is ignored here, unlike DOTween, where false gives the time within the
        /// current loop; this always returns the time since the delay ended, across all loops.
        /// </summary>
        public static float Elapsed(this Tween t, bool includeLoops = true) { return t.m_elapsed; }
        public static System.Collections.IEnumerator WaitForCompletion(this Tween t) { while (t.m_active && !t.m_complete) yield return null; }
    }

    internal static class EaseCurve
    {
        internal static float Evaluate(Ease e, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - Mathf.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - Mathf.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - Mathf.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 4) / 2;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1 - Mathf.Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * t * t * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 5) / 2;
                case Ease.InExpo: return t == 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
                case Ease.InOutExpo: return t == 0 ? 0 : t == 1 ? 1 : t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - Mathf.Sqrt(1 - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc: return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - Mathf.Pow(-2 * t + 2, 2)) + 1) / 2;
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.OutBack: return 1 + (s + 1) * Mathf.Pow(t - 1, 3) + s * Mathf.Pow(t - 1, 2);
                case Ease.InOutBack: return t < 0.5f ? Mathf.Pow(2 * t, 2) * ((s2 + 1) * 2 * t - s2) / 2 : (Mathf.Pow(2 * t - 2, 2) * ((s2 + 1) * (t * 2 - 2) + s2) + 2) / 2;
                case Ease.InElastic: return t == 0 || t == 1 ? t : -Mathf.Pow(2, 10 * t - 10) * Mathf.Sin((t * 10 - 10.75f) * (2 * Mathf.PI / 3));
                case Ease.OutElastic: return t == 0 || t == 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * (2 * Mathf.PI / 3)) + 1;
                case Ease.InOutElastic: return t < 0.5f ? Evaluate(Ease.InElastic, t * 2) / 2 : 0.5f + Evaluate(Ease.OutElastic, t * 2 - 1) / 2;
                case Ease.InBounce: return 1 - Evaluate(Ease.OutBounce, 1 - t);
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                case Ease.InOutBounce: return t < 0.5f ? (1 - Evaluate(Ease.OutBounce, 1 - 2 * t)) / 2 : (1 + Evaluate(Ease.OutBounce, 2 * t - 1)) / 2;
                // Flash, InFlash, OutFlash and InOutFlash reach this branch and run linearly in
                // this stub, unlike DOTween, which gives them their own flashing curves.
                default: return t;
            }
        }
    }
}
