/*
 * What a guide selection aims at: a hero or a map position.
 */
using UnityEngine;

namespace NewBieGuide
{
    public enum TargetType
    {
        Hero,
        Map
    }
}
