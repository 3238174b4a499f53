/*
 * Flags for each signed axis direction: bits 0–2 are positive X/Y/Z, bits 3–5 negative, and Any
 * sets all six.
 */
using System;

namespace Robo
{
    [Flags]
    public enum AxisDirectionMask
    {
        XPos = (1 << 0),
        YPos = (1 << 1),
        ZPos = (1 << 2),
        XNeg = (1 << 3),
        YNeg = (1 << 4),
        ZNeg = (1 << 5),

        Positive = XPos | YPos | ZPos,
        Negative = XNeg | YNeg | ZNeg,
        Any = Positive | Negative
    }
}
