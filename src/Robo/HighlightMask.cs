namespace Robo
{
    /// <summary>
    /// Highlightable part mask.
    /// </summary>
    public enum HighlightMask : byte
    {
        /// <summary>
        /// Bit flags in one byte, where PartsAndJoints is 3.
        /// </summary>
        None = 0,
        Parts = (1 << 0),
        Joints = (1 << 1),
        PartsAndJoints = Parts | Joints,
    }
}
