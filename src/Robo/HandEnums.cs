/*
 * Enums for VR hand input. default(TrackPadDir) is Left because its None comes last, unlike
 * HandInputCode.
 */
namespace Robo
{
    public enum TrackPadDir
    {
        Left,
        Right,
        Up,
        Down,
        None
    }

    public enum HandInputCode
    {
        None,
        Up,
        Left,
        Down,
        Right,
        Trigger,
        Button1,
        Button2
    }

    public enum Handedness
    {
        Left,
        Right,
        Any
    }
}
