/*
 * Flags for the X, Y and Z axes, with XY and XYZ as combined shortcuts.
 */
using System;

namespace Robo
{
    [Flags]
    public enum AxisMask
    {
        X = (1 << 0),
        Y = (1 << 1),
        Z = (1 << 2),
        XY = X | Y,
        XYZ = X | Y | Z
    }
}
