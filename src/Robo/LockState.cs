/*
 * Item lock states; Unlocked is 0 and therefore the default value.
 */
namespace Robo
{
    public enum LockState
    {
        Unlocked = 0,
        Locked = 1,
        New = 2,
        Gift = 3,
        Featured = 4
    }
}
