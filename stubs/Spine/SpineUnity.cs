// Stand-in for spine-unity 3.6: the skeleton data asset (its animations listed in a layout) and the components that play it, ticked by the frame's time.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    /// <summary>An .asset layout lists the skeleton's animations as animations=["name:seconds", ...]; the exported skeleton file is not read.</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
        public string[] animations = new string[0];
        SkeletonData m_data;
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (m_data != null) return m_data;
            m_data = new SkeletonData();
            foreach (var a in animations)
            {
                var p = a.Split(':');
                m_data.m_animations.Add(new Animation(p[0], float.Parse(p[1], CultureInfo.InvariantCulture)));
            }
            return m_data;
        }
    }

    public class MeshGenerator { }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
    }
    public class SkeletonAnimation : SkeletonRenderer
    {
        public AnimationState AnimationState { get; } = new AnimationState();
        void Update() { AnimationState.Update(Time.deltaTime); }
    }
    public class SkeletonMecanim : SkeletonRenderer { }

    /// <summary>A skeleton drawn in the UI. Its AnimationState moves on by the frame's time; the screen shows the playing animation.</summary>
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1;
        public AnimationState AnimationState { get; } = new AnimationState();
        void Update() { AnimationState.Update(Time.deltaTime * timeScale); }
        internal override string Describe()
        {
            return "spine=" + string.Join(",", AnimationState.m_tracks.Values.Select(e => e.Animation.Name + (e.Loop ? "(loop)" : "")));
        }
    }
}
