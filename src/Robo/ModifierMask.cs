/*
 * Bit values for modifier keys; All combines the four keys into 15.
 */
namespace Robo
{
    public enum ModifierMask
    {
        None = 0,
        Alt = (1 << 0),
        Control = (1 << 1),
        Command = (1 << 2),
        Shift = (1 << 3),

        All = Alt | Control | Command | Shift
    }
}
