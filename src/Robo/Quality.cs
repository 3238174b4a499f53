namespace Robo
{
    /// <summary>
    /// Quality setting.
    /// </summary>
    public enum Quality
    {
        /// <summary>
        /// Levels rise from Off (0) to High (3), so they can be compared numerically.
        /// </summary>
        Off = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }
}
