// Stand-in for Animator, Animation, AudioSource and ParticleSystem: they keep time and fire what the layout gives them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }
    public class AnimatorOverrideController : RuntimeAnimatorController { }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
        public string stringParameter { get; set; }
    }
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public bool legacy { get; set; }
        public WrapMode wrapMode { get; set; }
        public float frameRate { get; set; } = 30;
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public bool isLooping { get { return wrapMode == WrapMode.Loop; } }
        public void AddEvent(AnimationEvent e) { events = events.Concat(new[] { e }).ToArray(); }
    }

    public struct AnimatorStateInfo
    {
        internal string m_name; internal float m_length, m_time; internal bool m_loop;
        public bool IsName(string name) { return m_name == name || (m_name != null && name.EndsWith("." + m_name)); }
        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + m_name); } }
        public int shortNameHash { get { return Animator.StringToHash(m_name); } }
        public int nameHash { get { return fullPathHash; } }
        public float length { get { return m_length; } }
        public float normalizedTime { get { return m_length > 0 ? m_time / m_length : 1f; } }
        public bool loop { get { return m_loop; } }
        /// <summary>
        /// Always 1 in this stub, whatever the layout gives; Unity reports the state's own speed.
        /// </summary>
        public float speed { get { return 1; } }
        public int tagHash { get { return 0; } }
        /// <summary>
        /// This stub keeps no tags, so tagHash is always 0 and IsTag is always false; Unity
        /// compares against the tag set on the state.
        /// </summary>
        public bool IsTag(string tag) { return false; }
    }

    /// <summary>
    /// Keeps parameters and the current state. A layout gives the states as "Name:length[:loop][:Func(arg)@time;...]"
    /// (the first is the default) and the transitions as "Param->State" or "Param=value->State"; playing a state fires
    /// its events through SendMessage when their time comes.
    /// </summary>
    public class Animator : Behaviour
    {
        public string[] states = new string[0];
        public string[] transitions = new string[0];
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;
        public AnimatorUpdateMode updateMode;
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        readonly HashSet<string> m_triggers = new HashSet<string>();
        string m_state; float m_time; int m_firedUpTo;
        class State { public string name; public float length; public bool loop; public List<(string fn, string arg, float at)> events = new List<(string, string, float)>(); }
        Dictionary<string, State> m_states;

        /// <summary>
        /// This is a simple multiply-and-add hash over the characters, so its values will not match
        /// the hashes Unity computes for the same names.
        /// </summary>
        public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name ?? "") h = h * 31 + c; return h; } }
        public bool isInitialized { get { return true; } }
        public bool hasBoundPlayables { get { return true; } }
        public int layerCount { get { return 1; } }
        public string CurrentState { get { Init(); return m_state; } }

        void Init()
        {
            if (m_states != null) return;
            m_states = new Dictionary<string, State>();
            foreach (var s in states)
            {
                var p = s.Split(':');
                var st = new State { name = p[0], length = p.Length > 1 ? float.Parse(p[1], CultureInfo.InvariantCulture) : 1f };
                for (int i = 2; i < p.Length; i++)
                {
                    if (p[i] == "loop") { st.loop = true; continue; }
                    foreach (var ev in p[i].Split(';'))
                    {
                        int at = ev.LastIndexOf('@'), par = ev.IndexOf('(');
                        string fn = ev.Substring(0, par >= 0 ? par : at), arg = par >= 0 ? ev.Substring(par + 1, ev.IndexOf(')') - par - 1) : null;
                        st.events.Add((fn, arg, float.Parse(ev.Substring(at + 1), CultureInfo.InvariantCulture)));
                    }
                }
                m_states[st.name] = st;
            }
            if (m_state == null && states.Length > 0) m_state = states[0].Split(':')[0];
        }

        public void SetTrigger(string name) { m_triggers.Add(name); Evaluate(); }
        /// <summary>
        /// Ignored in this stub: a trigger set by hash never reaches the transitions; Unity sets
        /// the trigger that the hash names.
        /// </summary>
        public void SetTrigger(int id) { }
        public void ResetTrigger(string name) { m_triggers.Remove(name); }
        public void SetBool(string name, bool v) { m_params[name] = v; Evaluate(); }
        public bool GetBool(string name) { return m_params.TryGetValue(name, out var v) && v is bool b && b; }
        public void SetInteger(string name, int v) { m_params[name] = v; Evaluate(); }
        public int GetInteger(string name) { return m_params.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public void SetFloat(string name, float v) { m_params[name] = v; Evaluate(); }
        /// <summary>
        /// The damping time and delta are ignored and the value is set at once; Unity moves the
        /// parameter toward the value over time.
        /// </summary>
        public void SetFloat(string name, float v, float damp, float dt) { SetFloat(name, v); }
        public float GetFloat(string name) { return m_params.TryGetValue(name, out var v) && v is float f ? f : 0f; }

        void Evaluate()
        {
            Init();
            foreach (var t in transitions)
            {
                int arrow = t.IndexOf("->", StringComparison.Ordinal);
                if (arrow < 0) continue;
                string cond = t.Substring(0, arrow), target = t.Substring(arrow + 2);
                bool go;
                int eq = cond.IndexOf('=');
                if (eq > 0) go = m_params.TryGetValue(cond.Substring(0, eq), out var v) && Convert.ToString(v, CultureInfo.InvariantCulture) == cond.Substring(eq + 1);
                else if (m_triggers.Remove(cond)) go = true;
                else go = GetBool(cond);
                if (go && target != m_state) { Play(target); return; }
            }
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            Init();
            m_state = stateName;
            var st = m_states.TryGetValue(stateName, out var s) ? s : null;
            m_time = st != null ? normalizedTime * st.length : 0;
            m_firedUpTo = 0;
            Fire(st);
        }
        /// <summary>
        /// Does nothing in this stub; Unity plays the state whose hash is given.
        /// </summary>
        public void Play(int hash) { }
        /// <summary>
        /// The duration is ignored and the state is played at once with no blend; Unity cross-fades
        /// over the given time.
        /// </summary>
        public void CrossFade(string stateName, float duration) { Play(stateName); }
        public void CrossFade(string stateName, float duration, int layer) { Play(stateName); }
        public void CrossFadeInFixedTime(string stateName, float duration) { Play(stateName); }
        public void Rebind() { m_state = null; m_states = null; Init(); }
        public void Update(float dt) { Tick(dt); }
        /// <summary>
        /// Always false, since this stub switches states instantly; Unity reports true while a
        /// blend between states runs.
        /// </summary>
        public bool IsInTransition(int layer) { return false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            Init();
            var st = m_state != null && m_states.TryGetValue(m_state, out var s) ? s : null;
            return new AnimatorStateInfo { m_name = m_state, m_length = st != null ? st.length : 1f, m_time = m_time, m_loop = st != null && st.loop };
        }
        /// <summary>
        /// Always an empty state in this stub; Unity describes the state being blended toward.
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
        /// <summary>
        /// Always empty in this stub; Unity lists the clips playing in the current state with their
        /// weights.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) { return new AnimatorClipInfo[0]; }

        internal override bool NeedsEngineUpdate { get { return true; } }
        internal override void EngineUpdate() { Tick(Time.deltaTime * speed); }
        void Tick(float dt)
        {
            Init();
            if (m_state == null || !m_states.TryGetValue(m_state, out var st)) return;
            m_time += dt;
            if (st.loop && m_time > st.length && st.length > 0) { m_time -= st.length; m_firedUpTo = 0; }
            Fire(st);
        }
        void Fire(State st)
        {
            if (st == null) return;
            var due = st.events.OrderBy(e => e.at).ToList();
            for (int i = m_firedUpTo; i < due.Count; i++)
            {
                if (due[i].at > m_time + 1e-4f) break;
                m_firedUpTo = i + 1;
                var e = due[i];
                object arg = e.arg == null ? null : int.TryParse(e.arg, out var n) ? (object)n : float.TryParse(e.arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : e.arg.Trim('"');
                gameObject.SendMessage(e.fn, arg, SendMessageOptions.DontRequireReceiver);
                if (m_state != st.name) return;
            }
        }
        internal override string Describe() { return "anim=" + CurrentState; }
    }
    public struct AnimatorClipInfo { public AnimationClip clip { get; set; } public float weight { get; set; } }

    public class AnimationState
    {
        public string name { get; set; }
        public float speed { get; set; } = 1;
        public float time { get; set; }
        public float length { get; set; }
        public float normalizedTime { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationClip clip { get; set; }
    }
    /// <summary>Legacy animation: clips by name; a playing clip counts as playing for its length.</summary>
    public class Animation : Behaviour, IEnumerable<AnimationState>
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        AnimationState m_playing; float m_left;
        public void AddClip(AnimationClip c, string name) { m_states[name] = new AnimationState { name = name, clip = c, length = c.length }; }
        public void RemoveClip(string name) { m_states.Remove(name); }
        public AnimationClip GetClip(string name) { return m_states.TryGetValue(name, out var s) ? s.clip : null; }
        public int GetClipCount() { return m_states.Count; }
        public AnimationState this[string name] { get { return m_states.TryGetValue(name, out var s) ? s : null; } }
        public bool isPlaying { get { return m_playing != null; } }
        public bool IsPlaying(string name) { return m_playing != null && m_playing.name == name; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name)
        {
            if (!m_states.TryGetValue(name, out var s)) { if (clip != null && clip.name == name) AddClip(clip, name); else return false; s = m_states[name]; }
            m_playing = s; m_left = s.length;
            return true;
        }
        /// <summary>
        /// The play mode is ignored; Unity stops the clips on the same layer or all clips as the
        /// mode asks.
        /// </summary>
        public bool Play(PlayMode mode) { return Play(); }
        public void Stop() { m_playing = null; }
        public void Stop(string name) { if (IsPlaying(name)) m_playing = null; }
        public bool CrossFade(string name) { return Play(name); }
        /// <summary>
        /// The fade time is ignored and the clip starts at once; Unity fades it in over that time.
        /// </summary>
        public bool CrossFade(string name, float t) { return Play(name); }
        /// <summary>
        /// Does nothing in this stub; Unity samples the current animation state at its time.
        /// </summary>
        public void Sample() { }
        public IEnumerator<AnimationState> GetEnumerator() { return m_states.Values.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
        internal override bool NeedsEngineUpdate { get { return true; } }
        internal override void EngineUpdate()
        {
            if (m_playing == null) return;
            m_left -= Time.deltaTime;
            if (m_left <= 0 && m_playing.wrapMode != WrapMode.Loop) m_playing = null;
        }
    }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AudioListener : Behaviour
    {
        static float s_volume = 1f;
        public static float volume { get { return s_volume; } set { s_volume = value; Debug.Log("[Audio] listener volume " + value); } }
        public static bool pause { get; set; }
    }

    /// <summary>Plays nothing; logs what it would play so a run shows it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float spatialBlend;
        public float time;
        bool m_playing; float m_left;
        public bool isPlaying { get { return m_playing; } }
        public void Play() { if (clip == null) return; m_playing = true; m_left = clip.length; Log(clip); }
        /// <summary>
        /// The delay is ignored and the clip starts at once; Unity waits that many samples first.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Engine.AddTimer(delay, Play); }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) Log(c); }
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) { if (c != null) Debug.Log("[Audio] play " + c.name); }
        public void Stop() { m_playing = false; }
        public void Pause() { m_playing = false; }
        public void UnPause() { m_playing = clip != null; }
        void Log(AudioClip c) { if (!mute && AudioListener.volume > 0) Debug.Log("[Audio] play " + c.name); }
        internal override bool NeedsEngineUpdate { get { return true; } }
        internal override void EngineUpdate()
        {
            if (!m_playing || loop) return;
            m_left -= Time.deltaTime;
            if (m_left <= 0) m_playing = false;
        }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemSimulationSpace { Local, World, Custom }
    public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }

    /// <summary>Keeps play state and module values; a non-looping system stops after its duration plus lifetime.</summary>
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public float curveMultiplier { get; set; }
            public MinMaxCurve(float c) { constant = constantMin = constantMax = curveMultiplier = c; }
            public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); }
        }
        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public MinMaxGradient(Color c) { color = c; }
            public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); }
        }
        internal class Settings
        {
            public float duration = 1f; public bool loop; public MinMaxCurve startLifetime = 1f, startSpeed = 5f, startSize = 1f, startRotation, startDelay, gravityModifier;
            public MinMaxGradient startColor = Color.white; public float simulationSpeed = 1; public bool playOnAwake = true; public int maxParticles = 1000;
            public ParticleSystemSimulationSpace simulationSpace; public ParticleSystemScalingMode scalingMode;
            public MinMaxCurve fx, fy, fz; public bool forceEnabled; public Vector3 shapeScale = Vector3.one; public float radius = 1, angle = 25; public bool shapeEnabled = true;
            public bool emissionEnabled = true; public MinMaxCurve rate = 10f;
        }
        internal Settings m_s = new Settings();
        public struct MainModule
        {
            internal Settings s;
            public float duration { get { return s.duration; } set { s.duration = value; } }
            public bool loop { get { return s.loop; } set { s.loop = value; } }
            public MinMaxCurve startLifetime { get { return s.startLifetime; } set { s.startLifetime = value; } }
            public MinMaxCurve startSpeed { get { return s.startSpeed; } set { s.startSpeed = value; } }
            public MinMaxCurve startSize { get { return s.startSize; } set { s.startSize = value; } }
            public MinMaxCurve startRotation { get { return s.startRotation; } set { s.startRotation = value; } }
            public MinMaxCurve startDelay { get { return s.startDelay; } set { s.startDelay = value; } }
            public MinMaxCurve gravityModifier { get { return s.gravityModifier; } set { s.gravityModifier = value; } }
            public MinMaxGradient startColor { get { return s.startColor; } set { s.startColor = value; } }
            public float simulationSpeed { get { return s.simulationSpeed; } set { s.simulationSpeed = value; } }
            public bool playOnAwake { get { return s.playOnAwake; } set { s.playOnAwake = value; } }
            public int maxParticles { get { return s.maxParticles; } set { s.maxParticles = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return s.simulationSpace; } set { s.simulationSpace = value; } }
            public ParticleSystemScalingMode scalingMode { get { return s.scalingMode; } set { s.scalingMode = value; } }
        }
        public struct ForceOverLifetimeModule
        {
            internal Settings s;
            public bool enabled { get { return s.forceEnabled; } set { s.forceEnabled = value; } }
            public MinMaxCurve x { get { return s.fx; } set { s.fx = value; } }
            public MinMaxCurve y { get { return s.fy; } set { s.fy = value; } }
            public MinMaxCurve z { get { return s.fz; } set { s.fz = value; } }
        }
        public struct ShapeModule
        {
            internal Settings s;
            public bool enabled { get { return s.shapeEnabled; } set { s.shapeEnabled = value; } }
            public Vector3 scale { get { return s.shapeScale; } set { s.shapeScale = value; } }
            public float radius { get { return s.radius; } set { s.radius = value; } }
            public float angle { get { return s.angle; } set { s.angle = value; } }
        }
        public struct EmissionModule
        {
            internal Settings s;
            public bool enabled { get { return s.emissionEnabled; } set { s.emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return s.rate; } set { s.rate = value; } }
        }
        public MainModule main { get { return new MainModule { s = m_s }; } }
        public ForceOverLifetimeModule forceOverLifetime { get { return new ForceOverLifetimeModule { s = m_s }; } }
        public ShapeModule shape { get { return new ShapeModule { s = m_s }; } }
        public EmissionModule emission { get { return new EmissionModule { s = m_s }; } }
        public bool loop { get { return m_s.loop; } set { m_s.loop = value; } }
        public float duration { get { return m_s.duration; } }
        public float startLifetime { get { return m_s.startLifetime.constant; } set { m_s.startLifetime = value; } }
        public float startDelay { get { return m_s.startDelay.constant; } set { m_s.startDelay = value; } }
        public float playbackSpeed { get { return m_s.simulationSpeed; } set { m_s.simulationSpeed = value; } }
        public bool playOnAwake { get { return m_s.playOnAwake; } set { m_s.playOnAwake = value; } }
        public float time { get; set; }
        /// <summary>
        /// Reports 1 while playing and 0 otherwise; Unity counts the live particles.
        /// </summary>
        public int particleCount { get { return m_playing ? 1 : 0; } }
        bool m_playing, m_paused, m_startedOnce;
        public bool isPlaying { get { return m_playing && !m_paused; } }
        public bool isStopped { get { return !m_playing; } }
        public bool isPaused { get { return m_paused; } }
        public bool isEmitting { get { return m_playing; } }
        public bool IsAlive() { return m_playing; }
        public bool IsAlive(bool withChildren) { return m_playing; }
        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            m_playing = true; m_paused = false; time = 0;
            if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_playing = false; if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Stop(false); }
        /// <summary>
        /// The stop behavior is ignored, and Clear does nothing in this stub; Unity can also remove
        /// the existing particles.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior b) { Stop(withChildren); }
        public void Pause() { m_paused = true; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        /// <summary>
        /// Only sets time here, without advancing or stopping playback; Unity runs the simulation
        /// forward by t.
        /// </summary>
        public void Simulate(float t) { time = t; }
        public void Simulate(float t, bool withChildren, bool restart) { time = t; }
        /// <summary>
        /// Starts the system playing instead of emitting count particles, as Unity does.
        /// </summary>
        public void Emit(int count) { if (!m_playing) { m_playing = true; time = 0; } }
        internal override bool NeedsEngineUpdate { get { return true; } }
        internal override void EngineUpdate()
        {
            if (!m_startedOnce) { m_startedOnce = true; if (m_s.playOnAwake) Play(false); }
            if (!m_playing || m_paused) return;
            time += Time.deltaTime * m_s.simulationSpeed;
            if (!m_s.loop && time >= m_s.startDelay.constant + m_s.duration + m_s.startLifetime.constant) m_playing = false;
        }
    }
    public class ParticleSystemRenderer : Renderer { }

    public enum LightType { Spot, Directional, Point, Area }
    public class Light : Behaviour
    {
        public LightType type = LightType.Directional;
        public Color color = Color.white;
        public float intensity = 1f, range = 10f, spotAngle = 30f;
    }
}
