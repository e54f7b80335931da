// Stand-in for the HighlightingSystem package: a hero's Highlighter, with the outline it would draw kept as state.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        public bool constant;
        public Color constantColor = Color.white;
        internal override string Describe() { return constant ? "highlight=" + constantColor : null; }
    }
}
