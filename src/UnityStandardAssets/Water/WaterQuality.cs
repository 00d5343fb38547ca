/*
 * Water quality levels, numbered so that higher quality has the higher value.
 */
using UnityEngine.Rendering;

namespace UnityStandardAssets.Water
{
    public enum WaterQuality
    {
        High = 2,
        Medium = 1,
        Low = 0,
    }
}
