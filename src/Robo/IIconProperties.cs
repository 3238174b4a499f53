using UnityEngine;

namespace Robo
{
    /// <summary>
    /// Properties for icons.
    /// </summary>
    public interface IIconProperties
    {
        /// <summary>
        /// Offset and rotation are full Vector3 values, while scale is a single uniform float.
        /// </summary>
        Vector3 iconOffset { get; }
        Vector3 iconRotation { get; }
        float iconScale { get; }
    }
}
