using System;

namespace Robo
{
    /// <summary>
    /// Filter for specific parts.
    /// </summary>
    [Flags]
    public enum ConstructFilter
    {
        /// <summary>
        /// All is 0, so a bitwise AND never matches it. Check for it by equality.
        /// </summary>
        All = 0,                        // showing all parts
        Bases = (1 << 0),
        Legs = (1 << 1),
        Arms = (1 << 2),
        Effectors = (1 << 3),
        Torsos = (1 << 4),
        Heads = (1 << 5),
        Wheels = (1 << 6),
        /// <summary>
        /// Other sits at bit 30, leaving bits 7–29 free for more categories.
        /// </summary>
        Other = (1 << 30)
    }
}
